/*
 * Entry renderer that removes the native field's background drawable, including its line or box,
 * and its inner padding after each element change, so text sits flush.
 */
using Android.Content;
using Android.Graphics;
using Bill.Droid.Renderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Bill.Droid.Renderer
{
    public class NoBorderEntryRenderer : DefaultEntryRenderer
    {
        public NoBorderEntryRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            if (Control != null)
            {
                Control.SetBackgroundColor(Android.Graphics.Color.Transparent);
                Control.SetPadding(0, 0, 0, 0);
            }
        }
    }
}
