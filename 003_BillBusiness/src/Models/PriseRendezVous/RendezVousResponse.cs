/*
 * Maps the server's confirmation of a booked appointment: its id, start time, duration text,
 * provider name, address parts, coordinates and ICS text. The JSON key for latitude is Lattitude,
 * and the attribute must keep that exact spelling to bind. Missing coordinates read as 0.
 */
using System;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.PriseRendezVous
{
    public class RendezVousResponse : GenericResponse
    {
        [JsonProperty("IdRendezVous")] public string IdRendezVous { get; set; }
        [JsonProperty("DateDebut")] public DateTime DateDebut { get; set; }
        [JsonProperty("Duree")] public string Duree { get; set; }
        [JsonProperty("LibellePrestataire")] public string LibellePrestataire { get; set; }
        [JsonProperty("Rue")] public string Rue { get; set; }
        [JsonProperty("CodePostal")] public string CodePostal { get; set; }
        [JsonProperty("Ville")] public string Ville { get; set; }
        [JsonProperty("Lattitude")] public double Lattitude { get; set; }
        [JsonProperty("Longitude")] public double Longitude { get; set; }
        [JsonProperty("ICS")] public string IcsString { get; set; }
    }
}
