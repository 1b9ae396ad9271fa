// Stands in for the chain's backend: the documents of the store (the weko game's rules among them).
using System.Text.Json.Nodes;
using Bill.Server.Server;

namespace Bill.Server.Endpoints
{
    /// <summary>Document/ObtenirDocumentsDuMagasin (DocumentListResponse: ListeDocuments; first generation: list of Document), from Data/documents.json.</summary>
    public class StoreDocuments : IEndpointArea
    {
        public void Register(Routes routes)
        {
            routes.Add("Document/ObtenirDocumentsDuMagasin", Documents);
        }

        /// <summary>A first-generation call (its body carries CRC) gets the bare list under the first generation's names.</summary>
        private static object Documents(Call call)
        {
            var documents = (JsonArray)call.Backend.Data("documents")["ListeDocuments"];
            if (!call.Body.ContainsKey("CRC"))
            {
                return Envelope.Ok(new JsonObject { ["ListeDocuments"] = documents.DeepClone() });
            }
            var list = new JsonArray();
            foreach (var document in documents.OfType<JsonObject>())
            {
                list.Add(new JsonObject
                {
                    ["CODE_SERVICE"] = document["CodeService"]?.DeepClone(),
                    ["FORMAT_DOC"] = document["FormatDoc"]?.DeepClone(),
                    ["TITRE_DOC"] = document["TitreDoc"]?.DeepClone(),
                    ["URL_CONTENU"] = document["UrlContenu"]?.DeepClone(),
                    ["CODE_DOC"] = document["CodeDoc"]?.DeepClone(),
                    ["NO_VERSION"] = document["NoVersion"]?.DeepClone()
                });
            }
            return list;
        }
    }
}
