/*
 * Collects a four-character secret code typed twice, and enables ValidateCreationCommand only when
 * both entries have that length and match. Validation stores the code on the CreationCardPayload
 * filled by the earlier steps. It then posts that payload to a verification endpoint and, only if
 * that succeeds, to the creation endpoint. A successful creation opens
 * ConfirmationCreationViewModel with the returned card number, while each failure shows its own
 * alert and stays on the page. ChangePasswordModeCommand only raises AskPasswordModeChanged for
 * the view.
 */
using System;
using System.Threading.Tasks;
using Bill.Business.Models.Compte.FidelityCardCreation;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Helpers;
using Bill.Core.Commands;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;

namespace Bill.ViewModels.CreationFid
{
    public class PasswordStepViewModel : PageViewModelBase
    {
        // service
        private readonly FirebaseStatisticService _firebaseStatisticService;

        // property
        public string FirstPasswordInput
        {
            get => _firstPasswordInput;
            set
            {
                if (SetDataBoundProperty(ref _firstPasswordInput, value))
                {
                    ValidateCreationCommand.ChangeCanExecute();
                }
            }
        }
        /// <summary>
        /// Starts empty rather than null, so CanValidateCreation can read Length before anything is
        /// typed.
        /// </summary>
        private string _firstPasswordInput = string.Empty;
        
        public string ConfirmPasswordInput
        {
            get => _confirmPasswordInput;
            set
            {
                if (SetDataBoundProperty(ref _confirmPasswordInput, value))
                {
                    ValidateCreationCommand.ChangeCanExecute();
                }
            }
        }
        private string _confirmPasswordInput = string.Empty;
        
        public Command ChangePasswordModeCommand => new Command(ChangePasswordMode);
        
        public CommandAsync ValidateCreationCommand { get; set; }
        public CommandAsync GoBackCommand => new CommandAsync(() => NavigationService.PopBackInNavigationPageAsync());
        
        private readonly CreationCardPayload _creationCardPayload;
        
        // event
        public event EventHandler AskPasswordModeChanged;

        /// <summary>
        /// Keeps the payload that already holds the contact details and opt-ins. The command is
        /// created last because the setters call ChangeCanExecute on it.
        /// </summary>
        public PasswordStepViewModel(CreationCardPayload creationCardPayload) : base(StatisticsInfo.Modules.CreationFid)
        {
            // payload
            _creationCardPayload = creationCardPayload;
            
            // service
            _firebaseStatisticService = DependencyService.Get<FirebaseStatisticService>();
            
            // command
            ValidateCreationCommand = new CommandAsync(ValidateCreationAsync, CanValidateCreation);
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            // Records the password step every time the page appears.
            _firebaseStatisticService.SendCreationFidStep(FirebaseStatisticService.CreateFidStep.PasswordStep);
        }

        private bool CanValidateCreation()
        {
            // For example, "1234" twice enables the command, while "1234" with "1243", or "123"
            // twice, keeps it disabled. Only length and equality are checked here, not which
            // characters are used.
            return FirstPasswordInput.Length == 4 && ConfirmPasswordInput.Length == 4 &&
                   FirstPasswordInput == ConfirmPasswordInput;
        }

        private async Task ValidateCreationAsync()
        {
            try
            {
                // Set through the UI thread, as is the reset in the finally block.
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    IsLoading = true;
                });

                // Set before either post, because both requests send the whole payload. When the
                // command is enabled, ConfirmPasswordInput equals FirstPasswordInput.
                _creationCardPayload.SecretCode = ConfirmPasswordInput;

                // Verification must succeed before the creation request is sent. A refusal shows
                // the security alert and ends here.
                var responseVerifier = await DependencyService.Get<HttpService>().Post<GenericResponse>(
                    ServiceDescriptor.MON_COMPTE_CREATION_CARTE_FID_VERIFICATION_CODE, _creationCardPayload);

                if (!responseVerifier.IsSuccessful)
                {
                    MessageHelper.DisplayInformation(TextResources.CreationFid_Confirmation_Attention, TextResources.CreationFid_Confirmation_Securite);
                    return;
                }
                
                // Sends the same payload, now holding the contact details, the opt-ins and the
                // secret code.
                var response = await DependencyService.Get<HttpService>().Post<CreationCardResponse>(
                    ServiceDescriptor.MON_COMPTE_CREATION_CARTE_FID, _creationCardPayload);

                if (!response.IsSuccessful)
                {
                    MessageHelper.DisplayInformation(TextResources.CreationFid_Erreur_Titre, TextResources.CreationFid_Erreur_Description);
                    return;
                }

                // Only the card number from the response is passed on to the confirmation page.
                var conformationViewModel = new ConfirmationCreationViewModel()
                {
                    FidelityCardNumber = response.FidelityNumber
                };

                await NavigationService.PushAsync(conformationViewModel);
            }
            finally
            {
                // Also runs after either early return, so the loading state ends after every
                // alert.
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    IsLoading = false;
                });
            }
        }

        private void ChangePasswordMode()
        {
            // This view model keeps no mode state; subscribers decide what the mode change does.
            AskPasswordModeChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
