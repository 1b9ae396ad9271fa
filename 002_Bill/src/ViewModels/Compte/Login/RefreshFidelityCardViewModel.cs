/*
 * Re-enters the secret code for a card the app already knows and registers it again through
 * LoginViewModelBase. Success and the close command both go through CallActionAndGoToHomeAsync.
 * That method runs the caller's action, selects the home tab and removes the modal and popup.
 */
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Services.Statistics;
using Bill.Core;
using Bill.Core.Commands;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using static Bill.Business.Core.Messages.Msg.DisplayStatusMessage;
using static Bill.Business.Services.Statistics.StatisticsInfo;
using Bill.UI.TabControl;

namespace Bill.ViewModels.Compte.Login
{
    public class RefreshFidelityCardViewModel : LoginViewModelBase
    {
        #region Constructor

        public RefreshFidelityCardViewModel(Action ActionForLeavingView)
        {
            _actionForLeavingView = ActionForLeavingView;
            // Set directly, as this screen loads no data of its own.
            IsLoaded = true;
        }

        #endregion
        private readonly Action _actionForLeavingView;
        private string _fidelityCardPassword;
        private string _firstNameFormatted;

        /// <summary>
        /// Commande pour retourner vers l'accueil, methode <see cref="CallActionAndGoToHomeAsync"/>
        /// </summary>
        public CommandAsync CloseAndGoToHomeCommand => new CommandAsync(CallActionAndGoToHomeAsync);

        public string FidelityCardPassword
        {
            get => _fidelityCardPassword;
            set
            {
                SetDataBoundProperty(ref _fidelityCardPassword, value);

                // Recomputed on every assignment, even when the value is unchanged: exactly four
                // characters enable the button, and null or any other length disables it.
                if (FidelityCardPassword is { Length: 4 })
                {
                    IsValidButtonEnable = true;
                }
                else
                {
                    IsValidButtonEnable = false;
                }
            }
        }

        public string FirstNameFormatted
        {
            get => _firstNameFormatted;
            set => SetDataBoundProperty(ref _firstNameFormatted, value);
        }

        public string FidelityCardNumber { get; internal set; }
        public string FirstName { get; internal set; }
        /// <inheritdoc/>
        public override void OnAppearing()
        {
            base.OnAppearing();

            // Each appearance disables the button and raises the change explicitly, so the view
            // shows it disabled until a new code is typed.
            IsValidButtonEnable = false;
            OnPropertyChanged(nameof(IsValidButtonEnable));

            if (!IsNetworkConnected)
            {
                Messenger.Default.Send(new DisplayStatusMessage(GeneralMessage.NoInternetConnection, Severity.Warning));
            }

            // Without a first name the greeting prefix is left unset instead of becoming a lone
            // comma.
            if (!string.IsNullOrEmpty(FirstName))
            {
                FirstNameFormatted = FirstName + ",";
            }
         }

        /// <summary>
        /// Envoyer la carte secrète, methode <see cref="LoginViewModelBase.ProcessFidelityCardRegistrationAsync(string, string, string, Action, Func{int, bool})"/>
        /// </summary>
        protected override async Task CallFidelityCardRegistrationAsync()
        {
            // No email is sent. The async lambda becomes an async void Action, so the base method
            // does not wait for the navigation to finish before resetting its loading flags.
            await ProcessFidelityCardRegistrationAsync(FidelityCardNumber, FidelityCardPassword, null, async () => await CallActionAndGoToHomeAsync());
        }

        private Task CallActionAndGoToHomeAsync()
        {
            // The caller's action runs before any navigation, both after a successful registration
            // and when the screen is simply closed.
            _actionForLeavingView();
            NavigationService.SelectTab(Tabs.Accueil, false);
            NavigationService.PopModal();

            return NavigationService.PopPopupAsync();
        }
    }
}
