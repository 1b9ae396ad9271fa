/*
 * Extends the carousel renderer so a CarouselViewControlExtended is told when a swipe starts and
 * ends, by watching touch events. A horizontal move beyond the system touch slop starts a swipe,
 * and the next event that is neither down nor move ends it. On the first touch where the inner
 * ViewPager is found, its visibility is toggled once.
 */
using Android.Content;
using Android.Content.Res;
using Android.Views;
using Bill.Controls.Containers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using CarouselView.FormsPlugin.Android;
using CarouselView.FormsPlugin.Abstractions;
using System;
using static System.String;


namespace Bill.Droid.Renderer
{
    public class CarouselViewExtendedRenderer : CarouselViewRenderer
    {

        /// <summary>
        /// Set once the ViewPager visibility toggle has run, so it happens at most once per
        /// renderer.
        /// </summary>
        bool _bugViewpagerFixed;
        float _initialX;
        float _initialY;

        /// <summary>
        /// Supplies the scaled touch slop, the distance in pixels a touch must travel before it
        /// counts as movement.
        /// </summary>
        Android.Views.ViewConfiguration Vc = Android.Views.ViewConfiguration.Get(Xamarin.Essentials.Platform.CurrentActivity);

        private bool _swiping;

        public CarouselViewExtendedRenderer(Context context) : base(context) {}

        protected override void OnElementChanged(ElementChangedEventArgs<CarouselViewControl> e)
        {
            // Exceptions thrown by the base renderer while attaching the element are caught and
            // discarded.
            try
            {
                base.OnElementChanged(e);
            }
            catch (Exception)
            {

            }
        }

        public override bool DispatchTouchEvent(MotionEvent e)
        {
            if(!_bugViewpagerFixed && Control != null)
            {
                var myViewpager = Control.FindViewById<Android.Support.V4.View.ViewPager>(2131230935);
                if (myViewpager != null)
                {
                    // Hiding and reshowing the pager puts it through a visibility change; the flag
                    // below keeps this to the first touch where the pager is found.
                    myViewpager.Visibility = Android.Views.ViewStates.Gone;
                    myViewpager.Visibility = Android.Views.ViewStates.Visible;
                    _bugViewpagerFixed = true;
                }
            }

            switch (e.Action)
            {
                case MotionEventActions.Down:
                    _initialX = e.GetX();
                    _initialY = e.GetY();
                    break;

                case MotionEventActions.Move:
                    {
                        float currentX = e.GetX();
                        float currentY = e.GetY();

                        float dx = _initialX - currentX;
                        float dy = _initialY - currentY;

                        var _slop = Vc.ScaledTouchSlop;

                        // INITIATING
                        if (Math.Abs(dx) > _slop && !_swiping)
                        {
                            (Element as CarouselViewControlExtended)?.InvokeOnSwipingStarted();

                            _swiping = true;
                        }

                        // Move events return here, so the ending check below runs only for other
                        // actions such as up or cancel.
                        return base.DispatchTouchEvent(e);
                    }
            }

            // TERMINATING
            if (_swiping)
            {
                (Element as CarouselViewControlExtended)?.InvokeOnSwipingEnded();

                _swiping = false;
            }

            return base.DispatchTouchEvent(e);
        }        
    }
}
