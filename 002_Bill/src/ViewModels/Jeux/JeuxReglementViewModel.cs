/*
 * Drives a popup in which the user reads a game's rules and ticks a box to accept them. Toggling
 * IsCheck through CheckCommand enables or disables ValidateCommand. Validation records the rules
 * version locally and on the server, closes the popup, then runs DoAfterValidation. OpenPdfCommand
 * shows the rules as a downloaded PDF or in a web modal, depending on IsPdf. Closing the popup
 * unticked also leaves the game screen beneath it.
 */
using System;
using System.Threading.Tasks;
using Bill.Business.Models.Preferences;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Helpers;
using Bill.Services;
using Bill.ViewModels.WebContent;
using Xamarin.Forms;

namespace Bill.ViewModels.Jeux
{
    /// <summary>
    /// The ticked rules version is stored under a per-store, per-card key, both in the local cache
    /// and through SET_PREFERENCES_KEYVALUE.
    /// </summary>
    public class JeuxReglementViewModel : PageViewModelBase
    {
        bool _isCheck;
        public bool IsCheck
        {
            get { return _isCheck; }
            set
            {
                // ValidateCommand's can-execute state is refreshed only when SetDataBoundProperty
                // returns true for this assignment.
                if (SetDataBoundProperty(ref _isCheck, value))
                    ValidateCommand.ChangeCanExecute();
            }
        }

        public string Title { get { return TextResources.Jeux_Reglement_PopinTitle; } }
        public CommandAsync ValidateCommand { get; set; }
        /// <summary>
        /// Each read of this property or CheckCommand builds a new command instance.
        /// </summary>
        public Command OpenPdfCommand { get { return new CommandAsync(OpenReglementAsync); } }
        public Command CheckCommand { get { return new Command(Check); } }

        public Action DoAfterValidation { get; set; }
        public bool IsOptional { get; set; }
        public bool PreventPopBack { get; set; }
        public string Url { get; internal set; }
        public string Version { get; internal set; }
        public string GameName { get; internal set; }
        public bool IsPdf { get; internal set; }

        public JeuxReglementViewModel() : base(StatisticsInfo.Modules.FirebasePopin, BatchProxyService.TrackView.None)
        {
            // IsValid is the can-execute check, so ValidateCommand is enabled only while IsCheck
            // is true.
            ValidateCommand = new CommandAsync(ValidateAsync, IsValid);
        }

        private bool IsValid()
        {
            return IsCheck;
        }

        private async Task ValidateAsync()
        {
            try
            {

                // Without a network the popup stays open and nothing is stored, so the user can
                // retry.
                if (!IsNetworkConnected)
                {
                    MessageHelper.DisplayError(TextResources.Commun_PopUp_Oups, TextResources.Commun_PasDeConnexion_Description);
                    return;
                }

                string reglementStatusKey = GetReglementStatusKey(GameName);
                // A null key means there is no fidelity card number; the popup is closed without
                // recording acceptance.
                if (string.IsNullOrEmpty(reglementStatusKey))
                {
                    MessageHelper.DisplayError(TextResources.Commun_ErreurInattendue_Titre, TextResources.Commun_ErreurInattendue_Description);
                    await NavigationService.PopPopupAsync();
                    return;
                }

                IsLoading = true;
                // The cache is written before the request, so a failed post still leaves this
                // version in the local cache.
                CacheService.Current.AddValueString(reglementStatusKey, Version);

                var payload = new PreferenceKeyValueListUpdatePayload();
                payload.Settings.Add(new PreferenceKeyValue(reglementStatusKey, Version));

                // The payload carries one setting: the status key mapped to the accepted Version.
                await DependencyService.Get<HttpService>().Post<GenericResponse>(ServiceDescriptor.SET_PREFERENCES_KEYVALUE, payload);

                IsLoading = false;

                // The popup is closed before DoAfterValidation runs, so the callback acts on the
                // screen underneath.
                await NavigationService.PopPopupAsync();
                DoAfterValidation?.Invoke();

            }
            catch (Exception)
            {
                // Any failure in the steps above ends here; the popup stays open with the rules
                // error shown.
                IsLoading = false;
                MessageHelper.DisplayError(TextResources.Jeux_Reglement_ErreurTitre, TextResources.Jeux_Reglement_ErreurDescription);
            }
        }

        /// <summary>
        /// Leaving without ticking counts as refusal: the game's screen under the popup is left
        /// (one screen back) unless PreventPopBack is set.
        /// </summary>
        public override void OnDisappearing(bool mustPersist = false)
        {
            if (!IsCheck && !PreventPopBack)
            {
                NavigationService.Pop();
            }
            base.OnDisappearing(mustPersist);
        }

        public static string GetReglementStatusKey(string game)
        {
            // Acceptance is tied to a loyalty card, so without one no key can be built.
            if (string.IsNullOrEmpty(AppContext.Context.FidelityCardNumber))
                return null;
            // Example: game "X", store Id 5 and card "77" give "HasAlreadyReadXReg5Card77".
            return "HasAlreadyRead" + game + "Reg" + AppContext.Context.CurrentMagasin.Id + "Card" + AppContext.Context.FidelityCardNumber;
        }

        private async Task OpenReglementAsync()
        {
            if (!IsNetworkConnected)
            {
                MessageHelper.DisplayError(TextResources.Commun_PopUp_Oups, TextResources.Commun_PasDeConnexion_Description);
                return;
            }

            if (IsPdf)
            {
                IsLoading = true;
                // The PDF is downloaded to a local file and opened by path. IsLoading is reset
                // once the download and open finish, whether or not they succeed.
                try
                {
                    // The third argument is passed as true; the returned local path is opened with
                    // the PDF MIME type.
                    var localpath = await UrlHelper.DownloadFileAsync(Url, TextResources.Jeux_Reglement_TitreFichier, true);
                    var openFileHelper = new OpenFileHelper();
                    openFileHelper.OpenFileFromPath(localpath, "application/pdf");
                }
                finally
                {
                    IsLoading = false;
                }
            }
            else
                NavigationService.PushModal(new WebContentModalViewModel(UrlHelper.UrlEncode(Url), TextResources.Jeux_ReglementModal_TitreVue, StatisticsInfo.Modules.FirebasePopin));            
        }

        private void Check()
        {
            // Flips the tick on each tap; the setter then updates ValidateCommand.
            IsCheck = !IsCheck;
            ValidateCommand.ChangeCanExecute();
        }
    }
}
