// Stands in for the chain's backend: the legal documents (list, one document, one document by type, the DSA figure).
using System.Text.Json.Nodes;
using Bill.Server.Server;

namespace Bill.Server.Endpoints
{
    /// <summary>
    /// InfosLegales/ListerDocuments (InformationsLegalAvailableResponse), InfosLegales/Document
    /// (InformationsLegalesDocument, query idDocument), InfosLegales/RecupererDocumentParType
    /// (InformationsLegalDocument, query typeDocument) and InfosLegales/RecupererStat (InformationsLegalesStats),
    /// all from Data/legal.json.
    /// </summary>
    public class LegalDocuments : IEndpointArea
    {
        public void Register(Routes routes)
        {
            routes.Add("InfosLegales/ListerDocuments", ListerDocuments);
            routes.Add("InfosLegales/Document", Document);
            routes.Add("InfosLegales/RecupererDocumentParType", RecupererDocumentParType);
            routes.Add("InfosLegales/RecupererStat", call => Envelope.Ok(new JsonObject
            {
                ["LibelleDigitalServiceAct"] = (string)call.Backend.Data("legal")["LibelleDigitalServiceAct"]
            }));
        }

        private static IEnumerable<JsonObject> Documents(Call call)
        {
            return ((JsonArray)call.Backend.Data("legal")["Documents"]).OfType<JsonObject>();
        }

        /// <summary>DisponibiliteDocuments: each document's Id and LibelleDocument.</summary>
        private static object ListerDocuments(Call call)
        {
            var list = new JsonArray();
            foreach (var document in Documents(call))
            {
                list.Add(Summary(document));
            }
            return Envelope.Ok(new JsonObject { ["DisponibiliteDocuments"] = list });
        }

        /// <summary>DocHtml of the document idDocument.</summary>
        private static object Document(Call call)
        {
            var id = call.Arg("idDocument");
            var document = Documents(call).FirstOrDefault(d => string.Equals((string)d["Id"], id, StringComparison.OrdinalIgnoreCase));
            return document == null
                ? Refusal.Of(91, $"Document inconnu : {id}")
                : Envelope.Ok(new JsonObject { ["DocHtml"] = (string)document["DocHtml"] });
        }

        /// <summary>Id and LibelleDocument of the document of type typeDocument.</summary>
        private static object RecupererDocumentParType(Call call)
        {
            var type = call.Arg("typeDocument");
            var document = Documents(call).FirstOrDefault(d => d["Type"]?.ToJsonString() == type);
            return document == null ? Refusal.Of(91, $"Aucun document du type {type}") : Envelope.Ok(Summary(document));
        }

        private static JsonObject Summary(JsonObject document)
        {
            return new JsonObject { ["Id"] = (string)document["Id"], ["LibelleDocument"] = (string)document["LibelleDocument"] };
        }
    }
}
