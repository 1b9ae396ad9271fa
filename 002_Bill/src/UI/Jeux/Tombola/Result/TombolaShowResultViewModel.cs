/*
 * View model for the tombola result page. On appearing it loads the tombola list through
 * CRCCacheService and picks the game whose Id matches the "id" navigation parameter. It then
 * assigns that game to CurrentGame on the UI thread. Assigning CurrentGame rebuilds the displayed
 * prizes, the quantity and page titles, and the played-ticket and challenge texts. The two
 * description texts are computed on read from the prize at PrizeIndex. When the "reveal" parameter
 * parses as true, it posts a reveal request for the game and then reloads the shared tombola list
 * from the server.
 */
using Bill.Core.Messages.Msg;
using Bill.Data;
using Bill.Models.Jeux;
using Bill.Models.Services;
using Bill.Services;
using Bill.Services.Http;
using Bill.Services.Statistics;
using Bill.Utils.Extensions;
using Bill.Utils.Helpers;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Bill.UI.Jeux.Tombola.Result
{
    public class TombolaShowResultViewModel : PageViewModelBase
    {
        /// <summary>
        /// Navigation parameter keys read in OnAppearingAsync: the "id" value is compared with each
        /// game's Id as a string, and the "reveal" value is parsed as a bool.
        /// </summary>
        internal const string TombolaGameIdKey = "id";
        internal const string TombolaGameRevealKey = "reveal";

        #region private fields

        private TombolaGame _currentGame;
        private List<Prize> _prizesToDisplay;
        private string _challengesCountInformation;
        private string _billetsCountInformations;
        private int _challengesCount;
        /// <summary>
        /// Index into PrizesToDisplay used by both description getters, which index the list
        /// directly, so the value must stay within the list's bounds.
        /// </summary>
        private int _prizeIndex = 0;

        private string _title;
        private string _quantityTitle;

        #endregion private fields

        #region Public apis

        public TombolaGame CurrentGame
        {
            get => _currentGame;
            set
            {
                // The derived fields are recomputed only when SetDataBoundProperty reports that
                // the game actually changed.
                if (SetDataBoundProperty(ref _currentGame, value))
                {
                    UpdateInformations();
                }
            }
        }

        public int PrizeIndex
        {
            get => _prizeIndex;
            set
            {
                // The description texts depend on the selected prize, so both are re-notified
                // whenever the index changes.
                if (SetDataBoundProperty(ref _prizeIndex, value))
                {
                    OnPropertyChanged(nameof(DescriptionText));
                    OnPropertyChanged(nameof(ShortDescriptionText));
                }
            }
        }

        /// <summary>
        /// Chooses the plural pickup text when the selected prize has IsMultipleWin set, and the
        /// singular text otherwise.
        /// </summary>
        public string ShortDescriptionText => PrizesToDisplay[PrizeIndex].IsMultipleWin ? TextResources.Tombola_Resultat_RecuperationLots : TextResources.Tombola_Resultat_RecuperationLot;

        public string DescriptionText
        {
            get
            {
                // Checks run in order: no game gives an empty string, and a lost game gives the
                // two lost lines joined by a newline. A won game with TypeRetrait equal to 1 uses
                // the texts that take the store name and the formatted limit date. Any other
                // TypeRetrait uses the texts without arguments.
                if (CurrentGame is null) return string.Empty;
                if (!CurrentGame.HasWon) return TextResources.Tombola_Reveal_PerduDesciption1 + Environment.NewLine + TextResources.Tombola_Reveal_PerduDesciption2;
                if (CurrentGame.HasWon && PrizesToDisplay[PrizeIndex].TypeRetrait == 1)
                {
                    return PrizesToDisplay[PrizeIndex].IsMultipleWin ?
                        string.Format(TextResources.Tombola_Reveal_MultipleGagne, MagasinName, PrizesToDisplay[PrizeIndex].LimitDate.ToFormattedShortDate(true)) :
                        string.Format(TextResources.Tombola_Reveal_Gagne, MagasinName, PrizesToDisplay[PrizeIndex].LimitDate.ToFormattedShortDate(true));
                }
                else
                {
                    return PrizesToDisplay[PrizeIndex].IsMultipleWin ?
                        string.Format(TextResources.Tombola_Reveal_MultipleGagneBon) :
                        string.Format(TextResources.Tombola_Reveal_GagneBon);
                }
            }
        }

        public string Title
        {
            get => _title;
            set => SetDataBoundProperty(ref _title, value);
        }

        public string QuantityTitle
        {
            get => _quantityTitle;
            set => SetDataBoundProperty(ref _quantityTitle, value);
        }

        public List<Prize> PrizesToDisplay
        {
            get => _prizesToDisplay;
            set => SetDataBoundProperty(ref _prizesToDisplay, value);
        }

        public int ChallengesCount
        {
            get => _challengesCount;
            set => SetDataBoundProperty(ref _challengesCount, value);
        }

        public string ChallengesCountInformation
        {
            get => _challengesCountInformation;
            set => SetDataBoundProperty(ref _challengesCountInformation, value);
        }

        public string BilletsCountInformations
        {
            get => _billetsCountInformations;
            set => SetDataBoundProperty(ref _billetsCountInformations, value);
        }

        /// <summary>
        /// Each read of this property builds a new Command.
        /// </summary>
        public Command ShowDescriptionTextCommand => new Command(ShowDescriptionText);

        #endregion Public apis

        /// <summary>
        /// Registers the view model under the Tombola statistics module without view tracking.
        /// </summary>
        public TombolaShowResultViewModel() : base(StatisticsInfo.Modules.Tombola, BatchProxyService.TrackView.None) { }

        public async override Task OnAppearingAsync()
        {
            // Being offline only shows a warning; loading still continues.
            if (!IsNetworkConnected)
            {
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    Messenger.Default.Send(new DisplayStatusMessage(DisplayStatusMessage.GeneralMessage.NoConnexion, DisplayStatusMessage.Severity.Warning));
                }, false);
            }

            var game = await DependencyService.Get<CRCCacheService>().Get<TombolaListResponse>(ServiceDescriptor.GET_TOMBOLAHOME, ViewModelCancellationToken, true);
            // Without a list response, CurrentGame is never set and no reveal is sent.
            if (game is null)
                return;

            var tombolaId = Parameters.FirstOrDefault(parameter => parameter.Key == TombolaGameIdKey)?.Value;
            // A missing id or an id that matches no game leaves currentGame null.
            var currentGame = game.Jeux.FirstOrDefault(tombolaGame => tombolaGame.Id.ToString() == tombolaId);

            ThreadHelper.InvokeOnUIThread(() =>
            {
                CurrentGame = currentGame;
            }, false);

            // A missing or unparseable "reveal" value leaves reveal false, so no reveal request is
            // posted.
            var result = bool.TryParse(Parameters.FirstOrDefault(parameter => parameter.Key == TombolaGameRevealKey)?.Value, out var reveal);
            if (reveal && currentGame != null)
            {
                TombolaRevealSignalPayload payload = new TombolaRevealSignalPayload
                {
                    IdGame = currentGame.Id.ToString()
                };
                var response = await DependencyService.Get<HttpService>().Post<GenericResponse<string>>(ServiceDescriptor.TOMBOLA_GAME_REVEAL, payload);
                // Reloads the shared list view model after the reveal post so the list reflects
                // the revealed game.
                await TombolaListViewModel.Current.LoadDataFromServer();
            }
        }

        private void UpdateInformations()
        {
            if (CurrentGame.HasWon)
            {
                PrizesToDisplay = CurrentGame.Prizes.Where(prize => prize.HadWon).ToList();
                // Quantity is the total count of winning numbers across the won prizes. For
                // example, two won prizes holding 1 and 2 winning numbers give 3, which selects
                // the plural format with 3.
                var quantity = CurrentGame.Prizes.Where(prize => prize.HadWon).Sum(prize => prize.WinningNumbers.Length);
                if (quantity == 1)
                {
                    QuantityTitle = TextResources.Tombola_Resultat_QuantiteGagnerSimple;
                }
                else
                {
                    QuantityTitle = string.Format(TextResources.Tombola_Resultat_QuantiteGagnerMultiple, quantity);
                }
            }
            else
            {
                // A lost game still gets a one-item list, so index 0 exists for the description
                // getters.
                PrizesToDisplay = new List<Prize> { CurrentGame.Prizes.FirstOrDefault() };
            }

            Title = string.Format(TextResources.Tombola_Historique_Titre, CurrentGame.Name);

            // A null Bulletins list counts as zero played tickets. Counts of 0 or 1 use the
            // singular text, and 2 or more use the plural text.
            var playedTicketsCount = (CurrentGame.Bulletins ?? new List<TombolaBulletin>()).Count(ticket => ticket.IsPlayed);
            if (playedTicketsCount > 1)
            {
                BilletsCountInformations = string.Format(TextResources.Tombola_Historique_NombreBulletinsJoues, playedTicketsCount);
            }
            else
            {
                BilletsCountInformations = string.Format(TextResources.Tombola_Historique_NombreBulletinsJoueSingulier, playedTicketsCount);
            }

            // Sums each challenge's CompteurRealises. ChallengesCount is set before the
            // information text, because the text is formatted from it.
            ChallengesCount = CurrentGame.Challenges.Sum(challenge => challenge.CompteurRealises);
            ChallengesCountInformation = string.Format(TextResources.Tombola_Historique_NombreDefis, ChallengesCount);
        }

        private void ShowDescriptionText()
        {
            // Shows the current description in an information message with an empty title.
            MessageHelper.DisplayInformation(string.Empty, DescriptionText);
        }

        /// <summary>
        /// Access to the page is refused while the reveal service is in maintenance.
        /// </summary>
        public override bool CanAccessToService() { return !ServiceDescriptor.TOMBOLA_GAME_REVEAL.IsInMaintenance(); }
    }
}
