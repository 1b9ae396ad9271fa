/*
 * Overrides the window brightness of the app's main activity. ForceBrightnessFull sets it to
 * maximum, and ForceBrightnessNormal hands it back to the system setting. Both do nothing when the
 * current activity is not a MainActivity.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using Bill.Services.Abstract;

namespace Bill.Droid.Services
{
    public class BrightnessManagement : IBrightnessManagement
    {
        private float _luminosity = -1;

        public void ForceBrightnessFull()
        {
            var mainContext = Xamarin.Essentials.Platform.CurrentActivity as MainActivity;
            if (mainContext != null)
            {
                WindowManagerLayoutParams attributes = new WindowManagerLayoutParams();
                // The attributes are copied into a new object and assigned back, because changes
                // reach the window only through the Attributes setter.
                attributes.CopyFrom(mainContext.Window.Attributes);
                _luminosity = attributes.ScreenBrightness;
                // 1.0 is full brightness for this window only. The system setting stays unchanged.
                attributes.ScreenBrightness = 1.0f;
                mainContext.Window.Attributes = attributes;
            }
        }

        public void ForceBrightnessNormal()
        {
            var mainContext = Xamarin.Essentials.Platform.CurrentActivity as MainActivity;
            if (mainContext != null)
            {
                WindowManagerLayoutParams attributes = new WindowManagerLayoutParams();
                attributes.CopyFrom(mainContext.Window.Attributes);
                _luminosity = attributes.ScreenBrightness;
                // -1 is the no-override value, so the window follows the user's brightness
                // preference again.
                attributes.ScreenBrightness = -1.0f;
                mainContext.Window.Attributes = attributes;
            }
        }
    }
}
