/*
 * Collects a fidelity card number and a four-character password, either typed or scanned as an
 * EAN-13 barcode, and passes them to ProcessFidelityCardRegistrationAsync. Each of the four input
 * setters re-runs ValidateInput, which decides whether the validate button is enabled. For
 * scanning, a scan modal is pushed with this view model as its listener; GotScanResult then closes
 * the modal, fills in the number and sends a FocusPassword message. Error codes 50 and 51 first
 * reveal an email input, and show an error once that input is already visible.
 */
using System.Threading.Tasks;

using Bill.Business.Core.Messages.Msg;
using Bill.Business.Resources;
using Bill.Business.Utils.Helpers;
using Bill.Core.Commands;
using Bill.Services;
using Bill.Utils.Helpers;
using Bill.ViewModels.MaCarte;
using Bill.ViewModels.Scan;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;

using Rg.Plugins.Popup.Services;

using Xamarin.Forms;

namespace Bill.ViewModels.Compte.Login
{
    public class LoginViewModel : LoginViewModelBase, IScanListener
    {
        private string _fidelityCardNumber;
        private string _fidelityCardPassword;
        private bool _isEmailInputPCERequired;
        private string _email;

        /// <summary>
        /// Each read of these expression-bodied properties builds a new command instance; they hold
        /// no state of their own.
        /// </summary>
        public Command CloseModalCommand => new Command(this.CloseModal);

        public CommandAsync ScanFidelityCardCommand => new CommandAsync(this.ScanFidelityCardAsync);

        public CommandAsync FidelityCardPasswordCompletedCommand => new CommandAsync(this.CallFidelityCardRegistrationAsync);

        public Command ForgetCardCommand => new Command(this.ForgetFidelityCard);

        public string FidelityCardNumber
        {
            get => this._fidelityCardNumber;
            set
            {
                this.SetDataBoundProperty(ref this._fidelityCardNumber, value);
                // Validation runs after the field is stored, so it reads the new value.
                this.ValidateInput();
            }
        }

        public string FidelityCardPassword
        {
            get => this._fidelityCardPassword;
            set
            {
                this.SetDataBoundProperty(ref this._fidelityCardPassword, value);
                this.ValidateInput();
            }
        }

        public bool IsEmailInputPCERequired
        {
            get => this._isEmailInputPCERequired;
            set
            {
                this.SetDataBoundProperty(ref this._isEmailInputPCERequired, value);
                this.ValidateInput();
            }
        }

        public string Email
        {
            get => this._email;
            set
            {
                this.SetDataBoundProperty(ref this._email, value);
                this.ValidateInput();
            }
        }

        public bool ShowCardPart { get; set; } = true;

        public LoginViewModel()
        {
            this.IsLoaded = true;
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            // The button starts disabled on every appearance, and the change is announced
            // explicitly so the bound view updates.
            this.IsValidButtonEnable = false;
            this.OnPropertyChanged(nameof(this.IsValidButtonEnable));

            if (!this.IsNetworkConnected)
            {
                Messenger.Default.Send(new DisplayStatusMessage(DisplayStatusMessage.GeneralMessage.None, DisplayStatusMessage.Severity.Warning));
            }
        }

        private void ForgetFidelityCard()
        {
            FidelityCardHelper.ForgetSecretCodeFidelityCard(this.NavigationService);
        }

        private async Task ScanFidelityCardAsync()
        {
            // The access check only sets CanScan on the modal; the modal is pushed whether or not
            // scanning is allowed.
            bool canScan = await ScanHelper.CanAccessToScan();

            this.NavigationService.PushModal(
                new PageModalScanViewModel(this, new System.Collections.Generic.List<string>() { "EAN_13" })
                {
                    Tips = TextResources.Scan_ScanControle_ConseilCarte,
                    CanScan = canScan
                },
                animated: false);
        }

        public void GotScanResult(ScanResult result)
        {
            // Runs on the UI thread because it pops a modal and sets a bound property.
            ThreadHelper.InvokeOnUIThread(
                () =>
                {
                    this.NavigationService.PopModal(animated: false);

                    this.FidelityCardNumber = result.BarcodeValue;
                    // Setting the number has already re-run validation; the message lets any
                    // subscriber move focus to the password entry.
                    MessagingCenter.Send(this, "FocusPassword");
                });
        }

        private void CloseModal()
        {
            this.NavigationService.PopModal(animated: false);
        }

        private void ValidateInput()
        {
            // Example: number "1234567890123" (13 characters) and password "1234" enable the
            // button while the email input is not required; once it is required, an email rejected
            // by MailHelper.Validate keeps the button disabled. A null number or password always
            // disables it.
            this.IsValidButtonEnable = this._fidelityCardNumber != null
                    && this._fidelityCardNumber.Length == 13
                    && this._fidelityCardPassword != null
                    && this._fidelityCardPassword.Length == 4
                    && (!this.IsEmailInputPCERequired || MailHelper.Validate(this.Email));
        }

        protected override Task CallFidelityCardRegistrationAsync()
        {
            return this
                .ProcessFidelityCardRegistrationAsync(
                    cardNumber: this.FidelityCardNumber,
                    password: this.FidelityCardPassword,
                    email: this.Email,
                    actionOnSuccess: () =>
                    {
                        // On success, refreshes the current card view model if there is one and
                        // closes the modal together with any open popups.
                        ThreadHelper.InvokeOnUIThread(
                            () =>
                            {
                                FidelityCardViewModel.Current?.RefreshUI();
                                this.NavigationService.PopModal(clearPopupStack: true);
                            });
                    },
                    errorHandler: this.HandlePCEErrors);
        }

        /// <summary>
        /// Returns true when the error is handled here. For codes 50 and 51, the first occurrence
        /// only reveals the email input, which also re-validates and disables the button until a
        /// valid email is typed; if the input was already shown, an error popup appears instead.
        /// Any other code returns false, leaving it to the caller.
        /// </summary>
        private bool HandlePCEErrors(int responseCode)
        {
            if (responseCode == 51 || responseCode == 50)
            {
                if (!this.IsEmailInputPCERequired)
                {
                    this.IsEmailInputPCERequired = true;
                    return true;
                }

                MessageHelper.DisplayError(TextResources.Commun_PopUp_Oups, TextResources.PCE_IdentificationSaisieMail_ErreurMail);
                return true;
            }

            return false;
        }
    }
}
