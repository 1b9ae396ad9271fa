/*
 * View model for the screen shown before login, offering three navigation choices: open
 * LoginViewModel as a modal, open UserInformationStepViewModel as a modal, or pop the current
 * modal. When the page appears it only warns through the default Messenger if there is no network.
 */
using Bill.Core;
using Bill.Core.Messages;
using Bill.Services.BatchProxyService;
using Bill.Services.Statistics;
using Bill.UI.CreationFid;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;

namespace Bill.UI.Compte.Login
{
    public class PreLoginViewModel : PageViewModelBase
    {
        /// <summary>
        /// Each read of these expression-bodied properties builds a new Command instance rather
        /// than reusing one.
        /// </summary>
        public Command CloseRegistrationCommand => new Command(CloseRegistration);
        public Command AddFidelityCardCommand => new Command(AddFidelityCard);
        public Command CreateCardCommand => new Command(CreateFidelityCard);

        public PreLoginViewModel() : base(StatisticsInfo.Modules.FirebaseCard, TrackView.None)
        {
        }

        #region EVENT

        public override void OnAppearing()
        {
            base.OnAppearing();
            // Being offline raises only a warning; the three commands do not check connectivity
            // and still navigate.
            if (!IsNetworkConnected)
            {
                Messenger.Default.Send(new Msg.DisplayStatusMessage(Msg.DisplayStatusMessage.GeneralMessage.NoConnexion, Msg.DisplayStatusMessage.Severity.Warning));
            }
        }

        #endregion EVENT

        private void AddFidelityCard()
        {
            NavigationService.PushModal<LoginViewModel>(true, true);
        }

        private void CreateFidelityCard()
        {
            NavigationService.PushModal<UserInformationStepViewModel>(true, true);
        }

        private void CloseRegistration()
        {
            NavigationService.PopModal(false, true, null);
        }
    }
}
