/*
 * Gathers into one object a status and message, a user's identity and key, leads in full and CSV
 * form, and lookup tables for statuses, lead types, labels, cities, states and agents.
 */
using System.Collections.Generic;

namespace Syvidor.Model
{
    public class OfflineonlineUsers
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
        public List<CusLeadsList> cus_leads_list { get; set; }
        public Dictionary<string, string> leads_status { get; set; }
        /// <summary>
        /// agent_list nests AgencyList entries two levels deep, so finding an agent means walking
        /// each inner list.
        /// </summary>
        public List<List<AgencyList>> agent_list { get; set; }
        public Dictionary<string, string> lead_type { get; set; }
        public List<CusCsvLeadsList> cus_csv_leads_list { get; set; }
        public List<LeadLabelList> lead_label_list { get; set; }
        public Dictionary<string, string> city_list { get; set; }
        public Dictionary<string, string> state_list { get; set; }
    }

    /// <summary>
    /// Identifies one agent by first name, with its user id and broker id.
    /// </summary>
    public class AgencyList
    {
        public string brokerId { get; set; }

        public string firstName { get; set; }

        public string userId { get; set; }
    }

}
