/*
 * Gives a CarouselScrollView programmatic scrolling on Android. The renderer installs its own
 * method as the element's OnScrollTo handler, which finds the inner horizontal scroll view, waits
 * briefly for a pending layout, computes the target in pixels and scrolls the horizontal view,
 * this vertical view, or both according to Orientation. Animated scrolls move from the current
 * offset to the target with a ValueAnimator, and both paths report completion through
 * SendScrollFinished.
 */
using Android.Content;
using System;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using Bill.Controls.CarouselStepControl;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using System.Timers;
using System.Threading.Tasks;

namespace Bill.Droid.Renderer
{
    public class CarouselScrollViewRenderer : ScrollViewRenderer
    {
        public CarouselScrollViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(VisualElementChangedEventArgs e)
        {
            base.OnElementChanged(e);
            ((CarouselScrollView)Element).OnScrollTo = OnScrollToMethod;
        }

        /// <summary>
        /// Linear interpolation truncated to int: start 100, target 300 and v 0.25 give 100 + 200 *
        /// 0.25 = 150.
        /// </summary>
        private static int GetDistance(double start, double position, double v)
        {
            return (int)(start + (position - start) * v);
        }

        private async Task OnScrollToMethod(CarouselScrollView.CarouselScrollViewEventArgs e)
        {
            Xamarin.Forms.Platform.Android.AHorizontalScrollView hScrollView = null;

            // Children are matched by exact type; if several match, the last one found is used.
            for (int i = 0; i < this.ChildCount; i++)
            {
                var viewtoscroll = GetChildAt(i);
                if (viewtoscroll.GetType() == typeof(AHorizontalScrollView))
                {
                    hScrollView = ((AHorizontalScrollView)viewtoscroll);
                }
            }
            var view = (CarouselScrollView)Element;

            int cycle = 0;
            // Waits in 1 ms steps while a layout pass is pending, for at most 10 cycles, so
            // offsets are read after layout when possible.
            while (IsLayoutRequested)
            {
                await Task.Delay(TimeSpan.FromMilliseconds(1));
                cycle++;
                if (cycle >= 10)
                {
                    break;
                }
            }

            var context = Context;
            // Requested offsets arrive in device-independent units and are converted to pixels for
            // the native views.
            var x = (int)context.ToPixels(e.ScrollX);
            var y = (int)context.ToPixels(e.ScrollY);

            // Each axis reads its current offset from the view that scrolls on that axis:
            // horizontal from the inner horizontal view, vertical from this view.
            int currentX = (view.Orientation == ScrollOrientation.Horizontal || view.Orientation == ScrollOrientation.Both)
                  ? hScrollView.ScrollX
                  : ScrollX;
            int currentY = (view.Orientation == ScrollOrientation.Vertical || view.Orientation == ScrollOrientation.Both)
                  ? ScrollY
                   : hScrollView.ScrollY;

            if (e.Mode == ScrollToMode.Element)
            {
                // In element mode the target is the element's position as computed by the scroll
                // view controller, replacing ScrollX and ScrollY.
                var position = Controller.GetScrollPositionForElement(e.Item as VisualElement, e.Position);
                x = (int)context.ToPixels(position.X);
                y = (int)context.ToPixels(position.Y);
            }

            if (e.IsAnimated)
            {
                // Animates a fraction from 0 to 1 over the requested duration; each update maps
                // that fraction to a position between the current offset and the target.
                var animator = Android.Animation.ValueAnimator.OfFloat(0, 1);
                animator.SetDuration(e.DurationInMillisecond);
                animator.Update += (o, animatorUpdateEventArgs) =>
                {
                    var value = ((double)animatorUpdateEventArgs.Animation.AnimatedValue);

                    int resultX = GetDistance(currentX, x, value);
                    int resultY = GetDistance(currentY, y, value);

                    if (view == null)
                    {
                        animator.Cancel();
                        return;
                    }

                    switch (view.Orientation)
                    {
                        case ScrollOrientation.Horizontal:
                            hScrollView.ScrollTo(resultX, resultY);
                            break;
                        case ScrollOrientation.Vertical:
                            ScrollTo(resultX, resultY);
                            break;
                        default:
                            hScrollView.ScrollTo(resultX, resultY);
                            ScrollTo(resultX, resultY);
                            break;
                    }
                };

                // Completion is reported only when the animation ends, and skipped if the
                // controller is no longer set.
                animator.AnimationEnd += (dv, h) =>
                {
                    if (Controller == null)
                    {
                        return;
                    }

                    Controller.SendScrollFinished();
                };

                animator.Start();
            }
            else
            {
                switch (view.Orientation)
                {
                    case ScrollOrientation.Horizontal:
                        hScrollView.ScrollTo(x, y);
                        break;
                    case ScrollOrientation.Vertical:
                        ScrollTo(x, y);
                        break;
                    default:
                        hScrollView.ScrollTo(x, y);
                        ScrollTo(x, y);
                        break;
                }

                // Unanimated scrolls jump straight to the target and report completion at once.
                Controller.SendScrollFinished();
            }
        }
    }
}
