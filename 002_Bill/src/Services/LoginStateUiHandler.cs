/*
 * Connects HttpService's login callbacks to UI actions. Initialize must run before those callbacks
 * fire, and it overwrites any handlers already assigned. A refresh request opens a fidelity-card
 * modal on the UI thread, whose view model gets a callback that releases
 * AppContext.DesyncSemaphore. A logout request clears services, releases ReplaceFidSemaphore, then
 * returns to the home tab and closes the modal and popup.
 */
using System.Threading.Tasks;
using Bill.Business.Services.Http;
using Bill.Business.Utils.Helpers;
using Bill.Core;
using Bill.ViewModels.Compte.Login;
using Xamarin.Forms;
using Bill.UI.TabControl;

namespace Bill.Services
{
    internal class LoginStateUiHandler
    {
        internal void Initialize()
        {
            var httpService = DependencyService.Resolve<HttpService>();
            httpService.OnRefreshLoginRequested = OnRefreshLoginRequested;
            httpService.OnLogoutRequestedAsync = OnLogoutRequestedAsync;
        }

        private void OnRefreshLoginRequested(string fidelityCardNumber, string firstName)
        {
            ThreadHelper.InvokeOnUIThread(() =>
            {
                DependencyService.Get<NavigationService>()?.PushModal(new RefreshFidelityCardViewModel(() => AppContext.DesyncSemaphore.Release())
                {
                    FidelityCardNumber = fidelityCardNumber,
                    FirstName = firstName
                });
            });
        }
        
        private async Task OnLogoutRequestedAsync()
        {
            var navigationService = DependencyService.Get<NavigationService>();

            // Services are cleared before the semaphore is released, so code waiting on
            // ReplaceFidSemaphore resumes only after the cleanup.
            await AppContext.Context.ClearServicesOnLogoutAsync();

            AppContext.ReplaceFidSemaphore.Release();

            navigationService.SelectTab(Tabs.Accueil);
            navigationService.PopModal();
            await navigationService.PopPopupAsync();
        }
    }
}
