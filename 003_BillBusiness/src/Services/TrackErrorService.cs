/*
 * Reports errors to App Center Crashes with extra properties, including the device id.
 * SendHttpError builds a report for a failed HTTP call, creating a typed exception when none is
 * given and stripping the query from the URL. SendError reports any exception under a domain key
 * with caller-supplied properties. Both set the App Center user id to a context string before
 * tracking.
 */
using Bill.Business.Models.Services;
using Bill.Business.Services.DeviceInfo;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Bill.Business.Services
{
    public static class TrackErrorService
    {
        #region Exceptions

        /// <summary>
        /// Carries a message and a substituted stack trace; SendHttpError passes the trimmed
        /// payload as that trace.
        /// </summary>
        public class EmptyResponseException : Exception
        {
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
        #endregion

        #region Public methods

        public static void SendHttpError(string url, Exception exception = null, string payload = null, string textResponse = null, string message = null)
        {
            // Without internet access nothing is reported at all.
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                return;
            }

            // Removes up to 47 characters starting one before "JETON", or at it when it starts the
            // payload, so the token field is not sent in the report.
            if (payload is object && payload.Contains("JETON"))
            {
                // Example: "JETON" at index 10 of a 40-character payload removes 31 characters
                // from index 9, keeping only the first 9.
                var jetonStart = Math.Max(payload.IndexOf("JETON", StringComparison.Ordinal) - 1, 0);
                payload = payload.Remove(jetonStart, Math.Min(47, payload.Length - jetonStart));
            }

            if (exception == null)
            {
                // With no exception, an empty or missing response text gives
                // EmptyResponseException, and any response text gives TechnicalServerException.
                if (string.IsNullOrEmpty(textResponse))
                {
                    exception = new EmptyResponseException(message, payload);
                }
                else
                {
                    exception = new TechnicalServerException(message, payload);
                }
            }

            var uriBuilder = new UriBuilder(url);
            NameValueCollection urlParameters = HttpUtility.ParseQueryString(uriBuilder.Query);
            // Query parameters are dropped from the reported URL. Only RequestId is kept, as its
            // own property, and it is null when absent.
            var urlWithoutParameters = uriBuilder.Uri.GetLeftPart(UriPartial.Path);

            AppCenter.SetUserId(urlWithoutParameters);

            Crashes.TrackError(exception, new Dictionary<string, string>
            {
                { "Payload", payload },
                { "IdRequest", urlParameters["RequestId"] },
                { "URL", urlWithoutParameters },
                { "Response", textResponse },
                { "NoMachine", DependencyService.Get<DeviceInfoService>().GetDeviceId()}
            });
        }

        public static void SendError(string domainKey, Exception exception, Dictionary<string, string> keyValues = null)
        {
            AppCenter.SetUserId(domainKey);
            var crashDictionary = new Dictionary<string, string>
            {
                {"NoMachine", DependencyService.Get<DeviceInfoService>().GetDeviceId()}
            };

            if (keyValues is object)
            {
                foreach (var kv in keyValues)
                {
                    // Add throws ArgumentException on a duplicate key, so keyValues must not
                    // contain NoMachine.
                    crashDictionary.Add(kv.Key, kv.Value);
                }
            }
            Crashes.TrackError(exception, crashDictionary);
        }
        #endregion
    }
}
