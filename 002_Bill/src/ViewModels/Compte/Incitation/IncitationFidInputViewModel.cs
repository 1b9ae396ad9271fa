/*
 * Popup that invites the user to identify a loyalty card: one command closes it, the other closes
 * it and opens the pre-login screen as a modal.
 */
using Bill.Business.Services.Statistics;
using Bill.ViewModels.Compte.Login;
using Xamarin.Forms;
using static Bill.Business.Services.Statistics.StatisticsInfo;

namespace Bill.ViewModels.Compte.Incitation
{
    public class IncitationFidInputViewModel : PageViewModelBase
    {
        public IncitationFidInputViewModel() : base(Modules.FirebasePopin)
        {
        }

        public Command GotoPreLoginCommand => new Command(GotoPrelogin);

        public Command ClosePopupCommand => new Command(() => NavigationService.PopPopupAsync());

        private void GotoPrelogin()
        {
            // The popup removal is not awaited, so the modal push starts right away.
            NavigationService.PopPopupAsync();
            NavigationService.PushModal<PreLoginViewModel>();


        }
    }
}
