using System.Collections.Generic;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Models.BonAchat
{
    /// <summary>
    /// Answer of BonsAchat/RecupererTousLesBonsAchat, kept in the cache under ListeVoucher. Written from its callers
    /// (UI/BonAchat); the field names are the stand-in server's.
    /// </summary>
    public class VoucherInfo : GenericResponse
    {
        [JsonProperty("BONS_ACHAT")]
        public List<Voucher> Vouchers { get; set; } = new List<Voucher>();

        /// <summary>Shown by the list's "Conditions d'utilisation".</summary>
        [JsonProperty("CONDITIONS_GENERALES")]
        public string CouponVoucherGeneralConditions { get; set; }

        /// <summary>
        /// A voucher's conditions: "{0}" the store, "{1}" and "{2}" its first and last day, up to three lines. The
        /// stand-in server sends none (empty lines).
        /// </summary>
        [JsonProperty("CONDITIONS")]
        public string CouponVoucherConditions { get; set; } = string.Empty;
    }
}
