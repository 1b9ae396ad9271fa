// Stands in for the chain's backend: the home screen information (banners, news, last receipt, market categories).
using System.Text.Json.Nodes;
using Bill.Server.Server;

namespace Bill.Server.Endpoints
{
    /// <summary>Accueil/Informations (HomeInformation): Data/home.json, plus DernierTicket of the linked card's account.</summary>
    public class Home : IEndpointArea
    {
        public void Register(Routes routes)
        {
            routes.Add("Accueil/Informations", Informations);
        }

        private static object Informations(Call call)
        {
            var home = Envelope.Ok((JsonObject)call.Backend.Data("home"));
            var lastTicket = call.Account?["DernierTicket"];
            if (lastTicket != null)
            {
                home["DernierTicket"] = lastTicket.DeepClone();
            }
            return home;
        }
    }
}
