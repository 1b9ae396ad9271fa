/*
 * Styles the native Android button behind a CTAPrimaryButton with a white rounded background, an
 * accent-coloured border, accent text, a left-aligned label and a tinted image on the right taken
 * from the element's ImageName. The styling is applied when the element is attached and again when
 * its IsVisible or Width changes, and skipped while the element is hidden or the native control is
 * not yet created.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Media;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Bill.Controls.Buttons;
using Bill.Core;
using Bill.Droid.Renderer;
using Com.Ad4screen.Sdk;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Support.V4.Content;
using Android.Support.V4.Graphics.Drawable;
using Console = System.Console;

[assembly: ExportRenderer(typeof(CTAPrimaryButton), typeof(CTAPrimaryButtonRenderer))]
namespace Bill.Droid.Renderer
{
    public class CTAPrimaryButtonRenderer : DefaultButtonRenderer
    {
        public CTAPrimaryButtonRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Button> e)
        {
            base.OnElementChanged(e);

            SetButton();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Restyling is limited to these two properties; other property changes leave the
            // current look as it is.
            if (e.PropertyName == "IsVisible" || e.PropertyName == "Width")
            {
                SetButton();
            }
        }

        void SetButton()
        {
            if (Control != null && Element != null && Element.IsVisible)
            {
                var element = (CTAPrimaryButton) Element;

                // The accent colour comes from the application resource ColorTormeliaAccent; the
                // lookup throws if that key is absent, and the cast throws if the value is not a
                // Color.
                Android.Graphics.Color color = ((Xamarin.Forms.Color) Xamarin.Forms.Application.Current.Resources["ColorTormeliaAccent"]).ToAndroid();

                var drawable = new GradientDrawable();
                drawable.SetColor((int) Xamarin.Forms.Color.White.ToAndroid());
                // Corner radius and stroke width are given in raw pixels, not dp.
                drawable.SetCornerRadius(8);
                drawable.SetStroke(8, color);

                Control.Background = drawable;
                Control.Elevation = 0;
                // Clearing elevation and the state list animator removes the default shadow and
                // press lift of the material button.
                Control.StateListAnimator = null;

                
                // The image is looked up by name at run time, so ImageName must match a drawable
                // resource in this package.
                int resourceDrawable = Context.Resources.GetIdentifier(element.ImageName, "drawable", Context.PackageName);
                Drawable img =  ContextCompat.GetDrawable(global::Xamarin.Essentials.Platform.CurrentActivity, resourceDrawable).Mutate();

                // Mutate gives this drawable its own state so the tint does not change other users
                // of the same resource.
                var wrappedDrawable = DrawableCompat.Wrap(img).Mutate();
                DrawableCompat.SetTint(wrappedDrawable, (int)color);


                // SetCompoundDrawables draws each drawable at the bounds it already has, so bounds
                // must be set first; here 200 by 200 pixels.
                img.SetBounds(0, 0, 200, 200);



                Control.SetPadding(0,0,0,0);
                Control.SetCompoundDrawables(null, null, img, null);
                Control.SetTextColor(color);

                
                // Tints every compound drawable now on the button again; only the right slot is
                // set above, so the other slots are null and skipped.
                Drawable[] drawables = Control.GetCompoundDrawables();
                foreach (Drawable image in drawables)
                {
                    if(image != null)
                    {
                        Drawable newImage = image.Mutate();
                        wrappedDrawable = DrawableCompat.Wrap(newImage).Mutate();
                        DrawableCompat.SetTint(wrappedDrawable, (int)color);
                    }
                }

                Control.SetAllCaps(false);

                Control.SetTextSize(Android.Util.ComplexUnitType.Sp, 16);
                Control.SetTextColor(color);
                Control.Gravity = GravityFlags.Left | GravityFlags.CenterVertical;

                // This padding replaces the zero padding set earlier, so the final inset is 32 px
                // on the left and 16 px on the other sides.
                Control.SetPadding(32, 16, 16, 16);
            }
        }
    }
}
