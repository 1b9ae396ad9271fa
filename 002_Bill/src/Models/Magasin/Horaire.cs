/*
 * One opening-hours entry: a weekday row ordered 1 to 7, or a dated exceptional opening or
 * closure, with display strings built from its two periods.
 */
using Newtonsoft.Json;
using System;

namespace Bill.Models.Magasin
{
    public class Horaire
    {
        [JsonProperty(PropertyName = "ORDER")]
        public int Order { get; set; }

        [JsonProperty(PropertyName = "JOUR")]
        public string Day { get; set; }

        [JsonProperty(PropertyName = "DATE_TEXTE")]
        public string DayFormat { get; set; }

        [JsonProperty(PropertyName = "HORAIRES_P1")]
        public string Horaire1 { get; set; }

        [JsonProperty(PropertyName = "HORAIRES_P2")]
        public string Horaire2 { get; set; }

        /// <summary>
        /// Nullable, so a missing value leaves it unset.
        /// </summary>
        [JsonProperty(PropertyName = "HORAIRE_FIN")]
        public TimeSpan? HoraireFin { get; set; }

        [JsonProperty(PropertyName = "HORAIRE_DEBUT")]
        public TimeSpan? HoraireDebut { get; set; }

        /// <summary>
        /// True marks a closure; Magasin splits its exceptional hours on this flag.
        /// </summary>
        [JsonProperty(PropertyName = "FERME")]
        public bool IsFermetureExceptionnel { get; set; }

        [JsonProperty("DATE")]
        public DateTime? Date { get; set; }

        /// <summary>
        /// Adds the second period after a space only when it is not null, e.g. "9h-12h" and
        /// "14h-19h" give "9h-12h 14h-19h".
        /// </summary>
        [JsonIgnore]
        public string HoraireDisplay => this.Horaire2 == null ? this.Horaire1 : $"{this.Horaire1} {this.Horaire2}";

        /// <summary>
        /// Same null rule, with the date text in front for exceptional entries.
        /// </summary>
        [JsonIgnore]
        public string HoraireExceptionelDisplay => this.Horaire2 == null ? $"{this.DayFormat} {this.Horaire1}" : $"{ this.DayFormat} {this.Horaire1} {this.Horaire2}";

        /// <summary>
        /// Maps the device's local weekday to Order, Monday 1 through Sunday 7; on a Wednesday only
        /// Order 3 is today. Read afresh each time, with no change notice at midnight.
        /// </summary>
        public bool IsToday
        {
            get
            {
                switch (DateTime.Now.DayOfWeek)
                {
                    case DayOfWeek.Monday: return this.Order == 1;
                    case DayOfWeek.Tuesday: return this.Order == 2;
                    case DayOfWeek.Wednesday: return this.Order == 3;
                    case DayOfWeek.Thursday: return this.Order == 4;
                    case DayOfWeek.Friday: return this.Order == 5;
                    case DayOfWeek.Saturday: return this.Order == 6;
                    case DayOfWeek.Sunday: return this.Order == 7;
                    default: return false;
                }
            }
        }
    }
}
