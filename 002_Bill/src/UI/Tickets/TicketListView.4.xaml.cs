using Bill.Controls.Images;
using Bill.Models.Tickets;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace Bill.UI.Tickets
{
    public partial class TicketListView : Bill.Controls.Navigation.TabContentView
    {
        /// <summary>
        /// Builds the group header cell for one store: a 70-high cell holding a 60-high white band,
        /// so 10 units of the container's background show below the band.
        /// </summary>
        private object LoadGroupHeaderTemplate()
        {
            var viewCell = new ViewCell
            {
                Height = 70.0
            };

            var container = new Grid
            {
                BackgroundColor = (Color)GetStaticResource("TormeliaBackgroundColor")
            };

            var grid = new Grid
            {
                Padding = new Thickness(20.0, 0.0, 26.0, 0.0),
                HeightRequest = 60.0,
                ColumnSpacing = 0.0,
                BackgroundColor = Color.White
            };
            // Fixed 30-wide first column matches the 30x30 logo so every store name starts at the
            // same x.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition());

            var webImage = new WebImage
            {
                WidthRequest = 30.0,
                HeightRequest = 30.0,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            // Binding by path name: the cell's binding context must expose ConceptImageUrl and
            // StoreName.
            webImage.SetBinding(CachedImage.SourceProperty, nameof(GroupingTicketList.ConceptImageUrl));
            grid.Children.Add(webImage);

            var label = new Label
            {
                Margin = new Thickness(10.0, 0.0),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = (double)GetStaticResource("FontSizeBody1"),
                FontFamily = (string)GetStaticResource("SemiBoldFont"),
                TextColor = Color.Black,
                LineBreakMode = LineBreakMode.TailTruncation,
                MaxLines = 1
            };
            Grid.SetColumn(label, 1);
            label.SetBinding(Label.TextProperty, nameof(GroupingTicketList.StoreName));
            grid.Children.Add(label);

            // Negative margins equal the grid padding (20 left, 26 right), so the line runs the
            // full band width.
            var separator = new BoxView
            {
                Margin = new Thickness(-20.0, 0.0, -26.0, 0.0),
                HeightRequest = 1.0,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = (Color)GetStaticResource("TormeliaBackgroundColor")
            };
            // Spans all three columns; VerticalOptions End places it along the bottom edge of the
            // band.
            Grid.SetColumnSpan(separator, 3);
            grid.Children.Add(separator);

            container.Children.Add(grid);
            viewCell.View = container;
            return viewCell;
        }

        /// <summary>
        /// Page resources take precedence; otherwise the application dictionary is read, whose
        /// indexer throws if the key is absent.
        /// </summary>
        private object GetStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
            {
                return value;
            }
            return Application.Current.Resources[key];
        }
    }
}
