// Stands in for the chain's backend: the device's settings (ParametreMobile): key/values, notification opt-ins, the screen
// settings and the support and terms pages.
using System.Text.Json.Nodes;
using Bill.Server.Server;

namespace Bill.Server.Endpoints
{
    /// <summary>
    /// ParametreMobile/Recuperer (PreferenceKeyValueListResponse), ParametreMobile/Sauvegarder
    /// (PreferenceKeyValueListUpdatePayload), ParametreMobile/Reglages (PreferencesResponse) and
    /// ParametreMobile/MajInfosNotif (PrefrencesUpdatePayload). The key/values and notification opt-ins are
    /// kept per device (Session.Values), starting from Data/preferences.json (and the games' rules accepted, Data/preferences-games.json).
    /// </summary>
    public class Preferences : IEndpointArea
    {
        /// <summary>The key the app saves the screen stand-by setting under (PreferencesViewModel.IsAutoStandbyToggledKey).</summary>
        public const string StandByKey = "MiseEnVeille";

        public void Register(Routes routes)
        {
            routes.Add("ParametreMobile/Recuperer", Recuperer);
            routes.Add("ParametreMobile/Sauvegarder", Sauvegarder);
            routes.Add("ParametreMobile/Reglages", Reglages);
            routes.Add("ParametreMobile/MajInfosNotif", MajInfosNotif);
        }

        /// <summary>UrlCGU, UrlDonnerAvis (the support page) and the device's Parametres as Cle/Valeur.</summary>
        private static object Recuperer(Call call)
        {
            var data = call.Backend.Data("preferences");
            var list = new JsonArray();
            foreach (var setting in Settings(call))
            {
                list.Add(new JsonObject { ["Cle"] = setting.Key, ["Valeur"] = setting.Value?.DeepClone() });
            }
            return Envelope.Ok(new JsonObject
            {
                ["UrlCGU"] = (string)data["UrlCGU"],
                ["UrlDonnerAvis"] = (string)data["UrlDonnerAvis"],
                ["Parametres"] = list
            });
        }

        /// <summary>Parametres [{Cle, Valeur}]: each key set to its value (a null value removes it).</summary>
        private static object Sauvegarder(Call call)
        {
            if (call.Body["Parametres"] is not JsonArray parameters)
            {
                return Refusal.Of(90, "Parametres manquants");
            }
            var settings = Settings(call);
            foreach (var parameter in parameters.OfType<JsonObject>())
            {
                var key = (string)parameter["Cle"];
                if (string.IsNullOrEmpty(key))
                {
                    continue;
                }
                var value = parameter["Valeur"];
                if (value == null)
                {
                    settings.Remove(key);
                }
                else
                {
                    settings[key] = value.ToString();
                }
            }
            return Envelope.Ok();
        }

        /// <summary>
        /// Optins of the linked card's account (none without a card), InfosNotif {OptinComm, OptinJeux} of the
        /// device, and MiseEnVeille from the device's key/values.
        /// </summary>
        private static object Reglages(Call call)
        {
            var notifications = Notifications(call);
            var standBy = Settings(call)[StandByKey];
            var response = new JsonObject
            {
                ["InfosNotif"] = new JsonObject
                {
                    ["OptinComm"] = (bool?)notifications["OptinComm"] ?? false,
                    ["OptinJeux"] = (bool?)notifications["OptinJeux"] ?? false
                },
                ["MiseEnVeille"] = bool.TryParse(standBy?.ToString(), out var preventStandBy) && preventStandBy
            };
            var optins = call.Account?["Optins"];
            if (optins != null)
            {
                response["Optins"] = optins.DeepClone();
            }
            return Envelope.Ok(response);
        }

        /// <summary>
        /// MobinautId, OptinComm, OptinJeux, NoJetonNotif (push token) and CodeServiceNotif (platform): what is
        /// sent replaces what the device had; an opt-in left out keeps its value.
        /// </summary>
        private static object MajInfosNotif(Call call)
        {
            var notifications = Notifications(call);
            foreach (var field in new[] { "MobinautId", "NoJetonNotif", "CodeServiceNotif" })
            {
                var value = call.Arg(field);
                if (value != null)
                {
                    notifications[field] = value;
                }
            }
            foreach (var field in new[] { "OptinComm", "OptinJeux" })
            {
                var value = Account.Bool(call, field);
                if (value != null)
                {
                    notifications[field] = value.Value;
                }
            }
            return Envelope.Ok();
        }

        /// <summary>The device's key/values, seeded from Parametres of Data/preferences.json.</summary>
        private static JsonObject Settings(Call call)
        {
            if (call.Session.Values["Parametres"] is not JsonObject settings)
            {
                settings = new JsonObject();
                // The device's settings and the games' rules already accepted (Data/preferences-games.json).
                foreach (var parameter in ((JsonArray)call.Backend.Data("preferences")["Parametres"]).Concat((JsonArray)call.Backend.Data("preferences-games")["Parametres"]).OfType<JsonObject>())
                {
                    settings[(string)parameter["Cle"]] = parameter["Valeur"]?.DeepClone();
                }
                call.Session.Values["Parametres"] = settings;
            }
            return settings;
        }

        private static JsonObject Notifications(Call call)
        {
            if (call.Session.Values["InfosNotif"] is not JsonObject notifications)
            {
                notifications = (JsonObject)call.Backend.Data("preferences")["InfosNotif"].DeepClone();
                call.Session.Values["InfosNotif"] = notifications;
            }
            return notifications;
        }
    }
}
