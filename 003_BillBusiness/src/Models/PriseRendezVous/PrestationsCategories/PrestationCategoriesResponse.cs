/*
 * Maps the service categories returned for a concept. Each category has an id, a title, an
 * external id and an icon type, all kept as strings, and the list stays null when its key is
 * missing.
 */
using System.Collections.Generic;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.PriseRendezVous.PrestationsCategories
{
    public class PrestationCategoriesResponse : GenericResponse
    {
        [JsonProperty("ListCategoriePrestations")] public List<PrestationCategorie> ListCategoriePrestations { get; set; }
    }

    public class PrestationCategorie : GenericResponse
    {
        [JsonProperty("Id")] public string Id { get; set; }
        [JsonProperty("Libelle")] public string Title { get; set; }

        [JsonProperty("ExternId")] public string ExternId { get; set; }
        [JsonProperty("IconType")] public string IconType { get; set; }
    }
}
