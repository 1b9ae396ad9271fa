/*
 * Holds the data for one fuel station tile: the favourite fuels to show, the full fuel list, the
 * station name, whether any favourite exists, and the date of the last reading. All values are
 * fixed in the constructor.
 */
using System;
using System.Collections.Generic;
using Bill.Business.Resources;
using Bill.Business.Utils.Extensions;
using Bill.ViewModels.Home.HomeCarburant;

namespace Bill.ViewModels.Home.Carburant
{
    public class CarburantFavorisStationItemViewModel
    {
        public List<CarburantFavorisItemViewModel> CarburantFavorisItemViewModels { get; }
        public List<CarburantFavorisItemViewModel> AllCarburantItemViewModels { get; }
        
        public bool HasFavoriteCarburant { get; }

        public DateTime LastDateReleaved { get; }
        /// <summary>
        /// Inserts the reading date, formatted as a short date and time, into the localized tile
        /// label.
        /// </summary>
        public string DateReleavedLabel => string.Format(TextResources.Home_Tuile_Carburant_Date, LastDateReleaved.ToFormattedShortDateTime());
        
        public string StationName { get; }
        
        public CarburantFavorisStationItemViewModel(List<CarburantFavorisItemViewModel> carburantFavorisItemViewModels, List<CarburantFavorisItemViewModel> allCarburantItemViewModels, DateTime lastDateReleaved, string stationName, bool hasFavoriteCarburant)
        {
            CarburantFavorisItemViewModels = carburantFavorisItemViewModels;
            AllCarburantItemViewModels = allCarburantItemViewModels;
            LastDateReleaved = lastDateReleaved;
            StationName = stationName;
            HasFavoriteCarburant = hasFavoriteCarburant;
        }
    }
}
