/*
 * Request body selecting a legal document category, sent as a plain integer.
 */
using System;
using Newtonsoft.Json;

namespace Bill.Business.Models.InfoLegales
{
    public class InformationsLegalesPayload
    {
        public InformationsLegalesPayload(TypeDocument typeDocument)
        {
            // The enum is cast to int so the JSON carries the number; for example CDPApp sends
            // typeDocument 3.
            Type = (int)typeDocument;
        }
        [JsonProperty("typeDocument")]
        public int Type { get; set; }

        public enum TypeDocument
        {
            CGUApp = 1,
            CGUCarte = 2,
            CDPApp = 3,
            CDPCarte = 4,
            Others = 5
        }
    }
}
