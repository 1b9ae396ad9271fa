/*
 * Builds the request body that asks for the available dates and times of one service at one
 * concept, starting from a given day. The constructor fixes all four values in getter-only
 * properties, which Newtonsoft.Json still serializes under the keys shown. The start date is sent
 * as text holding only year, month and day, so any time of day is dropped.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace Bill.Business.Models.PriseRendezVous.PrestationDateAndTime
{
    public class PrestationDateAndTimeSelectionPayload
    {
        [JsonProperty("idConcept")]
        public string IdConcept { get; }

        [JsonProperty("idPrestation")]
        public string IdPrestation { get; }

        [JsonProperty("dateDebut")]
        public string StartDate { get; }

        [JsonProperty("estCalendrier")]
        public bool IsStrictFirstDateRequired { get; }
    

        public PrestationDateAndTimeSelectionPayload(string idConcept, string idPrestation, DateTime startDate, bool isStrictFirstDateRequired)
	    {
	        IdConcept = idConcept;
	        IdPrestation = idPrestation;
	        // The "/" is culture-sensitive, so the invariant culture keeps the separator as "/"
	        // on all locales.
	        StartDate = startDate.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
	        IsStrictFirstDateRequired = isStrictFirstDateRequired;
        }
    }
}
