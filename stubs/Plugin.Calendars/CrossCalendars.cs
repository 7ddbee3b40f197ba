// Stand-in for the Plugin.Calendars package (not served by any registry here): the shared device
// calendar service.
using Plugin.Calendars.Abstractions;

namespace Plugin.Calendars
{
    public static class CrossCalendars
    {
        public static ICalendars Current { get; } = new CalendarsImplementation();
    }
}
