/*
 * Scroll view renderer that catches horizontal swipes starting inside it, takes the touch stream
 * from its parent, and raises swipe start and end on a ScrollViewExtended element.
 * OnInterceptTouchEvent records the down point. Once horizontal movement passes the touch slop, it
 * blocks parent interception, raises the start and intercepts. On Up, OnTouchEvent releases the
 * parent and raises the end.
 */
using Android.Content;
using Android.Views;
using Bill.Controls.Containers;
using Bill.Core;
using System;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;

namespace Bill.Droid.Renderer
{
    public class ScrollviewExtendedRenderer : ScrollViewRenderer
    {
        private float _initialX;
        private float _initialY;
        /// <summary>
        /// Read from the current activity when the renderer is constructed.
        /// </summary>
        private ViewConfiguration _vc = ViewConfiguration.Get(Xamarin.Essentials.Platform.CurrentActivity);
        private bool _swiping;

        public ScrollviewExtendedRenderer(Context context) : base(context) { }

        /// <summary>
        /// Empty override, so children cannot stop this view from intercepting their swipes, and
        /// such requests are not passed up to the parent.
        /// </summary>
        public override void RequestDisallowInterceptTouchEvent(bool disallowIntercept) { }

        public override bool OnTouchEvent(MotionEvent ev)
        {
            // When a swipe is active, Up lets the parent intercept again, raises the end event and
            // clears the flag.
            if (ev.Action == MotionEventActions.Up && _swiping)
            {
                Parent.RequestDisallowInterceptTouchEvent(false);

                (Element as ScrollViewExtended)?.InvokeOnSwipingEnded();

                _swiping = false;
            }

            try
            {
                // An IllegalArgumentException from the base handler is logged, and the event is
                // reported as not handled.
                return base.OnTouchEvent(ev);
            }
            catch (Java.Lang.IllegalArgumentException ex)
            {
                Logger.WriteLog(ex);
            }
            return false;
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            switch (ev.Action)
            {
                case MotionEventActions.Down:
                    _initialX = ev.GetX();
                    _initialY = ev.GetY();
                    return base.OnInterceptTouchEvent(ev);
                case MotionEventActions.Move:
                    var touchSlop = _vc.ScaledTouchSlop;
                    var xDiff = ev.GetX();
                    var yDiff = ev.GetY();
                    // Horizontal distance from the down point: down at 100 and now at 130 gives
                    // -30, which passes a slop of 24.
                    var x = _initialX - xDiff;
                    var y = _initialY - yDiff;

                    if (Math.Abs(x) > touchSlop && !_swiping)
                    {
                        Parent.RequestDisallowInterceptTouchEvent(true);

                        (Element as ScrollViewExtended)?.InvokeOnSwipingStarted();

                        _swiping = true;

                        // Returning true takes the rest of the gesture from the child, so later
                        // events arrive at OnTouchEvent.
                        return true;
                    }
                    return base.OnInterceptTouchEvent(ev);

                default:
                    return base.OnInterceptTouchEvent(ev);
            }
        }
    }
}
