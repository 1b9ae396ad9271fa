using System;

namespace Bill.Business.Services
{
    /// <summary>
    /// The device calendar: adds an event and calls back once the user answered.
    /// </summary>
    public interface ICalendarService
    {
        void AddEventToCalendar(CalendarEventDto eventCalendar, Action eventCalendarResponseAction);
    }
}
