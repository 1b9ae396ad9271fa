// Stands in for the chain's backend: the documents of the store (the weko game's rules among them).
using System.Text.Json.Nodes;
using Bill.Server.Server;

namespace Bill.Server.Endpoints
{
    /// <summary>Document/ObtenirDocumentsDuMagasin (DocumentListResponse: ListeDocuments), from Data/documents.json.</summary>
    public class StoreDocuments : IEndpointArea
    {
        public void Register(Routes routes)
        {
            routes.Add("Document/ObtenirDocumentsDuMagasin", call => Envelope.Ok(new JsonObject
            {
                ["ListeDocuments"] = call.Backend.Data("documents")["ListeDocuments"]?.DeepClone()
            }));
        }
    }
}
