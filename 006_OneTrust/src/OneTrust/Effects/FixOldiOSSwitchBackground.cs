/*
 * Lets XAML attach the platform effect registered under the resolution name passed to the base
 * constructor.
 */
using Xamarin.Forms;

namespace OneTrust.Effects
{
    public class FixOldiOSSwitchBackground : RoutingEffect
    {
        public FixOldiOSSwitchBackground() : base("OneTrust.FixOldiOSSwitchBackground")
        {
        }
    }
}
