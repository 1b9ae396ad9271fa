/*
 * General extension helpers: string casing, accent-insensitive search, JSON-based equality and
 * cloning, French price text, cent conversions and an in-place array shuffle. Equality and cloning
 * both go through Newtonsoft.Json, so they see only what the serializer writes.
 */
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Linq;

namespace Bill.Business.Utils.Extensions
{
    public static class IxneliaHelperExtensions
    {
        public static string FirstCharToUpper(this string input)
        {
            // Null, empty or whitespace input is returned as it is; otherwise the first character
            // is upper-cased with the current culture.
            if (string.IsNullOrWhiteSpace(input))
                return input;

            return input.First().ToString().ToUpper() + input[1..];
        }

        public static bool IsEqualWith<T>(this T objectCompared, T objectToCompare)
        {
            if (objectCompared == null && objectToCompare == null) return true;
            if (objectCompared == null && objectToCompare != null) return false;
            if (objectCompared != null && objectToCompare == null) return false;

            // After the null checks, two values are equal when their JSON text matches, so the
            // serialized members and their order decide, not references or Equals.
            var objectComparedSerialized = JsonConvert.SerializeObject(objectCompared);
            var objectToCompareSerialized = JsonConvert.SerializeObject(objectToCompare);

            return objectComparedSerialized == objectToCompareSerialized;
        }

        public static T Clone<T>(this T source)
        {
            var serializeObject = JsonConvert.SerializeObject(source);
            return JsonConvert.DeserializeObject<T>(serializeObject);
        }

        public static bool ComplexContains(this string source, string value)
        { 
            // Ignores case, accents and symbols, so "Crème" contains "creme".
            return CultureInfo.InvariantCulture.CompareInfo.IndexOf(source, 
                                                                    value,
                                                                    CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace | CompareOptions.IgnoreSymbols 
                                                                    ) != -1;
        }

        public static string ToGalmetroPriceString(this decimal prix, int nbDecimale = 2, string devise = "€", bool negatif = false)
        {
            // A nbDecimale outside 0 to 3 falls back to 2. The value gets nbDecimale digits only
            // if rounding to two places leaves a fraction: 12.5 gives 12,50 €, while 12 and 12.001
            // both give 12 €. negatif only adds a leading minus sign.
            string nbDecimaleString = nbDecimale >= 0 && nbDecimale <= 3 ? nbDecimale.ToString() : "2";
            var value = prix.ToString("0.##", CultureInfo.InvariantCulture).IndexOf('.') >= 0
                            ? prix.ToString("N" + nbDecimaleString, CultureInfo.CreateSpecificCulture("fr-FR")).Replace('.', ',')
                            : prix.ToString("N0", CultureInfo.CreateSpecificCulture("fr-FR"));

            return negatif ? $"-{value} {devise}" : $"{value} {devise}";
        }

        public static string PriceInDecimal(this decimal prix, string devise)
        {
            // Always two decimals after a comma, with no space before devise: 3.5 gives 3,50€.
            var result = prix.ToString("0.00", new CultureInfo("fr-FR"));

            return $"{result}{devise}";
        }


        /// <summary>
        /// Cents to units, so 1999 gives 19.99; the reverse cast truncates toward zero, so 19.999
        /// gives 1999.
        /// </summary>
        public static decimal BankingToDouble(this int price) => (decimal)price / 100;
        public static int DoubleToBanking(this decimal price) => (int)(price * 100);


        // Fisher–Yates shuffle algorithm
        public static T[] Shuffle<T>(this T[] array)
        {
            var random = new Random((int)DateTime.Now.Ticks);

            // Works in place and returns the same array; each step swaps position i with a random
            // index from i to the end.
            int n = array.Length;
            for (int i = 0; i < n; i++)
            {
                // Next is exclusive of max value, so r will never be out of bounds
                int r = i + random.Next(n - i);

                T item = array[r];
                array[r] = array[i];
                array[i] = item;
            }
            return array;
        }
    }
}
