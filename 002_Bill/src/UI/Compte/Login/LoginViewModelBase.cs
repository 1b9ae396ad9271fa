/*
 * Shared base for card-login screens: it submits a card number and password to the card
 * registration endpoint and reports the outcome through a callback. Subclasses implement
 * CallFidelityCardRegistrationAsync and call ProcessFidelityCardRegistration. That method refuses
 * to run unless IsValidButtonEnable is true, toggles IsLoaded and IsLoading around the request,
 * and shows at most one error popup at the end. Server codes 50 and 51 divert into an email page,
 * whose validation reruns the registration with the email and opt-in choices through the private
 * overload. On success it updates the referentials, stored card number, app shortcuts and
 * analytics before passing true to the callback.
 */
using System;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Data;
using Bill.Models.Compte.FidelityCardRegistration;
using Bill.Services;
using Bill.Services.Http;
using Bill.Services.Statistics;
using Bill.UI.PCE;
using Bill.Utils.Helpers;
using Xamarin.Forms;
using Bill.Models.Referentials;
using Bill.Models.Services;

namespace Bill.UI.Compte.Login
{
    public abstract class LoginViewModelBase : PageViewModelBase
    {
        #region Properties
        
        #region Exposed commands

        /// <summary>
        /// Wraps the abstract method, so each subclass decides what follows a registration.
        /// </summary>
        public CommandAsync RegisterFidelityCardCommand => new CommandAsync(CallFidelityCardRegistrationAsync);

        #endregion
        #endregion

        # region Fidelity
        bool _isValidButtonEnable;
        private readonly FirebaseStatisticService _firebaseStatisticService;

        /// <summary>
        /// This bound property also gates registration: subclasses set it from their own input
        /// validation, and both overloads below return false at once while it is false.
        /// </summary>
        public bool IsValidButtonEnable
        {
            get => _isValidButtonEnable;
            set => SetDataBoundProperty(ref _isValidButtonEnable, value);
        }
        #endregion
        
        #region Constructors

        /// <summary>
        /// Registers the screen under the FirebaseCard statistics module with no view tracking. The
        /// analytics service is resolved once here and used only after a successful registration.
        /// </summary>
        protected LoginViewModelBase() : base(StatisticsInfo.Modules.FirebaseCard, BatchProxyService.TrackView.None)
        {
            _firebaseStatisticService = DependencyService.Get<FirebaseStatisticService>();
        }
        #endregion
        
        #region Methods

        protected abstract Task CallFidelityCardRegistrationAsync();
           
