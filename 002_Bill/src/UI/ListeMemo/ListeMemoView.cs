using System.Reactive.Linq;

using Xamarin.Forms;
using Bill.Behaviors;
using Bill.Controls;
using Bill.Controls.Containers;
using Bill.Controls.Navigation;
using Bill.Controls.Web;
using Bill.Core;
using Bill.Data;
using Bill.Services.AppCenter;
using Bill.Services.Recettes;
using Bill.UI.ListeMemo;
using Bill.UI.Tutoriel;
using Xamarin.Forms.Xaml;

namespace Bill.UI.ListeMemo
{
	public partial class ListeMemoView : TabContentView
	{
		/// <summary>
		/// The constructor only builds the visual tree; every binding here resolves against
		/// whatever BindingContext is set later, so the view model must expose the bound names.
		/// </summary>
		public ListeMemoView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Rows 1 share the empty picture, the list and the header overlay; the header stays
		/// input-transparent without cascading, so taps fall through to the list except on its own
		/// buttons.
		/// </summary>
		private void InitializeComponent()
		{
			T StaticResource<T>(string key) => (T)Application.Current.Resources[key];

			ListeMemoViewInstance = this;
			MemoListeView = new CollectionViewExtended();

			SetValue(TabContentView.TitleProperty, TextResources.ListeMemo_General_TitreVue);
			NavBarBackgroundColor = StaticResource<Color>("MemoYellowColor");
			BackgroundColor = StaticResource<Color>("TormeliaBackgroundColor");
			SetValue(TabContentView.IsNavBarShadowEnabledProperty, false);

			var mainGrid = new Grid { RowSpacing = 0 };

			var labelStyle = new Style(typeof(Label));
			labelStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
			labelStyle.Setters.Add(new Setter
			{
				Property = Label.PaddingProperty,
				Value = Device.RuntimePlatform == Device.iOS ? new Thickness(0, 0, 0, 5) : new Thickness(0)
			});
			labelStyle.Setters.Add(new Setter { Property = Label.LineHeightProperty, Value = StaticResource<double>("LineHeightLarge") });
			labelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = StaticResource<double>("FontSizeBody2") });
			mainGrid.Resources.Add("LabelStyle", labelStyle);

