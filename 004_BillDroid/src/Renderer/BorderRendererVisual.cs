/*
 * Builds the Android background and padding for a Border element, and clips drawing on a canvas to
 * its rounded inner area. UpdateBackground stacks a stroked outer shape under an inner fill that
 * is inset by each side's stroke thickness. When there is no stroke, it uses the single fill
 * instead. It then pads the view so content sits inside the stroke plus the element's Padding.
 * SetClipPath relies on that padding, because it clips to a rounded rectangle inside the view
 * group's current padding.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Bill.Controls.Containers;
using Bill.Droid.Renderer;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Bill.Droid.Renderer
{
    public static class BorderRendererVisual
    {
        public static void UpdateBackground(Border border, Android.Views.View view)
        {
            var borderStroke = border.StrokeThickness;

            var context = view.Context;

            GradientDrawable shape = null;
            // The stroke layer is built only when at least one side is thicker than zero; the
            // horizontal and vertical thickness sums cover all four sides.
            if (borderStroke.HorizontalThickness + borderStroke.VerticalThickness > 0)
            {
                shape = new GradientDrawable();
                shape.SetColor(border.BackgroundColor.ToAndroid());
                // Dashes are used only when both width and gap are positive, otherwise the line is
                // solid. GradientDrawable draws one uniform stroke, so its width is the thickest
                // side: thickness (1,4,1,1) strokes 4 units on every edge.
                if(border.DashWidth > 0 && border.DashGap > 0)
                    shape.SetStroke((int)context.ToPixels(borderStroke.ThickestSide()), border.Stroke.ToAndroid(), (int)context.ToPixels(border.DashWidth), (int)context.ToPixels(border.DashGap));
                else
                    shape.SetStroke((int)context.ToPixels(borderStroke.ThickestSide()), border.Stroke.ToAndroid());
                // The corner radius goes in unconverted, while stroke values pass through
                // ToPixels.
                shape.SetCornerRadius((float)border.CornerRadius);
            }

            var shape2 = new GradientDrawable();
            shape2.SetColor(border.BackgroundColor.ToAndroid());
            shape2.SetCornerRadius((float)border.CornerRadius);

            if (shape != null)
            {
                var backgroundLayers = new LayerDrawable(new Drawable[] { shape, shape2 });
                // The inner fill (layer 1) is inset per side, so it covers the surplus stroke.
                // With Left 1 and Top 4, only 1 unit of stroke shows on the left and 4 on top.
                backgroundLayers.SetLayerInset(1,
                    (int)context.ToPixels(borderStroke.Left),
                    (int)context.ToPixels(borderStroke.Top),
                    (int)context.ToPixels(borderStroke.Right),
                    (int)context.ToPixels(borderStroke.Bottom));
                view.Background = backgroundLayers;
            }
            else
            {
                view.Background = shape2;
            }

            // Padding adds stroke and element padding so children never overlap the stroke: stroke
            // 2 plus padding 8 gives 10 units, converted to pixels.
            view.SetPadding(
                (int)context.ToPixels(borderStroke.Left + border.Padding.Left),
                (int)context.ToPixels(borderStroke.Top + border.Padding.Top),
                (int)context.ToPixels(borderStroke.Right + border.Padding.Right),
                (int)context.ToPixels(borderStroke.Bottom + border.Padding.Bottom));
        }

        /// <summary>
        /// Returns the largest of the four sides; it sets the stroke width and the reduction of the
        /// clip radius.
        /// </summary>
        static double ThickestSide(this Thickness t)
        {
            return new double[] { t.Left, t.Top, t.Right, t.Bottom }.Max();
        }

        public static void SetClipPath(this BorderRenderer br, Canvas canvas)
        {
            var clipPath = new Path();
            // The radius is reduced by the largest padding side in pixels.
            float cornerRadius = (float)br.Element.CornerRadius - (float)br.Context.ToPixels(br.Element.Padding.ThickestSide());
            
            int width = br.Width;
            int height = br.Height;

            // These bounds are the view group's padding, which UpdateBackground set to stroke plus
            // Padding.
            clipPath.AddRoundRect(new RectF(
                br.ViewGroup.PaddingLeft,
                br.ViewGroup.PaddingTop,
                (width - br.ViewGroup.PaddingRight),
                (height - br.ViewGroup.PaddingBottom)), cornerRadius, cornerRadius, Path.Direction.Cw);
            canvas.ClipPath(clipPath);
        }
    }
}
