using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Reactive.Linq;

namespace Bill.Views.Magasin
{
    public partial class MagasinPage : Controls.Navigation.ContentPageBase
    {
        private View LoadSocialNetworkTemplate()
        {
            var grid2 = new Grid
            {
                HeightRequest = 60
            };
            {
                var button = new Button
                {
                    CornerRadius = 0,
                    BackgroundColor = Color.White,
                    BorderWidth = 0,
                };
                // Each row's BindingContext is its network item, so the command is looked up
                // through the element named MagasinViewInstance, whose BindingContext holds
                // ReseauxSocialCommand.
                button.SetBinding(Button.CommandProperty, new Binding("BindingContext.ReseauxSocialCommand", source: this.FindByName<Element>("MagasinViewInstance")));
                // "." passes the row's whole network item to the command.
                button.SetBinding(Button.CommandParameterProperty, new Binding("."));
                grid2.Children.Add(button);
            }
            {
                // InputTransparent lets taps on the icon and text reach the button added earlier
                // underneath, so the whole row is tappable.
                var grid3 = new Grid
                {
                    Padding = new Thickness(14, 0),
                    ColumnSpacing = 14,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength (30, GridUnitType.Absolute) },
                        new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) },
                    },
                    InputTransparent = true,
                };
                {
                    var image = new Image()
                    {
                        WidthRequest = 26,
                        HeightRequest = 26,
                        VerticalOptions = LayoutOptions.Center
                    };
                    image.SetBinding(Image.SourceProperty, new Binding("Image"));
                    grid3.Children.Add(image, 0, 0);
                }
                {
                    // These resource lookups and casts throw if a key is missing or has another
                    // type.
                    var label = new Label()
                    {
                        VerticalOptions = LayoutOptions.Center,
                        FontFamily = (string)Application.Current.Resources["SemiBoldFont"],
                        FontSize = (double)Application.Current.Resources["FontSizeSubtitle1"],
                        TextColor = (Color)Application.Current.Resources["TormeliaPrimaryColor"],
                    };
                    Grid.SetColumn(label, 1);
                    label.SetBinding(Label.TextProperty, new Binding("Description"));
                    grid3.Children.Add(label);
                }
                {
                    // The -20 margin is wider than the 14 padding, so the separator reaches past
                    // the padded content to the row edges.
                    var boxView = new BoxView()
                    {
                        Margin = new Thickness(-20, 0),
                        Style = (Style)Application.Current.Resources["HorizontalBoxViewSeparatorStyle"],
                        VerticalOptions = LayoutOptions.End
                    };
                    // Spanning both columns keeps the separator under the icon as well as the
                    // text.
                    Grid.SetColumnSpan(boxView, 2);
                    grid3.Children.Add(boxView);
                }
                grid2.Children.Add(grid3);
            }
            return grid2;
        }
    }
}
