/*
 * Builds the device and store payload sent for authentication. Because the constructor is private,
 * Create is the only way to get an instance. Create reads each device field from the
 * DeviceInfoService that the Xamarin.Forms DependencyService returns, and takes the store id from
 * its caller.
 */
using Bill.Business.Services.DeviceInfo;
using Xamarin.Forms;
using Newtonsoft.Json;

namespace Bill.Business.Models.Authentication
{
    /// <summary>
    /// OptIn means only properties marked JsonProperty are written, so a new property needs the
    /// attribute to reach the server.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class AuthentificationPayload
    {
        [JsonProperty("NoMachine")]
        public string MacId { get; set; }

        [JsonProperty("CodeSysteme")]
        public string OSCode { get; set; }

        [JsonProperty("CodeModele")]
        public string PhoneModel { get; set; }

        [JsonProperty("VersionSysteme")]
        public string OSVersion { get; set; }

        [JsonProperty("VersionClient")]
        public string AppVersion { get; set; }

        [JsonProperty("NoMagasin")]
        public string MagasinId { get; set; }

        /// <summary>
        /// The store id kept under the former storage key, sent only by installs that have no
        /// point-of-sale id yet.
        /// </summary>
        [JsonProperty("NoMagasinRetroCompat", NullValueHandling = NullValueHandling.Ignore)]
        public string RetroCompatMagasinId { get; set; }

        private AuthentificationPayload()
        {
        }

        /// <summary>
        /// RetroCompatMagasinId is left null here. Because its NullValueHandling is Ignore, its key
        /// is left out of the JSON unless a caller sets it on the returned object.
        /// </summary>
        public static AuthentificationPayload Create(string magasinId, bool updateReferentials = false)
        {
            var deviceInfoService = DependencyService.Get<DeviceInfoService>();

            return new AuthentificationPayload()
            {
                MacId = deviceInfoService.GetDeviceId(),
                OSCode = deviceInfoService.GetOSCode(),
                PhoneModel = deviceInfoService.GetPhoneModel(),
                OSVersion = deviceInfoService.GetOSVersion(),
                AppVersion = deviceInfoService.GetAppVersion(),
                MagasinId = magasinId
            };
        }
    }
}
