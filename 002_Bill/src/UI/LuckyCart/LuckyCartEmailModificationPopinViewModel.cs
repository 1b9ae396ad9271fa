/*
 * Sends an edited email address to the server and maps the response onto two flags that the view
 * uses to show validation errors. On success the current account's email is updated and the
 * caller's callback runs, which the confirmation popin uses to record the confirmation and open
 * the LuckyCart content.
 */
using System;
using System.Threading.Tasks;
using Bill.Data;
using Bill.Models.Compte;
using Bill.Services;
using Bill.Services.Http;
using Bill.Services.Statistics;
using Bill.Utils.Helpers;
using Bill.Core;
using Xamarin.Forms;
using Bill.Services.BenefitDataService;
using Bill.Models.Services;

namespace Bill.UI.LuckyCart
{
    public class LuckyCartEmailModificationPopinViewModel : PageViewModelBase
    {
        bool _isEmailValid = true;
        bool _isEmailNotExist;

        public CommandAsync ValidateEmailAddressCommand => new CommandAsync(ValidateEmailAddressAsync);

        public bool IsEmailValid
        {
            get => _isEmailValid;
            set => SetDataBoundProperty(ref _isEmailValid, value, false, nameof(IsEmailValid));
        }

        public bool IsEmailNotExist
        {
            get => _isEmailNotExist;
            set => SetDataBoundProperty(ref _isEmailNotExist, value, false, nameof(IsEmailNotExist));
        }

        /// <summary>
        /// Prefilled from the current account when the view model is created; later changes to the
        /// account do not update it.
        /// </summary>
        public string Email { get; set; } = App.AppContext.CurrentAccount?.Email;

        public string Title => TextResources.LuckCart_ModificationEmail_Title;

        readonly Func<Task> _accessToLuckyCartContentFunc;

        public LuckyCartEmailModificationPopinViewModel(Func<Task> accessToLuckyCartContentFunc)
            : base(StatisticsInfo.Modules.None)
        {
            _accessToLuckyCartContentFunc = accessToLuckyCartContentFunc;
        }

        async Task ValidateEmailAddressAsync()
        {
            try
            {
                IsLoading = true;

                var payload = new ModifyEmailPayload { Email = Email };
                var result = await DependencyService.Get<HttpService>().Post<GenericResponse>(ServiceDescriptor.MODIFY_EMAIL, payload);

                // On failure the flags are set in pairs: code 51 marks the address invalid, code
                // 50 sets IsEmailNotExist, and any other failure, including a null result, clears
                // both errors. In every failure case the account is left unchanged.
                if (result == null || result.HasError())
                {
                    if (result?.Code == 51)
                    {
                        IsEmailValid = false;
                        IsEmailNotExist = false;
                        return;
                    }

                    if (result?.Code == 50)
                    {
                        IsEmailNotExist = true;
                        IsEmailValid = true;
                        return;
                    }

                    IsEmailValid = true;
                    IsEmailNotExist = false;
                    return;
                }

                App.AppContext.CurrentAccount.Email = Email;
                IsEmailValid = true;

                // The callback runs inside the try block, so IsLoading stays true until it
                // completes.
                await _accessToLuckyCartContentFunc.Invoke();
            }
            finally
            {
                // The finally block also runs on each early return and on exceptions, so the
                // loading state is cleared on the UI thread in every case.
                ThreadHelper.InvokeOnUIThread(() => IsLoading = false);
            }
        }
    }
}
