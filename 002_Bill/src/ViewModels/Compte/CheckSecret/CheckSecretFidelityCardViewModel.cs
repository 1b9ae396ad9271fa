/*
 * Asks for the loyalty card's four-character secret code in a modal and checks it with the server.
 * CheckSecretCodeFidelityCardAsync posts the card number and code. Only on success does it run the
 * caller's action and then close the modal and popup. ProcessCheckSecretCodeFidelityAsync builds
 * an error title and message in locals while handling the response and exceptions. It shows them
 * once in its finally block, after the loading flags are reset. IsSuccess carries the outcome from
 * that method back to its caller.
 */
using System;
using System.Threading.Tasks;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Models.Compte;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Http;
using Bill.Business.Utils.Helpers;
using Bill.Core.Commands;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;
using static Bill.Business.Core.Messages.Msg.DisplayStatusMessage;
using static Bill.Business.Services.Statistics.StatisticsInfo;
using FidelityCardHelper = Bill.Utils.Helpers.FidelityCardHelper;

namespace Bill.ViewModels.Compte.CheckSecret
{
    public class CheckSecretFidelityCardViewModel : PageViewModelBase
    {
        /// <summary>
        /// Supplied by whoever opens the modal; called once the code is accepted, before the modal
        /// closes.
        /// </summary>
        private readonly Action _actionSuccessForLeavingView;
        private string _fidelityCardPassword;
        private string _firstNameFormatted;
        private bool _isValidButtonEnable;

        /// <summary>
        /// Server response code for which the error title switches to the blocked-card title; the
        /// message still comes from the response.
        /// </summary>
        private const int FidelityCardBlockedCode = 11;

        public string FidelityCardNumber { get; internal set; }
        public string FirstName { get; internal set; }
        public bool IsSuccess { get; internal set; }

        /// <summary>
        /// Commande pour fermer la modale, methode <see cref="CloseAsync"/>
        /// </summary>
        public CommandAsync CloseCommand => new CommandAsync(CloseAsync);

        /// <summary>
        /// Commande qui vérifie le code secret, methode <see cref="CheckSecretCodeFidelityCardAsync"/>
        /// </summary>
        public CommandAsync CheckSecretCodeFidCardCommand => new CommandAsync(CheckSecretCodeFidelityCardAsync);

        /// <summary>
        /// Commande pour afficher l'action login, méthode <see cref="ForgetFidelityCard"/>
        /// </summary> 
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
                    // The pattern is false for null, so the button is enabled only for exactly
                    // four characters: "123" or null disables it, "1234" enables it.
                    IsValidButtonEnable = FidelityCardPassword is { Length: 4 };
                }
            }
        }

        public string FirstNameFormatted
        {
            get => _firstNameFormatted;
            set => SetDataBoundProperty(ref _firstNameFormatted, value);
        }

        /// <inheritdoc/>
        public CheckSecretFidelityCardViewModel(Action ActionSuccessForLeavingView)
        {
            _actionSuccessForLeavingView = ActionSuccessForLeavingView;
            // If no account is loaded the whole chain yields null and FirstName stays null.
            FirstName = AppContext.Context.CurrentAccount?.Infos.FirstName;
            FidelityCardNumber = AppContext.Context.FidelityCardNumber;
        }
        /// <inheritdoc/>
        public override void OnAppearing()
        {
            base.OnAppearing();
            // Raised explicitly so the view re-reads the button state on each appearance, even
            // when the value has not changed.
            OnPropertyChanged(nameof(IsValidButtonEnable));
            if (!IsNetworkConnected)
            {
                Messenger
                    .Default
                    .Send(new DisplayStatusMessage(GeneralMessage.NoInternetConnection, Severity.Warning));
            }
            // With a null FirstName this gives just ",".
            FirstNameFormatted = FirstName + ",";
        }

        private async Task CheckSecretCodeFidelityCardAsync()
        {
            // The card number is read from the app context at call time, not taken from
            // FidelityCardNumber captured in the constructor.
            var cardNumber = AppContext.Context.FidelityCardNumber;

            // ConfigureAwait(true) resumes on the captured context, so IsSuccess is read and the
            // success action and navigation run there.
            await ProcessCheckSecretCodeFidelityAsync(cardNumber).ConfigureAwait(true);
            if (IsSuccess)
            {
                _actionSuccessForLeavingView();
                await CloseAsync();
            }
        }

        private Task CloseAsync()
        {
            // The modal is popped first, then the popup; the returned task is the popup removal.
            NavigationService.PopModal();
            return NavigationService.PopPopupAsync();

        }
        private void ForgetFidelityCard()
        {
            FidelityCardHelper.ForgetSecretCodeFidelityCard(NavigationService);
        }

        private async Task ProcessCheckSecretCodeFidelityAsync(string cardNumber)
        {
            bool displayError = false;
            // Defaults used when the server refuses the code; the branches below overwrite the
            // title, the message or both.
            var checkSecretFidelityCardTitle = TextResources.MasquerNumCarteFid_ErreurSaisie_Titre;
            var checkSecretFidelityCardTitleError = TextResources.MasquerNumCarteFid_ErreurSaisie_Description;

            try
            {
                IsLoaded = false;
                IsLoading = true;

                var payload = new FidelitySecretCheckPayload(cardNumber, FidelityCardPassword);

                var response = await DependencyService.Get<HttpService>()
                    .Post<GenericResponse>(ServiceDescriptor.MON_COMPTE_VALIDER_CODE, payload, payload.CreateHashAction);

                if (!response.IsSuccessful)
                {
                    displayError = true;
                    if (response.Code == FidelityCardBlockedCode)
                    {
                        checkSecretFidelityCardTitle = TextResources.MasquerNumCarteFid_ErreurSaisie_TitreCarteBloque;
                    }

                    // The server's ErrorMsg replaces the default description for every refused
                    // code, blocked or not.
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
            catch (ServerException ex)
            {
                displayError = true;
                // Without a server message the generic server error title and text are used; with
                // one, only the description changes and the input-error title stays.
                if (ex.Response?.ErrorMsg == null)
                {
                    checkSecretFidelityCardTitle = TextResources.Commun_ErreurServer_Titre;
                    checkSecretFidelityCardTitleError = TextResources.Commun_ErreurServer_Description;
                }
                else
                {
                    checkSecretFidelityCardTitleError = ex.Response?.ErrorMsg;
                }

                IsSuccess = false;
            }
            finally
            {
                // Exceptions of other types still pass through here, so the loading flags are
                // reset, but no dialog appears because displayError stays false.
                IsLoading = false;
                IsLoaded = true;
                if (displayError)
                {
                    MessageHelper.DisplayError(checkSecretFidelityCardTitle, checkSecretFidelityCardTitleError);
                }
            }
        }
    }
}
