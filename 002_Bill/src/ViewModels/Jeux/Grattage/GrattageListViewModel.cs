/*
 * Drives the scratch-card list screen. On appearing it shows the tutorial until the "IsDoneTuto"
 * cache entry exists. After that it loads the regulation preferences and then the card list into
 * ScratchingGameItemViewModel groupings. Selecting an unplayed card first looks for a stored
 * regulation acceptance under a key built from the game's regulation id; if there is none and the
 * feature is on, a regulation popup opens, and its validation reloads the preferences and opens
 * the card. The scratch popup reports back through the "GrattageListViewChanged" string message,
 * which clears and reloads the list, and an account update also reloads. Message handlers are
 * registered while the page is visible and removed when it disappears.
 */
using Bill.Core.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Models.Jeux;
using Bill.Business.Models.Preferences;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.StoreReview;
using Bill.Business.Utils.Helpers;
using Bill.Business.Services.Http;
using Bill.Core;
using Bill.ViewModels.WebContent;
using Bill.Business.Utils.Extensions;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;
using Bill.Services;
using Xamarin.Essentials;
using Bill.Business.Services.Statistics;

namespace Bill.ViewModels.Jeux.Grattage
{
    public class GrattageListViewModel : PageViewModelBase
    {
		internal const string RootLink = "jeux/grattage";
		/// <summary>
		/// Joined with a game's IdRegulation to name its regulation: regulation 12 gives
		/// "JeuGrattage12", which CheckReglement turns into the preference key it looks up.
		/// </summary>
		internal const string CST_GAME_NAME = "JeuGrattage";

		#region Propriétés

		/// <summary>
		/// Filled by LoadSettingsAsync and read by CheckReglement, so it must be loaded before a
		/// card can be selected; when it is null, LoadAsync shows an empty list.
		/// </summary>
		private PreferenceKeyValueListResponse _settingsReglement;

		/// <summary>
		/// Each command getter builds a new command instance on every read.
		/// </summary>
		public CommandAsync<ScratchingGameItemViewModel> ShowGameReglementCommand { get { return new CommandAsync<ScratchingGameItemViewModel>(form => ShowGameReglementAsync(form)); } }
		public Command CardSelectedCommand { get { return new Command(CardSelected); } }
		public CommandAsync RefreshCommand { get { return new CommandAsync(RefreshAsync); } }
		public Command HideTutorialCommand { get { return new Command(HideTutorial); } }

		private List<ScratchingGameItemViewModel> _groupingGameList;
		private bool _isOnBoardingVisible;


		/// <summary>
		/// Also raises NavBarColor and IsReady, which both derive from this flag; those two
		/// notifications fire even when the value does not change.
		/// </summary>
		public bool IsOnBoardingVisible
		{
			get { return _isOnBoardingVisible; }
			set
			{
				SetDataBoundProperty(ref _isOnBoardingVisible, value);
				OnPropertyChanged(nameof(NavBarColor));
				OnPropertyChanged(nameof(IsReady));
			}
		}

		public Color NavBarColor
		{
			get
			{
				if (IsOnBoardingVisible)
				{
					return Color.White;
				}
				else
				{
					return (Color)Application.Current.Resources["TormeliaGrattageColor"];
				}
			}
		}