        /// <summary>
        /// Entry point without email data. actionOnResult receives true or false when the attempt
        /// ends, except on codes 50 and 51, where the answer is deferred to the email page's retry.
        /// If customActionOnEmailRequired is given, it replaces that page and receives the code.
        /// </summary>
        internal async Task ProcessFidelityCardRegistration(string cardNumber, string password, Action<bool> actionOnResult, Action<int> customActionOnEmailRequired = null)
        {
            if (!IsValidButtonEnable)
            {
                actionOnResult(false);
                return;
            }
            
            // Both flags are restored in finally, so they return to the loaded state even if an
            // unexpected exception escapes.
            IsLoaded = false;
            IsLoading = true;

            bool displayError = false;
            
            // These defaults are shown when no better message applies, for example when a success
            // response lacks Referentials.
            string fidelityRegistrationErrorTitle = TextResources.Compte_LoginCarte_ErreurTitre;
            string fidelityRegistrationError = TextResources.Compte_LoginCarte_ErreurDescription;

            // The same payload supplies the request body, the hash callback for the post and,
            // later, the local referentials compared with the response.
            FidelityCardRegistrationPayload fidelityCardRegistrationPayload = new FidelityCardRegistrationPayload(cardNumber, password);
            
            try
            {
                GenericResponse<FidelityCardRegistrationResponse> response = await DependencyService.Get<HttpService>()
                    .Post<GenericResponse<FidelityCardRegistrationResponse>>(
                        ServiceDescriptor.MON_COMPTE_ENREGISTRER_CARTE,
                        fidelityCardRegistrationPayload,
                        fidelityCardRegistrationPayload.CreateHashAction);

                if (response.HasError())
                {
                    // Both codes lead to email collection, while any other error code falls
                    // through to the server message below.
                    if (response.Code == 51 || response.Code == 50)
                    {
                        if (customActionOnEmailRequired == null)
                        {                            
                            // Opt-in preferences from the error response, if present, are handed
                            // to the email page.
                            EmailEncartementViewModel emailViewModel = new EmailEncartementViewModel(response.Data?.OptinPreferences)
                            {
                                OnEmailValidated = async (emailValidationContext) =>
                                {
                                    // Passing a PCEInformations as the fourth argument selects the
                                    // private overload, which adds the email and opt-ins to the
                                    // payload. OnEmailInvalid becomes that call's custom handler,
                                    // so a further 50 or 51 goes to it with the code instead of
                                    // pushing another email page.
                                    await ProcessFidelityCardRegistration(
                                    cardNumber,
                                    password,
                                    (bool onSuccess) =>
                                    {
                                        // The email page learns of success before the original
                                        // caller's callback runs.
                                        if (onSuccess)
                                            emailValidationContext.OnSuccess();

                                        actionOnResult(onSuccess);
                                    },
                                            new PCEInformations { 
                                                Email = emailValidationContext.Email, 
                                                optinSms = emailValidationContext.OptinSms,
                                                optinMail = emailValidationContext.OptinMail,
                                                optinCom = emailValidationContext.OptinCom
                                            },
                                    emailValidationContext.OnEmailInvalid);
                                }
                            };
                            
                            await NavigationService.PushAsync(
                                (PageViewModelBase)emailViewModel, 
                                NavigationService.NavigationOptions.Default);
                            
                            // Returns without calling actionOnResult and with displayError false,
                            // so no popup appears and the caller waits for the retry's outcome.
                            return;
                        }

                        customActionOnEmailRequired(response.Code);
                        return;
                    }

                    displayError = true;

                    // The server text replaces the default description, even when the server sends
                    // no text.
                    fidelityRegistrationError = response.ErrorMsg; 
                    
                    actionOnResult(false);
                    return;
                }
                
                // A success response without Referentials counts as a failure with the default
                // error; the card is saved only when they are present.
                if(response.Data?.Referentials != null)
                    await ReferentialsUtils.UpdateReferentials(fidelityCardRegistrationPayload.Referentials, response.Data.Referentials);

                else
                {
                    displayError = true;
                    actionOnResult(false);
                    return;
                }

                // The card number is stored only after referentials are updated, and before
                // shortcuts are rebuilt and analytics are sent.
                await App.AppContext.SetFidelityCardNumberAsync(cardNumber);

                ShortcutHelper.SetShortcuts();

                _firebaseStatisticService.SendEncartementDone();
                
                // The callback fires before finally clears the loading flags, so it runs while
                // IsLoading is still true.
                actionOnResult(true);
            }
            
            catch (NoConnectionException)
            {
                // A lost connection gets its own title and text in place of the card error
                // defaults.
                fidelityRegistrationErrorTitle = TextResources.Commun_PopUp_Oups;
                fidelityRegistrationError = TextResources.Commun_Bandeau_PasInternet;
                displayError = true;
                actionOnResult(false);
            }

            catch (ServerException e)
            {
                GenericResponse<FidelityCardRegistrationResponse> response = (GenericResponse<FidelityCardRegistrationResponse>)e.Response;
                displayError = true;

                // A null Response or a blank ErrorMsg falls back to the generic server error title
                // and text. Otherwise the server's text is shown under the card error title.
                if (response == null || string.IsNullOrWhiteSpace(response.ErrorMsg))
                {
                    fidelityRegistrationErrorTitle = TextResources.Commun_ErreurServer_Titre;
                    fidelityRegistrationError = TextResources.Commun_ErreurServer_Description;
                }
                else
                {
                    fidelityRegistrationError = response.ErrorMsg; 
                }
                

                actionOnResult(false);
            }
            
            finally
            {
                IsLoading = false;
                IsLoaded = true;

                // The popup is shown after actionOnResult has already been called and after the
                // loading flags are cleared.
                if (displayError)
                {
                    MessageHelper.DisplayError(fidelityRegistrationErrorTitle, fidelityRegistrationError);
                }
            }
        }
        
