/*
 * Adds an EAN and optional audio and video blocks to the base product fields. Whether each block
 * is present alone decides IsAudio and IsVideo.
 */
using Newtonsoft.Json;

namespace Bill.Models.InfoProduit
{
    public class InfoProduitDetails : InfoProduitBase
    {
        [JsonProperty("EAN")]
        public string Ean { get; set; }

        [JsonProperty("AUDIO")]
        public InfoProduitAudioContent AudioContent { get; set; }

        [JsonProperty("VIDEO")]
        public InfoProduitVideoContent VideoContent { get; set; }

        /// <summary>
        /// A null Ean still yields the bare prefix.
        /// </summary>
        [JsonIgnore]
        public string EanDisplay => "Ref : " + Ean;

        [JsonIgnore]
        public bool IsAudio => AudioContent != null;

        [JsonIgnore]
        public bool IsVideo => VideoContent != null;
    }
}
