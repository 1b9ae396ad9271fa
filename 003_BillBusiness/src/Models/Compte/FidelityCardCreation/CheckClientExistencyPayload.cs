/*
 * Request carrying last name, first name, optional birth date and country code, and a response
 * adding one boolean, read from "ClientExiste", to the GenericResponse fields.
 */
using System;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.Compte.FidelityCardCreation
{
    public class CheckClientExistencyPayload
    {
        [JsonProperty("Nom")]
        public string LastName { get; set; }

        [JsonProperty("Prenom")]
        public string FirstName { get; set; }

        /// <summary>
        /// Nullable, so an unset birth date is serialized as JSON null rather than
        /// DateTime.MinValue.
        /// </summary>
        [JsonProperty("DateNaissance")]
        public DateTime? BirthDate { get; set; }

        [JsonProperty("PaysCode")]
        public string CountryCode { get; set; }
    }

    public class CheckClientExistencyResponse : GenericResponse
    {
        [JsonProperty("ClientExiste")]
        public bool IsExistingClient { get; set; }
    }
}
