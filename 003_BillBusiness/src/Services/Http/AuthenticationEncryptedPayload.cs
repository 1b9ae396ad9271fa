/*
 * Builds the encrypted authentication payload that is sent as JSON with "Data" and "Iv" fields.
 * Create builds an AuthentificationPayload for the given store id, serializes it to JSON and hands
 * it to EncryptPayload with the environment key. The private constructor means instances only come
 * from Create.
 */
using System;
using Bill.Business.Core;
using Bill.Business.Utils.Helpers;
using Newtonsoft.Json;
using Bill.Business.Models.Authentication;

namespace Bill.Business.Services.Http
{
    public class AuthenticationEncryptedPayload
    {
        [JsonProperty("Data")]
        public string Data { get; set; }

        [JsonProperty("Iv")]
        public string IV { get; set; }

        private AuthenticationEncryptedPayload() { }

        public static AuthenticationEncryptedPayload Create(string magasinId, string retroCompatMagasinId = null)
        {
            // The key of the current environment (a setting for MOCK_LOCAL, see ConfigurationSettings).
            string key = ConfigurationSettings.GetPayloadEncryptionKey();
            var authPayload = AuthentificationPayload.Create(magasinId);

            // The retro-compatibility id is assigned only when one is passed, so a null argument
            // leaves whatever AuthentificationPayload.Create set.
            if (retroCompatMagasinId is not null)
            {
                authPayload.RetroCompatMagasinId = retroCompatMagasinId;
            }

            var payloadStr = JsonConvert.SerializeObject(authPayload);

            return EncryptPayload(payloadStr, key);
        }

        private static AuthenticationEncryptedPayload EncryptPayload(string payloadAsUTF8String, string keyAsBase64String)
        {
            // Both the ciphertext and the IV returned by AES256 are byte arrays, so each is
            // Base64-encoded to travel as a JSON string.
            var aesEncryptedKeyValue = CryptoHelper.AES256(payloadAsUTF8String, keyAsBase64String);

            var payloadEncrypted = new AuthenticationEncryptedPayload
            {
                Data = Convert.ToBase64String(aesEncryptedKeyValue.Data),
                IV = Convert.ToBase64String(aesEncryptedKeyValue.Iv)
            };

            return payloadEncrypted;
        }
    }
}
