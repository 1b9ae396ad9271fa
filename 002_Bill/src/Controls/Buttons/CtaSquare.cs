/*
 * Draws a square call-to-action tile: a SkiaSharp gradient background, a tinted icon and a bold
 * upper-case caption, with a gesture overlay on top that reports touches back to the tile. The
 * overlay calls the IGestureOverlayListener methods: touch-down dims the painted background, and
 * release or a tap restores it. A tap also runs the bound Command. ImageName and Text reach the
 * child views through their property-changed callbacks, which copy each new value into the image
 * or the label.
 */
using System;
using Bill.Controls.Containers;
using Bill.Controls.Images;
using Bill.Services;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace Bill.Controls.Buttons
{
    public class CTASquare : Grid, IGestureOverlayListener
    {
        private readonly ImageExtended        _image;
        private readonly Label                _text;
        private readonly SKCanvasView         _canvas;

        public static readonly BindableProperty CommandProperty = BindableProperty.Create("CTASquare", typeof(Command), typeof(CTASquare), null, BindingMode.TwoWay);

        public Command Command
        {
            get => (Command)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public static readonly BindableProperty ImageNameProperty = BindableProperty.Create("CTASquare", typeof(string), typeof(CTASquare), "", BindingMode.TwoWay, null, ImageChanged);

        public string ImageName
        {
            get => (string)GetValue(ImageNameProperty);
            set => SetValue(ImageNameProperty, value);
        }

        public static readonly BindableProperty TextProperty = BindableProperty.Create("CTASquare", typeof(string), typeof(CTASquare), "", BindingMode.TwoWay, null, TextChanged);

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }


        public CTASquare()
        {
            _image = new ImageExtended();
            _text  = new Label { FontAttributes = FontAttributes.Bold };
            _canvas = new SKCanvasView();

            RowSpacing = 3;
            ColumnSpacing = 0;
            // Three columns and four rows: 5-unit borders around a star-sized cell for the icon
            // (row 1) and an auto-height row for the caption (row 2), both in the middle column.
            ColumnDefinitions = new ColumnDefinitionCollection { new ColumnDefinition { Width = new GridLength(5, GridUnitType.Absolute) }, new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }, new ColumnDefinition { Width = new GridLength(5, GridUnitType.Absolute) } };
            RowDefinitions    = new RowDefinitionCollection { new RowDefinition { Height = new GridLength(5, GridUnitType.Absolute) }, new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }, new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) }, new RowDefinition { Height = new GridLength(5, GridUnitType.Absolute) } };
            BackgroundColor = Color.Transparent;

            // Added first and spanning all rows and columns, so it sits behind the icon, caption
            // and overlay and fills the whole tile.
            _canvas.PaintSurface += _canvas_PaintSurface;
            Grid.SetRow(_canvas, 0);
            Grid.SetColumn(_canvas, 0);
            Grid.SetRowSpan(_canvas, 4);
            Grid.SetColumnSpan(_canvas, 3);
            Children.Add(_canvas);

            if (!string.IsNullOrEmpty(ImageName))
            {
                _image.Source = ImageSource.FromResource(ImageName);
            }

            // The tint is read from the application resources, so that key must be present when
            // the tile is constructed.
            _image.TintColor          = (Color)Application.Current.Resources["ColorTormeliaAccentPressed"];
            _image.HorizontalOptions  = LayoutOptions.Center;
            Grid.SetRow(_image, 1);
            Grid.SetColumn(_image, 1);
            Children.Add(_image);

            if (!string.IsNullOrEmpty(Text))
            {
                _text.Text = Text.ToUpper();
            }

            _text.HorizontalOptions       = LayoutOptions.Center;
            _text.HorizontalTextAlignment = TextAlignment.Center;
            _text.TextColor               = Color.Black;
            _text.FontSize                = 12;
            Grid.SetRow(_text, 2);
            Grid.SetColumn(_text, 1);
            Children.Add(_text);

            // Added last, so it lies over every other child and receives the touches, which it
            // passes to this tile through the listener interface.
            var overlay = new GestureOverlay(this)
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
            };

            Grid.SetRow(overlay, 0);
            Grid.SetRowSpan(overlay, 4);
            Grid.SetColumnSpan(overlay, 3);
            Children.Add(overlay);
        }

        private void _canvas_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            var height = e.Info.Height;

            using (var paint = new SKPaint())
            {
                SKCanvas canvas = e.Surface.Canvas;
                canvas.Clear(Color.Transparent.ToSKColor());

                // The color stops are at 0.30 and 1, so the top 30% stays pure white and then
                // blends to RGB 242,242,242 at the bottom; Clamp keeps the end colors outside that
                // range. On a 200-pixel-high surface, for example, the canvas is white down to
                // y=60 and reaches light grey at y=200.
                using (var shader = SKShader.CreateLinearGradient(new SKPoint(0, 0),
                    new SKPoint(0, height),
                    new SKColor[] { new SKColor(255, 255, 255), new SKColor(242, 242, 242) },
                    new float[] { 0.30f, 1 },
                    SKShaderTileMode.Clamp))
                {
                    paint.Shader = shader;
                    canvas.DrawPaint(paint);
                }
            }

            // Each paint sets the Grid's own background from a resource. Because the canvas covers
            // the whole grid, this color shows through when ShowFocus fades the canvas to half
            // opacity.
            BackgroundColor = (Color)Application.Current.Resources["ColorLightGrey"];
        }

        private static void ImageChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var sender = bindable as CTASquare;
            var path = newValue?.ToString();

            // A null or empty path leaves the current image in place, so clearing ImageName does
            // not remove the icon.
            if (!string.IsNullOrEmpty(path))
            {
                var imageSource = ImageSource.FromFile(path);
                sender._image.Source = imageSource;
            }
        }

        private static void TextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var sender  = bindable as CTASquare;
            var text    = newValue?.ToString();

            if (!string.IsNullOrEmpty(text))
            {
                // The caption is shown in upper case; as with the image, a null or empty value
                // keeps the previous caption.
                sender._text.Text  = text.ToUpper();
            }
        }

        #region IGestureOverlayListener implementation

        public void OnTapEvent(GestureOverlayTapEvent e)
        {
            // With no Command bound, a tap does nothing here, and the dimmed background comes back
            // only when OnTouchRelease is called.
            if (Command != null)
            {
                HideFocus();
                Command.Execute(null);
            }
        }

        public void OnDoubleTapEvent(GestureOverlayTapEvent e)
        {
        }

        public void OnPanEvent(GestureOverlayPanEvent e)
        {
        }

        public void OnPinchEvent(GestureOverlayPinchEvent e)
        {
        }

        public void OnTouchDown(GestureOverlayTapEvent e)
        {
            ShowFocus();
        }

        private void ShowFocus()
        {
            // Both fades take 90 ms. Fading the canvas rather than the whole tile keeps the icon
            // and caption fully opaque while the tile is pressed.
            _canvas.FadeTo(opacity: 0.5, length: 90, easing: Easing.CubicIn);
        }

        public void OnTouchRelease()
        {
           HideFocus();
        }

        private void HideFocus()
        {
            _canvas.FadeTo(opacity: 1, length: 90, easing: Easing.CubicIn);
        }
        #endregion
    }
}
