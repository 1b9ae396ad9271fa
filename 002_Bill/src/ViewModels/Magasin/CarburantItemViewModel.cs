/*
 * Holds the text and color of one carburant row. It is built either from a CarburantResponse,
 * whose ColorStr is parsed as hex, or from a bare title drawn in the app's disabled color.
 */
using Bill.Business.Models.Referentials;
using Xamarin.Forms;

namespace Bill.ViewModels.Magasin
{
    public class CarburantItemViewModel
    {
        public string Title { get; }
        public string Prix { get; }
        public Color Color { get; }

        public CarburantItemViewModel(CarburantResponse carburantResponse)
        {
            Title = carburantResponse.Title;
            Prix = carburantResponse.Prix;
            Color = Color.FromHex(carburantResponse.ColorStr);
        }

        /// <summary>
        /// Prix stays null for rows built this way.
        /// </summary>
        public CarburantItemViewModel(string title)
        {
            Title = title;
            Color = (Color)Application.Current.Resources["TormeliaDisabledColor"];
        }
    }
}
