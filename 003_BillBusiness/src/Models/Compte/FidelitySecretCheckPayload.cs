/*
 * Builds a request body carrying a SHA-512 hash of a card number, its secret code and a timestamp.
 * The secret code stays in a private field that is never serialized. The constructor fixes one UTC
 * instant, exposes it as Date, and fills Hash through CreateHashAction. LoginPayload and
 * ModifyAccountPersonalDataPayload derive from it, so their JSON also carries Hash, Date and
 * NoFid.
 */
using Bill.Business.Core;
using Bill.Business.Utils.Helpers;
using Newtonsoft.Json;
using System;

namespace Bill.Business.Models.Compte
{
    /// <summary>
    /// Payload de vérification du code secret.
    /// </summary>
    public class FidelitySecretCheckPayload
    {
        private readonly string _fidelityCardPassword;
        private readonly DateTime _dateGenerated;

        public FidelitySecretCheckPayload(string fidelityCardNumber, string fidelityCardPassword)
        {
            _fidelityCardPassword = fidelityCardPassword;
            FidelityCardNumber = fidelityCardNumber;
            // Taken once and reused for both the Date string and the hashed timestamp, so the two
            // always describe the same instant.
            _dateGenerated = DateTime.UtcNow;
            DateFormated = _dateGenerated.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
            // Must run after FidelityCardNumber is assigned, because the hash reads that property.
            CreateHashAction(AppContext.Context.Token);
        }

        [JsonProperty("Hash")]
        public string Hash { get; set; }

        [JsonProperty("Date")]
        public string DateFormated { get; set; }

        [JsonProperty("NoFid")]
        public string FidelityCardNumber { get; set; }

        /// <summary>
        /// Each get returns a new delegate; invoking it recomputes Hash from the current
        /// FidelityCardNumber, so after changing that property Hash stays stale until the action
        /// runs again.
        /// </summary>
        [JsonIgnore]
        public Action<string> CreateHashAction
        {
            get
            {
                return new Action<string>((token) =>
                {
                    Logger.WriteLog("FidelityCardNumber=" + FidelityCardNumber);

                    // The hashed timestamp is the compact digits-only form down to milliseconds,
                    // while Date uses the ISO form with separators and Z; both come from
                    // _dateGenerated.
                    var hash = CryptoHelper.SHA512(FidelityCardNumber + _fidelityCardPassword + _dateGenerated.ToString("yyyyMMddHHmmssfff"));
                    Hash = hash;
                });
            }
        }
    }
}
