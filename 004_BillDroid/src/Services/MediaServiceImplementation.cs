/*
 * Android media service that sets up the shared media manager when initialized.
 */
using Android.OS;
using Bill.Services.Abstract;
using Plugin.MediaManager;

namespace Bill.Droid.Services
{
    public class MediaServiceImplementation : IMediaService
    {
        public void Initialize()
        {
            // Each call assigns a new instance, replacing whatever CrossMediaManager.Current held
            // before.
            CrossMediaManager.Current = new Plugin.MediaManager.MediaManagerImplementation();
        }
    }
}
