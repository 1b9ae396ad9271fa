/*
 * Resolves to the platform effect registered under the ID passed to the base constructor.
 */
using Xamarin.Forms;

namespace Bill.Effects
{
    public class FixAndroidFontPaddingLabelEffect : RoutingEffect
    {
        public FixAndroidFontPaddingLabelEffect() : base("STNamespace.FixAndroidFontPaddingLabelEffect") { }
    }
}
