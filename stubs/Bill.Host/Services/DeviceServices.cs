// Stands in for what 004_BillDroid's MainActivity registers with the DependencyService: the
// Android implementations of the app's device interfaces.
using Bill.Services;
using Bill.Services.Abstract;
using Bill.Services.ActionForSocialNetwork;
using Bill.Services.DeviceInfo;
using Xamarin.Forms;

namespace Bill.Host.Services
{
    public static class DeviceServices
    {
        public static void Register()
        {
            DependencyService.Register<IStatusBarService, HostStatusBar>();
            DependencyService.Register<IBrightnessManagement, HostBrightness>();
            DependencyService.Register<IDeviceInfo, HostDeviceInfo>();
            DependencyService.Register<IAppLinkService, HostAppLinkService>();
            DependencyService.Register<IUrlScheme, HostUrlScheme>();
            DependencyService.Register<INotificationConfiguration, HostNotificationConfiguration>();
            DependencyService.Register<IFirebaseAnalyticsService, HostFirebaseAnalytics>();
            DependencyService.Register<ILoggingRelease, HostLogging>();
            DependencyService.Register<ILockScreenManagement, HostLockScreen>();
            DependencyService.Register<IATTManager, HostATTManager>();
            DependencyService.Register<IMediaService, HostMediaService>();
            DependencyService.Register<IBrareRioService, HostBrareRioService>();
            DependencyService.Register<IOpenFileHelper, HostOpenFileHelper>();
            DependencyService.Register<ILaunchScanAchatForMC18, HostLaunchScanAchat>();
        }
    }
}
