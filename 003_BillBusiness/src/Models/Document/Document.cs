/*
 * Describes one document by service code, format, title, content link, document code and version,
 * all strings, plus a response that wraps them as the "ListeDocuments" array.
 */
using System;
using System.Collections.Generic;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.Document
{
    public class Document
    {
        [JsonProperty("CodeService")]
        public string CodeService { get; set; }
        [JsonProperty("FormatDoc")]
        public string Format { get; set; }
        [JsonProperty("TitreDoc")]
        public string Title { get; set; }
        [JsonProperty("UrlContenu")]
        public string Url { get; set; }
        [JsonProperty("CodeDoc")]
        public string CodeDoc { get; set; }
        [JsonProperty("NoVersion")]
        public string Version { get; set; }
    }

    public class DocumentListResponse : GenericResponse
    {
        [JsonProperty("ListeDocuments")]
        public List<Document> Documents { get; set; }
    }
}
