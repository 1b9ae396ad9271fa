// Stands in for 004_BillDroid CalendarServiceImplementation: hands a new event to the phone's
// calendar app (which, as on Android, gives the app no answer back).
using System;
using Bill.Business.Services;

namespace Bill.Host.Services
{
    public class HostCalendarService : ICalendarService
    {
        public void AddEventToCalendar(CalendarEventDto eventCalendar, Action eventCalendarResponseAction) =>
            DeviceLog.Show("calendar app: new event \"" + eventCalendar.Title + "\" " + eventCalendar.StartRetraitDate.ToString("yyyy-MM-dd HH:mm")
                           + " - " + eventCalendar.EndRetraitDate.ToString("HH:mm") + " at " + eventCalendar.RetraitLocation + (string.IsNullOrEmpty(eventCalendar.Notes) ? "" : ": " + eventCalendar.Notes));
    }
}
