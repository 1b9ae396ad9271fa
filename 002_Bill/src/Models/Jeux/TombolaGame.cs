/*
 * Maps one tombola with its dates, status, prizes, challenges and bulletins, and derives display
 * strings and lists from them. Dates go through ToFormattedDate into TextResources formats. The
 * status enum drives IsDoneNotPlayed, and the two computed lists guard against null collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bill.Business.Resources;
using Bill.Utils.Extensions;
using Newtonsoft.Json;

namespace Bill.Models.Jeux
{
    public class TombolaGame
    {
        #region Enums

        /// <summary>
        /// The explicit values 1 to 6 match numeric STATUT values, so changing a number changes
        /// which server status it decodes.
        /// </summary>
        public enum TombolaState
        {
            EnCoursAvecBulletin = 1,
            FiniResultatNonDecouvert = 2,
            FiniGagnantAttenteRecuperationLot = 3,
            EnCoursSansBulletin = 4,
            FiniResultatDecouvert = 5,
            FiniNonJouer = 6
        }

        #endregion

        #region Properties

        [JsonProperty("ID")]
        public int Id { get; set; }

        /// <summary>
        /// This is the same GUID_TBL key that the play payload sends in GuidPlayedTombola.
        /// </summary>
        [JsonProperty("GUID_TBL")]
        public string Guid { get; set; }

        [JsonProperty("NOM")]
        public string Name { get; set; }

        [JsonProperty("ID_REGLEMENT")]
        public int IdRule { get; set; }

        [JsonProperty("URL_REGLEMENT")]
        public string RuleUrl { get; set; }

        [JsonProperty("FORMAT_REGLEMENT")]
        public string RuleFormat { get; set; }

        [JsonProperty("DATE_TIRAGE")]
        public DateTime DateTirage { get; set; }

        [JsonProperty("DATE_DESACTIVATION_AVANTAGE")]
        public DateTime DateDesactivationDefi { get; set; }

        [JsonIgnore]
        public string DateFormated =>
            String.Format(TextResources.Tombola_Commun_DateTirage, DateTirage.ToFormattedDate(false, true));

        [JsonIgnore]
        public string DateDesactivationFormated =>
            String.Format(TextResources.Tombola_DefiListe_DateFin, DateDesactivationDefi.ToFormattedDate(true, true));

        [JsonProperty("EST_GAGNANT")]
        public bool HasWon { get; set; }

        /// <summary>
        /// True only for status 6.
        /// </summary>
        public bool IsDoneNotPlayed => Status == TombolaState.FiniNonJouer;

        [JsonProperty("STATUT")]
        public TombolaState Status { get; set; }

        [JsonProperty("LOTS")]
        public List<Prize> Prizes { get; set; }

        [JsonProperty("DEFIS")]
        public List<Challenge> Challenges { get; set; }

        [JsonProperty("BULLETINS")]
        public List<TombolaBulletin> Bulletins { get; set; }


        [JsonIgnore]
        public List<TombolaBulletin> UnplayedBulletins
        {
            // Builds a new list on each read; a null Bulletins gives an empty list.
            get
            {
                if (Bulletins == null)
                {
                    return new List<TombolaBulletin>();
                }
                return Bulletins.Where(j => j.IsPlayed == false).ToList();
            }
        }

        [JsonIgnore]
        public List<string> BrandIconList
        {
            // When Prizes is set, the result always holds three entries: the first three BrandUrl
            // values, then empty strings as padding. One prize gives [url, "", ""], and five
            // prizes give only the first three URLs. A null Prizes gives an empty list, not three
            // blanks.
            get
            {
                if (Prizes == null)
                {
                    return new List<string>();
                }
                
                var list = Prizes.Select(j => j.BrandUrl).Take(3).ToList();
                while (list.Count < 3)
                {
                    list.Add(string.Empty);
                }

                return list;
            }
        }

        #endregion
    }
}
