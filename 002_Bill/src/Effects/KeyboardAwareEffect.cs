using Xamarin.Forms;

namespace Bill.Effects
{
    /// <summary>
    /// Asks the platform to keep the view above the on-screen keyboard. The platform's effect is resolved by
    /// name in the app's effects group; where the platform has none, the view is left as it is.
    /// </summary>
    public class KeyboardAwareEffect : RoutingEffect
    {
        public KeyboardAwareEffect() : base(EffectsConfiguration.EffectsNamespace + ".KeyboardAwareEffect") { }
    }
}
