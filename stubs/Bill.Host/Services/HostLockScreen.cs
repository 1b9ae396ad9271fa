// Stands in for 004_BillDroid LockScreenManagementImplementation: keeps the screen on.
using Bill.Business.Services.Abstract;

namespace Bill.Host.Services
{
    public class HostLockScreen : ILockScreenManagement
    {
        public void PreventLockScreen(bool value) => DeviceLog.Show(value ? "screen kept on" : "screen may lock again");
    }
}
