/*
 * View model for the games tab. It loads the list of game entries, first from cache and then from
 * the server as set by the base loading mode, and publishes the list to the bound collection on
 * the UI thread. It also opens the right screen when an entry is tapped, based on the entry's
 * type. While the page is visible it listens for account-update messages, which refresh the
 * registration flags and trigger a server reload; it stops listening when the page disappears.
 * _oldGameAccessList is shared by every load, so an unchanged list does not rebuild the
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Core.Collections;
using Bill.Core.Messages.Msg;
using Bill.Models.Jeux;
using Bill.Models.Services;
using Bill.Models.Vignettage;
using Bill.Services;
using Bill.Services.Statistics;
using Bill.UI.Jeux.Grattage;
using Bill.UI.Jeux.Tombola;
using Bill.UI.Jeux.Weko;
using Bill.UI.LuckyCart;
using Bill.UI.WebContent;
using Bill.Utils.Extensions;
using Bill.Utils.Helpers;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;

namespace Bill.UI.Jeux
{
	public class JeuxViewModel : PageViewModelCacheAware
	{
		internal const string RootLink = "jeux";
		/// <summary>
		/// Last list applied to the collection. Each later load compares its result with this one
		/// using IsEqualWith, and returns false without touching GameAccessList when they match.
		/// </summary>
		private List<JeuAccess> _oldGameAccessList;
		
		private ObservableRangeCollection<JeuAccess> _gameAccessList = new ObservableRangeCollection<JeuAccess>();
		public ObservableRangeCollection<JeuAccess> GameAccessList
		{
			get => _gameAccessList;
			set => SetDataBoundProperty(ref _gameAccessList, value);
		}

		/// <summary>
		/// The getter builds a new Command on every read and hands the tapped entry to the static
		/// GoToGame.
		/// </summary>
		public Command<JeuAccess> GoToGameCommand => new Command<JeuAccess>(GoToGame);

		/// <summary>
		/// True only when no account is signed in and none of the three keyed services is active
		/// without a URL. Any one active service is enough to make it false.
		/// </summary>
		public bool IsRegistrationNeeded => App.AppContext.CurrentAccount == null && !ServiceDescriptor.ServiceWithoutUrlIsActive(ServiceDescriptor.VignettageServiceKey) && !ServiceDescriptor.ServiceWithoutUrlIsActive(ServiceDescriptor.ParcoursGagnantV2ServiceKey) && !ServiceDescriptor.ServiceWithoutUrlIsActive(ServiceDescriptor.JeuRentreeServiceKey);
		public bool IsRegistrationDone => App.AppContext.CurrentAccount != null;

		private bool _isReady;
		public bool IsReady
		{
			get => _isReady;
			set => SetDataBoundProperty(ref _isReady, value);
		}
		
		public JeuxViewModel() : base(LoadingMode.LoadFromCacheThenServer, StatisticsInfo.Modules.Jeux)
		{
		}

		#region Overrides

		public override void OnAppearing()
		{
			base.OnAppearing();

			// Registered on each appearing and removed in OnDisappearing. Both computed flags are
			// raised by hand because they have no backing field that would notify on its own.
			Messenger.Default.Register<CurrentAccountUpdatedMsg>(this, action =>
			{
				OnPropertyChanged(nameof(IsRegistrationDone));
				OnPropertyChanged(nameof(IsRegistrationNeeded));
				UpdateGamesFromAccountUpdatedAsync().FireAndForget();
			});
		}

		public override Task<bool> LoadDataFromCache() => LoadAsync(false);
		public override Task<bool> LoadDataFromServer() => LoadAsync(true);
		/// <summary>
		/// Returns true only when a non-null list that differs from the last applied one was pushed
		/// to the UI. The cache path reads with Get and the server path with FetchAsync.
		/// </summary>
		private async Task<bool> LoadAsync(bool loadFromServer)
		{
			List<JeuAccess> gameAccessList;
			var cacheService = DependencyService.Get<CRCCacheService>();
			if (!loadFromServer)
			{
				gameAccessList = await cacheService.Get<List<JeuAccess>>(ServiceDescriptor.GET_JEUX, ViewModelCancellationToken);
				if (gameAccessList == null || (_oldGameAccessList != null && Bill.Utils.Extensions.IxneliaHelperExtensions.IsEqualWith(_oldGameAccessList, gameAccessList)))
					return false;
				_oldGameAccessList = gameAccessList;
			}
			else
			{
				gameAccessList = await cacheService.FetchAsync<List<JeuAccess>>(ServiceDescriptor.GET_JEUX, ViewModelCancellationToken);
				if (gameAccessList == null || (_oldGameAccessList != null && Bill.Utils.Extensions.IxneliaHelperExtensions.IsEqualWith(_oldGameAccessList, gameAccessList)))
					return false;
			}
			_oldGameAccessList = gameAccessList;
			// The await may resume off the UI thread, so the bound collection and IsReady are
			// updated through the UI dispatcher.
			ThreadHelper.InvokeOnUIThread(() =>
			{
				GameAccessList.ReplaceRange(gameAccessList);
				IsReady = true;
			});
			return true;
		}

		private async Task UpdateGamesFromAccountUpdatedAsync()
		{
			// Shows the loading state for the duration of the forced server reload started by an
			// account change.
			IsLoading = true;
			await LoadAsync(true);
			IsLoading = false;
		}

		internal static void GoToGame(JeuAccess gameAccess)
		{
			var navigationService = DependencyService.Get<NavigationService>();
			switch (gameAccess.Type)
			{
				case JeuAccess.JeuType.Tombola:
					navigationService.PushViewFromTabControl<TombolaListViewModel>();
					break;
				case JeuAccess.JeuType.Grattage:
					navigationService.PushViewFromTabControl<GrattageListViewModel>();
					break;
				case JeuAccess.JeuType.Weko:
					navigationService.PushViewFromTabControl<WekoHomeViewModel>();
					break;
				// LuckyCart and JeuRentree share this branch. An email confirmation popup comes
				// first when one is required; otherwise the web page opens directly. The
				// statistics module is picked from the type.
				case JeuAccess.JeuType.LuckyCart:
				case JeuAccess.JeuType.JeuRentree:
					if (LuckyCartEmailConfirmationPopinViewModel.IsConfirmationRequired())
					{
						var xPopinViewModel =
							new LuckyCartEmailConfirmationPopinViewModel(
								gameAccess.NationalAccessUrl,
								gameAccess.NationalTitle,
								gameAccess.Type == JeuAccess.JeuType.LuckyCart ? StatisticsInfo.Modules.LuckyCart : StatisticsInfo.Modules.JeuRentree);
						navigationService.PushPopupAsync(xPopinViewModel).FireAndForget();
					}
					else
						navigationService.PushViewFromTabControl(new PageWebContentViewModel(gameAccess.NationalAccessUrl, gameAccess.NationalTitle, gameAccess.Type == JeuAccess.JeuType.LuckyCart ? StatisticsInfo.Modules.LuckyCart : StatisticsInfo.Modules.JeuRentree));
					break;
				case JeuAccess.JeuType.ParcourGagnant:
					navigationService.PushViewFromTabControl(new PageWebContentViewModel(gameAccess.NationalAccessUrl, gameAccess.NationalTitle, StatisticsInfo.Modules.ParcoursGagnants));
					break;
				case JeuAccess.JeuType.Dolmen:
					navigationService.PushViewFromTabControl(new PageWebContentViewModel(gameAccess.NationalAccessUrl, gameAccess.NationalTitle, StatisticsInfo.Modules.Dolmen));
					break;
                case JeuAccess.JeuType.Vignettage:
                    // Passes the URL fetcher rather than a stored URL, so the Vignettage address
                    // is requested when the web page loads, with that page's cancellation token.
                    navigationService.PushViewFromTabControl(new PageWebContentViewModel(GetVignettageUrlAsync, gameAccess.NationalTitle, StatisticsInfo.Modules.Vignettage));
                    break;
                default:
					// Any other type opens the entry's URL as web content with no statistics
					// module.
					navigationService.PushViewFromTabControl(new PageWebContentViewModel(gameAccess.NationalAccessUrl, gameAccess.NationalTitle));
					break;
			}
		}
		
		public override void OnDisappearing(bool mustPersist = false)
		{
			base.OnDisappearing(mustPersist);

			Messenger.Default.Unregister(this);
		}

        /// <summary>
        /// Fetches VignettageInfo through the cache service's server fetch and returns only its
        /// Url.
        /// </summary>
        private static async Task<string> GetVignettageUrlAsync(CancellationToken cancellationToken) =>
            (await DependencyService.Get<CRCCacheService>().FetchAsync<VignettageInfo>(ServiceDescriptor.GET_VIGNETTAGE, cancellationToken)).Url;

        #endregion
    }
}
