/*
 * Collects the first step of fidelity card creation: gender, names, birth date, country and postal
 * address. Every input setter refreshes GoToNextStepCommand, whose CanGoToNextStep check allows
 * progress only with the required fields, a valid postal code and a minimum age. Running the
 * command asks the server whether such a client already exists; if not, it passes a
 * CreationCardPayload to ContactStepViewModel. The address can be typed or picked from a modal
 * GeopostalInputViewModel, whose selection event fills the address fields and makes the address
 * input visible.
 */
using Bill.Business.Models.Compte.FidelityCardCreation;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Helpers;
using Bill.Core.Commands;
using Bill.Utils.Helpers;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using static Bill.Business.Resources.TextResources;

namespace Bill.ViewModels.CreationFid
{
    public class UserInformationStepViewModel : PageViewModelBase
    {
        #region Constructor

        private readonly FirebaseStatisticService _firebaseStatisticService = DependencyService.Get<FirebaseStatisticService>();

        public UserInformationStepViewModel() : base(
            StatisticsInfo.Modules.CreationFid,
            Business.Services.BatchProxyService.TrackView.None)
        {
            // The command has to exist before any input setter runs, because each setter calls
            // ChangeCanExecute on it.
            GoToNextStepCommand = new CommandAsync(() => GoToNextStepAsync(), () => CanGoToNextStep());
        }

        #endregion

        #region Overrides

        public override void OnAppearing()
        {
            base.OnAppearing();

            // Sent each time OnAppearing runs, not once per creation flow.
            _firebaseStatisticService.SendCreationFidStep(FirebaseStatisticService.CreateFidStep.UserInformationStep);
        }

        #endregion

        #region Properties

        private string _selectedCountryCode = CountryHelper.DefaultCountryCode;
        /// <summary>
        /// CountryHelper builds this dictionary on every read.
        /// </summary>
        public Dictionary<object, string> Countries => CountryHelper.GetCountries();
        public string SelectedCountryCode
        {
            get => _selectedCountryCode;
            set
            {
                if (SetDataBoundProperty(ref _selectedCountryCode, value))
                {
                    // Until an address point has been picked, the manual address input is shown
                    // only for a country other than the default. After a pick it stays shown,
                    // whatever country is chosen.
                    if (!HasGeoPointSelected)
                    {
                        ShowPostalAddressInput = SelectedCountryCode != CountryHelper.DefaultCountryCode;
                    }
                }
            }
        }

        public bool HasGeoPointSelected { get; set; }

        /// <summary>
        /// Used by CanGoToNextStep: the birth date plus this many years must not fall after today.
        /// </summary>
        private const int ServiceMinimumRequiredAge = 15;

        private GeopostalInputViewModel _geopostalInputViewModel;

        #endregion
        #region Input properties

        private bool _showPostalAddressInput;

        private string _gender;
        public string Gender
        {
            get => _gender;
            set
            {
                if (SetDataBoundProperty(ref _gender, value))
                {
                    GoToNextStepCommand.ChangeCanExecute();
                }
            }
        }

        private string _firstName;
        public string FirstName
        {
            get => _firstName;
            set
            {
                if (SetDataBoundProperty(ref _firstName, value))
                {
                    GoToNextStepCommand.ChangeCanExecute();
                }
            }
        }

        private string _lastName;
        public string LastName
        {
            get => _lastName;
            set
            {
                if (SetDataBoundProperty(ref _lastName, value))
                {
                    GoToNextStepCommand.ChangeCanExecute();
                }
            }
        }

        private string _houseNumber;
        public string HouseNumber
        {
            get => _houseNumber;
            set
            {
                // HouseNumber, Street and City are not checked in CanGoToNextStep, but their
                // setters refresh the command the same way.
                if (SetDataBoundProperty(ref _houseNumber, value))
                {
                    GoToNextStepCommand.ChangeCanExecute();
                }
            }
        }

        private string _street;
        public string Street
        {
            get => _street;
            set
            {
                if (SetDataBoundProperty(ref _street, value))
                {
                    GoToNextStepCommand.ChangeCanExecute();
                }
            }
        }

        private string _postalCode;
        public string PostalCode
        {
            get => _postalCode;
            set
            {
                if (SetDataBoundProperty(ref _postalCode, value))
                {
                    GoToNextStepCommand.ChangeCanExecute();
                }
            }
        }

        private string _city;
        public string City
        {
            get => _city;
            set
            {
                if (SetDataBoundProperty(ref _city, value))
                {
                    GoToNextStepCommand.ChangeCanExecute();
                }
            }
        }

        private DateTime? _birthdate;
        public DateTime? BirthDate
        {
            get => _birthdate;
            set
            {
                if (SetDataBoundProperty(ref _birthdate, value))
                {
                    GoToNextStepCommand.ChangeCanExecute();
                }
            }
        }
        #endregion

