/*
 * Request body carrying ID_MAGASIN, copied once at construction from the current magasin in the
 * app context, or null when none is set.
 */
using Bill.Business.Services.Http;
using Newtonsoft.Json;
using System;

namespace Bill.Models.Document
{
    public class DocumentsPayload : GenericPayload
    {
        [JsonProperty(PropertyName = "ID_MAGASIN")]
        public string IdMagasin { get; set; }

        public DocumentsPayload() : base()
        {
            IdMagasin = App.AppContext.CurrentMagasin?.Id;
        }
    }
}
