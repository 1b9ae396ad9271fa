/*
 * Holds the title, description and price of one service for a modal info page; the values are set
 * through the object initializer before the page is pushed.
 */
using Bill.Business.Services.Statistics;
using static Bill.Business.Services.BatchProxyService;

namespace Bill.ViewModels.PriseRendezVous.Prestations.PrestationInfo
{
    public class PrestationInfoViewModel : PageViewModelBase
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string Price { get; set; }

        public PrestationInfoViewModel()
            : base(StatisticsInfo.Modules.PriseRendezVousPrendreRendezVous, TrackView.None)
        {
        }
    }
}
