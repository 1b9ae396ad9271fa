/*
 * Titled list of partners read from JSON; private setters mean only deserialization fills it.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Bill.Business.Models.Partenaire
{
    public class ListePartenaires
    {
        [JsonProperty("TITRE")]
        public string Libelle { get; private set; }

        [JsonProperty("ITEMS")]
        public List<Partenaire> Partenaires { get; private set; }
    }
}
