/*
 * Maps the Weko home screen data: next and previous draw dates, the shared amount, grid size and
 * how many numbers to pick, card status, current draw status and the player's current grid.
 */
using System;
using Newtonsoft.Json;
using Bill.Business.Models.Jeux;

namespace Bill.Models.Jeux
{
    public class WekoHomeInfo
    {
        #region Properties

        [JsonProperty("DATE_TIRAGE")]
        public DateTime NextTirage { get; set; }

        [JsonProperty("DATE_PRECEDENT_TIRAGE")]
        public DateTime PreviousTirageDate { get; set; }

        [JsonProperty("MONTANT_PARTAGE")]
        public double AmountToWin { get; set; }

        [JsonProperty("TAILLE_GRILLE")]
        public int GridSize { get; set; }

        [JsonProperty("NOMBRE_NUMERO_A_JOUER")]
        public int MaxNumber { get; set; }

        [JsonProperty("EST_ENCARTE")]
        public bool HasCardFidelity { get; set; }

        /// <summary>
        /// TirageStatus is the type of that name imported from Bill.Business.Models.Jeux.
        /// </summary>
        [JsonProperty("STATUT_TIRAGE_EN_COURS")]
        public TirageStatus TirageStatus { get; set; }

        [JsonProperty("GRILLE")]
        public WekoGrid CurrentGrid { get; set; }

        #endregion
    }
}
