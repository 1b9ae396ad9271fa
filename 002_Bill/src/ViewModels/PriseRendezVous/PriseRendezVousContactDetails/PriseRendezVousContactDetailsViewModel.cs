/*
 * Collects the contact and vehicle details needed to book the chosen service, prefills empty
 * fields from the account's personal data, and sends the booking request. Every editable property
 * reads and writes a field of the shared PriseRendezVousViewModelData.ContactDetailsData, so the
 * values outlive this page until ResetData runs after a successful booking. The setters for email,
 * phone numbers and postal code refresh a validity flag, and every property change re-evaluates
 * whether the confirm command can run. When the chosen category title matches
 * pneumatiquesCategoryName, a list of choices is loaded and a choice becomes required.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Bill.Business.Core;
using Bill.Business.Models.PriseRendezVous;
using Bill.Business.Models.PriseRendezVous.Pneus;
using Bill.Business.Models.PriseRendezVous.PrestationsCategories;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Bill.Core.Commands;
using Bill.Services;
using Bill.Utils;
using Bill.Utils.Helpers;
using Xamarin.Forms;
using static Bill.Business.Services.BatchProxyService;
using MessageHelper = Bill.Business.Utils.Helpers.MessageHelper;

namespace Bill.ViewModels.PriseRendezVous.PriseRendezVousContactDetails
{
    public class PriseRendezVousContactDetailsViewModel : PageViewModelBase
    {
        /// <summary>
        /// All four flags start true, so a field is not shown as invalid before its setter has run.
        /// </summary>
        private bool _isEmailValid = true, _isPostalCodeValid = true, _isMobileNumberValid = true, _isPhoneNumberValid = true;
        /// <summary>
        /// Compared with the lower-cased category title; a match turns on the extra list fetch and
        /// makes a selection mandatory.
        /// </summary>
        const string pneumatiquesCategoryName = "pneumatiques";

        public string ConceptName => PriseRendezVousViewModelData.ConceptData.ConceptName;
        public string TypeDeRendezVous => PriseRendezVousViewModelData.PrestationData.PrestationTitle;
        /// <summary>
        /// If no date is selected, the ?. yields null and only the bracketed duration remains: a
        /// duration of "30 min" gives " (30 min)".
        /// </summary>
        public string FormattedTimeDurationRendezVous => PriseRendezVousViewModelData.PrestationSelectDateTimeData.SelectedDateTime?.ToFormattedDateTime() + $" ({PriseRendezVousViewModelData.PrestationData.PrestationDuration})";
        public bool IsPneumatiquesCategorySelected => PriseRendezVousViewModelData.PrestationCategoryData.PrestationCategoryTitle.ToLower() == pneumatiquesCategoryName;
        /// <summary>
        /// Evaluated at each read, so it follows the current clock rather than the moment the page
        /// was created.
        /// </summary>
        public DateTime DefaultDateDeMiseEnCirculation => DateTime.Now;

        public bool IsEmailValid
        {
            get => _isEmailValid;
            set => SetDataBoundProperty(ref _isEmailValid, value);
        }
        public bool IsMobileNumberValid
        {
            get => _isMobileNumberValid;
            set => SetDataBoundProperty(ref _isMobileNumberValid, value);
        }
        public bool IsPhoneNumberValid
        {
            get => _isPhoneNumberValid;
            set => SetDataBoundProperty(ref _isPhoneNumberValid, value);
        }
        public bool IsPostalCodeValid
        {
            get => _isPostalCodeValid;
            set => SetDataBoundProperty(ref _isPostalCodeValid, value);
        }

        public string Email
        {
            get => PriseRendezVousViewModelData.ContactDetailsData.Email;
            set
            {
                // The value is stored first and then read back through the getter for validation.
                // The flag's own setter raises a change too, which refreshes the confirm command
                // again.
                SetDataBoundProperty(ref PriseRendezVousViewModelData.ContactDetailsData.Email, value);
                if (MailHelper.Validate(Email))
                    IsEmailValid = true;
                else
                    IsEmailValid = false;
            }
        }
        public string MobileNumber
        {
            get => PriseRendezVousViewModelData.ContactDetailsData.MobileNumber;
            set
            {
                SetDataBoundProperty(ref PriseRendezVousViewModelData.ContactDetailsData.MobileNumber, value);
                // This flag comes from PhoneHelper.Validate with false as the second argument,
                // while CanExecuteConfirmRendezVous calls it with true for MobileNumber, so these
                // are two separate checks.
                if (PhoneHelper.Validate(MobileNumber, false))
                    IsMobileNumberValid = true;
                else
                    IsMobileNumberValid = false;
            }
        }
        public string PhoneNumber
        {
            get => PriseRendezVousViewModelData.ContactDetailsData.PhoneNumber;
            set
            {
                SetDataBoundProperty(ref PriseRendezVousViewModelData.ContactDetailsData.PhoneNumber, value);
                if (PhoneHelper.Validate(PhoneNumber, false))
                    IsPhoneNumberValid = true;
                else
                    IsPhoneNumberValid = false;
            }
        }
        public string FirstName
        {
            get => PriseRendezVousViewModelData.ContactDetailsData.FirstName;
            set
            {
                SetDataBoundProperty(ref PriseRendezVousViewModelData.ContactDetailsData.FirstName, value);
            }
        }
        public string LastName
        {
            get => PriseRendezVousViewModelData.ContactDetailsData.LastName;
            set
            {
                SetDataBoundProperty(ref PriseRendezVousViewModelData.ContactDetailsData.LastName, value);
            }
        }
        public string PostalCode
        {
            get => PriseRendezVousViewModelData.ContactDetailsData.PostalCode;
            set
            {
                SetDataBoundProperty(ref PriseRendezVousViewModelData.ContactDetailsData.PostalCode, value);
                if (PostalCodeHelper.Validate(PostalCode, false))
                    IsPostalCodeValid = true;
                else
                    IsPostalCodeValid = false;
            }
        }

        /// <summary>
        /// Repeats the setter's check on every read, independently of IsPostalCodeValid.
        /// </summary>
        public bool ValidatePostalCode => PostalCodeHelper.Validate(PostalCode, false);

        public string City
        {
            get => PriseRendezVousViewModelData.ContactDetailsData.City;
            set
            {
                SetDataBoundProperty(ref PriseRendezVousViewModelData.ContactDetailsData.City, value);
            }
        }
        public string Immatriculation
        {
            get => PriseRendezVousViewModelData.ContactDetailsData.Immatriculation;
            set
            {
                SetDataBoundProperty(ref PriseRendezVousViewModelData.ContactDetailsData.Immatriculation, value);

            }
        }
        public string MarqueModel
        {
            get => PriseRendezVousViewModelData.ContactDetailsData.MarqueModel;
            set
            {
                SetDataBoundProperty(ref PriseRendezVousViewModelData.ContactDetailsData.MarqueModel, value);
            }
        }
        public Dictionary<object, string> PneusList
        {
            get => PriseRendezVousViewModelData.ContactDetailsData.PneusList;
            set
            {
                SetDataBoundProperty(ref PriseRendezVousViewModelData.ContactDetailsData.PneusList, value);
            }
        }
        /// <summary>
        /// The chosen key of PneusList; it is only required when the pneumatiques category is
        /// selected.
        /// </summary>
        public string SelectedPneu
        {
            get => PriseRendezVousViewModelData.ContactDetailsData.SelectedPneu;
            set
            {
                SetDataBoundProperty(ref PriseRendezVousViewModelData.ContactDetailsData.SelectedPneu, value);
            }
        }
        public DateTime? DateDeMiseEnCirculation
        {
            get => PriseRendezVousViewModelData.ContactDetailsData.DateDeMiseEnCirculation;
            set
            {
                SetDataBoundProperty(ref PriseRendezVousViewModelData.ContactDetailsData.DateDeMiseEnCirculation, value);
            }
        }

        public string KilometrageActuel
        {
            get => PriseRendezVousViewModelData.ContactDetailsData.KilometrageActuel;
            set
            {
                SetDataBoundProperty(ref PriseRendezVousViewModelData.ContactDetailsData.KilometrageActuel, value);
            }
        }

        public string Commentaires
        {
            get => PriseRendezVousViewModelData.ContactDetailsData.Commentaires;
            set => SetDataBoundProperty(ref PriseRendezVousViewModelData.ContactDetailsData.Commentaires, value);
        }

        /// <summary>
        /// Every property change on this view model, the validity flags included, calls
        /// ChangeCanExecute, so the bound button's enabled state follows the form.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            ComfirmRendezVousCommand.ChangeCanExecute();
        }

        public CommandWithLoggingAsync ComfirmRendezVousCommand
        { get; private set; }

        public PriseRendezVousContactDetailsViewModel()
            : base(StatisticsInfo.Modules.PriseRendezVousPrendreRendezVous, TrackView.None)
        {
            // Wraps the booking call with a can-execute check and a statistics module different
            // from the page's own.
            this.ComfirmRendezVousCommand = new CommandWithLoggingAsync(
                this.ComfirmRendezVousAsync,
                CanExecuteConfirmRendezVous,
                StatisticsInfo.Modules.PriseRendezVousValiderRendezVous
            );
        }

        bool CanExecuteConfirmRendezVous()
        {
            // Requires a valid Email, MobileNumber, PhoneNumber and PostalCode, a non-empty
            // FirstName, LastName, City, Immatriculation and MarqueModel, and a passing
            // ValidateSelectedPneu. Commentaires, KilometrageActuel and DateDeMiseEnCirculation
            // are not checked.
            return MailHelper.Validate(Email) && PhoneHelper.Validate(MobileNumber, true) &&
                PhoneHelper.Validate(PhoneNumber, false) && !string.IsNullOrEmpty(FirstName) && !string.IsNullOrEmpty(LastName) &&
                PostalCodeHelper.Validate(PostalCode, true) && !string.IsNullOrEmpty(City) && !string.IsNullOrEmpty(Immatriculation) &&
                !string.IsNullOrEmpty(MarqueModel) && ValidateSelectedPneu();
        }

        bool ValidateSelectedPneu()
        {
            // Outside the pneumatiques category no choice is needed, so this returns true.
            if(!IsPneumatiquesCategorySelected) return true;

            return !string.IsNullOrEmpty(SelectedPneu);
        }

        public override async Task OnAppearingAsync()
        {
            try
            {
                IsLoaded = false;
                IsLoading = true;

                await LoadAsync();

                // Runs after LoadAsync, and still runs when LoadAsync returned early for lack of a
                // concept id.
                if (IsPneumatiquesCategorySelected)
                    await GetPneusAsync();
            }
            finally
            {
                // Reset in finally so the page leaves its loading state even if a fetch throws.
                IsLoaded = true;
                IsLoading = false;
            }
        }

        async Task LoadAsync()
        {
            if (PriseRendezVousViewModelData.ConceptData.ConceptId == null)
                return;

            var payload = new PrestationCategoriesPayload { IdConcept = PriseRendezVousViewModelData.ConceptData.ConceptId };

            var accountPersonalDataResponse = await DependencyService.Get<CRCCacheService>().FetchAsync<Business.Models.Compte.PersonalData.AccountPersonalDataResponse>(
                ServiceDescriptor.GET_PRESTATION_DONNEES_CLIENT,
                ViewModelCancellationToken,
                payload
            );

            // A failed fetch leaves the form as it is and, unlike the other loads here, shows no
            // error.
            if (!accountPersonalDataResponse.IsSuccessful) return;

            // Only empty fields are filled, so values already in the shared data, such as those
            // typed on an earlier visit, are not overwritten. Going through the setters also
            // updates the validity flags.
            if (string.IsNullOrEmpty(Email)) Email = accountPersonalDataResponse.Email;
            if (string.IsNullOrEmpty(MobileNumber)) MobileNumber = accountPersonalDataResponse.MobileNumber;
            if (string.IsNullOrEmpty(PhoneNumber)) PhoneNumber = accountPersonalDataResponse.PhoneNumber;
            if (string.IsNullOrEmpty(FirstName)) FirstName = accountPersonalDataResponse.FirstName;
            if (string.IsNullOrEmpty(LastName)) LastName = accountPersonalDataResponse.LastName;
            if (string.IsNullOrEmpty(PostalCode)) PostalCode = accountPersonalDataResponse.PostalCode;
            if (string.IsNullOrEmpty(City)) City = accountPersonalDataResponse.City;
        }

        async Task GetPneusAsync()
        {
            var payload = new PrestationCategoriesPayload { IdConcept = PriseRendezVousViewModelData.ConceptData.ConceptId };

            var pneusResponse = await DependencyService.Get<CRCCacheService>().FetchAsync<PneusResponse>(
                ServiceDescriptor.GET_PRESTATION_PNEUS,
                ViewModelCancellationToken,
                payload
            );

            if (!pneusResponse.IsSuccessful)
            {
                if (!ViewModelCancellationToken.IsCancellationRequested)
                    PrestationPageLoadErrorHandler.HandleOnPageLoadServerError(pneusResponse, this.NavigationService);
                return;
            }

            // Each choice becomes both key and value, and a repeated choice makes ToDictionary
            // throw. Assigning through the setter notifies the view of the new list.
            PneusList = pneusResponse.Choix.ToDictionary(key => key as object, value => value);
        }

        async Task ComfirmRendezVousAsync()
        {
            try
            {
                // IsLoading is cleared in finally whatever the outcome.
                IsLoading = true;

                var payload = GetPayloadRendezVous();
                var rendezVousResponse = await DependencyService.Get<CRCCacheService>().FetchAsync<RendezVousResponse>(
                    ServiceDescriptor.CREATE_PRISE_RENDEZVOUS,
                    ViewModelCancellationToken,
                    payload
                );

                if (!rendezVousResponse.IsSuccessful)
                {
                    HandleCreateRendezVousError(rendezVousResponse);
                    return;
                }

                GoToSummaryScreen(rendezVousResponse);
            }
            finally
            {
                IsLoading = false;
            }
        }

        private void HandleCreateRendezVousError(RendezVousResponse response)
        {
            // A missing code becomes 0, which matches no case below.
            int errorCode = response.Code ?? 0;
            String textError = response.ErrorMsg;
            // A technical server error replaces the server's message with the generic resource
            // text.
            if (response.HasTechnicalServerError())
                textError = TextResources.Technical_Server_Error_Post;

            MessageHelper.DisplayInformation(string.Empty, textError, OnInformationMessageOkClickedInvalidDate);


            // Runs when the user dismisses the message, using the errorCode captured from the
            // enclosing method.
            void OnInformationMessageOkClickedInvalidDate()
            {
                switch (errorCode)
                {
                    // Only codes 121 and 122 pop back to the previous page; any other code keeps
                    // the form open for another try.
                    case 122:
                    case 121:
                        NavigationService.Pop();
                        break;
                }
            }
        }

        RendezVousPayload GetPayloadRendezVous()
        {
            var payload = new RendezVousPayload { IdConcept = PriseRendezVousViewModelData.ConceptData.ConceptId };

            // LastName goes into Name, and the optional fields are sent as they are, even when
            // empty or null.
            payload.Coordonnees = new RendezVousPayload.CoordonneesPayload
            {
                Name = LastName,
                FirstName = FirstName,
                Email = Email,
                MobileNumber = MobileNumber,
                PhoneNumber = PhoneNumber,
                City = City,
                PostalCode = PostalCode,
            };

            // The date is null when no date and time was selected, because of the ?. operator.
            payload.Prestation = new RendezVousPayload.PrestationPayload
            {
                Id = PriseRendezVousViewModelData.PrestationData.PrestationId,
                Date = PriseRendezVousViewModelData.PrestationSelectDateTimeData.SelectedDateTime?.ToServerFormattedTime(),
                Commentaire = Commentaires,
            };

            // The first-registration date uses the same server format as the appointment date and
            // stays null when unset.
            payload.ComplementInformation = new RendezVousPayload.ComplementInformationPayload
            {
                Immatriculation = Immatriculation,
                MarqueModele = MarqueModel,
                MarqueDePneu = SelectedPneu,
                DateDeMiseEnCirculation = DateDeMiseEnCirculation?.ToServerFormattedTime(),
                KilometrageActuel = KilometrageActuel
            };

            return payload;
        }

        private void GoToSummaryScreen(RendezVousResponse rendezVousResponse)
        {
            // The confirmed page receives plain copies of the values it shows. For example, street
            // S, postal code C and town T become "S - C T", and the date line is "Le " followed by
            // the start date and the duration in brackets.
            NavigationService.Push(new Bill.ViewModels.PriseRendezVous.PriseRendezVousConfirmed.PriseRendezVousConfirmedViewModel
            {
                ConceptId = PriseRendezVousViewModelData.ConceptData.ConceptId,
                ConceptName = "à " + rendezVousResponse.LibellePrestataire,
                PrestationTitle = PriseRendezVousViewModelData.PrestationData.PrestationTitle,
                ConceptAddress = rendezVousResponse.Rue + " - " + rendezVousResponse.CodePostal + " " + rendezVousResponse.Ville,
                Duration = rendezVousResponse.Duree,
                IcsString = rendezVousResponse.IcsString,
                DateHeureRendezVousDurationFormatted = "Le " + rendezVousResponse.DateDebut.ToFormattedDateTimeOnly() + " (" + rendezVousResponse.Duree + ")"
            }, true);

            // ResetData comes last because the initializer above still reads ConceptId and
            // PrestationTitle from the shared data.
            PriseRendezVousViewModelData.ResetData();
        }
    }
}
