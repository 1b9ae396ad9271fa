// Stands in for the chain's backend: the after-sales cases of a loyalty account (lists and detail with timeline).
using System.Text.Json.Nodes;
using Bill.Server.Server;

namespace Bill.Server.Endpoints
{
    /// <summary>
    /// SAV/ListerDossiers (ListDossierResponse: DossiersEnCours, DossiersTermines) and SAV/DetailDossier (payload
    /// {"noDossier"} -> DossierItemResponse: NoDossier, Description, Garantie, NomMagasin, EstSiteInternet, Etapes).
    /// Data/sav.json.
    /// </summary>
    public class Sav : IEndpointArea
    {
        private const string DataName = "sav";

        public void Register(Routes routes)
        {
            routes.Add("SAV/ListerDossiers", List);
            routes.Add("SAV/DetailDossier", Detail);
        }

        private static IEnumerable<JsonObject> Cases(JsonObject state)
        {
            return (state["Dossiers"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>();
        }

        private static DateTime LastStep(JsonObject file)
        {
            return ((JsonArray)file["Etapes"])?.Select(AccountState.DateOf).Max() ?? DateTime.MinValue;
        }

        /// <summary>DossierItemResponse: the steps in date order, the store's name from stores.json.</summary>
        private static JsonObject Item(Call call, JsonObject file)
        {
            var steps = new JsonArray();
            foreach (var step in ((JsonArray)file["Etapes"])?.OfType<JsonObject>().OrderBy(s => AccountState.DateOf(s["Date"])) ?? Enumerable.Empty<JsonObject>())
            {
                steps.Add(step.DeepClone());
            }
            var storeId = (string)file["NoMagasin"];
            return new JsonObject
            {
                ["NoDossier"] = file["NoDossier"]?.DeepClone(),
                ["Description"] = file["Description"]?.DeepClone(),
                ["Garantie"] = (bool?)file["Garantie"] ?? false,
                ["NomMagasin"] = storeId == null ? "Site internet Bill" : (string)call.Backend.Store(storeId)?["NomMagasin"] ?? $"Magasin {storeId}",
                ["EstSiteInternet"] = (bool?)file["EstSiteInternet"] ?? false,
                ["Etapes"] = steps
            };
        }

        private static object List(Call call)
        {
            var state = AccountState.For(call, DataName);
            if (state == null)
            {
                return AccountState.NoCard();
            }
            var ongoing = new JsonArray();
            var done = new JsonArray();
            foreach (var file in Cases(state).OrderByDescending(LastStep))
            {
                ((bool?)file["Termine"] == true ? done : ongoing).Add(Item(call, file));
            }
            return Envelope.Ok(new JsonObject { ["DossiersEnCours"] = ongoing, ["DossiersTermines"] = done });
        }

        private static object Detail(Call call)
        {
            var state = AccountState.For(call, DataName);
            if (state == null)
            {
                return AccountState.NoCard();
            }
            var number = call.Arg("noDossier");
            var file = Cases(state).FirstOrDefault(f => (string)f["NoDossier"] == number);
            return file == null
                ? AccountState.Refuse(2, "Ce dossier est introuvable.", "Dossier SAV", 404)
                : Envelope.Ok(Item(call, file));
        }
    }
}
