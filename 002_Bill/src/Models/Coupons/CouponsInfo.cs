using System.Collections.Generic;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Models.Coupons
{
    /// <summary>
    /// Answer of Bons/Recuperer, kept in the cache under LISTE_BONS with the status of the last server load.
    /// </summary>
    public class CouponsInfo : GenericResponse
    {
        [JsonProperty("BONS")]
        public List<Coupon> CouponData { get; set; } = new List<Coupon>();

        /// <summary>"{0}": the end date of a coupon on the card.</summary>
        [JsonProperty("TEXTE_FIN_VALIDITE")]
        public string ValidityExpirationDateText { get; set; }

        /// <summary>"{0}": the last day a coupon can be added.</summary>
        [JsonProperty("TEXTE_FIN_DISPONIBILITE")]
        public string AvailabilityExpirationDateText { get; set; }

        [JsonProperty("MESSAGE_STATUT")]
        public string DataStatusMessage { get; set; }

        [JsonProperty("SEVERITE_STATUT")]
        public DisplayStatusMessage.Severity DataStatusMessageSeverity { get; set; }
    }

    /// <summary>Payload of Bons/AjouterBonReduction and Bons/AjouterBonFenmelin.</summary>
    public class CouponAddPayload : GenericPayload
    {
        [JsonProperty("Id")]
        public string Id { get; set; }

        [JsonProperty("IxneliaOffreId", NullValueHandling = NullValueHandling.Ignore)]
        public string IxneliaOffreId { get; set; }
    }

    /// <summary>Answer of an add: the end of validity the coupon takes on the card.</summary>
    public class CouponAddResponse
    {
        [JsonProperty("DATE_FIN_VALIDITE")]
        public System.DateTime ValidationEndDate { get; set; }
    }
}
