/*
 * Chooses the cell layout for a tombola list row from the row's game state, whether the player won
 * and how many prizes the game has. OnSelectTemplate casts each item to a TombolaGameItemViewModel
 * and sorts its Status into a default, a winning or a result-revealed branch. It then picks a one,
 * two or three-prize variant from Prizes.Count. The nine templates are built lazily by private
 * getters and cached in fields on this selector instance, so every row that lands on the same
 * choice gets the same DataTemplate object. States outside the listed cases get a fresh empty
 * template on each call.
 */
using System;
using Xamarin.Forms;

namespace Bill.Views.Jeux.Tombola
{
    public class TombolaDataTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Cache fields, one per template; each stays null until its getter first runs, and after
        /// that the same instance is returned for the life of this selector.
        /// </summary>
        DataTemplate _defaultTombolaOnePrize;
        DataTemplate _defaultTombolaTwoPrize;
        DataTemplate _defaultTombolaThreePrize;

        DataTemplate _winTombolaOnePrize;
        DataTemplate _winTombolaTwoPrize;
        DataTemplate _winTombolaThreePrize;

        DataTemplate _winHistoryTombolaOnePrize;
        DataTemplate _winHistoryTombolaTwoPrize;
        DataTemplate _winHistoryTombolaThreePrize;

        /// <summary>
        /// Creates the default one-prize template on first access and returns the cached one
        /// afterwards; the other eight getters follow the same pattern, each with its own cell
        /// type.
        /// </summary>
        private DataTemplate DefaultTombolaOnePrize
        {
            get
            {
                if (_defaultTombolaOnePrize == null)
                {
                    _defaultTombolaOnePrize = new DataTemplate(typeof(Tombola.Cells.DefaultTombolaOnePrizeCell));
                }
                return _defaultTombolaOnePrize;
            }
        }

        private DataTemplate DefaultTombolaTwoPrize
        {
            get
            {
                if (_defaultTombolaTwoPrize == null)
                {
                    _defaultTombolaTwoPrize = new DataTemplate(typeof(Tombola.Cells.DefaultTombolaTwoPrizeCell));
                }
                return _defaultTombolaTwoPrize;
            }
        }

        private DataTemplate DefaultTombolaThreePrize
        {
            get
            {
                if (_defaultTombolaThreePrize == null)
                {
                    _defaultTombolaThreePrize = new DataTemplate(typeof(Tombola.Cells.DefaultTombolaThreePrizeCell));
                }
                return _defaultTombolaThreePrize;
            }
        }

        private DataTemplate WinTombolaOnePrize
        {
            get
            {
                if (_winTombolaOnePrize == null)
                {
                    _winTombolaOnePrize = new DataTemplate(typeof(Tombola.Cells.WinTombolaOnePrizeCell));
                }
                return _winTombolaOnePrize;
            }
        }

        private DataTemplate WinTombolaTwoPrize
        {
            get
            {
                if (_winTombolaTwoPrize == null)
                {
                    _winTombolaTwoPrize = new DataTemplate(typeof(Tombola.Cells.WinTombolaTwoPrizeCell));
                }
                return _winTombolaTwoPrize;
            }
        }

        private DataTemplate WinTombolaThreePrize
        {
            get
            {
                if (_winTombolaThreePrize == null)
                {
                    _winTombolaThreePrize = new DataTemplate(typeof(Tombola.Cells.WinTombolaThreePrizeCell));
                }
                return _winTombolaThreePrize;
            }
        }

        private DataTemplate WinHistoryTombolaOnePrize
        {
            get
            {
                if (_winHistoryTombolaOnePrize == null)
                {
                    _winHistoryTombolaOnePrize = new DataTemplate(typeof(Tombola.Cells.WinHistoryTombolaOnePrizeCell));
                }
                return _winHistoryTombolaOnePrize;
            }
        }

        private DataTemplate WinHistoryTombolaTwoPrize
        {
            get
            {
                if (_winHistoryTombolaTwoPrize == null)
                {
                    _winHistoryTombolaTwoPrize = new DataTemplate(typeof(Tombola.Cells.WinTombolaHistoryTwoPrizeCell));
                }
                return _winHistoryTombolaTwoPrize;
            }
        }

        private DataTemplate WinHistoryTombolaThreePrize
        {
            get
            {
                if (_winHistoryTombolaThreePrize == null)
                {
                    _winHistoryTombolaThreePrize = new DataTemplate(typeof(Tombola.Cells.WinTombolaHistoryThreePrizeCell));
                }
                return _winHistoryTombolaThreePrize;
            }
        }

        /// <summary>
        /// Precondition: item must be a TombolaGameItemViewModel, or the cast throws
        /// InvalidCastException; a null item passes the cast and then fails when Status is read.
        /// </summary>
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            ViewModels.Jeux.Tombola.TombolaGameItemViewModel tombolaGameItemViewModel = (ViewModels.Jeux.Tombola.TombolaGameItemViewModel)item;

            switch (tombolaGameItemViewModel.Status)
            {
                // In-progress games, and finished games whose result is not revealed or that were
                // not played, all share the default layouts.
                case Business.Models.Jeux.TombolaGame.TombolaState.EnCoursAvecBulletin:
                case Business.Models.Jeux.TombolaGame.TombolaState.FiniResultatNonDecouvert:
                case Business.Models.Jeux.TombolaGame.TombolaState.EnCoursSansBulletin:
                case Business.Models.Jeux.TombolaGame.TombolaState.FiniNonJouer:

                    // Counts 1 and 2 have their own layouts; every other count, including 0 and
                    // anything above 3, falls to the three-prize layout, so a game with 5 prizes
                    // uses DefaultTombolaThreePrize.
                    switch (tombolaGameItemViewModel.Prizes.Count)
                    {
                        case 1:
                            return DefaultTombolaOnePrize;

                        case 2:
                            return DefaultTombolaTwoPrize;

                        default:
                            return DefaultTombolaThreePrize;
                    }

                // A finished game that the player won, with the prize still to be collected, uses
                // the win layouts.
                case Business.Models.Jeux.TombolaGame.TombolaState.FiniGagnantAttenteRecuperationLot:

                    switch (tombolaGameItemViewModel.Prizes.Count)
                    {
                        case 1:
                            return WinTombolaOnePrize;

                        case 2:
                            return WinTombolaTwoPrize;

                        default:
                            return WinTombolaThreePrize;
                    }

                // Once the result is revealed, only a winner gets the history layouts; a loser is
                // shown with the same default templates as an unfinished game.
                case Business.Models.Jeux.TombolaGame.TombolaState.FiniResultatDecouvert:

                    // Any HasWon value other than true goes to the else branch.
                    if (tombolaGameItemViewModel.HasWon == true)
                    {
                        switch (tombolaGameItemViewModel.Prizes.Count)
                        {
                            case 1:
                                return WinHistoryTombolaOnePrize;

                            case 2:
                                return WinHistoryTombolaTwoPrize;

                            default:
                                return WinHistoryTombolaThreePrize;
                        }
                    }
                    else
                    {
                        switch (tombolaGameItemViewModel.Prizes.Count)
                        {
                            case 1:
                                return DefaultTombolaOnePrize;

                            case 2:
                                return DefaultTombolaTwoPrize;

                            default:
                                return DefaultTombolaThreePrize;
                        }
                    }

                // Unlisted states get a new empty DataTemplate rather than a cached one, so a new
                // object is created on every call.
                default:
                    return new DataTemplate();
            }
        }
    }
}
