/*
 * Builds the request body that books one appointment. It names the concept and the calendar, and
 * nests three objects: the customer's contact details, the chosen service with its date and
 * comment, and extra vehicle details. Every field, including the date, the mileage and the
 * first-registration date, is a string sent exactly as the caller sets it, so formatting is the
 * caller's job.
 */
using Newtonsoft.Json;
namespace Bill.Business.Models.PriseRendezVous
{
    public class RendezVousPayload
    {
        [JsonProperty("IdConcept")] public string IdConcept { get; set; }

        [JsonProperty("IdCalendrier")] public string IdCalendrier { get; set; }

        [JsonProperty("Coordonnees")] public CoordonneesPayload Coordonnees { get; set; }

        [JsonProperty("Prestation")] public PrestationPayload Prestation { get; set; }

        [JsonProperty("ComplementInformation")]
        public ComplementInformationPayload ComplementInformation { get; set; }

        public class ComplementInformationPayload
        {
            [JsonProperty("Immatriculation")] public string Immatriculation { get; set; }

            [JsonProperty("MarqueModele")] public string MarqueModele { get; set; }

            [JsonProperty("MarqueDePneu")] public string MarqueDePneu { get; set; }

            [JsonProperty("DateDeMiseEnCirculation")]
            public string DateDeMiseEnCirculation { get; set; }

            [JsonProperty("KilometrageActuel")] public string KilometrageActuel { get; set; }
        }

        public class CoordonneesPayload
        {
            [JsonProperty("Nom")] public string Name { get; set; }

            [JsonProperty("Prenom")] public string FirstName { get; set; }

            [JsonProperty("Email")] public string Email { get; set; }

            [JsonProperty("TelephonePortable")] public string MobileNumber { get; set; }

            [JsonProperty("TelephoneFix")] public string PhoneNumber { get; set; }

            [JsonProperty("Ville")] public string City { get; set; }

            [JsonProperty("CodePostal")] public string PostalCode { get; set; }
        }

        public class PrestationPayload
        {
            [JsonProperty("Id")] public string Id { get; set; }
            /// <summary>
            /// Unlike the slot-query payload, this date is not formatted here; whatever string the
            /// caller assigns is sent unchanged.
            /// </summary>
            [JsonProperty("Date")] public string Date { get; set; }
            [JsonProperty("Commentaire")] public string Commentaire { get; set; }
        }
    }
}
