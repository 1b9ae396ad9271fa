/*
 * Holds the list of errata shown on a catalogue reader page. The base page view model is tied to
 * the prospectus statistics module through the constructor.
 */
using System.Collections.Generic;
using Bill.Business.Models.Prospectus.Catalogue;
using Bill.Business.Services.Statistics;
using static Bill.Business.Services.Statistics.StatisticsInfo;

namespace Bill.ViewModels.Prospectus.Catalogue
{
    public class ErrataReaderPageViewModel : PageViewModelBase
    {
        public List<Erratum> Errata { get; set; }

        public ErrataReaderPageViewModel()
            : base(Modules.FirebaseProspectus)
        {
        }
    }
}
