/*
 * Keeps the user's push-notification consent, device token and member id in the cache, and reports
 * them to the server through one device-parameters endpoint. RegisterNotificationUI shows the
 * consent popup while no answer is cached for an origin. RegisterNotificationAsync caches the
 * answer for every origin that shares the same opt-in and posts that opt-in. The two opt-in
 * senders read back the token cached by SendTokenToServer.
 */
using System;
using System.Threading.Tasks;
using Bill.Common.CodeGeneration;
using Bill.Core;
using Bill.Models.Analytics;
using Bill.Models.Coupon;
using Bill.Models.DeviceParameters;
using Bill.Models.GameInstant;
using Bill.Models.Services;
using Bill.Models.Wallet;
using Bill.Services.Http;
using Bill.Services.Http.Helpers;
using Bill.UI.Activity;
using Bill.UI.Activity.Coupon;
using Bill.UI.Activity.Wallet;
using Bill.UI.Cadeaux.Views;
using Bill.UI.Main;
using Bill.UI.Main.Home;
using Bill.UI.Notifications;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;

namespace Bill.Services
{
	public class NotificationService
	{
		#region Cache Keys

		public const string PushDeviceTokenKey = "PushDeviceToken";

		public const string MobinauteIdKey = "MobilenauteId";
		public const string HomeViewAlreadyDisplayed = "homeViewAlreadyDisplayed";

        public const string CountAccessCouponView = "CountAccessCouponView";

		/// <summary>
		/// Each acceptance key is the prefix plus the enum member name, built the same way as in
		/// the methods below, e.g. "AcceptNotification" + Weko.
		/// </summary>
		public static readonly string[] AllKeys = new string[]
			{
				PushDeviceTokenKey,
				MobinauteIdKey,
				HomeViewAlreadyDisplayed,
				CountAccessCouponView,
				AcceptNotificationPrefixKey + NotificationRegisterOrigin.Bons,
				AcceptNotificationPrefixKey + NotificationRegisterOrigin.Weko,
				AcceptNotificationPrefixKey + NotificationRegisterOrigin.Grattage,
				AcceptNotificationPrefixKey + NotificationRegisterOrigin.RGPD,
				AcceptNotificationPrefixKey + NotificationRegisterOrigin.FileAttente,

        };

		public const string AcceptNotificationPrefixKey = "AcceptNotification";

		#endregion

		public void RegisterNotificationUI(
			NotificationRegisterOrigin origin,
			bool showLaterCase = false)
		{
			// Any stored value, whether the earlier answer was yes or no, hides the popup; only a
			// missing or empty entry shows it.
			var isNotificationAccepted = CacheService.Current.GetStringValueIfExist(AcceptNotificationPrefixKey + origin);
			if (string.IsNullOrEmpty(isNotificationAccepted))
				DependencyService.Get<NavigationService>().PushPopupAsync(new AskNotificationViewModel(Services.Statistics.StatisticsInfo.Modules.FirebasePopin, origin, showLaterCase));
		}
		/// <summary>
		/// Origins are paired by shared opt-in: Grattage and Weko use the games opt-in, Bons and
		/// FileAttente the communication opt-in, and any other origin, such as RGPD, sets both,
		/// caching one answer for the whole group.
		/// </summary>
		public void RegisterNotificationAsync(NotificationRegisterOrigin origin, bool acceptNotification)
		{
			// A refusal sends nothing to Messenger subscribers.
			if (acceptNotification)
				Messenger.Default.Send<string>("RegisterNotificationAsked");

			// The opt-in is sent as a one-letter string.
			var acceptNotificationAsString = acceptNotification ? "Y" : "N";

			if (origin == NotificationRegisterOrigin.Grattage || origin == NotificationRegisterOrigin.Weko) // optinJeux
			{
				DependencyService.Get<NotificationService>().SendOptinToServer(optinJeux: acceptNotificationAsString);
				CacheService.Current.AddValueString<bool>(AcceptNotificationPrefixKey + NotificationRegisterOrigin.Grattage.ToString(), acceptNotification);
				CacheService.Current.AddValueString<bool>(AcceptNotificationPrefixKey + NotificationRegisterOrigin.Weko.ToString(), acceptNotification);
			}
			else if (origin == NotificationRegisterOrigin.Bons || origin == NotificationRegisterOrigin.FileAttente) // optinCom
			{
				DependencyService.Get<NotificationService>().SendOptinToServer(optinCom: acceptNotificationAsString);
				CacheService.Current.AddValueString<bool>(AcceptNotificationPrefixKey + NotificationRegisterOrigin.Bons.ToString(), acceptNotification);
				CacheService.Current.AddValueString<bool>(AcceptNotificationPrefixKey + NotificationRegisterOrigin.FileAttente.ToString(), acceptNotification);
			}
			else
			{
				CacheService.Current.AddValueString<bool>(AcceptNotificationPrefixKey + NotificationRegisterOrigin.Grattage.ToString(), acceptNotification);
				CacheService.Current.AddValueString<bool>(AcceptNotificationPrefixKey + NotificationRegisterOrigin.Weko.ToString(), acceptNotification);
				DependencyService.Get<NotificationService>().SendOptinToServer(optinCom: acceptNotificationAsString, optinJeux: acceptNotificationAsString);
				CacheService.Current.AddValueString<bool>(AcceptNotificationPrefixKey + NotificationRegisterOrigin.Bons.ToString(), acceptNotification);
				CacheService.Current.AddValueString<bool>(AcceptNotificationPrefixKey + NotificationRegisterOrigin.FileAttente.ToString(), acceptNotification);
			}
		}

