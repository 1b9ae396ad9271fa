/*
 * Builds the visible selection control from the Items dictionary and rebuilds it each time Items
 * changes. The total length of the item texts decides which control is used: short sets get a
 * SelectionPickerControl, and longer ones get a PickerControl filled with the items, with a blank
 * first entry unless the field is mandatory. SelectedItem, SelectedImage, MarginFrame and
 * IsMandatory are read only during a build, so values set after Items take effect only on the next
 * Items change.
 */
using Bill.Controls.Form.Internal;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Bill.Controls.Form
{
    public class FormSelectionPicker : FormElement
    {
        public static readonly BindableProperty MarginFrameProperty = BindableProperty.Create(nameof(MarginFrame), typeof(Thickness), typeof(FormSelectionPicker), default(Thickness));

        public static readonly BindableProperty ItemsProperty = BindableProperty.Create(nameof(Items), typeof(Dictionary<object, string>), typeof(FormSelectionPicker), default(Dictionary<object, string>), BindingMode.TwoWay, propertyChanged: ItemsChanged);
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(FormSelectionPicker), default(object), BindingMode.TwoWay);
        public static readonly BindableProperty SelectedImageProperty = BindableProperty.Create(nameof(SelectedImage), typeof(String), typeof(FormSelectionPicker), default(String));

        private bool _isMandatory = false;

        /// <summary>
        /// Each assignment of true with a non-empty Title appends another asterisk; setting false
        /// leaves any earlier asterisk in place.
        /// </summary>
        public bool IsMandatory { get => _isMandatory; set { _isMandatory = value; if (_isMandatory && !string.IsNullOrEmpty(Title)) Title += "*"; OnPropertyChanged(nameof(IsMandatory)); } }

        public Thickness MarginFrame { get => (Thickness)GetValue(MarginFrameProperty); set => SetValue(MarginFrameProperty, value); }

        public Dictionary<object, string> Items { get => (Dictionary<object, string>)GetValue(ItemsProperty); set => SetValue(ItemsProperty, value); }

        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }

        public string SelectedImage { get => (String)GetValue(SelectedImageProperty); set => SetValue(SelectedImageProperty, value); }

        /// <summary>
        /// Weighted text length at or above which the drop-down PickerControl is used instead of
        /// the compact control.
        /// </summary>
        public int MinCharacterLargeAmountMode { get; set; } = 40;

        public FormSelectionPicker()
        {
            // Items is still null here, so this call returns without adding a control.
            DisplayControl();
        }

        static void ItemsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var label = (FormSelectionPicker)bindable;
            label.DisplayControl();
        }

        private void DisplayControl()
        {
            // With no items, any control set earlier stays in place.
            if (Items == null ||
                !Items.Any())
                return;

            var lengthString = Items.Sum(item => item.Value.Length);
            // Each item adds two to its text length; for "Yes" and "No" this gives 3 + 2 + 2 * 2 =
            // 9, which is below the default 40, so the compact control is chosen.
            var lenthMinusSpaseText = lengthString + (Items.Count * 2);

            if (lenthMinusSpaseText < MinCharacterLargeAmountMode)
            {
                // Nothing is passed to this control here beyond the binding context that
                // SetMainControl assigns.
                var control = new SelectionPickerControl();
                SetMainControl(control);
                return;
            }

            var itemSource = new List<KeyValuePair<object, string>>();

            // The empty key and empty text form a first choice that stands for no selected item.
            if (!IsMandatory)
                itemSource.Add(new KeyValuePair<object, string>(string.Empty, string.Empty));

            itemSource.AddRange(Items.ToList());

            var control2 = new PickerControl
            {
                ItemsSource = itemSource,
            };

            if (SelectedItem != null)
                control2.SetSelectedIndex(SelectedItem);

            if (SelectedImage != null)
                control2.SetSelectedImage(SelectedImage);

            control2.SetMarginImage(MarginFrame);

            SetMainControl(control2);
        }
    }
}
