/*
 * Models the leads list reply: the shared login header fields, then full lead rows, CSV-style
 * rows, statuses and the numbered lead type names.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
namespace Fendelor.Model
{
    public class LeadsLists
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

        public List<CusLeadsLists> cus_leads_list { get; set; }

        public LeadsStatuss leads_status { get; set; }

        /// <summary>
        /// Uses LeadType, so only the JSON keys "1", "2" and "3" bind.
        /// </summary>
        public LeadType lead_type { get; set; }

        public List<CusCsvLeadsList> cus_csv_leads_list { get; set; }


    }
}
