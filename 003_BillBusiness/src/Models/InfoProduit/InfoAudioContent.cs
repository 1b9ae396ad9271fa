/*
 * Audio section of a product response: a flag for whether excerpts can be played, and a list of
 * tracks. Each track has a title, a disk label and an excerpt URL.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Bill.Business.Models.InfoProduit
{
    public class InfoProduitAudioContent
    {
        [JsonProperty("AvecExtrait")]
        public bool IsListenable { get; set; }

        [JsonProperty("Pistes")]
        public IList<AudioContent> AudioTracks { get; set; }
    }

    public class AudioContent
    {
        [JsonProperty("Titre")]
        public string Title { get; set; }
        [JsonProperty("Disque")]
        public string Disk { get; set; }
        [JsonProperty("UrlExtrait")]
        public string Url { get; set; }
    }
}
