// Stands in for the chain's backend: the queue tickets of the store's counters (take, follow, cancel, confirm), with
// queues that move on as time passes.
using System.Globalization;
using System.Text.Json.Nodes;
using Bill.Server.Server;

namespace Bill.Server.Endpoints
{
    /// <summary>
    /// FileAttenteV2/RecupererFilesEtTickets (FilesAndTicketResponse: Files, Tickets and the timings),
    /// FileAttenteV2/ReserverTicket (ReserveTicketPayload {IdFile, GeoLoc} -> TicketFileAttente),
    /// FileAttenteV2/AnnulerTicket and FileAttenteV2/ConfirmerTraitementTicket ({IdTicket}). The queues of
    /// Data/queues.json are shared by every device; each ticket belongs to the device that took it. Tickets
    /// are numbered per counter; the counter calls the next number every SecondesParClient seconds, and the
    /// other customers keep the queue at its starting length. The state lives in the loaded data, so
    /// /admin/reset starts it again.
    /// </summary>
    public class Queue : IEndpointArea
    {
        private const int Open = 1;

        public void Register(Routes routes)
        {
            routes.Add("FileAttenteV2/RecupererFilesEtTickets", RecupererFilesEtTickets);
            routes.Add("FileAttenteV2/ReserverTicket", ReserverTicket);
            routes.Add("FileAttenteV2/AnnulerTicket", AnnulerTicket);
            routes.Add("FileAttenteV2/ConfirmerTraitementTicket", ConfirmerTraitementTicket);
        }

        private static object RecupererFilesEtTickets(Call call)
        {
            var data = call.Backend.Data("queues");
            var files = Files(call);
            if (files == null)
            {
                return Envelope.Fail(91, "Aucun magasin choisi");
            }
            var now = DateTime.Now;
            var fileList = new JsonArray();
            foreach (var file in files)
            {
                Advance(file, now, data);
                fileList.Add(new JsonObject
                {
                    ["Id"] = (string)file["Id"],
                    ["Libelle"] = (string)file["Libelle"],
                    ["NombrePersonnes"] = (int?)file["Statut"] == Open ? Waiting(file) : 0,
                    ["Statut"] = (int)file["Statut"],
                    ["TypeFile"] = (int)file["TypeFile"]
                });
            }
            var tickets = new JsonArray();
            foreach (var (file, ticket) in TicketsOf(call, files))
            {
                tickets.Add(Describe(file, ticket));
            }
            return Envelope.Ok(new JsonObject
            {
                ["Tickets"] = tickets,
                ["Files"] = fileList,
                ["RafraichissementSecondes"] = (int)data["RafraichissementSecondes"],
                ["ValiditeTicketMinutes"] = (int)data["ValiditeTicketMinutes"],
                ["TempoTicketAppeleSecondes"] = (int)data["TempoTicketAppeleSecondes"]
            });
        }

        /// <summary>A ticket of an open counter that gives tickets, one at a time per device and counter.</summary>
        private static object ReserverTicket(Call call)
        {
            var files = Files(call);
            var file = files?.FirstOrDefault(f => (string)f["Id"] == call.Arg("IdFile"));
            if (file == null)
            {
                return Refusal.Of(91, "Ce rayon n'existe pas dans votre magasin.");
            }
            if ((int?)file["Statut"] != Open)
            {
                return Refusal.Of(91, $"Le rayon {(string)file["Libelle"]} ne délivre pas de ticket pour le moment.");
            }
            var now = DateTime.Now;
            Advance(file, now, call.Backend.Data("queues"));
            if (TicketsOf(call, new[] { file }).Any())
            {
                return Refusal.Of(91, $"Vous avez déjà un ticket pour le rayon {(string)file["Libelle"]}.");
            }

            var number = (int)file["Emis"] + 1;
            file["Emis"] = number;
            var ticket = new JsonObject
            {
                ["Id"] = Guid.NewGuid().ToString("N"),
                ["Numero"] = (string)file["Prefixe"] + number.ToString("D3", CultureInfo.InvariantCulture),
                ["Rang"] = number,
                ["Appareil"] = call.Session.MobileId,
                ["DateCreation"] = Time(now),
                ["DatePassage"] = null,
                ["DansLeMagasin"] = Account.Bool(call, "GeoLoc") ?? false
            };
            ((JsonArray)file["Tickets"]).Add(ticket);
            return Envelope.Ok(Describe(file, ticket));
        }

        private static object AnnulerTicket(Call call)
        {
            var (file, ticket) = FindTicket(call);
            if (ticket == null)
            {
                return Refusal.Of(91, "Ce ticket n'existe plus.");
            }
            ((JsonArray)file["Tickets"]).Remove(ticket);
            return Envelope.Ok();
        }

