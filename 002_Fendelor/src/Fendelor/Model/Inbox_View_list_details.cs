/*
 * Models one opened mail. ResultInbox repeats the list fields and adds the body and an html flag,
 * and Inbox_View_list_details pairs it with a content type string. Here the date stays as raw text
 * with no formatting.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Fendelor.Model
{
    public class Attachment_Inbox
    {

        public string name { get; set; }

        public int? size { get; set; }
    }

    public class ResultInbox
    {

        public List<string> to { get; set; }

        public List<string> reply_to { get; set; }

        public string from { get; set; }

        public string date { get; set; }

        public string subject { get; set; }

        public string uid { get; set; }

        public bool unread { get; set; }

        public bool answered { get; set; }

        public string body { get; set; }

        /// <summary>
        /// Tells whether body holds HTML or plain text.
        /// </summary>
        public bool html { get; set; }

        /// <summary>
        /// Uses the Attachment type from the inbox list model, so both views share one attachment
        /// shape.
        /// </summary>
        public List<Attachment> attachments { get; set; }

    }

    public class Inbox_View_list_details
    {

        public string type_content { get; set; }

        public ResultInbox result_inbox { get; set; }

    }
}
