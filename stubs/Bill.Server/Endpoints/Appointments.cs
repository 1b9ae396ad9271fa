// Stands in for the chain's backend: appointment booking at a store's service (categories, services, free slots, client data,
// tyre brands, booking) and the customer's appointments (list, cancel).
using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;
using Bill.Server.Server;

namespace Bill.Server.Endpoints
{
    /// <summary>
    /// PriseRdvAuto/RecupererCategoriesPrestations (idConcept -> ListCategoriePrestations), RecupererPrestations (idConcept,
    /// idCategoriePrestation -> ListePrestation), RecupererRdvDisponible (idConcept, idPrestation, dateDebut yyyy/MM/dd,
    /// estCalendrier -> RendezVousDisponible: date -> InfoOuverture, Horaires [DateHeure]), RecupererDonneesClient
    /// (AccountPersonalDataResponse of the card), RecupererListePneu (Libelle, Choix), CreerRendezVousClient
    /// (RendezVousPayload -> RendezVousResponse; CR 121 slot taken, 122 slot not offered), RecupererRendezVousClient
    /// (RendezVousAVenir, RendezVousPasses) and AnnulerRendezVous (idPrestataire, idRendezVous; CR 123 when it cannot be
    /// cancelled). Refusals are HTTP 400 with CR/MSGERR. Data/appointments.json.
    /// </summary>
    public class Appointments : IEndpointArea
    {
        private const string DataName = "appointments";

        public void Register(Routes routes)
        {
            routes.Add("PriseRdvAuto/RecupererCategoriesPrestations", Categories);
            routes.Add("PriseRdvAuto/RecupererPrestations", Services);
            routes.Add("PriseRdvAuto/RecupererRdvDisponible", FreeSlots);
            routes.Add("PriseRdvAuto/RecupererDonneesClient", ClientData);
            routes.Add("PriseRdvAuto/RecupererListePneu", Tyres);
            routes.Add("PriseRdvAuto/CreerRendezVousClient", Book);
            routes.Add("PriseRdvAuto/RecupererRendezVousClient", MyAppointments);
            routes.Add("PriseRdvAuto/AnnulerRendezVous", Cancel);
        }

        private static string Owner(Call call) => AccountState.Card(call) ?? "appareil:" + call.Session.MobileId;

        private static JsonObject Concept(Call call, string id)
        {
            return id == null ? null : AccountState.Data(call, DataName)["Concepts"]?[id] as JsonObject;
        }

        private static IResult UnknownConcept() => AccountState.Refuse(91, "Ce service ne propose pas de prise de rendez-vous.", null, 404);

        private static object Categories(Call call)
        {
            var concept = Concept(call, call.Arg("idConcept"));
            return concept == null ? UnknownConcept()
                : Envelope.Ok(new JsonObject { ["ListCategoriePrestations"] = concept["Categories"]?.DeepClone() });
        }

        private static IEnumerable<(string Category, JsonObject Service)> AllServices(JsonObject concept)
        {
            return ((JsonObject)concept["Prestations"]).SelectMany(c => ((JsonArray)c.Value).OfType<JsonObject>().Select(s => (c.Key, s)));
        }

        private static object Services(Call call)
        {
            var concept = Concept(call, call.Arg("idConcept"));
            if (concept == null)
            {
                return UnknownConcept();
            }
            var list = new JsonArray();
            foreach (var (category, service) in AllServices(concept))
            {
                if (category == call.Arg("idCategoriePrestation"))
                {
                    var copy = (JsonObject)service.DeepClone();
                    copy.Remove("Garantie");
                    list.Add(copy);
                }
            }
            return Envelope.Ok(new JsonObject { ["ListePrestation"] = list });
        }

        private static int Minutes(JsonObject service) => int.TryParse(((string)service["Duree"])?.Split(' ')[0], out var minutes) ? minutes : 30;

