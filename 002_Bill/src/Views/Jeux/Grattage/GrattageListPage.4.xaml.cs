using Bill.AttachedProperties;
using Bill.Business.Resources;
using Bill.Controls.Containers;
using Bill.Controls.Navigation;
using Bill.ViewModels.Jeux.Grattage;
using Xamarin.Forms;

namespace Bill.Views.Jeux.Grattage
{
    public partial class GrattageListPage : ContentPageBase
    {
        /// <summary>
        /// Builds a played, winning tile. Bindings resolve against a ScratchingCardItemViewModel,
        /// so both tile builders depend on its property names.
        /// </summary>
        private View LoadWinningCardTemplate()
        {
            var background = new Image
            {
                WidthRequest = 135d,
                HeightRequest = 135d,
                Aspect = Aspect.Fill
            };
            background.SetBinding(Image.SourceProperty, nameof(ScratchingCardItemViewModel.BackgroundImageAlreadyPlayed));

            var badge = new Image
            {
                Source = ImageSource.FromFile("gagne"),
                TranslationY = 1d
            };

            var gainLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                FontSize = (double)FindStaticResource("FontSizeH5"),
                FontFamily = (string)FindStaticResource("PriceBoldFont"),
                TextColor = (Color)FindStaticResource("TormeliaGrattageColor")
            };
            gainLabel.SetBinding(Label.TextProperty, nameof(ScratchingCardItemViewModel.Gain));

            var captionLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 8d,
                Text = TextResources.Jeux_ListeGrattage_Gagnant
            };

            var content = new StackLayout
            {
                Margin = new Thickness(2d),
                VerticalOptions = LayoutOptions.Center,
                Spacing = 4d
            };
            content.Children.Add(badge);
            content.Children.Add(gainLabel);
            content.Children.Add(captionLabel);

            var border = new Border
            {
                Margin = new Thickness(5d),
                BackgroundColor = Color.Transparent
            };
            border.SetValue(Border.StrokeProperty, Color.White);
            // Stroke thickness is a Thickness here, not a double. A 2 on every side matches the
            // white frame on the lost tile.
            border.SetValue(Border.StrokeThicknessProperty, new Thickness(2d));
            border.Content = content;

            // The grid stacks the background and the border in the same cell, so the border and
            // its text sit over the picture. They are drawn in the order they are added.
            var grid = new Grid { Margin = new Thickness(5d) };
            grid.SetValue(AccessibilityProperty.VoiceOverProperty, "Carte gagnante");
            grid.Children.Add(background);
            grid.Children.Add(border);

            // The 150 size leaves room for the 135 picture plus the grid's 5 margin on each side
            // (135 + 2 × 5 = 145), with the rest left for the shadow.
            return new ShadowContainer
            {
                WidthRequest = 150d,
                HeightRequest = 150d,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Content = grid
            };
        }

        /// <summary>
        /// Builds the losing tile with the same frame as the winning one, but with only the "lost"
        /// badge inside the border.
        /// </summary>
        private View LoadLostCardTemplate()
        {
            var background = new Image
            {
                WidthRequest = 135d,
                HeightRequest = 135d,
                Aspect = Aspect.Fill
            };
            background.SetBinding(Image.SourceProperty, nameof(ScratchingCardItemViewModel.BackgroundImageAlreadyPlayed));

            var badge = new Image
            {
                VerticalOptions = LayoutOptions.Center,
                Source = ImageSource.FromFile("perdu")
            };

            var border = new Border
            {
                Margin = new Thickness(5d),
                BackgroundColor = Color.Transparent
            };
            border.SetValue(Border.StrokeProperty, Color.White);
            border.SetValue(Border.StrokeThicknessProperty, new Thickness(2d));
            border.Content = badge;

            var grid = new Grid { Margin = new Thickness(5d) };
            grid.SetValue(AccessibilityProperty.VoiceOverProperty, "Carte perdue");
            grid.Children.Add(background);
            grid.Children.Add(border);

            return new ShadowContainer
            {
                WidthRequest = 150d,
                HeightRequest = 150d,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Content = grid
            };
        }

        private object FindStaticResource(string key)
        {
            // Looks in the page's own dictionary first, so a key defined on the page overrides the
            // application-wide one. If neither has the key, the indexer on
            // Application.Current.Resources throws, which makes a misspelled key fail when the
            // tile is built.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
