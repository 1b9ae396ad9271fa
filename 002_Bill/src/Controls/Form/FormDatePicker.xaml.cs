using System;
using System.Windows.Input;
using Bill.Utils.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Controls.Form
{
    /// <summary>
    /// Represents a date picker control that can be used in a Bill form.
    /// </summary>
    public partial class FormDatePicker
    {
        private string _actionText = string.Empty;
        private string _minimumAgeErrorMessage;
        private string _title;
        private bool _isMandatory;

        private string _actionImage = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="FormDatePicker"/> class.
        /// </summary>
        public FormDatePicker()
        {
            InitializeComponent();

            // Blocks future dates. The limit is taken once, when the control is built, and is not
            // refreshed afterwards.
            DateElement.MaximumDate = DateTime.Now;

            DateElement.Unfocused += DateControl_Unfocused;
            DateElement.DateSelected += DateControl_DateSelected;
        }

        /// <summary>
        /// Gets or sets the date tapped <see cref="ICommand"/> instance.
        /// </summary>
        public Command ActionButtonTapped
        {
            get
            {
                return (Command)GetValue(ActionButtonTappedProperty);
            }
            set
            {
                SetValue(ActionButtonTappedProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets date value in the <see cref="FormDatePicker"/>.
        /// </summary>
        public DateTime? Date
        {
            get
            {
                return (DateTime?)GetValue(DateProperty);
            }

            set
            {
                SetValue(DateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets text on the <see cref="ActionButton"/> value in the <see cref="FormDatePicker"/>.
        /// </summary>
        public string ActionText
        {
            get
            {
                return _actionText;
            }

            set
            {
                _actionText = value;
                // ActionText and ActionImage both set the button's visibility, so whichever was
                // set last decides. Setting an empty image after a text hides the button.
                ActionButton.IsVisible = !string.IsNullOrWhiteSpace(value);
                ActionButton.Text = value;
                OnPropertyChanged(nameof(ActionText));
            }
        }

        /// <summary>
        /// Gets or sets image on the <see cref="ActionButton"/> value in the <see cref="FormDatePicker"/>.
        /// </summary>
        public string ActionImage
        {
            get 
            {
                return _actionImage; 
            }
            set
            {
                _actionImage = value;
                ActionButton.IsVisible = !string.IsNullOrWhiteSpace(value);
                ActionButton.ImageSource = value;
                OnPropertyChanged(nameof(ActionImage));
            }
        }

        /// <summary>
        /// Gets or sets value denoting whether it is possible to enter text inside the input box 
        /// of the <see cref="FormDatePicker"/>.
        /// </summary>
        public bool IsInputDisabled
        {
            get
            {
                return (bool)GetValue(IsInputDisabledProperty);
            }

            set
            {
                SetValue(IsInputDisabledProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets value containing a minimum age for chosen date.
        /// </summary>
        public int MinimumAge
        {
            get
            {
                return (int)GetValue(MinimumAgeProperty);
            }

            set
            {
                SetValue(MinimumAgeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets value containing an error message when the check for minimum age fails.
        /// </summary>
        public string MinimumAgeErrorMessage
        {
            get
            {
                return _minimumAgeErrorMessage;
            }

            set
            {
                _minimumAgeErrorMessage = value;
                // The text field shows this message when the age check sets CustomValidation to
                // false.
                FrontElement.CustomValidationMessage = value;
                OnPropertyChanged(nameof(MinimumAgeErrorMessage));
            }
        }

        /// <summary>
        /// Gets or sets value containing the title of the <see cref="FormDatePicker"/>.
        /// </summary>
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                FrontElement.Title = Title;
                OnPropertyChanged(nameof(Title));
            }
        }

        /// <summary>
        /// Gets or sets value denoting whether a field is set as mandatory.
        /// </summary>
        public bool IsMandatory
        {
            get
            {
                return _isMandatory;
            }
            set
            {
                _isMandatory = value;
                FrontElement.IsMandatory = IsMandatory;
                OnPropertyChanged(nameof(IsMandatory));
            }
        }

        /// <summary>
        /// Backing the <see cref="DateProperty"/> bindable property.
        /// </summary>
        public static readonly BindableProperty DateProperty = BindableProperty.Create(
            nameof(Date),
            typeof(DateTime?),
            typeof(FormDatePicker),
            null,
            BindingMode.TwoWay,
            null,
            DateChanged);

        /// <summary>
        /// Gets or sets the date the picker opens on while no date is chosen.
        /// </summary>
        public DateTime DefaultDate
        {
            get
            {
                return (DateTime)GetValue(DefaultDateProperty);
            }

            set
            {
                SetValue(DefaultDateProperty, value);
            }
        }

        /// <summary>
        /// Backing the <see cref="DefaultDateProperty"/> bindable property.
        /// </summary>
        public static readonly BindableProperty DefaultDateProperty = BindableProperty.Create(
            nameof(DefaultDate),
            typeof(DateTime),
            typeof(FormDatePicker),
            DateTime.Today,
            propertyChanged: DefaultDateChanged);

        /// <summary>
        /// Backing the <see cref="IsInputDisabledProperty"/> bindable property.
        /// </summary>
        public static readonly BindableProperty IsInputDisabledProperty = BindableProperty.Create(
            nameof(IsInputDisabled),
            typeof(bool),
            typeof(FormDatePicker),
            false,
            propertyChanged: IsInputDisabledChanged);

        /// <summary>
        /// Backing the <see cref="MinimumAgeProperty"/> bindable property.
        /// </summary>
        public static readonly BindableProperty MinimumAgeProperty = BindableProperty.Create(
            nameof(MinimumAge), 
            typeof(int), 
            typeof(FormDatePicker), 
            int.MinValue, 
            propertyChanged: null);

        /// <summary>
        /// Backing the <see cref="ActionButtonTappedProperty"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ActionButtonTappedProperty = BindableProperty.Create(
            nameof(ActionButtonTapped),
            typeof(Command),
            typeof(FormDatePicker),
            null,
            BindingMode.OneWay,
            propertyChanged: ActionButtonChanged);

        private static void ActionButtonChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FormDatePicker)bindable).ActionButton.Command = (Command)newValue;
        }

        private static void DateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FormDatePicker)bindable).DateElement.NullableDate = (DateTime?)newValue;
        }

        private static void DefaultDateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // A chosen date stays shown; the default only moves the picker while none is chosen.
            var formDatePicker = (FormDatePicker)bindable;
            if (formDatePicker.Date == null)
            {
                formDatePicker.DateElement.Date = (DateTime)newValue;
            }
        }

        private static void IsInputDisabledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var formDatepicker = (FormDatePicker)bindable;

            bool newValueBoolean = (bool)newValue;

            formDatepicker.FrontElement.IsEnabled = !newValueBoolean;
            // While enabled, the text field lets touches pass through to the picker beneath it so
            // a tap opens the picker. While disabled, it catches them.
            formDatepicker.FrontElement.InputTransparent = !newValueBoolean;
            formDatepicker.DateElement.IsEnabled = !newValueBoolean;
        }

        private void DateControl_DateSelected(object sender, DateChangedEventArgs dateEvent)
        {
            // The shown text is only written here. DateChanged updates the picker but not the
            // text, so only a pick made in the picker changes what is shown.
            FrontElement.Text = dateEvent.NewDate.ToFormattedShortDate(true);
            // Setting Date runs DateChanged, which writes the same value back into
            // DateElement.NullableDate.
            Date = dateEvent.NewDate;
        }

        /// <summary>
        /// Triggers the validation and updates the view of the <see cref="FormDatePicker"/> dependent on its
        /// validity.
        /// </summary>
        public void CheckValidationAndUpdateView()
        {
            // The age flag is refreshed first so the text field's own validation reads the current
            // result.
            CheckValidity();
            FrontElement.CheckValidationAndUpdateView();
        }

        private void DateControl_Unfocused(object sender, FocusEventArgs e)
        {
            // Closing the picker re-runs the age check without updating the view. The view only
            // changes through CheckValidationAndUpdateView.
            CheckValidity();
        }

        private void CheckValidity()
        {
            // int.MinValue is the default of MinimumAgeProperty and means no age check, so a
            // MinimumAge of 0 still runs the check.
            if (MinimumAge != int.MinValue)
            {
                // Passes when the picked date plus MinimumAge years is on or before today. With
                // MinimumAge 18, a date exactly 18 years ago passes and a date one day later
                // fails. Time of day is ignored, and DateElement.Date is read rather than the Date
                // property.
                FrontElement.CustomValidation = (DateElement.Date.AddYears(MinimumAge) <= DateTime.Now.Date);
            }
        }
    }
}
