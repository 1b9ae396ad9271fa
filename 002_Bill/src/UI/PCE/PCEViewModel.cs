/*
 * Declares the bindable surface of a Grid-based view: boolean flags, telephone, email and
 * phone-number strings, three read-only opt-in flags, a read-only CurrentCase string, and a set of
 * ICommand slots. Each value lives in a static BindableProperty with a CLR wrapper that goes
 * through GetValue/SetValue, so bindings and code share one store. Only a PhoneNumber change
 * triggers logic: its static callback calls UpdateDisplayPhonePart on the view. The opt-in flags
 * and CurrentCase are registered through private BindablePropertyKeys, so only this class can
 * write them, while bindings can still read them.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Essentials;
using Bill.Data;
using Bill.Entities.Infos;
using Bill.Entities.Customer;
using Bill.Helpers;
using Bill.Entities.Data.Helpers;
using Bill.Entities;


namespace Bill.UI.PCE
{
    public partial class PCEView : Grid
    {
        /// <summary>
        /// Defaults to false. The explicit BindingMode and null validator are passed positionally,
        /// unlike the shorter registrations below.
        /// </summary>
        public static readonly BindableProperty NoConnectionNoDataProperty = BindableProperty.Create(nameof(NoConnectionNoData), typeof(bool),
                                                                                                        typeof(PCEView), default(bool), BindingMode.Default, null);

        public bool NoConnectionNoData
        {
            get => (bool)GetValue(NoConnectionNoDataProperty);
            set => SetValue(NoConnectionNoDataProperty, value);
        }

        public static readonly BindableProperty DisplayEmailPartProperty = BindableProperty.Create(nameof(DisplayEmailPart), typeof(bool),
                                                                                                    typeof(PCEView), false);

        public bool DisplayEmailPart
        {
            get => (bool)GetValue(DisplayEmailPartProperty);
            set => SetValue(DisplayEmailPartProperty, value);
        }

        /// <summary>
        /// This is the only flag here whose default is true, so a view that never binds it reads
        /// true.
        /// </summary>
        public static readonly BindableProperty ForceHideContactProperty = BindableProperty.Create(nameof(ForceHideContact), typeof(bool),
            typeof(PCEView), true);

	    public bool ForceHideContact
        {
            get => (bool)GetValue(ForceHideContactProperty);
            set => SetValue(ForceHideContactProperty, value);
        }

        public static readonly BindableProperty DisplayPhonePartProperty = BindableProperty.Create(nameof(DisplayPhonePart), typeof(bool),
                                                                                                    typeof(PCEView), false);

        public bool DisplayPhonePart
        {
            get => (bool)GetValue(DisplayPhonePartProperty);
            set => SetValue(DisplayPhonePartProperty, value);
        }

        /// <summary>
        /// Telephone has no change callback, unlike PhoneNumber, so setting it does not call
        /// UpdateDisplayPhonePart.
        /// </summary>
        public static readonly BindableProperty TelephoneProperty = BindableProperty.Create(nameof(Telephone), typeof(string), typeof(PCEView));

        public string Telephone
        {
            get => (string)GetValue(TelephoneProperty);
            set => SetValue(TelephoneProperty, value);
        }

        public static readonly BindableProperty EmailProperty = BindableProperty.Create(nameof(Email), typeof(string), typeof(PCEView));

        public string Email
        {
            get => (string)GetValue(EmailProperty);
            set => SetValue(EmailProperty, value);
        }

        /// <summary>
        /// Registered with named arguments so that only the propertyChanged callback is supplied.
        /// The default stays null. Xamarin.Forms invokes the callback only when the stored value
        /// actually changes, so assigning the same string again does nothing.
        /// </summary>
        public static readonly BindableProperty PhoneNumberProperty = BindableProperty.Create(propertyName: nameof(PhoneNumber), returnType: typeof(string), declaringType: typeof(PCEView), propertyChanged: PhoneNumberChanged);
        

        /// <summary>
        /// The key is private, so only code in this class can write the value. SetValue with the
        /// public IsOptinMailActiveProperty would throw InvalidOperationException because the
        /// property is read-only.
        /// </summary>
        private static readonly BindablePropertyKey IsOptinMailActivePropertyKey = BindableProperty.CreateReadOnly(nameof(IsOptinMailActive), typeof(bool), typeof(PCEView), false);

        /// <summary>
        /// Public handle for bindings and GetValue. It carries no write access.
        /// </summary>
        public static readonly BindableProperty IsOptinMailActiveProperty = IsOptinMailActivePropertyKey.BindableProperty;

        public bool IsOptinMailActive
        {
            get { return (bool)GetValue(IsOptinMailActiveProperty); }
            // The setter must use the key rather than the public property, because the property is
            // read-only. After SetValue it raises PropertyChanged under the CLR name.
            private set
            {
                SetValue(IsOptinMailActivePropertyKey, value);
                OnPropertyChanged(nameof(IsOptinMailActive));
            }
        }

        /// <summary>
        /// Same read-only pattern as the mail flag: private key, public handle, false by default.
        /// </summary>
        private static readonly BindablePropertyKey IsOptinSmsActivePropertyKey = BindableProperty.CreateReadOnly(nameof(IsOptinSmsActive), typeof(bool), typeof(PCEView), false);

        public static readonly BindableProperty IsOptinSmsActiveProperty = IsOptinSmsActivePropertyKey.BindableProperty;

        public bool IsOptinSmsActive
        {
            get { return (bool)GetValue(IsOptinSmsActiveProperty); }
            // Writes through the private key, then raises the change notification, as the mail
            // flag does.
            private set
            {
                SetValue(IsOptinSmsActivePropertyKey, value);
                OnPropertyChanged(nameof(IsOptinSmsActive));
            }
        }

        /// <summary>
        /// Third read-only opt-in flag, built the same way and false by default.
        /// </summary>
        private static readonly BindablePropertyKey IsOptinComActivePropertyKey = BindableProperty.CreateReadOnly(nameof(IsOptinComActive), typeof(bool), typeof(PCEView), false);

        public static readonly BindableProperty IsOptinComActiveProperty = IsOptinComActivePropertyKey.BindableProperty;

        public bool IsOptinComActive
        {
            get { return (bool)GetValue(IsOptinComActiveProperty); }
            // Only members of this class can reach this setter, so bindings can observe the flag
            // but cannot push a value into it.
            private set
            {
                SetValue(IsOptinComActivePropertyKey, value);
                OnPropertyChanged(nameof(IsOptinComActive));
            }
        }

        /// <summary>
        /// Assigning through this wrapper goes through SetValue, so it triggers PhoneNumberChanged
        /// just as a binding update would.
        /// </summary>
        public string PhoneNumber
        {
            get { return (string)GetValue(PhoneNumberProperty); }
            set { SetValue(PhoneNumberProperty, value); }
        }

        /// <summary>
        /// Static because BindableProperty callbacks are registered once per type. The cast is
        /// valid because PhoneNumberProperty declares PCEView as its owner. Old and new values are
        /// ignored, and UpdateDisplayPhonePart works from the view's current state.
        /// </summary>
        private static void PhoneNumberChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var currentView = (PCEView)bindable;
            currentView.UpdateDisplayPhonePart();
        }

        /// <summary>
        /// No default is given, so it starts as false, the default for bool.
        /// </summary>
        public static readonly BindableProperty IsNetworkConnectedAndIsPreferencesModeProperty = BindableProperty.Create(nameof(IsNetworkConnectedAndIsPreferencesMode), typeof(bool),
                                                                                                    typeof(PCEView));

        public bool IsNetworkConnectedAndIsPreferencesMode
        {
            get => (bool)GetValue(IsNetworkConnectedAndIsPreferencesModeProperty);
            set => SetValue(IsNetworkConnectedAndIsPreferencesModeProperty, value);
        }

        /// <summary>
        /// Like every command slot below, this defaults to null until a binding supplies an
        /// ICommand.
        /// </summary>
        public static readonly BindableProperty EmailChangedCommandProperty = BindableProperty.Create(nameof(EmailChangedCommand), typeof(ICommand), typeof(PCEView), null);

        public ICommand EmailChangedCommand
        {
            get => (ICommand)GetValue(EmailChangedCommandProperty);
            set => SetValue(EmailChangedCommandProperty, value);
        }

        public static readonly BindableProperty SMSPreferenceChangedCommandProperty = BindableProperty.Create(nameof(SMSPreferenceChangedCommand), typeof(ICommand), typeof(PCEView), null);

        public ICommand SMSPreferenceChangedCommand
        {
            get => (ICommand)GetValue(SMSPreferenceChangedCommandProperty);
            set => SetValue(SMSPreferenceChangedCommandProperty, value);
        }

        public static readonly BindableProperty EmailPreferenceChangedCommandProperty = BindableProperty.Create(nameof(EmailPreferenceChangedCommand), typeof(ICommand), typeof(PCEView), null);

        public ICommand EmailPreferenceChangedCommand
        {
            get => (ICommand)GetValue(EmailPreferenceChangedCommandProperty);
            set => SetValue(EmailPreferenceChangedCommandProperty, value);
        }

        public static readonly BindableProperty ComPreferenceChangedCommandProperty = BindableProperty.Create(nameof(ComPreferenceChangedCommand), typeof(ICommand), typeof(PCEView), null);

        public ICommand ComPreferenceChangedCommand
        {
            get => (ICommand)GetValue(ComPreferenceChangedCommandProperty);
            set => SetValue(ComPreferenceChangedCommandProperty, value);
        }

        /// <summary>
        /// Opens the store-level opt-in; stays null unless bound.
        /// </summary>
        public static readonly BindableProperty OpenOptinEnseigneCommandProperty = BindableProperty.Create(nameof(OpenOptinEnseigneCommand), typeof(ICommand), typeof(PCEView), null);

        public ICommand OpenOptinEnseigneCommand
        {
            get => (ICommand)GetValue(OpenOptinEnseigneCommandProperty);
            set => SetValue(OpenOptinEnseigneCommandProperty, value);
        }

        public static readonly BindableProperty OpenOptinAchatCommandProperty = BindableProperty.Create(nameof(OpenOptinAchatCommand), typeof(ICommand), typeof(PCEView), null);

        public ICommand OpenOptinAchatCommand
        {
            get => (ICommand)GetValue(OpenOptinAchatCommandProperty);
            set => SetValue(OpenOptinAchatCommandProperty, value);
        }

        /// <summary>
        /// Bound command for modifying information; null by default.
        /// </summary>
        public static readonly BindableProperty ModifyInformationCommandProperty = BindableProperty.Create(nameof(ModifyInformationCommand), typeof(ICommand), typeof(PCEView), null);

        public ICommand ModifyInformationCommand
        {
            get => (ICommand)GetValue(ModifyInformationCommandProperty);
            set => SetValue(ModifyInformationCommandProperty, value);
        }

        /// <summary>
        /// Defaults to false.
        /// </summary>
        public static readonly BindableProperty IsEmailNotExistProperty = BindableProperty.Create(nameof(IsEmailNotExist), typeof(bool), typeof(PCEView), false);

        public bool IsEmailNotExist
        {
            get => (bool)GetValue(IsEmailNotExistProperty);
            set => SetValue(IsEmailNotExistProperty, value);
        }
        /// <summary>
        /// No default is given, so it reads false until set.
        /// </summary>
        public static readonly BindableProperty IsPreferencesModeProperty = BindableProperty.Create(nameof(IsPreferencesMode), typeof(bool), typeof(PCEView));

        public bool IsPreferencesMode
        {
            get => (bool)GetValue(IsPreferencesModeProperty);
            set => SetValue(IsPreferencesModeProperty, value);
        }

        /// <summary>
        /// Read-only string whose default is null; only code holding this private key can assign
        /// it.
        /// </summary>
        private static readonly BindablePropertyKey CurrentCasePropertyKey = BindableProperty.CreateReadOnly(nameof(CurrentCase), typeof(string), typeof(PCEView), default(string));

        public static readonly BindableProperty CurrentCaseProperty = CurrentCasePropertyKey.BindableProperty;

        /// <summary>
        /// There is no setter here, so a new value must be written with
        /// SetValue(CurrentCasePropertyKey, ...) inside the class.
        /// </summary>
        public string CurrentCase
        {
            get => (string)GetValue(CurrentCaseProperty);
        }
    }
}
