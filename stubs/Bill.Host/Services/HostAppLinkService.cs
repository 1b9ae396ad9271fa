// Stands in for 004_BillDroid AppLinkServiceImplementation: opens another app if it is installed,
// else its store page. The apps "installed" on this device are BILL_HOST_INSTALLED_APPS (comma
// separated package names), by default the chain's staff app com.galmetro.galmetro.
using System;
using System.Linq;
using Bill.Business.Services.Abstract;

namespace Bill.Host.Services
{
    public class HostAppLinkService : IAppLinkService
    {
        public static string[] InstalledApps =>
            (Environment.GetEnvironmentVariable("BILL_HOST_INSTALLED_APPS") ?? "com.galmetro.galmetro")
            .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

        public void OpenStoreUrl(string urlStore, string urlApp)
        {
            if (CanOpenStoreUrl(urlApp))
                DeviceLog.Show("open app " + urlApp);
            else
                DeviceLog.Show("open store page " + urlStore);
        }

        public bool CanOpenStoreUrl(string urlApp) => urlApp != null && InstalledApps.Contains(urlApp);
    }
}
