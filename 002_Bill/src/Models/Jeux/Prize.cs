/*
 * Maps one tombola prize and derives the strings shown for it: quantity and name, formatted value,
 * legal text, winning numbers and a rank banner. Several display properties read WinningNumbers,
 * and its length chooses between the single and multiple wording. Texts come from TextResources
 * format strings filled in with String.Format.
 */
using System;
using System.Linq;
using Bill.Business.Resources;
using Newtonsoft.Json;

namespace Bill.Models.Jeux
{
    public class Prize
    {
        #region Properties

        [JsonProperty("NOM")]
        public string Name { get; set; }

        [JsonProperty("QUANTITE")]
        public long Quantity { get; set; }

        public string NameAndQuantity => $"{Quantity} {Name}";

        /// <summary>
        /// Appends the win count only when there are at least two winning numbers. Name "Lot" with
        /// [4, 17] gives "Lot x2"; null, empty or a single number gives just the name.
        /// </summary>
        public string NameAndQuantityWin => WinningNumbers?.Length > 1 ? $"{Name} x{WinningNumbers.Length}" : Name;

        [JsonProperty("VALEUR")]
        public string PriceValue { get; set; }

        /// <summary>
        /// PriceValue fills the resource string's format items as is, so a null value leaves them
        /// empty.
        /// </summary>
        public string FormatedPriceValue => String.Format(TextResources.Tombola_JeuxListe_ValeurLot, PriceValue);

        [JsonProperty("RANG")]
        public int Rang { get; set; }

        [JsonProperty("EST_GAGNE")]
        public bool HadWon { get; set; }

        [JsonProperty("EST_RETIRE")]
        public bool HadTake { get; set; }

        /// <summary>
        /// A JSON null is skipped, which leaves DateTime.MinValue.
        /// </summary>
        [JsonProperty("DATE_LIMITE_RETRAIT", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime LimitDate { get; set; }

        [JsonProperty("IMAGE_URL")]
        public string PictureUrl { get; set; }

        [JsonProperty("LOGO_FOURNISSEUR_URL")]
        public string BrandUrl { get; set; }

        [JsonProperty("DESCRIPTION")]
        public string Description { get; set; }

        public bool GotDescription => !String.IsNullOrWhiteSpace(Description);

        [JsonProperty("MENTIONS_LEGALES")]
        public string MentionsLegales { get; set; }

        public string MentionsLegalesParsed
        {
            // The verbatim @"\n" matches a backslash followed by n, as two characters, and each
            // match becomes Environment.NewLine. Blank or null text gives an empty string.
            get { return GotLegal ? MentionsLegales.Replace(@"\n", Environment.NewLine) : String.Empty; }
        }

        public bool GotLegal => !String.IsNullOrWhiteSpace(MentionsLegales);

        [JsonProperty("CONDITION_RETRAIT")]
        public int TypeRetrait { get; set; }

        [JsonProperty("NUMEROS_GAGNANTS")]
        public int[] WinningNumbers { get; set; }
        [JsonIgnore]
        public string WinningNumberString
        {
            get
            {
                if (WinningNumbers == null || !WinningNumbers.Any())
                {
                    return string.Empty;
                }

                // [4, 17] gives "4, 17".
                return String.Join(", ", WinningNumbers);
            }
        }

        public bool IsMultipleWin => WinningNumbers?.Length > 1;
        [JsonIgnore]
        public string WinningNumberDisplay
        {
            // HadWon is checked first, so a prize not won shows the not-won text even when numbers
            // are present. Otherwise one number uses the ticket wording, and two or more use the
            // multiple-bulletin wording.
            get
            {
                if (!HadWon)
                {
                    return TextResources.Tombola_Historique_PasGagne;
                }
                if (!IsMultipleWin)
                {
                    return String.Format(TextResources.Tombola_Resultat_Ticket, WinningNumberString);
                }
                else
                {
                    return String.Format(TextResources.Tombola_Resultat_MultipleBulletin, WinningNumberString);
                }
            }
        }

        public bool HadWonAndNotTake => HadWon && !HadTake;
        public string BannerText
        {
            get
            {
                // Ranks 1 to 3 get their own banner; any other rank, 0 or negative included, gets
                // the generic one.
                switch (Rang)
                {
                    case 1:
                        return TextResources.Tombola_Historique_Gagne1erLot;
                    case 2:
                        return TextResources.Tombola_Historique_Gagne2emeLot;
                    case 3:
                        return TextResources.Tombola_Historique_Gagne3emeLot;
                    default:
                        return TextResources.Tombola_Historique_GagneGeneriqueLot;
                }
            }
        }
        #endregion
    }
}
