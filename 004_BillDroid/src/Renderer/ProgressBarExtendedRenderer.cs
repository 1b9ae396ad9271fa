/*
 * Progress bar renderer that, for ProgressBarExtended elements, tints the track with
 * BackgroundColor and the progress with Color, set once per element change. It also stretches the
 * bar vertically whenever the element's height changes.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Bill.Controls;
using Bill.Droid.Renderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Bill.Droid.Renderer
{
    public class ProgressBarExtendedRenderer : ProgressBarRenderer
    {
        public ProgressBarExtendedRenderer(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<ProgressBar> e)
        {
            base.OnElementChanged(e);

            if (Element is ProgressBarExtended progressBar)
            {
                Control.ProgressBackgroundTintList = ColorStateList.ValueOf(progressBar.BackgroundColor.ToAndroid());
                Control.ProgressTintList = ColorStateList.ValueOf(progressBar.Color.ToAndroid());
            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == VisualElement.HeightProperty.PropertyName)
            {
                if (Element.Height > 0)
                {
                    // Scale is half the element height, so height 8 gives ScaleY 4. This applies
                    // to any element with a positive height, not only ProgressBarExtended.
                    Control.ScaleY = (float)Element.Height * 0.5f;
                }
            }
        }
    }
}
