/*
 * Flat row with a lead's contact details, counts, status, dates and agents. Most fields are
 * strings, but Agent2 and Agent3 are typed object. They accept any assigned value, and readers
 * must cast or convert them.
 */
namespace Syvidor.Model
{
    public class LabelLeadList
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string PhoneNo { get; set; }

        public string EmailID { get; set; }

        public string CustomerId { get; set; }

        /// <summary>
        /// View, save and trip counts are strings and need parsing before arithmetic.
        /// </summary>
        public string view_count { get; set; }

        public string save_count { get; set; }

        public string tripcount { get; set; }

        public string lead_type { get; set; }

        /// <summary>
        /// A single Label string, unlike the LabelID field carried by the other lead models.
        /// </summary>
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

        /// <summary>
        /// Unlike Agent1 this is typed object, so check its runtime type before treating it as
        /// text.
        /// </summary>
        public object Agent2 { get; set; }

        public object Agent3 { get; set; }
    }
}
