/*
 * Closes the fidelity card creation flow: each time the page appears it reports the confirmation
 * step to the Firebase statistics service, and its enroll command opens the login page with the
 * card section hidden, handing over FidelityCardNumber, which must be set before the command runs.
 */
using System.Threading.Tasks;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.ViewModels.Compte.Login;
using Bill.Core.Commands;
using Xamarin.Forms;

namespace Bill.ViewModels.CreationFid
{
    public class ConfirmationCreationViewModel : PageViewModelBase
    {
        private readonly FirebaseStatisticService _firebaseStatisticService;

        public CommandAsync GoToEnrollCommand
        {
            // A new CommandAsync is built on every read of the property.
            get => new CommandAsync(GoToEnrollAsync);
        }

        public string FidelityCardNumber { get; set; }

        public ConfirmationCreationViewModel() : base(StatisticsInfo.Modules.CreationFid)
        {
            _firebaseStatisticService = DependencyService.Get<FirebaseStatisticService>();
        }

        public override void OnAppearing()
        {
            base.OnAppearing();

            _firebaseStatisticService.SendCreationFidStep(FirebaseStatisticService.CreateFidStep.ConfirmationCreationStep);
        }

        private Task GoToEnrollAsync()
        {
            return this.NavigationService.PushAsync(new LoginViewModel() { ShowCardPart = false, FidelityCardNumber = FidelityCardNumber });
        }
    }
}
