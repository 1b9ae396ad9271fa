// Stands in for the chain's backend: the receipts of a loyalty account (dates, lists, stores, detail), invoices and their PDF copies.
using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;
using Bill.Server.Server;

namespace Bill.Server.Endpoints
{
    /// <summary>
    /// TicketsFactures/ListerDates (ListDateTicketResponse: Dates, year -> fr-FR month names, newest first),
    /// TicketsFactures/Lister (TicketSearchPayload {NoEmetteur, DateDebut, DateFin, Type} -> ListeTickets; Type 0/Top5: the
    /// five latest when no date is given, 1/Garantie: receipts with a warranty), TicketsFactures/ListerMagasins
    /// (TicketsMagasin: DerniersVisites, AutreMagasin), TicketsFactures/Detail (TicketPayload -> TicketDetail),
    /// TicketsFactures/Facturer (RequestFacturePayload -> FactureResponse {TicketFacture}), TicketsFactures/DuplicataFacture
    /// (NumeroFacture, NumeroMagasin -> Facture: the invoice as base64 PDF) and TicketsFactures/CoordonneesFacturation
    /// (the billing address of the account). Data/receipts.json; store names from stores.json.
    /// </summary>
    public class Receipts : IEndpointArea
    {
        private const string DataName = "receipts";

        public void Register(Routes routes)
        {
            routes.Add("TicketsFactures/ListerDates", Dates);
            routes.Add("TicketsFactures/Lister", List);
            routes.Add("TicketsFactures/ListerV2", List);
            routes.Add("TicketsFactures/ListerMagasins", Stores);
            routes.Add("TicketsFactures/Detail", Detail);
            routes.Add("TicketsFactures/Facturer", Invoice);
            routes.Add("TicketsFactures/DuplicataFacture", InvoiceCopy);
            routes.Add("TicketsFactures/CoordonneesFacturation", BillingAddress);
        }

