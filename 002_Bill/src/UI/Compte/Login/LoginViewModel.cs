/*
 * Drives a modal login screen that links a loyalty card from a 13-character number and a
 * 4-character password. The number is either typed or filled in by a scan modal that reports back
 * through GotScanResult. Both property setters recompute IsValidButtonEnable, which the base class
 * checks before any registration call. Submitting hands off to the base class's
 * ProcessFidelityCardRegistration. On success the modal closes with animation, and the static
 * RegisterFidAndAnimationFinish event fires once that animation completes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Data;
using Bill.Services;
using Bill.UI.Scan;
using Bill.Utils.Helpers;
using Xamarin.Forms;

using GalaSoft.MvvmLight.Messaging;
using Bill.Core.Messages.Msg;

namespace Bill.UI.Compte.Login
{
	public class LoginViewModel : LoginViewModelBase, IScanListener
	{
        public bool ShowCardPart { get; set; } = true;
        
        #region Fields

        #region Fidelity
        string _fidelityCardNumber;
        string _fidelityCardPassword;
        #endregion
        #endregion
    
        #region Properties
        
        #region Exposed commands
        
        /// <summary>
        /// Each read of these expression-bodied properties builds a new command wrapping one of the
        /// private methods below.
        /// </summary>
        public Command CloseModalCommand => new Command(CloseModal);
        public CommandAsync ScanFidelityCardCommand => new CommandAsync(ScanFidelityCardAsync);

        /// <summary>
        /// Runs the same method as the base class's RegisterFidelityCardCommand, exposed under a
        /// second name.
        /// </summary>
        public CommandAsync FidelityCardPasswordCompletedCommand => new CommandAsync(CallFidelityCardRegistrationAsync);
        public Command ForgetCardCommand => new Command(ForgetFidelityCard);
        #endregion
        
        #region Fidelity
        public string FidelityCardNumber
        {
            get => _fidelityCardNumber;
            set
            {
                SetDataBoundProperty(ref _fidelityCardNumber, value);
                // The button is enabled only when both values are set and are exactly 13 and 4
                // characters long. For example, number 1234567890123 with password 1234 enables
                // it, while the same number with password 12 disables it.
                if (_fidelityCardNumber != null
                    && _fidelityCardNumber.Length == 13
                    && _fidelityCardPassword != null
                    && _fidelityCardPassword.Length == 4)
                {
                    IsValidButtonEnable = true;
                }
                else
                {
                    IsValidButtonEnable = false;
                }
            }
        }

        public string FidelityCardPassword
        {            
            get => _fidelityCardPassword;
            set
            {
                // Applies the same rule as the number setter, so the button state is right
                // whichever field changes last.
                SetDataBoundProperty(ref _fidelityCardPassword, value);
                if (FidelityCardNumber != null
                    && FidelityCardNumber.Length == 13
                    && FidelityCardPassword != null
                    && FidelityCardPassword.Length == 4)
                {
                    IsValidButtonEnable = true;
                }
                else
                {
                    IsValidButtonEnable = false;
                }
            }
        }
        
        /// <summary>
        /// Being static, it can be subscribed to without a reference to this view model. It is
        /// raised only after the closing animation of a successful registration.
        /// </summary>
        public static event EventHandler RegisterFidAndAnimationFinish;
        #endregion
        #endregion
        
        #region Constructors

        public LoginViewModel()
        {
            IsLoaded = true;
        }
        #endregion
        
        #region View lifecycle
        public override void OnAppearing()
        {
            base.OnAppearing();
            // Starts disabled on every appearance, even if the fields still hold valid values,
            // until one of them is set again.
            IsValidButtonEnable = false;
            OnPropertyChanged(nameof(IsValidButtonEnable));
            if (!IsNetworkConnected)
                Messenger.Default.Send(new DisplayStatusMessage(DisplayStatusMessage.GeneralMessage.NoConnexion,
                    DisplayStatusMessage.Severity.Warning));
        }
        #endregion
        
        #region Barcode
        void ForgetFidelityCard()
        {
            FidelityCardHelper.ForgetSecretCodeFidelityCard(NavigationService);
        }

        async Task ScanFidelityCardAsync()
        {
            // The permission result goes to the scan page instead of blocking navigation, so the
            // modal opens even when scanning is not possible.
            bool canScan = await ScanView.CanAccessToScan();
            // Decoding is limited to EAN_13, which matches the 13-character length the number
            // setter requires. This instance is passed as the listener that receives
            // GotScanResult.
            PageModalScanViewModel scanViewModel = new PageModalScanViewModel(this, new List<string> { "EAN_13" }, false, false, false)
            {
                Tips = TextResources.Scan_ScanControle_ConseilCarte,
                CanScan = canScan
            };
            NavigationService.PushModal((PageViewModelBase)scanViewModel, false, false);
        }
        
        public void GotScanResult(ScanResult result)
        {
            // Popping the modal and setting the bound property both run on the UI thread. Because
            // the assignment goes through the FidelityCardNumber setter, the button state is
            // recomputed.
            ThreadHelper.InvokeOnUIThread(() =>
            {
                NavigationService.PopModal(false);
                FidelityCardNumber = result.BarcodeValue;
                // Sends the FocusPassword message from this view model once the number has been
                // filled in.
                MessagingCenter.Send(this, "FocusPassword");
            }, false);
        }
        #endregion
        
        #region Methods
        void CloseModal()
        {
            NavigationService.PopModal(false);
        }

        protected override async Task CallFidelityCardRegistrationAsync()
        {
            await ProcessFidelityCardRegistration(FidelityCardNumber, FidelityCardPassword, (bool enrollIsSuccess) =>
            {

                // Failures need no handling here, because the base method shows its own error
                // popup or hands off to the email step.
                if (!enrollIsSuccess) return;
                
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    // The event is raised from the pop's completion callback, so subscribers run
                    // only after the animation ends.
                    NavigationService.PopModal(true, true, () => RegisterFidAndAnimationFinish?.Invoke(this, EventArgs.Empty));
                }, false);
            });
        }
        #endregion
    }
}
