/*
 * Holds one field of the account's personal-data screen: its shown value, validation settings, an
 * optional pick-list and the value captured at construction. Assigning ReadingModeValue re-runs
 * the optional custom check and raises ReadingModeValueChanged, but only when SetDataBoundProperty
 * returns true. RollbackValue restores the constructor value through that same setter, so a
 * rollback also re-validates and notifies.
 */
using System;
using System.Collections.Generic;
using Bill.Data;
using Bill.UI.Helpers;
using Bill.Utils.Helpers;
using GalaSoft.MvvmLight.Command;
using Xamarin.Forms;

namespace Bill.UI.Compte.PersonalData
{
    public class AccountPersonnalDataItemViewModel : ViewModelBase
    {
        /// <summary>
        /// Set once in the constructor and never reassigned, so every rollback returns to the same
        /// value.
        /// </summary>
        private string _rollbackValue;
        private string _readingModeValue;

        public string Title { get; set; }
        public string ReadingModeValue
        {
            get => _readingModeValue;
            set
            {
                if (SetDataBoundProperty(ref _readingModeValue, value))
                {
                    if (CustomValidationFunc != null)
                    {
                        CustomValidation = CustomValidationFunc(_readingModeValue);
                        // CustomValidation has a private setter that raises nothing, so its change
                        // is announced here.
                        OnPropertyChanged(nameof(CustomValidation));
                    }
                    ReadingModeValueChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }
        public bool IsMandatory { get; set; }
        public bool IsEditable { get; set; }
        public bool IsTextField { get; set; }
        public Keyboard Keyboard { get; set; } = Keyboard.Default;
        public Func<string, bool> CustomValidationFunc { get; set; }
        public string CustomValidationMessage { get; set; }
        /// <summary>
        /// Starts true so a field with no CustomValidationFunc, or one not yet edited, counts as
        /// valid.
        /// </summary>
        public bool CustomValidation { get; private set; } = true;
        /// <summary>
        /// int.MaxValue leaves the length unlimited unless a caller sets a limit.
        /// </summary>
        public int MaxLength { get; set; } = int.MaxValue;
        public string FieldLengthErrorMessage { get; set; }
        public Dictionary<object, string> SelectorItems { get; set; }
        public string SelectorCode { get; set; }
        /// <summary>
        /// Each read builds a new Command.
        /// </summary>
        public Command TapNotEditableImageCommand => new Command(TapNotEditableImage);
        public event EventHandler ReadingModeValueChanged;
        
        public AccountPersonnalDataItemViewModel(string rollbackValue)
        {
            _rollbackValue = rollbackValue;
        }

        public void RollbackValue()
        {
            // For pick-list fields the stored rollback value is a selector code, not display text,
            // so the shown text is looked up from SelectorItems; a null code or one missing there
            // is shown as its raw value.
            if (SelectorCode != null)
            {
                // If the rollback value is null, SelectorCode becomes null and later rollbacks
                // take the plain-text branch.
                SelectorCode = _rollbackValue;
                ReadingModeValue = SelectorCode != null && SelectorItems.TryGetValue(SelectorCode, out var selectorText) ? selectorText : _rollbackValue;
            }
            else
                ReadingModeValue = _rollbackValue;
        }

        private void TapNotEditableImage()
        {
            // Shows a fixed information message with an empty title.
            MessageHelper.DisplayInformation(string.Empty, TextResources.Compte_InfoPerso_Blocage);
        }
    }
}
