using System.Text.RegularExpressions;

namespace Bill.Utils.Helpers
{
    public static class MailHelper
    {
        #region Fields

        /// <summary>
        /// One @, a local part and a domain with at least one dot, and no spaces.
        /// </summary>
        private const string MailRegex = @"^[^@\s]+@[^@\s]+\.[^@\s]+$";

        #endregion

        #region Methodes

        /// <summary>
        /// Valide que l'adresse e-mail soit bien du format souhaité.
        /// </summary>
        /// <param name="input">L'adresse e-mail.</param>
        /// <returns>Un booléen qui indique si l'adresse e-mail est valide.</returns>
        public static bool Validate(string input)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                return false;
            }

            return Regex.IsMatch(input.Trim(), MailRegex);
        }

        #endregion
    }
}
