/*
 * French date formatting and parsing helpers, all bound to a fixed fr-FR culture, so month and day
 * names come out in French whatever the device culture. Most methods wrap DateTime.ToString with a
 * fixed custom pattern, and a few build the pattern from boolean flags first.
 */
using System;
using System.Globalization;

namespace Bill.Business.Utils.Extensions
{
    public static class DateTimeExtensions
    {
        #region Constants

        #region Home Made

        /// <summary>
        /// Shared by the methods here; ToMonthYear builds its own fr-FR instance instead, which
        /// gives the same output.
        /// </summary>
        public static readonly CultureInfo CurrentCulture = new CultureInfo("fr-FR");

        #endregion

        #endregion
        #region Convert month from text 

        /// <summary>
        /// Parses a French full month name followed by a four-digit year into the first day of that
        /// month at midnight; other text throws FormatException.
        /// </summary>
        public static DateTime ConvertMonthYearToDate(this string DateMMMMyyyy)
        {
            return DateTime.ParseExact(DateMMMMyyyy, "MMMM yyyy", CurrentCulture);
        }

        #endregion
        #region Methods

        #region Formatted strings

        public static string ToFormattedDateTime(this DateTime dateTime)
        {
            // The backslash makes h a literal, so the time 14:05 renders as 14h05.
            return dateTime.ToString(@"dddd d MMMM yyyy à HH\hmm", CurrentCulture);
        }

        public static string ToFormattedDateTimeOnly(this DateTime dateTime)
        {
            return dateTime.ToString(@"d MMMM yyyy à HH\hmm", CurrentCulture);
        }

        public static string ToFormattedShortDateTime(this DateTime dateTime)
        {
		    return dateTime.ToString(@"dd/MM/yyyy à HH\hmm", CurrentCulture);
        }

        public static string ToFormattedTime(this DateTime dateTime)
        {
            return dateTime.ToString(@"HH\hmm", CurrentCulture);
        }
        
        public static string ToFormattedAbstractDate(this DateTime dateTime)
        {
            return dateTime.ToString("d MMM yyyy", CurrentCulture);
        }

        /// <summary>
        /// Compares calendar dates against the local clock. Today gives Aujourd'hui and tomorrow
        /// gives Demain; any other date, past dates included, uses the abbreviated day, the
        /// two-digit day and the full month.
        /// </summary>
        public static string ToWithNavigationDate(this DateTime dateTime)
        {
            if (DateTime.Now.Date == dateTime.Date)
            {
                return "Aujourd'hui";
            }

            if (DateTime.Now.Date.AddDays(1) == dateTime.Date)
            {
                return "Demain";
            }

            return dateTime.ToString("ddd dd MMMM", CurrentCulture);
        }

        /// <summary>
        /// With both flags true the pattern is d MMMM yyyy, and with both false it is MMMM alone,
        /// the full month name.
        /// </summary>
        public static string ToFormattedDate(this DateTime dateTime, bool displayYear = true, bool displayDay = true)
        {
            string stringFormatTemp = "";
            if (displayDay)
                stringFormatTemp += "d ";
            stringFormatTemp += "MMMM";
            if (displayYear)
                stringFormatTemp += " yyyy";

            return dateTime.ToString(stringFormatTemp, CurrentCulture);
        }

        /// <summary>
        /// fr-FR day names are lowercase, so capitalizeFirstLetter is needed for a sentence start.
        /// nameDay false leaves the day name out.
        /// </summary>
        public static string ToFormattedLongDate(this DateTime dateTime, bool displayYear = true, bool capitalizeFirstLetter = false, bool nameDay = true)
        {
            var stringFormatTemp = nameDay ? "dddd d MMMM" : "d MMMM";
            if(displayYear)
                stringFormatTemp += " yyyy";
            var dateToReturn = dateTime.ToString(stringFormatTemp, CurrentCulture);
            if (capitalizeFirstLetter)
            {
                return dateToReturn.FirstCharToUpper();
            }
            return dateToReturn;
        }

        /// <summary>
        /// displayShortYear only matters when displayYear is true, choosing dd/MM/yy over
        /// dd/MM/yyyy; otherwise the result is dd/MM.
        /// </summary>
        public static string ToFormattedShortDate(this DateTime dateTime, bool displayYear = true, bool displayShortYear = false)
        {
            return $"{dateTime.ToString("dd/MM" + (displayYear ? (displayShortYear ? "/yy" : "/yyyy") : string.Empty), CurrentCulture)}";
        }

        public static string ToMonthName(this DateTime dateTime)
        {
            return $"{dateTime.ToString("MMMM", CurrentCulture)}";
        }

        public static string ToMonthYear(this DateTime dateTime)
        {
            return $"{dateTime.ToString("MM/yy", new CultureInfo("fr-FR"))}";
        }

        public static string ToServerFormattedTime(this DateTime dateTime)
        {
            // Gives a timestamp with no offset and no fraction, using the value as given whatever
            // its Kind.
            return $"{dateTime.ToString("yyyy-MM-ddTHH:mm:ss", CurrentCulture)}";
        }


        #endregion

        #endregion
    }
}
