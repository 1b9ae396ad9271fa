/*
 * View model for the tutorial screen; it adds nothing to its base and only passes the
 * FirebaseAccount statistics module.
 */
using Bill.Core;
using Bill.Models.Itm;
using Bill.Models.Referentials;
using Bill.Services;
using Bill.Services.Http;
using Bill.Services.Statistics;
using Xamarin.Forms;
using static Bill.Models.Services.ServiceDescriptor;
namespace Bill.UI.Settings
{
    public class TutorialViewModel : PageViewModelBase
    {
        #region Constructor(s)

        public TutorialViewModel() : base(module:StatisticsInfo.Modules.FirebaseAccount)
        {
        }
        #endregion
    }
}
