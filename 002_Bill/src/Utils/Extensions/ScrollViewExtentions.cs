/*
 * Scrolls a ScrollView to an element with a timed, eased animation on platforms other than iOS.
 */
using System;
using Xamarin.Forms;

namespace Bill.Utils.Extensions
{
    public static class ScrollViewExtentions
    {
        public static void ScrollToWithDuration(this ScrollView scrollView, VisualElement item, uint length, ScrollToPosition position)
        {
            // On iOS, length and position are ignored, and the built-in animated scroll always
            // centres the item.
            if (Device.RuntimePlatform == Device.iOS)
            {
                scrollView.ScrollToAsync(item, ScrollToPosition.Center, true);
                return;
            }
            
            // The target offset is computed once. The animation then moves from the current offset
            // to that target, calling ScrollToAsync without animation on each tick, with
            // CubicInOut easing over length milliseconds.
            var destinationPoint = scrollView.GetScrollPositionForElement(item, position);

            Animation animationToExecute;
            // Only the scrolling axis moves, and the other stays at the target value. Both and
            // Neither orientations throw.
            switch (scrollView.Orientation)
            {
                case ScrollOrientation.Vertical:
                    animationToExecute = new Animation(newY  =>
                        { scrollView.ScrollToAsync(destinationPoint.X, newY, false); }, scrollView.ScrollY, destinationPoint.Y);
                    break;
                case ScrollOrientation.Horizontal:
                    animationToExecute = new Animation(newX  =>
                        { scrollView.ScrollToAsync(newX, destinationPoint.Y, false); }, scrollView.ScrollX, destinationPoint.X);
                    break;
                default:
                    throw new Exception("This method works only on Horizontal or Vertical ScrollView");
            }

            animationToExecute.Commit(scrollView, "animationToExecute", length: length, easing: Easing.CubicInOut);
        }
    }
}
