/*
 * Lets a ContentViewWithLocation ask for its position on screen: the renderer sets the element's
 * GetAbsoluteOnScreenPosition to a function that reads the native view's screen location,
 * subtracts the status bar height and converts both coordinates to dp.
 */
using Android.App;
using Android.Content;
using Bill.Controls;
using Bill.Controls.Containers;
using Bill.Droid;
using Bill.Droid.Renderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ContentViewWithLocation), typeof(ContentViewWithLocationRenderer))]
namespace Bill.Droid.Renderer
{
    public class ContentViewWithLocationRenderer : ViewRenderer
    {
        ContentViewWithLocation _contentView;

        public ContentViewWithLocationRenderer(Context context) : base(context)
        { }

        protected override void OnElementChanged(ElementChangedEventArgs<View> e)
        {
            base.OnElementChanged(e);

            _contentView = e.NewElement as ContentViewWithLocation;
            if (_contentView == null)
                return;

            _contentView.GetAbsoluteOnScreenPosition = () =>
            {
                int[] location = new int[2];
                GetLocationOnScreen(location);  

                var activity = (MainActivity)Context;

                // Subtracting the top of the visible display frame makes y relative to the area
                // below the status bar.
                location[1] -= GetStatusBarHeight();
                return new double[] {ConvertPixelsToDp(location[0]), ConvertPixelsToDp(location[1])};
            };
        }

        /// <summary>
        /// Requires the renderer's Context to be an Activity; the top of the window's visible frame
        /// is taken as the status bar height.
        /// </summary>
        public int GetStatusBarHeight()
        {
            Android.Graphics.Rect rectangle = new Android.Graphics.Rect();
            Android.App.Activity activity = (MainActivity)Context;
            Android.Views.Window window = ((Activity)Context).Window;
            window.DecorView.GetWindowVisibleDisplayFrame(rectangle);
            var tmp = rectangle.Top;

            return tmp;
        }

        private int ConvertPixelsToDp(float pixelValue)
        {
            // Divides by display density and truncates: 300 px at density 2.0 gives 150 dp.
            var dp = (int)((pixelValue) / Resources.DisplayMetrics.Density);
            return dp;
        }
    }
}
