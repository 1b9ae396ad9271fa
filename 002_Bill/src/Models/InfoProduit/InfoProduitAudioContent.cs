/*
 * Maps a product's audio block: a flag read from AVEC_EXTRAIT and a list of tracks, each with a
 * title, a disc label and a sample URL.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Bill.Models.InfoProduit
{
    public class InfoProduitAudioContent
    {
        [JsonProperty("AVEC_EXTRAIT")]
        public bool IsListenable { get; set; }

        [JsonProperty("PISTES")]
        public IList<AudioContent> AudioTracks { get; set; }
    }

    public class AudioContent
    {
        [JsonProperty("TITRE")]
        public string Title { get; set; }

        [JsonProperty("DISQUE")]
        public string Disk { get; set; }

        [JsonProperty("URL_EXTRAIT")]
        public string Url { get; set; }
    }
}
