/*
 * Drives a screen that shows the account's personal data and lets the user edit it. Data loads
 * from the cache first and then from the server. Modify switches from reading mode to editing only
 * when the network is up. Changes to the loaded data mark it modified and re-evaluate the validate
 * command. Validating opens a password-confirmation popup, and its result event sets the email
 * error flags or, on success, returns to reading mode and reloads from the server. Closing asks
 * for confirmation only when there are unsaved edits.
 */
using System.Threading.Tasks;
using Bill.Core;
using Bill.Core.Messages.Msg;
using Bill.Data;
using Bill.Models.Compte;
using Bill.Services;
using Bill.Services.Statistics;
using Bill.Utils.Extensions;
using Bill.Utils.Helpers;
using GalaSoft.MvvmLight.Messaging;
using System;
using Xamarin.Forms;
using static Bill.UI.PageViewModelCacheAware;
using Bill.Models.Services;
using Bill.ChallengeTest;

namespace Bill.UI.Compte.ModifyPersonalData
{
    public class ModifyPersonalDataViewModel : PageViewModelCacheAware
    {
        public event EventHandler FocusEmail;

        public Command CloseCommand => new Command(Close);

        public Command ModifyCommand => new Command(Modify);

        /// <summary>
        /// Built in the constructor with a can-execute predicate, so ChangeCanExecute must be
        /// called whenever the inputs to that predicate change, or the button state goes stale.
        /// </summary>
        public Command ValidateModificationCommand { get; private set; }

        public Command ShowNotEditableMessageCommand => new Command(ShowNotEditable);

        /// <summary>
        /// Number of years added to the birth date in CheckIfAgeAndValid.
        /// </summary>
        private const int ServiceMinimumRequiredAge = 15;

        private VerifyPasswordModifyPersonalDataViewModel _verifyPasswordModifyPersonalDataViewModel;
        private AccountPersonalData _accountPersonalData;
        /// <summary>
        /// Set by the data's PropertyChanged handler and cleared when editing starts; Close reads
        /// it to decide whether to ask before leaving.
        /// </summary>
        private bool _accountPersonalDataModified;

        public ModifyPersonalDataViewModel() : base(LoadingMode.LoadFromCacheThenServer, StatisticsInfo.Modules.InfosPerso, BatchProxyService.TrackView.None)
        {
            this.ValidateModificationCommand = new Command(this.ValidateModification, this.CanExecuteValidateModification);
        }

        public AccountPersonalData AccountPersonalData
        {
            get => _accountPersonalData;
            set => this.SetDataBoundProperty(ref _accountPersonalData, value);
        }

        public bool ReadingMode
        {
            get => _readingMode;
            set
            {
                // The validate command is refreshed only when SetDataBoundProperty reports that
                // the value was set.
                if (this.SetDataBoundProperty(ref _readingMode, value))
                {
                    this.ValidateModificationCommand.ChangeCanExecute();
                }
            }
        }

        public bool IsEmailValid
        {
            get => _isEmailValid;
            set => this.SetDataBoundProperty(ref _isEmailValid, value);
        }

        public bool IsEmailNotExist
        {
            get => _isEmailNotExist;
            set => this.SetDataBoundProperty(ref _isEmailNotExist, value);
        }

        private bool _isPostalCodeValid;
        private bool _isEmailNotExist;

        public bool IsPostalCodeValid
        {
            // While in reading mode the postal code always reports valid, so no error shows until
            // the user is editing.
            get => ReadingMode || _isPostalCodeValid;
            set => this.SetDataBoundProperty(ref _isPostalCodeValid, value);
        }

        public override async Task<bool> LoadDataFromCache()
        {
            return await LoadDataAsync(false);
        }

        public override async Task<bool> LoadDataFromServer()
        {
            return await LoadDataAsync(true);
        }

        /// <summary>
        /// The cache path takes whatever is cached. The server path returns early when the fetched
        /// data equals the current data, which keeps the existing instance and its handler in
        /// place.
        /// </summary>
        private async Task<bool> LoadDataAsync(bool forceServerData)
        {
            AccountPersonalData data;

            if (!forceServerData)
            {
                data = await DependencyService.Get<CRCCacheService>().Get<AccountPersonalData>(ServiceDescriptor.MON_COMPTE_INFORMATIONS, ViewModelCancellationToken);
            }
            else
            {
                data = await DependencyService.Get<CRCCacheService>().FetchAsync<AccountPersonalData>(ServiceDescriptor.MON_COMPTE_INFORMATIONS, ViewModelCancellationToken);

                if (data.IsEqualWith(AccountPersonalData))
                {
                    return true;
                }
            }

            if (data == null)
            {
                return false;
            }

            AccountPersonalData = data;
            // Subscribing here is what lets edits to the bound object set the modified flag and
            // refresh the validate command.
            AccountPersonalData.PropertyChanged += this.AccountPersonalDataPropertyChanged;
            return true;
        }

        private bool _readingMode = true;
        private bool _isEmailValid = true;

        private void Modify()
        {
            if (!this.IsNetworkConnected)
            {
                Messenger.Default.Send(new DisplayStatusMessage(TextResources.Commun_Bandeau_PasInternet, DisplayStatusMessage.Severity.Warning));
                return;
            }

            // Resetting here means only edits made after entering edit mode count as unsaved
            // changes.
            _accountPersonalDataModified = false;
            ReadingMode = false;
        }

        private void AccountPersonalDataPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this._accountPersonalDataModified = true;
            this.ValidateModificationCommand.ChangeCanExecute();
        }