		/// <summary>
		/// True when at least one loaded game has a nonzero IdRegulation; false until a load has
		/// returned cards, because only that path assigns _allGames.
		/// </summary>
		public bool HasReglement
		{
			get
			{
				if (_allGames != null)
				{
					return _allGames.Any(x => x.IdRegulation != 0);
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// No current account means registration is required; the CurrentAccountUpdatedMsg handler
		/// raises this again when the account changes.
		/// </summary>
		public bool IsRegistrationNeeded { get { return AppContext.Context.CurrentAccount == null; } }

		public bool IsReady { get { return !IsOnBoardingVisible && !IsRegistrationNeeded; } }


		public bool CanGoBack { get { return NavigationService.CanGoBack; } }

		/// <summary>
		/// A null list and an empty list both count as having no card.
		/// </summary>
		public bool HasNoCard
		{
			get
			{
				var groupings = GroupingGameList;
				if (groupings == null)
				{
					return true;
				}
				else
				{
					return !groupings.Any();
				}
			}
		}

		public List<ScratchingGameItemViewModel> GroupingGameList
		{
			get { return _groupingGameList; }
			set
			{
				// The dependent properties are raised only when the reference changes; the message
				// handler clears the list in place and raises GroupingGameList by hand.
				if (SetDataBoundProperty(ref _groupingGameList, value))
				{
					OnPropertyChanged(nameof(HasNoCard));
					OnPropertyChanged(nameof(HasReglement));
				}
			}
		}


		/// <summary>
		/// Raw server games used by HasReglement; the empty-result exits in LoadAsync leave the
		/// previous value in place.
		/// </summary>
		List<ScratchingGameResponse> _allGames;
		private string _countUnplayedCard;

		public string CountUnplayedCard
		{
			get { return _countUnplayedCard; }
			set { SetDataBoundProperty(ref _countUnplayedCard, value); }
		}

		#endregion

		#region Constructeurs & destructeurs

		public GrattageListViewModel() : base(StatisticsInfo.Modules.Grattage, Business.Services.BatchProxyService.TrackView.GrattageHome)
		{
			// Registers right away, so messages sent before the first appearing are handled.
			RegisterMessages();
		}

		private void RegisterMessages()
		{
			var messenger = Messenger.Default;
			// Unregisters first so that repeated calls from OnAppearingAsync do not stack
			// duplicate handlers for this instance.
			messenger.Unregister(this);
			messenger.Register<string>(this, msg =>
			{
				// GrattageViewModel sends this when its popup closes after a card was reported as
				// scratched.
				if (msg == "GrattageListViewChanged")
				{
					if (GroupingGameList != null && GroupingGameList.Count > 0)
					{
						// Empties the shown list at once, before the reload finishes; the change
						// is raised by hand because the list reference stays the same.
						GroupingGameList.Clear();
						OnPropertyChanged(nameof(GroupingGameList));
					}

					LoadAsync().FireAndForget();
				}
			});

			Messenger.Default.Register<CurrentAccountUpdatedMsg>(this, action =>
			{
				// Runs off the UI thread; LoadAsync moves its list and counter updates to the UI
				// thread itself, and statistics are resent after the reload.
				Task.Run(async () =>
				{
					OnPropertyChanged(nameof(IsRegistrationNeeded));
					OnPropertyChanged(nameof(IsReady));
					await LoadAsync();
					ResendStatistic(); 
				});
			});
		}
		#endregion

		#region Cycle de vie

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			// Unregisters every message handler of this instance, so list changes while hidden are
			// not seen until the next load; appearing registers again.
			Messenger.Default.Unregister(this);
		}

		public override Task OnAppearingAsync()
		{
			RegisterMessages();
			OnPropertyChanged(nameof(CanGoBack));

			return PreLoadAsync();
		}


		#endregion

		#region Commandes

		private async Task PreLoadAsync()
		{
			// A missing "IsDoneTuto" entry means the tutorial was never dismissed (HideTutorial
			// writes it), and nothing loads until it is.
			if (string.IsNullOrEmpty(CacheService.Current.GetStringValueIfExist("IsDoneTuto")))
			{
				ThreadHelper.InvokeOnUIThread(() => IsOnBoardingVisible = true);
			}
			else if (IsNetworkConnected)
			{
				// Only the first appearing loads; later appearances keep the current list, which
				// pull-to-refresh and the messages update.
				if (GroupingGameList == null)
				{
					await LoadAsync();
				}	
			}
			else
			{
				ThreadHelper.InvokeOnUIThread(() => NoConnectionNoData = true);
				Messenger.Default.Send(new DisplayStatusMessage(DisplayStatusMessage.GeneralMessage.SERVICE_UNAVAILABLE,
					DisplayStatusMessage.Severity.Error));
			}
		}

		private async Task RefreshAsync()
		{
			ThreadHelper.InvokeOnUIThread(() => IsRefreshing = true);

			try
			{
				if (IsNetworkConnected)
				{
					// Passing false keeps IsLoading off, so only the refresh indicator shows
					// progress.
					await LoadAsync(false);
				}
				else
				{
					Messenger.Default.Send(new DisplayStatusMessage(DisplayStatusMessage.GeneralMessage.SERVICE_UNAVAILABLE,
						DisplayStatusMessage.Severity.Error));
				}
			}
			finally
			{
				// In finally so the refresh indicator stops even if loading throws.
				ThreadHelper.InvokeOnUIThread(() => IsRefreshing = false, true);
			}
		}

		private async Task LoadSettingsAsync()
		{
			// Unlike the card request, this call passes no forceUpdate; it uses the view model's
			// cancellation token.
			_settingsReglement = await DependencyService.Get<CRCCacheService>().GetOrFetchAsync<PreferenceKeyValueListResponse>(ServiceDescriptor.GET_PREFERENCES_KEYVALUE, ViewModelCancellationToken);
		}

		private async Task LoadAsync(bool isNotRefreshing = true)
		{
			try
			{
				// True shows the full-page loader; a refresh passes false because IsRefreshing
				// already shows progress.
				IsLoading = isNotRefreshing;

				await LoadSettingsAsync();

				 // With no preferences, the screen shows an empty list and a singular "0" count,
				 // so no card can reach CheckReglement.
				 if (_settingsReglement == null)
				{
					GroupingGameList = new List<ScratchingGameItemViewModel>();
					CountUnplayedCard = string.Format(TextResources.Jeux_Grattage_QuantiteNonJouerSingulier, 0);
					return;
				}

				// forceUpdate asks the server each time, so a card just scratched leaves the list.
				var response = await DependencyService.Get<CRCCacheService>().GetOrFetchAsync<ScratchingResponse>(ServiceDescriptor.GET_SCRATCHINGCARD, ViewModelCancellationToken, forceUpdate: true);

				// This exit and the next one (no games at all, or games that all have empty card
				// lists) leave the same empty state as missing preferences.
				if (!response.ScratchingGameList.Any())
				{
					GroupingGameList = new List<ScratchingGameItemViewModel>();
					CountUnplayedCard = string.Format(TextResources.Jeux_Grattage_QuantiteNonJouerSingulier, 0);
					return;
				}
				// verification qu'il y a bien des jeux dans la liste
				if (response.ScratchingGameList.Any(j => j.CardList.Any()) == false)
				{
					GroupingGameList = new List<ScratchingGameItemViewModel>();
					CountUnplayedCard = string.Format(TextResources.Jeux_Grattage_QuantiteNonJouerSingulier, 0);
					return;
				}

				// Bound values are assigned on the UI thread; _allGames is set before
				// GroupingGameList so HasReglement is already current when the setter raises it.
				ThreadHelper.InvokeOnUIThread(() =>
				{
					_allGames = response.ScratchingGameList;

					// Example: two games whose cards are Played [false, true] and [false, false]
					// give 3 unplayed and use the plural text; a count of 1 or 0 uses the singular
					// text.
					var numberGameUnplayed = response.ScratchingGameList.Sum(gameResponse => gameResponse.CardList.Count(game => !game.Played));

					if (numberGameUnplayed > 1)
					{
						CountUnplayedCard = string.Format(TextResources.Jeux_Grattage_QuantiteNonJouer, numberGameUnplayed);
					}
					else
					{
						CountUnplayedCard = string.Format(TextResources.Jeux_Grattage_QuantiteNonJouerSingulier, numberGameUnplayed);
					}

					// Games with no cards are dropped, and each kept game wraps its cards into
					// item view models.
					GroupingGameList = response.ScratchingGameList.Where(scratchingGame => scratchingGame.CardList.Any()).Select(gameResponse => new ScratchingGameItemViewModel(gameResponse)).ToList();
				});
			}
			finally
			{
				// Also runs after the early returns, so the loader and the no-connection flag are
				// cleared on every path.
				IsLoading = false;
				IsLoaded = true;
				NoConnectionNoData = false;
			}
		}

		private void CardSelected(object cardObject)
		{
			// The bound parameter must be a ScratchingCardItemViewModel, or the cast throws;
			// selecting a played card does nothing.
			var card = (ScratchingCardItemViewModel)cardObject;

			if (!IsNetworkConnected)
			{
				MessageHelper.DisplayError(TextResources.Jeux_ListeGrattage_TitrePasConnexion, TextResources.Jeux_ListeGrattage_PasConnexion, null);
				return;
			}

			if (!card.Played)
			{
				// Finds the owning game by card reference, because the regulation id, URL and
				// format belong to the game.
				var parentGame = GroupingGameList.Find(grouping => grouping.CardList.Contains(card));

				if (CheckReglement(card, parentGame))
				{
					ShowCard(card);
				}
			}
		}

		/// <summary>
		/// Returns true when the card can be shown now. Returns false when a regulation popup was
		/// pushed instead; that popup shows the card itself after validation. With the feature off,
		/// no stored acceptance is needed.
		/// </summary>
		private bool CheckReglement(ScratchingCardItemViewModel selectCard, ScratchingGameItemViewModel parentGame)
		{
			var gameName = CST_GAME_NAME + parentGame.IdRegulation.ToString();
			var key = JeuxReglementViewModel.GetReglementStatusKey(gameName);
			// A null MSettings also gives a null setting, which is treated the same as no
			// acceptance.
			var setting = _settingsReglement.MSettings?.FirstOrDefault(c => c.Key == key);

			if (setting == null && Features.IsFeatureActive(Features.Feature.ReglementJeux))
			{
				// affichage réglement
				var vmReglement = new JeuxReglementViewModel
				{
					Url = parentGame.RegulationUrl,
					GameName = gameName,
					Version = parentGame.IdRegulation.ToString(),
					IsOptional = true,
					PreventPopBack = true,
					IsPdf = parentGame.RegulationFormat.ToLower().Contains("pdf"),
					DoAfterValidation = () =>
					{
						// Reloads the preferences so the next selection finds the acceptance; the
						// reload is not awaited, so the card opens right away.
						LoadSettingsAsync().FireAndForget();
						ShowCard(selectCard);
					}
				};

				NavigationService.PushPopupAsync(vmReglement);
				return false;
			}
			else
			{
				return true;
			}
		}

		private void ShowCard(ScratchingCardItemViewModel scratchingCardItemViewModel)
		{
			// Checked here too because the regulation popup callback reaches ShowCard directly,
			// without passing through CardSelected.
			if (!IsNetworkConnected)
			{
				MessageHelper.DisplayError(TextResources.Jeux_ListeGrattage_TitrePasConnexion, TextResources.Jeux_ListeGrattage_PasConnexion, null);
				return;
			}
			var grattageViewModel = new GrattageViewModel
			{
				Card = scratchingCardItemViewModel
			};

			NavigationService.PushPopupAsync(grattageViewModel);

		}

		private async Task ShowGameReglementAsync(ScratchingGameItemViewModel selectedGame)
		{
			// Xamarin.Essentials orders Unknown, None, Local and ConstrainedInternet below
			// Internet, so only full Internet access gets past this check.
			if(Connectivity.NetworkAccess <= NetworkAccess.ConstrainedInternet)
			{
				MessageHelper.DisplayError(TextResources.Commun_PopUp_Desole, TextResources.Commun_PasDeConnexion_Description, null);
				return;
			}

			if (selectedGame != null)
			{
				// PDF regulations are downloaded and opened through OpenFileHelper; any other
				// format opens in a web modal.
				if (selectedGame.RegulationFormat.ToLower().Contains("pdf"))
				{
					IsLoading = true;

					var path = await UrlHelper.DownloadFileAsync(selectedGame.RegulationUrl, TextResources.Jeux_Reglement_TitreFichier, true);
					var openFile = new OpenFileHelper();
					openFile.OpenFileFromPath(path, "application/pdf");

					IsLoading = false;
				}
				else
				{
					NavigationService.PushModal(new WebContentModalViewModel(UrlHelper.UrlEncode(selectedGame.RegulationUrl), TextResources.Jeux_ReglementModal_TitreVue, StatisticsInfo.Modules.Grattage) );
				}
			}
		}

		private void HideTutorial()
		{
			// Stores the flag that PreLoadAsync checks, so the tutorial stays hidden on later
			// visits.
			CacheService.Current.AddValueString("IsDoneTuto", bool.TrueString);
			IsOnBoardingVisible = false;
			OnAppearing();
		}

		#endregion

		#region Surcharges

		public override bool CanAccessToService()
		{
			// The list is available only while the scratch-card read service is not under
			// maintenance.
			return !ServiceDescriptor.GET_SCRATCHINGCARD.IsInMaintenance();
		}

		#endregion
	}
}
