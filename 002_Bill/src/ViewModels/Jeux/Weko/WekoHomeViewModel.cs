/*
 * Drives the Weko home page, which shows the draw state, entries to play and to see results, and a
 * rules document shown as a popup once per rules version. LoadAsync runs when the page appears and
 * again on each CurrentAccountUpdatedMsg. It looks up the rules document, may show the rules
 * popup, then fetches WekoHomeInfo from the server. Setting Info re-announces every computed
 * visibility and text property built from it, so bindings refresh together. _reglement, filled by
 * LoadAsync, is also used by the actions menu.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Models.Document;
using Bill.Business.Models.Jeux;
using Bill.Business.Models.Preferences;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Bill.Core;
using Bill.Services;
using Bill.Utils.Helpers;
using Bill.ViewModels.WebContent;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;
using static Bill.AppContext;

namespace Bill.ViewModels.Jeux.Weko
{
    public class WekoHomeViewModel : PageViewModelBase
    {
        private WekoHomeInfo _info;

        internal const string RootLink = "jeux/weko";
        /// <summary>
        /// Used both as the service code the rules document must match and as the game name in the
        /// rules status key.
        /// </summary>
        internal const string CST_GAME_NAME = "Loto";

        /// <summary>
        /// Holds the rules document found by LoadAsync. It stays null until then, or when no
        /// document matches. Null hides the rules entry through ReglementAvailable and makes the
        /// rules menu choice do nothing.
        /// </summary>
        private Document _reglement;

        public Command GoToPlayCommand => new Command(GoToPlay);

        public Command GoToResultCommand => new Command(GoToResult);

        public CommandAsync OpenActionsMenuCommand => new CommandAsync(OpenActionsMenuClickedAsync);

        private string _lastWekoResultInfo;

        public WekoHomeInfo Info
        {
            set
            {
                // Every computed property below reads Info, so each is re-announced here; a new
                // property that depends on Info needs its own line here too.
                SetDataBoundProperty(ref _info, value);

                OnPropertyChanged(nameof(IsPlayButtonVisible));
                OnPropertyChanged(nameof(HasNextTirage));
                OnPropertyChanged(nameof(HasAlreadyPlay));
                OnPropertyChanged(nameof(NextTirageTime));
                OnPropertyChanged(nameof(NextTirageTimeHeader));
                OnPropertyChanged(nameof(IsLogoVisible));
            }

            get => _info;
        }
        public string LastWekoResultInfo
        {
            set => SetDataBoundProperty(ref _lastWekoResultInfo, value);
            get => _lastWekoResultInfo;
        }

        /// <summary>
        /// Needs a current grid with no numbers yet and a status of EnCours or JeuMaintenance; the
        /// button stays visible in maintenance so that GoToPlay can tell the user the game is
        /// unavailable.
        /// </summary>
        public bool IsPlayButtonVisible => Info?.CurrentGrid != null && !HasAlreadyPlay
                && (Info?.TirageStatus == TirageStatus.EnCours || Info?.TirageStatus == TirageStatus.JeuMaintenance);

        /// <summary>
        /// A NextTirage in year 2000 or earlier, or a status of AucunTirage, counts as having no
        /// upcoming draw, which empties both time texts below.
        /// </summary>
        public bool HasNextTirage => Info != null && Info.NextTirage.Year > 2000 && Info.TirageStatus != TirageStatus.AucunTirage;

        /// <summary>
        /// Comparing with true turns a null Info, grid or number list into false, so only a grid
        /// holding at least one number counts as played.
        /// </summary>
        public bool HasAlreadyPlay => Info?.CurrentGrid?.Numbers?.Any() == true;

        public string NextTirageTime
        {
            get
            {
                if (!HasNextTirage)
                {
                    return "";
                }

                return Info.NextTirage.ToFormattedDateTime();
            }
        }

        public string NextTirageTimeHeader
        {
            get
            {
                if (!HasNextTirage)
                {
                    return "";
                }

                return TextResources.Jeux_AccueilWeko_AGagner + " le " + Info.NextTirage.ToFormattedDateTime();
            }
        }

        public bool IsRegistrationNeeded => Context.CurrentAccount is null;

        public bool IsRegistrationDone => Context.CurrentAccount != null;

        public bool HasWeko => ServiceDescriptor.GET_WEKOHOME.IsActivated() && IsRegistrationDone;

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so the logo shows with the play button, or when there
        /// is neither an upcoming draw nor a played grid; for example, a played grid with a next
        /// draw hides it.
        /// </summary>
        public bool IsLogoVisible => IsPlayButtonVisible || !HasNextTirage && !HasAlreadyPlay;

        public bool ReglementAvailable => _reglement != null;

        public WekoHomeViewModel()
            : base(StatisticsInfo.Modules.Jeux, BatchProxyService.TrackView.WekoHome)
        {
            RegisterAccountUpdates();
        }

        private void RegisterAccountUpdates()
        {
            // Removing any earlier registration first keeps a single handler, so one account
            // change causes one reload, not one per registration.
            Messenger.Default.Unregister<CurrentAccountUpdatedMsg>(this);
            Messenger.Default.Register<CurrentAccountUpdatedMsg>(this, action =>
            {
                // The reload runs on a thread-pool task that is not awaited, so the notifications
                // and the statistic resend below happen at once.
                IsLoaded = false;
                Task.Run(LoadAsync);

                OnPropertyChanged(nameof(IsRegistrationNeeded));
                OnPropertyChanged(nameof(IsRegistrationDone));
                OnPropertyChanged(nameof(HasWeko));
                OnPropertyChanged(nameof(IsLogoVisible));
                ResendStatistic();
            });
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Unregisters every message this instance subscribed to, so account changes are no
            // longer handled while the page is hidden; appearing registers again.
            Messenger.Default.Unregister(this);
        }

        public override Task OnAppearingAsync()
        {
            // OnDisappearing dropped every subscription, so the account handler is registered
            // again each time the page shows.
            RegisterAccountUpdates();
            OnPropertyChanged(nameof(IsRegistrationNeeded));
            OnPropertyChanged(nameof(IsRegistrationDone));
            OnPropertyChanged(nameof(HasWeko));
            OnPropertyChanged(nameof(IsLogoVisible));
            return LoadAsync();
        }

        private void GoToPlay()
        {
            if (Info is null)
            {
                return;
            }

            if (Info.TirageStatus == TirageStatus.JeuMaintenance)
            {
                MessageHelper.DisplayInformation(string.Empty, TextResources.Jeux_AccueilWeko_JeuIndisponible);
                return;
            }

            // This covers a missing grid, a grid already played, or a status other than EnCours;
            // maintenance was handled above with its own message.
            if (!IsPlayButtonVisible)
            {
                return;
            }

            // Info.MaxNumber becomes the play page's maxSelection, the exact count of numbers the
            // user must pick.
            var wekoVM = new WekoPlayViewModel(Info.GridSize, Info.MaxNumber, Info.NextTirage);
            NavigationService.Push(wekoVM);
        }

        private void GoToResult()
        {
            NavigationService.Push<WekoResultViewModel>();
        }

        private async Task LoadAsync()
        {
            // Without an account nothing is fetched and the loading flags are left unchanged.
            if (IsRegistrationNeeded)
            {
                return;
            }

            try
            {
                // The same key is read from the local cache and from the server preferences; its
                // value is the rules version already shown.
                string reglementStatusAlreadyPlayKey = JeuxReglementViewModel.GetReglementStatusKey(CST_GAME_NAME);
                string alreadyPlay = CacheService.Current.GetStringValueIfExist(reglementStatusAlreadyPlayKey);

                IsLoaded = false;
                IsLoading = true;

                DocumentListResponse documentsResp = await DependencyService.Get<CRCCacheService>().FetchAsync<DocumentListResponse>(ServiceDescriptor.LISTE_DOCUMENTS, ViewModelCancellationToken);

                // Takes the first document with CodeDoc "REG" and CodeService equal to the game
                // name; a null Documents list leaves _reglement null.
                _reglement = documentsResp.Documents?.FirstOrDefault(d => d.CodeDoc == "REG" && d.CodeService == CST_GAME_NAME);

                OnPropertyChanged(nameof(ReglementAvailable));

                // For example, cached "2" against document version "3" is a mismatch; with no
                // document, any non-null cached value also differs from null.
                if (alreadyPlay != _reglement?.Version && Features.IsFeatureActive(Features.Feature.ReglementJeux)) //On affiche la modale une fois après chaque changement de version du réglement.
                {
                    PreferenceKeyValueListResponse preferences = await DependencyService.Get<CRCCacheService>().GetOrFetchAsync<PreferenceKeyValueListResponse>(ServiceDescriptor.GET_PREFERENCES_KEYVALUE, ViewModelCancellationToken);

                    // Returning here also skips the WekoHomeInfo fetch below, while the finally
                    // block still resets the loading flags.
                    if (preferences is null || ViewModelCancellationToken.IsCancellationRequested)
                    {
                        return;
                    }

                    var settingInformation = preferences.MSettings.FirstOrDefault(c => c.Key == reglementStatusAlreadyPlayKey);

                    if (_reglement != null)
                    {
                        // The popup shows only when neither the local cache nor the server
                        // preference holds the current rules version.
                        if (settingInformation is null || settingInformation.Value != _reglement.Version)
                        {
                            // The format check ignores case, so "PDF" or "application/pdf" both
                            // mark the document as a PDF.
                            var webContentModal = new JeuxReglementViewModel
                            {
                                Url = _reglement.Url,
                                GameName = CST_GAME_NAME,
                                Version = _reglement.Version,
                                IsPdf = _reglement.Format.ToLower().Contains("pdf")
                            };
                            await NavigationService.PushPopupAsync(webContentModal);
                        }
                    }
                }

                // forceUpdate asks the server each time, so a grid just played shows.
                Info = await DependencyService.Get<CRCCacheService>().GetOrFetchAsync<WekoHomeInfo>(ServiceDescriptor.GET_WEKOHOME, ViewModelCancellationToken, forceUpdate: true);
            }
            finally
            {
                // Runs on every exit from the try, including the early return and a failed or
                // cancelled fetch.
                IsLoading = false;
                IsLoaded = true;
            }
        }

        /// <summary>
        /// The only choice offered in the menu; the answer is compared with this same string.
        /// </summary>
        static readonly string OPTIONS_REGLEMENT = TextResources.Jeux_OptionWeko_Reglement;

        private async Task OpenActionsMenuClickedAsync()
        {
            var serviceResponse = await ContextActionsHelper.RequestChoiceWithoutTitle(OPTIONS_REGLEMENT);

            if (!serviceResponse.Answered)
            {
                return;
            }

            if (serviceResponse.Choice == OPTIONS_REGLEMENT)
            {
                if (_reglement != null)
                {
                    // A PDF is downloaded to reglement.pdf and opened with the application/pdf
                    // type; any other format opens in a modal web view with the URL encoded.
                    if (_reglement.Format.ToLower().Contains("pdf"))
                    {
                        var filePath = await UrlHelper.DownloadFileAsync(_reglement.Url, "reglement.pdf");
                        OpenFileHelper helper = new OpenFileHelper();
                        helper.OpenFileFromPath(filePath,"application/pdf");
                    }
                    else
                    {
                        NavigationService.PushModal(new WebContentModalViewModel(
                            url: UrlHelper.UrlEncode(_reglement.Url),
                            title: TextResources.Jeux_ReglementModal_TitreVue,
                            statisticsInfo: StatisticsInfo.Modules.Weko));
                    }
                }
            }
        }
    }
}