        /// <summary>
        /// Returns false until data is loaded. Otherwise it requires non-blank first and last
        /// names, a valid email, a valid postal code, both phone checks, and the minimum age.
        /// </summary>
        private bool CanExecuteValidateModification()
        {
            if(AccountPersonalData == null)
            {
                return false;
            }

            var isEmailValid = !string.IsNullOrWhiteSpace((AccountPersonalData.Email))
                && MailHelper.Validate(AccountPersonalData.Email);

            // Side effect: each can-execute evaluation also updates the bound IsPostalCodeValid
            // flag.
            CheckPostalCode();

            var result =
                !string.IsNullOrWhiteSpace(AccountPersonalData.FirstName) &&
                !string.IsNullOrWhiteSpace(AccountPersonalData.LastName) &&
                isEmailValid && this.IsPostalCodeValid &&
                PhoneHelper.Validate(AccountPersonalData.PhoneNumberCellular) &&
                PhoneHelper.Validate(AccountPersonalData.PhoneNumber, false) &&
                CheckIfAgeAndValid();

            return result;
        }

        private void CheckPostalCode()
        {
            IsPostalCodeValid = PostalCodeHelper.Validate(AccountPersonalData.PostalCode);
        }

        public bool CheckIfAgeAndValid()
        {
            if (AccountPersonalData == null)
            {
                return false;
            }

            // A missing birth date fails the check.
            if (AccountPersonalData.BirthDate is { } birthDate)
            {
                // Adds 15 years to the birth date and compares dates only. Because the test is <=,
                // the user passes on their fifteenth birthday itself; the day before, the shifted
                // date is still in the future and the result is false.
                bool result = birthDate.Date.AddYears(ServiceMinimumRequiredAge) <= DateTime.Now.Date;
                return result;
            }

            return false;
        }
        private void ValidateModification()
        {
            IsLoading = true;
            // A new popup view model is created for each validation. Removing the handler before
            // adding it prevents it from being attached twice.
            _verifyPasswordModifyPersonalDataViewModel = new VerifyPasswordModifyPersonalDataViewModel(this.AccountPersonalData);
            _verifyPasswordModifyPersonalDataViewModel.ConfirmPasswordResult -= ConfirmPasswordViewModelConfirmPasswordResult;
            _verifyPasswordModifyPersonalDataViewModel.ConfirmPasswordResult += ConfirmPasswordViewModelConfirmPasswordResult;            
            this.NavigationService.PushPopupAsync(_verifyPasswordModifyPersonalDataViewModel);
        }

        private void ConfirmPasswordViewModelConfirmPasswordResult(object sender, VerifyPasswordEventArgs response)
        {
            // The event handler is synchronous, so the async handling runs as fire-and-forget.
            ConfirmPasswordViewModelConfirmPasswordResultAsync(response).FireAndForget();
        }

        private async Task ConfirmPasswordViewModelConfirmPasswordResultAsync(VerifyPasswordEventArgs response)
        {
            // Detaching and dropping the popup view model stops any later result from running this
            // handling again.
            _verifyPasswordModifyPersonalDataViewModel.ConfirmPasswordResult -= ConfirmPasswordViewModelConfirmPasswordResult;
            _verifyPasswordModifyPersonalDataViewModel = null;
            // When the server did not respond, only the loading flag is cleared at the end.
            if (response.ServerHasResponded)
            {
                if (response.ServerResponse is null || response.ServerResponse.HasError())
                {
                    bool showError = true;

                    // Code 51 marks the email as invalid and code 50 sets the email-not-exist
                    // flag. Both focus the email field and suppress the error popup; any other
                    // error resets both email flags.
                    if (response.ServerResponse?.Code == 51)
                    {
                        this.IsEmailValid = false;
                        this.IsEmailNotExist = false;
                        showError = false;
                        this.FocusEmail?.Invoke(this, EventArgs.Empty);
                    }
                    else if (response.ServerResponse?.Code == 50)
                    {
                        this.IsEmailNotExist = true;
                        this.IsEmailValid = true;
                        showError = false;
                        this.FocusEmail?.Invoke(this, EventArgs.Empty);
                    }
                    else
                    {
                        this.IsEmailValid = true;
                        this.IsEmailNotExist = false;
                    }

                    // A popup is shown only when there is a non-blank message and the code is not
                    // one of the two handled above. A null response has no message, so it shows
                    // nothing.
                    if (!(String.IsNullOrWhiteSpace(response.ServerResponse?.ErrorMsg)) && showError)
                    {
                        MessageHelper.DisplayError(TextResources.Commun_PopUp_Oups, response.ServerResponse.ErrorMsg);
                    }

                    // The loading flag is cleared through the UI thread because this continuation
                    // may not run on it.
                    ThreadHelper.InvokeOnUIThread(() => IsLoading = false);

                    return;
                }
                this.IsEmailValid = true;
                // On success the screen returns to reading mode before the reload, which refreshes
                // AccountPersonalData only if the server copy differs.
                ReadingMode = true;
                await this.LoadDataFromServer();
            }

            ThreadHelper.InvokeOnUIThread(() => IsLoading = false);
        }

        private void Close()
        {
            // The discard confirmation appears only while editing with changes; the modal is
            // popped only if the user confirms.
            if (!ReadingMode && _accountPersonalDataModified)
            {
                MessageHelper.DisplayConfirmation(TextResources.Compte_ModificationInfosPersonnelles_TitreAnnuler, TextResources.Compte_ModificationInfosPersonnelles_TextAnnuler,
                    answer =>
                    {
                        if (answer)
                        {
                            this.NavigationService.PopModal();
                        }
                    });
                return;
            }
            this.NavigationService.PopModal();
        }

        private void ShowNotEditable()
        {
            MessageHelper.DisplayInformation(string.Empty, TextResources.Compte_InfoPerso_Blocage);
        }
    }
}
