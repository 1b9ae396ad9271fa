/*
 * Animates a visual element between two colors by blending each RGBA channel. The animation only
 * reports each intermediate color to the caller's callback, which must apply it. It runs under a
 * fixed name so the cancel method can stop it, and a task completes when it ends.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Bill.Utils.Extensions
{
    public static class ViewExtensions
    {
        public static Task<bool> ColorTo(this VisualElement self, Color fromColor, Color toColor, System.Action<Color> callback, uint length = 250, Easing easing = null)
        {
            // Each channel moves linearly with t from 0 to 1: for R going from 0.2 to 1.0, t = 0.5
            // gives 0.6.
            System.Func<double, Color> transform = (t) =>
                Color.FromRgba(fromColor.R + t * (toColor.R - fromColor.R),
                    fromColor.G + t * (toColor.G - fromColor.G),
                    fromColor.B + t * (toColor.B - fromColor.B),
                    fromColor.A + t * (toColor.A - fromColor.A));

            return ColorAnimation(self, "ColorTo", transform, callback, length, easing);
        }

        public static void CancelAnimation(this VisualElement self)
        {
            // This aborts only the animation named "ColorTo", so other animations on the element
            // keep running.
            self.AbortAnimation("ColorTo");
        }

        private static Task<bool> ColorAnimation(VisualElement element, string name, System.Func<double, Color> transform, System.Action<Color> callback, uint length, Easing easing)
        {
            easing = easing ?? Easing.Linear;

            var taskCompletionSource = new TaskCompletionSource<bool>();
            // The animation ticks every 16 ms for length ms, and the flag passed to the finished
            // callback becomes the task's result.
            element.Animate<Color>(name, d => transform(d), callback, 16, length, easing, (v, c) => taskCompletionSource.SetResult(c));

            return taskCompletionSource.Task;
        }
    }
}
