/*
 * Device and app details as strings, plus a device-id generator, a device check and app
 * termination.
 */
namespace Bill.Business.Services.DeviceInfo
{
    public interface IDeviceInfo
    {
        string GenerateDeviceId();
        string OSCode();
        string PhoneModel();
        string OSVersion();
        string AppVersion();
		string AppVersionCode();
		bool IsGalmetroDevice();

        void KillApp();
	}
}
