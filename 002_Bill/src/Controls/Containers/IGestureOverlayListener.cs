/*
 * Callback contract for tap, double-tap, pan, pinch, touch-down and touch-release events; only
 * touch release carries no event data.
 */
namespace Bill.Controls.Containers
{
	public interface IGestureOverlayListener
	{
		void OnTapEvent(GestureOverlayTapEvent e);

		void OnDoubleTapEvent(GestureOverlayTapEvent e);
		
		void OnPanEvent(GestureOverlayPanEvent e);

		void OnPinchEvent(GestureOverlayPinchEvent e);

		void OnTouchDown(GestureOverlayTapEvent e);

		void OnTouchRelease();
	}
}
