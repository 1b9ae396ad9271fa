/*
 * A reusable Grid that shows a customer's email, phone number and marketing opt-in switches, and
 * adapts to the page that hosts it. Callers set bindable properties; their change callbacks raise
 * PropertyChanged for the computed Display and mode properties, so XAML bindings re-read them. The
 * current context decides which parts are visible and whether opt-in changes need a network.
 * Commands open modal pages through the navigation service resolved in the constructor.
 */
using System;
using Bill.Constants;
using Bill.UI.Compte.ModifyPersonalData;
using Bill.UI.Divers;
using Xamarin.Essentials;
using Xamarin.Forms;


namespace Bill.UI.PCE
{
    public partial class PCEView : Grid
    {
        /// <summary>
        /// Set after the first Email change, so the email control is validated only once per view
        /// instance.
        /// </summary>
        private bool _onlyOnce;
        private readonly Services.NavigationService _navigationService;

        /// <summary>
        /// Defaults to an empty string; each change goes through EmailChanged.
        /// </summary>
        public static readonly BindableProperty EmailProperty
            = BindableProperty.Create(nameof(Email), typeof(string), typeof(PCEView), "", propertyChanged: EmailChanged);

        /// <summary>
        /// TwoWay with a default of true, so a value written by the view flows back to the bound
        /// source.
        /// </summary>
        public static readonly BindableProperty IsEmailValidProperty =
                    BindableProperty.Create("IsEmailValid", typeof(bool), typeof(PCEView), true, BindingMode.TwoWay);

        public static readonly BindableProperty ForceHideContactProperty =
            BindableProperty.Create("ForceHideContact", typeof(bool), typeof(PCEView), false);

        public static readonly BindableProperty IsEmailNotExistProperty =
                    BindableProperty.Create("IsEmailNotExist", typeof(bool), typeof(PCEView), true, BindingMode.TwoWay);

        /// <summary>
        /// TwoWay and empty by default; its callback is shared with IsSmsAvailable, so
        /// DisplayPhonePart refreshes on either change.
        /// </summary>
        public static readonly BindableProperty PhoneNumberProperty = BindableProperty.Create("PhoneNumber", typeof(string), typeof(OptinIncitationView), string.Empty, BindingMode.TwoWay,
                                                                        null, PhoneNumberOrSmsDispoChanged);

        /// <summary>
        /// Nullable with a null default, so "not yet known" stays distinct from an explicit false.
        /// </summary>
        public static readonly BindableProperty IsOptinMailActiveProperty = BindableProperty.Create("IsOptinMailActive", typeof(bool?), typeof(OptinIncitationView), null, BindingMode.TwoWay,
                                                                        null, null);

        public static readonly BindableProperty IsOptinSmsActiveProperty =
                    BindableProperty.Create("IsOptinSmsActive", typeof(bool?), typeof(OptinIncitationView), null, BindingMode.TwoWay);

        public static readonly BindableProperty IsOptinComActiveProperty =
                    BindableProperty.Create("IsOptinComActive", typeof(bool?), typeof(OptinIncitationView), null, BindingMode.TwoWay);

        /// <summary>
        /// Defaults to Preferences, so a host that never sets the context gets preferences
        /// behaviour, including the network check.
        /// </summary>
        public static readonly BindableProperty CurrentCaseProperty
            = BindableProperty.Create(nameof(CurrentCase), typeof(PCEViewContext), typeof(PCEView), PCEViewContext.Preferences, propertyChanged: CurrentCaseChanged);

        /// <summary>
        /// PhoneNumber shares this change callback, so DisplayPhonePart refreshes when the number,
        /// SMS availability or the context changes.
        /// </summary>
        public static readonly BindableProperty IsSmsAvailableProperty
            = BindableProperty.Create(nameof(IsSmsAvailable), typeof(bool), typeof(PCEView), true, propertyChanged: PhoneNumberOrSmsDispoChanged);

        public static readonly BindableProperty IsMailAvailableProperty
            = BindableProperty.Create(nameof(IsMailAvailable), typeof(bool), typeof(PCEView), true, propertyChanged: MailDispoChanged);

        public string Email { get => (string)GetValue(EmailProperty); set => SetValue(EmailProperty, value); }

        public bool IsEmailValid { get => (bool)GetValue(IsEmailValidProperty); set => SetValue(IsEmailValidProperty, value); }

        public bool ForceHideContact { get => (bool)GetValue(ForceHideContactProperty); set => SetValue(ForceHideContactProperty, value); }

        public bool IsEmailNotExist { get => (bool)GetValue(IsEmailNotExistProperty); set => SetValue(IsEmailNotExistProperty, value); }

        public string PhoneNumber { get => (string)GetValue(PhoneNumberProperty); set => SetValue(PhoneNumberProperty, value); }

        public bool? IsOptinMailActive { get => (bool?)GetValue(IsOptinMailActiveProperty); set => SetValue(IsOptinMailActiveProperty, value); }

        public bool? IsOptinSmsActive { get => (bool?)GetValue(IsOptinSmsActiveProperty); set => SetValue(IsOptinSmsActiveProperty, value); }

        public bool? IsOptinComActive { get => (bool?)GetValue(IsOptinComActiveProperty); set => SetValue(IsOptinComActiveProperty, value); }

        public PCEViewContext CurrentCase { get => (PCEViewContext)GetValue(CurrentCaseProperty); set => SetValue(CurrentCaseProperty, value); }

