/*
 * Lets the user choose which carburants appear on the home page and saves that choice. The caller
 * fills Carburants before the popin is shown. On save, the titles of the selected items are
 * written to the cache under the home page's favorites key, then the optional callback is awaited,
 * then the popup is closed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Data;
using Bill.Services;
using Bill.Services.Statistics;

namespace Bill.UI.Home.HomeCarburant
{
    /// <summary>
    /// Popin for add/remove carburant to Home page
    /// </summary>
    public class HomeCarburantSelectPopinViewModel : PageViewModelBase
    {
        /// <summary>
        /// Title
        /// </summary>
        public string Title => TextResources.Home_CarburantPopin_Title;

        /// <summary>
        /// List of carburants available
        /// </summary>
        public List<CarburantFavorisItemViewModel> Carburants { get; set; }

        /// <summary>
        /// Callback invoked after the favorite carburants are saved
        /// </summary>
        public System.Func<Task> OnCarburantFavorisUpdated { get; set; }
        /// <summary>
        /// Read from the current store each time it is accessed, not stored in this view model.
        /// </summary>
        public string LabelDate => App.AppContext.CurrentMagasin.ReleveCarburants.Infos;

        /// <summary>
        /// Each read of this property builds a new command instance.
        /// </summary>
        public CommandAsync SaveCarburantCommand => new CommandAsync(SaveCarburantAsync);

        /// <summary>
        /// Ctor
        /// </summary>
        public HomeCarburantSelectPopinViewModel() : base(StatisticsInfo.Modules.None, BatchProxyService.TrackView.None)
        {            
        }

        private async Task SaveCarburantAsync()
        {
            // Keeps list order; an empty selection stores an empty list rather than skipping the
            // write.
            List<string> carburantsSelected = Carburants.Where(carburantItem => carburantItem.IsSelected).Select(item => item.Title).ToList();
            await CacheService.Current.AddDataAsync<List<string>>(HomeViewModel.CarburantFavorisKey, carburantsSelected);

            // Runs only after the cache write has finished, and the popup closes only after it
            // completes.
            if (OnCarburantFavorisUpdated != null) await OnCarburantFavorisUpdated();

            await NavigationService.PopPopupAsync();
        }
    }
}
