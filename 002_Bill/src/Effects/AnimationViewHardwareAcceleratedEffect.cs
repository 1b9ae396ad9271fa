using Xamarin.Forms;

namespace Bill.Effects
{
    /// <summary>
    /// Asks the platform to draw the animation view with hardware acceleration. The platform's effect is resolved by
    /// name in the app's effects group; where the platform has none, the view is left as it is.
    /// </summary>
    public class AnimationViewHardwareAcceleratedEffect : RoutingEffect
    {
        public AnimationViewHardwareAcceleratedEffect() : base(EffectsConfiguration.EffectsNamespace + ".AnimationViewHardwareAcceleratedEffect") { }
    }
}
