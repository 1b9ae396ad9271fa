/*
 * Turns off Android's extra top and bottom font padding on a label's native view when the effect
 * is attached, but only if that view is a TextView.
 */
using Android.Widget;
using Xamarin.Forms.Platform.Android;

namespace Bill.Droid.Effects
{
    public class FixAndroidFontPaddingLabelPlatformEffect: PlatformEffect
    {
        protected override void OnAttached()
        {
            if (Control is TextView txtView) {
                txtView.SetIncludeFontPadding(false);
            }
        }

        protected override void OnDetached()
        {
        }
    }
}
