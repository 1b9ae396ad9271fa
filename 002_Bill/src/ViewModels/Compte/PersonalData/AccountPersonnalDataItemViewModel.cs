/*
 * Holds one field of the personal-data form: a displayed value, an optional validation re-checked
 * on every change, and a rollback value that RollbackValue restores. Selector fields keep a code
 * in SelectorCode and show the matching text from SelectorItems, while text fields show the value
 * itself. Every change to the value raises ReadingModeValueChanged so the owning form can react.
 */
using Bill.Business.Resources;
using Bill.Business.Utils.Helpers;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using static Bill.Business.Resources.TextResources;

namespace Bill.ViewModels.Compte.PersonalData
{
    public class AccountPersonnalDataItemViewModel : ViewModelBase
    {
        #region Fields

        private string _rollbackValue;
        private string _readingModeValue;

        #endregion

        #region Constructor

        /// <summary>
        /// The rollback value is fixed for the item's lifetime, so RollbackValue always restores
        /// this same string.
        /// </summary>
        public AccountPersonnalDataItemViewModel(string rollbackValue)
        {
            _rollbackValue = rollbackValue;
        }

        #endregion
        #region Properties

        public string Title { get; set; }

        public string ReadingModeValue
        {
            get => _readingModeValue;
            set
            {
                // Validation and the event run only when the setter actually changed the value, so
                // assigning the same string twice raises nothing.
                if (SetDataBoundProperty(ref _readingModeValue, value))
                {
                    // Set validity status
                    if (CustomValidationFunc != null)
                    {
                        // CustomValidation has a private setter that sends no notification of its
                        // own, hence the explicit OnPropertyChanged. With no function set, it
                        // keeps its default of true.
                        CustomValidation = CustomValidationFunc(_readingModeValue);
                        OnPropertyChanged(nameof(CustomValidation));
                    }

                    ReadingModeValueChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public Keyboard Keyboard { get; set; } = Keyboard.Default;
        public bool IsMandatory { get; set; }
        public bool CustomValidation { get; private set; } = true;
        /// <summary>
        /// With int.MaxValue as the default, there is no practical length limit unless a caller
        /// sets one.
        /// </summary>
        public int MaxLength { get; set; } = int.MaxValue;
        public Func<string, bool> CustomValidationFunc { get; set; }
        public string CustomValidationMessage { get; set; }
        public string FieldLengthErrorMessage { get; set; }
        public bool IsEditable { get; set; }
        public bool IsTextField { get; set; }

        public Dictionary<object, string> SelectorItems { get; set; }
        public string SelectorCode { get; set; }

        #endregion

        #region Events

        public event EventHandler ReadingModeValueChanged;

        #endregion

        #region Commands

        public Command TapNotEditableImageCommand => new Command(TapNotEditableImage);

        #endregion

        #region Methods

        public void RollbackValue()
        {
            // The selector path is taken only when the current code exists in SelectorItems; a
            // restored code that is null or not a key there is shown as its raw value. A null
            // SelectorItems with a non-null code throws.
            if (SelectorCode != null && SelectorItems.ContainsKey(SelectorCode))
            {
                SelectorCode = _rollbackValue;
                // Example: with SelectorItems mapping "A" to "Alpha", a rollback value of "A"
                // shows "Alpha", while a rollback value of "B" sets SelectorCode to "B" and shows
                // "B".
                ReadingModeValue = SelectorCode != null && SelectorItems.TryGetValue(SelectorCode, out var selectorText)
                    ? selectorText
                    : _rollbackValue;
            }
            else
            {
                ReadingModeValue = _rollbackValue;
            }
        }

        /// <summary>
        /// Shows the blocking message with an empty title when a field's not-editable image is
        /// tapped.
        /// </summary>
        private void TapNotEditableImage() =>
            MessageHelper.DisplayInformation(
                string.Empty,
                Compte_InfoPerso_Blocage);

        #endregion
    }
}
