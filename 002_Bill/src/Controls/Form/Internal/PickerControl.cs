/*
 * Maps between keys and picker rows. The picker shows each pair's Value, and picking a row writes
 * that pair's Key to SelectedItem, which is bound two-way to the binding context's SelectedItem.
 * Going from key to row is not automatic: SetSelectedIndex must be called to show the row of a
 * given key.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace Bill.Controls.Form.Internal
{
    /// <summary>
    /// The dropdown form of FormSelectionPicker: a picker of the options' texts with an image on
    /// its right; the key of the chosen option goes to the FormSelectionPicker's SelectedItem
    /// (its binding context).
    /// </summary>
    public class PickerControl : Grid
    {
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(PickerControl), null, BindingMode.TwoWay);

        private readonly Picker _picker;
        private readonly Image _image;
        /// <summary>
        /// The list is never null, because the ItemsSource setter replaces null with an empty list.
        /// </summary>
        private List<KeyValuePair<object, string>> _itemsSource = new List<KeyValuePair<object, string>>();

        public PickerControl()
        {
            _picker = new Picker { ItemDisplayBinding = new Binding("Value") };
            _picker.SelectedIndexChanged += (sender, e) =>
            {
                // The bounds check skips the -1 of "no selection" and any index beyond the list,
                // and SelectedItem keeps its value in those cases.
                if (_picker.SelectedIndex >= 0 && _picker.SelectedIndex < _itemsSource.Count)
                {
                    SelectedItem = _itemsSource[_picker.SelectedIndex].Key;
                }
            };
            _image = new Image { HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Center, InputTransparent = true };

            Children.Add(_picker);
            Children.Add(_image);
            // The binding has no source, so it follows the binding context; that is how a pick
            // reaches the FormSelectionPicker's SelectedItem.
            SetBinding(SelectedItemProperty, new Binding(nameof(FormSelectionPicker.SelectedItem), BindingMode.TwoWay));
        }

        public List<KeyValuePair<object, string>> ItemsSource
        {
            get => _itemsSource;
            set
            {
                _itemsSource = value ?? new List<KeyValuePair<object, string>>();
                // The picker is given the same list object, so its row indices line up with the
                // lookups in SelectedIndexChanged and SetSelectedIndex.
                _picker.ItemsSource = _itemsSource;
            }
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        /// <summary>
        /// Shows the option whose key is selectedKey.
        /// </summary>
        public void SetSelectedIndex(object selectedKey)
        {
            // FindIndex returns -1 when no key matches, and that clears the picker's selection;
            // Equals also treats two null keys as a match.
            _picker.SelectedIndex = _itemsSource.FindIndex(item => Equals(item.Key, selectedKey));
        }

        public void SetSelectedImage(string image)
        {
            _image.Source = image;
        }

        public void SetMarginImage(Thickness margin)
        {
            _image.Margin = margin;
        }
    }
}
