// Stand-in for the Plugin.Calendars package (not served by any registry here): an event in a
// device calendar.
using System;
using System.Collections.Generic;

namespace Plugin.Calendars.Abstractions
{
    public class CalendarEvent
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string Location { get; set; }

        public DateTime Start { get; set; }

        public DateTime End { get; set; }

        public IList<CalendarEventReminder> Reminders { get; set; }
    }
}
