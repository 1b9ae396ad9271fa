/*
 * Shows each entry of the ItemsSource dictionary as a button whose text is the value and whose
 * BindingContext is the key, and keeps SelectedItem in step with the tapped button. Any change to
 * ItemsSource rebuilds all buttons, styling each from the current SelectedItem. A tap writes
 * SelectedItem, and the SelectedItem change callback restyles every button. Styles are looked up
 * by key in the control's Resources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Bill.Controls
{
    /// <summary>
    /// A control similar to <see cref="Picker"/> with the difference that its displayed as row of buttons with selectable items
    /// </summary>
    public partial class SelectionPicker : StackLayout
    {
        private const string DefaultStyleKey = "DefaultButtonStyle";
        /// <summary>
        /// Any button that lays out narrower than this gets its WidthRequest raised to this value.
        /// </summary>
        private const int MinimalWidth = 60;
        /// <summary>
        /// While true, which is the default, tapping the selected button keeps it selected; while
        /// false, the same tap clears the selection.
        /// </summary>
        public static readonly BindableProperty IsMandatoryProperty =
            BindableProperty.Create(nameof(IsMandatory), typeof(bool), typeof(SelectionPicker), true, defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IReadOnlyDictionary<object, string>), typeof(SelectionPicker), null, BindingMode.OneWay, propertyChanged: ItemsChanged);

        public static readonly BindableProperty SelectedItemProperty =
            BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SelectionPicker), null, BindingMode.TwoWay, propertyChanged: SelectedItemChanged);

        public bool IsMandatory
        {
            get => (bool)GetValue(IsMandatoryProperty);
            set => SetValue(IsMandatoryProperty, value);
        }

        public IReadOnlyDictionary<object, string> ItemsSource
        {
            get => (IReadOnlyDictionary<object, string>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public SelectionPicker()
        {
            InitializeComponent();
        }

        private static void ItemsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((SelectionPicker)bindable).BuildControls();
        }

        private void BuildControls()
        {
            Children.Clear();

            // A null ItemsSource leaves the picker empty. The initial style is picked by comparing
            // each key with SelectedItem, so a selection set before the items appears at once.
            foreach (var tuple in ItemsSource ?? new Dictionary<object, string>())
            {
                var control = new Button
                {
                    Text = tuple.Value,
                    Style = (Style)Resources[tuple.Key.Equals(SelectedItem) ? "SelectedButtonStyle" : DefaultStyleKey],
                    BindingContext = tuple.Key
                };
                
                control.SizeChanged += ItemButtonSizeChanged;
                control.Clicked += SelectionItemTapped;

                Children.Add(control);
            }
        }

        private void ItemButtonSizeChanged(object sender, EventArgs e)
        {
            var button = (Button)sender;

            // For example, a measured width of 45 sets WidthRequest to 60, and the layout pass
            // that follows reports a width that passes this check.
            if (button.Width < MinimalWidth)
            {
                button.WidthRequest = MinimalWidth;
            }
        }

        private void SelectionItemTapped(object sender, EventArgs e)
        {
            var selectedButton = (Button)sender;
            // A selection is cleared only when the tapped button is already selected and
            // IsMandatory is false; every other tap selects the tapped button's key.
            if (SelectedItem != null && SelectedItem.Equals(selectedButton.BindingContext) && !IsMandatory)
            {
                selectedButton.Style = (Style)Resources[DefaultStyleKey];
                SelectedItem = null;
            }
            else
            {
                SelectedItem = selectedButton.BindingContext;
            }
        }

        private static void SelectedItemChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var picker = (SelectionPicker)bindable;
            // When SelectedItem is null, no key equals it, so every button gets the default style.
            var buttons = picker.Children.OfType<Button>().ToList();

            foreach (var item in buttons)
            {
                if (item.BindingContext.Equals(picker.SelectedItem))
                {
                    item.Style = (Style)picker.Resources["SelectedButtonStyle"];
                }
                else
                {
                    item.Style = (Style)picker.Resources[DefaultStyleKey];
                }

                // Every button's corner radius is set to 6 on each selection change, whichever
                // style it received.
                item.CornerRadius = 6;
            }
        }
    }
}
