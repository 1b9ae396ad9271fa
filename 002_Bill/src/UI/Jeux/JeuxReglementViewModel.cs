using System;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Data;
using Bill.Models.Services;
using Bill.Models.Settings;
using Bill.Services;
using Bill.Services.Http;
using Bill.Services.Statistics;
using Bill.Utils.Helpers;
using Xamarin.Forms;

namespace Bill.UI.Jeux
{
    /// <summary>
    /// The ticked rules version is stored under a per-store, per-card key, both in the local cache
    /// and through SET_SETTINGS.
    /// </summary>
    public class JeuxReglementViewModel : PageViewModelBase
    {
        bool _isCheck;
        public bool IsCheck
        {
            get { return _isCheck; }
            set
            {
                if (SetDataBoundProperty(ref _isCheck, value))
                    ValidateCommand.ChangeCanExecute();
            }
        }

        public string Title { get { return TextResources.Jeux_Reglement_PopinTitle; } }
        public CommandAsync ValidateCommand { get; set; }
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

                if (!IsNetworkConnected)
                {
                    MessageHelper.DisplayError(TextResources.Commun_PopUp_Oups, TextResources.Commun_PasDeConnexion_Description);
                    return;
                }

                string reglementStatusKey = GetReglementStatusKey(GameName);
                if (string.IsNullOrEmpty(reglementStatusKey))
                {
                    MessageHelper.DisplayError(TextResources.Commun_ErreurInattendue_Titre, TextResources.Commun_ErreurInattendue_Description);
                    await NavigationService.PopPopupAsync();
                    return;
                }

                IsLoading = true;
                // The version is cached before the server call. If the post throws, the local
                // cache keeps the acceptance while the popup stays open with an error.
                CacheService.Current.AddValueString(reglementStatusKey, Version);

                var payload = new SettingsUpdatePayload();
                payload.MSettings.Add(new Param(reglementStatusKey, Version));

                await DependencyService.Get<HttpService>().Post<GenericResponseWithCRC<SettingsUpdateResponse>>(ServiceDescriptor.SET_SETTINGS, payload);

                IsLoading = false;

                // The popup is closed before DoAfterValidation runs, so the callback does not run
                // under the popup.
                await NavigationService.PopPopupAsync();
                DoAfterValidation?.Invoke();

            }
            catch (Exception)
            {
                IsLoading = false;
                MessageHelper.DisplayError(TextResources.Jeux_Reglement_ErreurTitre, TextResources.Jeux_Reglement_ErreurDescription);
            }
        }

        /// <summary>
        /// Leaving without ticking counts as refusal. If this popup sits on the tab's only page,
        /// the user is sent to the home tab; otherwise the underlying page is popped unless
        /// PreventPopBack is set.
        /// </summary>
        public override void OnDisappearing(bool mustPersist = false)
        {
            if (!IsCheck)
            {
                if (NavigationService.GetNavigationStackCount == 1)
                    NavigationService.ReplaceViewFromTabControl(TabControl.Tabs.Accueil);
                else if (!PreventPopBack)
                    NavigationService.PopViewFromTabControl(); // No modal but we launch a popin
            }
            base.OnDisappearing(mustPersist);
        }

        /// <summary>
        /// Returns null when no loyalty card number is set, and ValidateAsync treats that as an
        /// error. The key joins game, store id and card number, so acceptance is tracked per game,
        /// per store and per card.
        /// </summary>
        public static string GetReglementStatusKey(string game)
        {
            if (string.IsNullOrEmpty(App.AppContext.FidelityCardNumber))
                return null;
            return "HasAlreadyRead" + game + "Reg" + App.AppContext.CurrentMagasin.Id + "Card" + App.AppContext.FidelityCardNumber;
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
                // only when the download and open both succeed.
                var localpath = await UrlHelper.DownloadFileAsync(Url, TextResources.Jeux_Reglement_TitreFichier, true);
                var openFileHelper = new OpenFileHelper();
                openFileHelper.OpenFileFromPath(localpath, "application/pdf");
                IsLoading = false;
            }
            else
                NavigationService.PushModal(new WebContent.PageModalWebContentViewModel(UrlHelper.UrlEncode(Url), TextResources.Jeux_ReglementModal_TitreVue, StatisticsInfo.Modules.FirebasePopin));            
        }

        private void Check()
        {
            // Setting IsCheck already refreshes ValidateCommand through the property setter when
            // the value changes.
            IsCheck = !IsCheck;
            ValidateCommand.ChangeCanExecute();
        }
    }
}
