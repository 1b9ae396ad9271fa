/*
 * Opens the device calendar app on a prefilled new-event screen built from a CalendarEventDto,
 * with the pickup start and end dates converted to Unix milliseconds. The intent is started from
 * the current activity. If the launch throws a Java exception, the error is logged and a long
 * toast tells the user no calendar app was found.
 */
using System;
using Android.Content;
using Android.Provider;
using Android.Widget;
using Bill.Business.Core;
using Bill.Business.Resources;
using Bill.Business.Services;
using Java.Lang;
using Xamarin.Essentials;

namespace Bill.Droid.Services.Calendar
{
    public class CalendarServiceImplementation : ICalendarService
    {
        private const int CalendarId = 1;
        
        public void AddEventToCalendar(CalendarEventDto eventCalendar, Action eventCalendarResponseAction)
        {
            var calendarIntent = new Intent(Intent.ActionInsert);
            calendarIntent.SetData(CalendarContract.Events.ContentUri);
            calendarIntent.AddFlags(ActivityFlags.NewTask);
            calendarIntent.PutExtra("calendar_id", CalendarId);
            calendarIntent.PutExtra("title", eventCalendar.Title);
            calendarIntent.PutExtra("description", eventCalendar.Notes);
            calendarIntent.PutExtra("eventLocation", eventCalendar.RetraitLocation);
            // The calendar insert intent reads begin and end times as milliseconds since the Unix
            // epoch, in UTC.
            calendarIntent.PutExtra("beginTime", GetMillisecondsFromDateTime(eventCalendar.StartRetraitDate));
            calendarIntent.PutExtra("endTime", GetMillisecondsFromDateTime(eventCalendar.EndRetraitDate));
            try
            {
                var mainActivity = (MainActivity) Platform.CurrentActivity;
                mainActivity.StartActivity(calendarIntent);
            }
            catch (Java.Lang.Exception e)
            {
                // Typically reached through ActivityNotFoundException when no installed app
                // handles the insert intent.
                Logger.WriteLog("Cannot launch Calendar application: "+ e.Message);
                Toast.MakeText(Android.App.Application.Context, TextResources.Calendar_NotFound_Erreur, ToastLength.Long).Show();
            }
        }

        private long GetMillisecondsFromDateTime(DateTime dateTime)
        {
            // The offset follows the DateTime's Kind: Utc gives zero, while Local or Unspecified
            // use the device zone. So 01:00 on 1 Jan 1970 local time at UTC+1 yields 0.
            var retraitDateOffset = new DateTimeOffset(dateTime);
            var millsFromDateTime = retraitDateOffset.ToUnixTimeMilliseconds();
            return millsFromDateTime;
        }
    }
}
