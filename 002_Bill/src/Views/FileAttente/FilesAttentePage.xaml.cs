/*
 * Builds the queue page entirely in code: a pull-to-refresh RefreshView wraps a ScrollView whose
 * six-row Grid stacks three header-plus-list sections (tickets, waiting lines, other departments)
 * and a busy indicator spanning every row. Each list is a BindableLayout fed by a view-model
 * collection, and each section's visibility follows a boolean property of the page's
 * BindingContext. Item rows come from data templates that share the five-column "GridCellStyle"
 * registered in the page resources, so column indices 0 to 4 in the templates refer to widths 62,
 * star, auto, 82 and 38.
 */
using Bill.Business.Resources;
using Bill.Controls;
using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Bill.Controls.Images;
using Xamarin.Forms.Xaml;
using Bill.Business.Models.FileAttente;
using Bill.ViewModels.FileAttente;

namespace Bill.Views.FileAttente
{
	[XamlFilePath("Views/FileAttente/FilesAttentePage.xaml")]
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FilesAttenteView : ContentPageBase
	{
		/// <summary>
		/// Points at the page itself once InitializeComponent runs, matching the name registered in
		/// the name scope.
		/// </summary>
		private FilesAttenteView FilesAttenteViewInstance;

		/// <summary>
		/// Order matters: GridCellStyle is added to Resources before any template is attached,
		/// because template rows look it up through the page resources when items are realised.
		/// Sections fill rows 0 to 5 in header/list pairs.
		/// </summary>
		private void InitializeComponent()
		{
			INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
			NameScope.SetNameScope(this, nameScope);
			nameScope.RegisterName("FilesAttenteViewInstance", this);
			if (StyleId == null)
			{
				StyleId = "FilesAttenteViewInstance";
			}
			FilesAttenteViewInstance = this;

			Title = TextResources.File_Liste_TitreVue;
			SetBinding(ContentPageBase.SubTitleProperty, "MagasinName");
			SetValue(ContentPageBase.HasBackButtonProperty, true);

			var refreshView = new RefreshView();
			refreshView.SetBinding(RefreshView.IsRefreshingProperty, "IsRefreshing");
			refreshView.SetBinding(RefreshView.CommandProperty, "RefreshCommand");

			var scrollView = new ScrollView();
			scrollView.BackgroundColor = (Color)GetStaticResource("TormeliaBackgroundColor");

			var gridCellStyle = new Style(typeof(Grid));
			gridCellStyle.Setters.Add(new Setter { Property = Grid.RowSpacingProperty, Value = 0d });
			gridCellStyle.Setters.Add(new Setter { Property = Grid.ColumnSpacingProperty, Value = 0d });
			var columns = new ColumnDefinitionCollection
			{
				new ColumnDefinition { Width = 62 },
				new ColumnDefinition(),
				new ColumnDefinition { Width = GridLength.Auto },
				new ColumnDefinition { Width = 82 },
				new ColumnDefinition { Width = 38 }
			};
			gridCellStyle.Setters.Add(new Setter { Property = Grid.ColumnDefinitionsProperty, Value = columns });
			Resources.Add("GridCellStyle", gridCellStyle);

			var mainGrid = new Grid { RowSpacing = 0 };
			mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			mainGrid.RowDefinitions.Add(new RowDefinition());

			// Tickets section
			var ticketsHeader = CreateSectionHeader(TextResources.File_Liste_SectionTickets, "HasTickets", new Thickness(0, 10, 0, 1));
			mainGrid.Children.Add(ticketsHeader);

			var ticketsLayout = CreateSectionList(1, "TicketsList", "HasTickets");
			var ticketsTemplate = new DataTemplate();
			var ticketsLoader = new TicketTemplateLoader
			{
				parentValues = new object[] { ticketsTemplate, ticketsLayout, mainGrid, scrollView, refreshView, this },
				root = this
			};
			((IDataTemplate)ticketsTemplate).LoadTemplate = ticketsLoader.LoadDataTemplate;
			BindableLayout.SetItemTemplate(ticketsLayout, ticketsTemplate);
			mainGrid.Children.Add(ticketsLayout);

			// Waiting lines section
			var filesHeader = CreateSectionHeader(TextResources.File_Liste_SectionFiles, "HasFilesAttente", new Thickness(0, 0, 0, 1));
			Grid.SetRow(filesHeader, 2);
			mainGrid.Children.Add(filesHeader);

			var filesLayout = CreateSectionList(3, "FilesAttenteList", "HasFilesAttente");
			var filesTemplate = new DataTemplate();
			var filesLoader = new es
			{
				parentValues = new object[] { filesTemplate, filesLayout, mainGrid, scrollView, refreshView, this },
				root = this
			};
			((IDataTemplate)filesTemplate).LoadTemplate = filesLoader.LoadDataTemplate;
			BindableLayout.SetItemTemplate(filesLayout, filesTemplate);
			mainGrid.Children.Add(filesLayout);

			// Other departments section
			var otherRayonsHeader = CreateSectionHeader(TextResources.File_Liste_AutresRayons, "HasOtherRayons", new Thickness(0, 0, 0, 1));
			Grid.SetRow(otherRayonsHeader, 4);
			mainGrid.Children.Add(otherRayonsHeader);

			var otherRayonsLayout = CreateSectionList(5, "OtherRayonsList", "HasOtherRayons");
			var emptyTrigger = new DataTrigger(typeof(StackLayout))
			{
				Binding = new Binding("OtherRayonsList.Count"),
				Value = "0"
			};
			emptyTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = false });
			otherRayonsLayout.Triggers.Add(emptyTrigger);
			var otherRayonsTemplate = CreateRayonTemplate();
			BindableLayout.SetItemTemplate(otherRayonsLayout, otherRayonsTemplate);
			mainGrid.Children.Add(otherRayonsLayout);

