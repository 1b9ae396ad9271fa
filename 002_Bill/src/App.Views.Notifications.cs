/*
 * Registers the notification opt-in view and the notification center view with default arguments;
 * the opt-in view comes from the UI namespace and the center from Views.
 */
using Bill.Services;

namespace Bill
{
    public partial class App
    {
        /// <summary>
        /// Notification opt-in popup, notification inbox.
        /// </summary>
        static partial void RegisterNotificationsViews(ViewFactory viewFactory)
        {
            viewFactory.Register<ViewModels.Notifications.AskNotificationViewModel, UI.Notifications.AskNotificationView>();
            viewFactory.Register<ViewModels.Notifications.NotificationCenterViewModel, Views.Notifications.NotificationCenterView>();
        }
    }
}
