/*
 * Models the lead detail reply and its row types: saved searches, agents, notes, label colours and
 * a condensed lead row. LeadsDetails holds a list of each alongside the status and lead type
 * lookups. Every value is text except status, so counts, prices and dates are not parsed on load.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Fendelor.Model
{
    /// <summary>
    /// Same four fields as SearchListDetails, but as properties rather than fields.
    /// </summary>
    public class SearchList
    {

        public string fld_address_details { get; set; }

        public string fld_building_type { get; set; }

        public string fld_building_detail { get; set; }

        public string fld_price { get; set; }
    }

    /// <summary>
    /// One agent entry, linking a broker id to a user id and first name.
    /// </summary>
    public class AgentList
    {

        public string brokerId { get; set; }

        public string firstName { get; set; }

        public string userId { get; set; }

    }

    /// <summary>
    /// Adds CustomerId and NotifyPeople to the fields of NotestListDetails.
    /// </summary>
    public class LeadCustNoteDetail
    {

        public string CustLeadNoteId { get; set; }

        public string CustomerId { get; set; }

        public string Notes { get; set; }

        public string NoteDate { get; set; }

        public string NoteTime { get; set; }

        public string NoteCategory { get; set; }

        public string NotifyPeople { get; set; }

    }
    /// <summary>
    /// Lead detail reply. Its header fields repeat those of UserDetailsModel and
    /// AlaramManagerDetails.
    /// </summary>
    public class LeadsDetails
    {

        /// <summary>
        /// A bool here, so the reply must send true or false for this field to bind.
        /// </summary>
        public bool status { get; set; }

        public string message { get; set; }

        public string userId { get; set; }

        public string api_key { get; set; }

        public string login { get; set; }

        public string firstName { get; set; }

        public string lastName { get; set; }

        public string roleId { get; set; }

        public string roleName { get; set; }

        public List<LeadsDetail> leads_details { get; set; }

        public Dictionary<String, String> leads_status { get; set; }

        public List<SearchList> search_lists { get; set; }

        public List<AgentList> agent_list { get; set; }

        /// <summary>
        /// Maps lead type ids to names in a dictionary, unlike LeadsLists, which binds lead_type to
        /// the fixed LeadType keys.
        /// </summary>
        public Dictionary<String, String> lead_type { get; set; }

        public List<object> cust_last_login { get; set; }

        public List<LeadCustNoteDetail> lead_cust_note_details { get; set; }
        /// <summary>
        /// Colour names and codes arrive as separate lists, so any pairing between them rests on
        /// list order.
        /// </summary>
        public List<LeadLabelName> lead_label_name { get; set; }
        public List<LeadLabelCode> lead_label_code { get; set; }
        public List<LeadsDetailss> leadsDetailss { get; set; }
        public List<Syvidor.Model.LabelList> labelLists { get; set; }

    }
    public class LeadLabelCode
    {
        public string colorcode { get; set; }
    }
    public class LeadLabelName
    {
        public string colorname { get; set; }
    }
    /// <summary>
    /// Condensed lead row with every value kept as text.
    /// </summary>
    public class LeadsDetailss
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CustomerId { get; set; }
        public string view_count { get; set; }
        public string Address { get; set; }
        public string LeadType { get; set; }
        public string save_count { get; set; }
        public string favcount { get; set; }
        public string reg_date { get; set; }
        public string helpcount { get; set; }
        public string Leadsourcename { get; set; }
        public string fld_price { get; set; }
        public string Duration { get; set; }
        public string Calculation { get; set; }
        public string On_Off_message { get; set; }
        public string LeadStatusId { get; set; }
        /// <summary>
        /// Label ids kept as one string, not as a list.
        /// </summary>
        public string LabelIds { get; set; }
        /// <summary>
        /// Holds TermsListData2 items, the same type as SaveSettings.termListGetData.
        /// </summary>
        public IEnumerable<TermsListData2> ListOfLabels { get; set; }
    }
}
