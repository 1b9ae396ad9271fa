/*
 * Checks an Entry's length against MinLength, MaxLength and IsMandatory when it loses focus or
 * when ManualVerification is called. The result is shown on optional labels and on EntryExtended's
 * error flag. While the user types, it also undoes any edit that goes past a positive MaxLength.
 */
using Bill.Controls;
using Xamarin.Forms;

namespace Bill.Behaviors
{
    public class FieldLengthValidatorBehavior : BehaviorBase<Entry>
    {
        public int MaxLength { get; set; }

        public int MinLength { get; set; }

        public bool IsMandatory { get; set; }

        public string FieldLengthErrorMessage { get; set; }

        public string IsMandatoryErrorMessage { get; set; }

        public Label LabelDescription { get; set; }

        public Label LabelErrorMessage { get; set; }


        protected override void OnAttachedTo(Entry bindable)
        {
            bindable.Unfocused += Bindable_Unfocused;
            bindable.TextChanged += HandleTextChanged;
            base.OnAttachedTo(bindable);
        }

        private void Bindable_Unfocused(object sender, FocusEventArgs e)
        {
            ManualVerification((Entry)sender);
        }

        public void ManualVerification(Entry control)
        {
            var currentValue = control.Text ?? string.Empty;
            // Empty text overrides MinLength and is valid unless the field is mandatory. E.g. with
            // MinLength 3 and not mandatory, "" is valid, "ab" is invalid and "abc" is valid.
            var isValidByLength = currentValue.Length >= MinLength;

            if (!IsMandatory &&
                currentValue.Length == 0)
            {
                isValidByLength = true;
            }

            if (IsMandatory &&
                currentValue.Length == 0)
            {
                isValidByLength = false;
            }

            // A MaxLength below 1 means there is no upper bound. Otherwise the length may reach
            // MaxLength but not go past it: MaxLength 10 accepts 10 characters and rejects 11.
            if (MaxLength >= 1)
            {
                isValidByLength = isValidByLength && currentValue.Length < MaxLength + 1;
            }

            // The error text is set only on failure; on success the label is hidden below instead.
            if (!isValidByLength && LabelErrorMessage != null)
            {
                LabelErrorMessage.Text = FieldLengthErrorMessage;
            }

            var isValidColor = isValidByLength
                               ? Color.Default
                               : Color.Red;

            if (LabelDescription != null)
            {
                LabelDescription.TextColor = isValidColor;
            }

            if (LabelErrorMessage != null)
            {
                LabelErrorMessage.TextColor = isValidColor;
                LabelErrorMessage.IsVisible = !isValidByLength;
            }

            if (control is EntryExtended entryExtended)
            {
                entryExtended.IsError = !isValidByLength;
            }
        }

        private void HandleTextChanged(object sender,
            TextChangedEventArgs e)
        {
            var entry = (Entry)sender;

            if (entry == null)
            {
                return;
            }
            
            // Only a positive MaxLength limits typing, which matches the bound used in
            // ManualVerification.
            if (entry.Text != null && MaxLength > 0 && entry.Text.Length > MaxLength)
            {
                // Unsubscribing around the restore stops the write-back from raising this handler
                // again.
                entry.TextChanged -= HandleTextChanged;
                entry.Text = e.OldTextValue;
                entry.TextChanged += HandleTextChanged;
            }
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.Unfocused -= Bindable_Unfocused;
            bindable.TextChanged -= HandleTextChanged;
        }
    }
}
