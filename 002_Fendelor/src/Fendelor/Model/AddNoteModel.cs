/*
 * Data shapes that pair with JSON replies. AddRemainderResponse carries a reply's status, message
 * and user fields plus a numeric reminder id. AddresponsePostData carries the same status and user
 * fields plus a list of LeadCustomerNoteData records. Each note record keeps its id, customer id,
 * text, date, time, category and notify list as strings.
 */
using System.Collections.Generic;

namespace Fendelor.Model
{
    public class AddRemainderResponse
    {
        public int status { get; set; }
        public string message { get; set; }
        public string userId { get; set; }
        public string api_key { get; set; }
        public string login { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string roleId { get; set; }
        public string roleName { get; set; }
        public int reminder_id { get; set; }


    }
    public class AddresponsePostData
    {
        public int status { get; set; }
        public string message { get; set; }
        public string userId { get; set; }
        public string api_key { get; set; }
        public string login { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string roleId { get; set; }
        public string roleName { get; set; }
        /// <summary>
        /// Filled from the JSON key of the same name; it stays null when the reply lacks that key.
        /// </summary>
        public List<LeadCustomerNoteData> Lead_customer_note_data { get; set; }
    }

    public class LeadCustomerNoteData
    {
        public string CustLeadNoteId { get; set; }
        public string CustomerId { get; set; }
        public string Notes { get; set; }
        public string NoteDate { get; set; }
        public string NoteTime { get; set; }
        public string NoteCategory { get; set; }
        public string NotifyPeople { get; set; }
    }
}
