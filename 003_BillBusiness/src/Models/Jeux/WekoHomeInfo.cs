/*
 * Home data for the Weko game: the next and previous draw dates, the shared amount, the grid size
 * and the count of numbers to pick. It also gives the status of the current draw and the grid
 * already played.
 */
using System;
using Newtonsoft.Json;

using Bill.Business.Services.Http;

namespace Bill.Business.Models.Jeux
{
    public class WekoHomeInfo : GenericResponse
    {
        [JsonProperty("DateTirage")]
        public DateTime NextTirage { get; set; }

        [JsonProperty("DatePrecedentTirage")]
        public DateTime PreviousTirageDate { get; set; }

        /// <summary>
        /// A double, unlike the decimal amounts in the other Weko models.
        /// </summary>
        [JsonProperty("MontantPartage")]
        public double AmountToWin { get; set; }

        [JsonProperty("TailleGrille")]
        public int GridSize { get; set; }

        /// <summary>
        /// Mapped from NombreNumeroAJouer, the number of numbers to play.
        /// </summary>
        [JsonProperty("NombreNumeroAJouer")]
        public int MaxNumber { get; set; }

        /// <summary>
        /// The JSON key is matched exactly as spelled here, SatutTirageEnCours, so it must stay in
        /// step with the server.
        /// </summary>
        [JsonProperty("SatutTirageEnCours")]
        public TirageStatus TirageStatus { get; set; }

        [JsonProperty("Grille")]
        public WekoGrid CurrentGrid { get; set; }
    }
}
