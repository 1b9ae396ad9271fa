using System.Linq;
using Bill.Controls.Navigation;
using Bill.Data;
using Xamarin.Forms;

namespace Bill.UI.Compte
{
    public partial class MonCompteView : TabContentView
    {
        private sealed partial class rd
        {
            /// <summary>
            /// Builds the voucher tile: brand-coloured card, icon in an auto-height row, caption
            /// below. Tapping anywhere in the grid runs the page's command for the full voucher
            /// list.
            /// </summary>
            internal object LoadDataTemplate()
            {
                string compte_BonAchat_VoirPlus = TextResources.Compte_BonAchat_VoirPlus;

                Frame frame = new Frame();
                frame.Margin = new Thickness(10.0, 20.0);
                frame.Padding = new Thickness(0.0);
                frame.BackgroundColor = (Color)FindResource("TormeliaPrimaryColor");
                frame.CornerRadius = 4f;
                frame.HasShadow = false;

                Grid grid = new Grid();
                grid.WidthRequest = 120.0;
                grid.HeightRequest = 120.0;
                grid.VerticalOptions = LayoutOptions.Start;
                grid.RowSpacing = 6.0;
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition());

                TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
                // The binding path goes through the page's BindingContext because the tile's own
                // context is the template item, not the view model.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.GoToAllCouponsVoucherCommand", source: FindReference("MonCompteViewInstance")));
                grid.GestureRecognizers.Add(tapGestureRecognizer);

                Image image = new Image();
                // Fixed 120×120 grid with the top margin keeps the 45-pixel icon centred near the
                // top and the caption in row 1.
                image.Margin = new Thickness(0.0, 20.0, 0.0, 0.0);
                image.WidthRequest = 45.0;
                image.HeightRequest = 45.0;
                image.HorizontalOptions = LayoutOptions.Center;
                image.VerticalOptions = LayoutOptions.Start;
                image.Source = "compte_monCompte_mesBons";
                grid.Children.Add(image);

                Label label = new Label();
                label.SetValue(Grid.RowProperty, 1);
                label.HorizontalOptions = LayoutOptions.Center;
                label.VerticalOptions = LayoutOptions.Start;
                label.HorizontalTextAlignment = TextAlignment.Center;
                label.FontAttributes = FontAttributes.Bold;
                label.FontSize = (double)FindResource("FontSizeBody2");
                label.TextColor = Color.White;
                label.Text = compte_BonAchat_VoirPlus;
                grid.Children.Add(label);

                frame.Content = grid;
                return frame;
            }

            private object FindResource(string key)
            {
                // Searches the parent chain in parentValues order, so the first element holding
                // the key wins over later parents and the application dictionary.
                foreach (VisualElement parent in parentValues.OfType<VisualElement>())
                {
                    if (parent.Resources != null && parent.Resources.TryGetValue(key, out object value))
                    {
                        return value;
                    }
                }

                object appValue = null;
                // A missing key ends up as null here, so the (Color) cast in the background line
                // throws and the (double) cast in the font size line throws for a missing key.
                Application.Current?.Resources?.TryGetValue(key, out appValue);
                return appValue;
            }

            private object FindReference(string name)
            {
                foreach (BindableObject parent in parentValues.OfType<BindableObject>())
                {
                    // The tap binding resolves only if some parent's name scope holds
                    // "MonCompteViewInstance"; otherwise the source is null.
                    object value = Xamarin.Forms.Internals.NameScope.GetNameScope(parent)?.FindByName(name);
                    if (value != null)
                    {
                        return value;
                    }
                }

                return null;
            }
        }
    }
}
