/*
 * Drives a game home screen. OnAppearingAsync subscribes to account-change messages and runs
 * LoadAsync, which does nothing without an account. Otherwise it fetches the document list to find
 * the rules document, may push a rules popup when the stored accepted version differs, and then
 * fetches the home info. Setting Info raises change notifications for the computed bindings. The
 * commands open the play or result views, or a menu that shows the rules as a PDF or a web page.
 * OnDisappearing removes the message subscription and the next appearance adds it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Core.Messages.Msg;
using Bill.Data;
using Bill.Models.Document;
using Bill.Models.Jeux;
using Bill.Models.Services;
using Bill.Models.Settings;
using Bill.Services;
using Bill.Services.Statistics;
using Bill.UI.WebContent;
using Bill.Utils.Extensions;
using Bill.Utils.Helpers;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;

namespace Bill.UI.Jeux.Weko
{
    public class WekoHomeViewModel : PageViewModelBase
    {
        /// <summary>
        /// The same string is the menu entry offered in OpenActionsMenuClickedAsync and the value
        /// its answer is compared against.
        /// </summary>
        internal static readonly string OPTIONS_REGLEMENT = TextResources.Jeux_OptionWeko_Reglement;
        internal const string RootLink = "jeux/weko";
        /// <summary>
        /// Builds the cache key for the accepted rules version and is also matched against the
        /// document's CodeService.
        /// </summary>
        internal const string CST_GAME_NAME = "Loto";

        #region Internals

        private WekoHomeInfo _info;
        private Document _reglement;
        private string _lastWekoResultInfo;

        #endregion

        #region UI

        /// <summary>
        /// Expression-bodied, so each read of the property creates a new Command.
        /// </summary>
        public Command GoToPlayCommand => new Command(GoToPlay);

        public Command GoToResultCommand => new Command(GoToResult);

        public CommandAsync OpenActionsMenuCommand => new CommandAsync(OpenActionsMenuClickedAsync);

        #endregion

        #region Public Properties

        public WekoHomeInfo Info
        {
            get => _info;
            set
            {
                // The dependent properties have no backing fields and are computed from Info, so
                // each one must be notified here by hand.
                this.SetDataBoundProperty(ref _info, value, false, nameof(Info));
                OnPropertyChanged(nameof(CanPlay));
                OnPropertyChanged(nameof(HasNextTirage));
                OnPropertyChanged(nameof(HasAlreadyPlay));
                OnPropertyChanged(nameof(NextTirageTime));
                OnPropertyChanged(nameof(NextTirageTimeHeader));
                OnPropertyChanged(nameof(IsLogoVisible));
            }
        }

        public string LastWekoResultInfo
        {
            get => _lastWekoResultInfo;
            set => this.SetDataBoundProperty(ref _lastWekoResultInfo, value, false, nameof(LastWekoResultInfo));
        }

        /// <summary>
        /// PasDAchats counts as playable even when the grid says otherwise, which keeps the play
        /// command usable. GoToPlay then shows an unavailable message instead of navigating.
        /// JeuInAccessible always blocks play.
        /// </summary>
        public bool CanPlay
            => Info?.CurrentGrid != null &&
               (Info.CurrentGrid.CanPlay || Info.TirageStatus == TirageStatus.PasDAchats) &&
               Info.TirageStatus != TirageStatus.JeuInAccessible;

        /// <summary>
        /// A year above 2000 is the test for a real draw date, so a default DateTime (year 1) means
        /// no next draw. With Info null the lifted comparison is false.
        /// </summary>
        public bool HasNextTirage
            => Info?.NextTirage.Year > 2000 &&
               Info?.TirageStatus != TirageStatus.JeuInAccessible;

        public bool HasAlreadyPlay
            => Info?.CurrentGrid?.Numbers != null && Info.CurrentGrid.Numbers.Length > 0;

        public string NextTirageTime => !HasNextTirage ? "" : Info.NextTirage.ToFormattedDateTime();
        public string NextTirageTimeHeader => !HasNextTirage ? "" : $"{TextResources.Jeux_AccueilWeko_AGagner} le {Info.NextTirage.ToFormattedDateTime()}";

        public bool IsRegistrationNeeded => App.AppContext.CurrentAccount == null;

        public bool IsRegistrationDone => !IsRegistrationNeeded;

        public bool HasWeko => ServiceDescriptor.GET_WEKOHOME.IsActivated() && IsRegistrationDone;

        /// <summary>
        /// The logo shows when play is possible, or when there is neither an upcoming draw nor a
        /// grid already played.
        /// </summary>
        public bool IsLogoVisible => CanPlay || (!HasNextTirage && !HasAlreadyPlay);

        public bool ReglementAvailable => _reglement != null;

        #endregion

        #region Constructor

        public WekoHomeViewModel() : base(StatisticsInfo.Modules.Weko, BatchProxyService.TrackView.WekoHome)
        {
            RegisterAccountUpdates();
        }

        private void RegisterAccountUpdates()
        {
            // Unregistering first keeps the constructor and OnAppearingAsync from stacking
            // duplicate handlers.
            Messenger.Default.Unregister<CurrentAccountUpdatedMsg>(this);
            Messenger.Default.Register<CurrentAccountUpdatedMsg>(this, action =>
            {
                IsLoaded = false;
                // Started without being awaited, so the handler returns at once and any exception
                // from LoadAsync is not observed here.
                Task.Run(LoadAsync);
                OnPropertyChanged(nameof(IsRegistrationNeeded));
                OnPropertyChanged(nameof(IsRegistrationDone));
                OnPropertyChanged(nameof(HasWeko));
                OnPropertyChanged(nameof(IsLogoVisible));
                ResendStatistic();
            });
        }

        public override void OnDisappearing(bool mustPersist = false)
        {
            base.OnDisappearing(mustPersist);
            // Removes every message registration held by this instance; OnAppearingAsync registers
            // again.
            Messenger.Default.Unregister(this);
        }

        #endregion

        #region Public Methods

        public override Task OnAppearingAsync()
        {
            RegisterAccountUpdates();
            OnPropertyChanged(nameof(IsRegistrationNeeded));
            OnPropertyChanged(nameof(IsRegistrationDone));
            OnPropertyChanged(nameof(HasWeko));
            OnPropertyChanged(nameof(IsLogoVisible));
            return LoadAsync();
        }

        #endregion

        #region Private Methods

        void GoToPlay()
        {
            if (Info == null)
                return;

            // Checked before CanPlay because CanPlay is true for this status.
            if (Info.TirageStatus == TirageStatus.PasDAchats)
            {
                MessageHelper.DisplayInformation(string.Empty, TextResources.Jeux_AccueilWeko_JeuIndisponible);
                return;
            }

            if (!CanPlay)
                return;

            WekoPlayViewModel viewModel = new WekoPlayViewModel(Info.GridSize, Info.MaxNumber, Info.NextTirage);
            NavigationService.PushViewFromTabControl(viewModel);
        }

        void GoToResult()
        {
            NavigationService.PushViewFromTabControl<WekoResultViewModel>();
        }

        async Task LoadAsync()
        {
	        if (IsRegistrationNeeded)
	        {
		        return;
	        }

            try
            {
                IsLoaded = false;
                IsLoading = true;

                string key = JeuxReglementViewModel.GetReglementStatusKey(CST_GAME_NAME);
                // The rules version stored locally for this game, or null if none has been stored.
                string alreadyPlay = CacheService.Current.GetStringValueIfExist(key);

                // Get the reglement
                var docs = await DependencyService.Get<CRCCacheService>().FetchAsync<List<Document>>(new ServiceDescriptor(ServiceDescriptor.LISTE_DOCUMENTS, new DocumentsPayload()), ViewModelCancellationToken, false, false, false);

                // The rules document has code REG and the service code from CST_GAME_NAME; it is
                // null when the list is missing or has no match.
                _reglement = docs?.FirstOrDefault(d => d.CodeDoc == "REG" && d.CodeService == CST_GAME_NAME);
                OnPropertyChanged(nameof(ReglementAvailable));

                // A null on only one side counts as different. If both values are null the check
                // fails and no popup is shown.
                if (alreadyPlay != _reglement?.Version && Features.IsFeatureActive(Features.Feature.ReglementJeux))
                {
                    Settings settings = await DependencyService.Get<CRCCacheService>().GetOrFetchAsync<Settings>(ServiceDescriptor.GET_SETTINGS, ViewModelCancellationToken);

                    // Returning inside try still runs finally, so IsLoaded becomes true while Info
                    // keeps its old value.
                    if (settings == null || ViewModelCancellationToken.IsCancellationRequested)
                        return;

                    // The popup needs a second mismatch: the server-side setting under the same
                    // key must also be missing or differ from the document version.
                    Param param = settings.MSettings.FirstOrDefault(c => c.Key == key);

                    if (_reglement != null)
                    {
                        if (param == null || param.Value != _reglement.Version)
                        {
                            JeuxReglementViewModel modal = new JeuxReglementViewModel
                            {
                                Url = _reglement.Url,
                                GameName = CST_GAME_NAME,
                                Version = _reglement.Version,
                                IsPdf = _reglement.Format.ToLower().Contains("pdf")
                            };

                            await NavigationService.PushPopupAsync(modal);
                        }
                    }
                }

                // Runs on every load that gets this far, whether or not the popup was shown.
                Info = await DependencyService.Get<CRCCacheService>().GetOrFetchAsync<WekoHomeInfo>(ServiceDescriptor.GET_WEKOHOME, ViewModelCancellationToken, true);
            }
            finally
            {
                // Clearing the flags in finally means an exception or an early return never leaves
                // the screen in the loading state.
                IsLoading = false;
                IsLoaded = true;
            }
        }
		
		async Task OpenActionsMenuClickedAsync()
        {
			ContextActionsHelper.ContextActionResponse d = await ContextActionsHelper.RequestChoiceWithoutTitle(OPTIONS_REGLEMENT);

			if (!d.Answered) return;

			if (d.Choice == OPTIONS_REGLEMENT)
			{
				// With no rules document the chosen option does nothing.
				if (_reglement != null)
				{
					if (_reglement.Format.ToLower().Contains("pdf"))
					{
						// A PDF is downloaded to a fixed file name and opened with the PDF MIME
						// type. Any other format has its URL encoded and is shown in a modal web
						// page.
						var filePath = await UrlHelper.DownloadFileAsync(_reglement.Url, "reglement.pdf", true);
						var file = new OpenFileHelper();
						file.OpenFileFromPath(filePath, "application/pdf");
					}
					else
					{
						NavigationService.PushModal(new PageModalWebContentViewModel(UrlHelper.UrlEncode(_reglement.Url), TextResources.Jeux_ReglementModal_TitreVue, StatisticsInfo.Modules.FirebaseWeko), true);
					}
				}
			}
		}
        #endregion
    }
}
