/*
 * Forwards tracking events and user attributes to a platform service resolved through
 * Xamarin.Forms DependencyService, and keeps a cached inbox of notifications under one cache key.
 * Inbox reads return the cached list at once, filtered to the last 14 days and to entries not
 * deleted, and also start a fetch. When the fetch completes, the fetched items are merged with
 * their cached copies, optionally marked as not new, written back to the cache, filtered, and
 * passed to the caller's callback on the UI thread. Read, delete and cleanup methods each reload
 * the cached list, change it and store it back. Under the "MOCK" configuration a nested class
 * supplies random counts and generated sample notifications instead of the platform service.
 */
using Bill.Business.Core;
using Bill.Business.Models.Notifications;
using Bill.Business.Utils.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Bill.Business.Services
{
    public class BatchProxyService
    {
        /// <summary>
        /// Cutoff in whole calendar days, inclusive: an item whose received date is 14 days before
        /// today's date is kept, and one 15 days before is dropped.
        /// </summary>
        const int MaxDaysNotificationsDisplayed = 14;

        /// <summary>
        /// Members are sent by name through ToString, so renaming a member changes the event string
        /// the service records.
        /// </summary>
        public enum TrackEvent
        {
            AjoutBonCarte,
            AjoutDeuxBonCarte,
            AjoutTroisBonCarte,
            AjoutListeMemo,
            ScanProduit,
            FileAttenteBonneNote
        }

        /// <summary>
        /// Views go through the same TrackEvent call as events, so a view and an event with the
        /// same member name would produce the same string.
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
            FileAttente,
            LISTE_AVANTAGES_NON_ACTIVES,
        }

        public enum UserProperties
        {
            EstEncarte
        }

        bool _optinJeux;
        bool _optinCom;
        /// <summary>
        /// Holds the callback from the latest GetInboxNotificationsAsync call and is read only by
        /// the two-argument OnInboxNotificationsFetched overload; each new call replaces it.
        /// </summary>
        Action<List<BatchInboxNotification>> _onInboxNotificationsRetrievedSubsequently;
        /// <summary>
        /// Resolved once in the constructor and used by every tracking and fetch call.
        /// </summary>
        readonly IBatchService _batchService;

        /// <summary>
        /// Queries the service on every read; the value is not kept in this class.
        /// </summary>
        public string InstalationId
        {
            get
            {
                return _batchService.GetInstalationId();
            }
        }

        public BatchProxyService()
        {
            _batchService = DependencyService.Get<IBatchService>();
        }

        /// <summary>
        /// The flags are kept in fields and then sent with the installation id; the server call
        /// takes the communication flag before the games flag, the reverse of this method's
        /// parameters.
        /// </summary>
        public void SendOptinAndMobinaute(bool optinJeux, bool optinCom)
        {
            _optinCom = optinCom;
            _optinJeux = optinJeux;

            var instalationId = _batchService.GetInstalationId();

            NotificationService notificationService = DependencyService.Get<NotificationService>();
            notificationService.SendMobinauteAndOptinToServer(instalationId, _optinCom, _optinJeux);
        }

        public void TagView(TrackView tagKey)
        {
            _batchService.TrackEvent(tagKey.ToString());
        }

        public void TagEvent(TrackEvent tagKey)
        {
            _batchService.TrackEvent(tagKey.ToString());
        }

        /// <summary>
        /// The attribute key is the enum member name; the value is passed on untyped.
        /// </summary>
        public void TagUserPropertie(UserProperties tagKey, object value)
        {
            _batchService.SetAttribute(tagKey.ToString(), value);
        }

        /// <summary>
        /// Returns an empty string if no notification is new, otherwise the number of new notifications, limited to 9+ if more than 9
        /// </summary>
        public async Task<string> GetNewNotificationsCountAsync(Action<string> onNewNotificationsCountRetrievedSubsequently)
        {
            // Passes consumeNotifications false so counting a badge leaves IsNew flags as they
            // are; when the fetch finishes, the count is recomputed from the merged list and sent
            // to the caller's callback on the UI thread.
            var notifications = await GetInboxNotificationsAsync((fetchedNotifications) =>
                {
                    var newNotificationsCount = GetNewNotificationCountStringFrom(fetchedNotifications);
                    ThreadHelper.InvokeOnUIThread(() => onNewNotificationsCountRetrievedSubsequently(newNotificationsCount));
                }, consumeNotifications: false);

            // This first result comes from the cache alone and is an empty string when nothing is
            // cached yet.
            return GetNewNotificationCountStringFrom(notifications);
        }

        /// <summary>
        /// Worked cases: 3 new items give "3", 12 give "9+", none give an empty string. Under
        /// "MOCK" the real count is replaced by a random value from 0 to 19, so the badge can
        /// change on each call.
        /// </summary>
        internal static string GetNewNotificationCountStringFrom(List<BatchInboxNotification> notifications)
        {
            int newNotificationsCount = notifications.Count(persistedNotification => persistedNotification.IsNew);

            if (ConfigurationSettings.CurrentConfig == "MOCK")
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
        /// Returns the cached, filtered snapshot right away; the fetch started here finishes later
        /// and reports through the callback, so callers get results in two steps.
        /// </summary>
        public async Task<List<BatchInboxNotification>> GetInboxNotificationsAsync(Action<List<BatchInboxNotification>> onInboxNotificationsRetrievedSubsequently, bool consumeNotifications = true)
        {
            // The cache is read and awaited before any fetch starts, so the returned snapshot
            // never includes this fetch's results.
            var notificationsFromCache = await CacheService.Current.GetDataIfExistAsync<List<BatchInboxNotification>>("InboxNotificationsKey");

            // Stored for the handlers that read the field; the fetches started below carry this
            // callback themselves.
            _onInboxNotificationsRetrievedSubsequently = onInboxNotificationsRetrievedSubsequently;

            if (ConfigurationSettings.CurrentConfig == "MOCK")
            {
                // In "MOCK" mode mock data is generated only when the cache is missing or empty,
                // and a mock fetch always clears the IsNew flags.
                if (notificationsFromCache != null && notificationsFromCache.Any())
                {
                    FilterNotificationForUICase(notificationsFromCache);
                }
                else
                {
                    // The mock fetch calls back synchronously, but the merge and cache write
                    // inside OnInboxNotificationsFetched still run on a background task.
                    BatchInboxNotificationsMock.FetchInboxNotifications(fetched => OnInboxNotificationsFetched(fetched, true, onInboxNotificationsRetrievedSubsequently));
                }
            }
            else if (consumeNotifications)
            {
                // The two branches differ only in whether the merged notifications lose their
                // IsNew flag before they are cached.
                _batchService.FetchInboxNotifications(fetched => OnInboxNotificationsFetched(fetched, true, onInboxNotificationsRetrievedSubsequently));
            }
            else
            {
                _batchService.FetchInboxNotifications(fetched => OnInboxNotificationsFetched(fetched, false, onInboxNotificationsRetrievedSubsequently));
            }

            // The fetch has already been started here, so a missing cache still gets filled once
            // it completes.
            if (notificationsFromCache == null)
            {
                return new List<BatchInboxNotification>();
            }

            return FilterNotificationForUICase(notificationsFromCache);
        }

        /// <summary>
        /// The caller's instance is updated first, so it shows as read even when no cache exists or
        /// no cached item matches.
        /// </summary>
        public async Task SetNotificationAsReadAsync(BatchInboxNotification notification)
        {
            notification.IsUnread = false;
            var notificationsFromCache = await CacheService.Current.GetDataIfExistAsync<List<BatchInboxNotification>>("InboxNotificationsKey");

            if (notificationsFromCache == null)
            {
                return;
            }

            // Matching relies on BatchInboxNotification.Equals, not on reference identity, because
            // cached items are separate objects from the ones shown.
            var notificationToSetAsRead = notificationsFromCache.FirstOrDefault(notificationFromCache => notificationFromCache.Equals(notification));

            if (notificationToSetAsRead != null)
            {
                notificationToSetAsRead.IsUnread = false;
            }

            // The whole list is written back, whether or not a match was found.
            await CacheService.Current.AddDataAsync("InboxNotificationsKey", notificationsFromCache);
        }

        /// <summary>
        /// Deletion only sets a flag: the item stays in the cache and is hidden by
        /// FilterNotificationForUICase, and the filtered list is returned so the caller can redraw.
        /// </summary>
        public async Task<List<BatchInboxNotification>> DeleteNotificationAsync(BatchInboxNotification notification)
        {
            notification.IsDeleted = true;
            var notificationsFromCache = await CacheService.Current.GetDataIfExistAsync<List<BatchInboxNotification>>("InboxNotificationsKey");

            if (notificationsFromCache == null)
            {
                return new List<BatchInboxNotification>();
            }

            var notificationToDelete = notificationsFromCache.FirstOrDefault(notificationFromCache => notificationFromCache.Equals(notification));

            if (notificationToDelete != null)
            {
                notificationToDelete.IsDeleted = true;
            }

            await CacheService.Current.AddDataAsync("InboxNotificationsKey", notificationsFromCache);

            return FilterNotificationForUICase(notificationsFromCache);
        }

        /// <summary>
        /// Compares calendar dates of DateTime.Now and DateTimeReceived; for example, with today on
        /// day 20 of a month, an item received on day 6 gives 14 and is shown, while one received
        /// on day 5 gives 15 and is hidden, as is any item flagged deleted.
        /// </summary>
        List<BatchInboxNotification> FilterNotificationForUICase(List<BatchInboxNotification> notificationsFromCache)
        {
            return notificationsFromCache.Where(item => (DateTime.Now.Date - item.DateTimeReceived.Date).TotalDays <= MaxDaysNotificationsDisplayed && !item.IsDeleted).ToList();
        }

        /// <summary>
        /// Permanently removes entries older than the 14-day window; recent entries flagged deleted
        /// are kept, unlike the display filter which also hides those.
        /// </summary>
        public async Task ClearInboxForUpdateVersion()
        {
            var notificationsFromCache = await CacheService.Current.GetDataIfExistAsync<List<BatchInboxNotification>>("InboxNotificationsKey");

            if (notificationsFromCache == null)
            {
                return;
            }

            notificationsFromCache.RemoveAll(notification => (DateTime.Now.Date - notification.DateTimeReceived.Date).TotalDays > MaxDaysNotificationsDisplayed);

            await CacheService.Current.AddDataAsync("InboxNotificationsKey", notificationsFromCache);
        }

        /// <summary>
        /// These fix consumeNotifications to true or false and fall through to the overload that
        /// uses the stored callback, so they fit a single-argument handler signature.
        /// </summary>
        void OnInboxNotificationsFetchedWithConsumption(List<BatchInboxNotification> fetchedNotifications)
            => OnInboxNotificationsFetched(fetchedNotifications, consumeNotifications: true);

        void OnInboxNotificationsFetchedWithoutConsumption(List<BatchInboxNotification> fetchedNotifications)
            => OnInboxNotificationsFetched(fetchedNotifications, consumeNotifications: false);

        void OnInboxNotificationsFetched(List<BatchInboxNotification> fetchedNotifications, bool consumeNotifications)
            => OnInboxNotificationsFetched(fetchedNotifications, consumeNotifications, _onInboxNotificationsRetrievedSubsequently);

        /// <summary>
        /// Merge rule: each fetched item is replaced by its equal cached item, so local IsUnread
        /// and IsDeleted flags survive; new items are added as fetched, and cached items absent
        /// from the fetch are lost when the cache is overwritten. Example: cache holds A (read) and
        /// B, fetch returns A and C, stored result is the cached A (still read) and C.
        /// </summary>
        void OnInboxNotificationsFetched(List<BatchInboxNotification> fetchedNotifications, bool consumeNotifications, Action<List<BatchInboxNotification>> onInboxNotificationsRetrieved)
        {
            // Runs off the calling thread because cache access is awaited here; the result is
            // handed back to the UI thread through the callback given for this fetch.
            Task.Run(async () =>
            {
                var notificationsFromCache = await CacheService.Current.GetDataIfExistAsync<List<BatchInboxNotification>>("InboxNotificationsKey");

                if (notificationsFromCache != null)
                {
                    fetchedNotifications = fetchedNotifications
                        .Select(fetchedNotification => notificationsFromCache.FirstOrDefault(notificationFromCache => notificationFromCache.Equals(fetchedNotification)) ?? fetchedNotification)
                        .ToList();
                }

                // Clearing IsNew also touches the cached copies picked during the merge, so a
                // later count from the cache returns an empty string.
                if (consumeNotifications)
                {
                    fetchedNotifications.ForEach(notification => notification.IsNew = false);
                }

                // The full merged list is stored before filtering, so old and deleted entries stay
                // cached for as long as the fetch keeps returning them.
                await CacheService.Current.AddDataAsync("InboxNotificationsKey", fetchedNotifications);

                fetchedNotifications = FilterNotificationForUICase(fetchedNotifications);

                // The callback always runs on the UI thread, even though this work runs inside
                // Task.Run.
                ThreadHelper.InvokeOnUIThread(() =>
                    onInboxNotificationsRetrieved(fetchedNotifications)
                );
            });
        }


        /// <summary>
        /// Reached only when the configuration is "MOCK"; every call builds new Random instances
        /// and new data, so results differ between calls.
        /// </summary>
        static class BatchInboxNotificationsMock
        {
            internal static void FetchInboxNotifications(Action<List<BatchInboxNotification>> onInboxNotificationsFetched)
            {
                List<BatchInboxNotification> notificationsResponse = null;

                // 20% chance that there is no notification, return an empty list
                if (new Random().Next(0, 5) != 0)
                {
                    notificationsResponse = GenerateNotificationMockData();
                }
                else
                {
                    notificationsResponse = new List<BatchInboxNotification>();
                }

                onInboxNotificationsFetched(notificationsResponse);
            }

            internal static int GetNewNotificationsCount()
            {
                // The upper bound is exclusive, so values range from 0 to 19 and can exceed 9,
                // which exercises the "9+" badge case.
                return new Random().Next(0, 20);
            }

            /// <summary>
            /// Received times are relative to UtcNow and range from one minute to 16 days back, so
            /// the 14-day filter is exercised at and beyond its edge.
            /// </summary>
            static List<BatchInboxNotification> GenerateNotificationMockData()
            {
                var notifications = new List<BatchInboxNotification>();

                notifications.Add(new BatchInboxNotification()
                {
                    Title = "Vos catalogues E.Tormelia a protée de main",
                    Body = "Profitez des meilleures promos et ajoutez-les à votre panier 😎",
                    DeepLink = "norvenex://prospectus",
                    DateTimeReceived = DateTime.UtcNow.AddMinutes(-1),
                    IsUnread = true
                });

                notifications.Add(new BatchInboxNotification()
                {
                    Title = "A la recherche de bons plans ? 🕵",
                    Body = "Retrouvez chaque mois nos avanatages pour faire toujours plus d'économies !",
                    DeepLink = "norvenex://bons",
                    DateTimeReceived = DateTime.UtcNow.AddHours(-1),
                    IsUnread = true
                });
                // This entry and some below set no DeepLink, and several use an empty Title.
                notifications.Add(new BatchInboxNotification()
                {
                    Title = "Ne passez pas à coté de nos catalogues !",
                    Body = "Découvrez toute nos promos rayon par rayon et remplissez votre liste de courses en un clic !",
                    DateTimeReceived = DateTime.UtcNow.AddHours(-2),
                    IsUnread = true
                });
                notifications.Add(new BatchInboxNotification()
                {
                    Title = "Des Avantages vous attendent ! 🥰",
                    Body = "Découvrez-les et ajoutez vos préférés directement sur votre carte E.Tormelia !",
                    DeepLink = "norvenex://bons",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-1),
                    IsUnread = true
                });
                notifications.Add(new BatchInboxNotification()
                {
                    Title = string.Empty,
                    Body = "Fermeture exceptionnelle de votre hypermarché ce dimanche 15 Aout",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-5),
                    IsUnread = true
                });
                notifications.Add(new BatchInboxNotification()
                {
                    Title = "Toc toc, des promos vous attendent !",
                    Body = "Venez vite découvrir tous les bons plans disponible sur Mon E.Tormelia, votre assistant personnel de course",
                    DeepLink = "norvenex://acceuil",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-6),
                    IsUnread = true
                });
                notifications.Add(new BatchInboxNotification()
                {
                    Title = "Opération 'Cuisinez, Conservez, Emportez !'",
                    Body = "Collectionnez vos vignettes sur votre carte E.Tormelia depuis l'appli ! 😀",
                    DeepLink = "norvenex://jeux",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-7),
                    IsUnread = true
                });
                notifications.Add(new BatchInboxNotification()
                {
                    Title = "Opération 'Cuisinez, Conservez, Emportez !'",
                    Body = "2 vignettes offertes en collectiionnant vos vignettes sur votre Carte E.Tormelia depuis l'appli !! 🎉🎉",
                    DeepLink = "norvenex://jeux",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-8),
                    IsUnread = true
                });
                notifications.Add(new BatchInboxNotification()
                {
                    Title = "Vos parcours Gagnant ont débuté !'",
                    Body = "Participez et tentez de gagner jusqu'à 50€ en Ticket E.Tormelia ! Profitez-en-vite !",
                    DeepLink = "norvenex://jeux",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-8).AddHours(-1),
                    IsUnread = true
                });
                notifications.Add(new BatchInboxNotification()
                {
                    Title = string.Empty,
                    Body = "Le soleil & les nouveaux bons de réduction Mon E.Tormelia sont là: une belle journée en perspective !",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-9),
                    IsUnread = true
                });
                notifications.Add(new BatchInboxNotification()
                {
                    Title = string.Empty,
                    Body = "Rayon poissonnerie, c'est à vous !",
                    DeepLink = "norvenex://filesAttente",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-10),
                    IsUnread = true
                });
                notifications.Add(new BatchInboxNotification()
                {
                    Title = string.Empty,
                    Body = "Rayon poissonnerie, c'est bientôt votre tour !",
                    DeepLink = "norvenex://filesAttente",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-11),
                    IsUnread = true
                });
                notifications.Add(new BatchInboxNotification()
                {
                    Title = string.Empty,
                    Body = "Félicitation ! Vous avez remporté un bon d'achat grâce à votre participation au Weko",
                    DeepLink = "norvenex://jeux/weko/resultat",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-12),
                    IsUnread = true
                });
                notifications.Add(new BatchInboxNotification()
                {
                    Title = string.Empty,
                    Body = "Tentez de remporter 150€ en jouant au Weko sur l'application Mon E.Tormelia",
                    DeepLink = "norvenex://jeux/weko",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-13),
                    IsUnread = true
                });
                // Items from here down to the entry at 439 sit on the 14-day cutoff, so whether
                // they show depends on the local time of day when the date difference is taken.
                notifications.Add(new BatchInboxNotification()
                {
                    Title = string.Empty,
                    Body = "Vous venez de gagner des vignettes du jeu de grattage",
                    DeepLink = "norvenex://jeux/grattage",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-14),
                    IsUnread = true
                });
                notifications.Add(new BatchInboxNotification()
                {
                    Title = string.Empty,
                    Body = "Le tirage de la Tombola a eu lieu ! Découvrer le résultat",
                    DeepLink = "norvenex://jeux/tombola",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-14).AddHours(-1),
                    IsUnread = true
                });
                notifications.Add(new BatchInboxNotification()
                {
                    Title = string.Empty,
                    Body = "Vous avez remporté un bulletin de tombola ! Rendez-vous sur Mon E.Tormelia pour le jouer",
                    DeepLink = "norvenex://jeux/tombola",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-14).AddHours(-2),
                    IsUnread = true
                });
                notifications.Add(new BatchInboxNotification()
                {
                    Title = string.Empty,
                    Body = "Une tombola vient de débuter dans votre magasin ! Découvrez le défi pour remporter des bulletins",
                    DeepLink = "norvenex://jeux/tombola",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-14).AddHours(-3),
                    IsUnread = true
                });
                notifications.Add(new BatchInboxNotification()
                {
                    Title = string.Empty,
                    Body = "Vous avez gagné un lot grace à la Tombola ! N'oubliez pas de venir le récupérer dans votre magasin",
                    DeepLink = "norvenex://jeux/tombola",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-14).AddHours(-2),
                    IsUnread = true
                });
                // At 16 days old this item is always past the 14-day cutoff and is hidden by the
                // display filter.
                notifications.Add(new BatchInboxNotification()
                {
                    Title = "JDD notification épuré !",
                    Body = "Cette notification ne devrait pas être visible !",
                    DateTimeReceived = DateTime.UtcNow.AddDays(-16),
                    IsUnread = true
                });



                return notifications;
            }
        }
    }
}
