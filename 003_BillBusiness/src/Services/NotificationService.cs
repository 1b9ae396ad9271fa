/*
 * Records the user's notification opt-in choices and push registration, keeping them in the cache
 * and posting them to the preferences endpoint. RegisterNotificationAsync maps an origin to the
 * opt-in fields it affects and calls SendOptinToServer. SendOptinToServer builds its payload from
 * the token and mobinaute id cached earlier by SendTokenToServer and
 * SendMobinauteAndOptinToServer. Two of the three server posts are fire-and-forget;
 * SendTokenToServer is the one that awaits its post.
 */
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Models.Preferences;
using Bill.Business.Models.Services;
using Bill.Business.Services.Abstract;
using Bill.Business.Services.Http;
using Bill.Business.Utils.Extensions;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Bill.Business.Services
{
    public class NotificationService
    {
        #region Cache constants

        public const string PushDeviceTokenKey = "PushDeviceToken";
        public const string MobinauteIdKey = "MobilenauteId";
        public const string HomeViewAlreadyDisplayed = "homeViewAlreadyDisplayed";
        /// <summary>
        /// Concatenated with an origin enum name; for example, the prefix plus Bons gives the key
        /// AcceptNotificationBons. AllKeys lists one such key per origin.
        /// </summary>
        public const string AcceptNotificationPrefixKey = "AcceptNotification";
        public const string CountAccessCouponView = "CountAccessCouponView";

        //On les met a jour à chaque fois qu'on en ajoute un
        public static readonly string[] AllKeys = {
            PushDeviceTokenKey,
            MobinauteIdKey,
            HomeViewAlreadyDisplayed,
            CountAccessCouponView,
            AcceptNotificationPrefixKey + NotificationRegisterOrigin.Bons,
            AcceptNotificationPrefixKey + NotificationRegisterOrigin.Weko,
            AcceptNotificationPrefixKey + NotificationRegisterOrigin.Grattage,
            AcceptNotificationPrefixKey + NotificationRegisterOrigin.RGPD,
            AcceptNotificationPrefixKey + NotificationRegisterOrigin.FileAttente
        };

        #endregion

        #region Public methods

        public void RegisterNotificationAsync(NotificationRegisterOrigin origin, bool acceptNotification, Action onNativeNotificationAnsweredAction = null)
        {
            if (acceptNotification) //Si c'est false on passera pas le callback
            {
                // A decline sends no registration message, only the opt-in updates below.
                Messenger.Default.Send(new RegisterNotificationMsg(onNativeNotificationAnsweredAction));
            }

            // Origins are paired. Grattage and Weko share OptinJeux (second argument), Bons and
            // FileAttente share OptinCom (first argument), and any other origin, such as RGPD,
            // sets both. For example, declining from Weko sends (null, false) and caches false
            // under both the Grattage and Weko keys.
            switch (origin)
            {
                case NotificationRegisterOrigin.Grattage:
                case NotificationRegisterOrigin.Weko:
                    // The null first argument leaves OptinCom null in the payload.
                    DependencyService.Get<NotificationService>().SendOptinToServer(null, acceptNotification);
                    CacheService.Current.AddValueString(AcceptNotificationPrefixKey + NotificationRegisterOrigin.Grattage, acceptNotification);
                    CacheService.Current.AddValueString(AcceptNotificationPrefixKey + NotificationRegisterOrigin.Weko, acceptNotification);
                    break;

                case NotificationRegisterOrigin.Bons:
                case NotificationRegisterOrigin.FileAttente:
                    DependencyService.Get<NotificationService>().SendOptinToServer(acceptNotification);
                    CacheService.Current.AddValueString(AcceptNotificationPrefixKey + NotificationRegisterOrigin.Bons, acceptNotification);
                    CacheService.Current.AddValueString(AcceptNotificationPrefixKey + NotificationRegisterOrigin.FileAttente, acceptNotification);
                    break;

                default:
                    CacheService.Current.AddValueString(AcceptNotificationPrefixKey + NotificationRegisterOrigin.Grattage, acceptNotification);
                    CacheService.Current.AddValueString(AcceptNotificationPrefixKey + NotificationRegisterOrigin.Weko, acceptNotification);
                    DependencyService.Get<NotificationService>().SendOptinToServer(acceptNotification, acceptNotification);
                    CacheService.Current.AddValueString(AcceptNotificationPrefixKey + NotificationRegisterOrigin.Bons, acceptNotification);
                    CacheService.Current.AddValueString(AcceptNotificationPrefixKey + NotificationRegisterOrigin.FileAttente, acceptNotification);
                    break;
            }
        }

        public async Task SendTokenToServer(string deviceToken, string platform)
        {
            // The token is cached even when no post follows, so later opt-in posts from this
            // service still include it.
            CacheService.Current.AddValueString(NotificationService.PushDeviceTokenKey, deviceToken);
            var payload = new PrefrencesUpdatePayload
            {
                TokenService = deviceToken,
                CodeService = platform
            };

            // Before the app context is loaded nothing is sent; the token then reaches the server
            // only with a later preferences post.
            if (AppContext.Context.IsLoaded)
            {
                await DependencyService.Get<HttpService>().Post<GenericResponse>(ServiceDescriptor.SET_PREFERENCES, payload, null, false, true);
            }
        }

        public void SendMobinauteAndOptinToServer(string mobinauteId, bool optinCom, bool optinJeux)
        {
            var token = CacheService.Current.GetStringValueIfExist(NotificationService.PushDeviceTokenKey);
            // Cached so SendOptinToServer can include the id in later payloads.
            CacheService.Current.AddValueString(NotificationService.MobinauteIdKey, mobinauteId);
            var paylaod = new PrefrencesUpdatePayload
            {
                TokenService = token,
                MobinauteID = mobinauteId,
                OptinCom = optinCom,
                OptinJeux = optinJeux
            };

            // Not awaited: the method returns before the server answers, and any failure is left
            // to FireAndForget.
            DependencyService.Get<HttpService>().Post<GenericResponse>(ServiceDescriptor.SET_PREFERENCES, paylaod, null, false, true).FireAndForget();
        }

        public void SendOptinToServer(bool? optinCom = null, bool? optinJeux = null)
        {
            // Reads the token and id cached by SendTokenToServer and
            // SendMobinauteAndOptinToServer. A null argument leaves that opt-in field null in the
            // payload.
            var token = CacheService.Current.GetStringValueIfExist(NotificationService.PushDeviceTokenKey);
            var mobilenauteId = CacheService.Current.GetStringValueIfExist(NotificationService.MobinauteIdKey);

            var payload = new PrefrencesUpdatePayload
            {
                TokenService = token,
                MobinauteID = mobilenauteId,
                OptinCom = optinCom,
                OptinJeux = optinJeux
            };

            DependencyService.Get<HttpService>().Post<GenericResponse>(ServiceDescriptor.SET_PREFERENCES, payload, null, false, true).FireAndForget();
        }
        #endregion
    }
}
