/*
 * Plain value types carry a tap position, pan totals with swipe-direction flags, and a pinch
 * position with its scale; GestureOverlay is a view that only stores the listener given to its
 * constructor.
 */
using Xamarin.Forms;

namespace Bill.Controls.Containers
{
    public struct GestureOverlayTapEvent
    {
        public double X { get; set; }
        public double Y { get; set; }
    }
    
    public struct GestureOverlayPanEvent
    {
        public GestureStatus Status { get; set; }
        public double TotalX { get; set; }
        public double TotalY { get; set; }
        /// <summary>
        /// The four swipe flags are separate booleans, so more than one can be true at the same
        /// time.
        /// </summary>
        public bool IsLeftSwipe { get; set; }
        public bool IsRightSwipe { get; set; }
        public bool IsTopSwipe { get; set; }
        public bool IsBottomSwipe { get; set; }
    }
    public struct GestureOverlayPinchEvent
    {
        public GestureStatus Status { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Scale { get; set; }
    }

    public class GestureOverlay : View
    {
        public IGestureOverlayListener Listener { get; set; }

        public GestureOverlay(IGestureOverlayListener listener)
        {
            Listener = listener;
        }
    }
}
