/*
 * Groups the client's personal info, loyalty balance and opt-in choices, each nested under its
 * French JSON key; a section missing from the JSON stays null.
 */
using System.Collections.Immutable;
using Bill.Business.Models.Compte.Cagnotte;
using Bill.Business.Models.Preferences;
using Bill.Business.Utils.Extensions;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.Referentials
{
    public class ReferentialClient : GenericResponse
    {
        [JsonProperty("InfosPerso")]
        public ClientInfo Infos { get; set; }

        [JsonProperty("SoldeFid")]
        public FidelityInfo Fidelity { get; set; }

        [JsonProperty("Optins")]
        public PreferenceOptinsResponse Optins { get; set; }
    }
}
