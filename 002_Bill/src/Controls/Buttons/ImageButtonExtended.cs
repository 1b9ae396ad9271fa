/*
 * Extends the platform image button with three colour properties for highlight, normal and
 * disabled states, and sets transparent, zero-margin defaults in its constructor. Rendering code
 * outside this class would have to read these colours.
 */
using Xamarin.Forms;

namespace Bill.Controls.Buttons
{
    public class ImageButtonExtended : ImageButton
    {

        public static readonly BindableProperty ImageHightlightColorProperty =
            BindableProperty.Create(
                nameof(ImageButtonExtended),
                typeof(Color),
                typeof(ImageButtonExtended),
                Color.Transparent);

        /// <summary>
        /// Defaults to transparent at registration, but the constructor replaces it with the
        /// primary colour resource.
        /// </summary>
        public Color ImageHightlightColor
        {
            get { return (Color)GetValue(ImageHightlightColorProperty); }
            set { SetValue(ImageHightlightColorProperty, value); }
        }

        public static readonly BindableProperty ImageColorProperty =
            BindableProperty.Create(
                nameof(ImageButtonExtended),
                typeof(Color),
                typeof(ImageButtonExtended),
                Color.Transparent);

        /// <summary>
        /// Stays transparent unless a caller sets it; the constructor does not assign it.
        /// </summary>
        public Color ImageColor
        {
            get { return (Color)GetValue(ImageColorProperty); }
            set { SetValue(ImageColorProperty, value); }
        }

        public static readonly BindableProperty ImageColorDisableProperty =
            BindableProperty.Create(
                nameof(ImageButtonExtended),
                typeof(Color),
                typeof(ImageButtonExtended),
                Color.Transparent);

        public Color ImageColorDisable
        {
            get { return (Color)GetValue(ImageColorDisableProperty); }
            set { SetValue(ImageColorDisableProperty, value); }
        }

        public ImageButtonExtended()
        {
            // A transparent background leaves only the image visible. Both colour lookups require
            // Application.Current and its "TormeliaPrimaryColor" and "TormeliaDisabledColor"
            // entries to exist when the button is created.
            BackgroundColor = Color.Transparent;
            ImageHightlightColor = (Color)Application.Current.Resources["TormeliaPrimaryColor"];
            ImageColorDisable = (Color)Xamarin.Forms.Application.Current.Resources["TormeliaDisabledColor"];
            Margin = new Thickness(0, 0, 0, 0);      
        }
    }
}
