// Stands in for 004_BillDroid BatchImplementation (the Batch push SDK): events and attributes go to
// the device log; the push inbox is kept in push-inbox.json in the device's data folder (or
// BILL_HOST_INBOX), started from the sample inbox.json beside the program (each entry received
// HoursAgo hours before that first use); the host's "push" command delivers a push into it.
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
            /// <summary>When the push arrived (UTC); kept, so a push is the same one at each fetch.</summary>
            public DateTime? Received { get; set; }
        }

        static readonly object Gate = new object();

        static string SamplePath => Path.Combine(System.AppContext.BaseDirectory, "inbox.json");

        static string InboxPath => Environment.GetEnvironmentVariable("BILL_HOST_INBOX") ?? Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, "push-inbox.json");

        public void TrackEvent(string eventOrView) => DeviceLog.Log("push SDK event " + eventOrView);

        public void SetAttribute(string key, object value) => DeviceLog.Log("push SDK attribute " + key + "=" + value);

        public string GetInstalationId() => new Guid(MD5.HashData(Encoding.UTF8.GetBytes("push " + Environment.MachineName))).ToString();

        public void FetchInboxNotifications(Action<List<BatchInboxNotification>> onInboxNotificationsRetrievedSubsequent)
        {
            onInboxNotificationsRetrievedSubsequent(ReadInbox().Select(e => new BatchInboxNotification
            {
                Title = e.Title,
                Body = e.Body,
                DeepLink = e.DeepLink,
                DateTimeReceived = e.Received.Value
            }).ToList());
        }

        /// <summary>A push arrives on the device, as the SDK keeps it: newest first in the inbox.</summary>
        public static void Deliver(string title, string body, string deepLink)
        {
            lock (Gate)
            {
                var entries = ReadInbox();
                entries.Insert(0, new InboxEntry { Title = title, Body = body, DeepLink = deepLink, Received = DateTime.UtcNow });
                File.WriteAllText(InboxPath, JsonConvert.SerializeObject(entries, Formatting.Indented));
            }
            DeviceLog.Show("push received: " + title + (deepLink == null ? "" : " -> " + deepLink));
        }

        static List<InboxEntry> ReadInbox()
        {
            lock (Gate)
            {
                var path = InboxPath;
                var fromSample = !File.Exists(path);
                var source = fromSample ? SamplePath : path;
                var entries = (File.Exists(source) ? JsonConvert.DeserializeObject<List<InboxEntry>>(File.ReadAllText(source)) : null) ?? new List<InboxEntry>();
                foreach (var entry in entries.Where(e => e.Received == null))
                    entry.Received = DateTime.UtcNow.AddHours(-entry.HoursAgo);
                if (fromSample)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    File.WriteAllText(path, JsonConvert.SerializeObject(entries, Formatting.Indented));
                }
                return entries;
            }
        }
    }
}
