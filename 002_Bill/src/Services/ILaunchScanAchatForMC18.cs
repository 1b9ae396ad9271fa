/*
 * Declares one parameterless operation, LaunchScanAchat, for services to implement.
 */
namespace Bill.Business.Services
{
    public interface ILaunchScanAchatForMC18
    {
        void LaunchScanAchat();
    }
}
