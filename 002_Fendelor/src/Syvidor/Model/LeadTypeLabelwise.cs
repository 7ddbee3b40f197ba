/*
 * Has the same fields as LabelLeadList, except that lead_type is named LeadType here and a
 * Duration field is added. Agent2 and Agent3 are again typed object.
 */
namespace Syvidor.Model
{
    public class LeadTypeLabelwise
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string PhoneNo { get; set; }

        public string EmailID { get; set; }

        public string CustomerId { get; set; }

        public string view_count { get; set; }

        public string save_count { get; set; }

        public string tripcount { get; set; }

        public string LeadType { get; set; }

        public string Label { get; set; }

        public string leadStatusName { get; set; }

        public string reg_datetime { get; set; }

        public string domainName { get; set; }

        public string fld_price { get; set; }

        public string location { get; set; }

        /// <summary>
        /// Reminder, last-login and last-touch times are raw strings, so parse them before
        /// comparing.
        /// </summary>
        public string next_reminder { get; set; }

        public string answer { get; set; }

        public string last_login { get; set; }

        public string last_touch { get; set; }

        public string Agent1 { get; set; }

        /// <summary>
        /// Typed object, so its value needs a type check or a conversion before it can be used as
        /// text.
        /// </summary>
        public object Agent2 { get; set; }

        public object Agent3 { get; set; }

        /// <summary>
        /// An extra field that LabelLeadList lacks, and no unit is fixed here.
        /// </summary>
        public string Duration { get; set; }
    }
}
