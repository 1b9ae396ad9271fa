/*
 * Shows the account's personal data as a list of item view models, lets the user switch into edit
 * mode, and sends edited values to the server after the card password is confirmed. Data comes
 * from the cache through Get and from the server through FetchAsync. A server answer equal to the
 * previous one is ignored, so the items and any edits in them are not rebuilt. ReadingMode toggles
 * between display and edit. Modify enters edit mode, and CancelEdit and GoBackCustom ask for
 * confirmation once an item has reported a change. ValidateModification opens the password popup.
 * Its ConfirmPasswordResult event drives the post of a payload built by matching items on their
 * titles, followed by a server reload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Bill.Business.Core.Messages.Msg;
using Bill.Business.Models.Compte.PersonalData;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Bill.Core.Commands;
using Bill.Utils.Helpers;

using GalaSoft.MvvmLight.Messaging;

using Xamarin.Forms;

namespace Bill.ViewModels.Compte.PersonalData
{
    public class ModifyPersonalDataViewModel : PageViewModelCacheAware
    {
        /// <summary>
        /// Holds the popup view model created for the current validation attempt; a new one
        /// replaces it on each attempt.
        /// </summary>
        private VerifyPasswordModifyPersonalDataViewModel _verifyPasswordModifyPersonalDataViewModel;
        /// <summary>
        /// Last successful response, used to skip rebuilding the items when the server returns
        /// equal data.
        /// </summary>
        private AccountPersonalDataResponse _oldAccountPersonnalDataResponse;
        /// <summary>
        /// Starts in display mode; edit mode is entered only through Modify.
        /// </summary>
        private bool _readingMode = true;

        private List<AccountPersonnalDataItemViewModel> _accountPersonnalDataItems;

        public List<AccountPersonnalDataItemViewModel> AccountPersonnalDataItems
        {
            get { return this._accountPersonnalDataItems; }
            set { this.SetDataBoundProperty(ref this._accountPersonnalDataItems, value); }
        }

        /// <summary>
        /// Keys are the codes sent back as CountryCode; values are what the selector and reading
        /// mode display. A code missing from this map shows no value.
        /// </summary>
        public static Dictionary<object, string> Countries { get; set; } = new Dictionary<object, string>()
        {
            { "DE", "ALLEMAGNE" },
            { "AD", "ANDORRE" },
            { "AT", "AUTRICHE" },
            { "BE", "BELGIQUE" },
            { "DK", "DANEMARK" },
            { "ES", "ESPAGNE" },
            { "FR", "FRANCE" },
            { "IT", "ITALIE" },
            { "LU", "LUXEMBOURG" },
            { "MU", "MAURICE" },
            { "MC", "MONACO" },
            { "NL", "PAYS-BAS" },
        };

        /// <summary>
        /// GenerateAccountPersonnalDataItemViewModels shows no value for a gender code not listed
        /// here, or for a null code.
        /// </summary>
        public static Dictionary<object, string> Genders { get; set; } = new Dictionary<object, string>()
        {
            { "1", "Mme" },
            { "2", "Mlle" },
            { "3", "M." }
        };

        public bool ReadingMode
        {
            get { return this._readingMode; }
            set
            {
                if (this.SetDataBoundProperty(ref this._readingMode, value))
                {
                    // Re-queries the validate command only when the mode actually changed.
                    this.ValidateModificationCommand.ChangeCanExecute();
                }
            }
        }

        /// <summary>
        /// These commands are rebuilt on each read, whereas ValidateModificationCommand is created
        /// once in the constructor so that ChangeCanExecute reaches the instance the view is bound
        /// to.
        /// </summary>
        public Command GoBackCustomCommand => new Command(this.GoBackCustom);

        public Command ModifyCommand => new Command(this.Modify);

        public Command CancelEditCommand => new Command(this.CancelEdit);

        public Command ValidateModificationCommand { get; private set; }

        /// <summary>
        /// Set by any item's ReadingModeValueChanged event and cleared when edit mode starts; it
        /// decides whether cancel and back need confirmation.
        /// </summary>
        private bool _accountPersonalDataModified;

        public ModifyPersonalDataViewModel() : base(LoadingMode.LoadFromCacheThenServer, StatisticsInfo.Modules.InfosPerso, trackViewOnLoaded: true)
        {
            this.ValidateModificationCommand = new Command(this.ValidateModification, this.CanExecuteValidateModification);
        }

        public override Task<bool> LoadDataFromCache()
        {
            return this.LoadDataAsync(forceServerData: false);
        }

        public override Task<bool> LoadDataFromServer()
        {
            return this.LoadDataAsync(forceServerData: true);
        }

        /// <summary>
        /// Returns true when the items are current, either rebuilt from a successful response or
        /// left alone because the server data equals the last response. Returns false on a null or
        /// unsuccessful response, keeping the previous items.
        /// </summary>
        private async Task<bool> LoadDataAsync(bool forceServerData)
        {
            AccountPersonalDataResponse accountPersonnalDataResponse;

            if (!forceServerData)
            {
                accountPersonnalDataResponse = await DependencyService
                    .Get<CRCCacheService>()
                    .Get<AccountPersonalDataResponse>(
                        ServiceDescriptor.MON_COMPTE_INFORMATIONS,
                        cancellationToken: this.ViewModelCancellationToken);
            }
            else
            {
                accountPersonnalDataResponse = await DependencyService
                    .Get<CRCCacheService>()
                    .FetchAsync<AccountPersonalDataResponse>(
                        ServiceDescriptor.MON_COMPTE_INFORMATIONS,
                        this.ViewModelCancellationToken);

                // Only server data is compared; an unchanged answer returns early so items,
                // including edits in progress, are not replaced.
                if (accountPersonnalDataResponse.IsEqualWith(this._oldAccountPersonnalDataResponse))
                {
                    return true;
                }
            }

            // The cache answers a missing entry with an empty, unsuccessful response (not null).
            if (accountPersonnalDataResponse == null || !accountPersonnalDataResponse.IsSuccessful)
            {
                return false;
            }

            // Stored only after the success check, so a failed fetch never becomes the comparison
            // base.
            this._oldAccountPersonnalDataResponse = accountPersonnalDataResponse;

            this.AccountPersonnalDataItems = this.GenerateAccountPersonnalDataItemViewModels(accountPersonnalDataResponse);
            // Removing before adding keeps the handler attached at most once per item.
            this.AccountPersonnalDataItems.ForEach(
                accountDataItem =>
                {
                    accountDataItem.ReadingModeValueChanged -= this.AccountDataItemValueChanged;
                    accountDataItem.ReadingModeValueChanged += this.AccountDataItemValueChanged;
                });

            return true;
        }

        /// <summary>
        /// Builds twelve fields in display order. GenerateModifyAccountPersonalDataPayload later
        /// finds fields by Title, so every title in this list must stay unique. Each item receives
        /// its initial value both as its constructor argument and as ReadingModeValue.
        /// </summary>
        private List<AccountPersonnalDataItemViewModel> GenerateAccountPersonnalDataItemViewModels(AccountPersonalDataResponse accountPersonalDataResponse)
        {
            // Interpolation never gives null. Example: number "12" and street "Main Street" give
            // "12 Main Street", while two null parts give a single space, which the whitespace
            // check below turns into null.
            string fullAddress = $"{accountPersonalDataResponse.AddressNumber} {accountPersonalDataResponse.Address}";

            // Formats with the current culture's short date pattern ("d"); a missing date yields
            // null.
            string birthDate = accountPersonalDataResponse.BirthDate.HasValue ? accountPersonalDataResponse.BirthDate.Value.ToString(format: "d") : null;

            string address = string.IsNullOrWhiteSpace(fullAddress) ? null : fullAddress;

            // First name, last name and birth date are built without IsEditable = true, unlike the
            // gender, address, contact and country fields. Postal code, email and mobile number
            // get custom validators and messages, and both phone numbers are shown with spaces
            // removed.
            return new List<AccountPersonnalDataItemViewModel>
                   {
                       new AccountPersonnalDataItemViewModel(accountPersonalDataResponse.GenderCode)
                       {
                           // A null gender code becomes the empty string before the lookup,
                           // because a null dictionary key cannot be looked up. An unknown code
                           // shows nothing, while SelectorCode keeps the raw code.
                           Title = TextResources.Compte_ModificationInfosPersonnelles_Civilite,
                           ReadingModeValue = Genders.GetValueOrDefault(accountPersonalDataResponse.GenderCode ?? string.Empty),
                           IsMandatory = true,
                           IsEditable = true,
                           IsTextField = false,
                           SelectorItems = Genders,
                           SelectorCode = accountPersonalDataResponse.GenderCode
                       },
                       new AccountPersonnalDataItemViewModel(accountPersonalDataResponse.FirstName)
                       {
                           Title = TextResources.Compte_ModificationInfosPersonnelles_Prenom,
                           IsMandatory = true,
                           ReadingModeValue = accountPersonalDataResponse.FirstName,
                           IsTextField = true
                       },
                       new AccountPersonnalDataItemViewModel(accountPersonalDataResponse.LastName)
                       {
                           Title = TextResources.Compte_ModificationInfosPersonnelles_Nom,
                           IsMandatory = true,
                           ReadingModeValue = accountPersonalDataResponse.LastName,
                           IsTextField = true
                       },
                       new AccountPersonnalDataItemViewModel(birthDate)
                       {
                           Title = TextResources.Compte_ModificationInfosPersonnelles_DateNaissance,
                           IsMandatory = true,
                           IsTextField = true,
                           ReadingModeValue = birthDate},
                       new AccountPersonnalDataItemViewModel(address)
                       {
                           Title = TextResources.Compte_ModificationInfosPersonnelles_Adresse,
                           ReadingModeValue = address,
                           IsMandatory = true,
                           IsEditable = true,
                           IsTextField = true,
                           MaxLength = 35
                       },
                       new AccountPersonnalDataItemViewModel(accountPersonalDataResponse.AddressExtraInformations)
                       {
                           Title = TextResources.Compte_ModificationInfosPersonnelles_AdresseComplement,
                           ReadingModeValue = accountPersonalDataResponse.AddressExtraInformations,
                           IsEditable = true,
                           IsTextField = true,
                           MaxLength = 40
                       },
                       new AccountPersonnalDataItemViewModel(accountPersonalDataResponse.PostalCode)
                       {
                           Title = TextResources.Compte_ModificationInfosPersonnelles_AdresseCodePostal,
                           ReadingModeValue = accountPersonalDataResponse.PostalCode,
                           IsMandatory = true,
                           IsEditable = true,
                           IsTextField = true,
                           MaxLength = 8,
                           Keyboard = Keyboard.Numeric,
                           CustomValidationFunc = (readingModeValue) => PostalCodeHelper.Validate(readingModeValue, true),
                           CustomValidationMessage = TextResources.Compte_InfoPerso_CodePostalInvalid
                       },
                       new AccountPersonnalDataItemViewModel(accountPersonalDataResponse.City)
                       {
                           Title = TextResources.Compte_ModificationInfosPersonnelles_AdresseVille,
                           ReadingModeValue = accountPersonalDataResponse.City,
                           IsMandatory = true,
                           IsEditable = true,
                           IsTextField = true,
                           MaxLength = 40
                       },
                       new AccountPersonnalDataItemViewModel(accountPersonalDataResponse.CountryCode)
                       {
                           Title = TextResources.Compte_ModificationInfosPersonnelles_AdressePays,
                           ReadingModeValue = Countries.GetValueOrDefault(accountPersonalDataResponse.CountryCode ?? string.Empty),
                           IsMandatory = true,
                           IsEditable = true,
                           SelectorItems = Countries,
                           SelectorCode = accountPersonalDataResponse.CountryCode
                       },
                       new AccountPersonnalDataItemViewModel(accountPersonalDataResponse.Email)
                       {
                           Title = TextResources.Compte_ModificationInfosPersonnelles_Email,
                           ReadingModeValue = accountPersonalDataResponse.Email,
                           IsMandatory = true,
                           IsEditable = true,
                           IsTextField = true,
                           MaxLength = 100,
                           Keyboard = Keyboard.Email,
                           CustomValidationFunc = (readingModeValue) => !string.IsNullOrWhiteSpace(readingModeValue) && MailHelper.Validate(readingModeValue),
                           CustomValidationMessage = TextResources.Compte_ModificationInfosPersonnelles_ErreurMail
                       },
                       new AccountPersonnalDataItemViewModel(accountPersonalDataResponse.MobileNumber?.Replace(" ", string.Empty))
                       {
                           Title = TextResources.Compte_ModificationInfosPersonnelles_TelMobile,
                           ReadingModeValue = accountPersonalDataResponse.MobileNumber?.Replace(" ", string.Empty),
                           IsMandatory = true,
                           IsEditable = true,
                           IsTextField = true,
                           Keyboard = Keyboard.Telephone,
                           CustomValidationFunc = (readingModeValue) => PhoneHelper.Validate(readingModeValue, true),
                           CustomValidationMessage = TextResources.Compte_ModificationInfosPersonnelles_ErreurMobile
                       },
                       new AccountPersonnalDataItemViewModel(accountPersonalDataResponse.PhoneNumber?.Replace(" ", string.Empty))
                       {
                           Title = TextResources.Compte_ModificationInfosPersonnelles_TelFixe,
                           ReadingModeValue = accountPersonalDataResponse.PhoneNumber?.Replace(" ", string.Empty),
                           IsEditable = true,
                           IsTextField = true,
                           Keyboard = Keyboard.Telephone,
                           FieldLengthErrorMessage = TextResources.Compte_ModificationInfosPersonnelles_ErreurMobile
                       }
                   };
        }

        /// <summary>
        /// Each value is read from the item whose Title equals the matching resource text, and
        /// Single throws if a title is missing or duplicated. Selector fields send SelectorCode and
        /// text fields send ReadingModeValue. First name, last name and birth date are not sent;
        /// the card number comes from AppContext.Context.
        /// </summary>
        private ModifyAccountPersonalDataPayload GenerateModifyAccountPersonalDataPayload(string cardPassword)
        {
            var payload = new ModifyAccountPersonalDataPayload(AppContext.Context.FidelityCardNumber, cardPassword)
            {
                Email = this.AccountPersonnalDataItems.Single(item => string.Equals(item.Title, TextResources.Compte_ModificationInfosPersonnelles_Email)).ReadingModeValue,
                PhoneNumberCellular = this.AccountPersonnalDataItems.Single(item => string.Equals(item.Title, TextResources.Compte_ModificationInfosPersonnelles_TelMobile)).ReadingModeValue,
                PostalCode = this.AccountPersonnalDataItems.Single(item => string.Equals(item.Title, TextResources.Compte_ModificationInfosPersonnelles_AdresseCodePostal)).ReadingModeValue,
                PhoneNumber = this.AccountPersonnalDataItems.Single(item => string.Equals(item.Title, TextResources.Compte_ModificationInfosPersonnelles_TelFixe)).ReadingModeValue,
                CountryCode = this.AccountPersonnalDataItems.Single(item => string.Equals(item.Title, TextResources.Compte_ModificationInfosPersonnelles_AdressePays)).SelectorCode,
                GenderCode = this.AccountPersonnalDataItems.Single(item => string.Equals(item.Title, TextResources.Compte_ModificationInfosPersonnelles_Civilite)).SelectorCode,
                Address = this.AccountPersonnalDataItems.Single(item => string.Equals(item.Title, TextResources.Compte_ModificationInfosPersonnelles_Adresse)).ReadingModeValue,
                AddressExtraInformations = this.AccountPersonnalDataItems.Single(item => string.Equals(item.Title, TextResources.Compte_ModificationInfosPersonnelles_AdresseComplement)).ReadingModeValue,
                City = this.AccountPersonnalDataItems.Single(item => string.Equals(item.Title, TextResources.Compte_ModificationInfosPersonnelles_AdresseVille)).ReadingModeValue,
            };

            return payload;
        }

        /// <summary>
        /// Any item change marks the data as modified and re-checks whether validation is allowed.
        /// </summary>
        private void AccountDataItemValueChanged(object sender, EventArgs e)
        {
            this._accountPersonalDataModified = true;

            this.ValidateModificationCommand.ChangeCanExecute();
        }

        /// <summary>
        /// Disabled when the list is null or empty. Otherwise any item blocks validation if its
        /// CustomValidation is false, or if it is mandatory and blank. Example: clearing the
        /// mandatory city field, or leaving only spaces in it, disables the button.
        /// </summary>
        private bool CanExecuteValidateModification()
        {
            if (this.AccountPersonnalDataItems == null || !this.AccountPersonnalDataItems.Any())
            {
                return false;
            }

            bool hasErrors = this.AccountPersonnalDataItems.Any(
                    item => !item.CustomValidation || (item.IsMandatory && string.IsNullOrWhiteSpace(item.ReadingModeValue)));

            return !hasErrors;
        }

        private void ValidateModification()
        {
            // IsLoading stays on until the popup reports back; each path of the result handler
            // clears it on the UI thread.
            this.IsLoading = true;

            // A fresh popup view model for each attempt; removing before adding leaves exactly one
            // subscription.
            this._verifyPasswordModifyPersonalDataViewModel = new VerifyPasswordModifyPersonalDataViewModel();
            this._verifyPasswordModifyPersonalDataViewModel.ConfirmPasswordResult -= this.ConfirmPasswordViewModelConfirmPasswordResult;
            this._verifyPasswordModifyPersonalDataViewModel.ConfirmPasswordResult += this.ConfirmPasswordViewModelConfirmPasswordResult;

            this.NavigationService.PushPopupAsync(this._verifyPasswordModifyPersonalDataViewModel);
        }

        private void ConfirmPasswordViewModelConfirmPasswordResult(object sender, string fidelityCardPassword)
        {
            // The event handler is synchronous, so the async work runs detached through
            // FireAndForget.
            this.ConfirmPasswordViewModelConfirmPasswordResultAsync(fidelityCardPassword: fidelityCardPassword).FireAndForget();
        }

        private async Task ConfirmPasswordViewModelConfirmPasswordResultAsync(string fidelityCardPassword)
        {
            // A null password means the popup was closed without confirming; only the loading
            // state is cleared.
            if (fidelityCardPassword == null)
            {
                ThreadHelper.InvokeOnUIThread(() => { this.IsLoading = false; });
                return;
            }

            var payload = this.GenerateModifyAccountPersonalDataPayload(cardPassword: fidelityCardPassword);

            // Only the postal code is trimmed before sending; the other fields are sent as they
            // were entered.
            if (payload.PostalCode != null)
            {
                payload.PostalCode = payload.PostalCode.Trim();
            }

            var result = await DependencyService
                .Get<HttpService>()
                .Post<GenericResponse>(
                    serviceDescriptor: ServiceDescriptor.MON_COMPTE_MODIFIER_INFORMATIONS,
                    payload: payload);

            // The error text is shown only when the server supplied one. Edit mode and the entered
            // values stay as they are, so the user can retry.
            if (!result.IsSuccessful)
            {
                if (!string.IsNullOrWhiteSpace(result.ErrorMsg))
                {
                    MessageHelper.DisplayError(
                        title: TextResources.Commun_PopUp_Oups,
                        content: result.ErrorMsg);
                }

                ThreadHelper.InvokeOnUIThread(() => { this.IsLoading = false; });
                return;
            }

            // Returns to display mode before reloading; the reload rebuilds the items unless the
            // server data equals the last response.
            this.ReadingMode = true;

            await this.LoadDataFromServer();

            ThreadHelper.InvokeOnUIThread(() => { this.IsLoading = false; });
        }

        private void Modify()
        {
            // Editing is refused while offline: a warning banner is shown and the mode stays
            // unchanged.
            if (!this.IsNetworkConnected)
            {
                Messenger.Default.Send(
                    new DisplayStatusMessage(
                        message: TextResources.Commun_Bandeau_PasInternet,
                        severity: DisplayStatusMessage.Severity.Warning));

                return;
            }

            // Clears the change flag so that only edits made in this edit session trigger the
            // cancel confirmation.
            this._accountPersonalDataModified = false;
            this.ReadingMode = false;
        }

        private void CancelEdit()
        {
            // With no changes, leave edit mode at once. Otherwise ask first: on yes, each item is
            // restored with RollbackValue before leaving edit mode, and on no, editing continues.
            if (!this._accountPersonalDataModified)
            {
                this.ReadingMode = true;
                return;
            }

            MessageHelper.DisplayConfirmation(
                TextResources.Compte_ModificationInfosPersonnelles_TitreAnnuler,
                content: TextResources.Compte_ModificationInfosPersonnelles_TextAnnuler,
                actionOnResponse: (answer) =>
                                {
                                    if (answer)
                                    {
                                        this.AccountPersonnalDataItems.ForEach(accountItem => { accountItem.RollbackValue(); });
                                        this.ReadingMode = true;
                                    }
                                });
        }

        private void GoBackCustom()
        {
            // Asks only in edit mode with changes. Leaving the page does not roll item values
            // back.
            if (!this.ReadingMode && this._accountPersonalDataModified)
            {
                MessageHelper.DisplayConfirmation(
                    TextResources.Compte_ModificationInfosPersonnelles_TitreAnnuler,
                    content: TextResources.Compte_ModificationInfosPersonnelles_TextAnnuler,
                    actionOnResponse: (answer) =>
                                    {
                                        if (answer)
                                        {
                                            this.NavigationService.Pop();
                                        }
                                    });
            }
            else
            {
                this.NavigationService.Pop();
            }
        }
    }
}
