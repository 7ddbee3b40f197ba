// Stand-in for the Plugin.Calendars package (not served by any registry here): the device
// calendars.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Plugin.Calendars.Abstractions
{
    public interface ICalendars
    {
        Task<IList<Calendar>> GetCalendarsAsync();

        Task AddOrUpdateEventAsync(Calendar calendar, CalendarEvent calendarEvent);
    }
}