        private static List<JsonObject> Tickets(JsonObject state)
        {
            return ((state["Tickets"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                .OrderByDescending(t => AccountState.DateOf(t["Date"]))
                .ToList();
        }

        private static DateTime DateOf(JsonObject ticket) => AccountState.DateOf(ticket["Date"]) ?? DateTime.MinValue;

        private static decimal Price(JsonObject article) => (decimal?)article["PrixUnitaire"] ?? 0m;

        private static decimal Quantity(JsonObject article) => (decimal?)article["Quantite"] ?? 1m;

        private static IEnumerable<JsonObject> Articles(JsonObject ticket) => ((JsonArray)ticket["Articles"])?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>();

        private static decimal Total(JsonObject ticket) => Articles(ticket).Sum(a => Price(a) * Quantity(a));

        private static string StoreName(Call call, string storeId) => (string)call.Backend.Store(storeId)?["NomMagasin"] ?? $"Magasin {storeId}";

        private static object Dates(Call call)
        {
            var state = AccountState.For(call, DataName);
            if (state == null)
            {
                return AccountState.NoCard();
            }
            var dates = new JsonObject();
            foreach (var year in Tickets(state).GroupBy(t => DateOf(t).Year).OrderByDescending(g => g.Key))
            {
                var months = new JsonArray();
                foreach (var month in year.Select(t => DateOf(t).Month).Distinct().OrderByDescending(m => m))
                {
                    months.Add(new DateTime(year.Key, month, 1).ToString("MMMM", AccountState.French));
                }
                dates[year.Key.ToString(CultureInfo.InvariantCulture)] = months;
            }
            return Envelope.Ok(new JsonObject { ["Dates"] = dates });
        }

        private static object List(Call call)
        {
            var state = AccountState.For(call, DataName);
            if (state == null)
            {
                return AccountState.NoCard();
            }
            IEnumerable<JsonObject> tickets = Tickets(state);
            var store = call.Arg("NoEmetteur");
            if (!string.IsNullOrEmpty(store))
            {
                tickets = tickets.Where(t => (string)t["NoMagasin"] == store);
            }
            var start = AccountState.ParseDate(call.Arg("DateDebut"));
            var end = AccountState.ParseDate(call.Arg("DateFin"));
            if (start != null)
            {
                tickets = tickets.Where(t => DateOf(t) >= start.Value.Date);
            }
            if (end != null)
            {
                tickets = tickets.Where(t => DateOf(t) < end.Value.Date.AddDays(1));
            }
            var type = call.Arg("Type");
            // The app's callers name the filters ByDate and ByGuarantee, its payload model Top5 and Garantie: both are taken,
            // as names or as their values in either order of declaration.
            if (type is "1" or "3" or "Garantie" or "ByGuarantee")
            {
                tickets = tickets.Where(t => Articles(t).Any(a => a["Garantie"] != null));
            }
            else if (type is "0" or "2" or "Top5" or "ByDate" && start == null && end == null && string.IsNullOrEmpty(store))
            {
                tickets = tickets.Take(5);
            }
            var list = new JsonArray();
            foreach (var ticket in tickets)
            {
                list.Add(Item(call, ticket));
            }
            return Envelope.Ok(new JsonObject { ["ListeTickets"] = list });
        }

        /// <summary>TicketItemResponse.</summary>
        private static JsonObject Item(Call call, JsonObject ticket)
        {
            return new JsonObject
            {
                ["NomMagasin"] = StoreName(call, (string)ticket["NoMagasin"]),
                ["NoMagasin"] = ticket["NoMagasin"]?.DeepClone(),
                ["Id"] = ticket["Id"]?.DeepClone(),
                ["LibelleConcept"] = ticket["LibelleConcept"]?.DeepClone(),
                ["UrlIconeConcept"] = ticket["UrlIconeConcept"]?.DeepClone(),
                ["Date"] = ticket["Date"]?.DeepClone(),
                ["Montant"] = AccountState.Euros(Total(ticket)),
                ["Economie"] = AccountState.Euros((decimal?)ticket["Economie"] ?? 0m),
                ["NombreFacturation"] = ((JsonArray)ticket["Factures"])?.Count ?? 0,
                ["NombreGarantie"] = Articles(ticket).Count(a => a["Garantie"] != null)
            };
        }

        /// <summary>The stores of the account's receipts: the three last visited, then the others.</summary>
        private static object Stores(Call call)
        {
            var state = AccountState.For(call, DataName);
            if (state == null)
            {
                return AccountState.NoCard();
            }
            var stores = Tickets(state).Select(t => (string)t["NoMagasin"]).Distinct().ToList();
            JsonArray Entries(IEnumerable<string> ids) => new JsonArray(ids.Select(id => (JsonNode)new JsonObject
            {
                ["NomMagasin"] = StoreName(call, id),
                ["NoMagasin"] = id
            }).ToArray());
            return Envelope.Ok(new JsonObject
            {
                ["DerniersVisites"] = Entries(stores.Take(3)),
                ["AutreMagasin"] = Entries(stores.Skip(3))
            });
        }

        private static JsonObject Find(JsonObject state, string ticketId, string storeId)
        {
            return Tickets(state).FirstOrDefault(t => (string)t["Id"] == ticketId && (string.IsNullOrEmpty(storeId) || (string)t["NoMagasin"] == storeId));
        }

        private static bool IsInvoiced(JsonObject ticket, JsonObject article)
        {
            return (ticket["ArticlesFactures"] as JsonArray)?.Any(c => (string)c == (string)article["Code"]) == true;
        }

        /// <summary>Payload TicketPayload {NoTicket, NoMagasin, DateTicket} -> TicketDetail.</summary>
        private static object Detail(Call call)
        {
            var state = AccountState.For(call, DataName);
            if (state == null)
            {
                return AccountState.NoCard();
            }
            var ticket = Find(state, call.Arg("NoTicket"), call.Arg("NoMagasin"));
            if (ticket == null)
            {
                return AccountState.Refuse(2, "Ce ticket est introuvable.", "Ticket", 404);
            }
            var articles = new JsonArray();
            foreach (var article in Articles(ticket))
            {
                articles.Add(new JsonObject
                {
                    ["Code"] = article["Code"]?.DeepClone(),
                    ["Designation"] = article["Designation"]?.DeepClone(),
                    ["Prix"] = AccountState.Euros(Price(article)),
                    ["Montant"] = AccountState.Euros(Price(article) * Quantity(article)),
                    ["Quantite"] = (double)Quantity(article),
                    ["EstFacturable"] = !IsInvoiced(ticket, article)
                });
            }
            var invoices = new JsonArray();
            foreach (var number in ((JsonArray)ticket["Factures"])?.Select(n => (string)n) ?? Enumerable.Empty<string>())
            {
                invoices.Add(new JsonObject { ["Numero"] = number });
            }
            return Envelope.Ok(new JsonObject
            {
                ["NomMagasin"] = StoreName(call, (string)ticket["NoMagasin"]),
                ["Montant"] = AccountState.Euros(Total(ticket)),
                ["MontantReduction"] = (double?)ticket["Economie"] ?? 0,
                ["MontantTel"] = 0,
                ["TicketPapier"] = PaperReceipt(call, ticket),
                ["TicketFacturable"] = Articles(ticket).Any(a => !IsInvoiced(ticket, a)),
                ["Factures"] = invoices,
                ["ArticlesFactures"] = articles
            });
        }

        private static string PaperReceipt(Call call, JsonObject ticket)
        {
            var html = new StringBuilder("<html><body style=\"font-family:monospace\">");
            html.Append("<h3>").Append(Html(StoreName(call, (string)ticket["NoMagasin"]))).Append("</h3>");
            html.Append("<p>Ticket ").Append(Html((string)ticket["Id"])).Append(" du ")
                .Append(DateOf(ticket).ToString("dd/MM/yyyy HH:mm", AccountState.French)).Append("</p><table>");
            foreach (var article in Articles(ticket))
            {
                html.Append("<tr><td>").Append(Html((string)article["Designation"])).Append("</td><td>")
                    .Append(Quantity(article).ToString("0.##", AccountState.French)).Append(" x ").Append(AccountState.Euros(Price(article)))
                    .Append("</td><td>").Append(AccountState.Euros(Price(article) * Quantity(article))).Append("</td></tr>");
            }
            html.Append("</table><p><b>Total ").Append(AccountState.Euros(Total(ticket))).Append("</b></p>");
            html.Append("<p>Économies ").Append(AccountState.Euros((decimal?)ticket["Economie"] ?? 0m)).Append("</p></body></html>");
            return html.ToString();
        }

        /// <summary>The text with &amp;, &lt; and &gt; escaped (accents kept as they are).</summary>
        private static string Html(string text)
        {
            return (text ?? string.Empty).Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        /// <summary>RequestFacturePayload {Coordonnees, Ticket, ArticlesAFacturer}: makes an invoice of the chosen articles.</summary>
        private static object Invoice(Call call)
        {
            var state = AccountState.For(call, DataName);
            if (state == null)
            {
                return AccountState.NoCard();
            }
            var ticketPayload = call.Body["Ticket"] as JsonObject;
            var ticket = Find(state, (string)ticketPayload?["NoTicket"], (string)ticketPayload?["NoMagasin"]);
            if (ticket == null)
            {
                return AccountState.Refuse(2, "Ce ticket est introuvable.", "Demande de facture");
            }
            var wanted = (call.Body["ArticlesAFacturer"] as JsonArray)?.OfType<JsonObject>().Select(a => (string)a["Code"]).ToHashSet() ?? new HashSet<string>();
            var articles = Articles(ticket).Where(a => wanted.Contains((string)a["Code"]) && !IsInvoiced(ticket, a)).ToList();
            if (articles.Count == 0)
            {
                return AccountState.Refuse(3, "Aucun des articles choisis ne peut être facturé.", "Demande de facture");
            }
            var next = (int?)state["ProchaineFacture"] ?? 100;
            state["ProchaineFacture"] = next + 1;
            var number = $"F{ticket["NoMagasin"]}-{next:00000}";
            if (ticket["Factures"] is not JsonArray numbers)
            {
                numbers = new JsonArray();
                ticket["Factures"] = numbers;
            }
            numbers.Add(number);
            if (ticket["ArticlesFactures"] is not JsonArray invoiced)
            {
                invoiced = new JsonArray();
                ticket["ArticlesFactures"] = invoiced;
            }
            foreach (var article in articles)
            {
                invoiced.Add((string)article["Code"]);
            }
            if (state["Factures"] is not JsonObject made)
            {
                made = new JsonObject();
                state["Factures"] = made;
            }
            made[number] = new JsonObject
            {
                ["Ticket"] = ticket["Id"]?.DeepClone(),
                ["Date"] = AccountState.Date(DateTime.Now),
                ["Coordonnees"] = call.Body["Coordonnees"]?.DeepClone(),
                ["Articles"] = new JsonArray(articles.Select(a => (JsonNode)a["Code"]?.DeepClone()).ToArray())
            };
            return Envelope.Ok(new JsonObject { ["TicketFacture"] = true });
        }

        /// <summary>Payload {NumeroFacture, NumeroMagasin}: the invoice as a one-page PDF, in base64.</summary>
        private static object InvoiceCopy(Call call)
        {
            var state = AccountState.For(call, DataName);
            if (state == null)
            {
                return AccountState.NoCard();
            }
            var number = call.Arg("NumeroFacture");
            var ticket = Tickets(state).FirstOrDefault(t => ((JsonArray)t["Factures"])?.Any(n => (string)n == number) == true);
            if (ticket == null)
            {
                return AccountState.Refuse(2, "Cette facture est introuvable.", "Duplicata de facture");
            }
            var made = state["Factures"]?[number] as JsonObject;
            var codes = (made?["Articles"] as JsonArray)?.Select(c => (string)c).ToHashSet();
            var articles = Articles(ticket).Where(a => codes == null || codes.Contains((string)a["Code"])).ToList();
            var address = made?["Coordonnees"] as JsonObject ?? Address(call.Account);
            var lines = new List<string>
            {
                $"FACTURE {number}",
                StoreName(call, (string)ticket["NoMagasin"]),
                $"Ticket {ticket["Id"]} du {DateOf(ticket).ToString("dd/MM/yyyy", AccountState.French)}",
                string.Empty,
                $"{address?["Nom"]}",
                $"{address?["Adresse"]}",
                $"{address?["CodePostal"]} {address?["Commune"]}",
                string.Empty
            };
            foreach (var article in articles)
            {
                lines.Add($"{article["Designation"]}  {Quantity(article).ToString("0.##", AccountState.French)} x {AccountState.Euros(Price(article))} = {AccountState.Euros(Price(article) * Quantity(article))}");
            }
            lines.Add(string.Empty);
            lines.Add($"Total TTC {AccountState.Euros(articles.Sum(a => Price(a) * Quantity(a)))}");
            return Envelope.Ok(new JsonObject { ["Facture"] = Convert.ToBase64String(Pdf(lines)) });
        }

        private static JsonObject Address(JsonObject account)
        {
            var person = account?["InfosPerso"] as JsonObject;
            if (person == null)
            {
                return null;
            }
            return new JsonObject
            {
                ["Nom"] = $"{person["Prenom"]} {person["Nom"]}".Trim(),
                ["Adresse"] = $"{person["AdresseNumero"]} {person["Adresse"]}".Trim(),
                ["CodePostal"] = person["CodePostal"]?.DeepClone(),
                ["Commune"] = person["Ville"]?.DeepClone(),
                ["Mail"] = person["Email"]?.DeepClone()
            };
        }

        /// <summary>RequestFactureAccountData of the account: Nom, Adresse, CodePostal, Commune, Mail.</summary>
        private static object BillingAddress(Call call)
        {
            var address = Address(call.Account);
            return address == null ? AccountState.NoCard() : Envelope.Ok(address);
        }

        /// <summary>A one-page PDF (Helvetica, Latin-1 text) with the given lines.</summary>
        private static byte[] Pdf(IEnumerable<string> lines)
        {
            var latin1 = Encoding.Latin1;
            var content = new StringBuilder("BT /F1 11 Tf 50 790 Td 14 TL\n");
            foreach (var line in lines)
            {
                var text = line.Replace("€", "EUR").Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
                content.Append('(').Append(text).Append(") Tj T*\n");
            }
            content.Append("ET");
            var stream = latin1.GetBytes(content.ToString());
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                null,
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"
            };
            using var pdf = new MemoryStream();
            void Write(string text) => pdf.Write(latin1.GetBytes(text));
            Write("%PDF-1.4\n");
            var offsets = new List<long>();
            for (var i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Position);
                if (objects[i] != null)
                {
                    Write($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
                }
                else
                {
                    Write($"{i + 1} 0 obj\n<< /Length {stream.Length} >>\nstream\n");
                    pdf.Write(stream);
                    Write("\nendstream\nendobj\n");
                }
            }
            var xref = pdf.Position;
            Write($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
            foreach (var offset in offsets)
            {
                Write($"{offset:0000000000} 00000 n \n");
            }
            Write($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            return pdf.ToArray();
        }
    }
}
