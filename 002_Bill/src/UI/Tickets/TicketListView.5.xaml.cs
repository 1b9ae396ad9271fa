namespace Bill.UI.Tickets
{
    using Bill.Messages;
    using Bill.Models.Tickets;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TicketListView : Bill.Controls.Navigation.TabContentView
    {
        public TicketListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds a receipt row in code: date, amount and chevron on the first line, with invoices
        /// and the separator on the second.
        /// </summary>
        private ViewCell CreateTicketOfGroupedCell()
        {
            var grid = new Grid
            {
                StyleId = "TicketOfGroupedCell",
                Padding = new Thickness(20),
                RowSpacing = 0,
                ColumnSpacing = 0,
                BackgroundColor = Color.White,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(150) },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };

            var dateLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                FontSize = (double)FindStaticResource("FontSizeBody2"),
                TextColor = Color.Black,
                LineBreakMode = LineBreakMode.WordWrap
            };
            Grid.SetColumn(dateLabel, 0);
            dateLabel.SetBinding(Label.TextProperty, nameof(Ticket.TicketDateDisplay));
            grid.Children.Add(dateLabel);

            var amountLabel = new Label
            {
                Margin = new Thickness(0, 0, 20, 0),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                FontSize = (double)FindStaticResource("FontSizeBody1"),
                FontFamily = (string)FindStaticResource("SemiBoldFont"),
                TextColor = (Color)FindStaticResource("TormeliaPrimaryColor"),
                LineBreakMode = LineBreakMode.WordWrap
            };
            Grid.SetColumn(amountLabel, 1);
            amountLabel.SetBinding(Label.TextProperty, nameof(Ticket.TicketAmount));
            grid.Children.Add(amountLabel);

            var chevron = new Image
            {
                Margin = new Thickness(0, 0, 6, 0),
                WidthRequest = 7,
                HeightRequest = 13,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Source = ImageSource.FromFile("chevron_cta")
            };
            Grid.SetColumn(chevron, 2);
            grid.Children.Add(chevron);

            var facturesLayout = new StackLayout
            {
                Margin = new Thickness(0, 10, 20, 0),
                Spacing = 10,
                Orientation = StackOrientation.Vertical
            };
            Grid.SetRow(facturesLayout, 1);
            // Spanning two columns leaves the chevron column free, so invoices line up under the
            // date and amount.
            Grid.SetColumnSpan(facturesLayout, 2);
            facturesLayout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(Ticket.Factures));
            // The invoice block stays hidden unless the count converter reports items, which keeps
            // an empty stack from adding its 10-unit top margin to rows without invoices.
            facturesLayout.SetBinding(VisualElement.IsVisibleProperty,
                new Binding(nameof(Ticket.Factures), converter: (IValueConverter)FindStaticResource("ListCountToBoolConverter")));
            BindableLayout.SetItemTemplate(facturesLayout, new DataTemplate(CreateFactureItemView));
            grid.Children.Add(facturesLayout);

            // The negative margins cancel the grid's 20-unit padding on left, right and bottom, so
            // the line reaches both cell edges and sits on the bottom edge of the row.
            var separator = new BoxView
            {
                Margin = new Thickness(-20, 0, -20, -20),
                HeightRequest = 1,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = (Color)FindStaticResource("TormeliaBackgroundColor")
            };
            Grid.SetRow(separator, 1);
            Grid.SetColumnSpan(separator, 3);
            // The separator shows on every row except the one whose IsLast is true, so the list
            // does not end with a line.
            separator.SetBinding(VisualElement.IsVisibleProperty,
                new Binding(nameof(Ticket.IsLast), converter: (IValueConverter)FindStaticResource("BoolToReversedBoolConverter")));
            grid.Children.Add(separator);

            return new ViewCell { View = grid };
        }

        /// <summary>
        /// Looks up the key in this view's resources first, then in the application's resources.
        /// The casts at each call site throw if the key is missing or holds a different type.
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
