/*
 * On Android no tracking prompt is shown: asking only starts the Adjust, Facebook and Firebase
 * SDKs on the current MainActivity, and sending the answer tag does nothing.
 */
using Bill.Services.Abstract;
using Xamarin.Essentials;

namespace Bill.Droid.Services
{
    public class ATTManagerImplementation : IATTManager
    {
        public void AskAppTrackingIfNeededAndSetSDK()
        {
            // The pattern test also fails for a null activity, so no SDK is started then.
            if (Platform.CurrentActivity is MainActivity activity)
            {
                activity.InitializeAdjustSdk();
                activity.InitializeFacebookSdk();
                activity.InitializeFirebaseSdk();
            }
        }

        public void SendAppTrackingAnswerTag()
        {
        }
    }
}
