/*
 * When the page appears, it reports the confirmation step of card creation to the Firebase
 * statistics service, and its command opens a login page with ShowCardPart off and
 * FidelityCardNumber copied from FidNumber.
 */
using System.Threading.Tasks;
using Bill.Core;
using Bill.Services;
using Bill.Services.Statistics;
using Bill.UI.Compte.Login;
using Xamarin.Forms;

namespace Bill.UI.CreationFid
{
    public class ConfirmationCreationViewModel : PageViewModelBase
    {
        private readonly FirebaseStatisticService _firebaseStatisticService;

        /// <summary>
        /// The getter builds a new CommandAsync each time the property is read.
        /// </summary>
        public CommandAsync GoToEnrollCommand => new CommandAsync(GoToEnrollAsync);

        public string FidNumber { get; set; }

        public ConfirmationCreationViewModel()
            : base(StatisticsInfo.Modules.CreationFid, BatchProxyService.TrackView.None)
        {
            _firebaseStatisticService = DependencyService.Get<FirebaseStatisticService>();
        }

        public override void OnAppearing()
        {
            base.OnAppearing();

            _firebaseStatisticService.SendCreationFidStep(FirebaseStatisticService.CreateFidStep.ConfirmationCreationStep);
        }

        /// <summary>
        /// FidNumber is read only when the command runs.
        /// </summary>
        private Task GoToEnrollAsync()
            => NavigationService.PushAsync(new LoginViewModel { ShowCardPart = false, FidelityCardNumber = FidNumber }, NavigationService.NavigationOptions.Default);
    }
}
