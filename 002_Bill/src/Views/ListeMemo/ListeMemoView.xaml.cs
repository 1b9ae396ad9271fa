/*
 * Builds, in code, the row template for a memo list page and wires the page's lifecycle to its
 * view model. Each row binds to its own MemoEntryViewModel item, while commands bind through
 * "BindingContext.X" with source set to the page, so they reach the page's ListeMemoViewModel and
 * receive the row item as parameter. An editable entry with transparent text is overlaid on the
 * name and complement labels; focusing it hides those labels and shows its own text in black. The
 * focused entry is tracked so it can be unfocused when the page disappears.
 */
using Bill.Controls.Containers;
using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.ViewModels.ListeMemo;
using System.Reactive;
using static Bill.Core.Extensions;
using Bill.Behaviors;
using Bill.Controls;

namespace Bill.Views.ListeMemo
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ListeMemoView : ContentPageBase
	{
		/// <summary>
		/// Holds the row entry that currently has focus; MemoEntryFocused sets it and
		/// MemoEntryUnfocused clears it, so it is null whenever no row is being edited.
		/// </summary>
		Entry _focusedEntry = null;
		public ListeMemoView()
		{
			InitializeComponent();
			// A factory-based DataTemplate calls LoadMemoEntryTemplate once per realized row, so
			// each row gets its own controls, triggers and behaviors.
			MemoListeView.ItemTemplate = new DataTemplate(LoadMemoEntryTemplate);
			Xamarin.Forms.PlatformConfiguration.AndroidSpecific.TabbedPage.SetIsSwipePagingEnabled(ListeMemoViewInstance, false);
		}

		private void MemoEntryFocused(object sender, FocusEventArgs e)
		{
			_focusedEntry = (Entry)sender;
		}

		private void MemoEntryUnfocused(object sender, FocusEventArgs e)
		{
			_focusedEntry = null;
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			// Unfocusing here raises the entry's Unfocused event, so the row's
			// ItemUnfocusedCommand behavior and MemoEntryUnfocused still run when the user leaves
			// the page mid-edit.
			_focusedEntry?.Unfocus();
		}

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();
			// Any other kind of binding context is ignored.
			if (this.BindingContext is ListeMemoViewModel _viewModel)
			{
				// This copies IsRefreshing once rather than binding it, and only when the list
				// sits directly inside a RefreshView; later changes to the view model's value are
				// not picked up by this line.
				if (MemoListeView.Parent is RefreshView refreshView) refreshView.IsRefreshing = _viewModel.IsRefreshing;

				// Runs on every binding context change, so each newly assigned view model is
				// passed, together with this page, to DisposeOnContentPageDispose.
				Bill.Core.Extensions.DisposeOnContentPageDispose(_viewModel, this);
			}
		}

		private object LoadMemoEntryTemplate()
		{
			var rootGrid = new Grid
			{
				Padding = new Thickness(5, 0, 15, 0),
				HeightRequest = 60,
				ColumnSpacing = 0,
				BackgroundColor = Color.White
			};
			// The three columns are a 30-wide checkbox column, a star column for the text content
			// and a 22-wide column for the delete icon and button.
			rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });
			rootGrid.ColumnDefinitions.Add(new ColumnDefinition());
			rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(22) });

			var checkBox = new CheckBox();
			checkBox.SetBinding(CheckBox.IsCheckedProperty, nameof(MemoEntryViewModel.IsSelected));
			var checkedBehavior = new EventToCommandBehavior();
			checkedBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "CheckedChanged");
			checkedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.IsSelectedChangedCommand", source: this));
			// The "." path passes the row's own item, not the page view model, as the command
			// parameter.
			checkedBehavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, new Binding("."));
			checkBox.Behaviors.Add(checkedBehavior);
			rootGrid.Children.Add(checkBox);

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

			// Created before the labels because CreateHiddenWhenFocusedTrigger needs a reference
			// to it; its layout and bindings are set further down.
			var memoEntry = new NoBorderEntry { StyleId = "MemoEntry" };

			var nameLabel = new Label
			{
				Padding = new Thickness(0, 0, 0, 3),
				VerticalOptions = LayoutOptions.Center,
				FontSize = FindResource<double>("FontSizeSubtitle1"),
				LineBreakMode = LineBreakMode.TailTruncation
			};
			// Paired with selectedNameLabel, which binds IsSelected without a converter and draws
			// the same name with a strikethrough.
			nameLabel.SetBinding(IsVisibleProperty, new Binding(nameof(MemoEntryViewModel.IsSelected), converter: FindResource<IValueConverter>("BoolToReversedBoolConverter")));
			nameLabel.SetBinding(Label.TextProperty, nameof(MemoEntryViewModel.EntryName));
			// Fades the label to zero opacity while the entry above it is focused, so the label
			// does not show through under the entry's text.
			nameLabel.Triggers.Add(CreateHiddenWhenFocusedTrigger(memoEntry));
			contentGrid.Children.Add(nameLabel);

			var selectedNameLabel = new Label
			{
				Padding = new Thickness(0, 0, 0, 3),
				VerticalOptions = LayoutOptions.Center,
				FontSize = FindResource<double>("FontSizeSubtitle1"),
				LineBreakMode = LineBreakMode.TailTruncation,
				TextDecorations = TextDecorations.Strikethrough
			};
			selectedNameLabel.SetBinding(IsVisibleProperty, nameof(MemoEntryViewModel.IsSelected));
			selectedNameLabel.SetBinding(Label.TextProperty, nameof(MemoEntryViewModel.EntryName));
			contentGrid.Children.Add(selectedNameLabel);

			var complementLabel = new Label
			{
				Padding = new Thickness(5, 3),
				VerticalOptions = LayoutOptions.Center,
				FontSize = FindResource<double>("FontSizeSubtitle1"),
				FontFamily = FindResource<string>("SemiBoldFont")
			};
			complementLabel.SetBinding(Label.TextProperty, nameof(MemoEntryViewModel.EntryComplement));
			complementLabel.Triggers.Add(CreateHiddenWhenFocusedTrigger(memoEntry));
			// Both complement frames occupy column 1 across both rows; which one shows is decided
			// by two separate view model flags, not by IsSelected.
			var complementFrame = CreateComplementFrame(nameof(MemoEntryViewModel.IsEntryComplementNormalVisible));
			complementFrame.Content = complementLabel;
			contentGrid.Children.Add(complementFrame);

			var strikethroughComplementLabel = new Label
			{
				Padding = new Thickness(5, 3),
				VerticalOptions = LayoutOptions.Center,
				FontSize = FindResource<double>("FontSizeSubtitle1"),
				FontFamily = FindResource<string>("SemiBoldFont"),
				TextDecorations = TextDecorations.Strikethrough
			};
			strikethroughComplementLabel.SetBinding(Label.TextProperty, nameof(MemoEntryViewModel.EntryComplement));
			var strikethroughComplementFrame = CreateComplementFrame(nameof(MemoEntryViewModel.IsEntryComplementStrikethroughVisible));
			strikethroughComplementFrame.Content = strikethroughComplementLabel;
			contentGrid.Children.Add(strikethroughComplementFrame);

			// Spanning both columns of row 0 makes the entry cover the name label and the
			// complement frame, so tapping the text area focuses it.
			Grid.SetColumnSpan(memoEntry, 2);
			memoEntry.VerticalOptions = LayoutOptions.Center;
			memoEntry.FontSize = FindResource<double>("FontSizeSubtitle1");
			memoEntry.BackgroundColor = Color.Transparent;
			// Transparent text keeps the labels underneath as the visible content; the focused
			// trigger added through the style switches the text to black only while editing.
			memoEntry.TextColor = Color.Transparent;
			memoEntry.Focused += MemoEntryFocused;
			memoEntry.Unfocused += MemoEntryUnfocused;
			memoEntry.SetBinding(IsVisibleProperty, new Binding(nameof(MemoEntryViewModel.IsSelected), converter: FindResource<IValueConverter>("BoolToReversedBoolConverter")));
			// TwoWay means typing writes straight into RawText on the item.
			memoEntry.SetBinding(Entry.TextProperty, new Binding(nameof(MemoEntryViewModel.RawText), BindingMode.TwoWay));
			var focusedTrigger = new Trigger(typeof(Entry))
			{
				Property = IsFocusedProperty,
				Value = true
			};
			focusedTrigger.Setters.Add(new Setter { Property = Entry.TextColorProperty, Value = Color.Black });
			var entryStyle = new Style(typeof(Entry));
			entryStyle.Triggers.Add(focusedTrigger);
			memoEntry.Style = entryStyle;
			var unfocusedBehavior = new EventToCommandBehavior();
			unfocusedBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "Unfocused");
			unfocusedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.ItemUnfocusedCommand", source: this));
			unfocusedBehavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, new Binding("."));
			memoEntry.Behaviors.Add(unfocusedBehavior);
			// Capped at 50 characters by the validator behavior.
			memoEntry.Behaviors.Add(new EntryLengthValidatorBehavior { MaxLength = 50 });
			contentGrid.Children.Add(memoEntry);

			var originLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
			// Row 1 is the auto-height second line; tapping anywhere on it sends the row item to
			// NavigateCommand.
			Grid.SetRow(originLayout, 1);
			var navigateGesture = new TapGestureRecognizer();
			navigateGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.NavigateCommand", source: this));
			navigateGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
			originLayout.GestureRecognizers.Add(navigateGesture);

			var originLabel = new Label { FontSize = FindResource<double>("FontSizeCaption") };
			originLabel.SetBinding(IsVisibleProperty, new Binding(nameof(MemoEntryViewModel.OriginText), converter: FindResource<IValueConverter>("LabelTextToVisibilityConverter")));
			originLabel.SetBinding(Label.TextProperty, nameof(MemoEntryViewModel.OriginText));
			// These two triggers color the origin text by the item's IsExpired value, bound by
			// string path rather than nameof.
			var notExpiredTrigger = new DataTrigger(typeof(Label))
			{
				Binding = new Binding("IsExpired"),
				Value = false
			};
			notExpiredTrigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = FindResource<object>("TormeliaPrimaryColor") });
			originLabel.Triggers.Add(notExpiredTrigger);
			var expiredTrigger = new DataTrigger(typeof(Label))
			{
				Binding = new Binding("IsExpired"),
				Value = true
			};
			expiredTrigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = FindResource<object>("ErrorColor") });
			originLabel.Triggers.Add(expiredTrigger);
			originLayout.Children.Add(originLabel);

			var infoImage = new Image
			{
				Margin = new Thickness(0, 0, 15, 0),
				WidthRequest = 13,
				HeightRequest = 15,
				VerticalOptions = LayoutOptions.Center,
				Source = "commun_info"
			};
			// The info icon appears only for items whose IsNavigable is true.
			infoImage.SetBinding(IsVisibleProperty, nameof(MemoEntryViewModel.IsNavigable));
			originLayout.Children.Add(infoImage);
			contentGrid.Children.Add(originLayout);

			rootGrid.Children.Add(contentGrid);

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
			rootGrid.Children.Add(deleteImage);

			var deleteButton = new Button
			{
				Margin = new Thickness(-10, 0),
				BackgroundColor = Color.Transparent
			};
			Grid.SetColumn(deleteButton, 2);
			deleteButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.DeleteItemCommand", source: this));
			deleteButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
			rootGrid.Children.Add(deleteButton);

			return rootGrid;
		}

		/// <summary>
		/// Builds a rounded frame in column 1 spanning both rows, shown according to the given
		/// boolean property path on the row item.
		/// </summary>
		private Frame CreateComplementFrame(string visibilityPath)
		{
			var frame = new Frame
			{
				Margin = new Thickness(5, 0, 0, 0),
				Padding = new Thickness(0),
				CornerRadius = 6,
				BackgroundColor = FindResource<Color>("TormeliaBackgroundColor"),
				HasShadow = false
			};
			Grid.SetColumn(frame, 1);
			Grid.SetRowSpan(frame, 2);
			frame.SetBinding(IsVisibleProperty, visibilityPath);
			return frame;
		}

		/// <summary>
		/// Static because it depends only on the given entry: the trigger binds to that entry's
		/// IsFocused and sets the owning label's Opacity to 0 while it is true.
		/// </summary>
		private static DataTrigger CreateHiddenWhenFocusedTrigger(Entry memoEntry)
		{
			var trigger = new DataTrigger(typeof(Label))
			{
				Binding = new Binding("IsFocused", source: memoEntry),
				Value = true
			};
			trigger.Setters.Add(new Setter { Property = OpacityProperty, Value = 0d });
			return trigger;
		}

		/// <summary>
		/// Looks in the page's own Resources first, then falls back to
		/// Application.Current.Resources; a key missing from both, or a value of the wrong type,
		/// makes the lookup or the cast throw.
		/// </summary>
		private T FindResource<T>(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
			{
				return (T)value;
			}

			return (T)Application.Current.Resources[key];
		}
	}
}