        /// <summary>Confirms that a called ticket was served: it leaves the list.</summary>
        private static object ConfirmerTraitementTicket(Call call)
        {
            var (file, ticket) = FindTicket(call);
            if (ticket == null)
            {
                return Refusal.Of(91, "Ce ticket n'existe plus.");
            }
            if (ticket["DatePassage"] == null)
            {
                return Refusal.Of(91, "Votre ticket n'a pas encore été appelé.");
            }
            ((JsonArray)file["Tickets"]).Remove(ticket);
            return Envelope.Ok();
        }

        /// <summary>The counters of the device's store, each given its running state on first use.</summary>
        private static List<JsonObject> Files(Call call)
        {
            var storeId = call.Session.StoreId;
            if (storeId == null)
            {
                return null;
            }
            var files = (call.Backend.Data("queues")["Files"] as JsonObject)?[storeId] as JsonArray;
            var list = files?.OfType<JsonObject>().ToList() ?? new List<JsonObject>();
            foreach (var file in list.Where(f => f["Emis"] == null))
            {
                // Tickets 1..NombrePersonnes are the customers already waiting; none is called yet.
                file["Emis"] = (int?)file["NombrePersonnes"] ?? 0;
                file["Appele"] = 0;
                file["Depuis"] = DateTime.Now.Ticks;
                file["Tickets"] = new JsonArray();
            }
            return list;
        }

        /// <summary>
        /// Calls one number per SecondesParClient seconds since the last call, while someone waits; after each
        /// call another customer comes when the queue is shorter than at the start. A device's ticket called
        /// gets its DatePassage; tickets called more than ValiditeTicketMinutes ago go away.
        /// </summary>
        private static void Advance(JsonObject file, DateTime now, JsonNode data)
        {
            if ((int?)file["Statut"] != Open)
            {
                return;
            }
            var pace = TimeSpan.FromSeconds(Math.Max(1, (int?)file["SecondesParClient"] ?? 30));
            var since = new DateTime((long)file["Depuis"]);
            var startLength = (int?)file["NombrePersonnes"] ?? 0;
            var tickets = ((JsonArray)file["Tickets"]).OfType<JsonObject>().ToList();
            while (since + pace <= now)
            {
                since += pace;
                var called = (int)file["Appele"];
                var issued = (int)file["Emis"];
                if (called < issued)
                {
                    called++;
                    file["Appele"] = called;
                    var ticket = tickets.FirstOrDefault(t => (int)t["Rang"] == called);
                    if (ticket != null)
                    {
                        ticket["DatePassage"] = Time(since);
                    }
                }
                if (issued - called < startLength)
                {
                    file["Emis"] = (int)file["Emis"] + 1;
                }
            }
            file["Depuis"] = since.Ticks;

            var validity = TimeSpan.FromMinutes((int?)data["ValiditeTicketMinutes"] ?? 5);
            foreach (var ticket in tickets.Where(t => t["DatePassage"] != null && DateTime.Parse((string)t["DatePassage"], CultureInfo.InvariantCulture) + validity < now))
            {
                ((JsonArray)file["Tickets"]).Remove(ticket);
            }
        }

        private static int Waiting(JsonObject file)
        {
            return Math.Max(0, (int)file["Emis"] - (int)file["Appele"]);
        }

        private static IEnumerable<(JsonObject File, JsonObject Ticket)> TicketsOf(Call call, IEnumerable<JsonObject> files)
        {
            return files
                .SelectMany(f => (f["Tickets"] as JsonArray ?? new JsonArray()).OfType<JsonObject>().Select(t => (f, t)))
                .Where(p => (string)p.t["Appareil"] == call.Session.MobileId)
                .ToList();
        }

        private static (JsonObject File, JsonObject Ticket) FindTicket(Call call)
        {
            var id = call.Arg("IdTicket");
            var files = Files(call) ?? new List<JsonObject>();
            var now = DateTime.Now;
            foreach (var file in files)
            {
                Advance(file, now, call.Backend.Data("queues"));
            }
            return TicketsOf(call, files).FirstOrDefault(p => (string)p.Ticket["Id"] == id);
        }

        /// <summary>TicketFileAttente: Id, Numero, IdFile, NbPersonnesDevant, DateCreation, DatePassage, EstAnnule.</summary>
        private static JsonObject Describe(JsonObject file, JsonObject ticket)
        {
            return new JsonObject
            {
                ["Id"] = (string)ticket["Id"],
                ["Numero"] = (string)ticket["Numero"],
                ["IdFile"] = (string)file["Id"],
                // The number called is at the counter, ahead of the later ones: none is ahead once called.
                ["NbPersonnesDevant"] = Math.Max(0, (int)ticket["Rang"] - (int)file["Appele"]),
                ["DateCreation"] = (string)ticket["DateCreation"],
                ["DatePassage"] = (string)ticket["DatePassage"],
                ["EstAnnule"] = false
            };
        }

        /// <summary>Local time without zone, as the app compares it with its own clock.</summary>
        private static string Time(DateTime time)
        {
            return time.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
        }
    }
}
