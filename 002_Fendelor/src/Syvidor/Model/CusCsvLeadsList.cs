/*
 * Holds one row of lead data as plain text properties; OfflineonlineUsers carries a list of these
 * rows in cus_csv_leads_list, alongside the fuller CusLeadsList records.
 */
namespace Syvidor.Model
{
    public class CusCsvLeadsList
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PhoneNo { get; set; }
        public string EmailID { get; set; }
        public string CustomerId { get; set; }
        /// <summary>
        /// View, save and trip counts are kept as strings, so callers must parse them before doing
        /// arithmetic on them.
        /// </summary>
        public string view_count { get; set; }
        public string save_count { get; set; }
        public string tripcount { get; set; }
        public string lead_type { get; set; }
        public string Label { get; set; }
        public string leadStatusName { get; set; }
        public string reg_datetime { get; set; }
        public string domainName { get; set; }
        public string fld_price { get; set; }
        public string location { get; set; }
        public string next_reminder { get; set; }
        public string answer { get; set; }
        public string last_login { get; set; }
        public string last_touch { get; set; }
        public string Agent1 { get; set; }
        public string Agent2 { get; set; }
        /// <summary>
        /// Agent3 is typed object, unlike the two string agent fields, so it can hold any value and
        /// readers need to check its type before use.
        /// </summary>
        public object Agent3 { get; set; }

    }
}
