/*
 * Full product response that adds an EAN and optional audio and video sections to the base fields.
 * The IsAudio and IsVideo flags are set only by whether each section object is present.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.InfoProduit
{
    public class InfoProduitDetails : InfoProduitBase
    {
        [JsonProperty("Ean")]
        public string Ean { get; set; }

        /// <summary>
        /// A null Ean still gives "Ref : ", because interpolation writes null as an empty string.
        /// </summary>
        [JsonIgnore]
        public string EanDisplay => $"Ref : {Ean}";

        [JsonProperty("Audio")]
        public InfoProduitAudioContent AudioContent { get; set; }

        /// <summary>
        /// True whenever the Audio object is present, even when its IsListenable flag is false.
        /// </summary>
        [JsonIgnore]
        public bool IsAudio => AudioContent != null;

        [JsonProperty("Video")]
        public InfoProduitVideoContent VideoContent { get; set; }

        [JsonIgnore]
        public bool IsVideo => VideoContent != null;
    }
}
