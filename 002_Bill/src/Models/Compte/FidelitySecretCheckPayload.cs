/*
 * Builds the request body that proves the user knows a fidelity card password. The constructor
 * stores the card number and password, stamps the current UTC time, and then runs
 * CreateHashAction, so Hash is filled before the object is serialized. The password is kept in a
 * private field with no JSON attribute, so default serialization does not write it.
 */
using System;
using Bill.Core;
using Bill.Business.Core;
using Bill.Business.Resources;
using Bill.Utils.Helpers;
using Newtonsoft.Json;

namespace Bill.Models.Compte
{
    /// <summary>
    /// Hash verification to obtain access to Fidelity Card Detail
    /// </summary>
    public class FidelitySecretCheckPayload
    {
        [JsonProperty("Hash")]
        public string Hash { get; set; }

        [JsonProperty("Date")]
        public string DateFormated { get; set; }

        [JsonProperty("NoFid")]
        public string FidelityCardNumber { get; set; }

        private readonly string _fidelityCardPassword;

        public DateTime DateGenerated { get; set; }

        public FidelitySecretCheckPayload(string fidelityCardNumber, string fidelityCardPassword)
        {
            _fidelityCardPassword = fidelityCardPassword;
            FidelityCardNumber = fidelityCardNumber;
            DateGenerated = DateTime.UtcNow;
            // Date is sent in ISO 8601 form with milliseconds. The hash below uses the same
            // instant as bare digits from year to millisecond.
            DateFormated = DateGenerated.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
            CreateHashAction(App.AppContext.Token);
        }

        [JsonIgnore]
        public Action<string> CreateHashAction => (token) =>
        {
            Logger.WriteLog($"FidelityCardNumber={FidelityCardNumber}");
            // The hash input is card number, then password, then timestamp, joined with no
            // separators. Changing the order or the date format changes the resulting Hash.
            string hash = CryptoHelper.SHA512(FidelityCardNumber + _fidelityCardPassword + DateGenerated.ToString("yyyyMMddHHmmssfff"));
            Hash = hash;
        };
    }
}
