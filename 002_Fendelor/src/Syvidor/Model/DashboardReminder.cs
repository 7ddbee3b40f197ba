/*
 * Stores a dashboard reminder as a row in a local SQLite table, where the database assigns the id
 * key on insert.
 */
using SQLite;

namespace Syvidor.Model
{
    public class DashboardReminder
    {
        
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }
        public string Name { get; set; }
        public string DateAppointment { get; set; }
        public string Description { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string EventLocation { get; set; }
    }
}
