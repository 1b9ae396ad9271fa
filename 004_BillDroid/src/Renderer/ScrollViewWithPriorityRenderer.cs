/*
 * Scroll view renderer that turns on nested scrolling after each element change, letting it scroll
 * together with nested scrolling parents or children.
 */
using Android.Content;
using Bill.Core;
using Xamarin.Forms.Platform.Android;

namespace Bill.Droid.Renderer
{
    public class ScrollViewWithPriorityRenderer : ScrollViewRenderer
    {
        public ScrollViewWithPriorityRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(VisualElementChangedEventArgs e)
        {
            base.OnElementChanged(e);
            NestedScrollingEnabled = true;
        }
    }
}
