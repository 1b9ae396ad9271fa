/*
 * Builds the memo list tab entirely in code and binds every part by property or command name to
 * the page's BindingContext. InitializeComponent registers the page in its own name scope, lays
 * out a three-row grid, and hands a lookup chain of parents to the row template. The row template
 * then resolves the page by name and binds each row's actions to the page's commands, passing the
 * row item as the parameter. The registration and the lookup chain must both be set before the
 * list realizes its first row.
 */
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
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xamarin.Forms.Internals;

namespace Bill.UI.ListeMemo
{
	public partial class ListeMemoView : TabContentView
	{
		/// <summary>
		/// Registered under its own field name in the page's name scope. Each row looks it up there
		/// so that row commands bind to the page's BindingContext instead of the row item.
		/// </summary>
		private ListeMemoView ListeMemoViewInstance;

		/// <summary>
		/// Created before the layout because three things use it: the RefreshView content, the
		/// collapsible header's ScrollableContent, and the template's parent lookup chain.
		/// </summary>
		private CollectionViewExtended MemoListeView;

		/// <summary>
		/// The local StaticResource reads only Application.Current.Resources and casts the result,
		/// so a missing key or a wrong type throws while the view is being built. Row 1 stacks the
		/// empty-state background under the refreshable list. That background is InputTransparent,
		/// so touches reach the list. The collapsible header has no row set, so it stays in row 0
		/// (Auto). IsListEmpty switches the empty background and the recettes variants, and through
		/// the reversing converter it hides the bottom options bar when the list is empty.
		/// </summary>
		private void InitializeComponent()
		{
			T StaticResource<T>(string key) => (T)Application.Current.Resources[key];

			ListeMemoViewInstance = this;
			INameScope nameScope = new NameScope();
			NameScope.SetNameScope(this, nameScope);
			nameScope.RegisterName(nameof(ListeMemoViewInstance), this);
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
		/// Called twice, once for the expanded header and once for the collapsed header, and builds
		/// a new frame each time. The tap binding has no source, so AddItemRequestCommand resolves
		/// against whatever BindingContext the frame inherits where it is placed.
		/// </summary>
		private static Frame CreateAddItemFrame(Thickness margin, double fontSize, Color textColor)
		{
			var addItemStack = new StackLayout
			{
				Padding = new Thickness(15, 0),
				Spacing = 15,
				Orientation = StackOrientation.Horizontal
			};
			// A single tap on any part of the stack, icon or label, raises the command.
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

			// Padding is zero, so the stack's 15-unit horizontal padding is the only inset inside
			// this 55-high white bar.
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

		private sealed partial class MemoItemTemplate
		{
			/// <summary>
			/// Search order for FindByName and FindResource: the DataTemplate, the list, the
			/// refresh view, the main grid and then the page. It is assigned after the DataTemplate
			/// is created. If it were still null when a row is built, the foreach loops would
			/// throw.
			/// </summary>
			internal object[] parentValues;

			/// <summary>
			/// Set to the owning page when the template object is created.
			/// </summary>
			internal ListeMemoView root;

			/// <summary>
			/// Invoked by the DataTemplate once per realized row, and returns a new grid each time.
			/// Bindings without a source, such as IsSelected, EntryName and RawText, read the row
			/// item. Command bindings go through the page's BindingContext and pass the item itself
			/// via Binding(".").
			/// </summary>
			internal object LoadDataTemplate()
			{
				// Resolved on every row build. It throws InvalidOperationException if no parent's
				// name scope holds the name.
				var listeMemoViewInstance = FindByName("ListeMemoViewInstance");

				// The row is 60 high with three columns: 30 for the checkbox, star for the text,
				// and 22 for delete.
				var grid = new Grid
				{
					Padding = new Thickness(5, 0, 15, 0),
					HeightRequest = 60,
					ColumnSpacing = 0,
					BackgroundColor = Color.White
				};
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });
				grid.ColumnDefinitions.Add(new ColumnDefinition());
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(22) });

