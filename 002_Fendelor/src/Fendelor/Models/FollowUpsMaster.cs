using System;

namespace Fendelor.Models
{
    /// <summary>
    /// A follow-up as the follow-up list shows it: the reply's fields, with the id and the
    /// citizen's name under the list's own spellings and the creation date.
    /// </summary>
    public class FollowUpsMaster : FollowUps
    {
        public string FOLLWUP_ID { get; set; }
        public string CITIZENAME { get; set; }
        public DateTime CREATE_DATE { get; set; }
    }
}
