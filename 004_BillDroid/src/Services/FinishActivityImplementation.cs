/*
 * Finishes the current activity, but only when it is the app's MainActivity; otherwise nothing
 * happens.
 */
using Bill.Services.Abstract;
using Xamarin.Essentials;

namespace Bill.Droid.Services
{
    public class FinishActivityImplementation : IFinishActivity
    {
        public void FinishActivity()
        {
            if (Platform.CurrentActivity is MainActivity activity)
            {
                activity.Finish();
            }
        }
    }
}
