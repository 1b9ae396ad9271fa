/*
 * Backs the popup where the user picks favourite fuels. Saving stores the titles of the ticked
 * entries in the cache under a fixed key. It then awaits the caller's update callback, if one is
 * set, and closes the popup. The caller fills Carburants, LastDateReleaved and
 * OnCarburantFavorisUpdated before showing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Core.Commands;
using Xamarin.Forms;

namespace Bill.ViewModels.Home.HomeCarburant
{
    public class CarburantSelectPopinViewModel : PageViewModelBase
    {
        public string Title => TextResources.Home_CarburantPopin_Title;
        public List<CarburantFavorisItemViewModel> Carburants { get; set; }
        public Func<Task> OnCarburantFavorisUpdated { get; set; }
        public DateTime LastDateReleaved { get; set; }
        public string LastDateReleavedLabel => string.Format(TextResources.Home_Tuile_Carburant_Date, LastDateReleaved.ToFormattedShortDateTime());
        
        // #COMMANDS
        public CommandAsync SaveCarburantCommand => new CommandAsync(SaveCarburantAsync);

        public Command ClosePopupCommand => new Command(() => NavigationService.PopPopupAsync());
        
        // #CONSTRUCTORS:
        
        public CarburantSelectPopinViewModel() : base(StatisticsInfo.Modules.Carburants, BatchProxyService.TrackView.None)
        {
        }
        
        // #METHODS:
        private async Task SaveCarburantAsync()
        {
            // Only titles are kept, so favourites are matched back to fuels by title. With nothing
            // ticked an empty list is stored.
            List<string> carburantsFavoris = Carburants.Where(carburantItem => carburantItem.IsSelected).Select(item => item.Title).ToList();
            await CacheService.Current.AddDataAsync("CarburantFavorisKey",carburantsFavoris);
            // A null callback is replaced by a completed task so the await never receives null.
            await (OnCarburantFavorisUpdated?.Invoke() ?? Task.CompletedTask);
            // The popup closes only after the callback finishes, so the caller has refreshed its
            // data first.
            await NavigationService.PopPopupAsync();
        }
    }
}
