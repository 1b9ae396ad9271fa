/*
 * Connects the Batch SDK to the shared IBatchService: it fetches inbox notifications, sets user
 * attributes, tracks events and reads the installation id. FetchInboxNotifications creates the
 * inbox fetcher once, on the UI thread, and stores the caller's callback. The SDK then calls
 * OnFetchSuccess on this object, which converts the native notifications into
 * BatchInboxNotification models. It passes them to whichever callback was stored last. Dates are
 * converted in both directions through Unix millisecond timestamps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Runtime;
using Bill.Models.Notifications;
using Bill.Services;
using Bill.Utils.Helpers;
using Com.Batch.Android;
using Xamarin.Essentials;
using static Com.Batch.Android.BatchInboxFetcher;
using Java.Lang;
using Object = Java.Lang.Object;
using Boolean = Java.Lang.Boolean;
using Double = Java.Lang.Double;
using String = Java.Lang.String;
using Google.Android.Material.Tabs;
using Xamarin.Forms;

namespace Bill.Droid.Services
{
    public class BatchImplementation : Object, IBatchService, IOnNewNotificationsFetchedListener
    {
        private BatchInboxFetcher _inboxFetcher;
        private Action<List<BatchInboxNotification>> _onInboxNotificationsRetrievedSubsequently;

        public void FetchInboxNotifications(Action<List<BatchInboxNotification>> onInboxNotificationsRetrievedSubsequently)
        {
            if (_inboxFetcher == null)
            {
                // The fetcher needs the current activity. If there is none yet, the method returns
                // with _inboxFetcher still null and this callback is never called, so the next
                // call tries again.
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    if (Xamarin.Essentials.Platform.CurrentActivity is null)
                        return;

                    _inboxFetcher = Com.Batch.Android.Batch.Inbox.GetFetcher(Xamarin.Essentials.Platform.CurrentActivity);
                    _onInboxNotificationsRetrievedSubsequently = onInboxNotificationsRetrievedSubsequently;

                    _inboxFetcher.FetchNewNotifications(this);

                });
            }
            else
            {
                // Later calls replace the stored callback, so results of a fetch still running go
                // to the newest caller.
                _onInboxNotificationsRetrievedSubsequently = onInboxNotificationsRetrievedSubsequently;
                _inboxFetcher.FetchNewNotifications(this);
            }
        }

        private List<BatchInboxNotification> CreateNotifications(
            IList<BatchInboxNotificationContent> droidFetchedNotifications)
        {
            // Each native content becomes one model with its title, body, received time and the
            // push payload's deep link.
            return droidFetchedNotifications.Select(notification => new BatchInboxNotification
            {
                Title = notification.Title,
                Body = notification.Body,
                DateTimeReceived = FromUnixTime(notification.Date),
                DeepLink = notification.PushPayload.Deeplink
            }).ToList();
        }

        public DateTime FromUnixTime(Java.Util.Date date)
        {
            // Date.Time counts milliseconds since the Unix epoch, so 86,400,000 gives 2 January
            // 1970 00:00 UTC.
            var t = date.Time;
            var origin = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return origin.AddMilliseconds(t);
        }

        public void OnFetchSuccess(IList<BatchInboxNotificationContent> droidNotifications, bool p1, bool p2)
        {
            List<BatchInboxNotificationContent> notifications;
            // A null or empty result still reaches the callback, as an empty list.
            if (droidNotifications == null || droidNotifications.Count < 1)
            {
                notifications = new List<BatchInboxNotificationContent>();
            }
            else
            {
                notifications = droidNotifications.ToList();
            }

            _onInboxNotificationsRetrievedSubsequently(CreateNotifications(notifications));
        }

        public void OnFetchFailure(string p0)
        {
        }


        public string GetInstalationId()
        {
            Com.Batch.Android.Batch.User.GetIdentifier(Xamarin.Essentials.Platform.CurrentActivity);
            Com.Batch.Android.Batch.User.PrintDebugInformation();
            return Com.Batch.Android.Batch.User.InstallationID;
        }

        public void SetAttribute(string key, object value)
        {
            var editor = Com.Batch.Android.Batch.User.InvokeEditor();
            // Only bool, double, DateTime, long and string values are written. Any other type,
            // including a boxed int, or null matches no case, and the editor is saved without a
            // change.
            switch (value)
            {
                case bool b:
                    editor.SetAttribute(key, b);
                    break;
                case double d:
                    editor.SetAttribute(key, d);
                    break;
                case DateTime dateTime:
                    editor.SetAttribute(key, DateTimeToNativeDate(dateTime));
                    break;
                case long l:
                    editor.SetAttribute(key, l);
                    break;
                case string s:
                    editor.SetAttribute(key, s);
                    break;
            }

            editor.Save();
        }

        public void TrackEvent(string eventOrView)
        {
            Com.Batch.Android.Batch.User.TrackEvent(eventOrView);
        }

        Java.Util.Date DateTimeToNativeDate(DateTime date)
        {
            // The date is converted to UTC, and a 1970-01-01 midnight value is subtracted to get
            // the millisecond count that Java.Util.Date expects.
            long timestamp = (long)(date.ToUniversalTime().Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Local)).TotalMilliseconds);
            return new Java.Util.Date(timestamp);
        }
    }
}
