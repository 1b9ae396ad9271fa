/*
 * Popup asking the user to allow notifications for one origin. The constructor takes the title and
 * text from the origin; origins without a case leave both null. The Yes, No and close commands
 * close the popup, record an answer through NotificationService where one applies, and pass on the
 * caller's optional callback.
 */
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using System;
using Xamarin.Forms;

namespace Bill.ViewModels.Notifications
{
    public class AskNotificationViewModel : PageViewModelBase
    {
        /// <summary>
        /// Called once the user has answered; it may be null, hence the ?.Invoke calls.
        /// </summary>
        private Action _onNotificationAnsweredAction;

        public string ContentTitle { get; set; }
        public string ContentText { get; set; }
        public NotificationRegisterOrigin Origin { get; set; }
        /// <summary>
        /// When true, closing the popup records no answer.
        /// </summary>
        public bool ShowLaterCase { get; set; }

        public Command ClosePopupCommand => new Command(ClosePopup);
        public Command YesCommand => new Command(Yes);
        public Command NoCommand => new Command(No);
        public string Title => ContentTitle;

        public AskNotificationViewModel(StatisticsInfo.Modules statisticModuleKey, NotificationRegisterOrigin origin, bool showLaterCase = false, Action onNotificationAnsweredAction = null) : base(statisticModuleKey)
        {
            Origin = origin;
            ShowLaterCase = showLaterCase;
            _onNotificationAnsweredAction = onNotificationAnsweredAction;

            switch (origin)
            {
                default:
                    break;
                case NotificationRegisterOrigin.Bons:
                    ContentTitle = TextResources.Notification_Bons_Titre;
                    ContentText = TextResources.Notification_Bons_Description;
                    break;
                case NotificationRegisterOrigin.Grattage:
                    ContentTitle = TextResources.Notification_Grattage_Titre;
                    ContentText = TextResources.Notification_Grattage_Description;
                    break;
                case NotificationRegisterOrigin.Weko:
                    ContentTitle = TextResources.Notification_Weko_Titre;
                    ContentText = TextResources.Notification_Weko_Description;
                    break;
                case NotificationRegisterOrigin.RGPD:
                    ContentTitle = TextResources.Notification_RGPD_Titre;
                    ContentText = TextResources.Notification_RGPD_Description;
                    break;
                case NotificationRegisterOrigin.FileAttente:
                    ContentTitle = TextResources.File_Notification_Titre;
                    ContentText = TextResources.File_Notification_Description;
                    break;
            }
        }

        /// <summary>
        /// Records a refusal, closes the popup and runs the callback right away.
        /// </summary>
        private void No()
        {
            DependencyService.Get<NotificationService>().RegisterNotificationAsync(Origin, false);
            NavigationService.PopPopupAsync();
            _onNotificationAnsweredAction?.Invoke();
        }

        /// <summary>
        /// Records consent and hands the callback to the service instead of invoking it here, so
        /// the service decides when it runs.
        /// </summary>
        private void Yes()
        {
            DependencyService.Get<NotificationService>().RegisterNotificationAsync(Origin, true, _onNotificationAnsweredAction);
            NavigationService.PopPopupAsync();
        }

        /// <summary>
        /// Closing counts as a refusal unless ShowLaterCase is set; the callback runs either way.
        /// </summary>
        private void ClosePopup()
        {
            if (!ShowLaterCase) DependencyService.Get<NotificationService>().RegisterNotificationAsync(Origin, false, null);
            NavigationService.PopPopupAsync();
            _onNotificationAnsweredAction?.Invoke();
        }
    }
}
