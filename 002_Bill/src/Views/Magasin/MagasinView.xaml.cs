/*
 * Builds in code the row template for a list of concept items, and looks up the styling resources
 * it needs. Each row puts a borderless, full-size button under an input-transparent grid that
 * shows a logo, a name and a chevron, so a tap anywhere on the row reaches the button. The
 * button's command comes from the page's own binding context, and the row item is passed as its
 * parameter. Resource lookups try the page's dictionary first and then the application's.
 */
using Bill.ApplicationLinks;
using Bill.Business.Models.Magasin;
using Bill.Business.Services.Searches;
using Bill.Business.Services.User;
using Bill.Business.Services.Vehicle;
using Bill.Business.Services.Vehicle.ProfilVehiculeStepByStep;
using Bill.Controls.Buttons;
using Bill.Controls.Containers;
using Bill.Controls.Images;
using Bill.Controls.Navigation;
using Bill.Resources.Images;
using Bill.Tracking;
using Bill.ViewModels.BaseClasses;
using Bill.ViewModels.LeTour;
using Bill.ViewModels.Magasin;
using Bill.ViewModels.Menu;
using Bill.Views.Vehicle;
using FFImageLoading.Forms;
using ViewModelBase = Bill.ViewModels.Base.ViewModelBase;

using Xamarin.Essentials ;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ApplicationItem = Bill.Business.Models.Applications.ApplicationItem;
using Brush = Xamarin.Forms.Brush;
using BrushTransformType = Bill.Controls.ColorExtracter.BrushTransformType;
using CategorieItem = Bill.Business.Models.Magasin.CategorieItem;
using GradientExtensions = Bill.Controls.ColorExtracter.GradientExtensions;
using LinkItemViewModel = Bill.ViewModels.Magasin.LinkItemViewModel;

namespace Bill.Views.Magasin
{
    [XamlFilePath("Views/Magasin/MagasinView.xaml")]
    public partial class MagasinView : ContentPageBase
    {
        private DataTemplate CreateConceptItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var conceptButton = new Button
                {
                    CornerRadius = 0,
                    BackgroundColor = Color.White,
                    BorderWidth = 0d
                };
                // Bound with the page as source because each row's binding context is its item, so
                // the command has to be read from the page's view model instead.
                conceptButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.GoToConceptCommand", source: this));
                // "." passes the whole row item as the command parameter.
                conceptButton.SetBinding(Button.CommandParameterProperty, new Binding("."));

                var logoImage = new WebImage
                {
                    WidthRequest = 30d,
                    HeightRequest = 30d,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                logoImage.SetBinding(CachedImage.SourceProperty, new Binding(nameof(ConceptItemViewModel.UrlLogo)));

                // The looked-up resources are cast directly, so a missing key or a value of
                // another type throws when a row is built.
                var nameLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontSize = (double)FindStaticResource("FontSizeSubtitle1"),
                    FontFamily = (string)FindStaticResource("SemiBoldFont")
                };
                Grid.SetColumn(nameLabel, 1);
                nameLabel.SetBinding(Label.TextProperty, new Binding(nameof(ConceptItemViewModel.DisplayedName), BindingMode.OneWay));

                var chevronImage = new Image
                {
                    WidthRequest = 8d,
                    HeightRequest = 14d,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center,
                    Source = "chevron_cta"
                };
                Grid.SetColumn(chevronImage, 2);

                // The -14 horizontal margin cancels contentGrid's 14 padding on each side, so the
                // line runs the full row width along the bottom edge, across all three columns.
                var separator = new BoxView
                {
                    Margin = new Thickness(-14d, 0d),
                    HeightRequest = 1d,
                    VerticalOptions = LayoutOptions.End,
                    BackgroundColor = (Color)FindStaticResource("TormeliaBackgroundColor")
                };
                Grid.SetColumnSpan(separator, 3);

                // InputTransparent lets taps fall through to the button underneath; without it,
                // the label and images would swallow touches on most of the row. The columns size
                // as logo (Auto), name (Star, takes the remaining width) and chevron (Auto).
                var contentGrid = new Grid
                {
                    Padding = new Thickness(14d, 0d),
                    ColumnSpacing = 14d,
                    InputTransparent = true,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = GridLength.Auto }
                    }
                };
                contentGrid.Children.Add(logoImage);
                contentGrid.Children.Add(nameLabel);
                contentGrid.Children.Add(chevronImage);
                contentGrid.Children.Add(separator);

                // Both children share the single cell. The button is added first, so it is drawn
                // beneath the content.
                var rootGrid = new Grid
                {
                    HeightRequest = 60d
                };
                rootGrid.Children.Add(conceptButton);
                rootGrid.Children.Add(contentGrid);

                return rootGrid;
            });
        }

        private object FindStaticResource(string key)
        {
            // The page's own dictionary wins when it defines the key.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            // The application indexer throws if the key is absent from there too.
            return Application.Current.Resources[key];
        }
    }
}
