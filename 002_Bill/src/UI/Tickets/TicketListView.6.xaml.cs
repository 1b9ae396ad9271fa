using System.Reactive.Linq;
using Bill.Models.Tickets;
using Xamarin.Forms;

namespace Bill.UI.Tickets
{
    public partial class TicketListView
    {
        /// <summary>
        /// Builds the row template for one invoice inside a receipt cell. Each row's BindingContext
        /// is a FactureSimple, so page-level and receipt-level values are reached through explicit
        /// binding sources instead.
        /// </summary>
        private DataTemplate CreateFactureTemplate(BindableObject ticketCell)
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    Margin = new Thickness(0),
                    VerticalOptions = LayoutOptions.Center
                };
                // Enabled state comes from the enclosing receipt cell's context, so every invoice
                // of a receipt is tappable only when that receipt has BillCopyAvailable set.
                grid.SetBinding(VisualElement.IsEnabledProperty,
                    new Binding("BindingContext.BillCopyAvailable", source: ticketCell));
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition());

                var tap = new TapGestureRecognizer();
                // Sourced from the page so all rows share the page view model's command. The
                // parameter binds to the row's own FactureSimple, identifying which invoice to
                // copy.
                tap.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.RequestBillCopyCommand", source: this));
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                grid.GestureRecognizers.Add(tap);

                var numberLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontSize = (double)FindStaticResource("FontSizeCaption")
                };
                numberLabel.SetBinding(Label.TextProperty,
                    new Binding(nameof(FactureSimple.BillNumber), stringFormat: "Facture N°{0}"));
                grid.Children.Add(numberLabel);

                var amountLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.End,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontSize = (double)FindStaticResource("FontSizeCaption")
                };
                // Amount goes in the star column, right-aligned, so amounts line up at the row's
                // end whatever the number's width.
                Grid.SetColumn(amountLabel, 1);
                amountLabel.SetBinding(Label.TextProperty, new Binding(nameof(FactureSimple.BillAmount)));
                grid.Children.Add(amountLabel);

                return grid;
            });
        }

        /// <summary>
        /// Looks in the page's own resources first, then falls back to the application dictionary.
        /// The fallback indexer throws if the key exists in neither.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }
            return Application.Current.Resources[key];
        }
    }
}
