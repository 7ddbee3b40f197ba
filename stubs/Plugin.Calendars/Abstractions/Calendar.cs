// Stand-in for the Plugin.Calendars package (not served by any registry here): a device calendar.
namespace Plugin.Calendars.Abstractions
{
    public class Calendar
    {
        public string ExternalID { get; set; }
    }
}