			var activityIndicator = new ActivityIndicatorView();
			Grid.SetRowSpan(activityIndicator, 6);
			mainGrid.Children.Add(activityIndicator);

			scrollView.Content = mainGrid;
			refreshView.Content = scrollView;
			Content = refreshView;
		}

		/// <summary>
		/// The margin differs per section; only the first header gets a 10-unit top margin, and
		/// each gets a 1-unit bottom gap before its list.
		/// </summary>
		private Grid CreateSectionHeader(string text, string visibilityPath, Thickness margin)
		{
			var header = new Grid
			{
				Margin = margin,
				Padding = new Thickness(20, 0, 0, 0),
				HeightRequest = 60,
				BackgroundColor = Color.White
			};
			// Hides the whole header when the named view-model boolean is false.
			header.SetBinding(VisualElement.IsVisibleProperty, visibilityPath);

			var label = new Label
			{
				VerticalTextAlignment = TextAlignment.Center,
				FontSize = (double)GetStaticResource("FontSizeH7"),
				FontFamily = (string)GetStaticResource("SemiBoldFont"),
				Text = text
			};
			header.Children.Add(label);
			return header;
		}

		/// <summary>
		/// Static because it only builds and binds; the caller supplies the template and adds it to
		/// the grid.
		/// </summary>
		private static StackLayout CreateSectionList(int row, string itemsPath, string visibilityPath)
		{
			var layout = new StackLayout
			{
				Margin = new Thickness(0, 0, 0, 10),
				Spacing = 1
			};
			Grid.SetRow(layout, row);
			layout.SetBinding(BindableLayout.ItemsSourceProperty, itemsPath);
			layout.SetBinding(VisualElement.IsVisibleProperty, visibilityPath);
			return layout;
		}

		/// <summary>
		/// Looks in page resources, then application resources, and returns null when neither has
		/// the key; callers unbox the result, so a missing colour, size or font key throws there.
		/// </summary>
		private object GetStaticResource(string key)
		{
			if (Resources.TryGetValue(key, out object value))
			{
				return value;
			}
			if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
			{
				return value;
			}
			return null;
		}

		#region Private methods

		private sealed partial class TicketTemplateLoader
		{
			/// <summary>
			/// Filled by InitializeComponent with the template, list, grid, scroll view, refresh
			/// view and page, outermost last.
			/// </summary>
			internal object[] parentValues;

			/// <summary>
			/// The page whose resources supply GridCellStyle.
			/// </summary>
			internal FilesAttenteView root;

			/// <summary>
			/// Runs once per ticket row; the row's BindingContext is the ticket item, not the page
			/// view model.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var ticketRootContainer = new Grid();
				ticketRootContainer.StyleId = "TicketRootContainer";
				ticketRootContainer.HeightRequest = 60d;
				ticketRootContainer.Style = (Style)root.FindTemplateResource("GridCellStyle");
				// The whole row takes the ticket's timing colour, which the count labels reuse
				// below.
				ticketRootContainer.SetBinding(VisualElement.BackgroundColorProperty, new Binding("TimingStatusColor"));

				var labelStyle = new Style(typeof(Label));
				labelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.White });
				// Implicit style with no key, so every Label in this row defaults to white text.
				ticketRootContainer.Resources.Add(labelStyle);

				var openTicketGesture = new TapGestureRecognizer();
				// Climbs to the page to reach OpenTicketCommand on the page's view model, since
				// the row's own context is the ticket.
				openTicketGesture.SetBinding(
					TapGestureRecognizer.CommandProperty,
					new Binding(
						"BindingContext.OpenTicketCommand",
						source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(FilesAttenteView))));
				// "." passes the tapped ticket item itself as the command parameter.
				openTicketGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
				ticketRootContainer.GestureRecognizers.Add(openTicketGesture);

				var rayonImage = new ImageExtended
				{
					WidthRequest = 24d,
					HeightRequest = 24d,
					HorizontalOptions = LayoutOptions.Center,
					VerticalOptions = LayoutOptions.Center,
				};
				rayonImage.SetValue(ImageExtended.TintColorProperty, Color.White);
				rayonImage.SetBinding(Image.SourceProperty, new Binding("FileAttente.RayonIllustration"));
				ticketRootContainer.Children.Add(rayonImage);

				var titleLayout = new StackLayout
				{
					VerticalOptions = LayoutOptions.Center,
					Spacing = 2d,
				};
				Grid.SetColumn(titleLayout, 1);

				var nameLabel = new Label
				{
					VerticalTextAlignment = TextAlignment.End,
					FontSize = GetResource<double>("FontSizeH7"),
					FontFamily = GetResource<string>("SemiBoldFont"),
					TextColor = Color.White,
					LineBreakMode = LineBreakMode.TailTruncation,
				};
				nameLabel.SetBinding(Label.TextProperty, new Binding("FileAttente.Name"));
				titleLayout.Children.Add(nameLabel);

				var numberLabel = new Label
				{
					VerticalTextAlignment = TextAlignment.Start,
					FontSize = GetResource<double>("FontSizeBody2"),
				};
				// For Number 12 this shows "Ticket n°12".
				numberLabel.SetBinding(Label.TextProperty, new Binding("Number", stringFormat: "Ticket n°{0}"));
				titleLayout.Children.Add(numberLabel);
				ticketRootContainer.Children.Add(titleLayout);

				var countBackground = new BoxView
				{
					Margin = new Thickness(0d, 0d, 6d, 0d),
					WidthRequest = 28d,
					HeightRequest = 28d,
					VerticalOptions = LayoutOptions.Center,
					BackgroundColor = Color.White,
					CornerRadius = new CornerRadius(14d),
				};
				Grid.SetColumn(countBackground, 2);
				ticketRootContainer.Children.Add(countBackground);

				var peopleCountLabel = new Label
				{
					Margin = new Thickness(0d, 0d, 6d, 0d),
					VerticalTextAlignment = TextAlignment.Center,
					HorizontalTextAlignment = TextAlignment.Center,
					FontSize = GetResource<double>("FontSizeH7"),
					FontFamily = GetResource<string>("BoldFont"),
				};
				Grid.SetColumn(peopleCountLabel, 2);
				// Text colour follows the row background, so the count reads in the status colour
				// on the white circle.
				peopleCountLabel.SetBinding(Label.TextColorProperty, new Binding(nameof(VisualElement.BackgroundColor), source: ticketRootContainer));
				peopleCountLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsPeopleCountDisplayed"));
				peopleCountLabel.SetBinding(Label.TextProperty, new Binding("PeopleCount"));
				ticketRootContainer.Children.Add(peopleCountLabel);

				var hiddenCountLabel = new Label
				{
					Margin = new Thickness(0d, 0d, 6d, 10d),
					VerticalOptions = LayoutOptions.Center,
					HorizontalTextAlignment = TextAlignment.Center,
					FontSize = GetResource<double>("FontSizeH7"),
					FontFamily = GetResource<string>("BoldFont"),
				};
				Grid.SetColumn(hiddenCountLabel, 2);
				hiddenCountLabel.SetBinding(Label.TextColorProperty, new Binding(nameof(VisualElement.BackgroundColor), source: ticketRootContainer));
				// The reversed converter makes this label visible exactly when the count label is
				// hidden, so one of the two always occupies column 2.
				hiddenCountLabel.SetBinding(
					VisualElement.IsVisibleProperty,
					new Binding("IsPeopleCountDisplayed", converter: GetResource<IValueConverter>("BoolToReversedBoolConverter")));
				// The extra bottom margin of 10 lifts the dots toward the circle's centre.
				hiddenCountLabel.Text = "...";
				ticketRootContainer.Children.Add(hiddenCountLabel);

				var statusLabel = new Label
				{
					VerticalTextAlignment = TextAlignment.Center,
					FontSize = GetResource<double>("FontSizeCaption"),
					FontFamily = GetResource<string>("BoldFont"),
				};
				Grid.SetColumn(statusLabel, 3);
				statusLabel.SetBinding(Label.TextProperty, new Binding("StatusText"));
				ticketRootContainer.Children.Add(statusLabel);

				var arrowImage = new ImageExtended
				{
					Margin = new Thickness(0d, 0d, 20d, 0d),
					HeightRequest = 15d,
					HorizontalOptions = LayoutOptions.End,
					VerticalOptions = LayoutOptions.Center,
				};
				Grid.SetColumn(arrowImage, 4);
				arrowImage.SetValue(ImageExtended.TintColorProperty, Color.White);
				arrowImage.Source = "commun_icone_arrow";
				ticketRootContainer.Children.Add(arrowImage);

				return ticketRootContainer;
			}

			/// <summary>
			/// Reads application resources only; a missing key or a value of another type throws.
			/// </summary>
			private static T GetResource<T>(string key)
			{
				return (T)Application.Current.Resources[key];
			}
		}

		#endregion

		/// <summary>
		/// The lambda captures the page so each row can resolve page-level styles; rows leave
		/// columns 2 and 4 empty, so the auto column collapses.
		/// </summary>
		private DataTemplate CreateRayonTemplate()
		{
			return new DataTemplate(() =>
			{
				var grid = new Grid
				{
					HeightRequest = 60d,
					Style = (Style)FindTemplateResource("GridCellStyle"),
					BackgroundColor = Color.White
				};

				var labelStyle = new Style(typeof(Label));
				labelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.Black });
				// Black default text here, unlike the white text of ticket rows.
				grid.Resources.Add(labelStyle);

				var illustration = new Image
				{
					WidthRequest = 24d,
					HeightRequest = 24d,
					HorizontalOptions = LayoutOptions.Center,
					VerticalOptions = LayoutOptions.Center
				};
				illustration.SetBinding(Image.SourceProperty, nameof(RayonFileAttente.RayonIllustration));
				grid.Children.Add(illustration);

				var nameLabel = new Label
				{
					VerticalTextAlignment = TextAlignment.Center,
					FontSize = (double)FindTemplateResource("FontSizeSubtitle1"),
					FontFamily = (string)FindTemplateResource("SemiBoldFont"),
					LineBreakMode = LineBreakMode.TailTruncation
				};
				Grid.SetColumn(nameLabel, 1);
				nameLabel.SetBinding(Label.TextProperty, nameof(RayonFileAttente.Name));
				grid.Children.Add(nameLabel);

				var statusLabel = new Label
				{
					LineHeight = (double)FindTemplateResource("LineHeightLarge"),
					VerticalOptions = LayoutOptions.Center,
					FontSize = (double)FindTemplateResource("FontSizeCaption")
				};
				Grid.SetColumn(statusLabel, 3);
				statusLabel.SetBinding(Label.TextProperty, nameof(RayonFileAttente.StatusText));
				grid.Children.Add(statusLabel);

				return grid;
			});
		}

		/// <summary>
		/// Unlike GetStaticResource, a key absent from both dictionaries throws from the
		/// application indexer rather than returning null.
		/// </summary>
		private object FindTemplateResource(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value;
			return Application.Current.Resources[key];
		}
	}
}
