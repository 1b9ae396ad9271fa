/*
 * Turns Android touches on a GestureOverlay into calls on the element's IGestureOverlayListener:
 * touch down and release, tap, double tap, pan, fling swipes and pinch. OnTouchEvent feeds each
 * event to a scale detector first. While a pinch is active it bypasses the gesture detector and
 * disarms panning; otherwise it passes the event to the gesture detector and reports raw down and
 * release. Positions and pan totals are divided by display density. Both listeners hold the
 * renderer and read the current Element's Listener at call time.
 */
using Android.Content;
using Android.Content.Res;
using Android.Views;
using Bill.Controls.Containers;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Bill.Droid.Renderer
{
    public class GestureOverlayRenderer : ViewRenderer
    {
         /// <summary>
         /// System display density, e.g. 3 turns 300 pixels into 100 units.
         /// </summary>
         readonly double _density = Resources.System.DisplayMetrics.Density;

        ScaleGestureDetector _scaleDetector;
        GestureDetector _gestureDetector;
        GestureOverlayScaleListener _scaleListener;
        GestureOverlayGestureListener _gestureListener;

        public GestureOverlayRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// Detectors and listeners are recreated on each element change, discarding any gesture
        /// state.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.View> e)
        {
            base.OnElementChanged(e);
            _scaleListener = new GestureOverlayScaleListener(this);
            _gestureListener = new GestureOverlayGestureListener(this);
            _scaleDetector = new ScaleGestureDetector(Context, _scaleListener);
            _gestureDetector = new GestureDetector(Context, _gestureListener);
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // The scale detector sees every event, so it can begin a pinch when a second finger
            // lands.
            _scaleDetector.OnTouchEvent(e);
            if (_scaleListener.IsScaling)
            {
                // Pinching makes an unwanted Pan event,
                // so let's cancel DownInside flag while pinching.
                _gestureListener.DownInside = false;
            }
            else
            {
                // Only non-pinch events reach the gesture detector, so tap, pan and fling
                // callbacks do not fire mid-pinch.
                _gestureDetector.OnTouchEvent(e);

                // Notify to listener the overlay is touched or released.
                IGestureOverlayListener listener = ((GestureOverlay)Element).Listener;
                // This cast requires Element to be a GestureOverlay; the listener classes check
                // with "is" instead.
                if (listener != null)
                {
                    switch (e.Action)
                    {
                        case MotionEventActions.Down:
                            listener.OnTouchDown(new GestureOverlayTapEvent()
                            {
                                X = e.GetX() / _density,
                                Y = e.GetY() / _density
                            });
                            break;
                        case MotionEventActions.Up:
                        case MotionEventActions.Cancel:
                        case MotionEventActions.Outside:
                        case MotionEventActions.Pointer1Up:
                        case MotionEventActions.ButtonRelease:
                            listener.OnTouchRelease();
                            break;
                    }
                }
            }
            // Returning true consumes every event, so this view keeps receiving the rest of each
            // gesture.
            return true;
        }

        /// <summary>
        /// Tracks whether a pan has started and whether the current gesture began with a down that
        /// has not since been cancelled by a pinch or fling; DownInside gates scrolling.
        /// </summary>
        class GestureOverlayGestureListener : GestureDetector.SimpleOnGestureListener
        {
            public bool IsPanning { get; private set; }
            public bool DownInside { get; set; }

            readonly GestureOverlayRenderer _renderer;
            readonly double _density;

            public GestureOverlayGestureListener(GestureOverlayRenderer renderer)
            {
                _renderer = renderer;
                _density = Resources.System.DisplayMetrics.Density;
                IsPanning = DownInside = false;
            }

            /// <summary>
            /// Each new press clears IsPanning, so the next scroll sends Started again.
            /// </summary>
            public override bool OnDown(MotionEvent e)
            {
                IsPanning = false;
                DownInside = true;
                return true;
            }

            /// <summary>
            /// GestureDetector calls this only once the double-tap window passes without a second
            /// tap.
            /// </summary>
            public override bool OnSingleTapConfirmed(MotionEvent e)
            {
                if (_renderer?.Element is GestureOverlay)
                {
                    IGestureOverlayListener listener = ((GestureOverlay)_renderer.Element).Listener;
                    if (listener != null)
                    {
                        var tapEvent = new GestureOverlayTapEvent()
                        {
                            X = e.GetX() / _density,
                            Y = e.GetY() / _density
                        };
                        listener.OnTapEvent(tapEvent);
                    }
                }
                return true;
            }

            public override bool OnDoubleTap(MotionEvent e)
            {
                if (_renderer?.Element is GestureOverlay)
                {
                    IGestureOverlayListener listener = ((GestureOverlay)_renderer.Element).Listener;
                    if (listener != null)
                    {
                        var tapEvent = new GestureOverlayTapEvent()
                        {
                            X = e.GetX() / _density,
                            Y = e.GetY() / _density
                        };
                        listener.OnDoubleTapEvent(tapEvent);
                    }
                }
                return true;
            }

            public override bool OnSingleTapUp(MotionEvent e)
            {
                return true;
            }

            /// <summary>
            /// Sends one Completed pan with zero totals. Swipe flags come from velocity in pixels
            /// per second beyond ±1000; for example, velocityX -1500 sets only IsLeftSwipe.
            /// </summary>
            public override bool OnFling(MotionEvent e1, MotionEvent e2,
                float velocityX, float velocityY)
            {
                if (_renderer?.Element is GestureOverlay)
                {
                    IGestureOverlayListener listener = ((GestureOverlay)_renderer.Element).Listener;
                    if (listener != null)
                    {
                        var panEvent = new GestureOverlayPanEvent()
                        {
                            Status = GestureStatus.Completed,
                            TotalX = 0,
                            TotalY = 0,
                            IsTopSwipe = velocityY < -1000,
                            IsBottomSwipe = velocityY > 1000,
                            IsLeftSwipe = velocityX < -1000,
                            IsRightSwipe = velocityX > 1000,
                        };
                        listener.OnPanEvent(panEvent);
                    }
                }
                // Clearing DownInside makes OnScroll ignore further movement until the next down.
                DownInside = false;
                return true;
            }

            public override bool OnScroll(MotionEvent e1, MotionEvent e2,
                float distanceX, float distanceY)
            {
                // Scrolling counts only after a down that is still armed, and only for Move
                // events.
                if (!DownInside || e2.Action != MotionEventActions.Move)
                {
                    return false;
                }

                if (_renderer?.Element is GestureOverlay)
                {
                    bool isStarted = this.IsPanning;
                    this.IsPanning = true;

                    IGestureOverlayListener listener = ((GestureOverlay)_renderer.Element).Listener;
                    if (listener != null)
                    {
                        // Totals run from the gesture's first down to the current point, in
                        // density units: 100 to 400 pixels at density 2 gives TotalX 150.
                        var panEvent = new GestureOverlayPanEvent()
                        {
                            TotalX = (e2.GetX() - e1.GetX()) / _density,
                            TotalY = (e2.GetY() - e1.GetY()) / _density,
                        };
                        panEvent.IsLeftSwipe = panEvent.IsRightSwipe = false;
                        panEvent.IsBottomSwipe = panEvent.IsTopSwipe = false;

                        // Status
                        if (!isStarted)
                        {
                            panEvent.Status = GestureStatus.Started;
                            listener.OnPanEvent(panEvent);
                        }
                        panEvent.Status = GestureStatus.Running;
                        listener.OnPanEvent(panEvent);
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// IsScaling is true from OnScaleBegin to OnScaleEnd, and _scale holds the total scale
        /// since the pinch began.
        /// </summary>
        private class GestureOverlayScaleListener : ScaleGestureDetector.SimpleOnScaleGestureListener
        {
            public bool IsScaling { get; private set; }

            private readonly GestureOverlayRenderer _renderer;
            private readonly double _density;

            double _scale;

            public GestureOverlayScaleListener(GestureOverlayRenderer renderer)
            {
                _renderer = renderer;
                _density = Resources.System.DisplayMetrics.Density;
                IsScaling = false;
            }

            public override bool OnScaleBegin(ScaleGestureDetector detector)
            {
                IsScaling = true;

                if (_renderer?.Element is GestureOverlay)
                {
                    IGestureOverlayListener listener = ((GestureOverlay)_renderer.Element).Listener;
                    if (listener != null)
                    {
                        var pinchEvent = new GestureOverlayPinchEvent()
                        {
                            Status = GestureStatus.Started,
                            X = detector.FocusX / _density,
                            Y = detector.FocusY / _density,
                            Scale = 1,
                        };
                        _scale = 1;
                        listener.OnPinchEvent(pinchEvent);
                    }
                }
                return true;
            }

            public override bool OnScale(ScaleGestureDetector detector)
            {
                if (_renderer?.Element is GestureOverlay)
                {
                    IGestureOverlayListener listener = ((GestureOverlay)_renderer.Element).Listener;
                    if (listener != null)
                    {
                        // ScaleFactor is relative to the previous event, so it is multiplied in:
                        // factors 1.1 then 1.2 give 1.32. Running events carry position 0,0.
                        _scale *= detector.ScaleFactor;

                        var pinchEvent = new GestureOverlayPinchEvent()
                        {
                            Status = GestureStatus.Running,
                            X = 0,
                            Y = 0,
                            Scale = _scale,
                        };
                        listener.OnPinchEvent(pinchEvent);
                    }
                }
                return true;
            }

            public override void OnScaleEnd(ScaleGestureDetector detector)
            {
                if (_renderer?.Element is GestureOverlay)
                {
                    IGestureOverlayListener listener = ((GestureOverlay)_renderer.Element).Listener;
                    if (listener != null)
                    {
                        // Completed carries Scale 0 and no position, so the last scale reached
                        // appears only in the final Running event.
                        var pinchEvent = new GestureOverlayPinchEvent()
                        {
                            Status = GestureStatus.Completed,
                            X = 0,
                            Y = 0,
                            Scale = 0,
                        };

                        listener.OnPinchEvent(pinchEvent);
                    }
                }
                // Cleared after Completed is sent, so following events go to the gesture detector
                // again.
                IsScaling = false;
            }
        }
    }
}
