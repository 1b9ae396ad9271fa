/*
 * Sends the user's privacy consent answers to the server: four cached consent flags as key-value
 * preferences, plus the App Tracking answer through a platform manager on iOS.
 * SendAllPrivateAnswerTag runs both steps, while SendRGPDTag can be called alone.
 */
using Bill.Business.Models.Preferences;
using Bill.Business.Models.Services;
using Bill.Business.Services.Abstract;
using Bill.Business.Services.Http;
using Bill.Business.Utils.Extensions;
using Xamarin.Forms;

namespace Bill.Business.Services
{
    public class PrivateDataTagService
    {
        private readonly HttpService _httpService;
        private readonly IATTManager _ATTManager;

        public PrivateDataTagService()
        {
			_httpService = DependencyService.Get<HttpService>();
			// The manager is resolved only on iOS and stays null elsewhere, so every use must sit
			// behind the same platform check.
			if (Device.RuntimePlatform == Device.iOS)
				_ATTManager = DependencyService.Get<IATTManager>();
        }

        #region Public methods

        public void SendRGPDTag()
        {
            var payload = new PreferenceKeyValueListUpdatePayload();

            // Each flag is sent as "True" only when the cached string equals bool.TrueString; a
            // missing value or any other value is sent as "False".
            payload.Settings.Add(new PreferenceKeyValue("OneTrustTargetedAdvertisingCategory",
                              (CacheService.Current.GetStringValueIfExist("OneTrustCache4") == bool.TrueString).ToString()));
            payload.Settings.Add(new PreferenceKeyValue("OneTrustPerformanceAndAudienceMeasurementCategory",
                             (CacheService.Current.GetStringValueIfExist("OneTrustCache2") == bool.TrueString).ToString()));
            payload.Settings.Add(new PreferenceKeyValue("OneTrustContentPersonalizationCategory",
                             (CacheService.Current.GetStringValueIfExist("OneTrustCache3") == bool.TrueString).ToString()));
            payload.Settings.Add(new PreferenceKeyValue("OneTrustSocialMediaCategory",
                            (CacheService.Current.GetStringValueIfExist("OneTrustCache5") == bool.TrueString).ToString()));
            
            // Posted without awaiting, so the method returns before the server replies.
            _httpService.Post<GenericResponse>(ServiceDescriptor.SET_PREFERENCES_KEYVALUE, payload, null, false, false).FireAndForget();
        }

		public void SendAllPrivateAnswerTag()
        {
			SendRGPDTag();

			// Si c'est iOS on renseigne la liste de tracking d'Apple.
			if (Device.RuntimePlatform == Device.iOS)
				_ATTManager.SendAppTrackingAnswerTag();
        }
        #endregion
    }
}