			var buttonLabelStyle = new Style(typeof(Label)) { BasedOn = labelStyle };
			buttonLabelStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = StaticResource<string>("SemiBoldFont") });
			buttonLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = StaticResource<Color>("TormeliaPrimaryColor") });
			mainGrid.Resources.Add("ButtonLabelStyle", buttonLabelStyle);

			var recettesBackgroundColor = new Color(1, 1, 1, 0.6666666865348816);
			mainGrid.Resources.Add("RecettesBackgroundColor", recettesBackgroundColor);

			mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			mainGrid.RowDefinitions.Add(new RowDefinition());
			mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

			// Empty list background
			var emptyListGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = StaticResource<Color>("MemoYellowColor"),
				InputTransparent = true
			};
			Grid.SetRow(emptyListGrid, 1);
			emptyListGrid.SetBinding(VisualElement.IsVisibleProperty, "IsListEmpty");
			emptyListGrid.Children.Add(new Image
			{
				HeightRequest = 375,
				VerticalOptions = LayoutOptions.Start,
				Source = "memo_empty_background"
			});
			mainGrid.Children.Add(emptyListGrid);

			// Memo list
			var refreshView = new RefreshView();
			Grid.SetRow(refreshView, 1);
			refreshView.SetBinding(RefreshView.IsRefreshingProperty, "IsRefreshing");
			refreshView.SetBinding(RefreshView.CommandProperty, "RefreshCommand");

			MemoListeView.ItemSizingStrategy = ItemSizingStrategy.MeasureFirstItem;
			MemoListeView.GotRefreshView = true;
			MemoListeView.SetBinding(ItemsView.ItemsSourceProperty, "MemoList");
			MemoListeView.ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Vertical) { ItemSpacing = 1 };

			var memoItemTemplate = new MemoItemTemplate { root = this };
			var itemTemplate = new DataTemplate(memoItemTemplate.LoadDataTemplate);
			memoItemTemplate.parentValues = new object[] { itemTemplate, MemoListeView, refreshView, mainGrid, this };
			MemoListeView.ItemTemplate = itemTemplate;

			refreshView.Content = MemoListeView;
			mainGrid.Children.Add(refreshView);

			// Collapsible header
			var collapsibleControl = new CollapsibleControl
			{
				InputTransparent = true,
				CascadeInputTransparent = false,
				FadeDuringTransition = false,
				ScrollableContent = MemoListeView
			};

			var expandedStack = new StackLayout
			{
				Padding = new Thickness(0, 20, 0, 0),
				BackgroundColor = StaticResource<Color>("MemoYellowColor")
			};

			var sousTitreLabel = new Label
			{
				Margin = new Thickness(12, 0, 0, 0),
				FontSize = StaticResource<double>("FontSizeH7"),
				TextColor = Color.White
			};
			sousTitreLabel.SetBinding(Label.TextProperty, "SousTitre");
			expandedStack.Children.Add(sousTitreLabel);

			expandedStack.Children.Add(new Label
			{
				Margin = new Thickness(12, 0, 0, 0),
				FontSize = 42,
				FontFamily = StaticResource<string>("BoldFont"),
				TextColor = Color.White,
				Text = TextResources.ListeMemo_General_Titre
			});

			expandedStack.Children.Add(CreateAddItemFrame(new Thickness(15, 0, 15, 14), StaticResource<double>("FontSizeSubtitle1"), StaticResource<Color>("TormeliaPrimaryColor")));

			var recettesGrid = new Grid();
			recettesGrid.SetBinding(VisualElement.IsVisibleProperty, "IsMesRecettesServiceActivated");

			var recettesButtonGrid = new Grid
			{
				HeightRequest = 50,
				ColumnSpacing = 2,
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = new GridLength(40) },
					new ColumnDefinition { Width = GridLength.Star },
					new ColumnDefinition { Width = GridLength.Auto }
				},
				BackgroundColor = recettesBackgroundColor
			};
			recettesButtonGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsListEmpty", converter: StaticResource<IValueConverter>("BoolToReversedBoolConverter")));
			var recettesButtonTap = new TapGestureRecognizer();
			recettesButtonTap.SetBinding(TapGestureRecognizer.CommandProperty, "GotoRecettesCommand");
			recettesButtonGrid.GestureRecognizers.Add(recettesButtonTap);
			recettesButtonGrid.Children.Add(new Image
			{
				Margin = new Thickness(2, 0, 0, 2),
				WidthRequest = 24,
				HeightRequest = 24,
				VerticalOptions = LayoutOptions.Center,
				InputTransparent = true,
				Source = "memo_recettes_iconeaccess"
			});
			var recettesButtonLabel = new Label
			{
				VerticalTextAlignment = TextAlignment.Center,
				Style = buttonLabelStyle,
				InputTransparent = true,
				Text = TextResources.ListeMemo_Recettes_Acces
			};
			Grid.SetColumn(recettesButtonLabel, 1);
			recettesButtonGrid.Children.Add(recettesButtonLabel);
			var recettesButtonChevron = new Image
			{
				Margin = new Thickness(0, 0, 20, 0),
				WidthRequest = 7,
				HeightRequest = 13,
				InputTransparent = true,
				Source = "chevron_cta"
			};
			Grid.SetColumn(recettesButtonChevron, 2);
			recettesButtonGrid.Children.Add(recettesButtonChevron);
			recettesGrid.Children.Add(recettesButtonGrid);

			var recettesEmptyGrid = new Grid
			{
				Margin = new Thickness(0, 10, 0, 0),
				HeightRequest = 50,
				ColumnSpacing = 2,
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = new GridLength(40) },
					new ColumnDefinition { Width = GridLength.Auto },
					new ColumnDefinition { Width = GridLength.Auto }
				}
			};
			recettesEmptyGrid.SetBinding(VisualElement.IsVisibleProperty, "IsListEmpty");
			var recettesEmptyTap = new TapGestureRecognizer();
			recettesEmptyTap.SetBinding(TapGestureRecognizer.CommandProperty, "GotoRecettesCommand");
			recettesEmptyGrid.GestureRecognizers.Add(recettesEmptyTap);
			var recettesEmptyBackground = new BoxView
			{
				BackgroundColor = recettesBackgroundColor,
				CornerRadius = new CornerRadius(0, 25, 0, 25)
			};
			Grid.SetColumnSpan(recettesEmptyBackground, 3);
			recettesEmptyGrid.Children.Add(recettesEmptyBackground);
			recettesEmptyGrid.Children.Add(new Image
			{
				Margin = new Thickness(2, 0, 0, 2),
				WidthRequest = 24,
				HeightRequest = 24,
				VerticalOptions = LayoutOptions.Center,
				InputTransparent = true,
				Source = "memo_recettes_iconeaccess"
			});
			var recettesEmptyLabel = new Label
			{
				VerticalTextAlignment = TextAlignment.Center,
				Style = buttonLabelStyle,
				InputTransparent = true,
				Text = TextResources.ListeMemo_Recettes_Acces
			};
			Grid.SetColumn(recettesEmptyLabel, 1);
			recettesEmptyGrid.Children.Add(recettesEmptyLabel);
			var recettesEmptyChevron = new Image
			{
				Margin = new Thickness(16, 0, 20, 0),
				WidthRequest = 7,
				HeightRequest = 13,
				InputTransparent = true,
				Source = "chevron_cta"
			};
			Grid.SetColumn(recettesEmptyChevron, 2);
			recettesEmptyGrid.Children.Add(recettesEmptyChevron);
			recettesGrid.Children.Add(recettesEmptyGrid);

			expandedStack.Children.Add(recettesGrid);
			collapsibleControl.ExpandedContent = new ContentView { Content = expandedStack };

			var collapsedStack = new StackLayout
			{
				Padding = new Thickness(12, 0, 0, 30),
				BackgroundColor = StaticResource<Color>("MemoYellowColor")
			};
			collapsedStack.Children.Add(CreateAddItemFrame(new Thickness(3, 0, 15, 0), StaticResource<double>("FontSizeSubtitle1"), StaticResource<Color>("TormeliaPrimaryColor")));
			collapsibleControl.CollapsedContent = new ContentView { Content = collapsedStack };

			mainGrid.Children.Add(collapsibleControl);

			// Bottom options bar
			var optionsGrid = new Grid { Padding = new Thickness(6, 10, 15, 10) };
			Grid.SetRow(optionsGrid, 2);
			optionsGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsListEmpty", converter: StaticResource<IValueConverter>("BoolToReversedBoolConverter")));

			var separatorLabelStyle = new Style(typeof(Label)) { BasedOn = labelStyle };
			separatorLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = StaticResource<Color>("SecondaryTextColor") });
			separatorLabelStyle.Setters.Add(new Setter { Property = Label.TextProperty, Value = " | " });
			optionsGrid.Resources.Add("SeparatorLabelStyle", separatorLabelStyle);

			optionsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });
			optionsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			optionsGrid.ColumnDefinitions.Add(new ColumnDefinition());

			var allItemsCheckBox = new CheckBox
			{
				HeightRequest = 30,
				VerticalOptions = LayoutOptions.Center
			};
			allItemsCheckBox.SetBinding(CheckBox.IsCheckedProperty, "AllItemsCheckboxSelected");
			optionsGrid.Children.Add(allItemsCheckBox);

			var allItemsLabel = new Label
			{
				Style = buttonLabelStyle,
				Text = "Toute la liste"
			};
			Grid.SetColumn(allItemsLabel, 1);
			var allItemsTap = new TapGestureRecognizer();
			allItemsTap.SetBinding(TapGestureRecognizer.CommandProperty, "BottomCheckboxSelectedChangedCommand");
			allItemsLabel.GestureRecognizers.Add(allItemsTap);
			optionsGrid.Children.Add(allItemsLabel);

			var optionsStack = new StackLayout
			{
				HorizontalOptions = LayoutOptions.End,
				Spacing = 0,
				Orientation = StackOrientation.Horizontal
			};
			Grid.SetColumn(optionsStack, 2);

			var deleteLabel = new Label { Style = buttonLabelStyle };
			deleteLabel.SetBinding(VisualElement.OpacityProperty, "IsAnyItemSelectedOpacity");
			deleteLabel.Text = TextResources.ListeMemo_Option_SuppressionMultiple;
			var deleteTap = new TapGestureRecognizer();
			deleteTap.SetBinding(TapGestureRecognizer.CommandProperty, "DeleteSelectedCommand");
			deleteLabel.GestureRecognizers.Add(deleteTap);
			optionsStack.Children.Add(deleteLabel);

			var separatorLabel = new Label
			{
				Margin = new Thickness(10, 0),
				Style = separatorLabelStyle
			};
			separatorLabel.SetBinding(VisualElement.OpacityProperty, "IsAnyItemSelectedOpacity");
			optionsStack.Children.Add(separatorLabel);

			var reorderLabel = new Label
			{
				Style = buttonLabelStyle,
				Text = TextResources.ListeMemo_Option_Reorganiser
			};
			var reorderTap = new TapGestureRecognizer();
			reorderTap.SetBinding(TapGestureRecognizer.CommandProperty, "ReOrderCommand");
			reorderLabel.GestureRecognizers.Add(reorderTap);
			optionsStack.Children.Add(reorderLabel);

			optionsGrid.Children.Add(optionsStack);
			mainGrid.Children.Add(optionsGrid);

			Content = mainGrid;
		}

		/// <summary>
		/// Called twice, for expanded and collapsed headers, so each gets its own tap recognizer
		/// bound to AddItemRequestCommand.
		/// </summary>
		private static Frame CreateAddItemFrame(Thickness margin, double fontSize, Color textColor)
		{
			var addItemStack = new StackLayout
			{
				Padding = new Thickness(15, 0),
				Spacing = 15,
				Orientation = StackOrientation.Horizontal
			};
			var addItemTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
			addItemTap.SetBinding(TapGestureRecognizer.CommandProperty, "AddItemRequestCommand");
			addItemStack.GestureRecognizers.Add(addItemTap);
			addItemStack.Children.Add(new Image
			{
				WidthRequest = 21,
				HeightRequest = 25,
				VerticalOptions = LayoutOptions.Center,
				Source = "memo_search_icon"
			});
			addItemStack.Children.Add(new Label
			{
				VerticalOptions = LayoutOptions.Center,
				FontSize = fontSize,
				TextColor = textColor,
				Text = TextResources.ListeMemo_General_AjoutProduit
			});

			return new Frame
			{
				Margin = margin,
				Padding = new Thickness(0),
				HeightRequest = 55,
				BackgroundColor = Color.White,
				HasShadow = false,
				CornerRadius = 5f,
				Content = addItemStack
			};
		}
	}
}
