/*
 * Wraps a Label for display, registered under the Market statistics module with no view tracking.
 */
using Bill.Models.Marche;
using Bill.Services;
using Bill.Services.Statistics;

namespace Bill.UI.Marche
{
    public class MarcheDetailLabelPopInViewModel : PageViewModelBase
    {
        public Label Label { get; set; }

        /// <summary>
        /// Recomputed on each read from the current Label, so it throws if Label is null.
        /// </summary>
        public string Title =>Label.LabelName;

        public MarcheDetailLabelPopInViewModel(Label label) 
		: base(StatisticsInfo.Modules.Market, BatchProxyService.TrackView.None)
		{
			Label = label;
		}
    }
}
