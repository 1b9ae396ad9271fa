using Xamarin.Forms;

namespace Bill.Controls.Form.Internal
{
    /// <summary>
    /// The inline form of FormSelectionPicker: its options side by side (SelectionPicker), bound to
    /// the FormSelectionPicker it is placed in (its binding context).
    /// </summary>
    public class SelectionPickerControl : SelectionPicker
    {
        public SelectionPickerControl()
        {
            SetBinding(ItemsSourceProperty, new Binding(nameof(FormSelectionPicker.Items)));
            SetBinding(SelectedItemProperty, new Binding(nameof(FormSelectionPicker.SelectedItem), BindingMode.TwoWay));
            SetBinding(IsMandatoryProperty, new Binding(nameof(FormSelectionPicker.IsMandatory)));
        }
    }
}
