/*
 * Root of the market response: the offer groups, whether the offers tab shows, and CR as sent.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Bill.Business.Models.Marche
{
    public class Marche
    {
        public Marche() { }
        
        [JsonProperty("OFFRES")]
        public IList<Offre> Offers { get; set; }

        [JsonProperty("AFFICHAGE_ONGLET_OFFRES")]
        public bool ShowOffersTab { get; set; }

        [JsonProperty("CR")]
        public int CR { get; set; }
    }
}
