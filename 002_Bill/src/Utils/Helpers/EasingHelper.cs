using System;

namespace Bill.Utils.Helpers
{
    /// <summary>
    /// Easing curves the animations hand to Xamarin.Forms' Easing.
    /// </summary>
    public static class EasingHelper
    {
        const double Overshoot = 1.70158;

        /// <summary>
        /// Ends past the target (about 10 %) and settles back on it: 0 at 0, 1 at 1.
        /// </summary>
        public static double EaseOutBack(double value)
        {
            var t = value - 1;
            return 1 + (Overshoot + 1) * Math.Pow(t, 3) + Overshoot * Math.Pow(t, 2);
        }
    }
}
