using System.Text.RegularExpressions;

namespace Bill.Utils.Helpers
{
    public static class PostalCodeHelper
    {
        #region Fields

        /// <summary>
        /// \040 is the octal escape for a space. Letters, digits and spaces pass; hyphens and
        /// accented letters do not.
        /// </summary>
        private const string PostalCodeRegex = @"^[A-Za-z0-9\040]+$";

        #endregion

        #region Methodes

        /// <summary>
        /// Valide que le code postal soit bien du format souhaité.
        /// </summary>
        /// <param name="input">Le code postal.</param>
        /// <param name="isMandatory">Indique s'il est obligatoire que le code postal soit renseigné.</param>
        /// <returns>Un booléen qui indique si le code postal est valide.</returns>
        public static bool Validate(string input, bool isMandatory)
        {
            if (isMandatory && string.IsNullOrWhiteSpace(input))
            {
                return false;
            }

            if (!isMandatory && string.IsNullOrWhiteSpace(input))
            {
                return true;
            }

            // The 4 to 8 length is measured after trimming, so outer spaces do not count but inner
            // ones do. For example, "SW1A 1AA" is 8.
            string normalizedPostalCode = input.Trim();
            return normalizedPostalCode.Length >= 4 &&
                   normalizedPostalCode.Length <= 8 &&
                   Regex.IsMatch(normalizedPostalCode, PostalCodeRegex);
        }

        #endregion
    }
}
