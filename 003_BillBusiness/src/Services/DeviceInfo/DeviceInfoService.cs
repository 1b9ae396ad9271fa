/*
 * Wraps the platform IDeviceInfo implementation and adds a cached device id. The other getters
 * pass the implementation's values straight through.
 */
using Bill.Business;
using Xamarin.Forms;

namespace Bill.Business.Services.DeviceInfo
{
	public class DeviceInfoService
    {
        const string DeviceKey = "DEVICE_ID";

        private readonly IDeviceInfo _deviceInfo;

        /// <summary>
        /// The implementation is looked up once per instance here and reused by every getter.
        /// </summary>
        public DeviceInfoService()
        {
            _deviceInfo = DependencyService.Get<IDeviceInfo>();
        }

        public string GetDeviceId()
        {
            // A cached id is returned as it is. If the cached value is null or empty, a new id is
            // generated and stored under DEVICE_ID, so later calls reuse it instead of generating
            // another.
            var deviceId = CacheService.Current.GetStringValueIfExist(DeviceKey);
            if (string.IsNullOrEmpty(deviceId))
            {
                deviceId = _deviceInfo.GenerateDeviceId();
                CacheService.Current.AddValueString(DeviceKey, deviceId);
            }
            return deviceId;
        }

        public string GetOSCode()
        {
            return _deviceInfo.OSCode();
        }

        public string GetPhoneModel()
        {
            return _deviceInfo.PhoneModel();
        }

        public string GetOSVersion()
        {
            return _deviceInfo.OSVersion();
        }

        public string GetAppVersion()
        {
            return _deviceInfo.AppVersion();
        }

        public string GetAppVersionCode()
        {
            return _deviceInfo.AppVersionCode();
        }

        public bool IsGalmetroDevice()
        {
            return _deviceInfo.IsGalmetroDevice();
        }
    }
}
