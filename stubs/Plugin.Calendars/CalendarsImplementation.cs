// Stand-in for the Plugin.Calendars package (not served by any registry here): the device's
// calendars and their events live in calendars.json in the app's data folder, a JSON array of
// { ExternalID, Name, Events: [CalendarEvent...] }. A store without calendars gets the one
// calendar a phone always has, "Fendelor" (ExternalID "default").
using Plugin.Settings;
using System;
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
                    .Select(c => new Calendar { ExternalID = c.ExternalID, Name = c.Name })
                    .ToList();
                return Task.FromResult(calendars);
            }
        }

        public Task AddOrUpdateEventAsync(Calendar calendar, CalendarEvent calendarEvent)
        {
            if (calendarEvent.End < calendarEvent.Start)
            {
                throw new ArgumentException("End time may not precede start time", nameof(calendarEvent));
            }
            lock (locker)
            {
                List<StoredCalendar> calendars = Load();
                StoredCalendar stored = calendars.FirstOrDefault(c => c.ExternalID == calendar?.ExternalID);
                if (stored == null)
                {
                    throw new ArgumentException("Specified calendar does not exist on device", nameof(calendar));
                }
                if (string.IsNullOrEmpty(calendarEvent.ExternalID))
                {
                    calendarEvent.ExternalID = Guid.NewGuid().ToString("N");
                    stored.Events.Add(calendarEvent);
                }
                else
                {
                    int index = stored.Events.FindIndex(e => e.ExternalID == calendarEvent.ExternalID);
                    if (index < 0)
                    {
                        throw new ArgumentException("Specified calendar event does not exist on device", nameof(calendarEvent));
                    }
                    stored.Events[index] = calendarEvent;
                }
                DataFolder.Write(FileName, calendars);
            }
            return Task.CompletedTask;
        }

        static List<StoredCalendar> Load()
        {
            List<StoredCalendar> calendars = DataFolder.Read<List<StoredCalendar>>(FileName);
            if (calendars == null || calendars.Count == 0)
            {
                calendars = new List<StoredCalendar> { new StoredCalendar { ExternalID = "default", Name = "Fendelor" } };
            }
            return calendars;
        }

        class StoredCalendar
        {
            public string ExternalID { get; set; }

            public string Name { get; set; }

            public List<CalendarEvent> Events { get; set; } = new List<CalendarEvent>();
        }
    }
}
