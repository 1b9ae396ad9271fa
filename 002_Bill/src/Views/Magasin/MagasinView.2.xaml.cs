using Bill.Controls.Images;
using Bill.Controls.Navigation;
using Bill.ViewModels.Magasin;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace Bill.Views.Magasin
{
    public partial class MagasinView : ContentPageBase
    {
        private DataTemplate CreateConceptItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var container = new Grid
                {
                    HeightRequest = 60
                };

                var button = new Button
                {
                    CornerRadius = 0,
                    BackgroundColor = Color.White,
                    BorderWidth = 0
                };
                // The binding source is the page, so the command comes from the page's view model
                // instead of the row's item, whose BindingContext is the concept.
                button.SetBinding(Button.CommandProperty, new Binding("BindingContext.GoToConceptCommand", source: this));
                // "." passes the row's own item as the command parameter.
                button.SetBinding(Button.CommandParameterProperty, new Binding("."));
                container.Children.Add(button);

                // InputTransparent lets taps on the logo, name and chevron fall through to the
                // button beneath, so the whole row stays tappable.
                var content = new Grid
                {
                    Padding = new Thickness(24, 0, 24, 0),
                    ColumnSpacing = 14,
                    InputTransparent = true,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = GridLength.Auto }
                    }
                };

                var logo = new WebImage
                {
                    WidthRequest = 30,
                    HeightRequest = 30,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                logo.SetBinding(CachedImage.SourceProperty, nameof(ConceptItemViewModel.UrlLogo));
                content.Children.Add(logo);

                var name = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontSize = (double)FindResource("FontSizeSubtitle1"),
                    FontFamily = (string)FindResource("SemiBoldFont")
                };
                Grid.SetColumn(name, 1);
                name.SetBinding(Label.TextProperty, nameof(ConceptItemViewModel.DisplayedName));
                content.Children.Add(name);

                var chevron = new Image
                {
                    WidthRequest = 8,
                    HeightRequest = 14,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center,
                    Source = "chevron_cta"
                };
                Grid.SetColumn(chevron, 2);
                content.Children.Add(chevron);

                // Added after the button so it draws on top; the button stays the hit target only
                // because this grid is input transparent.
                container.Children.Add(content);
                return container;
            });
        }

        /// <summary>
        /// Looks in the page's resources first, then the application's. The application indexer
        /// throws if the key is in neither.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
