/*
 * Reports errors to App Center Crashes with extra properties: the device id from
 * DeviceInfoService, plus request details for HTTP errors. SendHttpError reports only when the
 * device has full internet access. It cuts a JETON segment out of the payload, and when no
 * exception is given it builds one whose stack trace is that payload. It sets the App Center user
 * id to the URL without its query string. SendError sets the user id to a domain key and merges
 * caller-supplied properties into the report.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Crashes;
using Xamarin.Essentials;
using Xamarin.Forms;
using Bill.Services.DeviceInfo;

namespace Bill.Services
{
    public static class TrackErrorService
    {
#region AppCenterTracking

        public static void SendHttpError(string url, Exception exception = null, string payload = null,
            string textResponse = null, string message = null)
        {
            // In the Xamarin.Essentials NetworkAccess enum only Internet ranks above
            // ConstrainedInternet, so a constrained, local-only or missing connection drops the
            // report silently.
            if (Connectivity.NetworkAccess > NetworkAccess.ConstrainedInternet)
            {
                if (payload != null && payload.Contains("JETON"))
                {
                    // Removes up to 47 characters starting one before the first "JETON", or at it
                    // when it starts the payload.
                    var jetonStart = Math.Max(payload.IndexOf("JETON", StringComparison.Ordinal) - 1, 0);
                    // Math.Min keeps the removal inside the string. For "x=1&JETON=abc" the index
                    // is 4, so the start is 3 and only 10 characters are removed, leaving "x=1".
                    payload = payload.Remove(jetonStart, Math.Min(47, payload.Length - jetonStart));
                }

                if (exception == null)
                {
                    // With no exception given, an empty response body becomes
                    // EmptyResponseException and a non-empty body becomes
                    // TechnicalServerException. Each carries the payload as its stack trace.
                    if (string.IsNullOrEmpty(textResponse))
                    {
                        exception = new EmptyResponseException(message, payload);
                    }
                    else
                    {
                        exception = new TechnicalServerException(message, payload);
                    }
                }

                // UriBuilder throws on a null or unparsable url, so callers must pass an absolute
                // or otherwise parsable address.
                var toValue = new UriBuilder(url);
                var queryStrings = HttpUtility.ParseQueryString(toValue.Query);
                var urlWithOutQueryString = toValue.Uri.GetLeftPart(UriPartial.Path);
                // SetUserId is global to App Center, so the path set here stays attached to later
                // reports until it is set again.
                AppCenter.SetUserId(urlWithOutQueryString);

                // IdRequest is null when the URL has no RequestId query parameter.
                Crashes.TrackError(exception, new Dictionary<string, string>
                {
                    {"Payload", payload},
                    {"IdRequest", queryStrings["RequestId"]},
                    {"URL", urlWithOutQueryString},
                    {"Response", textResponse},
                    {"NoMachine", DependencyService.Get<DeviceInfoService>().GetDeviceId()}
                });
            }
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so passing "NoMachine" in keyValues raises
        /// ArgumentException before anything is tracked.
        /// </summary>
        public static void SendError(string domainKey, Exception exception, Dictionary<string, string> keyValues = null)
        {
            AppCenter.SetUserId(domainKey);
            var attachedErrors = new Dictionary<string, string>
            {
                {"NoMachine", DependencyService.Get<DeviceInfoService>().GetDeviceId()}
            };
            if (keyValues != null)
            {
                foreach (var item in keyValues)
                {
                    attachedErrors.Add(item.Key, item.Value);
                }
            }
            Crashes.TrackError(exception, attachedErrors);
        }
#endregion
        public class EmptyResponseException : Exception
        {
            /// <summary>
            /// Overriding StackTrace makes the crash report show the given text, here the request
            /// payload, in place of a real trace.
            /// </summary>
            public override string StackTrace { get; }
            public EmptyResponseException(string message, string stackTrace) : base(message)
            {
                StackTrace = stackTrace;
            }
        }

        public class TechnicalServerException : Exception
        {
            public override string StackTrace { get; }
            public TechnicalServerException(string message, string stackTrace) : base(message)
            {
                StackTrace = stackTrace;
            }
        }
    }
}
