using Bill.Business.Dépôting.Bean;
using Bill.Resources.Tradding;
using Bill.ViewModels.Compte.PersonalData;
using Bill.ViewModels.Divers;
using System.CodeDom.Compiler;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Bill.Views.PCE
{
	[XamlFilePath("Views/PCE/PCEView.xaml")]
	public partial class PCEView : Grid
	{

        /// <summary>
        /// Set after the first Email change so the email control's validation runs only once, when
        /// the parent view model's binding first supplies a value; later edits are left to the
        /// control itself.
        /// </summary>
        bool _onlyOnce = false;
        private readonly Services.NavigationService _navigationService;

        public
            string Email
        {
            get { return (string)GetValue(EmailProperty); }
            set { SetValue(EmailProperty, value); }
        }
        public
            bool IsEmailValid
        {
            get { return (bool)GetValue(IsEmailValidProperty); }
            set { SetValue(IsEmailValidProperty, value); }
        }
        public
            bool ForceHideContact
        {
            get { return (bool)GetValue(ForceHideContactProperty); }
            set { SetValue(ForceHideContactProperty, value); }
        }
        public
            bool IsEmailNotExist
        {
            get { return (bool)GetValue(IsEmailNotExistProperty); }
            set { SetValue(IsEmailNotExistProperty, value); }
        }
        public
            string PhoneNumber
        {
            get { return (string)GetValue(PhoneNumberProperty); }
            set { SetValue(PhoneNumberProperty, value); }
        }
        /// <summary>
        /// Nullable, so an unset consent stays distinct from an explicit refusal.
        /// </summary>
        public
            bool? IsOptinMailActive
        {
            get { return (bool?)GetValue(IsOptinMailActiveProperty); }
            set { SetValue(IsOptinMailActiveProperty, value); }
        }
        public
            bool? IsOptinSmsActive
        {
            get { return (bool?)GetValue(IsOptinSmsActiveProperty); }
            set { SetValue(IsOptinSmsActiveProperty, value); }
        }
        public
            bool? IsOptinComActive
        {
            get { return (bool?)GetValue(IsOptinComActiveProperty); }
            set { SetValue(IsOptinComActiveProperty, value); }
        }

        public
            PCEViewContext CurrentCase
        {
            get { return (PCEViewContext)GetValue(CurrentCaseProperty); }
            set { SetValue(CurrentCaseProperty, value); }
        }
        /// <summary>
        /// A computed value with no change notification of its own: it is raised only when
        /// CurrentCase changes, so a later change in connectivity is not pushed to bindings.
        /// </summary>
        public bool IsNetworkConnectedAndIsPreferencesMode
        {
            get
            {
                // Outside preferences mode this is always true, so the connectivity check only
                // gates preferences mode.
                if (!IsPreferencesMode) return true;
                return Connectivity.NetworkAccess == NetworkAccess.Internet;
            }
        }
        public
            bool IsSmsAvailable
        {
            get { return (bool)GetValue(IsSmsAvailableProperty); }
            set { SetValue(IsSmsAvailableProperty, value); }
        }
        public
            bool IsMailAvailable
        {
            get { return (bool)GetValue(IsMailAvailableProperty); }
            set { SetValue(IsMailAvailableProperty, value); }
        }

        public bool DisplayPhonePart
        {
            get
            {
                // Outside the Connection context, the phone part shows only when a non-blank
                // number exists; IsSmsAvailable shows it in any context, even with an empty
                // number.
                return (CurrentCase != PCEViewContext.Connection && !string.IsNullOrWhiteSpace(PhoneNumber)) ||
                    IsSmsAvailable;
            }
        }
        public bool DisplayEmailPart
        {
            get
            {
                // Outside the Connection context, the email part always shows; in Connection it
                // shows only when mail is available.
                return CurrentCase != PCEViewContext.Connection ||
                    IsMailAvailable;
            }
        }
        public bool IsPreferencesMode
        {
            get
            {
                return CurrentCase == PCEViewContext.Preferences;
            }
        }

        /// <summary>
        /// Each get builds a new Command instance, so bindings that re-read the property receive a
        /// different object.
        /// </summary>
        public Command ModifyInformationCommand
        {
            get
            {
                return new Command(ModifyInformation);
            }
        }

        public Command OpenOptinEnseigneCommand
        {
            get
            {
                return new Command(OpenOptinEnseigne);
            }
        }

        public Command OpenOptinAchatCommand
        {
            get
            {
                return new Command(OpenOptinAchat);
            }
        }


        public PCEView()
        {
            InitializeComponent();
            // Resolved once at construction; the commands use this instance for every navigation.
            _navigationService = DependencyService.Get<Services.NavigationService>();
        }

        /// <summary>
        /// DisplayEmailPart is raised again on each Email change so bindings re-read it, even
        /// though its value depends only on CurrentCase and IsMailAvailable.
        /// </summary>
        private static void EmailChanged(BindableObject bindable, object oldValue, object newValue)
        {
            PCEView pceView = (PCEView)bindable;
            pceView.OnPropertyChanged("DisplayEmailPart");
            //Permet de vérifier dès que la valeur du mail est affecté par le binding du viewmodel parent et changer les états de labels
            if (!pceView._onlyOnce)
            {
                pceView.EmailControl.CheckValidationAndUpdateView();
                pceView._onlyOnce = true;
            }
        }
        /// <summary>
        /// Every computed property that reads CurrentCase must be raised here, or bindings keep
        /// stale visibility after the context switches.
        /// </summary>
        private static void CurrentCaseChanged(BindableObject bindable, object oldValue, object newValue)
        {
            PCEView pceView = (PCEView)bindable;
            pceView.OnPropertyChanged("IsPreferencesMode");
            pceView.OnPropertyChanged("IsNetworkConnectedAndIsPreferencesMode");
            pceView.OnPropertyChanged("DisplayEmailPart");
            pceView.OnPropertyChanged("DisplayPhonePart");
        }
        private static void MailDispoChanged(BindableObject bindable, object oldValue, object newValue)
        {
            PCEView pceView = (PCEView)bindable;
            pceView.OnPropertyChanged("DisplayEmailPart");
        }
        /// <summary>
        /// Shared by the PhoneNumber and IsSmsAvailable properties, since both feed
        /// DisplayPhonePart.
        /// </summary>
        private static void PhoneNumberOrSmsDispoChanged(BindableObject bindable, object oldValue, object newValue)
        {
            PCEView pceView = (PCEView)bindable;
            pceView.OnPropertyChanged("DisplayPhonePart");
        }
        private void ModifyInformation()
        {
            _navigationService.Push<ModifyPersonalDataViewModel>(true, false);
        }
        private void OpenOptinEnseigne()
        {
            var modal = new TutoHtmlLabelModalViewModel();
            // The modal picks which explanation to show from the "case" parameter, passed as the
            // enum member's name.
            modal.AddParameter("case", TutoHtmlLabelModalViewModel.ShowCase.Enseigne.ToString());
            _navigationService.PushModal(modal, true);
        }
        private void OpenOptinAchat()
        {
            var modal = new TutoHtmlLabelModalViewModel();
            modal.AddParameter("case", TutoHtmlLabelModalViewModel.ShowCase.Achat.ToString());
            _navigationService.PushModal(modal, true);
        }
    }
}
