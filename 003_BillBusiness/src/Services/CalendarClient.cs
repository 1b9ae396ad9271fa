/*
 * Adds events to the device calendar through a platform ICalendarService resolved from the
 * Xamarin.Forms DependencyService. The string overload parses iCalendar text with Ical.Net and
 * forwards only its first event.
 */
using System;
using System.Linq;
using Ical.Net;
using Xamarin.Forms;

namespace Bill.Business.Services
{
    public class CalendarClient
    {
        private readonly ICalendarService _calendarService;

        public CalendarClient()
        {
            _calendarService = DependencyService.Resolve<ICalendarService>();
        }

        public void AddEventToCalendar(CalendarEventDto eventCalendar, Action onCalendarEventReceivedAction)
        {
            _calendarService.AddEventToCalendar(eventCalendar, onCalendarEventReceivedAction);
        }

        public void AddEventToCalendar(string icsString, Action onCalendarEventReceivedAction = null)
        {
            try
            {
                var calendar = Calendar.Load(icsString);

                if (calendar == null || calendar.Events.Count == 0)
                {
                    throw new CalendarException("Calendar cannot be null or empty.");
                }

                // Later events are ignored. A missing start becomes now, and a missing end becomes
                // one hour after the start.
                var calendarEvent = new CalendarEventDto(calendar.Events.FirstOrDefault());

                _calendarService.AddEventToCalendar(calendarEvent, onCalendarEventReceivedAction);
            }
            catch (Exception e)
            {
                // Every failure, including the empty-calendar CalendarException above, is
                // rewrapped, so the original message ends up as the inner exception.
                throw new CalendarException("Unable to add event to calendar", e);
            }
        }
    }
}
