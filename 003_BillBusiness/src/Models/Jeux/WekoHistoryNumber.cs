/*
 * One number of a Weko draw, with a flag from EstMarque telling whether it is marked.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.Jeux
{
    public class WekoHistoryNumber
    {
        [JsonProperty("Valeur")]
        public int Value { get; set; }

        [JsonProperty("EstMarque")]
        public bool IsCorrect { get; set; }
    }
}
