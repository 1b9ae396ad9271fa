/*
 * Asks Google Play services to start listening for a verification SMS, which SmsReceiver handles
 * when the broadcast arrives. Success and failure of the start request go to listeners that take
 * no action.
 */
using Android.App;
using Android.Gms.Auth.Api.Phone;
using Android.Gms.Tasks;
using Bill.Services.PaiementMobile;
using Java.Lang;
using Xamarin.Essentials;

namespace Bill.Droid.Services
{
    public class SmsRetrieverApiServices : IListenToSmsRetriever
    {
        public void ListenToSmsRetriever()
        {
            // Uses the application context, so starting does not depend on a current activity.
            var client = SmsRetriever.GetClient(Application.Context);
            var task = client.StartSmsRetriever();
            task.AddOnSuccessListener(new SuccessListener());
            task.AddOnFailureListener(new FailureListener());
        }

        private class SuccessListener : Java.Lang.Object, IOnSuccessListener
        {
            public void OnSuccess(Java.Lang.Object result)
            {
            }
        }

        private class FailureListener : Java.Lang.Object, IOnFailureListener
        {
            public void OnFailure(Java.Lang.Exception e)
            {
            }
        }
    }
}
