/*
 * Row model for a lead listing meant for CSV-style output. Counts, dates, login times and agent
 * names are all kept as text, so no parsing happens on load.
 */
using Newtonsoft.Json;
namespace Fendelor.Model
{
    public class CusCsvLeadsList
    {

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string PhoneNo { get; set; }

        public string EmailID { get; set; }

        public string CustomerId { get; set; }

        public string view_count { get; set; }

        public string save_count { get; set; }

        public string tripcount { get; set; }

        public string lead_type { get; set; }

        public string Label { get; set; }

        public string leadStatusName { get; set; }

        public string reg_datetime { get; set; }

        public string domainName { get; set; }

        /// <summary>
        /// Typed as object, like Agent3, so whatever JSON type arrives (number, string or null) is
        /// kept unconverted.
        /// </summary>
        public object fld_price { get; set; }

        public string location { get; set; }

        public string next_reminder { get; set; }

        public string answer { get; set; }

        public string last_login { get; set; }

        public string last_touch { get; set; }

        public string Agent1 { get; set; }

        public string Agent2 { get; set; }

        public object Agent3 { get; set; }

    }
}
