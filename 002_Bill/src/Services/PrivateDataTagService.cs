/*
 * Sends the user's privacy consent choices to the server as settings parameters, and on iOS also
 * sends the App Tracking Transparency answer. Consent flags are read from CacheService and turned
 * into "True"/"False" strings inside one SetSettings payload. The payload is posted without
 * waiting for a response. SendAllPrivateAnswerTag sends the consent tags first, then the iOS
 * tracking tag through the platform manager that the constructor resolved.
 */
using Bill.Core;
using Bill.Models.Services;
using Bill.Models.Settings;
using Bill.Services.Http;
using Bill.Services.Abstract;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;

namespace Bill.Services
{
    public class PrivateDataTagService
    {
        private readonly HttpService _httpService;
        /// <summary>
        /// Assigned only on iOS and left null on other platforms, so every use must sit behind the
        /// same platform check.
        /// </summary>
        private readonly IATTManager _ATTManager;

        public PrivateDataTagService()
        {
            _httpService = DependencyService.Get<HttpService>();
            if (Device.RuntimePlatform == Device.iOS)
            {
                _ATTManager = DependencyService.Get<IATTManager>();
            }
        }
        /// <summary>
        /// Send RGPD Tag to the server
        /// </summary>
        public void SendRGPDTag()
        {
            //Send RGPD tag
            var settingsUpdatePayload = new SettingsUpdatePayload();
            // Each flag is "True" only when the cached string equals bool.TrueString exactly. Any
            // other cached value, such as "true" or "False", gives "False". For example,
            // OneTrustCache4 holding "True" sends OneTrustTargetedAdvertisingCategory=True.
            settingsUpdatePayload.MSettings.Add(new Param("OneTrustTargetedAdvertisingCategory", (CacheService.Current.GetStringValueIfExist("OneTrustCache4") == bool.TrueString).ToString()));
            settingsUpdatePayload.MSettings.Add(new Param("OneTrustPerformanceAndAudienceMeasurementCategory", (CacheService.Current.GetStringValueIfExist("OneTrustCache2") == bool.TrueString).ToString()));
            settingsUpdatePayload.MSettings.Add(new Param("OneTrustContentPersonalizationCategory", (CacheService.Current.GetStringValueIfExist("OneTrustCache3") == bool.TrueString).ToString()));
            settingsUpdatePayload.MSettings.Add(new Param("OneTrustSocialMediaCategory", (CacheService.Current.GetStringValueIfExist("OneTrustCache5") == bool.TrueString).ToString()));
            // The post is not awaited. Failures and the response never reach the caller, and the
            // method returns before the request completes.
            _httpService.Post<GenericResponseWithCRC<SettingsUpdateResponse>>(ServiceDescriptor.SET_SETTINGS, settingsUpdatePayload).FireAndForget();
        }
        /// <summary>
        /// Send RGPD Tag and App Tracking Transparency Tag to the server
        /// </summary>
        public void SendAllPrivateAnswerTag()
        {
            SendRGPDTag();
            // Repeats the constructor's platform test, so _ATTManager is only used where it was
            // set.
            if (Device.RuntimePlatform == Device.iOS)
            {
                _ATTManager.SendAppTrackingAnswerTag();
            }
        }
    }
}
