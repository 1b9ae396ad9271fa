/*
 * Turns an InfoCarburantsResponse into a formatted date label plus one CarburantItemViewModel per
 * carburant.
 */
using System.Collections.Generic;
using System.Linq;
using Bill.Business.Models.Referentials;
using Bill.Business.Resources;
using Bill.Business.Utils.Extensions;

namespace Bill.ViewModels.Magasin
{
    public class InfoCarburantsViewModel
    {
        public InfoCarburantsViewModel(InfoCarburantsResponse infoCarburantsResponse)
        {
            LabelDate = string.Format(TextResources.Home_Tuile_Carburant_Date, infoCarburantsResponse.LastDateRevealed.ToFormattedShortDateTime());
            // When the response has no Carburants list, Carburants stays null rather than becoming
            // an empty list, so bindings must tolerate null.
            Carburants = infoCarburantsResponse.Carburants?.Select(carburant => new CarburantItemViewModel(carburant)).ToList();
        }
        public string LabelDate { get; set; }
        public List<CarburantItemViewModel> Carburants { get; set; }
    }
}
