/*
 * Turns a French department code into "Name (code)" by looking it up in a static table, trying "0"
 * + code when the code is one character long. An empty code gives an empty text, and a code
 * missing from the table is returned trimmed but otherwise unchanged. The conversion is one-way.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Xamarin.Forms;

namespace Bill.Converters
{
    /// <summary>
    /// Gives the name and number of a French department from its number ("69" gives
    /// "Rhône (69)"), as store lists are grouped by department. An unknown number is shown as it
    /// is.
    /// </summary>
    public class CodeToDepartmentConverter : IValueConverter
    {
        /// <summary>
        /// Keys are strings because some codes are letters ("2A", "2B") or three digits ("971").
        /// Matching ignores case, so "2a" also finds its department.
        /// </summary>
        private static readonly Dictionary<string, string> DepartmentNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "01", "Ain" },
            { "02", "Aisne" },
            { "03", "Allier" },
            { "04", "Alpes-de-Haute-Provence" },
            { "05", "Hautes-Alpes" },
            { "06", "Alpes-Maritimes" },
            { "07", "Ardèche" },
            { "08", "Ardennes" },
            { "09", "Ariège" },
            { "10", "Aube" },
            { "11", "Aude" },
            { "12", "Aveyron" },
            { "13", "Bouches-du-Rhône" },
            { "14", "Calvados" },
            { "15", "Cantal" },
            { "16", "Charente" },
            { "17", "Charente-Maritime" },
            { "18", "Cher" },
            { "19", "Corrèze" },
            { "2A", "Corse-du-Sud" },
            { "2B", "Haute-Corse" },
            { "21", "Côte-d'Or" },
            { "22", "Côtes-d'Armor" },
            { "23", "Creuse" },
            { "24", "Dordogne" },
            { "25", "Doubs" },
            { "26", "Drôme" },
            { "27", "Eure" },
            { "28", "Eure-et-Loir" },
            { "29", "Finistère" },
            { "30", "Gard" },
            { "31", "Haute-Garonne" },
            { "32", "Gers" },
            { "33", "Gironde" },
            { "34", "Hérault" },
            { "35", "Ille-et-Vilaine" },
            { "36", "Indre" },
            { "37", "Indre-et-Loire" },
            { "38", "Isère" },
            { "39", "Jura" },
            { "40", "Landes" },
            { "41", "Loir-et-Cher" },
            { "42", "Loire" },
            { "43", "Haute-Loire" },
            { "44", "Loire-Atlantique" },
            { "45", "Loiret" },
            { "46", "Lot" },
            { "47", "Lot-et-Garonne" },
            { "48", "Lozère" },
            { "49", "Maine-et-Loire" },
            { "50", "Manche" },
            { "51", "Marne" },
            { "52", "Haute-Marne" },
            { "53", "Mayenne" },
            { "54", "Meurthe-et-Moselle" },
            { "55", "Meuse" },
            { "56", "Morbihan" },
            { "57", "Moselle" },
            { "58", "Nièvre" },
            { "59", "Nord" },
            { "60", "Oise" },
            { "61", "Orne" },
            { "62", "Pas-de-Calais" },
            { "63", "Puy-de-Dôme" },
            { "64", "Pyrénées-Atlantiques" },
            { "65", "Hautes-Pyrénées" },
            { "66", "Pyrénées-Orientales" },
            { "67", "Bas-Rhin" },
            { "68", "Haut-Rhin" },
            { "69", "Rhône" },
            { "70", "Haute-Saône" },
            { "71", "Saône-et-Loire" },
            { "72", "Sarthe" },
            { "73", "Savoie" },
            { "74", "Haute-Savoie" },
            { "75", "Paris" },
            { "76", "Seine-Maritime" },
            { "77", "Seine-et-Marne" },
            { "78", "Yvelines" },
            { "79", "Deux-Sèvres" },
            { "80", "Somme" },
            { "81", "Tarn" },
            { "82", "Tarn-et-Garonne" },
            { "83", "Var" },
            { "84", "Vaucluse" },
            { "85", "Vendée" },
            { "86", "Vienne" },
            { "87", "Haute-Vienne" },
            { "88", "Vosges" },
            { "89", "Yonne" },
            { "90", "Territoire de Belfort" },
            { "91", "Essonne" },
            { "92", "Hauts-de-Seine" },
            { "93", "Seine-Saint-Denis" },
            { "94", "Val-de-Marne" },
            { "95", "Val-d'Oise" },
            { "971", "Guadeloupe" },
            { "972", "Martinique" },
            { "973", "Guyane" },
            { "974", "La Réunion" },
            { "976", "Mayotte" },
        };

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value is read through ToString, so the number 69 matches like "69". A null,
            // empty or blank value gives an empty text.
            var code = value?.ToString()?.Trim();
            if (string.IsNullOrEmpty(code))
            {
                return string.Empty;
            }

            // "1" and "01" name the same department.
            var key = code.Length == 1 ? "0" + code : code;
            // The display shows the code as given, not the padded key: "1" gives "Ain (1)". A code
            // not in the table, such as "99", comes back as "99".
            return DepartmentNames.TryGetValue(key, out var name) ? $"{name} ({code})" : code;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only: a department name cannot be turned back into its code.
            throw new NotSupportedException();
        }
    }
}
