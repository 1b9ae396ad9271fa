// Stands in for 004_BillDroid StatusBarImplemented: colours the phone's status bar.
using Bill.Business.Services.Abstract;
using Xamarin.Forms;

namespace Bill.Host.Services
{
    public class HostStatusBar : IStatusBarService
    {
        public void SetColor(Color color) => DeviceLog.Log("status bar colour " + color.ToHex());
    }
}
