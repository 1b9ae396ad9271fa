/*
 * Groups what the offers screen loads in one reply: the active offers, the offers still activable
 * and a banner, on top of the GenericResponse fields.
 */
using System.Collections.Generic;
using Bill.Models.Home;
using Bill.Business.Services.Http;
using Newtonsoft.Json;
using Bill.Business.Models.Avantages;

namespace Bill.Models.Avantages
{
    public class AvantagesInfoResponse : GenericResponse
    {
        [JsonProperty("BonsActifs")]
        public List<AvantageResponse> AvantagesActivated { get; set; }

        [JsonProperty("BonsActivables")]
        public List<AvantageResponse> AvantagesActivable { get; set; }

        [JsonProperty("Banniere")]
        public BannerResponse Banner { get; set; }
    }
}
