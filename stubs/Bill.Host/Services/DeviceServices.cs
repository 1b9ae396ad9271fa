// Stands in for what 004_BillDroid's MainActivity sets up before the app starts: the Android
// implementations of the app's device interfaces, registered with the DependencyService, and the
// app's main thread id.
using Bill.Business.Services;
using Bill.Business.Services.Abstract;
using Bill.Business.Services.ActionForSocialNetwork;
using Bill.Business.Services.DeviceInfo;
using Xamarin.Forms;

namespace Bill.Host.Services
{
    public static class DeviceServices
    {
        /// <summary>Call after HeadlessPlatform.Init, before the App is made.</summary>
        public static void Register()
        {
            Bill.Business.Utils.Helpers.ThreadHelper.Initialize(HeadlessPlatform.Loop.ManagedThreadId);
            DependencyService.Register<IStatusBarService, HostStatusBar>();
            DependencyService.Register<IBrightnessManagement, HostBrightness>();
            DependencyService.Register<IDeviceInfo, HostDeviceInfo>();
            DependencyService.Register<IAppLinkService, HostAppLinkService>();
            DependencyService.Register<IUrlScheme, HostUrlScheme>();
            DependencyService.Register<INotificationConfiguration, HostNotificationConfiguration>();
            HostNotificationConfiguration.ListenForRegistration();
            DependencyService.Register<IFirebaseAnalyticsService, HostFirebaseAnalytics>();
            DependencyService.Register<ILoggingRelease, HostLogging>();
            DependencyService.Register<ILockScreenManagement, HostLockScreen>();
            DependencyService.Register<IATTManager, HostATTManager>();
            DependencyService.Register<IMediaService, HostMediaService>();
            DependencyService.Register<IBrareRioService, HostBrareRioService>();
            DependencyService.Register<IOpenFileHelper, HostOpenFileHelper>();
            DependencyService.Register<ILaunchScanAchatForMC18, HostLaunchScanAchat>();
            DependencyService.Register<ICalendarService, HostCalendarService>();
            DependencyService.Register<IHtmlToPdfGenerator, HostHtmlToPdfGenerator>();
            DependencyService.Register<IBatchService, HostBatchService>();
            DependencyService.Register<Bill.Business.Services.StoreReview.IStoreReviewService, HostStoreReviewService>();
        }
    }
}
