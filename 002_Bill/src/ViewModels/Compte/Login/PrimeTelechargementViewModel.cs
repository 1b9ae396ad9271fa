/*
 * Popup pushed by LoginViewModelBase after a successful card registration whose response is
 * eligible for the download bonus; its only command closes it.
 */
using Bill.Business.Services.Statistics;
using Xamarin.Forms;
using static Bill.Business.Services.Statistics.StatisticsInfo;

namespace Bill.ViewModels.Compte.Login
{
    /// <Summary>
    /// ViewModel prime téléchargement recue lors de l'encartement
    /// </Summary>
    public class PrimeTelechargementViewModel : PageViewModelBase
    {
        public Command ClosePopupCommand => new Command(() => NavigationService.PopPopupAsync());

        #region Constructor
        public PrimeTelechargementViewModel() : base(Modules.FirebasePopin)
        {
        }
        #endregion
    }
}
