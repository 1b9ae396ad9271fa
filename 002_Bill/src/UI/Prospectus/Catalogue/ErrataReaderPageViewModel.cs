/*
 * View model holding a list of errata, set up with a statistics module and no view tracking.
 */
using Bill.Models.Prospectus.Catalogue;
using Bill.Services.Statistics;
using System.Collections.Generic;
using static Bill.Services.BatchProxyService;

namespace Bill.UI.Prospectus.Catalogue
{
    public class ErrataReaderPageViewModel : PageViewModelBase
    {
        /// <summary>
        /// Null until a caller assigns it, since the constructor never sets it.
        /// </summary>
        public List<Erratum> Errata { get; set; }

        public ErrataReaderPageViewModel() : base(StatisticsInfo.Modules.FirebaseProspectus, TrackView.None)
        { }
    }
}
