/*
 * Describes one document returned by the server: service code, format, title, content URL,
 * document code and version, all kept as strings exactly as received.
 */
using System;
using Newtonsoft.Json;

namespace Bill.Models.Document
{
    public class Document
    {
        [JsonProperty("CODE_SERVICE")]
        public string CodeService { get; set; }

        [JsonProperty("FORMAT_DOC")]
        public string Format { get; set; }

        [JsonProperty("TITRE_DOC")]
        public string Title { get; set; }

        [JsonProperty("URL_CONTENU")]
        public string Url { get; set; }

        [JsonProperty("CODE_DOC")]
        public string CodeDoc { get; set; }

        [JsonProperty("NO_VERSION")]
        public string Version { get; set; }
    }
}
