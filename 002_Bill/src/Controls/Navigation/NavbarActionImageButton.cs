/*
 * Image button subclass whose constructor, on Android only, stretches the image to fill the button
 * and adds ten units of bottom padding.
 */
using Bill.Controls.Buttons;
using Xamarin.Forms;

namespace Bill.Controls.Navigation
{
    public class NavbarActionImageButton : ImageButtonExtended
    {
        public NavbarActionImageButton()
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                Aspect = Aspect.Fill;
                Padding = new Thickness(0, 0, 0, 10);
            }
        }
    }
}