				var checkBox = new CheckBox();
				checkBox.SetBinding(CheckBox.IsCheckedProperty, new Binding("IsSelected"));
				var checkedChangedBehavior = new EventToCommandBehavior();
				checkedChangedBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "CheckedChanged");
				// CheckedChanged is raised whenever IsChecked changes. That includes changes
				// pushed in from IsSelected, so IsSelectedChangedCommand also runs for updates
				// made from the view model side.
				checkedChangedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.IsSelectedChangedCommand", source: listeMemoViewInstance));
				checkedChangedBehavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, new Binding("."));
				checkBox.Behaviors.Add(checkedChangedBehavior);
				grid.Children.Add(checkBox);

				var contentGrid = new Grid
				{
					Margin = new Thickness(5, 0, 15, 0),
					VerticalOptions = LayoutOptions.Center,
					ColumnSpacing = 0,
					RowSpacing = 0,
					IsClippedToBounds = true
				};
				Grid.SetColumn(contentGrid, 1);
				contentGrid.ColumnDefinitions.Add(new ColumnDefinition());
				contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				contentGrid.RowDefinitions.Add(new RowDefinition());
				contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

				// Created before the labels because their DataTriggers bind to its IsFocused. It
				// is added to contentGrid last so that it sits above the labels and frames.
				var memoEntry = new NoBorderEntry { StyleId = "MemoEntry" };

				var entryNameLabel = new Label
				{
					Padding = new Thickness(0, 0, 0, 3),
					VerticalOptions = LayoutOptions.Center,
					FontSize = FindResource<double>("FontSizeSubtitle1"),
					LineBreakMode = LineBreakMode.TailTruncation
				};
				// This label and the strike-through copy below bind IsSelected in opposite senses,
				// so exactly one of them shows at a time. While the entry is focused, the trigger
				// sets this label's opacity to 0 and only the edited text is visible.
				entryNameLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSelected", converter: FindResource<IValueConverter>("BoolToReversedBoolConverter")));
				entryNameLabel.SetBinding(Label.TextProperty, new Binding("EntryName"));
				var entryNameFocusedTrigger = new DataTrigger(typeof(Label))
				{
					Binding = new Binding("IsFocused", source: memoEntry),
					Value = "True"
				};
				entryNameFocusedTrigger.Setters.Add(new Setter { Property = VisualElement.OpacityProperty, Value = 0d });
				entryNameLabel.Triggers.Add(entryNameFocusedTrigger);
				contentGrid.Children.Add(entryNameLabel);

				var selectedEntryNameLabel = new Label
				{
					Padding = new Thickness(0, 0, 0, 3),
					VerticalOptions = LayoutOptions.Center,
					FontSize = FindResource<double>("FontSizeSubtitle1"),
					LineBreakMode = LineBreakMode.TailTruncation,
					TextDecorations = TextDecorations.Strikethrough
				};
				selectedEntryNameLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSelected"));
				selectedEntryNameLabel.SetBinding(Label.TextProperty, new Binding("EntryName"));
				contentGrid.Children.Add(selectedEntryNameLabel);

				var complementFrame = new Frame
				{
					Margin = new Thickness(5, 0, 0, 0),
					Padding = new Thickness(0),
					BackgroundColor = FindResource<Color>("TormeliaBackgroundColor"),
					CornerRadius = 6,
					HasShadow = false
				};
				Grid.SetColumn(complementFrame, 1);
				Grid.SetRowSpan(complementFrame, 2);
				// The plain and strike-through complement pills each follow their own flag from
				// the item. Both span two rows in the last column.
				complementFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsEntryComplementNormalVisible"));
				var complementLabel = new Label
				{
					Padding = new Thickness(5, 3),
					VerticalOptions = LayoutOptions.Center,
					FontSize = FindResource<double>("FontSizeSubtitle1"),
					FontFamily = FindResource<string>("SemiBoldFont")
				};
				complementLabel.SetBinding(Label.TextProperty, new Binding("EntryComplement"));
				var complementFocusedTrigger = new DataTrigger(typeof(Label))
				{
					Binding = new Binding("IsFocused", source: memoEntry),
					Value = "True"
				};
				complementFocusedTrigger.Setters.Add(new Setter { Property = VisualElement.OpacityProperty, Value = 0d });
				complementLabel.Triggers.Add(complementFocusedTrigger);
				complementFrame.Content = complementLabel;
				contentGrid.Children.Add(complementFrame);

				var strikethroughComplementFrame = new Frame
				{
					Margin = new Thickness(5, 0, 0, 0),
					Padding = new Thickness(0),
					BackgroundColor = FindResource<Color>("TormeliaBackgroundColor"),
					CornerRadius = 6,
					HasShadow = false
				};
				Grid.SetColumn(strikethroughComplementFrame, 1);
				Grid.SetRowSpan(strikethroughComplementFrame, 2);
				strikethroughComplementFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsEntryComplementStrikethroughVisible"));
				var strikethroughComplementLabel = new Label
				{
					Padding = new Thickness(5, 3),
					VerticalOptions = LayoutOptions.Center,
					FontSize = FindResource<double>("FontSizeSubtitle1"),
					FontFamily = FindResource<string>("SemiBoldFont"),
					TextDecorations = TextDecorations.Strikethrough
				};
				strikethroughComplementLabel.SetBinding(Label.TextProperty, new Binding("EntryComplement"));
				strikethroughComplementFrame.Content = strikethroughComplementLabel;
				contentGrid.Children.Add(strikethroughComplementFrame);

				Grid.SetColumnSpan(memoEntry, 2);
				memoEntry.VerticalOptions = LayoutOptions.Center;
				memoEntry.FontSize = FindResource<double>("FontSizeSubtitle1");
				memoEntry.BackgroundColor = Color.Transparent;
				// The entry's text is transparent until focus, so the label underneath shows
				// through. The style trigger turns the text black only while editing. The entry is
				// also hidden once the item is selected.
				memoEntry.TextColor = Color.Transparent;
				memoEntry.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSelected", converter: FindResource<IValueConverter>("BoolToReversedBoolConverter")));
				// TwoWay, so edits write RawText back to the item. The labels show EntryName
				// instead.
				memoEntry.SetBinding(Entry.TextProperty, new Binding("RawText", BindingMode.TwoWay));
				var memoEntryFocusedTrigger = new Trigger(typeof(Entry))
				{
					Property = VisualElement.IsFocusedProperty,
					Value = "True"
				};
				memoEntryFocusedTrigger.Setters.Add(new Setter { Property = Entry.TextColorProperty, Value = Color.Black });
				var memoEntryStyle = new Style(typeof(Entry));
				memoEntryStyle.Triggers.Add(memoEntryFocusedTrigger);
				memoEntry.Style = memoEntryStyle;
				var unfocusedBehavior = new EventToCommandBehavior();
				unfocusedBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "Unfocused");
				unfocusedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.ItemUnfocusedCommand", source: listeMemoViewInstance));
				unfocusedBehavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, new Binding("."));
				memoEntry.Behaviors.Add(unfocusedBehavior);
				var lengthValidatorBehavior = new EntryLengthValidatorBehavior();
				// Limits the entry to 50 characters.
				lengthValidatorBehavior.MaxLength = 50;
				memoEntry.Behaviors.Add(lengthValidatorBehavior);
				contentGrid.Children.Add(memoEntry);

				var originLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
				Grid.SetRow(originLayout, 1);
				var navigateTap = new TapGestureRecognizer();
				// A tap on the origin line sends the row item to NavigateCommand on the page's
				// view model.
				navigateTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.NavigateCommand", source: listeMemoViewInstance));
				navigateTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
				originLayout.GestureRecognizers.Add(navigateTap);

				var originLabel = new Label
				{
					FontSize = FindResource<double>("FontSizeCaption")
				};
				originLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("OriginText", converter: FindResource<IValueConverter>("LabelTextToVisibilityConverter")));
				originLabel.SetBinding(Label.TextProperty, new Binding("OriginText"));
				var notExpiredTrigger = new DataTrigger(typeof(Label))
				{
					Binding = new Binding("IsExpired"),
					Value = "False"
				};
				// IsExpired picks the origin text color: the primary color when false and the
				// error color when true.
				notExpiredTrigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = FindResource<object>("TormeliaPrimaryColor") });
				originLabel.Triggers.Add(notExpiredTrigger);
				var expiredTrigger = new DataTrigger(typeof(Label))
				{
					Binding = new Binding("IsExpired"),
					Value = "True"
				};
				expiredTrigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = FindResource<object>("ErrorColor") });
				originLabel.Triggers.Add(expiredTrigger);
				originLayout.Children.Add(originLabel);

				var informationImage = new Image
				{
					Margin = new Thickness(0, 0, 15, 0),
					WidthRequest = 13,
					HeightRequest = 15,
					VerticalOptions = LayoutOptions.Center,
					Source = "compte_informationPerso_information"
				};
				informationImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsNavigable"));
				originLayout.Children.Add(informationImage);

				contentGrid.Children.Add(originLayout);
				grid.Children.Add(contentGrid);

				var deleteImage = new Image
				{
					WidthRequest = 16,
					HeightRequest = 19,
					HorizontalOptions = LayoutOptions.Center,
					VerticalOptions = LayoutOptions.Center,
					InputTransparent = true,
					Source = "icone_memo_suppr"
				};
				Grid.SetColumn(deleteImage, 2);
				grid.Children.Add(deleteImage);

				// The delete image is InputTransparent. This transparent button takes the taps,
				// and its -10 horizontal margin widens the hit area from the 22-unit column to 42
				// units.
				var deleteButton = new Button
				{
					Margin = new Thickness(-10, 0),
					BackgroundColor = Color.Transparent
				};
				Grid.SetColumn(deleteButton, 2);
				deleteButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.DeleteItemCommand", source: listeMemoViewInstance));
				deleteButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
				grid.Children.Add(deleteButton);

				return grid;
			}

			/// <summary>
			/// Walks the parents in order and returns the first match from any parent that is a
			/// BindableObject and has a name scope. Otherwise it throws.
			/// </summary>
			private object FindByName(string name)
			{
				foreach (var parent in parentValues)
				{
					var bindable = parent as BindableObject;
					var nameScope = bindable != null ? NameScope.GetNameScope(bindable) : null;
					var found = nameScope?.FindByName(name);
					if (found != null)
						return found;
				}
				throw new InvalidOperationException($"Can not find the object referenced by `{name}`");
			}

			/// <summary>
			/// The first parent whose resources contain the key wins, so keys on mainGrid such as
			/// LabelStyle are found before application resources. The value is then returned
			/// directly if it is already a T, or converted through a static op_Implicit on its
			/// runtime type, or finally cast. For example, a boxed double for FontSizeSubtitle1
			/// returns at the first check.
			/// </summary>
			private T FindResource<T>(string key)
			{
				object value = null;
				var found = false;
				foreach (var parent in parentValues)
				{
					var resourcesProvider = parent as VisualElement;
					// A parent element's own resources are searched; a parent that is itself a
					// ResourceDictionary is searched directly.
					var resources = resourcesProvider != null ? resourcesProvider.Resources : parent as ResourceDictionary;
					if (resources != null && resources.TryGetValue(key, out value))
					{
						found = true;
						break;
					}
				}
				// With no Application.Current and no parent match, the lookup fails and throws
				// KeyNotFoundException.
				if (!found && Application.Current != null)
					found = Application.Current.Resources.TryGetValue(key, out value);
				if (!found)
					throw new KeyNotFoundException($"StaticResource not found for key {key}");

				if (value is T typed)
					return typed;
				// A null value skips the operator search. The cast then yields null for reference
				// types, but throws NullReferenceException when T is a value type such as double.
				var implicitOperator = value?.GetType().GetRuntimeMethods().FirstOrDefault(method => method.IsStatic && method.Name == "op_Implicit" && method.ReturnType == typeof(T));
				if (implicitOperator != null)
					return (T)implicitOperator.Invoke(null, new[] { value });
				return (T)value;
			}
		}
	}
}
