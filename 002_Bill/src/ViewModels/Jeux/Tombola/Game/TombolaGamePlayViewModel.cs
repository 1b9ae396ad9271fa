/*
 * Drives the countdown page of one tombola game until its draw can be revealed. A one-second
 * timer, started by the constructor and again when the page reappears after disappearing,
 * recomputes the time left until DateTirage. On each tick it refreshes the prize and ticket texts
 * and gates RevealCommand through GameCanBeReveal. Once the time is up, the timer stops and the
 * command becomes available. RevealGameAsync then asks the server whether the draw happened; if it
 * has, it replaces this page with the result page, passing the game id and a reveal flag.
 * TombolaGame must be set before the first tick, because the timer reads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Models.Jeux;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using static Bill.Business.Services.BatchProxyService;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Helpers;
using Bill.Core.Commands;
using Bill.ViewModels.Jeux.Tombola.Result;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;

namespace Bill.ViewModels.Jeux.Tombola.Game
{
    public class TombolaGamePlayViewModel : PageViewModelBase
    {
        /// <summary>
        /// Holds the countdown digits as days, hours, minutes and seconds, two characters each
        /// while days stay below 100.
        /// </summary>
        private List<char> _remainingTimeDisplay;
        private PrizeItemViewModel _firstPrize;
        private bool _isGameEnded;
        private TombolaGame _tombolaGame;
        private string _actionButtonContent;
        private string _gameBulletinsInfo;
        private bool _gameCanBeReveal;
        private string _pictureUrl;
        /// <summary>
        /// Set when the page disappears; OnAppearing reads it to decide whether to start a new
        /// timer.
        /// </summary>
        private bool _animationStopped;

        public TombolaGame TombolaGame
        {
            get => _tombolaGame;
            set => SetDataBoundProperty(ref _tombolaGame, value);
        }

        public List<char> RemainingTimeDisplay
        {
            get => _remainingTimeDisplay;
            set => SetDataBoundProperty(ref _remainingTimeDisplay, value);
        }

        public PrizeItemViewModel FirstPrize
        {
            get => _firstPrize;
            set => SetDataBoundProperty(ref _firstPrize, value);
        }

        public string GameBulletinsInfo
        {
            get => _gameBulletinsInfo;
            set => SetDataBoundProperty(ref _gameBulletinsInfo, value);
        }

        public string ActionButtonContent
        {
            get => _actionButtonContent;
            set => SetDataBoundProperty(ref _actionButtonContent, value);
        }

        public bool IsGameEnded
        {
            get => _isGameEnded;
            set => SetDataBoundProperty(ref _isGameEnded, value);
        }

        public bool GameCanBeReveal
        {
            get => _gameCanBeReveal;
            set => SetDataBoundProperty(ref _gameCanBeReveal, value);
        }

        public string PictureUrl
        {
            get => _pictureUrl;
            set => SetDataBoundProperty(ref _pictureUrl, value);
        }

        public CommandAsync RevealCommand { get; private set; }

        public TombolaGamePlayViewModel() : base(
                StatisticsInfo.Modules.Tombola,
                TrackView.None)
        {
            InitializeTimer();
            // CanRevealGame only reads GameCanBeReveal, so bound buttons see changes only when the
            // timer calls ChangeCanExecute.
            RevealCommand = new CommandAsync(RevealGameAsync, CanRevealGame);
        }

        private async Task RevealGameAsync()
        {
            // The game id travels as a string, and the result page sends the same payload shape
            // for its reveal post.
            var revealGame = new TombolaRevealSignalPayload
            {
                IdJeu = TombolaGame.Id.ToString(),
            };

            ThreadHelper.InvokeOnUIThread(() => IsLoading = true);

            var getResult = await DependencyService.Get<HttpService>().Get<TombolaEstTirerResponse>(
                ServiceDescriptor.TOMBOLA_EST_TIRE,
                false,
                false,
                null,
                revealGame);

            // On a failed request, clears the loading state and posts a no-network status message
            // instead of navigating.
            if (!getResult.IsSuccessful)
            {
                ThreadHelper.InvokeOnUIThread(() =>
                    {
                        IsLoading = false;
                        Messenger.Default.Send(new DisplayStatusMessage(
                                DisplayStatusMessage.GeneralMessage.NoNetwork,
                                DisplayStatusMessage.Severity.Error));
                    });
                return;
            }

            // EstTire tells whether the draw has taken place; before it has, an error popup
            // explains the wait and the page stays.
            if (getResult.EstTire)
            {
                var tombolaGetResponse = await DependencyService.Get<CRCCacheService>()
                    .FetchAsync<TombolaListResponse>(ServiceDescriptor.GET_TOMBOLAHOME, ViewModelCancellationToken);

                // A null home response is treated as a lost connection and stops before any
                // navigation.
                if (tombolaGetResponse == null)
                {
                    ThreadHelper.InvokeOnUIThread(() => IsLoading = false);
                    MessageHelper.DisplayError(
                        TextResources.Commun_PopUp_Oups,
                        TextResources.Commun_PasDeConnexion_Description);

                    return;
                }

                ThreadHelper.InvokeOnUIThread(() => IsLoading = false);

                var tombolaRevealResultModalViewModel = new TombolaShowResultViewModel();
                // The game id and reveal flag are read back by the result page. The flag is sent
                // as "True", which bool.TryParse there turns into true.
                tombolaRevealResultModalViewModel.AddParameter(
                        TombolaShowResultViewModel.TombolaGameIdKey,
                        TombolaGame.Id.ToString());

                tombolaRevealResultModalViewModel.AddParameter(
                        TombolaShowResultViewModel.TombolaGameRevealKey,
                        true.ToString());

                // Pops this page first and then pushes the result page, so the result page takes
                // the countdown's place in the stack.
                await NavigationService.PopAsync();

                NavigationService.Push(
                        tombolaRevealResultModalViewModel,
                        false);
            }
            else
            {
                MessageHelper.DisplayError(
                        TextResources.Commun_PopUp_Oups,
                        TextResources.Tombola_Sablier_Tirage);

                ThreadHelper.InvokeOnUIThread(() => IsLoading = false);
            }
        }

        private bool CanRevealGame()
        {
            return GameCanBeReveal;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            _animationStopped = true;
        }

        public override void OnAppearing()
        {
            base.OnAppearing();

            if (_animationStopped)
            {
                InitializeTimer();
            }
        }

        private void InitializeTimer()
        {
            // Device.StartTimer repeats the callback while it returns true. This timer therefore
            // ends when the draw time is reached or when the view model's cancellation token is
            // cancelled.
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                RevealCommand.ChangeCanExecute();
                // Example: a draw 1 day, 2 h, 3 min and 4 s away gives the string 01020304, one
                // list entry per digit.
                var remainingTime = TombolaGame.DateTirage - DateTime.Now;

                if (remainingTime.TotalSeconds > 0)
                {
                    var strSablier = $"{remainingTime.Days:D2}{remainingTime.Hours:D2}{remainingTime.Minutes:D2}{remainingTime.Seconds:D2}";
                    RemainingTimeDisplay = strSablier.ToList();

                    UpdateInformations(false);
                    GameCanBeReveal = false;
                }
                else
                {
                    // At or past the draw time, shows all zeros, enables revealing and returns
                    // false, which stops this timer.
                    RemainingTimeDisplay = "00000000".ToList();
                    GameCanBeReveal = true;
                    RevealCommand.ChangeCanExecute();
                    UpdateInformations(true);
                    return false;
                }

                return !ViewModelCancellationToken.IsCancellationRequested;
            });
        }

        /// <summary>
        /// Runs on every tick and rebuilds the first-prize item each time. An ended game gets the
        /// draw button text and blank ticket info.
        /// </summary>
        private void UpdateInformations(bool gameEnded)
        {
            IsGameEnded = gameEnded;

            // An empty prize list yields null, which leaves no first prize and no picture.
            var firstPrize = TombolaGame.Prizes.FirstOrDefault();

            FirstPrize = firstPrize == null ? null : new PrizeItemViewModel(
                    firstPrize.Name,
                    firstPrize.Quantity,
                    firstPrize.PriceValue,
                    firstPrize.Rang,
                    firstPrize.HadWon,
                    firstPrize.HadTake,
                    firstPrize.LimitDate,
                    firstPrize.PictureUrl,
                    firstPrize.BrandUrl,
                    firstPrize.Description,
                    firstPrize.MentionsLegales,
                    firstPrize.TypeRetrait,
                    firstPrize.WinningNumbers);

            PictureUrl = firstPrize?.PictureUrl;

            if (gameEnded)
            {
                ActionButtonContent = TextResources.Tombola_Jouer_ActionTirage;
                GameBulletinsInfo = string.Empty;
            }
            else
            {
                // A null ticket list counts as empty. For example, 5 tickets with 2 unplayed give
                // nbRestant 2 and nbPlayed 3, so the info text is formatted with 3 and the button
                // text with 2.
                var bulletins = TombolaGame.Bulletins ?? new List<TombolaBulletin>();
                var nbRestant = bulletins.Count(bull => !bull.IsPlayed);

                var nbPlayed = bulletins.Count - nbRestant;

                // Zero and one played tickets use fixed texts; only two or more use the format
                // that carries the count.
                if (nbPlayed == 0)
                {
                    GameBulletinsInfo = TextResources.Tombola_Jouer_AucunBulletins;
                }
                else if (nbPlayed == 1)
                {
                    GameBulletinsInfo = TextResources.Tombola_Jouer_SingulierBulletin;
                }
                else
                {
                    GameBulletinsInfo = string.Format(
                            TextResources.Tombola_Jouer_InfoBulletins,
                            bulletins.Count - nbRestant);
                }

                ActionButtonContent = string.Format(
                        TextResources.Tombola_Jouer_ActionJeuEnCours,
                        nbRestant);
            }
        }

        /// <summary>
        /// The page is unavailable while the draw-check service is in maintenance.
        /// </summary>
        public override bool CanAccessToService()
        {
            if (ServiceDescriptor.TOMBOLA_EST_TIRE.IsInMaintenance())
            {
                return false;
            }

            return true;
        }
    }
}
