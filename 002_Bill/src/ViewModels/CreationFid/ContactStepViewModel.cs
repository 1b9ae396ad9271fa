/*
 * Gathers an email, a mobile number, a home number and acceptance of the terms for card creation,
 * then moves on to PCEStepViewModel. Every input setter re-evaluates ValidateContactInfoCommand,
 * so the command is enabled only while the local checks in CanValidateContact pass. Each time the
 * page appears, two legal documents are fetched and wrapped as list items whose command runs
 * GoToDocument. Running the command posts the email to the server. On success, the three contact
 * values are written onto the CreationCardPayload given to the constructor and that same object
 * goes to the next step; otherwise error flags are set and FocusEmail asks the view to focus the
 * email field.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Models.Compte;
using Bill.Business.Models.Compte.FidelityCardCreation;
using Bill.Business.Models.InfoLegales;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Helpers;
using Bill.Core.Commands;
using Bill.Business.Models.PCE;
using Bill.ViewModels.CGU;
using Bill.ViewModels.Compte;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;
using Bill.Utils.Helpers;
using System;

namespace Bill.ViewModels.CreationFid
{
    public class ContactStepViewModel : PageViewModelBase
    {
        // service
        private readonly FirebaseStatisticService _firebaseStatisticService;

        // properties
        public bool IsEmailValid
        {
            get => _isEmailValid;
            set
            {
                if (SetDataBoundProperty(ref _isEmailValid, value))
                {
                    // Every setter in this class follows this pattern, so the bound button state
                    // is recomputed by CanValidateContact after any change of input.
                    ValidateContactInfoCommand.ChangeCanExecute();
                }
            }
        }
        /// <summary>
        /// Starts true so no invalid-email state shows before a server answer. The field
        /// initializer bypasses the setter, so ChangeCanExecute is not reached before the
        /// constructor has created the command.
        /// </summary>
        private bool _isEmailValid = true;

        public bool IsEmailNotExist
        {
            get => _isEmailNotExist;
            set
            {
                if (SetDataBoundProperty(ref _isEmailNotExist, value))
                {
                    ValidateContactInfoCommand.ChangeCanExecute();
                }
            }
        }
        /// <summary>
        /// Set only by ValidateContactInfoAsync. The failure branches set it together with
        /// IsEmailValid, so the two email error states are never on at the same time.
        /// </summary>
        private bool _isEmailNotExist;

        public bool IsCGUCheck
        {
            get => _isCGUCheck;
            set
            {
                if (SetDataBoundProperty(ref _isCGUCheck, value))
                {
                    ValidateContactInfoCommand.ChangeCanExecute();
                }
            }
        }
        /// <summary>
        /// Must be true for CanValidateContact to pass.
        /// </summary>
        private bool _isCGUCheck;

        public string Email
        {
            get => _email;
            set
            {
                if (SetDataBoundProperty(ref _email, value))
                {
                    ValidateContactInfoCommand.ChangeCanExecute();
                }
            }
        }
        private string _email;

        public string PhoneNumber
        {
            get => _phoneNumber;
            set
            {
                if (SetDataBoundProperty(ref _phoneNumber, value))
                {
                    ValidateContactInfoCommand.ChangeCanExecute();
                }
            }
        }
        private string _phoneNumber;

        public string HomePhoneNumber
        {
            get => _homePhoneNumber;
            set
            {
                if (SetDataBoundProperty(ref _homePhoneNumber, value))
                {
                    ValidateContactInfoCommand.ChangeCanExecute();
                }
            }
        }
        private string _homePhoneNumber;

        public List<InfomationsLegalDocumentItemViewModel> InfomationsLegalDocumentList
        {
            get => _infomationsLegalDocumentList;
            set => SetDataBoundProperty(ref _infomationsLegalDocumentList, value);
        }
        /// <summary>
        /// Null until the first load where both documents succeed. It is replaced as a whole rather
        /// than edited in place, so the binding is notified through the setter.
        /// </summary>
        private List<InfomationsLegalDocumentItemViewModel> _infomationsLegalDocumentList;

        // event
        public event EventHandler FocusEmail;

        // command
        public CommandAsync ValidateContactInfoCommand { get; private set; }
        public CommandAsync GoBackCommand => new CommandAsync(() => NavigationService.PopBackInNavigationPageAsync());

        /// <summary>
        /// Typed as Command&lt;InfomationsLegalDocumentItemViewModel&gt;, so its parameter must be
        /// a document item, whose Id and Label GoToDocument reads.
        /// </summary>
        public Command GoToDocumentCommand => new Command<InfomationsLegalDocumentItemViewModel>(GoToDocument);

        // Payload
        private readonly CreationCardPayload _creationCardPayload;

        /// <summary>
        /// The payload reference is kept for the later steps. ValidateContactInfoCommand is created
        /// last here, and the property setters call ChangeCanExecute on it.
        /// </summary>
        public ContactStepViewModel(CreationCardPayload creationCardPayload) : base(StatisticsInfo.Modules.CreationFid)
        {
            // service
            _creationCardPayload = creationCardPayload;
            _firebaseStatisticService = DependencyService.Get<FirebaseStatisticService>();

            // command
            ValidateContactInfoCommand = new CommandAsync(ValidateContactInfoAsync, CanValidateContact);
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            // Records the contact step every time the page appears, then starts the document load
            // without awaiting it.
            _firebaseStatisticService.SendCreationFidStep(FirebaseStatisticService.CreateFidStep.ContactStep);
            LoadAvailableDocumentsAsync();
        }

        private void GoToDocument(InfomationsLegalDocumentItemViewModel infomationsLegalDocumentItemView)
        {
            // Opens the server terms page for the chosen document, passing its Id and using its
            // Label as the page title.
            TermsAndCondtionsServerViewModel viewModel = new TermsAndCondtionsServerViewModel
            {
                IdDocument = infomationsLegalDocumentItemView.Id,
                PageTitle = infomationsLegalDocumentItemView.Label,
            };
            NavigationService.Push(viewModel);
        }

        private bool CanValidateContact()
        {
            // The email must be non-blank and pass MailHelper, the terms must be ticked, and both
            // numbers must pass PhoneHelper. The second argument is true for the mobile number and
            // false for the home number. The server-side email flags play no part in this check.
            return !string.IsNullOrWhiteSpace(Email) && MailHelper.Validate(Email) && IsCGUCheck &&
                   PhoneHelper.Validate(PhoneNumber, true) && PhoneHelper.Validate(HomePhoneNumber, false);
        }

        async void LoadAvailableDocumentsAsync()
        {
            // Set before the first await, so the indicator shows during both fetches.
            IsLoading = true;
            try
            {
                // The CGUCarte document is fetched first. An unsuccessful answer ends the load and
                // leaves the current list as it was.
                var documentsCGU = await DependencyService.Get<CRCCacheService>().FetchAsync<
                        InformationsLegalDocument>(ServiceDescriptor.GET_INFO_LEGALES_RECUPERER_DOCUMENT_BY_TYPE,
                        ViewModelCancellationToken, new InformationsLegalesPayload(InformationsLegalesPayload
                            .TypeDocument.CGUCarte));

                if (!documentsCGU.IsSuccessful)
                    return;

                // Requested only after the CGUCarte document succeeded. Both must succeed for the
                // list to change.
                var documentPrivacyPolicy = await DependencyService.Get<CRCCacheService>().FetchAsync<
                        InformationsLegalDocument>(ServiceDescriptor.GET_INFO_LEGALES_RECUPERER_DOCUMENT_BY_TYPE,
                        ViewModelCancellationToken, new InformationsLegalesPayload(InformationsLegalesPayload
                            .TypeDocument.CDPCarte));
                if (!documentPrivacyPolicy.IsSuccessful)
                    return;

                // This order is the display order: the CDPCarte document comes before the CGUCarte
                // one.
                List<InformationsLegalDocument> listDocuments = new List<InformationsLegalDocument>
                {
                    documentPrivacyPolicy,
                    documentsCGU,
                };
                // Every item gets GoToDocumentCommand, so tapping it opens that document through
                // GoToDocument.
                InfomationsLegalDocumentList = listDocuments
                    .Select(InfoLegalDocument => new InfomationsLegalDocumentItemViewModel(InfoLegalDocument,
                        GoToDocumentCommand)).ToList();
            }
            finally
            {
                // Also runs after either early return or an exception, so the loading state is
                // always cleared.
                IsLoading = false;
            }
        }

        async Task ValidateContactInfoAsync()
        {
            try
            {
                IsLoading = true;
                // Only the email is checked by the server here. The phone numbers were already
                // checked locally by CanValidateContact.
                var payloadEmail = new VerifyEmailPayload
                {
                    Email = Email
                };

                var emailResponse = await DependencyService.Get<HttpService>().Post<GenericResponse>(
                    ServiceDescriptor.MON_COMPTE_CREATION_CARTE_FID_VALIDER_EMAIL, payloadEmail);

                // The contact values reach the shared payload only once the server accepts the
                // email, so a rejected email leaves the payload untouched.
                if (emailResponse.IsSuccessful)
                {
                    IsEmailValid = true;
                    _creationCardPayload.Email = Email;
                    _creationCardPayload.HomePhoneNumber = HomePhoneNumber;
                    _creationCardPayload.PhoneNumber = PhoneNumber;

                    // The same payload object goes to the next step, which adds the opt-in answers
                    // to it.
                    var pceStepViewModel = new PCEStepViewModel(_creationCardPayload);
                    await NavigationService.PushAsync(pceStepViewModel);
                    
                }
                else if (emailResponse.Code == PCEResponse.PCEEmailInvalidCR)
                {
                    // PCEEmailInvalidCR marks the email as invalid and clears the not-exist flag.
                    // The view is then asked to move focus to the email field.
                    IsEmailValid = false;
                    IsEmailNotExist = false;
                    FocusEmail?.Invoke(this, EventArgs.Empty);
                }
                else if (emailResponse.Code == PCEResponse.PCEEmailNotExistCR)
                {
                    // PCEEmailNotExistCR uses the opposite pairing of flags from the branch above,
                    // and again requests focus on the email field.
                    IsEmailNotExist = true;
                    IsEmailValid = true;
                    FocusEmail?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    // Any other failure code clears both email errors and stays on this page
                    // without a message.
                    IsEmailValid = true;
                    IsEmailNotExist = false;
                }
            }
            finally
            {
                // Clears IsLoading on the UI thread. This also runs if the post or the navigation
                // throws.
                ThreadHelper.InvokeOnUIThread(() => { IsLoading = false; });
            }
        }
    }
}
