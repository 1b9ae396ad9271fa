/*
 * Validates an Entry as an email address when it loses focus, or when ManualVerification is
 * called. The result is shown on optional description and error labels, on EntryExtended's error
 * flag, and through OnIsValidChanged. The IsValid setter runs the UI update even when the value
 * does not change, so every check repaints the labels and raises the event. ManualVerification
 * needs the behavior to be attached first, because it reads the stored entry.
 */
using System;
using Bill.Controls;
using Bill.Utils.Helpers;
using Xamarin.Forms;

namespace Bill.Behaviors
{
    public class EmailValidatorBehavior : BehaviorBase<Entry>
    {
        private Entry _targetEntry;
        private bool _isValid;
        public event EventHandler<bool> OnIsValidChanged;

        public bool IsValid
        {
            get => _isValid;
            set
            {
                _isValid = value;
                IsValidChanged();
            }
        }

        public bool IsRequired { get; set; }

        public string EmailErrorMessage { get; set; }

        public string MandatoryErrorMessage { get; set; }

        public Label LabelDescription { get; set; }

        public Label LabelErrorMessage { get; set; }


        protected override void OnAttachedTo(Entry bindable)
        {
            _targetEntry = bindable;
            bindable.Unfocused += Bindable_Unfocused;
            base.OnAttachedTo(bindable);
        }

        private void Bindable_Unfocused(object sender, FocusEventArgs e)
        {
            ManualVerification();
        }

        public void ManualVerification()
        {
            var entryValue = _targetEntry.Text;
            // Empty or whitespace text passes only when the field is not required; in every other
            // case MailHelper decides, with null text passed as empty. E.g. IsRequired false and "
            // " gives true, while IsRequired true and "" gives MailHelper.Validate("").
            IsValid = (!IsRequired && string.IsNullOrWhiteSpace(entryValue))
                      || MailHelper.Validate(entryValue ?? string.Empty);
        }

        private void IsValidChanged()
        {
            var entryValue = _targetEntry.Text;

            // Blank text gets the mandatory message and any other invalid text gets the email
            // message. When the value is valid the text is left alone and the label is only hidden
            // below.
            if (LabelErrorMessage != null && !IsValid && string.IsNullOrWhiteSpace(entryValue))
            {
                LabelErrorMessage.Text = MandatoryErrorMessage;
            }
            else if (LabelErrorMessage != null && !IsValid)
            {
                LabelErrorMessage.Text = EmailErrorMessage;
            }

            // Color.Default restores the platform's normal color once the input is valid.
            var isValidColor = IsValid
                               ? Color.Default
                               : Color.Red;

            if (LabelDescription != null)
            {
                LabelDescription.TextColor = isValidColor;
            }

            if (LabelErrorMessage != null)
            {
                LabelErrorMessage.TextColor = isValidColor;
                LabelErrorMessage.IsVisible = !IsValid;
            }

            if (_targetEntry is EntryExtended entryExtended)
            {
                entryExtended.IsError = !IsValid;
            }

            OnIsValidChanged?.Invoke(this,
                IsValid);
        }


        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.Unfocused -= Bindable_Unfocused;
            base.OnDetachingFrom(bindable);
        }
    }
}
