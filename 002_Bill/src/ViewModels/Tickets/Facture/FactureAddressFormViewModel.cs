/*
 * Modal form for editing a billing address. Assigning ClientInfo copies its fields into the
 * editable properties through their setters, then clears the modified flag that those setters
 * raised. Every field setter re-evaluates UpdateFactureAddressCommand, and the postal code setter
 * also revalidates the code first. Submitting writes the fields back into the same ClientInfo
 * object, hands it to AdressUpdated and closes the modal. Closing after edits asks for
 * confirmation first.
 */
using System;
using System.Collections.Generic;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Models.Referentials;
using Bill.Business.Models.Services;
using Bill.Business.Models.Tickets;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Abstract;
using static Bill.Business.Services.BatchProxyService;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Bill.Utils.Helpers;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;

namespace Bill.ViewModels.Tickets.Facture
{
    public class FactureAddressFormViewModel : PageViewModelBase
    {
        /// <summary>
        /// Holds the default country code until ClientInfo supplies the real one.
        /// </summary>
        private string _selectedCountryCode = CountryHelper.DefaultCountryCode;
        private ClientInfo _clientInfo;
        private bool _isPostalCodeValid;

        private string _postalCode;
        private string _city;
        private string _roadAddress;
        private string _firstName;
        /// <summary>
        /// Set by any field setter whose value actually changes, and reset only at the end of the
        /// ClientInfo setter. It therefore tracks edits made after loading.
        /// </summary>
        private bool _accountPersonalDataModified;
        private string _lastName;

        public Dictionary<object, string> Countries => CountryHelper.GetCountries();

        public string PostalCode
        {
            get => _postalCode;
            set
            {
                if (_postalCode != value)
                {
                    _postalCode = value;
                    _accountPersonalDataModified = true;
                    // Recomputes IsPostalCodeValid and then refreshes the command's enabled state.
                    CheckPostalCode();
                }
            }
        }

        public string City
        {
            get => _city;
            set
            {
                if (_city != value)
                {
                    _city = value;
                    _accountPersonalDataModified = true;
                    UpdateFactureAddressCommand.ChangeCanExecute();
                }
            }
        }

        public string RoadAddress
        {
            get => _roadAddress;
            set
            {
                if (_roadAddress != value)
                {
                    _roadAddress = value;
                    _accountPersonalDataModified = true;
                    UpdateFactureAddressCommand.ChangeCanExecute();
                }
            }
        }

        public string FirstName
        {
            get => _firstName;
            set
            {
                if (_firstName != value)
                {
                    _firstName = value;
                    _accountPersonalDataModified = true;
                    UpdateFactureAddressCommand.ChangeCanExecute();
                }
            }
        }

        public string LastName
        {
            get => _lastName;
            set
            {
                if (_lastName != value)
                {
                    _lastName = value;
                    _accountPersonalDataModified = true;
                    UpdateFactureAddressCommand.ChangeCanExecute();
                }
            }
        }

        public string SelectedCountryCode
        {
            get => _selectedCountryCode;
            set
            {
                if (_selectedCountryCode != value)
                {
                    _selectedCountryCode = value;
                    _accountPersonalDataModified = true;
                    UpdateFactureAddressCommand.ChangeCanExecute();
                }
            }
        }

        public bool IsPostalCodeValid
        {
            get { return _isPostalCodeValid; }
            set { SetDataBoundProperty(ref _isPostalCodeValid, value, false); }
        }

        public ClientInfo ClientInfo
        {
            // The getter is private, so from outside this property can only be assigned.
            private get { return _clientInfo; }
            set
            {
                // The value is dereferenced at once, so it must not be null. Fields go through the
                // public setters so the postal code check and command refresh run.
                _clientInfo = value;
                PostalCode = _clientInfo.PostalCode;
                City = _clientInfo.City;
                RoadAddress = _clientInfo.RoadAddress;
                FirstName = _clientInfo.FirstName;
                LastName = _clientInfo.LastName;
                SelectedCountryCode = _clientInfo.CountryCode;
                // Reset last because each assignment above sets the flag whenever it changes a
                // value.
                _accountPersonalDataModified = false;
            }
        }

        public Command UpdateFactureAddressCommand { get; private set; }
        public Command CloseCommand => new Command(Close);

        /// <summary>
        /// Must be assigned before submitting, because UpdateFactureAddress invokes it without a
        /// null check.
        /// </summary>
        public Action<ClientInfo> AdressUpdated { get; set; }

        public FactureAddressFormViewModel() :
          base(StatisticsInfo.Modules.Tickets)
        {
            UpdateFactureAddressCommand = new Command(UpdateFactureAddress, CanUpdateFactureAddress);
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            // Validates again on appearing. This covers a loaded postal code equal to the previous
            // value, where the setter skipped CheckPostalCode.
            CheckPostalCode();
        }

        private void CheckPostalCode()
        {
            // A null postal code counts as invalid without reaching the validator.
            IsPostalCodeValid = PostalCode != null && PostalCodeHelper.Validate(PostalCode, true);
            UpdateFactureAddressCommand.ChangeCanExecute();
        }

        private bool CanUpdateFactureAddress()
        {
            // Disabled until ClientInfo is set. The country is not part of this check.
            return ClientInfo != null
                && IsPostalCodeValid
                && !string.IsNullOrWhiteSpace(City)
                && !string.IsNullOrWhiteSpace(RoadAddress)
                && !string.IsNullOrWhiteSpace(FirstName)
                && !string.IsNullOrWhiteSpace(LastName);
        }

        private void UpdateFactureAddress()
        {
            // Writes into the very object given through ClientInfo, so that instance is changed
            // before the callback receives it.
            ClientInfo.PostalCode = PostalCode;
            ClientInfo.City = City;
            ClientInfo.RoadAddress = RoadAddress;
            ClientInfo.FirstName = FirstName;
            ClientInfo.LastName = LastName;
            ClientInfo.CountryCode = SelectedCountryCode;
            // The country name is derived from the selected code rather than entered separately.
            ClientInfo.Country = CountryHelper.GetCountryFromCode(SelectedCountryCode);
            AdressUpdated.Invoke(ClientInfo);
            NavigationService.PopModal(false);
        }

        private void Close()
        {
            Action closeAction = () =>
            {
                NavigationService.PopModal(false);
            };

            // With no edits since loading, the form closes without asking.
            if (!_accountPersonalDataModified)
            {
                closeAction.Invoke();
                return;
            }

            MessageHelper.DisplayConfirmation(TextResources.Ticket_SaisieAdresse_FermetureTitre, TextResources.Ticket_SaisieAdresse_FermetureDescription, (response) => {
                // Only a positive answer closes the form; otherwise the form stays open with its
                // edits.
                if (response)
                {
                    closeAction.Invoke();
                }
            });
        }
    }
}
