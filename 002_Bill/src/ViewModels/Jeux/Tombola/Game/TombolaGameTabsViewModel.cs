/*
 * Loads the tombola list through the cache service when the page appears, selects the game whose
 * Id matches the "id" navigation parameter, and feeds it to two child view models: one for the
 * challenges tab and one for the play tab. The child view models are built on the UI thread, are
 * created only once, and are reused on later appearances. The play view model receives the current
 * game again on each appearance. A "GoToPlay" parameter can make the page raise GoToPlayEvent, and
 * disappearing is forwarded to both children.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Models.Jeux;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Helpers;
using Bill.Converters;
using Xamarin.Forms;

namespace Bill.ViewModels.Jeux.Tombola.Game
{
    public class TombolaGameTabsViewModel : PageViewModelBase
    {
        /// <summary>
        /// Key of the navigation parameter whose value is compared with each game's Id.ToString().
        /// </summary>
        internal const string TombolaGameIdKey = "id";
        internal const string GoToPlay = "GoToPlay";
        public event EventHandler GoToPlayEvent;

        private string _tabPlayTitle;
        public string TabPlayTitle
        {
            get { return _tabPlayTitle; }
            set { SetDataBoundProperty(ref _tabPlayTitle, value); }
        }

        private TombolaGameChallengesViewModel _challengesViewModel;
        public TombolaGameChallengesViewModel ChallengesViewModel
        {
            get { return _challengesViewModel; }
            set { SetDataBoundProperty(ref _challengesViewModel, value); }
        }

        private TombolaGamePlayViewModel _playViewModel;
        public TombolaGamePlayViewModel PlayViewModel
        {
            get { return _playViewModel; }
            set { SetDataBoundProperty(ref _playViewModel, value); }
        }

        private TombolaGame _tombolaGame;
        public TombolaGame TombolaGame
        {
            get => _tombolaGame;
            set { SetDataBoundProperty(ref _tombolaGame, value); }
        }

        public string TombolaName => _tombolaGame.Name;

        public TombolaGameTabsViewModel() : base(StatisticsInfo.Modules.Tombola)
        {
        }

        /// <summary>
        /// On appearing async.
        /// </summary>
        public override async Task OnAppearingAsync()
        {
            // An unsuccessful response returns early, leaving TombolaGame and both child view
            // models as they were.
            var tombolaResponse = await DependencyService.Get<CRCCacheService>().Get<TombolaListResponse>(ServiceDescriptor.GET_TOMBOLAHOME, ViewModelCancellationToken);

            if (!tombolaResponse.IsSuccessful)
                return;

            // Example: a parameter value of "42" selects the game whose Id prints as "42". If no
            // game matches, TombolaGame is set to null and the method stops.
            var tombolaId = Parameters.FirstOrDefault((arg) => arg.Key == TombolaGameIdKey)?.Value;
            TombolaGame = tombolaResponse.Jeux.FirstOrDefault(tombolaGame =>  tombolaGame.Id.ToString() == tombolaId);

            if (TombolaGame == null)
                return;
            
            ThreadHelper.InvokeOnUIThread(() =>
            {
                TabPlayTitle = TextResources.Tombola_Jouer_Titre;
                // The challenges view model is built and started only once, so its challenges and
                // deactivation date come from the first game loaded.
                if (ChallengesViewModel == null)
                {
                    ChallengesViewModel = new TombolaGameChallengesViewModel(TombolaGame.Challenges, TombolaGame.DateDesactivationDefi);
                    ChallengesViewModel.OnAppearing();
                }
                if (PlayViewModel == null)
                    PlayViewModel = new TombolaGamePlayViewModel();
                // Runs on every appearance, so the play tab always holds the game found by the
                // latest lookup.
                PlayViewModel.TombolaGame = TombolaGame;
            });
            // The value must equal bool.ToString() output, which is "True". The string comparison
            // is case-sensitive, so "true" does not raise the event.
            if (Parameters.FirstOrDefault((arg) => arg.Key == GoToPlay)?.Value == true.ToString())
                GoToPlayEvent?.Invoke(this, EventArgs.Empty);

        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            PlayViewModel?.OnDisappearing();
            ChallengesViewModel?.OnDisappearing();
        }

        public override bool CanAccessToService()
        {
            // Access follows the maintenance state of GET_TOMBOLAHOME, the same service read in
            // OnAppearingAsync.
            return !ServiceDescriptor.GET_TOMBOLAHOME.IsInMaintenance();
        }
    }
}
