using System;
using Bill.Models.Jeux;
using Bill.Utils.Extensions;
using Bill.Utils.Helpers;

namespace Bill.UI.Jeux.Grattage
{
    /// <summary>
    /// Read-only display data for one scratch card. All values are fixed when it is built.
    /// </summary>
    public class ScratchingCardItemViewModel
    {
        public string NumberId { get; }        // Numéro du ticket gagnant (si réussi)
        public bool Played { get; }            // Si le ticket a déjà été joué
        public string Gain { get; }            // Gain obtenu avec le ticket
        public string ProductName { get; }     // Nom du produit pour le message de victoire/déf (si échoué)
        public DateTime ExpirationDate { get; }// Date limite avant expiration du ticket
        public string ProductImageUrl { get; } // Image du produit pour le message de victoire/déf (si échoué)
        public string ProviderImageUrl { get; }// Logo du fournisseur du jeu
        public string GainMax { get; }         // Gain max pour l'ensemble du jeu

        /// <summary>
        /// Winning is decided on the formatted text. Any Gain other than exactly "0 €" counts as a
        /// win, so this depends on the output of ToGalmetroPriceString.
        /// </summary>
        public bool IsWinner => Gain != "0 €";
        public bool IsLoose => !IsWinner;
        public bool IsNotPlayed => !Played;

        /// <summary>
        ///  Image de fond du ticket / Grattage_Etiquette_a_gratter_ suivi du type de carte
        /// </summary>
        public string BackgroundImage { get; }

        /// <summary>
        /// Image de fond du ticket / Grattage_Etiquette_deja_gratte_ suivi du type de carte
        /// </summary>
        public string BackgroundImageAlreadyPlayed { get; }

        /// <summary>
        /// gainMax belongs to the whole game and is passed the same for every card.
        /// </summary>
        public ScratchingCardItemViewModel(ScratchingCardResponse scratchingCardResponseResponse, decimal gainMax)
        {
            NumberId = scratchingCardResponseResponse.NumberId;
            Played = scratchingCardResponseResponse.Played;
            Gain = scratchingCardResponseResponse.Gain.ToGalmetroPriceString();
            ProductName = scratchingCardResponseResponse.ProductName;
            ExpirationDate = scratchingCardResponseResponse.ExpirationDate;
            ProductImageUrl = scratchingCardResponseResponse.ProductImageUrl;
            ProviderImageUrl = scratchingCardResponseResponse.ProviderImageUrl;
            GainMax = gainMax.ToGalmetroPriceString();
            // Both image names share the CardType description suffix. Each card type therefore
            // needs an unplayed image and an already-played image.
            BackgroundImage = $"Grattage_Etiquette_a_gratter_{EnumHelper.GetDescription(scratchingCardResponseResponse.CardType)}";
            BackgroundImageAlreadyPlayed = $"Grattage_Etiquette_deja_gratte_{EnumHelper.GetDescription(scratchingCardResponseResponse.CardType)}";
        }
    }
}
