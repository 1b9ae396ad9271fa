/*
 * Popup view model that collects a four-character fidelity card password and hands it back through
 * ConfirmPasswordResult. Validation is enabled only at length 4. Confirming requires a network
 * connection, closes the popup, then raises the event with the password. Closing raises it with
 * null.
 */
using System;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Data;
using Bill.Services;
using Bill.Services.Statistics;
using Bill.Utils.Helpers;

namespace Bill.UI.Compte.PersonalData
{
    public class VerifyPasswordModifyPersonalDataViewModel : PageViewModelBase
    {
        private string _fidelityCardPassword;
        public string FidelityCardPassword
        {
            get => _fidelityCardPassword;
            set
            {
                SetDataBoundProperty(ref _fidelityCardPassword, value);
                // Re-evaluates the command's availability on every edit, so the length rule is
                // checked as the user types.
                ValidationCommand.ChangeCanExecute();
            }
        }

        public string Title => TextResources.Compte_VerificationCode_Titre;

        public event EventHandler<string> ConfirmPasswordResult;

        /// <summary>
        /// A new command instance is built each time this property is read.
        /// </summary>
        public CommandAsync ClosePopupCommand => new CommandAsync(ClosePopupAsync);

        public CommandAsync ValidationCommand { get; private set; }

        public VerifyPasswordModifyPersonalDataViewModel(): base(StatisticsInfo.Modules.None, BatchProxyService.TrackView.None)
        {
            // Created here because the FidelityCardPassword setter dereferences ValidationCommand.
            ValidationCommand = new CommandAsync(ValidationModificationAsync, CanValidateModification);
        }

        private async Task ValidationModificationAsync()
        {
            if (!IsNetworkConnected)
            {
                // When offline, the popup stays open and no result event is raised.
                MessageHelper.DisplayError(Data.TextResources.Commun_PopUp_Oups, Data.TextResources.Commun_PasDeConnexion_Description);
                return;
            }

            // The popup is removed before subscribers receive the password.
            await NavigationService.PopPopupAsync();
            ConfirmPasswordResult?.Invoke(this, FidelityCardPassword);
        }

        private async Task ClosePopupAsync()
        {
            await NavigationService.PopPopupAsync();
            // Null tells subscribers the popup was dismissed without confirming.
            ConfirmPasswordResult?.Invoke(this, null);
        }

        private bool CanValidateModification()
        {
            // A null password gives a null length, which is not 4, so validation stays disabled.
            // "123" fails and "1234" passes.
            return FidelityCardPassword?.Length == 4;
        }
    }
}
