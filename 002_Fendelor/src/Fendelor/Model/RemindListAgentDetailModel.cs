using System.Collections.Generic;

namespace Fendelor.Model
{
    /// <summary>
    /// The reminderListAgent reply: the agent's reminders of one day.
    /// </summary>
    public class RemindListAgentDetailModel
    {
        public List<RemDetail> rem_details { get; set; }
    }
}
