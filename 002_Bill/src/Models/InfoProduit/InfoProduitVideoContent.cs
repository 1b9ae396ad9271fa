/*
 * Maps a product's video block: an extract flag and a list of parts, from which one playable URL
 * is picked.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Linq;

namespace Bill.Models.InfoProduit
{
    public class InfoProduitVideoContent
    {
        [JsonProperty("AVEC_EXTRAIT")]
        public bool IsListenable { get; set; }

        /// <summary>
        /// Returns the first part whose QualityFactor is exactly the string "720". It is null when
        /// Parts is null or no part matches, even if parts of other qualities exist.
        /// </summary>
        public string Url => Parts?.FirstOrDefault(p => p.QualityFactor == "720")?.Url ?? null;

        [JsonProperty("PARTIES")]
        public IList<VideoContent> Parts { get; set; }
    }

    public class VideoContent
    {
        [JsonProperty("TITRE")]
        public string Title { get; set; }

        [JsonProperty("INDEX")]
        public int Index { get; set; }

        [JsonProperty("FACTEUR_QUALITE")]
        public string QualityFactor { get; set; }

        [JsonProperty("URL_EXTRAIT")]
        public string Url { get; set; }
    }
}
