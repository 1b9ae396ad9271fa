/*
 * Wraps the platform's IBatchService for event tracking, user attributes, opt-in reporting and an
 * inbox of push notifications kept in the local cache. The inbox list is stored under one cache
 * key. GetInboxNotificationsAsync returns the cached copy at once and starts a fetch whose handler
 * merges the fetched items with the cached ones, saves them, and passes a filtered list to a
 * callback on the UI thread. Marking as read and deleting only change flags on cached items, and
 * the merge carries those flags into later fetches. Under the mock configuration a nested class
 * supplies random test data in place of the platform fetch and count.
 */
namespace Bill.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Bill.Core;
    using Bill.Models.Notifications;
    using Bill.Utils.Helpers;
    using Xamarin.Forms;

    /// <summary>
    /// Holds no inbox list of its own. The list lives only in the cache entry reached through
    /// CacheService.Current, so every instance reads and writes the same data.
    /// </summary>
    public class BatchProxyService
    {
        /// <summary>
        /// Cache key under which the full, unfiltered inbox list is saved, including deleted items
        /// and items past the display window.
        /// </summary>
        public const string InboxNotificationsKey = "InboxNotificationsKey";
        /// <summary>
        /// Display window in calendar days used by FilterNotificationForUICase. An item whose date
        /// is 14 days back is still shown; one from 15 days back is not.
        /// </summary>
        private const int MaxDaysNotificationsDisplayed = 14;

        private readonly IBatchService _batchService;
        /// <summary>
        /// _optinJeux and _optinCom keep the last values given to SendOptinAndMobinaute, and that
        /// method is the only place that reads them.
        /// </summary>
        private string _optinJeux;
        private string _optinCom;

        /// <summary>
        /// Callback from the most recent GetInboxNotificationsAsync call, read by the two wrapper
        /// handlers. Each call overwrites it.
        /// </summary>
        private Action<List<BatchInboxNotification>> _onInboxNotificationsRetrievedSubsequently;

        /// <summary>
        /// Asked of the platform service on every read; the value is not stored here.
        /// </summary>
        public string InstalationId => _batchService.GetInstalationId();

        public BatchProxyService()
        {
            // Resolved once per instance, so an IBatchService implementation has to be registered
            // with DependencyService before this constructor runs.
            _batchService = DependencyService.Get<IBatchService>();
        }

        public void SendOptinAndMobinaute(string optinJeux, string optinCom)
        {
            _optinCom = optinCom;
            _optinJeux = optinJeux;

            string intalationId = _batchService.GetInstalationId();

            // The opt-ins reach the server in the order (com, jeux), the reverse of this method's
            // parameters. Keep that mapping when changing either signature.
            DependencyService.Get<NotificationService>().SendMobinauteAndOptinToServer(intalationId, _optinCom, _optinJeux);
        }

        public void TagView(TrackView tagKey)
        {
            // The enum member's name is the event name sent, so renaming a TrackView member
            // changes the event that gets recorded.
            _batchService.TrackEvent(tagKey.ToString());
        }

        public void TagEvent(TrackEvent tagKey)
        {
            // Sent by member name, as in TagView.
            _batchService.TrackEvent(tagKey.ToString());
        }

        public void TagUserPropertie(UserProperties tagKey, object value)
        {
            // The UserProperties member name becomes the attribute key, and the value is passed on
            // unchanged.
            _batchService.SetAttribute(tagKey.ToString(), value);
        }

        /// <summary>
        /// Returns badge text for the cached inbox at once and later sends a second one, computed
        /// from the fetched list, to the callback. It passes consumeNotifications: false so that
        /// counting never clears the IsNew flags.
        /// </summary>
        public async Task<string> GetNewNotificationsCountAsync(Action<string> onNewNotificationsCountRetrievedSubsequently)
        {
            var notifications = await GetInboxNotificationsAsync(fetchedNotifications =>
            {
                // The fetch handler has already filtered this list, so deleted items and items
                // outside the window never count.
                var newNotificationsCount = GetNewNotificationsCount(fetchedNotifications);
                ThreadHelper.InvokeOnUIThread(() => onNewNotificationsCountRetrievedSubsequently.Invoke(newNotificationsCount));
            }, consumeNotifications: false);

            // Counts the filtered cached list, or the empty list when nothing is cached, which
            // gives an empty badge.
            return GetNewNotificationsCount(notifications);
        }

        /// <summary>
        /// Answers twice. It returns the filtered cached list at once (an empty list if nothing is
        /// cached), and later sends the freshly fetched list to the callback on the UI thread. Each
        /// fetch answers the callback of its own call, even while an earlier one is still pending.
        /// </summary>
        public async Task<List<BatchInboxNotification>> GetInboxNotificationsAsync(Action<List<BatchInboxNotification>> onInboxNotificationsRetrievedSubsequently, bool consumeNotifications = true)
        {
            var notificationFromCache = await CacheService.Current.GetDataIfExistAsync<List<BatchInboxNotification>>(InboxNotificationsKey, useJson: false);

            // Stored for the handlers that read the field; the fetches started below carry this
            // callback themselves.
            _onInboxNotificationsRetrievedSubsequently = onInboxNotificationsRetrievedSubsequently;

            // In mock mode with a non-empty cache no fetch is started, so the callback is never
            // called and only the returned list answers. With an empty cache the mock fetch always
            // consumes, whatever consumeNotifications says.
            if (ConfigurationSettings.CurrentConfig == ConfigurationSettings.MOCK_CONFIG) // Mock ON
            {
                if (notificationFromCache != null && notificationFromCache.Any())  // Récupération depuis le cache
                {

                    FilterNotificationForUICase(notificationFromCache); //Permet d'enlever les notifications 
                }
                else // Mock des notifications
                {
                    // The mock calls back synchronously, but OnInboxNotificationsFetched moves the
                    // work into a background task, so the callback does not run inside this call.
                    BatchInboxNotificationsMock.FetchInboxNotifications(fetched => OnInboxNotificationsFetched(fetched, true, onInboxNotificationsRetrievedSubsequently));
                }
            }
            else // Mock off
            {
                // consumeNotifications only decides whether the handler clears IsNew on the
                // fetched items; both branches fetch the same way.
                if (consumeNotifications) // Si marquer comme vu
                {
                    _batchService.FetchInboxNotifications(fetched => OnInboxNotificationsFetched(fetched, true, onInboxNotificationsRetrievedSubsequently));
                }
                else
                {
                    _batchService.FetchInboxNotifications(fetched => OnInboxNotificationsFetched(fetched, false, onInboxNotificationsRetrievedSubsequently));
                }
            }

            // With nothing cached, the caller gets an empty list now and receives the fetched list
            // only through the callback.
            if (notificationFromCache == null)
            {
                return new List<BatchInboxNotification>();
            }

            return FilterNotificationForUICase(notificationFromCache); //Permet d'enlever les notifications 

        }

        /// <summary>
        /// Marks both the given instance and its equal in the cache as read, then writes the whole
        /// list back. The cached copy matters because the next fetch keeps the cached instance's
        /// flags over the fetched one.
        /// </summary>
        public async Task SetNotificationAsReadAsync(BatchInboxNotification notification)
        {
            notification.IsUnread = false;

            var notificationsFromCache = await CacheService.Current.GetDataIfExistAsync<List<BatchInboxNotification>>(InboxNotificationsKey, useJson: false);

            // With no cached list, the change stays on the passed object only and nothing is
            // saved.
            if (notificationsFromCache == null)
            {
                return;
            }

            // Matching uses BatchInboxNotification.Equals rather than reference identity, so an
            // item held by the UI finds its cached counterpart even when they are different
            // instances.
            var notificationFromCache = notificationsFromCache.FirstOrDefault(n => n.Equals(notification));

            if (notificationFromCache != null)
            {
                notificationFromCache.IsUnread = false;
            }
            // Saved even when no match was found, which writes the list back unchanged.
            await CacheService.Current.AddDataAsync(InboxNotificationsKey, notificationsFromCache);
        }

        /// <summary>
        /// Soft delete: the item is flagged with IsDeleted, not removed. The merge in
        /// OnInboxNotificationsFetched then keeps it hidden when a later fetch returns it again.
        /// Returns the list the UI should now show.
        /// </summary>
        public async Task<List<BatchInboxNotification>> DeleteNotificationAsync(BatchInboxNotification notification)
        {
            notification.IsDeleted = true;

            var notificationsFromCache = await CacheService.Current.GetDataIfExistAsync<List<BatchInboxNotification>>(InboxNotificationsKey, useJson: false);

            if (notificationsFromCache == null)
            {
                // Without a cache nothing is saved and an empty list is returned, although the
                // passed item itself has been flagged.
                return new List<BatchInboxNotification>();

            }

            var notificationFromCache = notificationsFromCache.FirstOrDefault(n => n.Equals(notification));

            if (notificationFromCache != null)
            {
                notificationFromCache.IsDeleted = true;
            }

            await CacheService.Current.AddDataAsync(InboxNotificationsKey, notificationsFromCache);

            // Filtered, so the item just deleted and any items past the window drop out.
            return FilterNotificationForUICase(notificationsFromCache);
        }

        private List<BatchInboxNotification> FilterNotificationForUICase(List<BatchInboxNotification> notificationsFromCache)
        {
            // Compares calendar dates, so the time of day is ignored. An item received at 23:59 is
            // 1 day old at 00:01. Items dated in the future give a negative age and pass. The
            // input list is left unchanged.
            return notificationsFromCache.Where(item => (DateTime.Now.Date - item.DateTimeReceived.Date).TotalDays <= BatchProxyService.MaxDaysNotificationsDisplayed && item.IsDeleted == false).ToList();
        }

        /// <summary>
        /// Prunes the cached list itself rather than a filtered copy. Items more than 14 calendar
        /// days old (the same cutoff as MaxDaysNotificationsDisplayed) are removed for good.
        /// Deleted items inside the window stay, so their IsDeleted flag still hides them after the
        /// next fetch.
        /// </summary>
        public async Task ClearInboxForUpdateVersion()
        {
            var notificationsFromCache = await CacheService.Current.GetDataIfExistAsync<List<BatchInboxNotification>>(InboxNotificationsKey, useJson: false);

            if (notificationsFromCache == null)
            {
                return;
            }

            notificationsFromCache.RemoveAll(notification => (DateTime.Now.Date - notification.DateTimeReceived.Date).TotalDays > 14);

            await CacheService.Current.AddDataAsync(InboxNotificationsKey, notificationsFromCache);
        }

        /// <summary>
        /// Forwards with the callback held in the field, which belongs to the latest
        /// GetInboxNotificationsAsync call and so may not be the call that started this fetch.
        /// </summary>
        private void OnInboxNotificationsFetchedWithConsumption(List<BatchInboxNotification> fetchedNotifications)
        {
            OnInboxNotificationsFetched(fetchedNotifications, consumeNotifications: true, _onInboxNotificationsRetrievedSubsequently);
        }



        /// <summary>
        /// Same as the consuming wrapper, but leaves IsNew as fetched.
        /// </summary>
        private void OnInboxNotificationsFetchedWithoutConsumption(List<BatchInboxNotification> fetchedNotifications)
        {
            OnInboxNotificationsFetched(fetchedNotifications, consumeNotifications: false, _onInboxNotificationsRetrievedSubsequently);
        }

        /// <summary>
        /// Merges a fetched list into the cache away from the calling thread, then answers the
        /// callback. The fetched list decides which items exist: cached items missing from it are
        /// dropped when the list is saved.
        /// </summary>
        private void OnInboxNotificationsFetched(List<BatchInboxNotification> fetchedNotifications, bool consumeNotifications, Action<List<BatchInboxNotification>> onInboxNotificationsRetrieved)
        {
            // The task is not awaited. An exception inside it does not reach any caller, and the
            // callback is then not called.
            Task.Run(async () =>
            {
                var notificationsFromCache = await CacheService.Current.GetDataIfExistAsync<List<BatchInboxNotification>>(InboxNotificationsKey, useJson: false);

                if (notificationsFromCache != null)
                {
                    // Each fetched item is swapped for its equal cached instance when there is
                    // one, which keeps the local IsUnread, IsDeleted and IsNew values. Example:
                    // the cache holds A (deleted) and B, and the fetch returns A and C; the result
                    // is cached A (still deleted) and C, and B is gone.
                    fetchedNotifications = fetchedNotifications.Select(fetchedNotification => notificationsFromCache.FirstOrDefault(notificationFromCache => notificationFromCache.Equals(fetchedNotification)) ?? fetchedNotification).ToList();
                }

                if (consumeNotifications)
                {
                    // Clears IsNew on every item, cached instances included, so a later count
                    // finds none and gives an empty badge.
                    fetchedNotifications.ForEach(notification => notification.IsNew = false);
                }

                // The full merged list is saved before filtering, so deleted and old items stay in
                // the cache with their flags for the next merge.
                await CacheService.Current.AddDataAsync(InboxNotificationsKey, fetchedNotifications);
                fetchedNotifications = FilterNotificationForUICase(fetchedNotifications);
                // The lambda captures the filtered list and hands it to the callback on the UI
                // thread.
                ThreadHelper.InvokeOnUIThread(() => onInboxNotificationsRetrieved.Invoke(fetchedNotifications));
            });
        }

        /// <summary>
        /// Turns the number of items with IsNew into badge text: 0 gives an empty string, 1 to 9
        /// give their digits, and 10 or more give "9+". Example: 12 new items give "9+", and 3 give
        /// "3".
        /// </summary>
        internal static string GetNewNotificationsCount(List<BatchInboxNotification> notifications)
        {
            var newNotificationsCount = notifications.Count(persistedNotification => persistedNotification.IsNew);

            // In mock mode the counted value is replaced by a random number from 0 to 19, so the
            // badge can differ on each call.
            if (ConfigurationSettings.CurrentConfig == ConfigurationSettings.MOCK_CONFIG)
            {
                newNotificationsCount = BatchInboxNotificationsMock.GetNewNotificationsCount();
            }

            if (newNotificationsCount == 0)
            {
                return string.Empty;
            }

            if (newNotificationsCount > 9)
            {
                return "9+";
            }

            return newNotificationsCount.ToString();
        }


        /// <summary>
        /// Test data used only under MOCK_CONFIG, in place of the platform fetch and count.
        /// </summary>
        private static class BatchInboxNotificationsMock
        {
            internal static void FetchInboxNotifications(Action<List<BatchInboxNotification>> onInboxNotificationsFetched)
            {
                List<BatchInboxNotification> fetchedNotifications;

                // Next(0, 5) yields 0 to 4, so about one call in five returns an empty inbox and
                // the rest return the full sample list.
                if (new Random().Next(0, 5) != 0)
                {
                    fetchedNotifications = GenerateNotificationMockData();
                }
                else
                {
                    fetchedNotifications = new List<BatchInboxNotification>();
                }

                // Called synchronously, before this method returns.
                onInboxNotificationsFetched(fetchedNotifications);
            }

            internal static int GetNewNotificationsCount()
            {
                // The upper bound is exclusive, so results run from 0 to 19, which covers the
                // empty, single-digit and "9+" badge cases.
                return new Random().Next(0, 20);
            }

            /// <summary>
            /// Ages range from one minute to 16 days. The 16-day item always falls outside the
            /// display window. The items at 14 days plus a few hours sit on its edge: whether their
            /// date counts as 14 or 15 days back depends on the hour when the filter runs.
            /// </summary>
            private static List<BatchInboxNotification> GenerateNotificationMockData()
            {
                var notifs = new List<BatchInboxNotification>();

                notifs.Add(new BatchInboxNotification()
                {
                    Title = "Vos catalogues E.Tormelia a protée de main",
                    Body = "Profitez des meilleures promos et ajoutez-les à votre panier 😎",
                    DeepLink = "tormeliaheyo://prospectus",
                    DateTimeReceived = DateTime.UtcNow.AddMinutes(-1),
                    IsUnread = true
                });

                notifs.Add(new BatchInboxNotification()
                {
                    Title = "A la recherche de bons plans ? 🕵",
                    Body = "Retrouvez chaque mois nos bons de réductions pour faire toujours plus d'économies !",
                    DeepLink = "tormeliaheyo://bons",
                    DateTimeReceived = DateTime.UtcNow.AddHours(-1),
                    IsUnread = true
                });

                notifs.Add(new BatchInboxNotification()
                {
                    Title = "Ne passez pas à coté de nos catalogues !",
                    Body = "Découvrez toute nos promos rayon par rayon et remplissez votre liste de courses en un clic !",
                    DateTimeReceived = DateTime.UtcNow.AddHours(-2),
                    IsUnread = true
                });

                notifs.Add(new BatchInboxNotification()
                {
                    Title = "Des bons de réduction vous attendent ! 🥰",
                    Body = "Découvrez-les et ajoutez vos préférés directement sur votre carte E.Tormelia !",
                    DeepLink = "tormeliaheyo://bons",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-1),
                    IsUnread = true
                });

                notifs.Add(new BatchInboxNotification()
                {
                    Title = string.Empty,
                    Body = "Fermeture exceptionnelle de votre hypermarché ce dimanche 15 Aout",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-5),
                    IsUnread = true
                });

                notifs.Add(new BatchInboxNotification()
                {
                    Title = "Toc toc, des promos vous attendent !",
                    Body = "Venez vite découvrir tous les bons plans disponible sur Mon E.Tormelia, votre assistant personnel de course",
                    DeepLink = "tormeliaheyo://acceuil",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-6),
                    IsUnread = true

                });

                notifs.Add(new BatchInboxNotification()
                {
                    Title = "Opération 'Cuisinez, Conservez, Emportez !'",
                    Body = "Collectionnez vos vignettes sur votre carte E.Tormelia depuis l'appli ! 😀",
                    DeepLink = "tormeliaheyo://jeux",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-7),
                    IsUnread = true

                });

                notifs.Add(new BatchInboxNotification()
                {
                    Title = "Opération 'Cuisinez, Conservez, Emportez !'",
                    Body = "2 vignettes offertes en collectiionnant vos vignettes sur votre Carte E.Tormelia depuis l'appli !! 🎉🎉",
                    DeepLink = "tormeliaheyo://jeux",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-8),
                    IsUnread = true

                });
                notifs.Add(new BatchInboxNotification()
                {
                    Title = "Vos parcours Gagnant ont débuté !'",
                    Body = "Participez et tentez de gagner jusqu'à 50€ en Ticket E.Tormelia ! Profitez-en-vite !",
                    DeepLink = "tormeliaheyo://jeux",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-8).AddHours(-1),
                    IsUnread = true
                });

                notifs.Add(new BatchInboxNotification()
                {
                    Title = string.Empty,
                    Body = "Le soleil & les nouveaux bons de réduction Mon E.Tormelia sont là: une belle journée en perspective !",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-9),
                    IsUnread = true
                });
                notifs.Add(new BatchInboxNotification()
                {
                    Title = string.Empty,
                    Body = "Rayon poissonnerie, c'est à vous !",
                    DeepLink = "tormeliaheyo://filesAttente",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-10),
                    IsUnread = true

                });

                notifs.Add(new BatchInboxNotification()
                {
                    Title = string.Empty,
                    Body = "Rayon poissonnerie, c'est bientôt votre tour !",
                    DeepLink = "tormeliaheyo://filesAttente",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-11),
                    IsUnread = true

                });

                notifs.Add(new BatchInboxNotification()
                {
                    Title = string.Empty,
                    Body = "Félicitation ! Vous avez remporté un bon d'achat grâce à votre participation au Weko",
                    DeepLink = "tormeliaheyo://jeux/weko/resultat",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-12),
                    IsUnread = true
                });

                notifs.Add(new BatchInboxNotification()
                {
                    Title = string.Empty,
                    Body = "Tentez de remporter 150€ en jouant au Weko sur l'application Mon E.Tormelia",
                    DeepLink = "tormeliaheyo://jeux/weko",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-13),
                    IsUnread = true
                });

                notifs.Add(new BatchInboxNotification()
                {
                    Title = string.Empty,
                    Body = "Vous venez de gagner des vignettes du jeu de grattage",
                    DeepLink = "tormeliaheyo://jeux/grattage",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-14),
                    IsUnread = true
                });

                notifs.Add(new BatchInboxNotification()
                {
                    Title = string.Empty,
                    Body = "Le tirage de la Tombola a eu lieu ! Découvrer le résultat",
                    DeepLink = "tormeliaheyo://jeux/tombola",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-14).AddHours(-1),
                    IsUnread = true
                });
                notifs.Add(new BatchInboxNotification()
                {
                    Title = string.Empty,
                    Body = "Vous avez remporté un bulletin de tombola ! Rendez-vous sur Mon E.Tormelia pour le jouer",
                    DeepLink = "tormeliaheyo://jeux/tombola",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-14).AddHours(-2),
                    IsUnread = true
                });
                notifs.Add(new BatchInboxNotification()
                {
                    Title = string.Empty,
                    Body = "Une tombola vient de débuter dans votre magasin ! Découvrez le défi pour remporter des bulletins",
                    DeepLink = "tormeliaheyo://jeux/tombola",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-14).AddHours(-3),
                    IsUnread = true
                });
                notifs.Add(new BatchInboxNotification()
                {
                    Title = string.Empty,
                    Body = "Vous avez gagné un lot grace à la Tombola ! N'oubliez pas de venir le récupérer dans votre magasin",
                    DeepLink = "tormeliaheyo://jeux/tombola",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-14).AddHours(-2),
                    IsUnread = true
                });

                notifs.Add(new BatchInboxNotification()
                {
                    Title = "JDD notification épuré !",
                    Body = "Cette notification ne devrait pas être visible !",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-16),
                    IsUnread = true
                });

                return notifs;
            }
        }

        /// <summary>
        /// TagView sends member names as event names, so renaming a member changes the event
        /// recorded. None is an ordinary member and is sent as "None" if passed.
        /// </summary>
        public enum TrackView
        {
            None,
            WekoHome,
            GrattageHome,
            TicketsFactures,
            Prospectus,
            Plan,
            MonMagasin,
            MonCompte,
            MaSelection,
            ListeMemo,
            LeMarche,
            ChangerMagasin,
            Billetterie,
            FileAttente
        }

        /// <summary>
        /// TagEvent sends these member names as event names, the same way TrackView is used.
        /// </summary>
        public enum TrackEvent
        {
            GrattageGagnant,
            AjoutBonCarte,
            AjoutDeuxBonCarte,
            AjoutTroisBonCarte,
            WekoGagnant,
            AjoutListeMemo,
            ScanProduit,
            FileAttenteBonneNote
        }

        /// <summary>
        /// TagUserPropertie uses these member names as attribute keys.
        /// </summary>
        public enum UserProperties
        {
            EstEncarte
        }
    }
}
