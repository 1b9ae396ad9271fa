/*
 * Maps a reply holding a label and a list of string choices, bound from the Libelle and Choix
 * keys.
 */
using System.Collections.Generic;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.PriseRendezVous.Pneus
{
    public class PneusResponse : GenericResponse
    {

        [JsonProperty("Libelle")] public string Libelle { get; set; }

        [JsonProperty("Choix")] public List<string> Choix { get; set; }
    }
}
