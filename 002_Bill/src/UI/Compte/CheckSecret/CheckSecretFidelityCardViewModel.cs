/*
 * View model for a popup where the user enters a four-digit secret code for a fidelity card.
 * Typing the code enables the validate button only when it has exactly four characters. Validating
 * posts the card number from the app context with the entered code, records the outcome in
 * IsSuccess and shows an error dialog on any failure. On success it runs the action given to the
 * constructor, then closes the modal page and the popup. Each time the page appears it warns when
 * offline and rebuilds the greeting text from FirstName.
 */
using System;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Data;
using Bill.Models.Compte;
using Bill.Models.Compte.CheckSecretCodeFidelity;
using Bill.Models.Compte.FidelityCardRegistration;
using Bill.Models.Services;
using Bill.Services;
using Bill.Services.Http;
using Bill.Services.Statistics;
using Bill.Utils.Helpers;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;

namespace Bill.UI.Compte.CheckSecret
{
    public class CheckSecretFidelityCardViewModel : PageViewModelBase
    {
        /// <summary>
        /// Declenche l'action passé en paramètre dans le constructeur
        /// Exemple, fermer une page
        /// </summary>
        private readonly Action _actionSuccessForLeavingView;

        #region Fields

        /// <summary>
        /// Backing value for the entered code; assign it through FidelityCardPassword so the button
        /// state is recomputed.
        /// </summary>
        private string _fidelityCardPassword;
        private string _firstNameFormatted;
        private bool _isValidButtonEnable;

        #endregion

        #region Properties

        public string FidelityCardNumber { get; internal set; }

        public string FirstName { get; internal set; }

        public bool IsSuccess { get; internal set; }

        /// <summary>
        /// Each read of this property builds a new command instance.
        /// </summary>
        public CommandAsync CloseCommand => new CommandAsync(CloseAsync);

        public CommandAsync CheckSecretCodeFidCardCommand => new CommandAsync(CheckSecretCodeFidelityCardAsync);

        public Command ForgetSecretCodeFidCardCommand => new Command(ForgetFidelityCard);

        public bool IsValidButtonEnable
        {
            get => _isValidButtonEnable;
            set => SetDataBoundProperty(ref _isValidButtonEnable, value);
        }

        public string FidelityCardPassword
        {
            get => _fidelityCardPassword;
            set
            {
                if (SetDataBoundProperty(ref _fidelityCardPassword, value))
                {
                    // Runs only when SetDataBoundProperty reports a change. For example, "123"
                    // disables the button, "1234" enables it, and null disables it.
                    IsValidButtonEnable = FidelityCardPassword != null  && FidelityCardPassword.Length == 4;
                }
            }
        }

        public string FirstNameFormatted
        {
            get => _firstNameFormatted;
            set => SetDataBoundProperty(ref _firstNameFormatted, value);
        }

        #endregion

        #region Constructor

        public CheckSecretFidelityCardViewModel(Action ActionSuccessForLeavingView)
            : base(StatisticsInfo.Modules.Account, BatchProxyService.TrackView.None)
        {
            _actionSuccessForLeavingView = ActionSuccessForLeavingView;
        }

        #endregion

        #region Base Method

        public override void OnAppearing()
        {
            base.OnAppearing();
            // Re-raises the notification so the binding picks up the current button state each
            // time the page appears.
            OnPropertyChanged(nameof(IsValidButtonEnable));

            if (!IsNetworkConnected)
            {
                Messenger.Default.Send(new Core.Messages.Msg.DisplayStatusMessage(Core.Messages.Msg.DisplayStatusMessage.GeneralMessage.NoConnexion, Core.Messages.Msg.DisplayStatusMessage.Severity.Warning));
            }

            // Given a first name N this yields "N,"; a null FirstName yields just ",", because
            // concatenation treats null as empty.
            FirstNameFormatted = FirstName + ",";
        }

        #endregion

        #region Method

        /// <summary>
        /// Uses the card number stored in App.AppContext. IsSuccess is set by the call below before
        /// it is read here.
        /// </summary>
        private async Task CheckSecretCodeFidelityCardAsync()
        {
            var code = App.AppContext.FidelityCardNumber;
            await ProcessCheckSecretCodeFidelityAsync(code);

            if (IsSuccess)
            {
                // The caller's action runs before the views are popped.
                _actionSuccessForLeavingView();
                await CloseAsync();
            }
        }

        private Task CloseAsync()
        {
            // The modal pop is not awaited; only the popup pop is returned to the caller.
            NavigationService.PopModal(true, true, null);
            return NavigationService.PopPopupAsync();
        }

        private void ForgetFidelityCard()
        {
            FidelityCardHelper.ForgetSecretCodeFidelityCard(NavigationService);
        }

        private async Task ProcessCheckSecretCodeFidelityAsync(string cardNumber)
        {
            // The finally block restores both flags whatever the outcome.
            IsLoaded = false;
            IsLoading = true;

            var displayError = false;
            // Default dialog texts for an input error; the branches below overwrite them.
            var checkSecretFidelityCardTitle = TextResources.MasquerNumCarteFid_ErreurSaisie_Titre;
            var checkSecretFidelityCardTitleError = TextResources.MasquerNumCarteFid_ErreurSaisie_Description;
            // The payload leaves out the card number, and its CreateHashAction is passed to Post
            // alongside it.
            var payload = new FidelityHashPayloadBase(cardNumber, FidelityCardPassword) { SendFidelityCardNumber = false };
            try
            {
                var response = await DependencyService.Get<HttpService>().Post<GenericResponse<CheckSecretCodeResponse>>(ServiceDescriptor.MON_COMPTE_VALIDER_CODE, payload, payload.CreateHashAction);

                if (response.HasError())
                {
                    displayError = true;
                    
                    // Code 11 only swaps the title for the blocked-card one; the description still
                    // comes from the server's ErrorMsg.
                    if(response.Code == 11)
                    {
                        checkSecretFidelityCardTitle = TextResources.MasquerNumCarteFid_ErreurSaisie_TitreCarteBloque;
                    }
                    checkSecretFidelityCardTitleError = response.ErrorMsg;
                    IsSuccess = false;
                }
                else
                {
                    IsSuccess = true;
                }
            }
            catch (NoConnectionException)
            {
                checkSecretFidelityCardTitle = TextResources.Commun_PopUp_Oups;
                checkSecretFidelityCardTitleError = TextResources.Commun_Bandeau_PasInternet;
                displayError = true;
                IsSuccess = false;
            }
            catch (ServerException serverException)
            {
                // A null Response casts to null, which the check below handles.
                var response = (GenericResponse < CheckSecretCodeResponse > ) serverException.Response;

                displayError = true;

                // Falls back to generic server texts when there is no usable message. Otherwise it
                // keeps the input-error title with the server's message.
                if (response == null || string.IsNullOrWhiteSpace(response.ErrorMsg))
                {
                    checkSecretFidelityCardTitle = TextResources.Commun_ErreurServer_Titre;
                    checkSecretFidelityCardTitleError = TextResources.Commun_ErreurServer_Description;
                }
                else
                {
                    checkSecretFidelityCardTitleError = response.ErrorMsg;
                }
                IsSuccess = false;
            }
            finally
            {
                IsLoading = false;
                IsLoaded = true;

                // Exceptions other than the two caught above leave displayError false, so no
                // dialog is shown and the exception propagates.
                if (displayError)
                {
                    MessageHelper.DisplayError(checkSecretFidelityCardTitle, checkSecretFidelityCardTitleError);
                }
            }
        }
        #endregion
    }
}
