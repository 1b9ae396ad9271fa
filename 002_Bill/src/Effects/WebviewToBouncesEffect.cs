using Xamarin.Forms;

namespace Bill.Effects
{
    /// <summary>
    /// Asks the platform to turn off the web view's bounce at its edges. The platform's effect is resolved by
    /// name in the app's effects group; where the platform has none, the view is left as it is.
    /// </summary>
    public class WebviewToBouncesEffect : RoutingEffect
    {
        public WebviewToBouncesEffect() : base(EffectsConfiguration.EffectsNamespace + ".WebviewToBouncesEffect") { }
    }
}
