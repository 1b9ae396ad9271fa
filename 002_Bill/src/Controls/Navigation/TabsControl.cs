/*
 * Shows a tab strip over a content area in a two-row grid: row 0 holds one tappable header per
 * visible item, and row 1 holds the selected item's view. Items is the single source of tabs. Its
 * change handler hands each new item the control's binding context and listens to that item's
 * property changes. It then shows item 0 when nothing is displayed yet, or rebuilds the headers.
 * The headers are rebuilt from scratch on every change, and tapping a header calls SelectTab with
 * animation, which raises OnViewDisplayCompleted once the view is up.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;

namespace Bill.Controls.Navigation
{
    /// <summary>
    /// Tabs inside a page: a row of headers (one per visible item) over the selected item's
    /// view. OnViewDisplayCompleted gives the index of the item just shown.
    /// </summary>
    public class TabsControl : Grid
    {
        /// <summary>
        /// Resizes row 0, the header strip. The constructor creates that row, and the callback
        /// indexes it directly.
        /// </summary>
        public static readonly BindableProperty TabsHeightProperty = BindableProperty.Create(nameof(TabsHeight), typeof(double), typeof(TabsControl), 40d, propertyChanged: (b, o, n) => ((TabsControl)b).RowDefinitions[0].Height = new GridLength((double)n));
        /// <summary>
        /// Colors only the header strip; the content row keeps its own background.
        /// </summary>
        public static readonly BindableProperty TabsBackgroundColorProperty = BindableProperty.Create(nameof(TabsBackgroundColor), typeof(Color), typeof(TabsControl), Color.Default, propertyChanged: (b, o, n) => ((TabsControl)b)._headers.BackgroundColor = (Color)n);
        /// <summary>
        /// The indicator color is copied into each header's bar when the headers are built, so a
        /// change must rebuild them to take effect.
        /// </summary>
        public static readonly BindableProperty IndicatorColorProperty = BindableProperty.Create(nameof(IndicatorColor), typeof(Color), typeof(TabsControl), Color.Default, propertyChanged: (b, o, n) => ((TabsControl)b).UpdateHeaders());

        /// <summary>
        /// Holds one star-width column per visible item, so the headers share the width evenly;
        /// UpdateHeaders rebuilds it.
        /// </summary>
        private readonly Grid _headers = new Grid { ColumnSpacing = 0, RowSpacing = 0 };
        private readonly ContentView _content = new ContentView();
        /// <summary>
        /// A position in Items, counting hidden items too, so it can differ from the header column.
        /// It starts at 0.
        /// </summary>
        private int _selectedIndex;

        /// <summary>
        /// The argument is the item's index in Items. With animation this is raised only after the
        /// fade has finished.
        /// </summary>
        public event EventHandler<int> OnViewDisplayCompleted;

        public TabsControl()
        {
            RowSpacing = 0;
            // The header row starts at TabsHeight (default 40); the star row gives all remaining
            // height to the content.
            RowDefinitions.Add(new RowDefinition { Height = new GridLength(TabsHeight) });
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            Children.Add(_headers, 0, 0);
            Children.Add(_content, 0, 1);

            // Items has no setter, so this one subscription sees every later add, remove and
            // reset.
            Items = new ObservableCollection<TabsControlItemView>();
            Items.CollectionChanged += OnItemsChanged;
        }

        public double TabsHeight
        {
            get => (double)GetValue(TabsHeightProperty);
            set => SetValue(TabsHeightProperty, value);
        }

        public Color TabsBackgroundColor
        {
            get => (Color)GetValue(TabsBackgroundColorProperty);
            set => SetValue(TabsBackgroundColorProperty, value);
        }

        public Color IndicatorColor
        {
            get => (Color)GetValue(IndicatorColorProperty);
            set => SetValue(IndicatorColorProperty, value);
        }

        public ObservableCollection<TabsControlItemView> Items { get; }

        public int SelectedIndex => _selectedIndex;

        /// <summary>
        /// Shows the item at index; with animated the new view fades in.
        /// </summary>
        public async void SelectTab(int index, bool animated)
        {
            // An out-of-range index changes nothing and raises no event.
            if (index < 0 || index >= Items.Count)
            {
                return;
            }

            _selectedIndex = index;
            var view = Items[index].View;
            _content.Content = view;
            // Rebuilds the headers so the bold title and the indicator bar move to the new
            // selection.
            UpdateHeaders();

            if (animated && view != null)
            {
                // Resets the opacity first, so a view shown before fades in again from invisible
                // over 250 ms.
                view.Opacity = 0;
                await view.FadeTo(1, 250);
            }

            // Without animation this runs before SelectTab returns. With animation the caller has
            // already resumed at the await.
            OnViewDisplayCompleted?.Invoke(this, index);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Items are not children of the grid, so they do not inherit the context by
            // themselves; each one is handed it here.
            foreach (var item in Items)
            {
                SetInheritedBindingContext(item, BindingContext);
            }
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (TabsControlItemView item in e.NewItems)
                {
                    // A new item gets the current context at once, so its Title and View bindings
                    // resolve without waiting for the next context change.
                    SetInheritedBindingContext(item, BindingContext);
                    item.PropertyChanged += OnItemPropertyChanged;
                }
            }

            if (e.OldItems != null)
            {
                foreach (TabsControlItemView item in e.OldItems)
                {
                    item.PropertyChanged -= OnItemPropertyChanged;
                }
            }

            // Selects item 0 only while nothing is shown. If three items are added one by one, the
            // first add selects item 0 and the next two only rebuild the headers. If item 0 has no
            // View, the content stays empty and each later add selects item 0 again.
            if (_content.Content == null && Items.Count > 0)
            {
                SelectTab(0, false);
            }
            else
            {
                UpdateHeaders();
            }
        }

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the selected item's new View is swapped in at once; the other items are read
            // when they are selected.
            if (e.PropertyName == TabsControlItemView.ViewProperty.PropertyName && Items.IndexOf((TabsControlItemView)sender) == _selectedIndex)
            {
                _content.Content = ((TabsControlItemView)sender).View;
            }

            UpdateHeaders();
        }

        private void UpdateHeaders()
        {
            _headers.Children.Clear();
            _headers.ColumnDefinitions.Clear();

            var column = 0;
            // i indexes Items, while column counts only visible items. With A, hidden B and C, C
            // sits in column 1 but tapping it selects index 2.
            for (int i = 0; i < Items.Count; i++)
            {
                var item = Items[i];
                if (!item.IsVisible)
                {
                    continue;
                }

                // A per-iteration copy, so each tap command keeps its own index.
                var index = i;
                var isSelected = index == _selectedIndex;
                _headers.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var header = new Grid { RowSpacing = 0 };
                header.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                // A fixed 2-unit row under the title for the selection bar.
                header.RowDefinitions.Add(new RowDefinition { Height = new GridLength(2) });
                header.Children.Add(new Label
                {
                    Text = item.Title,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontAttributes = isSelected ? FontAttributes.Bold : FontAttributes.None
                }, 0, 0);
                // Every header gets a bar, but only the selected one is visible, so all headers
                // keep the same layout.
                header.Children.Add(new BoxView { Color = IndicatorColor, IsVisible = isSelected }, 0, 1);
                header.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => SelectTab(index, true)) });

                _headers.Children.Add(header, column++, 0);
            }
        }
    }
}