		public async Task SendTokenToServer(string deviceToken, string platform)
		{
			// The token is cached before the load check, so it is kept even when no request goes
			// out.
			CacheService.Current.AddValueString(PushDeviceTokenKey, deviceToken);
			var deviceParameters = new DeviceParametersPayload
			{
				TokenService = deviceToken,
				CodeService = platform,
			};

			// Before the app context is loaded, the post is skipped; the cached token then reaches
			// the server with the next opt-in or member-id post.
			if (App.AppContext.IsLoaded)
				await DependencyService.Get<HttpService>().Post<GenericResponse<string>>(ServiceDescriptor.MAJ_DEVICE_PARAMETERS, deviceParameters).ConfigureAwait(false);
		}
		public void SendMobinauteAndOptinToServer(string mobinauteId, string optinCom, string optinJeux)
		{
			// If no token has been cached yet, the token field gets whatever the cache returns for
			// a missing key.
			var deviceToken = CacheService.Current.GetStringValueIfExist(PushDeviceTokenKey);

			CacheService.Current.AddValueString(MobinauteIdKey, mobinauteId);

			var deviceParameters = new DeviceParametersPayload
			{
				TokenService = deviceToken,
				MobinauteID = mobinauteId,
				OptinCom = optinCom,
				OptinJeux = optinJeux,
			};

			// The caller does not wait for the response.
			DependencyService.Get<HttpService>().Post<GenericResponse<string>>(ServiceDescriptor.MAJ_DEVICE_PARAMETERS, deviceParameters).FireAndForget();
		}

		/// <summary>
		/// Omitted opt-ins stay null: accepting for Weko sends OptinJeux "Y" with OptinCom null.
		/// </summary>
		public void SendOptinToServer(string optinCom = null, string optinJeux = null)
		{
			var deviceToken = CacheService.Current.GetStringValueIfExist(PushDeviceTokenKey);
			var mobinauteId = CacheService.Current.GetStringValueIfExist(MobinauteIdKey);

			var deviceParameters = new DeviceParametersPayload
			{
				TokenService = deviceToken,
				MobinauteID = mobinauteId,
				OptinCom = optinCom,
				OptinJeux = optinJeux,
			};

			DependencyService.Get<HttpService>().Post<GenericResponse<string>>(ServiceDescriptor.MAJ_DEVICE_PARAMETERS, deviceParameters).FireAndForget();
		}
	}
}
