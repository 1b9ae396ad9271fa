namespace Bill.UI.Tickets {
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	
	
	[global::Xamarin.Forms.Xaml.XamlFilePathAttribute(@"UI/Tickets/TicketListView.xaml")]
	public partial class TicketListView : global::Bill.Controls.Navigation.TabContentView {

		/// <summary>
		/// Builds one receipt row as a four-column grid: image of 30, expanding label, auto amount,
		/// auto chevron, over four auto-height rows.
		/// </summary>
		private object CreateTicketCell() {
			var cell = new ViewCell();

			var grid = new Grid {
				StyleId = "TicketCell",
				Padding = new Thickness(20d),
				RowSpacing = 0d,
				ColumnSpacing = 0d,
				BackgroundColor = Color.White
			};
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30d) });
			grid.ColumnDefinitions.Add(new ColumnDefinition());
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

			var storeImage = new global::Bill.Controls.Images.WebImage {
				WidthRequest = 30d,
				HeightRequest = 30d
			};
			// CachedImage's source property is bound, so WebImage takes the store picture URL
			// through it.
			storeImage.SetBinding(global::FFImageLoading.Forms.CachedImage.SourceProperty, new Binding("TicketUrlConcept"));
			grid.Children.Add(storeImage);

			var conceptLabel = new Label {
				Margin = new Thickness(10d, 0d),
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.Center,
				FontSize = (double)FindResource("FontSizeBody2"),
				TextColor = Color.Black,
				LineBreakMode = LineBreakMode.TailTruncation,
				MaxLines = 1
			};
			Grid.SetColumn(conceptLabel, 1);
			conceptLabel.SetBinding(Label.TextProperty, new Binding("TicketConceptDisplay"));
			grid.Children.Add(conceptLabel);

			var amountLabel = new Label {
				Margin = new Thickness(0d, 0d, 20d, 0d),
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.Center,
				FontSize = (double)FindResource("FontSizeBody1"),
				FontFamily = (string)FindResource("SemiBoldFont"),
				TextColor = (Color)FindResource("TormeliaPrimaryColor"),
				LineBreakMode = LineBreakMode.WordWrap
			};
			Grid.SetColumn(amountLabel, 2);
			amountLabel.SetBinding(Label.TextProperty, new Binding("TicketAmount"));
			grid.Children.Add(amountLabel);

			var chevron = new Image {
				Margin = new Thickness(0d, 0d, 6d, 0d),
				WidthRequest = 7d,
				HeightRequest = 13d,
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.Center,
				Source = ImageSource.FromFile("chevron_cta")
			};
			Grid.SetColumn(chevron, 3);
			grid.Children.Add(chevron);

			var dateLabel = new Label {
				FontSize = (double)FindResource("FontSizeBody2"),
				TextColor = Color.Black,
				LineBreakMode = LineBreakMode.WordWrap
			};
			Grid.SetRow(dateLabel, 1);
			// Spans the image and label columns, so the date starts under the image and stops
			// short of the amount column.
			Grid.SetColumnSpan(dateLabel, 2);
			dateLabel.SetBinding(Label.TextProperty, new Binding("TicketDateDisplay"));
			grid.Children.Add(dateLabel);

			var facturesLayout = new StackLayout {
				Margin = new Thickness(0d, 10d, 20d, 0d),
				Spacing = 10d,
				Orientation = StackOrientation.Vertical
			};
			Grid.SetRow(facturesLayout, 2);
			// Spans three columns, leaving the chevron column out, with 20 right margin.
			Grid.SetColumnSpan(facturesLayout, 3);
			facturesLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Factures"));
			// The invoice stack is hidden when the Factures list converts to false, so a row
			// without invoices keeps no empty space or top margin.
			facturesLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("Factures", converter: (IValueConverter)FindResource("ListCountToBoolConverter")));
			// Each invoice item is built by CreateFactureCell.
			BindableLayout.SetItemTemplate(facturesLayout, new DataTemplate(CreateFactureCell));
			grid.Children.Add(facturesLayout);

			var separator = new BoxView {
				Margin = new Thickness(-20d, 0d, -20d, -20d),
				HeightRequest = 1d,
				VerticalOptions = LayoutOptions.End,
				BackgroundColor = (Color)FindResource("TormeliaBackgroundColor")
			};
			Grid.SetRow(separator, 3);
			Grid.SetColumnSpan(separator, 3);
			// The divider is shown only when IsLast is false, so the last row has no line under
			// it; its negative margins cancel the grid's 20 padding so it spans the full cell
			// width and sits on the bottom edge.
			separator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsLast", converter: (IValueConverter)FindResource("BoolToReversedBoolConverter")));
			grid.Children.Add(separator);

			cell.View = grid;
			return cell;
		}

		/// <summary>
		/// Walks up from this view through its parents and returns the first VisualElement resource
		/// with the key, falling back to the application resources; the application indexer throws
		/// if the key is missing there too.
		/// </summary>
		private object FindResource(string key) {
			for (Element element = this; element != null; element = element.Parent) {
				if (element is VisualElement visual && visual.Resources.TryGetValue(key, out object value)) {
					return value;
				}
			}
			return Application.Current.Resources[key];
		}
	}
}