        /// <summary>
        /// Follows the same flow as the overload above, but can add an email and opt-ins to the
        /// payload; the email page's retry reaches it. The informations parameter sits before the
        /// custom handler.
        /// </summary>
        async Task ProcessFidelityCardRegistration(string cardNumber, string password,
            Action<bool> actionOnResult, PCEInformations informations = null, Action<int> customActionOnEmailRequired = null)
        {
            if (!IsValidButtonEnable)
            {
                actionOnResult(false);
                return;
            }
            
            IsLoaded = false;
            IsLoading = true;

            bool displayError = false;
            
            string fidelityRegistrationErrorTitle = TextResources.Compte_LoginCarte_ErreurTitre;
            string fidelityRegistrationError = TextResources.Compte_LoginCarte_ErreurDescription;

            FidelityCardRegistrationPayload fidelityCardRegistrationPayload = new FidelityCardRegistrationPayload(cardNumber, password);
            // Email data is added only when an email is present. Any opt-in left null is sent as
            // false through GetValueOrDefault.
            if (informations != null && informations.Email != null)
            {
                fidelityCardRegistrationPayload.AddPCEParameters(informations.Email, informations.optinSms.GetValueOrDefault(), informations.optinMail.GetValueOrDefault(), informations.optinCom.GetValueOrDefault());
            }
            
            try
            {
                GenericResponse<FidelityCardRegistrationResponse> response = await DependencyService.Get<HttpService>()
                    .Post<GenericResponse<FidelityCardRegistrationResponse>>(
                        ServiceDescriptor.MON_COMPTE_ENREGISTRER_CARTE,
                        fidelityCardRegistrationPayload,
                        fidelityCardRegistrationPayload.CreateHashAction);

                if (response.HasError())
                {
                    if (response.Code == 51 || response.Code == 50)
                    {
                        if (customActionOnEmailRequired == null)
                        {                            
                            EmailEncartementViewModel emailViewModel = new EmailEncartementViewModel(response.Data?.OptinPreferences)
                            {
                                OnEmailValidated = async (emailValidationContext) =>
                                {
                                    // Calls this overload again for each further email round, each
                                    // time carrying the latest email and opt-ins.
                                    await ProcessFidelityCardRegistration(
                                    cardNumber,
                                    password,
                                    (bool onSuccess) =>
                                    {
                                        if (onSuccess)
                                            emailValidationContext.OnSuccess();

                                        actionOnResult(onSuccess);
                                    },
                                            new PCEInformations { 
                                                Email = emailValidationContext.Email, 
                                                optinSms = emailValidationContext.OptinSms,
                                                optinMail = emailValidationContext.OptinMail,
                                                optinCom = emailValidationContext.OptinCom
                                            },
                                    emailValidationContext.OnEmailInvalid);
                                }
                            };
                            
                            await NavigationService.PushAsync(
                                (PageViewModelBase)emailViewModel, 
                                NavigationService.NavigationOptions.Default);
                            
                            return;
                        }

                        customActionOnEmailRequired(response.Code);
                        return;
                    }

                    displayError = true;

                    fidelityRegistrationError = response.ErrorMsg; 
                    
                    actionOnResult(false);
                    return;
                }
                
                if(response.Data?.Referentials != null)
                    await ReferentialsUtils.UpdateReferentials(fidelityCardRegistrationPayload.Referentials, response.Data.Referentials);

                else
                {
                    displayError = true;
                    actionOnResult(false);
                    return;
                }

                await App.AppContext.SetFidelityCardNumberAsync(cardNumber);

                ShortcutHelper.SetShortcuts();

                _firebaseStatisticService.SendEncartementDone();
                
                actionOnResult(true);
            }
            
            catch (NoConnectionException)
            {
                fidelityRegistrationErrorTitle = TextResources.Commun_PopUp_Oups;
                fidelityRegistrationError = TextResources.Commun_Bandeau_PasInternet;
                displayError = true;
                actionOnResult(false);
            }

            catch (ServerException e)
            {
                GenericResponse<FidelityCardRegistrationResponse> response = (GenericResponse<FidelityCardRegistrationResponse>)e.Response;
                displayError = true;

                if (response == null || string.IsNullOrWhiteSpace(response.ErrorMsg))
                {
                    fidelityRegistrationErrorTitle = TextResources.Commun_ErreurServer_Titre;
                    fidelityRegistrationError = TextResources.Commun_ErreurServer_Description;
                }
                else
                {
                    fidelityRegistrationError = response.ErrorMsg; 
                }
                

                actionOnResult(false);
            }
            
            finally
            {
                IsLoading = false;
                IsLoaded = true;

                if (displayError)
                {
                    MessageHelper.DisplayError(fidelityRegistrationErrorTitle, fidelityRegistrationError);
                }
            }
        }

        #endregion
        
        /// <summary>
        /// Carries the email page's answers into the retry; its nullable opt-ins become false when
        /// added to the payload.
        /// </summary>
        private class PCEInformations
        {
            public string Email;
            public bool? optinSms;
            public bool? optinMail;
            public bool? optinCom;
        }
    }
}
