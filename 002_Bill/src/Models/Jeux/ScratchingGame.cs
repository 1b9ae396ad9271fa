/*
 * Maps one scratch game with its rule link and card list, and takes its picture from the first
 * card's provider logo.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Bill.Models.Jeux
{
    public class ScratchingGame
    {
        [JsonProperty("LIBELLE_JEU")]
        public string Name { get; set; }

        [JsonProperty("ID_JEU")]
        public string Id { get; set; }

        [JsonProperty("ID_REGLEMENT")]
        public int IdRule { get; set; }

        [JsonProperty("FORMAT_REGLEMENT")]
        public string RuleFormat { get; set; }

        [JsonProperty("VIGNETTES")]
        public List<ScratchingCard> CardList { get; set; }

        [JsonProperty("URL_REGLEMENT")]
        public string RuleUrl { get; set; }

        public string PictureUrl
        {
            get
            {
                // CardList must not be null, because Any throws on null. An empty list yields an
                // empty string.
                if (CardList.Any())
                {
                    return CardList.First().ProviderImageUrl;
                }

                return string.Empty;
            }
        }
    }
}
