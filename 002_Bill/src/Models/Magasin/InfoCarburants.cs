/*
 * Fuel price block: a subtitle and a list of fuels, each with a title, price text and a hex colour
 * turned into a Xamarin.Forms colour.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Bill.Models.Magasin
{
    public class InfoCarburants
    {
        [JsonProperty(PropertyName = "SOUS_TITRE_RELEVE")]
        public string Infos { get; set; }
        
        [JsonProperty(PropertyName = "CARBURANTS")]
        public List<Carburant> Carburants { get; set; }
    }

    public class Carburant
    {
        [JsonProperty(PropertyName = "TITRE")]
        public string Titre { get; set; }

        /// <summary>
        /// Kept as text as received; nothing is parsed here.
        /// </summary>
        [JsonProperty(PropertyName = "PRIX")]
        public string Prix { get; set; }

        [JsonProperty(PropertyName = "COULEUR")]
        public string ColorStr { get; set; }

        /// <summary>
        /// Parsed again from the COULEUR hex string on every read.
        /// </summary>
        public Xamarin.Forms.Color Color => Xamarin.Forms.Color.FromHex(this.ColorStr);
    }
}
