using Bill.Business.Resources;
using Bill.Controls;
using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Bill.Views.FileAttente
{
	public partial class FilesAttenteView : ContentPageBase
	{
		/// <summary>
		/// Rows run header, list for tickets (0-1), waiting lines (2-3), other departments (4-5);
		/// the indicator spans all six.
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
			scrollView.Resources.Add("GridCellStyle", gridCellStyle);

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
			var ticketsLoader = new er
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
			var otherRayonsTemplate = new DataTemplate();
			var otherRayonsLoader = new et
			{
				parentValues = new object[] { otherRayonsTemplate, otherRayonsLayout, mainGrid, scrollView, refreshView, this },
				root = this
			};
			((IDataTemplate)otherRayonsTemplate).LoadTemplate = otherRayonsLoader.LoadDataTemplate;
			BindableLayout.SetItemTemplate(otherRayonsLayout, otherRayonsTemplate);
			mainGrid.Children.Add(otherRayonsLayout);

			var activityIndicator = new ActivityIndicatorView();
			Grid.SetRowSpan(activityIndicator, 6);
			mainGrid.Children.Add(activityIndicator);

			scrollView.Content = mainGrid;
			refreshView.Content = scrollView;
			Content = refreshView;
		}

		private Grid CreateSectionHeader(string text, string visibilityPath, Thickness margin)
		{
			var header = new Grid
			{
				Margin = margin,
				Padding = new Thickness(20, 0, 0, 0),
				HeightRequest = 60,
				BackgroundColor = Color.White
			};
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
		/// The list is hidden through its visibility binding, so a section shows only when that
		/// flag is true, whatever its items source holds.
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
		/// Looks in the page's own resources first, then the application's; returns null when
		/// neither has the key, so the casts at the call sites throw on a missing double or Color
		/// key.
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
	}
}
