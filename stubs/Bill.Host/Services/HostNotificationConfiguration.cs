// Stands in for 004_BillDroid NotificationConfigurationImplementation: whether the app may show
// notifications (BILL_HOST_NOTIFICATIONS=off says no), and the phone's settings page for them.
using System;
using Bill.Business.Services.Abstract;

namespace Bill.Host.Services
{
    public class HostNotificationConfiguration : INotificationConfiguration
    {
        public bool IsNotificationEnabled() => Environment.GetEnvironmentVariable("BILL_HOST_NOTIFICATIONS") != "off";

        public void GoToSetting() => DeviceLog.Show("open the system settings page of the app");
    }
}