        public bool ShowPostalAddressInput
        {
            get => _showPostalAddressInput;
            set => SetDataBoundProperty(ref _showPostalAddressInput, value);
        }

        #region Commands

        public CommandAsync GoToNextStepCommand { get; private set; }
        public Command GoBackCommand => new Command(() => NavigationService.PopModal());
        public Command ShowNotEditableMessageCommand => new Command(ShowNotEditable);
        public Command GoToPostalInputCommand => new Command(GoToPostalInput);

        #endregion

        #region Commands methods

        private async Task GoToNextStepAsync()
        {
            try
            {
                // Offline, only an information banner is posted; the method still raises IsLoading
                // and sends the request.
                if (!IsNetworkConnected)
                {
                    Messenger.Default.Send(new Business.Core.Messages.Msg.DisplayStatusMessage(Commun_Bandeau_PasInternet, Business.Core.Messages.Msg.DisplayStatusMessage.Severity.Information));
                }

                IsLoading = true;

                // The existence check sends only the names, birth date and country.
                var checkClientExistencypayload = new CheckClientExistencyPayload
                {
                    FirstName = FirstName,
                    LastName = LastName,
                    BirthDate = BirthDate,
                    CountryCode = SelectedCountryCode
                };

                var response = await DependencyService
                    .Get<HttpService>()
                    .Post<CheckClientExistencyResponse>(
                        ServiceDescriptor.MON_COMPTE_CREATION_CARTE_FID_VERIFICATION_EXISTENCE_CLIENT,
                        checkClientExistencypayload);

                // A failed call returns without a message; the finally block still clears the
                // loading flag.
                if (!response.IsSuccessful)
                {
                    return;
                }

                // An existing client stops the flow with the duplicate-card error instead of
                // moving to the next step.
                if (response.IsExistingClient)
                {
                    MessageHelper.DisplayError(
                        string.Empty,
                        MonCompte_Doublon_Fid);

                    return;
                }

                // Gender is sent as CiviliteCode, and the address fields go as typed or as filled
                // from the picked point.
                var model = new ContactStepViewModel(new CreationCardPayload
                {
                    CiviliteCode = Gender,
                    LastName = LastName,
                    FirstName = FirstName,
                    BirthDate = BirthDate,
                    AddressNumber = HouseNumber,
                    AddressStreet = Street,
                    CodePostal = PostalCode,
                    City = City,
                    CountryCode = SelectedCountryCode,
                });

                await NavigationService.PushAsync(model);
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Null or blank gender and names fail, as does a postal code that
        /// PostalCodeHelper.Validate rejects with its second argument true. A null BirthDate makes
        /// the lifted comparison false, so the step stays disabled. Otherwise the birth date plus
        /// 15 years must fall on or before today: someone whose fifteenth birthday is today passes,
        /// and someone a day younger fails.
        /// </summary>
        private bool CanGoToNextStep() =>
            !string.IsNullOrWhiteSpace(Gender)
            && !string.IsNullOrWhiteSpace(FirstName)
            && !string.IsNullOrWhiteSpace(LastName)
            && PostalCodeHelper.Validate(PostalCode, true)
            && (BirthDate?.Date.AddYears(ServiceMinimumRequiredAge) <= DateTime.Now.Date);

        private void ShowNotEditable() =>
            MessageHelper.DisplayInformation(
                string.Empty,
                CreationFid_SaisieInfo_Blocage);

        #region Geopostal

        private void GoToPostalInput()
        {
            // A new picker is created on each tap; removing the handler before adding it keeps
            // exactly one subscription on that instance.
            _geopostalInputViewModel = new GeopostalInputViewModel();

            _geopostalInputViewModel.GeoPointSelected -= Viewmodel_GeoPointSelected;
            _geopostalInputViewModel.GeoPointSelected += Viewmodel_GeoPointSelected;

            NavigationService.PushModal(_geopostalInputViewModel);
        }

        /// <summary>
        /// Even a null point marks a selection and shows the address input; the fields are
        /// overwritten only when a point arrives.
        /// </summary>
        private void Viewmodel_GeoPointSelected(object sender, GeoPostalPoint selectedPoint)
        {
            if (selectedPoint != null)
            {
                HouseNumber = selectedPoint.Housenumber;
                // For a point of type "street", Name holds the street; for other types the
                // separate Street value is used.
                Street = selectedPoint.Type == "street" ? selectedPoint.Name : selectedPoint.Street;
                PostalCode = selectedPoint.Postcode;
                City = selectedPoint.City;
            }

            HasGeoPointSelected = true;
            ShowPostalAddressInput = true;

            // Closes the picker and detaches from the instance stored in _geopostalInputViewModel,
            // which is the one created by the latest GoToPostalInput.
            NavigationService.PopModal();
            _geopostalInputViewModel.GeoPointSelected -= Viewmodel_GeoPointSelected;
        }

        #endregion

        #endregion
    }
}
