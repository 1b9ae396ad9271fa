/*
 * Button subclass with an empty constructor, adding no behavior of its own.
 */
using Xamarin.Forms;

namespace Bill.Controls.Navigation
{
    public class NavbarActionButton : Button
    {
        public NavbarActionButton()
        {
        }
    }
}
