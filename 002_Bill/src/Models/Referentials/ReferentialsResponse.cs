/*
 * Top-level referential payload that joins the service list, the store referential and the client
 * referential in one GenericResponse.
 */
using System.Collections.Generic;

using Bill.Business.Services.Http;

using Newtonsoft.Json;

using MyBill = Bill.Business.Models;

namespace Bill.Models.Referentials
{
    public class ReferentialsResponse : GenericResponse
    {
        /// <summary>
        /// The alias reaches Bill.Business.Models.Services even though this property is also named
        /// Services.
        /// </summary>
        [JsonProperty("ListeServices")]
        public List<MyBill.Services.ListeServicesItem> Services { get; set; }

        [JsonProperty("Magasin")]
        public ReferentialMagasin Magasin { get; set; }

        [JsonProperty("Client")]
        public ReferentialClient Compte { get; set; }
    }
}
