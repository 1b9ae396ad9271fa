// Stands in for 004_BillDroid BatchImplementation (the Batch push SDK): events and attributes go to
// the device log; the push inbox is read from inbox.json beside the program (or BILL_HOST_INBOX),
// each entry received HoursAgo hours before the fetch.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Bill.Business.Models.Notifications;
using Bill.Business.Services;
using Newtonsoft.Json;

namespace Bill.Host.Services
{
    public class HostBatchService : IBatchService
    {
        class InboxEntry
        {
            public string Title { get; set; }
            public string Body { get; set; }
            public string DeepLink { get; set; }
            public double HoursAgo { get; set; }
        }

        static string InboxPath => Environment.GetEnvironmentVariable("BILL_HOST_INBOX") ?? Path.Combine(System.AppContext.BaseDirectory, "inbox.json");

        public void TrackEvent(string eventOrView) => DeviceLog.Log("push SDK event " + eventOrView);

        public void SetAttribute(string key, object value) => DeviceLog.Log("push SDK attribute " + key + "=" + value);

        public string GetInstalationId() => new Guid(MD5.HashData(Encoding.UTF8.GetBytes("push " + Environment.MachineName))).ToString();

        public void FetchInboxNotifications(Action<List<BatchInboxNotification>> onInboxNotificationsRetrievedSubsequent)
        {
            var entries = File.Exists(InboxPath) ? JsonConvert.DeserializeObject<List<InboxEntry>>(File.ReadAllText(InboxPath)) : null;
            onInboxNotificationsRetrievedSubsequent((entries ?? new List<InboxEntry>()).Select(e => new BatchInboxNotification
            {
                Title = e.Title,
                Body = e.Body,
                DeepLink = e.DeepLink,
                DateTimeReceived = DateTime.UtcNow.AddHours(-e.HoursAgo)
            }).ToList());
        }
    }
}
