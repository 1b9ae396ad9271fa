using System;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;

namespace Bill.Utils.Extensions
{
    /// <summary>
    /// The helper IxneliaHelperExtensions class.
    /// </summary>
    public static class IxneliaHelperExtensions
    {
        /// <summary>
        /// The french cultur info.
        /// </summary>
        public static readonly CultureInfo CurrentCulture = new CultureInfo("fr-FR");

        /// <summary>
        /// To the formatted date time.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <returns>The <see cref="string"/>.</returns>
        public static string ToFormattedDateTime(this DateTime dateTime)
        {
            // In a custom format, \\h prints a literal "h" and "à" is copied as is. Day and month
            // names are French and lowercase, and the time is 24-hour, so 14:05 prints as "14h05".
            return dateTime.ToString("dddd d MMMM yyyy à HH\\hmm", CurrentCulture);
        }

        /// <summary>
        /// To the formatted time.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <returns>The <see cref="string"/>.</returns>
        public static string ToFormattedTime(this DateTime dateTime)
        {
            // Prints only digits and a literal h, so for example 09:30 gives "09h30".
            return dateTime.ToString("HH\\hmm", new CultureInfo("fr-FR"));
        }

        /// <summary>
        /// To the formatted abstract date.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <returns>The <see cref="string"/>.</returns>
        public static string ToFormattedAbstractDate(this DateTime dateTime)
        {
            // MMM takes the abbreviated month name from the platform's fr-FR data, so the exact
            // text can vary by device.
            return dateTime.ToString("d MMM yyyy", CurrentCulture);
        }

        /// <summary>
        /// To the formatted date.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <param name="displayYear">The display year.</param>
        /// <param name="displayDay">The display day.</param>
        /// <returns>The <see cref="string"/>.</returns>
        public static string ToFormattedDate(this DateTime dateTime, bool displayYear = true, bool displayDay = true)
        {
            // The format always contains "MMMM", so it is never a lone "d", which .NET would read
            // as the short-date standard format.
            var formatExam = string.Empty;
            if (displayDay)
            {
                formatExam += "d ";
            }

            formatExam += "MMMM";

            if (displayYear)
            {
                formatExam += " yyyy";
            }

            return dateTime.ToString(formatExam, CurrentCulture);
        }

        /// <summary>
        /// To the formatted long date.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <param name="displayYear">The display year.</param>
        /// <param name="capitalizeFirstLetter">The capitalize first letter.</param>
        /// <returns>The <see cref="string"/>.</returns>
        public static string ToFormattedLongDate(this DateTime dateTime, bool displayYear = true, bool capitalizeFirstLetter = false)
        {
            var formatExam = "dddd d MMMM";
            if (displayYear)
            {
                formatExam += " yyyy";
            }

            // fr-FR day names are lowercase; capitalizeFirstLetter turns "lundi …" into "Lundi …".
            var result = dateTime.ToString(formatExam, CurrentCulture);
            if (!capitalizeFirstLetter)
            {
                return result;
            }

            return FirstCharToUpper(result);
        }

        /// <summary>
        /// To the formatted short date.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <param name="displayYear">The display year.</param>
        /// <returns>The <see cref="string"/>.</returns>
        public static string ToFormattedShortDate(this DateTime dateTime, bool displayYear = true)
        {
            // In a custom format, "/" is replaced by the culture's date separator, which is "/"
            // for fr-FR. For example, 5 March gives "05/03".
            return dateTime.ToString("dd/MM" + (displayYear ? "/yyyy" : string.Empty), CurrentCulture);
        }

        /// <summary>
        /// To the month name.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <returns>The <see cref="string"/>.</returns>
        public static string ToMonthName(this DateTime dateTime)
        {
            return dateTime.ToString("MMMM", CurrentCulture);
        }

        /// <summary>
        /// To the amonth year.
        /// </summary>
        /// <param name="DateMMyy">The date mm yy.</param>
        /// <returns>The <see cref="DateTime"/>.</returns>
        public static DateTime ConvertMonthYearToDate(this string DateMMyy)
        {
            // A clone is needed because InvariantCulture is read-only and setting TwoDigitYearMax
            // on it would throw.
            var culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            // "yy" then maps into 2000–2099, and the day is always 1. For example, "1299" parses
            // as 1 December 2099. Input that is not exactly four digits in MMyy form throws
            // FormatException.
            culture.DateTimeFormat.Calendar.TwoDigitYearMax = 2099;
            return DateTime.ParseExact(DateMMyy, "MMyy", culture);
        }

        /// <summary>
        /// To the first char to upper.
        /// </summary>
        /// <param name="input">The string.</param>
        /// <returns>The <see cref="string"/>.</returns>
        public static string FirstCharToUpper(this string input)
        {
            // Null, empty and whitespace-only input is returned unchanged.
            if (string.IsNullOrWhiteSpace(input))
            {
                return input;
            }

            // Only the first character changes, uppercased with the current culture.
            return input.First().ToString().ToUpper() + input.Substring(1);
        }

        /// <summary>
        /// Dates to string.
        /// </summary>
        /// <param name="dateTime">TThe date time.</param>
        /// <returns>The <see cref="string"/>.</returns>
        public static string ToMonthYear(this DateTime dateTime)
        {
            return dateTime.ToString("MM/yy", new CultureInfo("fr-FR"));
        }

