/*
 * Adds a bindable tint color to the Xamarin.Forms image, with its default taken from the
 * application's resources.
 */
using Xamarin.Forms;

namespace Bill.Controls.Images
{
    public class ImageExtended : Image
    {
        /// <summary>
        /// The default is read once, when the type first initializes, so that resource must already
        /// exist.
        /// </summary>
        public static readonly BindableProperty TintColorProperty = BindableProperty.Create(nameof(Bill.Controls.Buttons.ImageButtonExtended), typeof(Color), typeof(Bill.Controls.Buttons.ImageButtonExtended), Application.Current.Resources["TormeliaSecondaryColor"], BindingMode.OneWay);

        public Color TintColor
        {
            get => (Color)GetValue(TintColorProperty);
            set => SetValue(TintColorProperty, value);
        }
    }
}
