/*
 * Renders a three-column results table, a header row plus one row per result, showing number
 * count, winner count and amount. The table is built in code inside a rounded frame and rebuilt
 * whenever Results changes; a null or empty array leaves the current content untouched.
 */
using Bill.Business.Models.Jeux;
using Bill.Business.Resources;
using Xamarin.Forms;

namespace Bill.Views.Jeux.Weko.Parts
{
    public class WekoResultGrid : ContentView
    {
        /// <summary>
        /// Setting a new array rebuilds the table through ResultChanged.
        /// </summary>
        public static readonly BindableProperty ResultsProperty 
            = BindableProperty.Create(propertyName: nameof(Results),
                                      returnType: typeof(WekoHistoryDetailResult[]),
                                      declaringType: typeof(WekoResultGrid),
                                      defaultValue: null,
                                      propertyChanged: ResultChanged);

        public WekoHistoryDetailResult[] Results
        {
            get => (WekoHistoryDetailResult[])GetValue(ResultsProperty);
            set => SetValue(ResultsProperty, value);
        }

        private const int _rowHeight = 45;
        /// <summary>
        /// Read from application resources when the view is constructed, so these keys must exist
        /// by then.
        /// </summary>
        private readonly Color _headerBackgroundColor = (Color)Application.Current.Resources["TormeliaBackgroundColor"];
        private readonly Color _headerTextColor = (Color)Application.Current.Resources["TormeliaPrimaryColor"];
        private readonly Color _rowColor = Color.White;
        /// <summary>
        /// Reused across rebuilds; its children and definitions are cleared each time.
        /// </summary>
        private readonly Grid _grid = new Grid();

        public WekoResultGrid()
        {
            // Results is still null here, so this returns early; the table appears once Results is
            // set.
            MakeGrid();
        }

        private static void ResultChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((WekoResultGrid)bindable).MakeGrid();
        }

        public void MakeGrid()
        {
            if (Results == null || Results.Length < 1)
                return;

            _grid.RowSpacing = 0;
            // The one-unit column gaps let the grid background show between cells as dividers,
            // since every cell paints its own background.
            _grid.ColumnSpacing = 1;
            _grid.BackgroundColor = (Color)Application.Current.Resources["TormeliaBackgroundColor"];

            _grid.Children.Clear();
            _grid.ColumnDefinitions.Clear();

            _grid.ColumnDefinitions.Add(new ColumnDefinition
            {
                Width = new GridLength(1, GridUnitType.Star)
            });

            _grid.ColumnDefinitions.Add(new ColumnDefinition
            {
                Width = new GridLength(1, GridUnitType.Star)
            });

            _grid.ColumnDefinitions.Add(new ColumnDefinition
            {
                Width = new GridLength(1, GridUnitType.Star)
            });

            // Row 0 is the header and result i goes in row i + 1, so three results give four
            // 45-unit rows.
            _grid.RowDefinitions.Clear();
            _grid.RowDefinitions.Add(new RowDefinition
            {
                Height = _rowHeight
            });

            for (var i = 0; i < Results.Length; i++)
            {
                _grid.RowDefinitions.Add(new RowDefinition
                {
                    Height = _rowHeight
                });
            }

            AddToGrid(textToDisplay: TextResources.Jeux_GrilleResultatWeko_Numero,
                rowNumber: 0,
                colNumber: 0,
                backgroundColor: _headerBackgroundColor,
                textColor: _headerTextColor);
            AddToGrid(textToDisplay: TextResources.Jeux_GrilleResultatWeko_Gagnants,
                rowNumber: 0,
                colNumber: 1,
                backgroundColor: _headerBackgroundColor,
                textColor: _headerTextColor);
            AddToGrid(textToDisplay: TextResources.Jeux_GrilleResultatWeko_Gains,
                rowNumber: 0,
                colNumber: 2,
                backgroundColor: _headerBackgroundColor,
                textColor: _headerTextColor);

            for (var i = 0; i < Results.Length; i++)
            {
                AddToGrid(textToDisplay: Results[i].NbNumber.ToString(),
                    rowNumber: i + 1,
                    colNumber: 0,
                    backgroundColor: _rowColor,
                    textColor: Color.Black);

                var label = string.Format(TextResources.Jeux_GrilleResultatWeko_NombreGagnant,
                    Results[i].WinnersCount);
                // Adds a plural ending only above one winner: counts 0 and 1 keep the formatted
                // text, 2 or more get a trailing s.
                if (Results[i].WinnersCount > 1)
                {
                    label += "s";
                }

                AddToGrid(textToDisplay: label,
                    rowNumber: i + 1,
                    colNumber: 1,
                    backgroundColor: _rowColor,
                    textColor: Color.Black);

                AddToGrid(textToDisplay: Results[i].Amount,
                    rowNumber: i + 1,
                    colNumber: 2,
                    backgroundColor: _rowColor,
                    textColor: Color.Black);
            }

            // Wraps the table with 6-unit rounded corners and no padding; each rebuild assigns a
            // new frame to Content.
            var border = new Frame
            {
                Padding = 0,
                HasShadow = false,
                CornerRadius = 6,
                Content = _grid
            };

            Content = border;
        }

        /// <summary>
        /// Places one cell: the label sits in a padded inner Grid so the background fills the whole
        /// cell while text keeps 6 units of margin, and row and column are set before the cell
        /// joins _grid.
        /// </summary>
        private void AddToGrid(string textToDisplay, int rowNumber, int colNumber, Color backgroundColor, Color textColor)
        {
            var label = new Label
            {
                Text = textToDisplay,
                HorizontalOptions = LayoutOptions.Fill,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Fill,
                TextColor = textColor,
                FontSize = (double)Application.Current.Resources["FontSizeCaption"]
            };

            var box = new Grid
            {
                Padding = new Thickness(6),
                BackgroundColor = backgroundColor
            };
            box.Children.Add(label);
            Grid.SetRow(box, rowNumber);
            Grid.SetColumn(box, colNumber);

            _grid.Children.Add(box);
        }
    }
}
