/*
 * Deserializes a banner list, filling Banners from the JSON array "Bannieres" alongside the
 * GenericResponse fields.
 */
using System.Collections.Generic;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.Banners
{
    public class BannerListResponse : GenericResponse
    {
        [JsonProperty("Bannieres")]
        public List<BannerResponse> Banners { get; set; }
    }
}
