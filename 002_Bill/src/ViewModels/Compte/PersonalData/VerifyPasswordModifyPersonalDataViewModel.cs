/*
 * Password confirmation popup for the personal data edit. It reports the entered card password, or
 * null when it is closed, through ConfirmPasswordResult. Validation is allowed only for a
 * four-character password, re-checked on every change.
 */
using System;
using System.Threading.Tasks;

using Bill.Business.Resources;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Helpers;
using Bill.Core.Commands;

namespace Bill.ViewModels.Compte.PersonalData
{
    public class VerifyPasswordModifyPersonalDataViewModel : PageViewModelBase
    {
        /// <summary>
        /// Raised only after the popup has been popped; a null argument signals cancellation.
        /// </summary>
        public event EventHandler<string> ConfirmPasswordResult;

        private string _fidelityCardPassword;

        public string FidelityCardPassword
        {
            get { return this._fidelityCardPassword; }
            set
            {
                this.SetDataBoundProperty(ref this._fidelityCardPassword, value);
                this.ValidationCommand.ChangeCanExecute();
            }
        }

        public string Title { get => TextResources.Compte_VerificationCode_Titre; }

        public CommandAsync ClosePopupCommand => new CommandAsync(this.ClosePopupAsync);

        public CommandAsync ValidationCommand { get; private set; }

        public VerifyPasswordModifyPersonalDataViewModel() : base(StatisticsInfo.Modules.None)
        {
            this.ValidationCommand = new CommandAsync(this.ValidationModificationAsync, this.CanValidateModification);
        }

        private async Task ValidationModificationAsync()
        {
            // When offline, an error is shown and the popup stays open without raising the event.
            if (!this.IsNetworkConnected)
            {
                MessageHelper.DisplayError(
                    title: TextResources.Commun_PopUp_Oups,
                    content: TextResources.Commun_PasDeConnexion_Description);

                return;
            }

            await this.NavigationService.PopPopupAsync();
            this.ConfirmPasswordResult?.Invoke(this, this.FidelityCardPassword);
        }

        private async Task ClosePopupAsync()
        {
            await this.NavigationService.PopPopupAsync();
            this.ConfirmPasswordResult?.Invoke(this, null);
        }

        private bool CanValidateModification()
        {
            // A null password compares null with 4, which is false, so validation stays disabled.
            return this.FidelityCardPassword?.Length == 4;
        }
    }
}
