// Stands in for 004_BillDroid FirebaseAnalyticsServiceImplementation: analytics events, written to the device log.
using Bill.Business.Services.Abstract;
using Newtonsoft.Json;

namespace Bill.Host.Services
{
    public class HostFirebaseAnalytics : IFirebaseAnalyticsService
    {
        /// <summary>
        /// Nothing reaches Firebase here: each event only goes to device.log.
        /// </summary>
        public void LogEvent(string eventId, object parameters) => DeviceLog.Log("analytics event " + eventId + " " + JsonConvert.SerializeObject(parameters));

        public void SetUserId(string userId) => DeviceLog.Log("analytics user " + userId);

        public void SetUserProperties(string key, string value) => DeviceLog.Log("analytics property " + key + "=" + value);
    }
}
