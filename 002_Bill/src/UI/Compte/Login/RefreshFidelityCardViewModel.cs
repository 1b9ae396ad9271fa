/*
 * View model for a screen where the user re-enters a fidelity card password. The validate button
 * is enabled only when the password is exactly four characters long. Each time the screen appears
 * it shows a no-connection warning if needed and formats the first name. Registration goes through
 * the base class with the card number and password. When it succeeds, or when the close command
 * runs, the screen runs the caller's leaving action and navigates back to the home tab.
 */
using Bill.Compte.Element;
using Bill.Core;
using Bill.Core.Extensions;
using Bill.Core.Messages.Msg;
using Bill.UI.TabControl;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Threading.Tasks;

namespace Bill.UI.Compte.Login
{
    public class RefreshFidelityCardViewModel : LoginViewModelBase
    {
        private readonly Action _actionForLeavingView;

        /// <summary>
        /// A new CommandAsync is built on every read of this property. Both the close button and a
        /// successful registration use the same leave path.
        /// </summary>
        public CommandAsync CloseAndGoToHomeCommand => new CommandAsync(CallActionAndGoToHomeAsync);

        private string fidelityCardPassword;
        public string FidelityCardPassword
        {
            get => fidelityCardPassword;
            set
            {
                SetDataBoundProperty(ref fidelityCardPassword, value);
                // Only a length of exactly four enables validation: null, "123" or "12345" disable
                // it, while "1234" enables it.
                if (FidelityCardPassword != null && FidelityCardPassword.Length == 4)
                {
                    IsValidButtonEnable = true;
                }
                else
                {
                    IsValidButtonEnable = false;
                }
            }
        }

        private string firstNameFormatted;
        public string FirstNameFormatted
        {
            get => firstNameFormatted;
            set => SetDataBoundProperty(ref firstNameFormatted, value);
        }


        public string FidelityCardNumber { get; internal set; }
        public string FirstName { get; internal set; }

        public RefreshFidelityCardViewModel(Action ActionForLeavingView)
        {
            _actionForLeavingView = ActionForLeavingView;
            IsLoaded = true;
        }

        public override void OnAppearing()
        {
            base.OnAppearing();

            // The button is disabled again each time the view appears, and a change notification
            // is raised explicitly for bindings.
            IsValidButtonEnable = false;
            OnPropertyChanged(nameof(IsValidButtonEnable));
            if (!IsNetworkConnected)
            {
                Messenger.Default.Send(new DisplayStatusMessage(DisplayStatusMessage.GeneralMessage.NoConnexion, DisplayStatusMessage.Severity.Warning));
            }
            if (!string.IsNullOrEmpty(FirstName))
            {
                // The trailing comma is added only when a first name exists; otherwise
                // FirstNameFormatted keeps its previous value.
                FirstNameFormatted = FirstName + ",";
            }
        }

        protected override async Task CallFidelityCardRegistrationAsync()
        {
            // The callback receives the enrolment result, and the view leaves only when that
            // result is true.
            await ProcessFidelityCardRegistration(FidelityCardNumber, FidelityCardPassword, async enrollIsSuccess =>
            {
                if (enrollIsSuccess)
                {
                    await CallActionAndGoToHomeAsync();
                }
            });
        }

        private Task CallActionAndGoToHomeAsync()
        {
            // The caller's action runs first. The home tab is then selected and replaced, the
            // modal is popped, and the popup-pop task is returned so callers can await it.
            _actionForLeavingView.Invoke();
            Messenger.Default.Send(new CurrentTabPageChangedMsg
            {
                Tab = Tabs.Accueil
            });
            NavigationService.ReplaceViewFromTabControl(Tabs.Accueil, forceReplace: true);
            NavigationService.PopModal();
            return NavigationService.PopPopupAsync();
        }

    }
}
