/*
 * Drives the contact step of card creation. It collects an email, a mobile number, a home number
 * and a terms checkbox, and enables the validate command only when local checks pass. It then
 * posts the email to the server; on success it copies the three fields into the shared payload and
 * pushes the next step. Server codes 51 and 50 set the two email flags and raise FocusEmail; any
 * other failure resets both flags without navigating. Every bound setter re-queries the command
 * when its value changes.
 */
using System;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Models.Compte;
using Bill.Models.Services;
using Bill.Services;
using Bill.Services.Http;
using Bill.Services.Statistics;
using Bill.UI.CGU;
using Bill.Utils.Helpers;
using Xamarin.Forms;

namespace Bill.UI.CreationFid
{
    public class ContactStepViewModel : PageViewModelBase
    {
        public ContactStepViewModel(CreationCardPayload creationCardPayload) :
            base(StatisticsInfo.Modules.CreationFid, BatchProxyService.TrackView.None)
        {
            _creationCardPayload = creationCardPayload;
            _firebaseStatisticService = DependencyService.Get<FirebaseStatisticService>();
            // CanValidateContact is the command's predicate, and the setters' ChangeCanExecute
            // calls make the UI re-evaluate it.
            ValidateContactInfoCommand = new CommandAsync(ValidateContactInfoAsync, CanValidateContact);
        }

        public override void OnAppearing()
        {
            base.OnAppearing();

            // Reports this step each time the page appears, so returning from the terms pages or
            // the next step reports it again.
            _firebaseStatisticService.SendCreationFidStep(FirebaseStatisticService.CreateFidStep.ContactStep);
        }

        #region EmailValidationProperty

        private bool _isEmailValid = true;

        public bool IsEmailValid
        {
            get => _isEmailValid;
            set
            {
                // ChangeCanExecute runs only when SetDataBoundProperty reports a change, so
                // setting the same value again does not re-query the command.
                if (SetDataBoundProperty(ref _isEmailValid, value, false))
                    ValidateContactInfoCommand.ChangeCanExecute();
            }
        }

        private readonly FirebaseStatisticService _firebaseStatisticService;

        #endregion

        #region Command

        public CommandAsync ValidateContactInfoCommand { get; private set; }

        /// <summary>
        /// Each read of this property builds a new Command instance, and the same is true for the
        /// two commands below.
        /// </summary>
        public Command GoToCGUCommand => new Command(GoToCGUAsync);

        public Command GoToCDPCommand => new Command(GoToCDPAsync);

        public CommandAsync GoBackCommand => new CommandAsync(GoBackAsync);

        #endregion

        #region Operations

        private Task GoBackAsync()
        {
            return NavigationService.PopBackInNavigationPageAsync();
        }

        private void GoToCGUAsync()
        {
            TermsAndCondtionsViewModel creationCguPage = new TermsAndCondtionsViewModel();
            creationCguPage.AddParameter("case",
                TermsAndCondtionsViewModel.TermsCase.CGU_Creation_Carte.ToString());
            NavigationService.PushModal(creationCguPage, true);
        }

        private void GoToCDPAsync()
        {
            TermsAndCondtionsViewModel creationCdpPage = new TermsAndCondtionsViewModel();
            creationCdpPage.AddParameter("case",
                TermsAndCondtionsViewModel.TermsCase.CDP_Creation_Carte.ToString());
            NavigationService.PushModal(creationCdpPage, true);
        }

        private bool CanValidateContact()
        {
            // The blank check runs before MailHelper, so a null or whitespace email fails without
            // reaching the validator.
            bool mailValidation = !string.IsNullOrWhiteSpace(Email) && MailHelper.Validate(Email);
            bool phoneValidation = PhoneHelper.Validate(PhoneNumber);
            bool homePhoneValidation = PhoneHelper.Validate(HomePhoneNumber, false);
            // All four conditions must hold. For example, a valid email and valid numbers with the
            // terms box unchecked keep the command disabled.
            return mailValidation && IsCGUCheck && phoneValidation && homePhoneValidation;
        }

