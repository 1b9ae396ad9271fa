using System;

namespace Bill.Utils.Extensions
{
    /// <summary>
    /// The NumberExtensions class.
    /// </summary>
    public static class NumberExtensions
    {
        /// <summary>
        /// Is almost the specified comparator.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool IsAlmost(this double left, double right)
        {
            // The comparison is strict: a difference of exactly 0.01, or one that rounds just
            // above it such as 1.01 - 1.0, is not "almost".
            return Math.Abs(left - right) < 0.01;
        }
    }
}
