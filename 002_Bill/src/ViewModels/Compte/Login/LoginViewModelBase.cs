/*
 * Shared base for the screens that attach a loyalty card to the app. Derived classes implement
 * CallFidelityCardRegistrationAsync, bound to RegisterFidelityCardCommand, and call
 * ProcessFidelityCardRegistrationAsync with the card number, secret code and optional email. That
 * method posts the login. On success it stores the card number, refreshes referentials and the
 * current account, updates shortcuts and sends a statistics event. It may show the download bonus
 * popup, then runs the caller's success action. Errors are gathered into a title and message and
 * displayed once in its finally block.
 */
using System;
using System.Threading.Tasks;
using Bill.Business.Models.Compte;
using Bill.Business.Models.Compte.Login;
using Bill.Business.Models.Referentials;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Helpers;
using Bill.Core.Commands;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using Xamarin.Forms;
using static Bill.Business.Services.Statistics.StatisticsInfo;

namespace Bill.ViewModels.Compte.Login
{
    /// <inheritdoc/>
    public abstract class LoginViewModelBase : PageViewModelBase
    {
        // 1 décompte obligatoire sur les prime en téléchargement classique et sur première prime à avoir la valeur zero dans les reassorts.
        private const int PrimeTelechargementRecueCR = 1;
        /// <summary>
        /// Resolved once, when the view model is built, through the field initializer.
        /// </summary>
        private readonly FirebaseStatisticService _firebaseStatisticService = DependencyService.Get<FirebaseStatisticService>();
        private bool _isValidButtonEnable;

        protected LoginViewModelBase() : base(Modules.FirebaseCard)
        {
        }

        /// <summary>
        /// Saisie carte de fidelité
        /// </summary>
        public CommandAsync RegisterFidelityCardCommand => new CommandAsync(CallFidelityCardRegistrationAsync);

        /// <summary>
        /// Vérifier saisie de formumaire de carte fidelité
        /// </summary>
        public bool IsValidButtonEnable
        {
            get => _isValidButtonEnable;
            set => SetDataBoundProperty(ref _isValidButtonEnable, value);
        }

        /// <summary>
        /// Enregistrement carte de fidelité, methods abstraites surchargée par LoginViewModel et RefreshFidelityCard
        /// </summary>
        protected abstract Task CallFidelityCardRegistrationAsync();

        /// <summary>
        /// Enregistrement de la carte de fidélité via appel end point
        /// </summary>
        /// <param name="cardNumber">Numéro de la carte de fidélité</param>
        /// <param name="password">code secret carte de fidélité</param>
        /// <param name="email">Email utilisateur</param>
        /// <param name="actionOnSuccess">Action exécutée en cas de succès</param>
        internal async Task ProcessFidelityCardRegistrationAsync(string cardNumber, string password, string email = null, Action actionOnSuccess = null, Func<int, bool> errorHandler = null)
        {
            // Derived classes drive IsValidButtonEnable; while it is false the call does nothing,
            // not even toggling the loading flags.
            if (!IsValidButtonEnable)
                return;

            IsLoaded = false;
            IsLoading = true;
            bool displayError = false;
            var fidelityRegistrationErrorTitle = TextResources.Compte_LoginCarte_ErreurTitre;
            var fidelityRegistrationError = TextResources.Compte_LoginCarte_ErreurDescription;

            var payload = new LoginPayload(cardNumber, password);

            // An email adds opt-in preferences to the payload; null sends only the card number and
            // secret code.
            if (email != null)
            {
                payload.OptinPreferences = new LoginOptins(email);
            }

            try
            {
                var response = await DependencyService.Get<HttpService>()
                    .Post<LoginResponse>(ServiceDescriptor.MON_COMPTE_CONNECTER_CARTE_FID, payload, payload.CreateHashAction);

                if (!response.IsSuccessful)
                {
                    // A handler returning true marks the code as handled and suppresses the
                    // dialog; no handler, or false, shows the server's ErrorMsg. The return still
                    // passes through finally, where the dialog is displayed.
                    if (errorHandler?.Invoke(response.Code.Value) != true)
                    {
                        displayError = true;
                        fidelityRegistrationError = response.ErrorMsg;
                    }
                    return;
                }

                // These three steps are awaited one after another, so the referentials and account
                // reload start only after the card number is stored.
                await AppContext.Context.SetFidelityCardNumberAsync(cardNumber).ConfigureAwait(true);
                await ReferentialsUtils.GetAndUpdateReferentials().ConfigureAwait(true);
                await AppContext.Context.ReloadCurrentAccount().ConfigureAwait(true);

                ShortcutHelper.SetShortcuts();
                _firebaseStatisticService.SendEncartementDone();

                if (response.IsEligiblePrimeTelechargement)
                {
                    // The popup push is awaited before actionOnSuccess runs, so the caller's
                    // action comes after it.
                    await NavigationService.PushPopupAsync(new PrimeTelechargementViewModel());
                }

                actionOnSuccess?.Invoke();
            }
            catch (NoConnectionException)
            {
                fidelityRegistrationErrorTitle = TextResources.Commun_PopUp_Oups;
                fidelityRegistrationError = TextResources.Commun_Bandeau_PasInternet;
                displayError = true;
            }
            catch (ServerException ex)
            {
                // Expects the server error to carry a LoginResponse; the explicit cast throws for
                // any other response type.
                var response = (LoginResponse)ex.Response;

                displayError = true;
                // An empty or whitespace message falls back to the generic server error title and
                // text.
                if (response == null || string.IsNullOrWhiteSpace(response.ErrorMsg))
                {
                    fidelityRegistrationErrorTitle = TextResources.Commun_ErreurServer_Titre;
                    fidelityRegistrationError = TextResources.Commun_ErreurServer_Description;
                }
                else
                {
                    fidelityRegistrationError = response.ErrorMsg;
                }
            }
            finally
            {
                // Loading flags are reset before any dialog is shown, on success, failure or early
                // return.
                IsLoading = false;
                IsLoaded = true;
                if (displayError)
                {
                    MessageHelper.DisplayError(fidelityRegistrationErrorTitle, fidelityRegistrationError);
                }
            }
        }

        private class PCEInformations
        {
            public string Email;
            public bool? optinSms;
            public bool? optinMail;
            public bool? optinCom;
        }
    }
}
