using System;
using System.Globalization;
using Bill.Business.Models.Referentials;
using Bill.Business.Resources;

namespace Bill.Business.Models.Magasin
{
    /// <summary>
    /// One day of a store's hours (a weekday of the referential, or an exceptional day), as the
    /// store screens, the home and the opening-state computation read it.
    /// </summary>
    public class Horaire
    {
        private readonly int? _dayIndex;

        /// <summary>
        /// A weekday: Jour is the day index from 0 (Monday) to 6 (Sunday).
        /// </summary>
        public Horaire(HoraireResponse horaireResponse)
        {
            if (int.TryParse(horaireResponse?.Day, NumberStyles.Integer, CultureInfo.InvariantCulture, out var dayIndex))
            {
                _dayIndex = dayIndex;
                var dayName = CultureInfo.GetCultureInfo("fr-FR").DateTimeFormat.GetDayName((DayOfWeek)((dayIndex + 1) % 7));
                Day = char.ToUpper(dayName[0]) + dayName.Substring(1);
            }
            else
            {
                Day = horaireResponse?.Day;
            }

            LabelHoraireExceptionnel = horaireResponse?.Label;
            HoraireDebutMatin = horaireResponse?.HoraireDebutMatin;
            HoraireFinMatin = horaireResponse?.HoraireFinMatin;
            HoraireDebutAprem = horaireResponse?.HoraireDebutAprem;
            HoraireFinAprem = horaireResponse?.HoraireFinAprem;
        }

        /// <summary>
        /// An exceptional day (opening or closing) on a given date.
        /// </summary>
        public Horaire(HoraireExceptionnelResponse horaireExceptionnelResponse)
        {
            IdHoraireExceptionnel = horaireExceptionnelResponse?.Id;
            LabelHoraireExceptionnel = horaireExceptionnelResponse?.Label;
            IsFermetureExceptionnel = horaireExceptionnelResponse?.IsFermetureExceptionnel ?? false;
            Date = horaireExceptionnelResponse?.DateHoraireExceptionnel;
            Day = horaireExceptionnelResponse?.Label;
            HoraireDebutMatin = horaireExceptionnelResponse?.HoraireDebutMatin;
            HoraireFinMatin = horaireExceptionnelResponse?.HoraireFinMatin;
            HoraireDebutAprem = horaireExceptionnelResponse?.HoraireDebutAprem;
            HoraireFinAprem = horaireExceptionnelResponse?.HoraireFinAprem;
        }

        public string Day { get; }

        public DateTime? Date { get; }

        public string IdHoraireExceptionnel { get; }

        public string LabelHoraireExceptionnel { get; }

        public bool IsFermetureExceptionnel { get; }

        public TimeSpan? HoraireDebutMatin { get; }

        public TimeSpan? HoraireFinMatin { get; }

        public TimeSpan? HoraireDebutAprem { get; }

        public TimeSpan? HoraireFinAprem { get; }

        public string HoraireExceptionnelTitle => IsFermetureExceptionnel
            ? TextResources.Home_HoraireExceptionnel_Fermeture
            : TextResources.Home_HoraireExceptionnel_Ouverture;

        /// <summary>
        /// "08:30 - 12:30  14:00 - 20:00"; a half-day without bounds is left out; a day without
        /// any bound is closed.
        /// </summary>
        public string HoraireDisplay
        {
            get
            {
                var opening = HoraireDebutMatin ?? HoraireDebutAprem;
                var closing = HoraireFinAprem ?? HoraireFinMatin;
                if (IsFermetureExceptionnel || opening == null || closing == null)
                    return TextResources.Home_Horaire_Fermeture;
                if (HoraireFinMatin.HasValue && HoraireDebutAprem.HasValue && HoraireDebutMatin.HasValue && HoraireFinAprem.HasValue)
                    return $"{Format(HoraireDebutMatin)} - {Format(HoraireFinMatin)}  {Format(HoraireDebutAprem)} - {Format(HoraireFinAprem)}";
                return $"{Format(opening)} - {Format(closing)}";
            }
        }

        /// <summary>
        /// A weekday is today when its index is today's (Monday 0); an exceptional day when its
        /// date is today.
        /// </summary>
        public bool IsToday => _dayIndex.HasValue
            ? _dayIndex.Value == ((int)DateTime.Now.DayOfWeek + 6) % 7
            : Date?.Date == DateTime.Today;

        private static string Format(TimeSpan? time) => time.Value.ToString(@"hh\:mm", CultureInfo.InvariantCulture);
    }
}
