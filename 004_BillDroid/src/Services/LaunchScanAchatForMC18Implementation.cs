/*
 * Starts the purchase scan by forwarding to the AIDL listener held by the current MainActivity.
 */
using Bill.Droid;
using Bill.Services;

namespace Bill.Droid.Services
{
    public class LaunchScanAchatForMC18Implementation : ILaunchScanAchatForMC18
    {
    	public void LaunchScanAchat()
    	{
            var activity = (Xamarin.Essentials.Platform.CurrentActivity as MainActivity);
            activity.AidlListener.LaunchScanAchat();
    	}
    }
}
