/*
 * Popup view model for a single market label, whose name becomes the popup title.
 */
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.ViewModels.Marche.Item;
namespace Bill.ViewModels.Marche
{
    public class MarcheDetailLabelPopInViewModel : PageViewModelBase
    {
        public MarcheLabelItemViewModel Label { get; set; }

        /// <summary>
        /// Reads Label.Name without a null check, so Label must be set.
        /// </summary>
        public string Title => Label.Name;

        public MarcheDetailLabelPopInViewModel(MarcheLabelItemViewModel label) : base(StatisticsInfo.Modules.Market, BatchProxyService.TrackView.None)
        {
            Label = label;
        }
    }
}
