/*
 * Request body whose only serialized value, Hash, is built once from a card number and a PIN.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.CarteCadeau
{
    public class AddCarteCadeauPayload
    {
        [JsonProperty("Hash")]
        public string Hash { get; private set; }

        public AddCarteCadeauPayload(string carteCadeauNumber, string carteCadeauSecurityPin)
        {
            // The two values are joined with no separator, so number "1234" and PIN "56" give
            // "123456".
            Hash = carteCadeauNumber + carteCadeauSecurityPin;
        }
    }
}
