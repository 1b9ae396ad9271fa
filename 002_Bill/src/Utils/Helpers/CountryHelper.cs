/*
 * Provides a fixed table of selectable countries, keyed by two-letter code, with upper-case French
 * display names, plus a lookup from code to name.
 */
using System.Collections.Generic;

namespace Bill.Utils.Helpers
{
    public class CountryHelper
    {
        public static string DefaultCountryCode => "FR";
        
        /// <summary>
        /// A new dictionary is built on every call, so a caller may change the result without
        /// affecting later calls.
        /// </summary>
        public static Dictionary<object, string> GetCountries()
        {
            Dictionary<object, string> countriesDictionary = new Dictionary<object, string>
            {
                { "DE", "ALLEMAGNE" },
                { "AD", "ANDORRE" },
                { "AT", "AUTRICHE" },
                { "BE", "BELGIQUE" },
                { "ES", "ESPAGNE" },
                { "US", "ETATS-UNIS" },
                { "FR", "FRANCE" },
                { "IE", "IRLANDE" },
                { "IT", "ITALIE" },
                { "LU", "LUXEMBOURG" },
                { "MC", "MONACO" },
                { "NL", "PAYS-BAS" },
                { "PT", "PORTUGAL" },
                { "GB", "ROYAUME-UNI" },
                { "CH", "SUISSE" },
            };
            return countriesDictionary;
        }

        public static string GetCountryFromCode(string countryCode)
        {
            Dictionary<object, string> countriesDictionary = GetCountries();
            // Keys are typed object but hold strings, so a string code matches by string equality
            // and the match is case-sensitive. For example, "BE" gives "BELGIQUE", while an
            // unlisted "XX" gives DefaultCountryCode, "FR".
            return countriesDictionary.GetValueOrDefault(countryCode, DefaultCountryCode);
        }
    }
}
