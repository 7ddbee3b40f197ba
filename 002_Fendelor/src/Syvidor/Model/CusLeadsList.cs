/*
 * Describes one lead in full, from contact and address details through assigned agents, event
 * flags, verification fields and activity counts, with every value except customerlog held as a
 * string. OfflineonlineUsers carries these records in cus_leads_list, and the shorter
 * CusCsvLeadsList repeats several of the same fields under the same names.
 */
namespace Syvidor.Model
{
    public class CusLeadsList
    {
        public string brokerageName { get; set; }
        public string brokerId { get; set; }
        public string CustomerId { get; set; }
        /// <summary>
        /// LeadtypeID and LeadType both sit on the record, so the type can be read as an id or as
        /// text without a lookup.
        /// </summary>
        public string LeadtypeID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PhoneNo { get; set; }
        public string EmailID { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string LeadsourceMId { get; set; }
        /// <summary>
        /// AgentID, PartnerID, ListingAgentID and LabelID hold keys into the agent and label lists
        /// in OfflineonlineUsers, not names.
        /// </summary>
        public string AgentID { get; set; }
        public string PartnerID { get; set; }
        public string ListingAgentID { get; set; }
        public string LabelID { get; set; }
        /// <summary>
        /// Registration and login times stay as strings, so any date comparison or sorting needs
        /// parsing first.
        /// </summary>
        public string reg_datetime { get; set; }
        public string web_site { get; set; }
        public string ImagePath { get; set; }
        public string Agent1 { get; set; }
        public string Agent2 { get; set; }
        public string Agent3 { get; set; }
        public string Delete { get; set; }
        public string Password { get; set; }
        public string ProfilePhoto { get; set; }
        public string EmailEvent { get; set; }
        public string TextEvent { get; set; }
        public string PropertyEvent { get; set; }
        public string FavoriteEvent { get; set; }
        public string Budget { get; set; }
        public string PhoneVerification { get; set; }
        public string EmailVerification { get; set; }
        public string voipuserid { get; set; }
        public string view_count { get; set; }
        public string save_count { get; set; }
        /// <summary>
        /// The status is carried twice, as LeadStatusId and as leadStatusName, and code that
        /// changes one should keep the other in step.
        /// </summary>
        public string LeadStatusId { get; set; }
        public string leadStatusName { get; set; }
        public string answer { get; set; }
        public string fld_price { get; set; }
        public string domainName { get; set; }
        public string Notes { get; set; }
        public string LeadType { get; set; }
        /// <summary>
        /// The favorite, help and trip counts are strings like view_count and save_count, so they
        /// need parsing before any arithmetic.
        /// </summary>
        public string favcount { get; set; }
        public string helpcount { get; set; }
        public string Leadsourcename { get; set; }
        public string tripcount { get; set; }
        /// <summary>
        /// customerlog is typed object, so it can hold any shape of value and readers must check
        /// its type before use.
        /// </summary>
        public object customerlog { get; set; }
        public string On_Off_message { get; set; }
        public string LastLoginDateTime { get; set; }
        public string On_Off_status { get; set; }

    }
}
