/*
 * Reply model for the reminder screen: the same login header fields as the lead replies, then
 * lists of leads, saved searches, agents, notes, reminders and status changes. Two small row types
 * for status changes and reminders sit beside it.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Fendelor.Model
{
    public class AlaramManagerDetails
    {
        /// <summary>
        /// Typed as int here, whereas LeadsDetails types status as bool, so each reply shape must
        /// match its own field type.
        /// </summary>
        public int status { get; set; }

        public String message { get; set; }

        public String userId { get; set; }

        public String api_key { get; set; }

        public String login { get; set; }

        public String firstName { get; set; }

        public String lastName { get; set; }

        public String roleId { get; set; }

        public String roleName { get; set; }

        public List<LeadsDetail> leads_details { get; set; }

        /// <summary>
        /// Keyed by string, so a status id can be looked up directly to get its display name.
        /// </summary>
        public Dictionary<String, String> leads_status { get; set; }

        public List<SearchList> search_lists { get; set; }

        public List<AgentList> agent_list { get; set; }

        /// <summary>
        /// Typed as object, so each element keeps whatever JSON shape arrives without binding to a
        /// model.
        /// </summary>
        public List<object> cust_last_login { get; set; }

        public List<LeadCustNoteDetail> lead_cust_note_details { get; set; }
        public List<ReminderDetail> reminder_details { get; set; }
        public List<UpdatedCustomerStatu> updated_customer_status { get; set; }
    }
    /// <summary>
    /// Pairs a lead status name with its id after a status update.
    /// </summary>
    public class UpdatedCustomerStatu
    {
        public string leadStatusName { get; set; }
        public string leadstatusId { get; set; }
    }
    /// <summary>
    /// Every field is a string, including the date and time ones, so loading never parses or checks
    /// them.
    /// </summary>
    public class ReminderDetail
    {
        public string LeadRemId { get; set; }
        public string CustomerId { get; set; }
        public string RemType { get; set; }
        public string RemTypeName { get; set; }
        public string RemDetails { get; set; }
        public string RemDateTime { get; set; }
        public string RemAgentId { get; set; }

        public string RemCheckTime { get; set; }

        public string RemTime { get; set; }

        public string RemCreatedOn { get; set; }

        public string firstName { get; set; }
        public string lastName { get; set; }
    }

}
