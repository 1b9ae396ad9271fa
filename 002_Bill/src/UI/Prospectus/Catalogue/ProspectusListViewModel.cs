/*
 * View model for a prospectus catalogue screen. Each time the screen appears it waits 250 ms, then
 * loads the prospectus list and a remote-sale configuration through the cache service and applies
 * both on the UI thread. A tapped item opens either a web-content page or a reader page. The
 * remote-sale command opens the URL kept from the last load in an external browser.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Bill.UI.WebContent;
using Xamarin.Forms;
using Bill.Utils.Helpers;
using Bill.Utils.Extensions;
using Bill.Models.Prospectus.Catalogue;
using Bill.Services;
using Bill.Models.Services;
using Bill.Core;
using Bill.Models.Prospectus;
using Bill.Services.Statistics;

namespace Bill.UI.Prospectus.Catalogue
{
    public class ProspectusListViewModel : PageViewModelBase
    {
        #region Fields

        internal const string RootLink = "prospectus";
        /// <summary>
        /// Stays null until a load returns a non-null remote-sale configuration.
        /// </summary>
        private string _urlVenteDistance;

        private List<ListeProspectusItemResponse> _prospectusList;
        private bool _venteDistanceActivated;

        #endregion

        #region Properties

        public List<ListeProspectusItemResponse> ProspectusList
        {
            get => _prospectusList;

            set
            {
                SetDataBoundProperty(ref _prospectusList, value, false);
                // NoProspectus is computed from the list, so it has to be raised by hand whenever
                // the list changes.
                OnPropertyChanged(nameof(NoProspectus));
            }
        }

        public bool VenteDistanceActivated
        {
            get => _venteDistanceActivated;
            set => SetDataBoundProperty(ref _venteDistanceActivated, value);
        }

        /// <summary>
        /// IsLoaded keeps the empty state hidden while the first load is running, even though the
        /// list is still null then.
        /// </summary>
        public bool NoProspectus => (ProspectusList == null || ProspectusList.Count == 0) && IsLoaded;

        #endregion
         
        #region Commands

        /// <summary>
        /// These are expression-bodied, so each read of a property builds a new command instance.
        /// </summary>
        public Command<ListeProspectusItemResponse> ProspectusTappedCommand => new Command<ListeProspectusItemResponse>(ProspectusTapped);
        public CommandAsync GoToVenteDistanceCommand => new CommandAsync(GoToVenteDistanceAsync);
        public CommandAsync RefreshCommand => new CommandAsync(RefreshAsync);

        #endregion

        public ProspectusListViewModel():base(StatisticsInfo.Modules.Prospectus)
        {
            // The view model starts in the loading state, so NoProspectus stays false until
            // LoadAsync finishes.
            IsLoaded = false;
            IsLoading = true;
        }

        public override async Task OnAppearingAsync()
        {
            await Task.Delay(250);
            await LoadAsync();
        }

        private Task RefreshAsync()
        {
            // The flag is set before loading because LoadAsync passes it to both cache calls.
            // LoadAsync clears it when it finishes.
            IsRefreshing = true;
            return LoadAsync();
        }

        private async Task LoadAsync()
        {
            List<ListeProspectusItemResponse> internalList = null;

            // The two fetches run one after the other, and both use the view model's cancellation
            // token.
            internalList = await DependencyService.Get<CRCCacheService>().GetOrFetchAsync<List<ListeProspectusItemResponse>>(ServiceDescriptor.LISTE_PROSPECTUS,
                                                                                                                                 ViewModelCancellationToken, IsRefreshing);
            var venteDistanceConfigurations = await DependencyService.Get<CRCCacheService>().GetOrFetchAsync<VenteDistanceConfiguration>(ServiceDescriptor.VENTE_DISTANCE_CONFIGURATION,
                                                                                                                                                 ViewModelCancellationToken, IsRefreshing);
            ThreadHelper.InvokeOnUIThread(() =>
            {
                // The list is replaced only when its content differs, which avoids rebinding the
                // view with equal data.
                if (!ProspectusList.IsEqualWith<List<ListeProspectusItemResponse>>(internalList))
                {
                    ProspectusList = internalList; 
                }

                // A null configuration leaves the earlier activation flag and URL as they were.
                if (venteDistanceConfigurations!=null)
                {
                    VenteDistanceActivated = venteDistanceConfigurations.IsActive;
                    _urlVenteDistance = venteDistanceConfigurations.VenteDistanceGenericUrl;
                }

                IsRefreshing = false;
                IsLoading = false;
                IsLoaded = true;
                // This is raised again because IsLoaded has just changed, and the list may not
                // have been reassigned.
                OnPropertyChanged(nameof(NoProspectus));
            });
        }

        private void ProspectusTapped(ListeProspectusItemResponse prospectusItem)
        {
            // Online items open their URL in a web-content page that uses the item title.
            if(prospectusItem.IsOnlineProspectus)
            {
                NavigationService.PushViewFromTabControl(new PageWebContentViewModel(prospectusItem.UrlPropectus, prospectusItem.Titre));
            }
            else
            {
                // The reader receives every value as a string, so Id and Vitesse are converted
                // with ToString.
                ProspectusReaderViewModel vm = new ProspectusReaderViewModel();
                vm.AddParameter("id", prospectusItem.Id.ToString());
                vm.AddParameter("universalId", prospectusItem.UniversalId);
                vm.AddParameter("vitesse", prospectusItem.Vitesse.ToString());
                vm.AddParameter("titre", prospectusItem.Titre);
                vm.AddParameter("validite", prospectusItem.Validite);
                NavigationService.PushViewFromTabControl(vm);
            }
        }

        private Task GoToVenteDistanceAsync()
        {
            return DependencyService.Get<LinkService>().OpenWebExternalUrl(_urlVenteDistance);
        }
    }
}
