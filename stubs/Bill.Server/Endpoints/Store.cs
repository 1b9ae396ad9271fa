// Stands in for the chain's backend: the store's plan and points of interest, and the store's customer chat page.
using System.Text.Json.Nodes;
using Bill.Server.Server;

namespace Bill.Server.Endpoints
{
    /// <summary>
    /// PlanNatif/ListerPlans (PlanResponse: EspacesVentes) and PlanNatif/ListerPointsAAfficher
    /// (PlanSpecialPointsResponse: Points) of the device's store, from Data/plans.json (a store without a
    /// plan answers empty lists); ChatClient/Recuperer (ChatClientResponse: Url), the chat page of this
    /// server for the device's store.
    /// </summary>
    public class Store : IEndpointArea
    {
        public void Register(Routes routes)
        {
            routes.Add("PlanNatif/ListerPlans", call => Plan(call, "EspacesVentes"));
            routes.Add("PlanNatif/ListerPointsAAfficher", call => Plan(call, "Points"));
            routes.Add("ChatClient/Recuperer", ChatClient);
        }

        private static object Plan(Call call, string part)
        {
            var store = call.Store;
            if (store == null)
            {
                return Envelope.Fail(91, "Aucun magasin choisi");
            }
            var plan = (bool?)store["ExistePlan"] == true ? call.Backend.Data("plans")[(string)store["IdPdv"]] : null;
            return Envelope.Ok(new JsonObject { [part] = plan?[part]?.DeepClone() ?? new JsonArray() });
        }

        private static object ChatClient(Call call)
        {
            var store = call.Store;
            if (store == null)
            {
                return Envelope.Fail(91, "Aucun magasin choisi");
            }
            var url = $"{call.Backend.Settings.BaseUrl}/Web/Page?service=ChatClient&magasin={Uri.EscapeDataString((string)store["IdPdv"])}"
                + (call.Session.CardNumber != null ? $"&carte={Uri.EscapeDataString(call.Session.CardNumber)}" : string.Empty);
            return Envelope.Ok(new JsonObject { ["Url"] = url });
        }
    }
}
