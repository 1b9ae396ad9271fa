/*
 * A horizontal selector that shows one ScrollableSelectorItemView per string in ItemsSource, keeps
 * one of them selected and scrolls it to the centre. Each view's BindingContext is a Step carrying
 * an IsSelected flag. The control keeps those Steps in _bindingList in the same order as the views
 * in _stackContainer. A tap goes from a Step's TapCommand to CellTapped, which moves the selection
 * and writes SelectedIndex back through the two-way binding. An outside change to SelectedIndex
 * reaches the same ChangeSelectedAndScroll through SelectedIndexChanged.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Bill.Business.Utils.Helpers;
using Bill.Utils.Extensions;
using Xamarin.Forms;

namespace Bill.Controls.ScrollableSelector
{
    public class ScrollableSelectorControl : ScrollView
    {
        private const int AnimationDuration = 400;
        /// <summary>
        /// Assigning a different list rebuilds every item view. Adding to or removing from the same
        /// List instance raises nothing, because the property value itself does not change.
        /// </summary>
        public static BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemsSource", typeof(List<string>),
            typeof(ScrollableSelectorControl), null, BindingMode.OneWay, null, ItemsSourceChanged);

        /// <summary>
        /// Defaults to 0 and binds two-way, so taps push the new index out to the bound source.
        /// </summary>
        public static BindableProperty SelectedIndexProperty = BindableProperty.Create("SelectedIndex", typeof(int),
            typeof(ScrollableSelectorControl), 0, BindingMode.TwoWay, null, SelectedIndexChanged);

        public List<string> ItemsSource
        {
            get => (List<string>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }
        
        private static void SelectedIndexChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ScrollableSelectorControl)bindable;
            var newValueInt = (int)newValue;
            // An index outside the built children is ignored, including when SelectedIndex is set
            // before ItemsSource; the rebuild applies it later.
            if (newValueInt < 0 || newValueInt >= control._stackContainer.Children.Count)
            {
                return;
            }
            var itemTapped = (Step)control._stackContainer.Children[newValueInt].BindingContext;
            control.ChangeSelectedAndScroll(itemTapped, newValueInt);
        }
        
        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        /// <summary>
        /// Steps for the current items, index-aligned with _stackContainer.Children.
        /// BuildCarouselStep replaces both together.
        /// </summary>
        private List<Step> _bindingList;
        private StackLayout _stackContainer;

        public ScrollableSelectorControl()
        {
            HorizontalScrollBarVisibility = ScrollBarVisibility.Never;
            Orientation = ScrollOrientation.Horizontal;
            // Building once here gives an empty container, so _stackContainer is never null when
            // SelectedIndexChanged reads it.
            BuildCarouselStep();
        }

        private static void ItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ScrollableSelectorControl)bindable).BuildCarouselStep();
        }

        private void BuildCarouselStep()
        {
            // Rebuilt from scratch for each new source. An empty source shows an empty container.
            _bindingList = new List<Step>();
            _stackContainer = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(24, 0),
                Spacing = 10
            };
            
            Content = _stackContainer;

            if (ItemsSource == null || !ItemsSource.Any())
            {
                return;
            }
            
            var max = ItemsSource.Count;
            for (var i = 0; i < max; i++)
            {
                // Only the first step starts selected, which gives ChangeSelectedAndScroll exactly
                // one selected step to clear.
                var step = new Step(i == 0, ItemsSource[i], this);
                _bindingList.Add(step);
                var stepView = new ScrollableSelectorItemView
                {
                    BindingContext = step
                };
                _stackContainer.Children.Add(stepView);
            }

            // Deferred so the new layout exists before the scroll. A SelectedIndex outside the new
            // item count leaves the first item selected.
            ThreadHelper.InvokeOnUIThread(() =>
            {
                if (SelectedIndex < 0 || SelectedIndex >= _stackContainer.Children.Count)
                {
                    return;
                }
                var selectedStepView = (Step)_stackContainer.Children[SelectedIndex].BindingContext;
                ChangeSelectedAndScroll(selectedStepView, SelectedIndex);
            });
        }

        internal void CellTapped(Step tappedItem)
        {
            // With duplicate labels this returns the first match, so the scroll targets the first
            // such item. SelectedIndex below comes from a reference match and is the tapped one.
            var newIndex = ItemsSource.FindIndex(j => j == tappedItem.Label);
            ChangeSelectedAndScroll(tappedItem, newIndex);
            
            // SelectedIndexChanged fires only when the value differs, and then runs
            // ChangeSelectedAndScroll a second time for the tapped step.
            SelectedIndex = _bindingList.FindIndex(j => ReferenceEquals(j, tappedItem));
        }

        private void ChangeSelectedAndScroll(Step newSelectedBinding, int newIndex)
        {
            // Requires a selected step in _bindingList and a newIndex within the children. The old
            // flag is cleared before the new one is set, so reselecting the same step leaves it
            // selected. AnimationDuration is in milliseconds.
            _bindingList.Find(j => j.IsSelected).IsSelected = false;
            this.ScrollToWithDuration(_stackContainer.Children[newIndex], AnimationDuration, ScrollToPosition.Center);
            _bindingList.Find(j => ReferenceEquals(j, newSelectedBinding)).IsSelected = true;
        }
    }
    
    /// <summary>
    /// Step helper class. Used to store the IsSelected flag.
    /// </summary>
    public class Step: INotifyPropertyChanged
    {
        private readonly ScrollableSelectorControl _control;
        
        private bool _isSelected;
        
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// A new Command is made on every read. It forwards its command parameter, not this Step,
        /// to the control.
        /// </summary>
        public Command<Step> TapCommand => new Command<Step>(CellTapped);
        
        public Step(bool isSelected, string label, ScrollableSelectorControl control)
        {
            _control = control;
            IsSelected = isSelected;
            Label = label;
        }

        private void CellTapped(Step itemTapped)
        {
            _control.CellTapped(itemTapped);
        }

        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        
        /// <summary>
        ///  Item selected.
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }
        public string Label { get; }
    }
}
