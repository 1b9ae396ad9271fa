// Stands in for the chain's backend: opens the app's encrypted authentication payload.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace Bill.Server.Server
{
    /// <summary>
    /// The app sends {"Data": base64, "Iv": base64}: its payload JSON in UTF-8, AES-256-CBC with PKCS7
    /// padding, under the base64 key both sides take from BILL_PAYLOAD_KEY.
    /// </summary>
    public static class PayloadCipher
    {
        /// <summary>The decrypted payload, or null when the body is not one the key opens.</summary>
        public static JsonObject Open(JsonObject body, string keyAsBase64)
        {
            try
            {
                using var aes = Aes.Create();
                aes.Key = Convert.FromBase64String(keyAsBase64);
                var data = Convert.FromBase64String((string)body["Data"]);
                var iv = Convert.FromBase64String((string)body["Iv"]);
                var plain = aes.DecryptCbc(data, iv, PaddingMode.PKCS7);
                return JsonNode.Parse(Encoding.UTF8.GetString(plain)) as JsonObject;
            }
            catch (Exception e) when (e is CryptographicException or FormatException or ArgumentException or InvalidCastException or NullReferenceException or System.Text.Json.JsonException)
            {
                return null;
            }
        }

        /// <summary>What the app does (CryptoHelper.AES256 + AuthenticationEncryptedPayload), for checks by hand.</summary>
        public static JsonObject Seal(string payloadJson, string keyAsBase64)
        {
            using var aes = Aes.Create();
            aes.Key = Convert.FromBase64String(keyAsBase64);
            aes.GenerateIV();
            var data = aes.EncryptCbc(Encoding.UTF8.GetBytes(payloadJson), aes.IV, PaddingMode.PKCS7);
            return new JsonObject { ["Data"] = Convert.ToBase64String(data), ["Iv"] = Convert.ToBase64String(aes.IV) };
        }
    }
}
