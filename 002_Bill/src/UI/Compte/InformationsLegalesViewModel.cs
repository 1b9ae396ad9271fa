/*
 * Exposes two commands that each push a new terms-and-conditions page view model. The view model
 * gets a "case" parameter that picks the content: Article_5 for the personal data charter,
 * CGU_Home for the general terms.
 */
using Bill.Services.BatchProxyService;
using Bill.Services.Statistics;
using Bill.UI.CGU;
using Xamarin.Forms;
namespace Bill.UI.Compte
{
    public class InformationsLegalesViewModel : PageViewModelBase
    {
        public Command GoToPersonalDataCharteCommand
        {
            // A new Command is built on every read of this property, so a binding that reads it
            // twice gets two separate instances.
            get { return new Command(GoToPersonalDataCharte); }
        }

        public Command GoToCGUCommand
        {
            get { return new Command(GoToCGU); }
        }

        public InformationsLegalesViewModel() : base(StatisticsInfo.Modules.None, TrackView.None)
        {

        }

        void GoToPersonalDataCharte()
        {
            var viewmodel = new TermsAndCondtionsPageViewModel();
            viewmodel.AddParameter("case", TermsAndCondtionsViewModelBase.TermsCase.Article_5.ToString());
            NavigationService.Push(viewmodel);
        }

        void GoToCGU()
        {
            var viewmodel = new TermsAndCondtionsPageViewModel();
            viewmodel.AddParameter("case", TermsAndCondtionsViewModelBase.TermsCase.CGU_Home.ToString());
            NavigationService.Push(viewmodel);
        }
    }
}
