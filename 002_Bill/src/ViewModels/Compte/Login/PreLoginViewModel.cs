/*
 * Pre-login choice screen that offers to connect an existing loyalty card, to create one, or to
 * close. The connection form and the creation flow open as modals, creation inside its own
 * navigation page, and closing pops this modal. Each appearance warns through the messenger when
 * there is no network connection.
 */
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Services.Statistics;
using Bill.ViewModels.CreationFid;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;
using static Bill.Business.Services.Statistics.StatisticsInfo;

namespace Bill.ViewModels.Compte.Login
{
    public class PreLoginViewModel : PageViewModelBase
    {
        /// <inheritdoc/>
        public PreLoginViewModel() : base(Modules.FirebaseCard)
        {
        }

        /// <summary>
        /// Commande retourner accueil, méthode <see cref="CloseRegistration"/>
        /// </summary>
        public Command CloseRegistrationCommand => new Command(CloseRegistration);

        /// <summary>
        /// Commande afficher le formulaire de connexion <see cref="AddFidelityCard"/>
        /// </summary>
        public Command AddFidelityCardCommand => new Command(AddFidelityCard);

        /// <summary>
        /// Commande pour créer carte fid, methode <see cref="CreateFidelityCard"/>
        /// </summary>
        public Command CreateCardCommand => new Command(CreateFidelityCard);

        public override void OnAppearing()
        {
            base.OnAppearing();

            if (!IsNetworkConnected)
            {
                // The warning is sent as a status message on the default messenger, so whichever
                // receiver handles DisplayStatusMessage shows it.
                Messenger.Default.Send(new DisplayStatusMessage(DisplayStatusMessage.GeneralMessage.NoInternetConnection, DisplayStatusMessage.Severity.Warning));
            }
        }

        private void AddFidelityCard()
        {
            NavigationService.PushModal<LoginViewModel>();
        }

        private void CreateFidelityCard()
        {   
            NavigationService.PushModal<UserInformationStepViewModel>(createNavigationPage: true);
        }

        private void CloseRegistration()
        {
            NavigationService.PopModal(false);
        }
    }
}
