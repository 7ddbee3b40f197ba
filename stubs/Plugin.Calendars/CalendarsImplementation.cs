// Stand-in for the Plugin.Calendars package (not served by any registry here): the device's
// calendars and their events live in calendars.json in the app's data folder, a JSON array of
// { ExternalID, Events: [CalendarEvent...] }. A store without calendars gets the one calendar a
// phone always has (ExternalID "default"). AddOrUpdateEventAsync adds the event to the calendar.
using Plugin.Settings;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Calendars.Abstractions;

namespace Plugin.Calendars
{
    internal class CalendarsImplementation : ICalendars
    {
        const string FileName = "calendars.json";
        static readonly object locker = new object();

        public Task<IList<Calendar>> GetCalendarsAsync()
        {
            lock (locker)
            {
                IList<Calendar> calendars = Load()
                    .Select(c => new Calendar { ExternalID = c.ExternalID })
                    .ToList();
                return Task.FromResult(calendars);
            }
        }

        public Task AddOrUpdateEventAsync(Calendar calendar, CalendarEvent calendarEvent)
        {
            lock (locker)
            {
                List<StoredCalendar> calendars = Load();
                calendars.First(c => c.ExternalID == calendar.ExternalID).Events.Add(calendarEvent);
                DataFolder.Write(FileName, calendars);
            }
            return Task.CompletedTask;
        }

        static List<StoredCalendar> Load()
        {
            List<StoredCalendar> calendars = DataFolder.Read<List<StoredCalendar>>(FileName);
            if (calendars == null || calendars.Count == 0)
            {
                calendars = new List<StoredCalendar> { new StoredCalendar { ExternalID = "default" } };
            }
            return calendars;
        }

        class StoredCalendar
        {
            public string ExternalID { get; set; }

            public List<CalendarEvent> Events { get; set; } = new List<CalendarEvent>();
        }
    }
}
