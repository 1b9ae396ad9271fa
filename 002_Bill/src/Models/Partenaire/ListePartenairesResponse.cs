/*
 * Reads a titled partner list from TITRE and ITEMS; Newtonsoft.Json fills the private setters
 * because of the JsonProperty attributes.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Bill.Business.Models.Partenaire
{
    public class ListePartenairesResponse
    {
        [JsonProperty("TITRE")]
        public string Libelle { get; private set; }

        [JsonProperty("ITEMS")]
        public List<PartenaireResponse> Partenaires { get; private set; }
    }
}