        /// <summary>Every booked appointment of the concept, whoever booked it: (start, end).</summary>
        private static List<(DateTime Start, DateTime End)> Booked(Call call, JsonObject concept, string conceptId)
        {
            var booked = new List<(DateTime, DateTime)>();
            var accounts = AccountState.Data(call, DataName)["Comptes"] as JsonObject;
            foreach (var state in accounts?.Select(a => a.Value).OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
            {
                foreach (var appointment in (state["RendezVous"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                {
                    if ((string)appointment["IdConcept"] != conceptId || (bool?)appointment["Annule"] == true)
                    {
                        continue;
                    }
                    var start = AccountState.DateOf(appointment["DateDebut"]) ?? DateTime.MinValue;
                    var service = AllServices(concept).Select(s => s.Service).FirstOrDefault(s => (string)s["Id"] == (string)appointment["IdPrestation"]);
                    booked.Add((start, start.AddMinutes(service == null ? 30 : Minutes(service))));
                }
            }
            return booked;
        }

        /// <summary>The free starts of a day for a service of the given length: inside the opening ranges, in the future, not overlapping a booking.</summary>
        private static List<DateTime> FreeStarts(JsonObject concept, DateTime day, int minutes, List<(DateTime Start, DateTime End)> booked)
        {
            var starts = new List<DateTime>();
            var hours = concept["Horaires"]?[((int)day.DayOfWeek).ToString(CultureInfo.InvariantCulture)] as JsonObject;
            var step = (int?)concept["PasMinutes"] ?? 30;
            foreach (var range in (hours?["Plages"] as JsonArray)?.Select(r => (string)r) ?? Enumerable.Empty<string>())
            {
                var parts = range.Split('-');
                var open = day.Date + TimeSpan.Parse(parts[0], CultureInfo.InvariantCulture);
                var close = day.Date + TimeSpan.Parse(parts[1], CultureInfo.InvariantCulture);
                for (var start = open; start.AddMinutes(minutes) <= close; start = start.AddMinutes(step))
                {
                    var end = start.AddMinutes(minutes);
                    if (start > DateTime.Now && !booked.Any(b => b.Start < end && start < b.End))
                    {
                        starts.Add(start);
                    }
                }
            }
            return starts;
        }

        private static object FreeSlots(Call call)
        {
            var conceptId = call.Arg("idConcept");
            var concept = Concept(call, conceptId);
            if (concept == null)
            {
                return UnknownConcept();
            }
            var service = AllServices(concept).Select(s => s.Service).FirstOrDefault(s => (string)s["Id"] == call.Arg("idPrestation"));
            if (service == null)
            {
                return AccountState.Refuse(91, "Cette prestation n'est plus proposée.", null, 404);
            }
            var text = (call.Arg("dateDebut") ?? string.Empty).Replace('-', '/').Replace('.', '/');
            var first = DateTime.TryParseExact(text, "yyyy/MM/dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var asked) ? asked : DateTime.Today;
            if (first < DateTime.Today)
            {
                first = DateTime.Today;
            }
            var strict = bool.TryParse(call.Arg("estCalendrier"), out var isCalendar) && isCalendar;
            var booked = Booked(call, concept, conceptId);
            var minutes = Minutes(service);
            if (!strict)
            {
                // The first screen starts on the first day that has a free slot (within two months).
                for (var i = 0; i < 60 && FreeStarts(concept, first, minutes, booked).Count == 0; i++)
                {
                    first = first.AddDays(1);
                }
            }
            var days = new JsonObject();
            for (var i = 0; i < ((int?)concept["JoursAffiches"] ?? 7); i++)
            {
                var day = first.AddDays(i);
                var slots = new JsonArray();
                foreach (var start in FreeStarts(concept, day, minutes, booked))
                {
                    slots.Add(new JsonObject { ["DateHeure"] = AccountState.Date(start) });
                }
                days[AccountState.Date(day)] = new JsonObject
                {
                    ["InfoOuverture"] = (string)concept["Horaires"]?[((int)day.DayOfWeek).ToString(CultureInfo.InvariantCulture)]?["Info"],
                    ["Horaires"] = slots
                };
            }
            return Envelope.Ok(new JsonObject { ["RendezVousDisponible"] = days });
        }

        private static object ClientData(Call call)
        {
            var person = call.Account?["InfosPerso"] as JsonObject;
            var answer = new JsonObject();
            if (person != null)
            {
                foreach (var field in new[] { "CiviliteCode", "Prenom", "Nom", "DateNaissance", "AdresseNumero", "Adresse", "AdresseComplement", "CodePostal", "Ville", "PaysCode", "Email", "TelephonePortable", "TelephoneFixe", "TypeHabitationCode" })
                {
                    if (person[field] != null)
                    {
                        answer[field] = person[field].DeepClone();
                    }
                }
            }
            return Envelope.Ok(answer);
        }

        private static object Tyres(Call call)
        {
            var concept = Concept(call, call.Arg("idConcept"));
            return concept == null ? UnknownConcept() : Envelope.Ok((JsonObject)concept["Pneus"]);
        }

        private static object Book(Call call)
        {
            var conceptId = call.Arg("IdConcept");
            var concept = Concept(call, conceptId);
            if (concept == null)
            {
                return UnknownConcept();
            }
            var serviceId = (string)call.Body["Prestation"]?["Id"];
            var found = AllServices(concept).FirstOrDefault(s => (string)s.Service["Id"] == serviceId);
            var start = AccountState.ParseDate((string)call.Body["Prestation"]?["Date"]);
            if (found.Service == null || start == null)
            {
                return AccountState.Refuse(122, "Ce créneau n'est pas proposé. Choisissez un autre horaire.");
            }
            var minutes = Minutes(found.Service);
            var booked = Booked(call, concept, conceptId);
            if (booked.Any(b => b.Start < start.Value.AddMinutes(minutes) && start.Value < b.End))
            {
                return AccountState.Refuse(121, "Ce créneau vient d'être réservé. Choisissez un autre horaire.");
            }
            if (!FreeStarts(concept, start.Value.Date, minutes, booked).Contains(start.Value))
            {
                return AccountState.Refuse(122, "Ce créneau n'est pas proposé. Choisissez un autre horaire.");
            }

            var data = (JsonObject)AccountState.Data(call, DataName);
            var next = (int?)data["ProchainId"] ?? 2000;
            data["ProchainId"] = next + 1;
            var complement = call.Body["ComplementInformation"] as JsonObject;
            var vehicle = string.Join(" - ", new[] { (string)complement?["Immatriculation"], (string)complement?["MarqueModele"] }.Where(s => !string.IsNullOrWhiteSpace(s)));
            var appointment = new JsonObject
            {
                ["IdRendezVous"] = $"RDV-{next}",
                ["IdConcept"] = conceptId,
                ["IdPrestation"] = serviceId,
                ["IdCategorie"] = found.Category,
                ["DateDebut"] = AccountState.Date(start.Value),
                ["InfosVehicule"] = vehicle,
                ["Commentaire"] = (string)call.Body["Prestation"]?["Commentaire"],
                ["Coordonnees"] = call.Body["Coordonnees"]?.DeepClone(),
                ["ComplementInformation"] = complement?.DeepClone()
            };
            var state = AccountState.ForCard(call, DataName, Owner(call));
            if (state["RendezVous"] is not JsonArray list)
            {
                list = new JsonArray();
                state["RendezVous"] = list;
            }
            list.Add(appointment);

            var provider = (JsonObject)concept["Prestataire"];
            return Envelope.Ok(new JsonObject
            {
                ["IdRendezVous"] = appointment["IdRendezVous"]?.DeepClone(),
                ["DateDebut"] = appointment["DateDebut"]?.DeepClone(),
                ["Duree"] = found.Service["Duree"]?.DeepClone(),
                ["LibellePrestataire"] = provider["Libelle"]?.DeepClone(),
                ["Rue"] = provider["Rue"]?.DeepClone(),
                ["CodePostal"] = provider["CodePostal"]?.DeepClone(),
                ["Ville"] = provider["Ville"]?.DeepClone(),
                ["Lattitude"] = provider["Latitude"]?.DeepClone(),
                ["Longitude"] = provider["Longitude"]?.DeepClone(),
                ["ICS"] = Ics(appointment, found.Service, concept)
            });
        }

        private static object MyAppointments(Call call)
        {
            var state = AccountState.ForCard(call, DataName, Owner(call));
            var upcoming = new JsonArray();
            var past = new JsonArray();
            foreach (var appointment in ((state["RendezVous"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                .Where(a => (bool?)a["Annule"] != true)
                .OrderBy(a => AccountState.DateOf(a["DateDebut"])))
            {
                var item = Item(call, appointment);
                if (item == null)
                {
                    continue;
                }
                (AccountState.DateOf(appointment["DateDebut"]) >= DateTime.Now ? upcoming : past).Add(item);
            }
            return Envelope.Ok(new JsonObject { ["RendezVousAVenir"] = upcoming, ["RendezVousPasses"] = past });
        }

        /// <summary>RendezVousItemResponse of a stored appointment.</summary>
        private static JsonObject Item(Call call, JsonObject appointment)
        {
            var concept = Concept(call, (string)appointment["IdConcept"]);
            if (concept == null)
            {
                return null;
            }
            var found = AllServices(concept).FirstOrDefault(s => (string)s.Service["Id"] == (string)appointment["IdPrestation"]);
            var category = ((JsonArray)concept["Categories"]).OfType<JsonObject>().FirstOrDefault(c => (string)c["Id"] == found.Category);
            var provider = (JsonObject)concept["Prestataire"];
            var start = AccountState.DateOf(appointment["DateDebut"]) ?? DateTime.MinValue;
            return new JsonObject
            {
                ["IdRendezVous"] = appointment["IdRendezVous"]?.DeepClone(),
                ["IdPrestation"] = appointment["IdPrestation"]?.DeepClone(),
                ["IdPrestataire"] = provider["IdPrestataire"]?.DeepClone(),
                ["LibellePrestation"] = found.Service?["Libelle"]?.DeepClone(),
                ["LibelleCategoriePrestation"] = category?["Libelle"]?.DeepClone(),
                ["Garantie"] = (bool?)found.Service?["Garantie"] ?? false,
                ["IconType"] = category?["IconType"]?.DeepClone(),
                ["CreneauRendezVous"] = start.ToString(@"dddd d MMMM yyyy 'à' HH\hmm", AccountState.French),
                ["NomConcept"] = concept["Nom"]?.DeepClone(),
                ["AdresseConcept"] = $"{provider["Rue"]}, {provider["CodePostal"]} {provider["Ville"]}",
                ["NumeroTelConcept"] = provider["Telephone"]?.DeepClone(),
                ["Latitude"] = provider["Latitude"]?.DeepClone(),
                ["Longitude"] = provider["Longitude"]?.DeepClone(),
                ["InfosVehicule"] = appointment["InfosVehicule"]?.DeepClone(),
                ["ICS"] = found.Service == null ? null : Ics(appointment, found.Service, concept)
            };
        }

        private static object Cancel(Call call)
        {
            var state = AccountState.ForCard(call, DataName, Owner(call));
            var id = call.Arg("idRendezVous");
            var appointment = (state["RendezVous"] as JsonArray)?.OfType<JsonObject>().FirstOrDefault(a => (string)a["IdRendezVous"] == id && (bool?)a["Annule"] != true);
            if (appointment == null)
            {
                return AccountState.Refuse(123, "Ce rendez-vous est introuvable ou a déjà été annulé.");
            }
            if ((AccountState.DateOf(appointment["DateDebut"]) ?? DateTime.MinValue) <= DateTime.Now.AddHours(2))
            {
                return AccountState.Refuse(123, "Ce rendez-vous est trop proche pour être annulé dans l'application : appelez le centre.");
            }
            appointment["Annule"] = true;
            return Envelope.Ok();
        }

        /// <summary>The appointment as an iCalendar event (the app adds it to the device's calendar).</summary>
        private static string Ics(JsonObject appointment, JsonObject service, JsonObject concept)
        {
            var start = AccountState.DateOf(appointment["DateDebut"]) ?? DateTime.Now;
            var end = start.AddMinutes(Minutes(service));
            var provider = (JsonObject)concept["Prestataire"];
            string Stamp(DateTime date) => date.ToString("yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture);
            return new StringBuilder()
                .Append("BEGIN:VCALENDAR\r\nVERSION:2.0\r\nPRODID:-//Bill//Rendez-vous//FR\r\nBEGIN:VEVENT\r\n")
                .Append("UID:").Append((string)appointment["IdRendezVous"]).Append("@bill.local\r\n")
                .Append("DTSTAMP:").Append(Stamp(DateTime.Now)).Append("\r\n")
                .Append("DTSTART:").Append(Stamp(start)).Append("\r\n")
                .Append("DTEND:").Append(Stamp(end)).Append("\r\n")
                .Append("SUMMARY:").Append((string)service["Libelle"]).Append(" - ").Append((string)concept["Nom"]).Append("\r\n")
                .Append("LOCATION:").Append($"{provider["Rue"]}\\, {provider["CodePostal"]} {provider["Ville"]}").Append("\r\n")
                .Append("END:VEVENT\r\nEND:VCALENDAR\r\n")
                .ToString();
        }
    }
}
