/*
 * Runs the popin where the user confirms or changes the account email before reaching LuckyCart
 * content. Email starts as the current account's address. Validation posts it to the account email
 * service. On success it updates the local account and runs the callback passed to the
 * constructor; on failure it sets the two flags from the response code for the view.
 */
using System;
using System.Threading.Tasks;

using Bill.Business.Models.Compte;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Helpers;
using Xamarin.Forms;

namespace Bill.ViewModels.LuckyCart
{
    public class LuckyCartEmailModificationPopinViewModel
        : PageViewModelBase
    {
        bool _isEmailValid = true;
        bool _isEmailNotExist = false;

        /// <summary>
        /// Called only after the server accepts the email.
        /// </summary>
        private readonly Func<Task> _accessToLuckyCartContentFunc;

        public LuckyCartEmailModificationPopinViewModel(Func<Task> accessToLuckyCartContentFunc)
            :base(StatisticsInfo.Modules.LUCKY_CART_EMAIL_MODIFICATION)
        {
            _accessToLuckyCartContentFunc = accessToLuckyCartContentFunc;
        }
        public CommandAsync ValidateEmailAddressCommand { get => new CommandAsync(ValidateEmailAddressAsync); }

        public bool IsEmailValid
        {
            get => _isEmailValid;
            set => SetDataBoundProperty(ref _isEmailValid, value);
        }

        public bool IsEmailNotExist
        {
            get => _isEmailNotExist;
            set => SetDataBoundProperty(ref _isEmailNotExist, value);
        }

        public string Title => TextResources.LuckCart_ModificationEmail_Title;

        /// <summary>
        /// Set once, when the view model is created; it is null when there is no current account.
        /// </summary>
        public string Email { get; set; } = AppContext.Context.CurrentAccount?.Infos.Email;

        private async Task ValidateEmailAddressAsync()
        {
            try
            {
                IsLoading = true;

                var modifyEmailPayload = new ModifyEmailPayload
                {
                    Email = Email
                };
                var response = await DependencyService.Get<HttpService>()
                                               .Post<GenericResponse>(ServiceDescriptor.MON_COMPTE_ENREGISTRER_EMAIL, modifyEmailPayload);



                if (response.IsSuccessful)
                {
                    // The local copy changes only after the server accepts the email, so the two
                    // stay in step.
                    AppContext.Context.CurrentAccount.Infos.Email = Email;
                    IsEmailValid = true;

                    await this._accessToLuckyCartContentFunc();
                }
                else
                {
                    // An invalid-address code clears IsEmailValid; a non-existent-address code
                    // sets IsEmailNotExist; any other failure, or a null response, resets both
                    // flags.
                    if (response is not null && response.Code == (int)GenericResponse.StatusCode.AdressMail_Invalide)
                    {
                        IsEmailValid = false;
                        IsEmailNotExist = false;
                    }
                    else if (response is not null && response.Code == (int)GenericResponse.StatusCode.AdressMail_nonExistant)
                    {
                        IsEmailNotExist = true;
                        IsEmailValid = true;
                    }
                    else
                    {
                        IsEmailValid = true;
                        IsEmailNotExist = false;
                    }
                }
            }
            finally
			{
                // Runs even when the post or the callback throws, and clears the busy state on the
                // UI thread.
                ThreadHelper.InvokeOnUIThread(() => { IsLoading = false; });
            }
        }
    }
}
