/*
 * Runs the modal where bulletins of one tombola game are played, either one at a time or all
 * together. On appearing it reads the tombola list from the cache service and finds the game
 * matching the "id" parameter. It sets the play button text from the game's unplayed count and
 * wraps the game in CurrentGame. Both play paths post TOMBOLA_PLAY_BULLETIN with bulletin ids and
 * the game's Guid. Each path raises IsLoading around the request, reports success through an
 * event, and on success flags bulletins as played and asks TombolaListViewModel.Current to reload.
 * CallPlayBulletin expects a bulletin that is still unplayed, which is the condition VerifyContext
 * checks.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Models.Jeux;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Helpers;
using Bill.Core.Commands;
using Bill.ViewModels.Jeux.Tombola.TombolaList;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Bill.ViewModels.Jeux.Tombola.Game
{
    public class TombolaPlayBulletinsModalViewModel : PageViewModelBase
    {
        internal const string TombolaGameIdKey = "id";
        /// <summary>
        /// Both events carry true only when the response is non-null and IsSuccessful. They fire
        /// before IsLoading is cleared and before local bulletins are updated.
        /// </summary>
        public event EventHandler<bool> OnSinglePlayServerResponse;
        public event EventHandler<bool> OnPlayAllServerResponse;
        
        private bool _isDragging;
        public bool IsDragging
        {
            get => _isDragging;
            set { SetDataBoundProperty(ref _isDragging, value); }
        }
        
        private TombolaGameItemViewModel _currentGame;
        public TombolaGameItemViewModel CurrentGame
        {
            get => _currentGame;
            set
            {
                // The three derived properties read CurrentGame. They are re-announced only when
                // the value really changed.
                var changed = SetDataBoundProperty(ref _currentGame, value);
                if (!changed) return;
                OnPropertyChanged(nameof(TombolaName));
                OnPropertyChanged(nameof(CanPlay));
                OnPropertyChanged(nameof(HasBrandIcons));
            }
        }

        private string _bulletinsNumber;
        public string BulletinsNumber
        {
            get => _bulletinsNumber;
            set { SetDataBoundProperty(ref _bulletinsNumber, value); }
        }

        private string _playText;
        public string PlayText
        {
            get => _playText;
            set { SetDataBoundProperty(ref _playText, value); }
        }

        /// <summary>
        /// True only when the list exists and holds at least one non-blank entry. For example, a
        /// list of "" and " " gives false.
        /// </summary>
        public bool HasBrandIcons => CurrentGame?.BrandIconList != null && CurrentGame.BrandIconList.Any(brandIcon => !string.IsNullOrWhiteSpace(brandIcon));
        /// <summary>
        /// CanPlay depends on IsLoading and on the unplayed bulletins, but it is computed. That is
        /// why each IsLoading or played-state change below is followed by
        /// OnPropertyChanged(nameof(CanPlay)).
        /// </summary>
        public bool CanPlay => CurrentGame != null && CurrentGame.UnplayedBulletins.Any() && !IsLoading;
        public string TombolaName => CurrentGame?.Name ?? string.Empty;

        /// <summary>
        /// Each read of the property builds a new CommandAsync around PlayAllAsync.
        /// </summary>
        public CommandAsync PlayAllCommand => new CommandAsync(PlayAllAsync);
        /// <summary>
        /// Returns false and shows the no-internet banner when offline. Otherwise it returns true
        /// only if the bulletin's Id is still among CurrentGame's unplayed bulletins.
        /// </summary>
        internal bool VerifyContext(TombolaBulletinItemViewModel bulletinModel)
        {
            if (!IsNetworkConnected)
            {
                Messenger.Default.Send(new DisplayStatusMessage(TextResources.Commun_Bandeau_PasInternet, DisplayStatusMessage.Severity.Error));
                return false;
            }

            var result = CurrentGame.UnplayedBulletins.FirstOrDefault(bulletin => bulletin.Id == bulletinModel.Id);
            return result != null;
        }

        internal async Task CallPlayBulletin(TombolaBulletinItemViewModel bulletinModel)
        {
            ThreadHelper.InvokeOnUIThread(() => { IsLoading = true; });
            OnPropertyChanged(nameof(CanPlay));
            var bulletinToPlay = CurrentGame.UnplayedBulletins.FirstOrDefault(bulletin => bulletin.Id == bulletinModel.Id);
            // Sends a single-element list holding the bulletin's Id as text, tagged with the
            // current game's Guid.
            var itemCollectionChallenge = new TombolaPlayPayload {BulletinsToPlay = new System.Collections.Generic.List<string>{bulletinToPlay.Id.ToString()}, GuidPlayedTombola = _currentGame.Guid};
            var response = await DependencyService.Get<HttpService>().Post<GenericResponse>(ServiceDescriptor.TOMBOLA_PLAY_BULLETIN, itemCollectionChallenge);
            OnSinglePlayServerResponse?.Invoke(this, response != null && response.IsSuccessful);
            
            ThreadHelper.InvokeOnUIThread(() => { IsLoading = false; });
            OnPropertyChanged(nameof(CanPlay));
            
            if (response != null && response.IsSuccessful)
            {
                // The local bulletin is flagged before the list is reloaded. The unplayed count
                // below is then read from CurrentGame.
                bulletinToPlay.IsPlayed = true;
                await TombolaListViewModel.Current.LoadDataFromServer();
                // Example: 3 unplayed bulletins give the multiple-bulletin text formatted with 3.
                // A count of 1 or 0 gives the single-bulletin text.
                if (CurrentGame.UnplayedBulletins.Count > 1)
                    PlayText = string.Format(TextResources.Tombola_JouerTicket_MultipleBulletin, CurrentGame.UnplayedBulletins.Count);
                else
                    PlayText = TextResources.Tombola_JouerTicket_SimpleBulletin;

                // The modal closes itself once the last unplayed bulletin has been played.
                if (!CurrentGame.UnplayedBulletins.Any())
                    NavigationService.PopModal();
            }
        }

        /// <summary>
        /// When offline, shows the banner and returns a completed task, so no request is sent.
        /// </summary>
        private Task PlayAllAsync()
        {
            if (!IsNetworkConnected)
            {
                Messenger.Default.Send(new DisplayStatusMessage(TextResources.Commun_Bandeau_PasInternet, DisplayStatusMessage.Severity.Error));
                return Task.CompletedTask;
            }

            return CallPlayAllBulletinsAsync();
        }
        
        public TombolaPlayBulletinsModalViewModel() : base(StatisticsInfo.Modules.Tombola){}
        
        /// <summary>
        /// On appearing async.
        /// </summary>
        public override async Task OnAppearingAsync()
        {
            // Being offline only shows a message. The cached lookup below still runs.
            if (!IsNetworkConnected)
            {
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    Messenger.Default.Send(new DisplayStatusMessage(DisplayStatusMessage.GeneralMessage.PAS_DE_RESEAU, DisplayStatusMessage.Severity.Error));
                });
            }

            var tombolaResponse = await DependencyService.Get<CRCCacheService>().Get<TombolaListResponse>(ServiceDescriptor.GET_TOMBOLAHOME, ViewModelCancellationToken);

            if (!tombolaResponse.IsSuccessful)
                return;

            var tombolaId = Parameters.FirstOrDefault((arg) => arg.Key == TombolaGameIdKey)?.Value;
            var tombolaGame = tombolaResponse.Jeux.FirstOrDefault(tombolaGame =>  tombolaGame.Id.ToString() == tombolaId);
            if (tombolaGame == null)
                return;
            // Uses the same count rule as after a single play: more than one unplayed bulletin
            // gives the formatted multiple text.
            if (tombolaGame.UnplayedBulletins.Count > 1)
                PlayText = string.Format(TextResources.Tombola_JouerTicket_MultipleBulletin, tombolaGame.UnplayedBulletins.Count);
            else
                PlayText = TextResources.Tombola_JouerTicket_SimpleBulletin;

            ThreadHelper.InvokeOnUIThread(() =>
            {
                // Assigned on the UI thread so that the setter's property notifications reach
                // bound views there.
                CurrentGame = TombolaGameItemViewModel.MapFromTombolaGame(tombolaGame);
            });
        }
        
        private async Task CallPlayAllBulletinsAsync()
        {
            ThreadHelper.InvokeOnUIThread(() => { IsLoading = true; });
            OnPropertyChanged(nameof(CanPlay));
            // Every bulletin unplayed at this moment goes into one request.
            var itemCollectionChallenge = new TombolaPlayPayload {BulletinsToPlay = CurrentGame.UnplayedBulletins.Select(bulletin => bulletin.Id.ToString()).ToList(), GuidPlayedTombola = _currentGame.Guid};
            var response = await DependencyService.Get<HttpService>().Post<GenericResponse>(ServiceDescriptor.TOMBOLA_PLAY_BULLETIN, itemCollectionChallenge);
            OnPlayAllServerResponse?.Invoke(this, response != null && response.IsSuccessful);
            ThreadHelper.InvokeOnUIThread(() => { IsLoading = false; });
            OnPropertyChanged(nameof(CanPlay));

            if (response != null && response.IsSuccessful)
            {
                // Flags every not-yet-played bulletin in Bulletins. Unlike the single-play path,
                // this path neither updates PlayText nor closes the modal.
                CurrentGame.Bulletins.Where(bulletin => !bulletin.IsPlayed).ForEach(bulletin => bulletin.IsPlayed = true);
                OnPropertyChanged(nameof(CanPlay));
                await TombolaListViewModel.Current.LoadDataFromServer();
            }
        }
        
        public override bool CanAccessToService()
        {
            // Access follows TOMBOLA_PLAY_BULLETIN's maintenance state, while OnAppearingAsync
            // reads GET_TOMBOLAHOME.
            return !ServiceDescriptor.TOMBOLA_PLAY_BULLETIN.IsInMaintenance();
        }
    }
}
