// Stands in for 004_BillDroid AndroidDeviceInfo: what the app learns about the phone. As on
// Android, the device counts as the chain's staff device when the staff app is installed (see
// HostAppLinkService); the device id is name-based on this machine's name, as Android's is on ANDROID_ID.
using System;
using System.Security.Cryptography;
using System.Text;
using Bill.Business.Services.DeviceInfo;

namespace Bill.Host.Services
{
    public class HostDeviceInfo : IDeviceInfo
    {
        public string GenerateDeviceId() => new Guid(MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToString();

        public string OSCode() => "A";

        public string PhoneModel() => "Bill.Host";

        public string OSVersion() => Environment.OSVersion.Version.ToString();

        public string AppVersion() => typeof(Bill.Business.Services.Abstract.IAppLinkService).Assembly.GetName().Version?.ToString(3) ?? "-1";

        public string AppVersionCode() => typeof(Bill.Business.Services.Abstract.IAppLinkService).Assembly.GetName().Version?.Major.ToString() ?? "-1";

        public bool IsGalmetroDevice() => new HostAppLinkService().CanOpenStoreUrl("com.galmetro.galmetro");

        public void KillApp()
        {
            DeviceLog.Show("app process killed");
            Environment.Exit(0);
        }
    }
}
