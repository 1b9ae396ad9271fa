/*
 * Carries the last name, first name and optional birth date sent to check whether a client already
 * exists. The keys match those CreationCardPayload uses for the same data, and with Json.NET
 * defaults a null birth date is written as JSON null.
 */
using System;
using Newtonsoft.Json;

namespace Bill.Models.Compte.FidelityCardCreation
{
    public class CheckClientExistencyPayload
    {
        [JsonProperty("Nom")]
        public string LastName { get; set; }

        [JsonProperty("Prenom")]
        public string FirstName { get; set; }

        [JsonProperty("DateNaissance")]
        public DateTime? BirthDate { get; set; }

        public CheckClientExistencyPayload()
        {
        }
    }
}
