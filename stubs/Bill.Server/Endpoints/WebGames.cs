// Stands in for the chain's backend: the web games (their pages on this server) and the e-mail confirmation the app asks
// for before opening them.
using System.Net;
using System.Net.Mail;
using System.Text.Json.Nodes;
using Bill.Server.Server;

namespace Bill.Server.Endpoints
{
    /// <summary>
    /// Jeux/Web: the page a web game of Accueil/Jeux opens (RedirectUrl, opened without the token). MonCompte/EnregistrerEmail
    /// (ModifyEmailPayload: Email): the address the card's account is confirmed with before a web game; refused with
    /// CR 51 when malformed and CR 50 when its domain cannot receive mail (the reserved .invalid and .test domains).
    /// </summary>
    public class WebGames : IEndpointArea
    {
        public void Register(Routes routes)
        {
            routes.Add("Jeux/Web", WebGame, needsToken: false);
            routes.Add("MonCompte/EnregistrerEmail", EnregistrerEmail);
        }

        private static object EnregistrerEmail(Call call)
        {
            var account = call.Account;
            if (account == null)
            {
                return GameKit.Refuse(1, "Associez votre carte de fidélité pour enregistrer votre adresse e-mail.");
            }
            var email = call.Arg("Email")?.Trim();
            if (!IsEmail(email))
            {
                return GameKit.Refuse(51, "L'adresse e-mail saisie n'est pas valide.");
            }
            var domain = email.Substring(email.LastIndexOf('@') + 1).TrimEnd('.');
            if (domain.EndsWith(".invalid", StringComparison.OrdinalIgnoreCase) || domain.EndsWith(".test", StringComparison.OrdinalIgnoreCase))
            {
                return GameKit.Refuse(50, "Cette adresse e-mail n'existe pas.");
            }
            if (account["InfosPerso"] is JsonObject infos)
            {
                infos["Email"] = email;
            }
            if (account["Optins"] is JsonObject optins)
            {
                optins["Mail"] = email;
            }
            return Envelope.Ok();
        }

        private static bool IsEmail(string email)
        {
            if (string.IsNullOrWhiteSpace(email) || email.Contains(' '))
            {
                return false;
            }
            try
            {
                var address = new MailAddress(email);
                return address.Address == email && address.Host.Contains('.');
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>The page of a web game (PagesWeb of Data/jeux.json), ?jeu=LuckyCart|Vignettage|Calendrier.</summary>
        private static object WebGame(Call call)
        {
            var key = call.Query("jeu") ?? string.Empty;
            var page = call.Backend.Data("jeux")["PagesWeb"]?[key] as JsonObject;
            if (page == null)
            {
                return Results.Content("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>Jeu introuvable</title></head><body><h1>Jeu introuvable</h1></body></html>",
                    "text/html; charset=utf-8", statusCode: StatusCodes.Status404NotFound);
            }
            var title = WebUtility.HtmlEncode((string)page["Titre"]);
            var text = WebUtility.HtmlEncode((string)page["Texte"]);
            var html = $"<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>{title}</title></head><body>"
                + $"<h1>{title}</h1><p>{text}</p></body></html>";
            return Results.Content(html, "text/html; charset=utf-8");
        }
    }
}
