using Bill.AttachedProperties;
using Bill.Business.Resources;
using Bill.Controls.Containers;
using Bill.Controls.Navigation;
using Bill.ViewModels.Jeux.Grattage;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Grattage
{
    [XamlFilePath("Views/Jeux/Grattage/GrattageListPage.xaml")]
    public partial class GrattageListPage : ContentPageBase
    {
        /// <summary>
        /// Builds one card tile in code: shadowed artwork with a white-framed panel showing logo,
        /// caption, top prize and play prompt.
        /// </summary>
        private static View CreateScratchingCardItemView()
        {
            var background = new Image
            {
                WidthRequest = 135d,
                HeightRequest = 135d,
                Aspect = Aspect.Fill
            };
            // Binds to the item's view model, so the tile must get a ScratchingCardItemViewModel
            // as its BindingContext.
            background.SetBinding(Image.SourceProperty, nameof(ScratchingCardItemViewModel.BackgroundImage));

            var logo = new Image
            {
                Source = ImageSource.FromFile("grattez_gagnez")
            };
            logo.SetValue(AccessibilityProperty.VoiceOverProperty, "Carte non jouée");

            var upToLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 8d,
                Text = "jusqu'à"
            };

            var flagImage = new Image
            {
                HeightRequest = 49d,
                Source = ImageSource.FromFile("Grattage_Etiquette_DrapeauValeur")
            };

            var gainMaxLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 16d,
                TextColor = Color.White,
                TranslationY = -2d
            };
            gainMaxLabel.SetBinding(Label.TextProperty, nameof(ScratchingCardItemViewModel.GainMax));

            var flagGrid = new Grid
            {
                HeightRequest = 49d,
                VerticalOptions = LayoutOptions.Start
            };
            // Grid children stack in insertion order, so the label is added after the flag image
            // to draw on top of it.
            flagGrid.Children.Add(flagImage);
            flagGrid.Children.Add(gainMaxLabel);

            var playLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                FontSize = 14d,
                TextColor = (Color)Application.Current.Resources["TormeliaPrimaryColor"],
                Text = TextResources.Jeux_ListeGrattage_AJouer
            };

            var content = new StackLayout
            {
                Margin = new Thickness(5d),
                VerticalOptions = LayoutOptions.Center,
                Spacing = 0d
            };
            content.Children.Add(logo);
            content.Children.Add(upToLabel);
            content.Children.Add(flagGrid);
            content.Children.Add(playLabel);

            var border = new Border
            {
                Margin = new Thickness(5d),
                BackgroundColor = Color.Transparent
            };
            border.SetValue(Border.StrokeProperty, Color.White);
            border.SetValue(Border.StrokeThicknessProperty, new Thickness(2d));
            border.Content = content;

            // InputTransparent lets taps pass through the tile to the list item that hosts it.
            var grid = new Grid
            {
                Margin = new Thickness(5d),
                InputTransparent = true
            };
            // The artwork goes in first so the framed panel draws over it; both fill the same
            // cell.
            grid.Children.Add(background);
            grid.Children.Add(border);

            // The 150 square holds the 135 artwork plus the grid's 5 margin on each side, 135 + 2
            // × 5 = 145, leaving room for the shadow.
            var shadow = new ShadowContainer
            {
                WidthRequest = 150d,
                HeightRequest = 150d,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            shadow.Content = grid;

            return shadow;
        }
    }
}
