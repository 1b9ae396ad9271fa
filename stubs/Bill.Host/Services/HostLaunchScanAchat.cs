// Stands in for 004_BillDroid LaunchScanAchatForMC18Implementation: starts self-scanning on the
// store's handheld terminal.
using Bill.Business.Services;

namespace Bill.Host.Services
{
    public class HostLaunchScanAchat : ILaunchScanAchatForMC18
    {
        public void LaunchScanAchat() => DeviceLog.Show("start self-scanning on the handheld terminal");
    }
}