        private async Task ValidateContactInfoAsync()
        {
            try
            {
                // IsLoading is set before the network call and cleared only in the finally block.
                IsLoading = true;

                VerifyEmailPayload verifyEmailPayload = new VerifyEmailPayload {Email = Email};
                GenericResponse response = await DependencyService.Get<HttpService>()
                    .Post<GenericResponse>(ServiceDescriptor.MON_COMPTE_VALIDER_EMAIL, verifyEmailPayload);
                // A null response has a null Code, so it matches neither 51 nor 50 and falls
                // through to the last branch.
                if (response == null || response.HasError())
                {
                    // Code 51 sets IsEmailValid to false and clears IsEmailNotExist, then asks the
                    // view to focus the email field.
                    if (response?.Code == 51)
                    {
                        IsEmailValid = false;
                        IsEmailNotExist = false;
                        FocusEmail?.Invoke(this, EventArgs.Empty);
                    }
                    else if (response?.Code == 50)
                    {
                        // Code 50 raises the opposite flag: IsEmailNotExist is true while
                        // IsEmailValid stays true.
                        IsEmailNotExist = true;
                        IsEmailValid = true;
                        FocusEmail?.Invoke(this, EventArgs.Empty);
                    }
                    else
                    {
                        IsEmailValid = true;
                        IsEmailNotExist = false;
                    }
                }
                else
                {
                    IsEmailValid = true;
                    // The payload is written only after the server accepts the email, and the same
                    // instance is handed to the next step.
                    _creationCardPayload.Email = Email;
                    _creationCardPayload.HomePhoneNumber = HomePhoneNumber;
                    _creationCardPayload.PhoneNumber = PhoneNumber;
                    PCEStepViewModel pcePage = new PCEStepViewModel(_creationCardPayload);

                    await NavigationService.PushAsync(pcePage);
                }
            }
            finally
            {
                // Runs even if the post or the navigation throws, and sets the bound flag on the
                // UI thread.
                ThreadHelper.InvokeOnUIThread(() => IsLoading = false);
            }
        }
        #endregion

        #region BoundableProperties

        /// <summary>
        /// Raised only for codes 51 and 50; the view decides how focusing is done.
        /// </summary>
        public event EventHandler FocusEmail;

        /// <summary>
        /// Supplied by the constructor and shared across the creation steps that receive it.
        /// </summary>
        private readonly CreationCardPayload _creationCardPayload;

        private bool _isEmailNotExist;

        public bool IsEmailNotExist
        {
            get => _isEmailNotExist;
            set
            {
                if (SetDataBoundProperty(ref _isEmailNotExist, value))
                    ValidateContactInfoCommand.ChangeCanExecute();
            }
        }

        /// <summary>
        /// The user's terms acceptance, one of the four conditions in CanValidateContact.
        /// </summary>
        private bool _isCGUCheck;

        public bool IsCGUCheck
        {
            get => _isCGUCheck;
            set
            {
                if (SetDataBoundProperty(ref _isCGUCheck, value))
                    ValidateContactInfoCommand.ChangeCanExecute();
            }
        }

        private string _email;

        public string Email
        {
            get => _email;
            set
            {
                if (SetDataBoundProperty(ref _email, value))
                    ValidateContactInfoCommand.ChangeCanExecute();
            }
        }

        private string _phoneNumber;

        public string PhoneNumber
        {
            get => _phoneNumber;
            set
            {
                if (SetDataBoundProperty(ref _phoneNumber, value))
                    ValidateContactInfoCommand.ChangeCanExecute();
            }
        }

        private string _homePhoneNumber;

        /// <summary>
        /// The home number is checked with PhoneHelper.Validate called with false, unlike the
        /// mobile number.
        /// </summary>
        public string HomePhoneNumber
        {
            get => _homePhoneNumber;
            set
            {
                if (SetDataBoundProperty(ref _homePhoneNumber, value))
                    ValidateContactInfoCommand.ChangeCanExecute();
            }
        }

        #endregion


    }
}
