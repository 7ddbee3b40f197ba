/*
 * Flat lead record covering contact, broker, agent, event, verification, status and activity data.
 * Every field is a string, so numbers and dates stay unparsed until a reader converts them. It has
 * the same fields as FilterModelNew except Duration.
 */
namespace Syvidor.Model
{
    public class LeadList
    {
        /// <summary>
        /// Empty constructor, so every property is null until it is assigned.
        /// </summary>
        public LeadList()
        {
        }
        public string brokerageName { get; set; }
        public string brokerId { get; set; }
        public string CustomerId { get; set; }
        /// <summary>
        /// This type ID and the LeadType text below are independent strings, and nothing here keeps
        /// them consistent.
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

        public string AgentID { get; set; }

        public string PartnerID { get; set; }

        public string ListingAgentID { get; set; }

        public string LabelID { get; set; }

        /// <summary>
        /// The registration time stays a raw string, and no format is checked here.
        /// </summary>
        public string reg_datetime { get; set; }

        public string web_site { get; set; }

        public string ImagePath { get; set; }

        /// <summary>
        /// Three agent slots as plain strings, any of which may remain null.
        /// </summary>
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

        /// <summary>
        /// These counts are strings, so convert them before summing or comparing and allow for
        /// null.
        /// </summary>
        public string view_count { get; set; }

        public string save_count { get; set; }

        /// <summary>
        /// The status ID and status name are assigned separately, and the class does not link them.
        /// </summary>
        public string LeadStatusId { get; set; }

        public string leadStatusName { get; set; }

        public string answer { get; set; }

        public string fld_price { get; set; }

        public string domainName { get; set; }

        public string Notes { get; set; }

        public string LeadType { get; set; }

        public string favcount { get; set; }

        public string helpcount { get; set; }

        public string Leadsourcename { get; set; }

        public string tripcount { get; set; }

        public string customerlog { get; set; }

        /// <summary>
        /// A message and a status held as unrelated strings.
        /// </summary>
        public string On_Off_message { get; set; }

        public string On_Off_status { get; set; }
    }
}
