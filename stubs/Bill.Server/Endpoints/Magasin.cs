// Stands in for the chain's backend: the device's store (details, opening hours, fuel prices) and the change of store.
using System.Text.Json.Nodes;
using Bill.Server.Server;

namespace Bill.Server.Endpoints
{
    /// <summary>MonMagasin/MonMagasin (ReferentialMagasin) and MonMagasin/ChangerPointDeVente (ReferentialsResponse).</summary>
    public class Magasin : IEndpointArea
    {
        public void Register(Routes routes)
        {
            routes.Add("MonMagasin/MonMagasin", MonMagasin);
            routes.Add("MonMagasin/ChangerPointDeVente", ChangerPointDeVente);
        }

        private static object MonMagasin(Call call)
        {
            var store = call.Store;
            return store == null ? Envelope.Fail(91, "Aucun magasin choisi") : Envelope.Ok(store);
        }

        /// <summary>Payload MajMagasinPayload {"IdPdv": "..."}; answers the referentials of the new store.</summary>
        private static object ChangerPointDeVente(Call call)
        {
            var storeId = call.Arg("IdPdv");
            if (call.Backend.Store(storeId) == null)
            {
                return Envelope.Fail(91, $"Magasin inconnu : {storeId}");
            }
            call.Session.StoreId = storeId;
            return Envelope.Ok(Referentials.For(call));
        }
    }
}
