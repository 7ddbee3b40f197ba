// Stand-in for the Plugin.Calendars package (not served by any registry here): a reminder before
// an event (the app adds the package's default one).
namespace Plugin.Calendars.Abstractions
{
    public class CalendarEventReminder
    {
    }
}
