using System;
using Ical.Net.CalendarComponents;

namespace Bill.Business.Services
{
    /// <summary>
    /// Data Transfer Object to represent a calendar event
    /// </summary>
    public class CalendarEventDto
    {
        /// <summary>
        /// Gets the title of retrait.
        /// </summary>
        /// <value>
        /// The title of retrait.
        /// </value>
        public string Title { get; }

        /// <summary>
        /// Gets the retrait location.
        /// </summary>
        /// <value>
        /// The retrait location.
        /// </value>
        public string RetraitLocation { get; }

        /// <summary>
        /// Gets the start retrait date.
        /// </summary>
        /// <value>
        /// The start retrait date.
        /// </value>
        public DateTime StartRetraitDate { get; }

        /// <summary>
        /// Gets the end retrait date.
        /// </summary>
        /// <value>
        /// The end retrait date.
        /// </value>
        public DateTime EndRetraitDate { get; }

        /// <summary>
        /// Gets the notes.
        /// </summary>
        /// <value>
        /// The notes.
        /// </value>
        public string Notes { get; }

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CalendarEventDto"/> class.
        /// </summary>
        /// <param name="calendarEvent">The calendar event.</param>
        internal CalendarEventDto(CalendarEvent calendarEvent)
        {
            // Internal, so only this assembly builds it from an Ical.Net event.
            this.Title = calendarEvent.Summary;
            this.RetraitLocation = calendarEvent.Location;
            // Without DTSTART the event starts at the device's current local time. Without DTEND
            // it lasts one hour from the start, for example 14:00 to 15:00. Summary, Location and
            // Description pass through as they are and may be null.
            this.StartRetraitDate = calendarEvent.DtStart?.Value ?? DateTime.Now;
            this.EndRetraitDate = calendarEvent.DtEnd?.Value ?? this.StartRetraitDate.AddHours(1);
            this.Notes = calendarEvent.Description;
        }

        #endregion
    }
}
