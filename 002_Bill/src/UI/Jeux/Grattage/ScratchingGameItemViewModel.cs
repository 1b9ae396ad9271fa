using System.Collections.Generic;
using System.Linq;
using Bill.Models.Jeux;

namespace Bill.UI.Jeux.Grattage
{
    public class ScratchingGameItemViewModel
    {
        public string Name { get; }                               // Nom du jeu
        public string Id { get; }                                 // Id du jeu
        public int IdRule { get; }                                // Id du fichier externe de réglement du jeu
        public string RuleFormat { get; }                         // Format du fichier reglement du jeu (pdf/html)
        public IList<ScratchingCardItemViewModel> CardList { get; }  // Liste des cartes du jeu
        public string RuleUrl { get; }                            // Url d'accés au fichier du reglement
        public string PictureUrl { get; }                         // Url d'accés a l'image publicitaire

        /// <summary>
        /// CardList must not be null, because Select throws on a null source.
        /// </summary>
        public ScratchingGameItemViewModel(ScratchingGameResponse scratchingGameResponse)
        {
            Name = scratchingGameResponse.Name;
            Id = scratchingGameResponse.Id;
            IdRule = scratchingGameResponse.IdRule;
            RuleFormat = scratchingGameResponse.RuleFormat;
            RuleUrl = scratchingGameResponse.RuleUrl;
            // ToList builds the card view models once here, not on every enumeration. Each card
            // receives the game's GainMax.
            CardList = scratchingGameResponse.CardList.Select(card => new ScratchingCardItemViewModel(card, scratchingGameResponse.GainMax)).ToList();
            PictureUrl = scratchingGameResponse.PictureUrl;
        }
    }
}
