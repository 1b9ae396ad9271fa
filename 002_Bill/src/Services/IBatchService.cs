/*
 * Push and event-tracking contract that tracks events, sets attributes, reads the installation id,
 * and fetches inbox notifications delivered through a callback.
 */
using Bill.Business.Models.Notifications;
using System;
using System.Collections.Generic;
using Bill.Business.Models.Notifications;

namespace Bill.Business.Services
{
    public interface IBatchService
    {
        void TrackEvent(string eventOrView);

        void SetAttribute(string key, object value);

        string GetInstalationId();

        void FetchInboxNotifications(Action<List<BatchInboxNotification>> onInboxNotificationsRetrievedSubsequent);
    }
}
