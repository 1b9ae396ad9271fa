/*
 * Loads the user's after-sales cases and shows them as one list, with open cases first and closed
 * cases after. LoadAsync fetches both lists through the cache service, wraps each item with the
 * shared detail command, flags the first item of each group for a header, and replaces the list
 * contents. Appearing and refreshing both run LoadAsync. Tapping an item pushes a detail page that
 * carries that item.
 */
using Bill.Business.Models.PriseRendezVous.MesRendezVous;
using Bill.Business.Models.Services;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.Core.Collections;
using Bill.Core.Commands;
using Bill.ViewModels.SAV.DetailDossier;
using Bill.Views.SAV;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Bill.ViewModels.SAV
{
    public class ListDossierViewModel : PageViewModelBase
    {
        public CommandAsync RefreshCommand
        {
            get => new CommandAsync(RefreshAsync);
        }

        public ObservableRangeCollection<DossierItemViewModel> DossierList
        {
            get;
            set;
        } = new ObservableRangeCollection<DossierItemViewModel>();

        public Command<DossierItemViewModel> GoToDossierDetailCommand
        {
            get => new Command<DossierItemViewModel>(GoToDossierDetail);
        }

        public ListDossierViewModel() : base(StatisticsInfo.Modules.SAV)
        {
        }

        public override async Task OnAppearingAsync()
        {
            try
            {
                IsLoading = true;
                await LoadAsync();
            }
            finally
            {
                // Loading ends in finally, so a failed or cancelled fetch does not leave the page
                // in the loading state.
                IsLoading = false;
            }
        }

        private async Task LoadAsync()
        {
            var result = await DependencyService.Get<CRCCacheService>(DependencyFetchTarget.GlobalInstance)
                .FetchAsync<ListDossierResponse>(ServiceDescriptor.GET_SAV, ViewModelCancellationToken, true, false, false, true);

            // On failure the previous list stays in place untouched.
            if (!result.IsSuccessful)
            {
                return;
            }

            // Each item gets the same detail command, so a tap passes the tapped item to
            // GoToDossierDetail.
            var savOngoingViewModels = result.SAVOngoingList.Select(itemResponse => new DossierItemViewModel(itemResponse, isCompleted: false, GoToDossierDetailCommand)).ToList();
            var savCompletedViewModels = result.SAVCompletedList.Select(itemResponse => new DossierItemViewModel(itemResponse, isCompleted: true, GoToDossierDetailCommand)).ToList();

            // With 2 open and 3 closed cases, items 0 and 2 of the merged list get
            // IsHeaderVisible. An empty group contributes no header.
            if (savOngoingViewModels.Any()) 
            {
                savOngoingViewModels.First().IsHeaderVisible = true;
            }

            if (savCompletedViewModels.Any())
            {
                savCompletedViewModels.First().IsHeaderVisible = true;
            };

            // Concat keeps open cases ahead of closed ones.
            var itemViewModels = savOngoingViewModels.Concat(savCompletedViewModels).ToList();
            
            // Replacing rather than adding keeps refreshes from duplicating entries.
            DossierList.ReplaceRange(itemViewModels);
        }

        /// <summary>
        /// Uses IsRefreshing, separate from IsLoading, to mark a refresh in progress.
        /// </summary>
        private async Task RefreshAsync()
        {
            IsRefreshing = true;
            await LoadAsync();
            IsRefreshing = false;
        }

        private void GoToDossierDetail(DossierItemViewModel itemViewModel)
        {
            // Dossier is set in the initializer, before the detail page appears, because its title
            // and loading read it.
            NavigationService.Push(new DetailDossierViewModel
            {
                Dossier = itemViewModel
            });
        }
       
    }
}
