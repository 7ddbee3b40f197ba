/*
 * Reminder as shown to the user: title, description, date-time text and agent name, all strings.
 */
using Fendelor.Helper;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Fendelor.Model
{
    public class RemDetail
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public string ReminderDateTime { get; set; }

        public string agent_name { get; set; }


    }
}
