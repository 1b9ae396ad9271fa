/*
 * Shows the notification inbox and lets the user open or delete entries and opt in to
 * notifications. Loading from the cache and from the server both go through LoadDataAsync, which
 * fetches the inbox from BatchProxyService. That result and the list returned after a delete both
 * pass through UpdateNotifications, which replaces the bound collection only when the content
 * differs. IsNotificationEnabled is computed from cached opt-in values, so it is refreshed by
 * raising its change notification.
 */
using Bill.Business.Models.Notifications;
using Bill.Business.Services;
using Bill.Business.Services.Abstract;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Core.Collections;
using Bill.Core.Commands;
using Bill.Services;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Bill.ViewModels.Notifications
{
    public class NotificationCenterViewModel : PageViewModelCacheAware
    {
        private readonly BatchProxyService _batchProxyService = DependencyService.Get<BatchProxyService>();
        private readonly IFirebaseAnalyticsService _firebaseStatisticService;

        public ObservableRangeCollection<BatchInboxNotification> Notifications { get; } = new ObservableRangeCollection<BatchInboxNotification>();

        public Command ActivateNotificationCommand => new Command(ActivateNotification);
        public CommandAsync<BatchInboxNotification> GotoNotificationCommand => new CommandAsync<BatchInboxNotification>(GotoNotificationAsync);
        public CommandAsync<BatchInboxNotification> RemoveFromNotificationCommand => new CommandAsync<BatchInboxNotification>(RemoveFromNotificationAsync);

        /// <summary>
        /// True when the game or the offer opt-in is stored as true; the game value falls back to
        /// the Weko key only when the Grattage key is absent. Example: Grattage "False", Weko
        /// "True" and Bons absent give false || false, so the result is false, because a missing
        /// value converts to false.
        /// </summary>
        public bool IsNotificationEnabled
        {
            get
            {
                var optinGameNotification = CacheService.Current.GetStringValueIfExist($"AcceptNotification{NotificationRegisterOrigin.Grattage}");
                if (optinGameNotification == null)
                {
                    optinGameNotification = CacheService.Current.GetStringValueIfExist($"AcceptNotification{NotificationRegisterOrigin.Weko}");
                }

                var optinOfferNotification = CacheService.Current.GetStringValueIfExist($"AcceptNotification{NotificationRegisterOrigin.Bons}");
                return Convert.ToBoolean(optinGameNotification) || Convert.ToBoolean(optinOfferNotification);
            }
        }

        public NotificationCenterViewModel() : base(LoadingMode.LoadFromCacheOrServer, StatisticsInfo.Modules.CentreNotifications, trackViewOnLoaded: true)
        {
            _firebaseStatisticService = DependencyService.Get<IFirebaseAnalyticsService>();
        }

        /// <summary>
        /// Also hands UpdateNotifications to the service as a callback. A null result becomes an
        /// empty list so the shown list is cleared, and loading always reports success.
        /// </summary>
        private async Task<bool> LoadDataAsync(bool getFromApi)
        {
            var localNotifications = await _batchProxyService.GetInboxNotificationsAsync(UpdateNotifications, true) ?? new System.Collections.Generic.List<BatchInboxNotification>();
            UpdateNotifications(localNotifications);
            return true;
        }

        /// <summary>
        /// Skips ReplaceRange when IsEqualWith finds the lists match, so an unchanged reload leaves
        /// the bound collection alone.
        /// </summary>
        private void UpdateNotifications(System.Collections.Generic.List<BatchInboxNotification> notifications)
        {
            if (!notifications.IsEqualWith(Notifications.ToList()))
            {
                Notifications.ReplaceRange(notifications);
            }
        }

        /// <summary>
        /// Marks both the offer and game opt-ins in analytics, registers RGPD consent, then makes
        /// the view re-read IsNotificationEnabled.
        /// </summary>
        private void ActivateNotification()
        {
            _firebaseStatisticService.SetUserProperties("optin_offer", "1");
            _firebaseStatisticService.SetUserProperties("optin_games", "1");
            DependencyService.Get<NotificationService>().RegisterNotificationAsync(NotificationRegisterOrigin.RGPD, true);
            OnPropertyChanged(nameof(IsNotificationEnabled));
        }

        /// <summary>
        /// Logs the tap, follows the deep link if there is one, and marks the notification read
        /// even when there is no link.
        /// </summary>
        private async Task GotoNotificationAsync(BatchInboxNotification notification)
        {
            DependencyService.Get<FirebaseStatisticService>().SendTapOnNotification(StatisticsInfo.Modules.CentreNotifications, ScreenName);
            if (notification.DeepLink != null)
            {
                DependencyService.Get<NavigationService>().NavigateFromLink(notification.DeepLink);
            }

            await _batchProxyService.SetNotificationAsReadAsync(notification);
        }

        /// <summary>
        /// The service returns the list left after the delete, and that list replaces the shown
        /// one.
        /// </summary>
        private async Task RemoveFromNotificationAsync(BatchInboxNotification selectedNotification)
        {
            UpdateNotifications(await _batchProxyService.DeleteNotificationAsync(selectedNotification));
        }

        public override Task<bool> LoadDataFromCache()
        {
            return LoadDataAsync(false);
        }

        public override Task<bool> LoadDataFromServer()
        {
            return LoadDataAsync(true);
        }
    }
}
