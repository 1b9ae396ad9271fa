/*
 * Shows the outcome of one tombola game, found by the id passed as a navigation parameter.
 * OnAppearingAsync loads the tombola home data through the cache service, picks the matching game
 * and sets CurrentGame on the UI thread. That setter fills the prize list, titles and counters
 * through UpdateInformations. When the reveal parameter parses as true, it then posts the reveal
 * and reloads the tombola list, and a winning game triggers a store review request. PrizeIndex
 * selects the prize that DescriptionText and ShortDescriptionText describe, so it must stay within
 * PrizesToDisplay.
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
using Bill.Business.Services.StoreReview;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Bill.ViewModels.Jeux.Tombola.Game;
using Bill.ViewModels.Jeux.Tombola.TombolaList;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;

namespace Bill.ViewModels.Jeux.Tombola.Result
{
    public class TombolaShowResultViewModel : PageViewModelBase
    {
        /// <summary>
        /// Parameter keys the play page uses when it pushes this page; the keys must match on both
        /// sides.
        /// </summary>
        internal const string TombolaGameIdKey = "id";
        internal const string TombolaGameRevealKey = "reveal";
        private TombolaGameItemViewModel _currentGame;
        private List<PrizeItemViewModel> _prizesToDisplay;
        private string _challengesCountInformation;
        private string _billetsCountInformations;
        private int _challengesCount;
        private int _prizeIndex;
        private string _title;
        private string _quantityTitle;

        public TombolaGameItemViewModel CurrentGame
        {
            get => _currentGame;
            set
            {
                // UpdateInformations runs only when SetDataBoundProperty reports a change, so
                // setting the same game again does not recompute the texts.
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
                if (SetDataBoundProperty(ref _prizeIndex, value))
                {
                    // Both description texts depend on the selected prize, so their notifications
                    // are raised here.
                    OnPropertyChanged(nameof(DescriptionText));
                    OnPropertyChanged(nameof(ShortDescriptionText));
                }
            }
        }

        /// <summary>
        /// Throws if PrizesToDisplay is still null or PrizeIndex falls outside it.
        /// </summary>
        public string ShortDescriptionText => PrizesToDisplay[PrizeIndex].IsMultipleWin
                ? TextResources.Tombola_Resultat_RecuperationLots
                : TextResources.Tombola_Resultat_RecuperationLot;

        public string DescriptionText
        {
            get
            {
                if (CurrentGame == null)
                {
                    return string.Empty;
                }

                // A lost game gets the two-line losing text whatever its prizes are.
                if (!CurrentGame.HasWon)
                {
                    return TextResources.Tombola_Reveal_PerduDesciption1 + Environment.NewLine + TextResources.Tombola_Reveal_PerduDesciption2;
                }

                // A win names MagasinName and the selected prize's limit date as a short date; a
                // multiple win picks the plural text.
                if (CurrentGame.HasWon && PrizesToDisplay[PrizeIndex].TypeRetrait == 1)
                {
                    if (PrizesToDisplay[PrizeIndex].IsMultipleWin)
                    {
                        return string.Format(
                                TextResources.Tombola_Reveal_MultipleGagne,
                                MagasinName,
                                PrizesToDisplay[PrizeIndex].LimitDate.ToFormattedShortDate());
                    }

                    return string.Format(
                            TextResources.Tombola_Reveal_Gagne,
                            MagasinName,
                            PrizesToDisplay[PrizeIndex].LimitDate.ToFormattedShortDate());
                }

                // For any other withdrawal type the multiple and single texts are chosen the
                // same way as type 1.
                if (PrizesToDisplay[PrizeIndex].IsMultipleWin)
                {
                    return string.Format(
                            TextResources.Tombola_Reveal_MultipleGagne,
                            MagasinName,
                            PrizesToDisplay[PrizeIndex].LimitDate.ToFormattedShortDate());
                }

                return string.Format(
                        TextResources.Tombola_Reveal_Gagne,
                        MagasinName,
                        PrizesToDisplay[PrizeIndex].LimitDate.ToFormattedShortDate());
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

        public List<PrizeItemViewModel> PrizesToDisplay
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
        /// A new Command is created each time this property is read.
        /// </summary>
        public Command ShowDescriptionTextCommand => new Command(ShowDescriptionText);

        public TombolaShowResultViewModel() : base(
            StatisticsInfo.Modules.Tombola,
            TrackView.None)
        {
        }

        public override async Task OnAppearingAsync()
        {
            // Without network, this only shows a status message; the cache request below is still
            // attempted.
            if (!IsNetworkConnected)
            {
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    Messenger.Default.Send(new DisplayStatusMessage(
                            DisplayStatusMessage.GeneralMessage.NoNetwork,
                            DisplayStatusMessage.Severity.Error));
                });
            }

            var getResult = await DependencyService.Get<CRCCacheService>().Get<TombolaListResponse>(
                    ServiceDescriptor.GET_TOMBOLAHOME,
                     cancellationToken: ViewModelCancellationToken);

            // A failed load returns before CurrentGame is set, so the page stays empty.
            if (!getResult.IsSuccessful)
            {
                return;
            }

            // Ids are compared as strings. A missing parameter gives a null id, which no game's
            // Id.ToString() can match.
            var tombolaId = Parameters?.FirstOrDefault(parameter => parameter.Key == TombolaGameIdKey)?.Value;

            // The page stays empty when no game matches the id.
            var matchingGame = getResult.Jeux.FirstOrDefault(tombolaGame => tombolaGame.Id.ToString() == tombolaId);
            if (matchingGame == null)
            {
                return;
            }

            var currentGame = TombolaGameItemViewModel.FromTombolaGame(matchingGame);

            ThreadHelper.InvokeOnUIThread(() =>
                {
                    CurrentGame = currentGame;
                });

            // TryParse leaves reveal false when the parameter is missing or not a boolean text;
            // the play page's "True" gives true.
            bool.TryParse(Parameters?.FirstOrDefault(parameter => parameter.Key == TombolaGameRevealKey)?.Value, out var reveal);

            if (reveal)
            {
                TombolaRevealSignalPayload revealGame = new TombolaRevealSignalPayload
                {
                    IdJeu = currentGame.Id.ToString(),
                };

                // The post's response is not inspected. The list is then reloaded through the
                // current list view model, so it reflects the reveal.
                await DependencyService.Get<HttpService>().Post<GenericResponse>(ServiceDescriptor.TOMBOLA_GAME_REVEAL, revealGame);
                await TombolaListViewModel.Current.LoadDataFromServer();
            }

            if (currentGame.HasWon)
            {
                // If player has won, ask for store review
                ThreadHelper.InvokeOnUIThreadAsync(
                        () => DependencyService.Get<StoreReviewClient>().RequestForReviewAsync(false))
                    .FireAndForget();
            }
        }

        /// <summary>
        /// Expects CurrentGame to be non-null. A win keeps only the won prizes and counts winning
        /// numbers across them: won prizes with 1 and 2 numbers give nbWin 3 and the plural
        /// quantity title. A loss shows just the first prize, which is null when the game has no
        /// prizes.
        /// </summary>
        private void UpdateInformations()
        {
            if (CurrentGame.HasWon)
            {
                PrizesToDisplay = CurrentGame.Prizes.Where(prize => prize.HadWon).ToList();

                var nbWin = CurrentGame.Prizes.Where(prize => prize.HadWon).Sum(prize => prize.WinningNumbers.Length);

                if (nbWin == 1)
                {
                    QuantityTitle = TextResources.Tombola_Resultat_QuantiteGagnerSimple;
                }
                else
                {
                    QuantityTitle = String.Format(TextResources.Tombola_Resultat_QuantiteGagnerMultiple, nbWin);
                }
            }
            else
            {
                PrizesToDisplay = new List<PrizeItemViewModel> { CurrentGame.Prizes.FirstOrDefault() };
            }

            Title = string.Format(TextResources.Tombola_Historique_Titre, CurrentGame.Name);
            // A null ticket list counts as zero; both 0 and 1 played tickets use the singular
            // text.
            var nbPlayedBulletin = (CurrentGame.Bulletins ?? new List<Bill.ViewModels.Jeux.Tombola.Game.TombolaBulletinItemViewModel>()).Count(ticket => ticket.IsPlayed);

            if (nbPlayedBulletin > 1)
            {
                BilletsCountInformations = string.Format(TextResources.Tombola_Historique_NombreBulletinsJoues, nbPlayedBulletin);
            }
            else
            {
                BilletsCountInformations = string.Format(TextResources.Tombola_Historique_NombreBulletinsJoueSingulier, nbPlayedBulletin);
            }

            // Sums the completion counters, so a challenge done three times adds 3.
            ChallengesCount = CurrentGame.Challenges.Sum(challenge => challenge.CompteurRealises);
            ChallengesCountInformation = string.Format(TextResources.Tombola_Historique_NombreDefis, ChallengesCount);
        }

        /// <summary>
        /// Shows the current description in an information popup with an empty title.
        /// </summary>
        private void ShowDescriptionText()
        {
            MessageHelper.DisplayInformation(
                    string.Empty,
                    DescriptionText);
        }

        /// <summary>
        /// The page is unavailable while the reveal service is in maintenance.
        /// </summary>
        public override bool CanAccessToService()
        {
            return !ServiceDescriptor.TOMBOLA_GAME_REVEAL.IsInMaintenance();
        }
    }
}
