/*
 * Gives Frames a background drawable named shad from the app's resources, and registers the
 * assembly's other custom renderers for their controls.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Bill.Controls;
using Bill.Droid.Renderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Support.V4.Content;
using ContentViewWithLocation = Bill.Controls.Containers.ContentViewWithLocation;
using DrawableCompat = Android.Support.V4.Graphics.Drawable.DrawableCompat;

[assembly: ExportRenderer(typeof(Frame), typeof(ShadowRenderer))]
[assembly: ExportRenderer(typeof(ContentViewWithLocation), typeof(ContentViewWithLocationRenderer))]
[assembly: ExportRenderer(typeof(Bill.Controls.Containers.CarouselViewControlExtended), typeof(CarouselViewExtendedRenderer))]
[assembly: ExportRenderer(typeof(WebView), typeof(DefaultWebviewRenderer))]
[assembly: ExportRenderer(typeof(Bill.Controls.CarouselStepControl.CarouselScrollView), typeof(CarouselScrollViewRenderer))]
namespace Bill.Droid.Renderer
{
    public class ShadowRenderer : FrameRenderer
    {


        public ShadowRenderer(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<Frame> e)
        {
            base.OnElementChanged(e);
            // The background is set each time the element changes, after the base renderer has set
            // up the frame, so it replaces the frame's default background.
            SetShadow();
        }

        void SetShadow()
        {
             int drawable = Context.Resources.GetIdentifier("shad", "drawable", Context.PackageName);
            // GetIdentifier returns 0 when no such drawable exists, and in that case the default
            // background is kept.
            if (drawable > 1)
            {
                // Mutate keeps this frame's drawable state separate from other frames that use the
                // same resource.
                this.Background = ContextCompat.GetDrawable(global::Xamarin.Essentials.Platform.CurrentActivity, drawable).Mutate();
            }
        }
    }
}
