using Bill.Models.Magasin;
using Bill.Models.Partenaire;
using Xamarin.Forms;

namespace Bill.UI.Magasin
{
    public partial class MagasinView : Controls.Navigation.TabContentView
    {
        private DataTemplate HoraireExceptionnelTemplate => new DataTemplate(() =>
        {
            var label = new Label { VerticalOptions = LayoutOptions.Start };

            object secondaryColor;
            // View resources win over application ones; without either, the label keeps its
            // default text color.
            if (Resources.TryGetValue("TormeliaSecondaryColor", out secondaryColor)
                || Application.Current.Resources.TryGetValue("TormeliaSecondaryColor", out secondaryColor))
            {
                // Cast throws if the resource is not a Color.
                label.TextColor = (Color)secondaryColor;
            }

            label.SetBinding(Label.TextProperty, nameof(Horaire.HoraireExceptionelDisplay));
            return label;
        });
    }
}
