/*
 * Maps the server's available appointment slots. Newtonsoft.Json parses each JSON key under
 * RendezVousDisponible into a DateTime dictionary key for one day, and that key holds the day's
 * opening text and its bookable times.
 */
using System;
using System.Collections.Generic;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.PriseRendezVous.PrestationDateAndTime
{
    public class PrestationDateAndTimeSelectionResponse : GenericResponse
    {
        [JsonProperty("RendezVousDisponible")]
        public Dictionary<DateTime, PrestationDateInfoResponse> TimeAvailabilityByDate { get; set; }
    }

    public class PrestationDateInfoResponse
    {
        [JsonProperty("InfoOuverture")]
        public string TimeInfo { get; set; }

        [JsonProperty("Horaires")]
        public List<PrestationTimeResponse> AvailableDateTime { get; set; }
    }

    public class PrestationTimeResponse
    {
        [JsonProperty("DateHeure")]
        public DateTime AvailableDateTime { get; set; }
    }
}
