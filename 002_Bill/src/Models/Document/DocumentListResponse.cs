/*
 * Deserialization target for a document list reply: the shared GenericResponse fields plus the
 * ListeDocuments array.
 */
using System.Collections.Generic;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Models.Document
{
    public class DocumentListResponse : GenericResponse
    {
        [JsonProperty("ListeDocuments")]
        public List<Document> Documents { get; set; }
    }
}
