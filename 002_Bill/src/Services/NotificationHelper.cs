/*
 * Shows the notification-permission popup for an origin only when the cache holds no
 * AcceptNotification{origin} value. Otherwise it calls the answered callback at once.
 */
using System;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.ViewModels.Notifications;
using Xamarin.Forms;

namespace Bill.Services
{
    public class NotificationHelper
    {
        public static void RegisterNotificationUI(NotificationRegisterOrigin origin, bool showLaterCase = false, Action onNotificationAnsweredAction = null)
        {
            if (string.IsNullOrEmpty(CacheService.Current.GetStringValueIfExist($"AcceptNotification{origin}")))
            {
                // The popup is not awaited, so this returns before the user answers. In that case
                // the callback goes to the view model instead of being invoked here.
                DependencyService
                    .Get<NavigationService>()
                    .PushPopupAsync(new AskNotificationViewModel(StatisticsInfo.Modules.FirebasePopin, origin, showLaterCase, onNotificationAnsweredAction));
            }
            else
            {
                onNotificationAnsweredAction?.Invoke();
            }
        }
    }
}
