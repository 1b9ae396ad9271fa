namespace Bill.Utils.Helpers
{
    public static class PhoneHelper
    {
        public const int MaxLenghtForPhoneNumber = 16;

        public const int MInLenghtForPhoneNumber = 10;

        /// <summary>
        /// Valide que le numéro est bien de la duret souhaitée et à le bon format.
        /// </summary>
        /// <param name="input">Le numéro de téléphone.</param>
        /// <param name="isMandatory">Indique s'il est obligatoire que le numéro soit renseigné.</param>
        /// <returns>Un booléen qui indique si le numéro de téléphone est valide.</returns>
        public static bool Validate(string input, bool isMandatory)
        {
            // Null, empty and whitespace-only input is invalid when mandatory and valid otherwise.
            if (isMandatory && string.IsNullOrWhiteSpace(input))
            {
                return false;
            }

            if (!isMandatory && string.IsNullOrWhiteSpace(input))
            {
                return true;
            }

            // Only the first character is checked, and it must be a digit or '+'. Length limits
            // are inclusive (10 to 16) and count every character, including '+' and spaces. For
            // example, "0123456789" is exactly 10.
            if (!int.TryParse(input[0].ToString(), out _) && (input[0] != '+') || input.Length < MInLenghtForPhoneNumber || input.Length > MaxLenghtForPhoneNumber)
            {
                return false;
            }

            return true;
        }
    }
}
