/*
 * View model for an account's personal data page, which shows the data read-only and lets the user
 * edit it and send the changes. LoadDataAsync fills it from the cache first and then from the
 * server. It builds one item view model per field and subscribes to each item's value-change
 * event, which records that something changed and re-checks whether the validate command may run.
 * Saving goes through a password popup. The popup's result event triggers the POST of a payload
 * built from the items, and on success the page returns to reading mode and reloads from the
 * server. Cancel and back ask for confirmation when edits exist; confirming a cancel rolls every
 * item back.
 */
namespace Bill.UI.Compte.PersonalData
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Bill.Core;
    using Bill.Core.Messages.Msg;
    using Bill.Data;
    using Bill.Models.Compte.PersonalData;
    using Bill.Models.Services;
    using Bill.Services;
    using Bill.Services.Http;
    using Bill.Utils;
    using Bill.Utils.Extensions;
    using Bill.Utils.Helpers;
    using GalaSoft.MvvmLight.Messaging;
    using Xamarin.Forms;

    public class ModifyPersonalDataViewModel : PageViewModelCacheAware
    {
        /// <summary>
        /// Popup created anew on each validation. Its result event is the only path by which the
        /// payload is sent.
        /// </summary>
        private VerifyPasswordModifyPersonalDataViewModel _verifyPasswordModifyPersonalDataViewModel;

        /// <summary>
        /// Last response applied to the items. A server load compares against it and skips
        /// rebuilding the list when the data is equal, so in-progress edits and subscriptions stay
        /// untouched.
        /// </summary>
        private AccountPersonalDataResponse _oldAccountPersonnalDataResponse;

        /// <summary>
        /// Keys are the codes written to the payload through SelectorCode, and values are the
        /// labels shown. It is static and settable, so every instance shares the same table.
        /// </summary>
        public static Dictionary<object, string> Countries { get; set; } = new Dictionary<object, string> { { "DE", "ALLEMAGNE" }, { "AD", "ANDORRE" }, { "AT", "AUTRICHE" }, { "BE", "BELGIQUE" }, { "DK", "DANEMARK" }, { "ES", "ESPAGNE" }, { "FR", "FRANCE" }, { "IT", "ITALIE" }, { "LU", "LUXEMBOURG" }, { "MU", "MAURICE" }, { "MC", "MONACO" }, { "NL", "PAYS-BAS" } };

        /// <summary>
        /// Same shape as Countries. The code, not the label, is what ends up in GenderCode.
        /// </summary>
        public static Dictionary<object, string> Genders { get; set; } = new Dictionary<object, string> { { "1", "Mme" }, { "2", "Mlle" }, { "3", "M." } };

        /// <summary>
        /// Replaced as a whole on each load. GenerateModifyAccountPersonalDataPayload finds items
        /// by Title with Single, so each Title must occur exactly once.
        /// </summary>
        public List<AccountPersonnalDataItemViewModel> AccountPersonnalDataItems
        {
            get => _accountPersonnalDataItems;
            set => this.SetDataBoundProperty(ref _accountPersonnalDataItems, value);
        }

        /// <summary>
        /// True shows values, false allows editing. A real change re-evaluates
        /// ValidateModificationCommand so the bound button updates.
        /// </summary>
        public bool ReadingMode
        {
            get => _readingMode;
            set
            {
                if (this.SetDataBoundProperty(ref _readingMode, value))
                {
                    ValidateModificationCommand.ChangeCanExecute();
                }
            }
        }

        /// <summary>
        /// Expression-bodied commands return a new instance on every read.
        /// ValidateModificationCommand is stored instead, because ChangeCanExecute only reaches the
        /// instance the UI bound to.
        /// </summary>
        public Command GoBackCustomCommand => new Command(GoBackCustom);

        public Command ModifyCommand => new Command(Modify);

        public Command ValidateModificationCommand { get; private set; }

        public Command CancelEditCommand => new Command(CancelEdit);

        /// <summary>
        /// LoadFromCacheThenServer makes the base class call LoadDataFromCache and then
        /// LoadDataFromServer.
        /// </summary>
        public ModifyPersonalDataViewModel() : base(LoadingMode.LoadFromCacheThenServer, Services.Statistics.StatisticsInfo.Modules.InfosPerso, Services.BatchProxyService.TrackView.None)
        {
            ValidateModificationCommand = new Command(ValidateModification, CanExecuteValidateModification);
        }

        public override Task<bool> LoadDataFromCache()
        {
            return LoadDataAsync(false);
        }

        public override Task<bool> LoadDataFromServer()
        {
            return LoadDataAsync(true);
        }

        /// <summary>
        /// The cache path reads stored data. The server path fetches fresh data and returns true
        /// early when it equals _oldAccountPersonnalDataResponse, leaving the current items in
        /// place.
        /// </summary>
        private async Task<bool> LoadDataAsync(bool forceServerData)
        {
            AccountPersonalDataResponse results;

            if (!forceServerData)
            {
                results = await DependencyService.Get<CRCCacheService>().Get<AccountPersonalDataResponse>(ServiceDescriptor.MON_COMPTE_INFORMATIONS, ViewModelCancellationToken, true);
            }
            else
            {
                results = await DependencyService.Get<CRCCacheService>().FetchAsync<AccountPersonalDataResponse>(ServiceDescriptor.MON_COMPTE_INFORMATIONS, ViewModelCancellationToken);

                if (results.IsEqualWith(_oldAccountPersonnalDataResponse))
                {
                    return true;
                }
            }

            // A null result returns false and keeps whatever items are already shown.
            if (results == null)
            {
                return false;
            }

            _oldAccountPersonnalDataResponse = results;

            AccountPersonnalDataItems = GenerateAccountPersonnalDataItemViewModels(results);

            // Removing before adding keeps exactly one subscription per item, even if the same
            // item were wired twice.
            AccountPersonnalDataItems.ForEach(accountDataItem =>
            {
                accountDataItem.ReadingModeValueChanged -= AccountDataItemValueChanged;
                accountDataItem.ReadingModeValueChanged += AccountDataItemValueChanged;
            });

            return true;
        }

        /// <summary>
        /// Each item receives its starting value through the constructor as well as
        /// ReadingModeValue. Number and street are joined with a space: "12" and "rue X" give "12
        /// rue X". Two null parts give " ", which is whitespace and so becomes null. The birth date
        /// uses the current culture's short date pattern "d". Phone numbers lose their spaces, so
        /// "06 12 34 56 78" becomes "0612345678".
        /// </summary>
        private List<AccountPersonnalDataItemViewModel> GenerateAccountPersonnalDataItemViewModels(AccountPersonalDataResponse accountPersonalDataResponse)
        {
            var addressData = accountPersonalDataResponse.AddressNumber + " " + accountPersonalDataResponse.Address;

            var birthDate = accountPersonalDataResponse.BirthDate.HasValue ? accountPersonalDataResponse.BirthDate.Value.ToString("d") : null;

            return new List<AccountPersonnalDataItemViewModel>
            {
                new AccountPersonnalDataItemViewModel(accountPersonalDataResponse.GenderCode)
                {
                    // A GenderCode that is not one of the Genders keys, or is null, shows no
                    // value, and the same holds for CountryCode against Countries.
                    Title = TextResources.Compte_ModificationInfosPersonnelles_Civilite, ReadingModeValue = GetSelectorLabel(Genders, accountPersonalDataResponse.GenderCode), IsMandatory = true, IsEditable = true, IsTextField = false, SelectorItems = Genders, SelectorCode = accountPersonalDataResponse.GenderCode
                },
                new AccountPersonnalDataItemViewModel(accountPersonalDataResponse.FirstName)
                {
                    Title = TextResources.Compte_ModificationInfosPersonnelles_Prenom, IsMandatory = true, ReadingModeValue = accountPersonalDataResponse.FirstName, IsTextField = true
                },
                new AccountPersonnalDataItemViewModel(accountPersonalDataResponse.LastName)
                {
                    Title = TextResources.Compte_ModificationInfosPersonnelles_Nom, IsMandatory = true, ReadingModeValue = accountPersonalDataResponse.LastName, IsTextField = true
                },
                new AccountPersonnalDataItemViewModel(birthDate)
                {
                    Title = TextResources.Compte_ModificationInfosPersonnelles_DateNaissance, IsMandatory = true, IsTextField = true, ReadingModeValue = birthDate
                },
                new AccountPersonnalDataItemViewModel(string.IsNullOrWhiteSpace(addressData) ? null : addressData)
                {
                    Title = TextResources.Compte_ModificationInfosPersonnelles_Adresse, ReadingModeValue = string.IsNullOrWhiteSpace(addressData) ? null : addressData, IsMandatory = true, IsEditable = true, IsTextField = true, MaxLength = 35
                },
                new AccountPersonnalDataItemViewModel(accountPersonalDataResponse.AddressExtraInformations)
                {
                    Title = TextResources.Compte_ModificationInfosPersonnelles_AdresseComplement, ReadingModeValue = accountPersonalDataResponse.AddressExtraInformations, IsEditable = true, IsTextField = true, MaxLength = 40
                },

                // Validate Postal Code
                new AccountPersonnalDataItemViewModel(accountPersonalDataResponse.PostalCode)
                {
                    Title = TextResources.Compte_ModificationInfosPersonnelles_AdresseCodePostal, ReadingModeValue = accountPersonalDataResponse.PostalCode, IsMandatory = true, IsEditable = true, IsTextField = true, MaxLength = 8, Keyboard = Keyboard.Numeric, CustomValidationFunc = (readingModeValue) => { return PostalCodeHelper.Validate(readingModeValue, false); }, CustomValidationMessage = TextResources.Compte_InfoPerso_CodePostalInvalid
                },
                new AccountPersonnalDataItemViewModel(accountPersonalDataResponse.City)
                {
                    Title = TextResources.Compte_ModificationInfosPersonnelles_AdresseVille, ReadingModeValue = accountPersonalDataResponse.City, IsMandatory = true, IsEditable = true, IsTextField = true, MaxLength = 40
                },
                new AccountPersonnalDataItemViewModel(accountPersonalDataResponse.CountryCode)
                {
                    Title = TextResources.Compte_ModificationInfosPersonnelles_AdressePays, ReadingModeValue = GetSelectorLabel(Countries, accountPersonalDataResponse.CountryCode), IsMandatory = true, IsEditable = true, SelectorItems = Countries, SelectorCode = accountPersonalDataResponse.CountryCode
                },

                // Email format validation
                new AccountPersonnalDataItemViewModel(accountPersonalDataResponse.Email)
                {
                    Title = TextResources.Compte_ModificationInfosPersonnelles_Email, ReadingModeValue = accountPersonalDataResponse.Email, IsMandatory = true, IsEditable = true, IsTextField = true, MaxLength = 100, Keyboard = Keyboard.Email, CustomValidationFunc = (readingModeValue) => { return !string.IsNullOrWhiteSpace(readingModeValue) && MailHelper.Validate(readingModeValue); }, CustomValidationMessage = TextResources.Compte_ModificationInfosPersonnelles_ErreurMail
                },
                new AccountPersonnalDataItemViewModel(accountPersonalDataResponse.PhoneNumberCellular?.Replace(" ", string.Empty))
                {
                    Title = TextResources.Compte_ModificationInfosPersonnelles_TelMobile, ReadingModeValue = accountPersonalDataResponse.PhoneNumberCellular?.Replace(" ", string.Empty), IsMandatory = true, IsEditable = true, IsTextField = true, Keyboard = Keyboard.Telephone, CustomValidationFunc = (readingModeValue) => { return PhoneHelper.Validate(readingModeValue, true); }, CustomValidationMessage = TextResources.Compte_ModificationInfosPersonnelles_ErreurMobile
                },
                new AccountPersonnalDataItemViewModel(accountPersonalDataResponse.PhoneNumber?.Replace(" ", string.Empty))
                {
                    Title = TextResources.Compte_ModificationInfosPersonnelles_TelFixe, ReadingModeValue = accountPersonalDataResponse.PhoneNumber?.Replace(" ", string.Empty), IsEditable = true, IsTextField = true, Keyboard = Keyboard.Telephone, FieldLengthErrorMessage = TextResources.Compte_ModificationInfosPersonnelles_ErreurMobile
                }
            };
        }

        /// <summary>
        /// The null check is needed because Dictionary.TryGetValue throws on a null key. For
        /// example, "FR" gives "FRANCE", while an unknown code or null gives null.
        /// </summary>
        private static string GetSelectorLabel(Dictionary<object, string> items, object code)
        {
            return code != null && items.TryGetValue(code, out var label) ? label : null;
        }

        /// <summary>
        /// Reads each field's current value by Title. Country and gender send the selected code,
        /// not the displayed label. The address is sent as the single combined "number street" text
        /// from the item. Names and birth date are not part of the payload.
        /// </summary>
        private ModifyAccountPersonalDataPayload GenerateModifyAccountPersonalDataPayload(string cardPassword)
        {
            return new ModifyAccountPersonalDataPayload(App.AppContext.FidelityCardNumber, cardPassword)
            {
                Email = AccountPersonnalDataItems.Single(item => item.Title == TextResources.Compte_ModificationInfosPersonnelles_Email).ReadingModeValue,
                PhoneNumberCellular = AccountPersonnalDataItems.Single(item => item.Title == TextResources.Compte_ModificationInfosPersonnelles_TelMobile).ReadingModeValue,
                PostalCode = AccountPersonnalDataItems.Single(item => item.Title == TextResources.Compte_ModificationInfosPersonnelles_AdresseCodePostal).ReadingModeValue,
                PhoneNumber = AccountPersonnalDataItems.Single(item => item.Title == TextResources.Compte_ModificationInfosPersonnelles_TelFixe).ReadingModeValue,
                CountryCode = AccountPersonnalDataItems.Single(item => item.Title == TextResources.Compte_ModificationInfosPersonnelles_AdressePays).SelectorCode,
                GenderCode = AccountPersonnalDataItems.Single(item => item.Title == TextResources.Compte_ModificationInfosPersonnelles_Civilite).SelectorCode,
                Address = AccountPersonnalDataItems.Single(item => item.Title == TextResources.Compte_ModificationInfosPersonnelles_Adresse).ReadingModeValue,
                AddressExtraInformations = AccountPersonnalDataItems.Single(item => item.Title == TextResources.Compte_ModificationInfosPersonnelles_AdresseComplement).ReadingModeValue,
                City = AccountPersonnalDataItems.Single(item => item.Title == TextResources.Compte_ModificationInfosPersonnelles_AdresseVille).ReadingModeValue
            };
        }

        /// <summary>
        /// Set by any item's value change and reset when editing starts in Modify. It decides
        /// whether cancel and back ask for confirmation.
        /// </summary>
        private bool _accountPersonalDataModified = false;

        private List<AccountPersonnalDataItemViewModel> _accountPersonnalDataItems;

        private bool _readingMode = true;

        /// <summary>
        /// Runs for every item change, so the validate button is re-checked after each edit.
        /// </summary>
        private void AccountDataItemValueChanged(object sender, EventArgs e)
        {
            _accountPersonalDataModified = true;

            ValidateModificationCommand.ChangeCanExecute();
        }

        /// <summary>
        /// With no items the command is disabled. Otherwise it stays disabled while any item fails
        /// its CustomValidation or any mandatory item is empty or whitespace. ReadingMode itself is
        /// not tested here.
        /// </summary>
        private bool CanExecuteValidateModification()
        {
            if (AccountPersonnalDataItems == null || !AccountPersonnalDataItems.Any())
            {
                return false;
            }

            return !AccountPersonnalDataItems.Any(item => !item.CustomValidation || (item.IsMandatory && string.IsNullOrWhiteSpace(item.ReadingModeValue)));
        }

        /// <summary>
        /// IsLoading is raised before the popup opens.
        /// ConfirmPasswordViewModelConfirmPasswordResultAsync clears it on each path: no password,
        /// server failure, and success.
        /// </summary>
        private void ValidateModification()
        {
            IsLoading = true;

            _verifyPasswordModifyPersonalDataViewModel = new VerifyPasswordModifyPersonalDataViewModel();

            _verifyPasswordModifyPersonalDataViewModel.ConfirmPasswordResult -= ConfirmPasswordViewModelConfirmPasswordResult;
            _verifyPasswordModifyPersonalDataViewModel.ConfirmPasswordResult += ConfirmPasswordViewModelConfirmPasswordResult;

            NavigationService.PushPopupAsync(_verifyPasswordModifyPersonalDataViewModel);
        }

        /// <summary>
        /// Event handlers return void, so the async work is started with FireAndForget rather than
        /// awaited.
        /// </summary>
        private void ConfirmPasswordViewModelConfirmPasswordResult(object sender, string fidelityCardPassword)
        {
            ConfirmPasswordViewModelConfirmPasswordResultAsync(fidelityCardPassword).FireAndForget();
        }

        private async Task ConfirmPasswordViewModelConfirmPasswordResultAsync(string fidelityCardPassword)
        {
            // A null password means the popup produced none. Only the loading state is cleared,
            // and edit mode stays on.
            if (fidelityCardPassword == null)
            {
                ThreadHelper.InvokeOnUIThread(() => { IsLoading = false; });
                return;
            }

            var payload = GenerateModifyAccountPersonalDataPayload(fidelityCardPassword);

            // Only the postal code is trimmed, so " 75001 " is sent as "75001"; the other fields
            // go as entered.
            if (payload.PostalCode is not null)
                payload.PostalCode = payload.PostalCode.Trim();

            var response = await DependencyService.Get<HttpService>().Post<GenericResponse>(ServiceDescriptor.MON_COMPTE_MODIFIER_INFORMATIONS, payload);

            // On failure the page stays in edit mode with the user's values. An error popup
            // appears only when the server returned a non-blank message.
            if (!response.IsSuccessful)
            {
                if (!string.IsNullOrWhiteSpace(response.ErrorMsg))
                {
                    MessageHelper.DisplayError(TextResources.Commun_PopUp_Oups, response.ErrorMsg);
                }

                ThreadHelper.InvokeOnUIThread(() => { IsLoading = false; });

                return;
            }

            // Back to reading mode before the reload. The new server data differs from
            // _oldAccountPersonnalDataResponse after a real change, so the list is rebuilt with
            // fresh items.
            ReadingMode = true;

            await LoadDataFromServer();

            ThreadHelper.InvokeOnUIThread(() => { IsLoading = false; });
        }

        /// <summary>
        /// Without a network a warning banner is shown and the page stays read-only. Otherwise the
        /// modified flag is reset so each editing session starts with no recorded changes.
        /// </summary>
        private void Modify()
        {
            if (!IsNetworkConnected)
            {
                Messenger.Default.Send(new DisplayStatusMessage(TextResources.Commun_Bandeau_PasInternet, DisplayStatusMessage.Severity.Warning));
                return;
            }

            _accountPersonalDataModified = false;

            ReadingMode = false;
        }

        /// <summary>
        /// Without changes it simply leaves edit mode. With changes the user must confirm, and then
        /// every item rolls back before reading mode resumes. Declining keeps editing. The flag is
        /// not cleared here; Modify clears it at the next edit.
        /// </summary>
        private void CancelEdit()
        {
            if (!_accountPersonalDataModified)
            {
                ReadingMode = true;
                return;
            }

            MessageHelper.DisplayConfirmation(TextResources.Compte_ModificationInfosPersonnelles_TitreAnnuler, TextResources.Compte_ModificationInfosPersonnelles_TextAnnuler, answer =>
            {
                if (!answer)
                {
                    return;
                }

                AccountPersonnalDataItems.ForEach(accountItem =>
                {
                    accountItem.RollbackValue();
                });

                ReadingMode = true;
            });
        }

        /// <summary>
        /// Confirmation applies only while editing with changes. In reading mode the page pops at
        /// once, even if the modified flag is still set from an earlier cancelled session.
        /// </summary>
        private void GoBackCustom()
        {
            if (!ReadingMode && _accountPersonalDataModified)
            {
                MessageHelper.DisplayConfirmation(TextResources.Compte_ModificationInfosPersonnelles_TitreAnnuler, TextResources.Compte_ModificationInfosPersonnelles_TextAnnuler, answer =>
                {
                    if (!answer)
                    {
                        return;
                    }

                    NavigationService.Pop();
                });

                return;
            }

            NavigationService.Pop();
        }
    }
}