        /// <summary>
        /// Compare deux objets en se basant sur leur représentation string en JSON.
        /// </summary>
        /// <typeparam name="T">Le type de l'objet qu'on souhaite comparer</typeparam>
        /// <param name="objectCompared">L'objet actuel</param>
        /// <param name="objectToCompare">L'objet avec lequel nous souhaitons faire la comparaison</param>
        /// <returns>Vrai si les deux object sont égaux</returns>
        public static bool IsEqualWith<T>(this T objectCompared, T objectToCompare) 
        {
            // Equality is by JSON text, so property order and serializer settings matter. Two
            // nulls compare equal because both serialise to "null".
            string jsonObjectCompare = JsonConvert.SerializeObject(objectCompared);
            string jsonOBjectToCompare = JsonConvert.SerializeObject(objectToCompare);
            return jsonObjectCompare == jsonOBjectToCompare;
        }

        /// <summary>
        /// Clone un objet.
        /// </summary>
        /// <typeparam name="T">Le type de l'objet</typeparam>
        /// <param name="source">l'objet</param>
        /// <returns>Un nouvel objet avec les mêmes propriétés que la source.</returns>
        public static T Clone<T>(this T source)
        {
            // Deep copy through JSON: only what Json.NET serialises survives the round trip, and a
            // null source gives null.
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(source));
        }

        /// <summary>
        /// Vérifie si une chaine de caractère en contient une autre en requêtant mieux que la méthode Contains standard.
        /// </summary>
        /// <param name="source">La chaine source.</param>
        /// <param name="value">La chaine souhaitée à vérifier.</param>
        /// <returns>Vrai si le critère de recherche est dans source.</returns>
        public static bool ComplexContains(this string source, string value)
        {
            // Ignores case, accents, spaces and punctuation, so "Crème brûlée" contains
            // "CREME-BRULEE". An empty value always matches, and a null source or value throws.
            return CultureInfo.InvariantCulture.CompareInfo.IndexOf(source,
                         value,
                         CompareOptions.IgnoreCase |
                         CompareOptions.IgnoreNonSpace |
                         CompareOptions.IgnoreSymbols) != -1;
        }

        /// <summary>
        /// Transforme un nombre en string selon le format de prix attendu.
        /// </summary>
        /// <param name="prix">prix.</param>
        /// <param name="nbDecimale">nbDecimale.</param>
        /// <param name="devise">devise.</param>
        /// <param name="negatif">negatif.</param>
        /// <returns>La chaine de caractère formatée.</returns>
        public static string ToGalmetroPriceString(this decimal prix, int nbDecimale, string devise, bool negatif)
        {
            //protection pour ne pas avoir plus de 3 chiffre après la virgule
            string nbDec = (nbDecimale >= 0 && nbDecimale <= 3) ? nbDecimale.ToString() : "2";
            // nbDecimale outside 0 to 3 falls back to 2. A value that is whole after rounding to
            // two places prints with no decimals; otherwise nbDecimale places are used with the
            // fr-FR separators. For example, 12.00 gives "12 €", and 12.5 with 2 gives "12,50 €".
            string txt = (prix.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture).IndexOf('.') >= 0) ? prix.ToString("N" + nbDec, System.Globalization.CultureInfo.CreateSpecificCulture("fr-FR")).Replace('.', ',') : prix.ToString("N0", System.Globalization.CultureInfo.CreateSpecificCulture("fr-FR"));
            // negatif adds "-" without looking at the sign of prix.
            if (negatif)
                return string.Format("-{0} {1}", txt, devise);
            else
                return string.Format("{0} {1}", txt, devise);
        }

        /// <summary>
        /// Transforme un prix en un double en fonction de la pratique dans le mobile banking.
        /// </summary>
        /// <param name="price">Le prix.</param>
        /// <returns>Le prix converti en double.</returns>
        public static decimal BankingToDouble(this int price)
        {
            // Converts cents to units, so 1999 gives 19.99. Decimal division keeps the result
            // exact.
            return (decimal)price / 100;
        }

        /// <summary>
        /// Transforme un prix en un int en fonction de la pratique dans le mobile banking.
        /// </summary>
        /// <param name="price">Le prix.</param>
        /// <returns>Le prix converti en int.</returns>
        public static int DoubleToBanking(this decimal price)
        {
            // The cast truncates toward zero, so 12.345 gives 1234 and -0.019 gives -1. A result
            // outside the int range throws OverflowException.
            return (int)(price * 100);
        }

        /// <summary>
        /// Méthode qui mélange les valeurs d'une liste.
        /// </summary>
        /// <param name="array">La liste à rendre aléatoire.</param>
        /// <typeparam name="T">Le type que contient la liste.</typeparam>
        /// <returns>Une référence vers la liste mélanger.</returns>
        public static T[] Shuffle<T>(this T[] array)
        {
            // Shuffles the given array in place and returns that same array. Two calls with the
            // same Ticks value get the same seed and produce the same order.
            Random rand = new Random((int)DateTime.Now.Ticks);
            int max = array.Length;

            for (int i = 0; i < max; i++)
            {
                // Next(max - i) returns 0 to max-i-1, so randomPosition stays within i..max-1. On
                // the last pass it is always i.
                var randomPosition = i + rand.Next(max - i);
                var item = array[randomPosition];
                array[randomPosition] = array[i];
                array[i] = item;
            }

            return array;
        }
    }
}
