/*
 * Models for tombola games and the request bodies that play them. TombolaListResponse wraps the
 * games. Each TombolaGame carries its status, prizes, challenges and bulletins, and two computed
 * lists: the unplayed bulletins and exactly three brand logo slots. Prizes and challenges use
 * NullValueHandling.Ignore on some value-type fields so that null JSON values leave defaults in
 * place. TombolaPlayPayload reuses the GuidTbl key that games are identified by, and
 * TombolaRevealSignalPayload sends a game id string.
 */
using Bill.Business.Services.Http;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Bill.Business.Models.Jeux
{
    public class TombolaListResponse : GenericResponse
    {
        [JsonProperty("Jeux")]
        public List<TombolaGame> Jeux { get; set; }
    }

    public class TombolaGame
    {
        /// <summary>
        /// Numbering starts at 1 and runs on implicitly: FiniResultatNonDecouvert is 2 and
        /// FiniNonJouer is 6. A JSON Statut of 4 therefore means EnCoursSansBulletin.
        /// </summary>
        public enum TombolaState
        {
            EnCoursAvecBulletin = 1,
            FiniResultatNonDecouvert,
            FiniGagnantAttenteRecuperationLot,
            EnCoursSansBulletin,
            FiniResultatDecouvert,
            FiniNonJouer
        }

        [JsonProperty("Id")]
        public int Id { get; set; }

        /// <summary>
        /// Kept as a string under GuidTbl, the same key that TombolaPlayPayload uses to name the
        /// game being played.
        /// </summary>
        [JsonProperty("GuidTbl")]
        public string Guid { get; set; }

        [JsonProperty("Nom")]
        public string Name { get; set; }

        [JsonProperty("IdReglement")]
        public int IdRegulation { get; set; }

        [JsonProperty("UrlReglement")]
        public string RegulationUrl { get; set; }

        [JsonProperty("FormatReglement")]
        public string RegulationFormat { get; set; }

        [JsonProperty("DateTirage")]
        public DateTime DateTirage { get; set; }

        /// <summary>
        /// Maps the DateDesactivationAvantage key despite the property's different name.
        /// </summary>
        [JsonProperty("DateDesactivationAvantage")]
        public DateTime DateDesactivationDefi { get; set; }

        [JsonProperty("EstGagnant")]
        public bool HasWon { get; set; }

        [JsonProperty("Statut")]
        public TombolaState Status { get; set; }

        /// <summary>
        /// The three lists are nullable and may be absent; the computed properties below guard
        /// against null before reading them.
        /// </summary>
        [JsonProperty("Lots")]
        public List<Prize>? Prizes { get; set; }

        [JsonProperty("Defis")]
        public List<Challenge>? Challenges { get; set; }

        [JsonProperty("Bulletins")]
        public List<TombolaBulletin>? Bulletins { get; set; }

        /// <summary>
        /// Builds a new list on each read of the bulletins whose IsPlayed is false, and returns an
        /// empty list when Bulletins is null.
        /// </summary>
        [JsonIgnore]
        public List<TombolaBulletin> UnplayedBulletins
        {
            get
            {
                if(Bulletins == null)
                    return new List<TombolaBulletin>();

                return Bulletins.Where(j => j.IsPlayed == false).ToList();
            }
        }
        /// <summary>
        /// Takes the BrandUrl of the first three prizes and pads with empty strings up to three
        /// entries. For example, one prize gives its logo followed by two empty strings, and five
        /// prizes give the first three logos. When Prizes is null, the list is empty rather than
        /// three slots.
        /// </summary>
        [JsonIgnore]
        public List<string> BrandIconList
        {
            get
            {
                if(Prizes == null)
                    return new List<string>();

                // A prize whose BrandUrl is null contributes a null entry, not an empty string.
                var brandlist = Prizes.Select(j => j.BrandUrl).Take(3).ToList();
                while(brandlist.Count < 3)
                    brandlist.Add(string.Empty);

                return brandlist;
            }
        }
    }

    public class TombolaBulletin
    {
        [JsonProperty("Id")]
        public string Id { get; set; }
        [JsonProperty("EstJoue")]
        public bool IsPlayed { get; set; }
        [JsonProperty("Numero")]
        public int Number { get; set; }
        /// <summary>
        /// An integer here, while TombolaGame.Guid and TombolaBulletin.Id are strings.
        /// </summary>
        [JsonProperty("IdDefi")]
        public int ChallengeId { get; set; }
        /// <summary>
        /// Prefixes the number with N°; for example, Number 7 displays as N°7.
        /// </summary>
        [JsonIgnore]
        public string NumberDisplay => $"N°{Number}";
    }

    public class Challenge
    {
        [JsonProperty("Id")]
        public int Id { get; set; }
        [JsonProperty("Titre")]
        public string Title { get; set; }
        [JsonProperty("SousTitre")]
        public string SubTitle { get; set; }
        [JsonProperty("Description")]
        public string Description { get; set; }
        /// <summary>
        /// Mapped from the CompteurRealises key; it is read alongside CompteurMax.
        /// </summary>
        [JsonProperty("CompteurRealises")]
        public int CompteurRealises { get; set; }
        /// <summary>
        /// A null CompteurMax in the JSON is skipped, so the property stays 0 instead of failing
        /// conversion.
        /// </summary>
        [JsonProperty("CompteurMax", NullValueHandling = NullValueHandling.Ignore)]
        public int CompteurMax { get; set; }
    }

    public class Prize
    {
        [JsonProperty("Nom")]
        public string Name { get; set; }
        [JsonProperty("Quantite")]
        public long Quantity { get; set; }
        [JsonProperty("ValeurNumerique")]
        public decimal PriceValue { get; set; }
        [JsonProperty("Rang")]
        public int Rang { get; set; }
        [JsonProperty("EstGagne")]
        public bool HadWon { get; set; }
        [JsonProperty("EstRetire")]
        public bool HadTake { get; set; }
        /// <summary>
        /// A null DateLimiteRetrait is skipped, leaving the default DateTime rather than a failed
        /// conversion.
        /// </summary>
        [JsonProperty("DateLimiteRetrait", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime LimitDate { get; set; }
        [JsonProperty("ImageUrl")]
        public string PictureUrl { get; set; }
        [JsonProperty("LogoFournisseurUrl")]
        public string BrandUrl { get; set; }
        [JsonProperty("Description")]
        public string Description { get; set; }
        /// <summary>
        /// False when Description is null, empty or only whitespace.
        /// </summary>
        public bool GotDescription => !(string.IsNullOrWhiteSpace(Description));
        [JsonProperty("MentionsLegales")]
        public string MentionsLegales { get; set; }
        /// <summary>
        /// The integer from ConditionRetrait is kept raw, with no enum mapping.
        /// </summary>
        [JsonProperty("ConditionRetrait")]
        public int TypeRetrait { get; set; }
        [JsonProperty("NumerosGagnants")]
        public int[] WinningNumbers { get; set; }
    }

    public class TombolaPlayPayload
    {
        /// <summary>
        /// Sent under BulletinsAJouer as strings, the same type as TombolaBulletin.Id.
        /// </summary>
        [JsonProperty("BulletinsAJouer")]
        public List<string> BulletinsToPlay { get; set; }
        [JsonProperty("GuidTbl")]
        public string GuidPlayedTombola { get; set; }
    }

    public class TombolaRevealSignalPayload
    {
        [JsonProperty("IdJeu")]
        public string IdJeu { get; set; }
    }
}