        /// <summary>
        /// We want to disable optin change if not network connected, especially on preferences page
        /// </summary>
        public bool IsNetworkConnectedAndIsPreferencesMode
        {
            get
            {
                // Outside preferences mode the network is never checked and opt-ins stay enabled.
                if (!IsPreferencesMode) return true;
                // Relies on the order of the NetworkAccess enum: only Internet ranks above
                // ConstrainedInternet, so Local or ConstrainedInternet give false. The value is
                // computed on each read and is raised only when CurrentCase changes.
                return Connectivity.NetworkAccess > Xamarin.Essentials.NetworkAccess.ConstrainedInternet;
            }
        }

        public bool IsSmsAvailable { get => (bool)GetValue(IsSmsAvailableProperty); set => SetValue(IsSmsAvailableProperty, value); }

        public bool IsMailAvailable { get => (bool)GetValue(IsMailAvailableProperty); set => SetValue(IsMailAvailableProperty, value); }

        /// <summary>
        /// Since &amp;&amp; binds tighter than ||, this is (not SepaPage and phone not blank) or
        /// IsSmsAvailable. On SepaPage with phone "0612" and SMS unavailable it is false. On
        /// Preferences with a blank phone and SMS available it is true.
        /// </summary>
        public bool DisplayPhonePart
            => CurrentCase != PCEViewContext.SepaPage && !string.IsNullOrWhiteSpace(PhoneNumber) || IsSmsAvailable;

        /// <summary>
        /// False only on SepaPage when mail is unavailable; every other context shows the email
        /// part.
        /// </summary>
        public bool DisplayEmailPart
            => CurrentCase != PCEViewContext.SepaPage || IsMailAvailable;

        public bool IsPreferencesMode
            => CurrentCase == PCEViewContext.Preferences;

        /// <summary>
        /// Each read builds a new Command, so a binding gets a fresh instance whenever it re-reads
        /// the property.
        /// </summary>
        public Command ModifyInformationCommand => new Command(ModifyInformation);

        public Command OpenOptinEnseigneCommand => new Command(OpenOptinEnseigne);

        public Command OpenOptinAchatCommand => new Command(OpenOptinAchat);

        public PCEView()
        {
            InitializeComponent();
            // Resolved once here; all three commands depend on this instance to push their modals.
            _navigationService = DependencyService.Get<Services.NavigationService>();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // The handler is attached whenever the new context is an EmailInputViewModelBase;
            // other context types are ignored.
            if (this.BindingContext is EmailInputViewModelBase vm)
            {
                vm.FocusEmail += ViewModel_FocusEmail;
            }
        }

        private void ViewModel_FocusEmail(object sender, EventArgs e)
        {
            EmailControl.FocusOverride();
        }

        /// <summary>
        /// Refreshes DisplayEmailPart on every change, then asks the email control to validate and
        /// update its view, but only on the first change.
        /// </summary>
        private static void EmailChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var ctx = (PCEView)bindable;
            ctx.OnPropertyChanged(nameof(DisplayEmailPart));

            if (!ctx._onlyOnce)
            {
                ctx.EmailControl.CheckValidationAndUpdateView();
                // Set after the call, so a later Email change skips validation even if the first
                // check failed.
                ctx._onlyOnce = true;
            }
        }

        /// <summary>
        /// The context feeds all four computed properties, so each is raised to keep the bindings
        /// in step with CurrentCase.
        /// </summary>
        private static void CurrentCaseChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var ctx = (PCEView)bindable;
            ctx.OnPropertyChanged(nameof(IsPreferencesMode));
            ctx.OnPropertyChanged(nameof(IsNetworkConnectedAndIsPreferencesMode));
            ctx.OnPropertyChanged(nameof(DisplayEmailPart));
            ctx.OnPropertyChanged(nameof(DisplayPhonePart));
        }

        private static void MailDispoChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var ctx = (PCEView)bindable;
            ctx.OnPropertyChanged(nameof(DisplayEmailPart));
        }

        private static void PhoneNumberOrSmsDispoChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var ctx = (PCEView)bindable;
            ctx.OnPropertyChanged(nameof(DisplayPhonePart));
        }

        private void ModifyInformation()
        {
            // Opens the personal data screen as a modal with a navigation bar; the view model type
            // is passed rather than an instance.
            _navigationService.PushModal<ModifyPersonalDataViewModel>(useNavigationBar: true);
        }

        private void OpenOptinEnseigne()
        {
            // The modal picks its content from the "case" parameter, which holds the enum member's
            // name as a string.
            var vm = new TutoHtmlLabelModalViewModel();
            vm.AddParameter("case", TutoHtmlLabelModalViewModel.ShowCase.Enseigne.ToString());
            _navigationService.PushModal(vm, useNavigationBar: true);
        }

        private void OpenOptinAchat()
        {
            // Same flow as OpenOptinEnseigne, differing only in the Achat case value.
            var vm = new TutoHtmlLabelModalViewModel();
            vm.AddParameter("case", TutoHtmlLabelModalViewModel.ShowCase.Achat.ToString());
            _navigationService.PushModal(vm, useNavigationBar: true);
        }

        /// <summary>
        /// Preferences is 0 and is also the bindable default; SepaPage is the only value that lets
        /// the availability flags hide the email and phone parts.
        /// </summary>
        public enum PCEViewContext
        {
            Preferences = 0,
            Encartement = 1,
            Incitation = 2,
            SepaPage = 3,
        }
    }
}
