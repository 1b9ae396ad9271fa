// Stands in for 004_BillDroid NotificationConfigurationImplementation: whether the app may show
// notifications (BILL_HOST_NOTIFICATIONS=off says no), and the phone's settings page for them; and
// for the platform's answer to the app's RegisterNotificationMsg: the phone registers for pushes, the
// push SDK hands its token to the app (as 004_BillDroid MyTokenReceiver does) and the app's action runs.
using System;
using Bill.Business.Core;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Services;
using Bill.Business.Services.Abstract;
using Bill.Business.Utils.Extensions;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;

namespace Bill.Host.Services
{
    public class HostNotificationConfiguration : INotificationConfiguration
    {
        public bool IsNotificationEnabled() => Environment.GetEnvironmentVariable("BILL_HOST_NOTIFICATIONS") != "off";

        public void GoToSetting() => DeviceLog.Show("open the system settings page of the app");

        static readonly object Phone = new object();

        /// <summary>Call at start: the phone answers each registration the app asks for (once, however often it is called).</summary>
        public static void ListenForRegistration()
        {
            Messenger.Default.Unregister<RegisterNotificationMsg>(Phone);
            // The phone asks the user and the push SDK registers after the app's call has returned.
            Messenger.Default.Register<RegisterNotificationMsg>(Phone, msg => Device.BeginInvokeOnMainThread(() =>
            {
                var token = "push-" + DependencyService.Get<IBatchService>().GetInstalationId();
                DeviceLog.Log("registered for notifications, push token " + token);
                DependencyService.Get<NotificationService>().SendTokenToServer(token, "FCM").FireAndForget();
                msg.OnNativeNotificationAnsweredAction?.Invoke();
            }));
        }
    }
}
