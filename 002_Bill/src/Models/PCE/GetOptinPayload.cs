/*
 * Extends GenericPayload with the current fidelity card number, sent under the JSON key
 * NUMERO_CARTE_FIDELITE.
 */
using System;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.PCE
{
    public class GetOptinPayload : GenericPayload
    {
        [JsonProperty(PropertyName = "NUMERO_CARTE_FIDELITE")]
        public String FidNumber { get; set; }

        public GetOptinPayload()
        {
            // Read once at construction, so later changes to the app context are not picked up by
            // this payload.
            FidNumber = App.AppContext.FidelityCardNumber;
        }
    }
}
