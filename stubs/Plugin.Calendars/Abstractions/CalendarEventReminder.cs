// Stand-in for the Plugin.Calendars package (not served by any registry here): a reminder before
// an event, 15 minutes before by default as in the package.
using System;

namespace Plugin.Calendars.Abstractions
{
    public class CalendarEventReminder
    {
        public TimeSpan TimeBefore { get; set; } = TimeSpan.FromMinutes(15);
    }
}
