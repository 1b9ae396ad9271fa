/*
 * Renders Weko results as a three-column table: a header row with the number, winners and gains,
 * then one row per result with alternating background colours. Assigning Results rebuilds the
 * table. The constructor's call does nothing, because Results is still null at that point, and a
 * null or empty array leaves the current content as it is. Each rebuild clears the shared inner
 * grid and refills it with padded label cells, then wraps it in a rounded Frame.
 */
using Bill.Data;
using Bill.Models.Jeux;
using Xamarin.Forms;

namespace Bill.UI.Jeux.Weko.Parts
{
	public class WekoResultGrid : ContentView
	{
		const int _rowHeight = 45;

		public static readonly BindableProperty ResultsProperty = BindableProperty.Create(
			propertyName: nameof(Results),
			returnType: typeof(WekoHistoryDetailResult[]),
			declaringType: typeof(WekoResultGrid),
			defaultValue: null,
			propertyChanged: ResultChanged);

		/// <summary>
		/// Colours are read from the application and WekoStyles resources when the instance is
		/// created, so those keys and WekoStyles.Current must already be available.
		/// </summary>
		Color _headerBackgroundColor { get; set; } = (Color)Xamarin.Forms.Application.Current.Resources["TormeliaBackgroundColor"];
		Color _headerTextColor { get; set; } = (Color)Xamarin.Forms.Application.Current.Resources["TormeliaPrimaryColor"];
		Color _rowColor { get; set; } = Color.White;
		Color _rowAlternateColor { get; set; } = (Color)Styles.WekoStyles.Current["WekoColor"];

		private readonly Xamarin.Forms.Grid _grid = new Xamarin.Forms.Grid();

		public WekoHistoryDetailResult[] Results
		{
			get => (WekoHistoryDetailResult[])GetValue(ResultsProperty);
			set => SetValue(ResultsProperty, value);
		}

		public WekoResultGrid()
		{
			MakeGrid();
		}

		static void ResultChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var wekoResultGrid = (WekoResultGrid)bindable;
			wekoResultGrid.MakeGrid();
		}

		public void MakeGrid()
		{
			if (Results == null || Results.Length == 0)
			{
				return;
			}

			_grid.RowSpacing = 0;
			_grid.ColumnSpacing = 1;
			_grid.BackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources["TormeliaBackgroundColor"];

			// The children and column definitions are cleared so that a second set of Results
			// replaces the table and does not pile onto it.
			_grid.Children.Clear();
			_grid.ColumnDefinitions.Clear();

			_grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			_grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			_grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

			_grid.RowDefinitions.Clear();
			// One header row plus one row per result, so 3 results give 4 rows of 45 units each.
			_grid.RowDefinitions.Add(new RowDefinition { Height = _rowHeight });

			for (int rowIndex = 0; rowIndex < Results.Length; rowIndex++)
			{
				_grid.RowDefinitions.Add(new RowDefinition { Height = _rowHeight });
			}

			AddToGrid(TextResources.Jeux_GrilleResultatWeko_Numero, 0, 0, _headerBackgroundColor, _headerTextColor);
			AddToGrid(TextResources.Jeux_GrilleResultatWeko_Gagnants, 0, 1, _headerBackgroundColor, _headerTextColor);
			AddToGrid(TextResources.Jeux_GrilleResultatWeko_Gains, 0, 2, _headerBackgroundColor, _headerTextColor);

			var rowColor = _rowColor;


			for (int rowIndex = 0; rowIndex < Results.Length; rowIndex++)
			{
				// Rows are offset by 1 because row 0 holds the headers.
				AddToGrid(Results[rowIndex].NbNumber.ToString(), rowIndex + 1, 0, rowColor, Color.Black);
				string winnersCount = string.Format(TextResources.Jeux_GrilleResultatWeko_NombreGagnant, Results[rowIndex].WinnersCount);
				// Only counts above 1 get the plural "s", so 0 and 1 stay singular.
				if (Results[rowIndex].WinnersCount > 1)
				{
					winnersCount += "s";
				}
				AddToGrid(winnersCount, rowIndex + 1, 1, rowColor, Color.Black);

				AddToGrid(Results[rowIndex].Amount, rowIndex + 1, 2, rowColor, Color.Black);
				// Alternates the stripes: the first data row is white, the second uses WekoColor,
				// the third is white again.
				rowColor = ((rowColor == _rowColor) ? _rowAlternateColor : _rowColor);
			}

			Content = new Frame { Padding = 0, HasShadow = false, CornerRadius = 6, Content = _grid };
		}

		void AddToGrid(string textToDisplay, int rowNumber, int colNumber, Color backgroundColor, Color textColor)
		{
			var content = new Label
			{
				Text = textToDisplay,
				HorizontalOptions = LayoutOptions.Fill,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				VerticalOptions = LayoutOptions.Fill,
				TextColor = textColor,
				FontSize = (double)Application.Current.Resources["FontSizeCaption"]
			};

			// Each label sits inside its own padded Grid so the background colour fills the whole
			// cell. The 1-unit column spacing lets the outer grid's background show as column
			// separators.
			var cell = new Grid() { Padding = new Thickness(6), BackgroundColor = backgroundColor };
			cell.Children.Add(content);

			Grid.SetRow(cell, rowNumber);
			Grid.SetColumn(cell, colNumber);
			_grid.Children.Add(cell);
		}
	}
}
