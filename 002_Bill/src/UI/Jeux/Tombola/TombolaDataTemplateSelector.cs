/*
 * Picks the cell template for each tombola game in a list from the game's status and its number of
 * prizes. OnSelectTemplate reads the item as a TombolaGame and maps its status to one of three
 * families of cells: default, win awaiting prize pickup, or win history. The prize count then
 * picks a one-, two- or three-prize layout within that family. All nine templates are built on
 * first request and cached in their backing fields, so every item shown through one selector
 * instance shares the same DataTemplate objects.
 */
using Bill.UI.Jeux.Tombola.Cells;
using Xamarin.Forms;

namespace Bill.UI.Jeux.Tombola
{
    public class TombolaDataTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Backing field for a lazily created template; it stays null until its getter first runs,
        /// and every template below follows the same pattern.
        /// </summary>
        private DataTemplate _defaultTombolaOnePrize;

        private DataTemplate DefaultTombolaOnePrize
        {
            get
            {
                if (_defaultTombolaOnePrize == null)
                {
                    // Created once per selector instance; later calls return this same object, so
                    // items of one kind always get the identical DataTemplate.
                    _defaultTombolaOnePrize = new DataTemplate(typeof(DefaultTombolaOnePrizeCell));
                }

                return _defaultTombolaOnePrize;
            }
        }

        private DataTemplate _defaultTombolaTwoPrize;

        private DataTemplate DefaultTombolaTwoPrize
        {
            get
            {
                if (_defaultTombolaTwoPrize == null)
                {
                    _defaultTombolaTwoPrize = new DataTemplate(typeof(DefaultTombolaTwoPrizeCell));
                }

                return _defaultTombolaTwoPrize;
            }
        }

        private DataTemplate _defaultTombolaThreePrize;

        private DataTemplate DefaultTombolaThreePrize
        {
            get
            {
                if (_defaultTombolaThreePrize == null)
                {
                    _defaultTombolaThreePrize = new DataTemplate(typeof(DefaultTombolaThreePrizeCell));
                }

                return _defaultTombolaThreePrize;
            }
        }

        /// <summary>
        /// Templates for a finished game in the FiniGagnantAttenteRecuperationLot state.
        /// </summary>
        private DataTemplate _winTombolaOnePrize;

        private DataTemplate WinTombolaOnePrize
        {
            get
            {
                if (_winTombolaOnePrize == null)
                {
                    _winTombolaOnePrize = new DataTemplate(typeof(WinTombolaOnePrizeCell));
                }

                return _winTombolaOnePrize;
            }
        }

        private DataTemplate _winTombolaTwoPrize;

        private DataTemplate WinTombolaTwoPrize
        {
            get
            {
                if (_winTombolaTwoPrize == null)
                {
                    _winTombolaTwoPrize = new DataTemplate(typeof(WinTombolaTwoPrizeCell));
                }

                return _winTombolaTwoPrize;
            }
        }

        private DataTemplate _winTombolaThreePrize;

        private DataTemplate WinTombolaThreePrize
        {
            get
            {
                if (_winTombolaThreePrize == null)
                {
                    _winTombolaThreePrize = new DataTemplate(typeof(WinTombolaThreePrizeCell));
                }

                return _winTombolaThreePrize;
            }
        }

        /// <summary>
        /// Templates for a finished game whose result was revealed and which the player won.
        /// </summary>
        private DataTemplate _winHistoryTombolaOnePrize;

        private DataTemplate WinHistoryTombolaOnePrize
        {
            get
            {
                if (_winHistoryTombolaOnePrize == null)
                {
                    _winHistoryTombolaOnePrize = new DataTemplate(typeof(WinHistoryTombolaOnePrizeCell));
                }

                return _winHistoryTombolaOnePrize;
            }
        }

        private DataTemplate _winHistoryTombolaTwoPrize;

        private DataTemplate WinHistoryTombolaTwoPrize
        {
            get
            {
                if (_winHistoryTombolaTwoPrize == null)
                {
                    _winHistoryTombolaTwoPrize = new DataTemplate(typeof(WinTombolaHistoryTwoPrizeCell));
                }

                return _winHistoryTombolaTwoPrize;
            }
        }

        private DataTemplate _winHistoryTombolaThreePrize;

        private DataTemplate WinHistoryTombolaThreePrize
        {
            get
            {
                if (_winHistoryTombolaThreePrize == null)
                {
                    _winHistoryTombolaThreePrize = new DataTemplate(typeof(WinTombolaHistoryThreePrizeCell));
                }

                return _winHistoryTombolaThreePrize;
            }
        }

        /// <summary>
        /// Called for each item in the list; the item must be a TombolaGame or the cast throws
        /// InvalidCastException.
        /// </summary>
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var game = ((Models.Jeux.TombolaGame)item);
            switch (game.Status)
            {
                // These four states share the default cells whatever the game's HasWon value is.
                case Models.Jeux.TombolaGame.TombolaState.EnCoursAvecBulletin:
                case Models.Jeux.TombolaGame.TombolaState.FiniResultatNonDecouvert:
                case Models.Jeux.TombolaGame.TombolaState.EnCoursSansBulletin:
                case Models.Jeux.TombolaGame.TombolaState.FiniNonJouer:
                    // Prize count picks the layout: 1 and 2 map directly, and any other count,
                    // including 0 or more than 3, falls to the three-prize template. For example,
                    // 5 prizes gives DefaultTombolaThreePrize.
                    switch (game.Prizes.Count)
                    {
                        case 1:
                            return DefaultTombolaOnePrize;
                        case 2:
                            return DefaultTombolaTwoPrize;
                        default:
                            return DefaultTombolaThreePrize;
                    }

                case Models.Jeux.TombolaGame.TombolaState.FiniGagnantAttenteRecuperationLot:
                    switch (game.Prizes.Count)
                    {
                        case 1:
                            return WinTombolaOnePrize;
                        case 2:
                            return WinTombolaTwoPrize;
                        default:
                            return WinTombolaThreePrize;
                    }


                // A revealed result uses the win-history cells only when HasWon is true; a
                // revealed loss drops through to the default cells below.
                case Models.Jeux.TombolaGame.TombolaState.FiniResultatDecouvert:
                    if ((game).HasWon)
                    {
                        switch (game.Prizes.Count)
                        {
                            case 1:
                                return WinHistoryTombolaOnePrize;
                            case 2:
                                return WinHistoryTombolaTwoPrize;
                            default:
                                return WinHistoryTombolaThreePrize;
                        }
                    }

                    switch (game.Prizes.Count)
                    {
                        case 1:
                            return DefaultTombolaOnePrize;
                        case 2:
                            return DefaultTombolaTwoPrize;
                        default:
                            return DefaultTombolaThreePrize;
                    }
            }

            // Reached for any status not listed above, giving an empty template.
            return new DataTemplate();
        }
    }
}
