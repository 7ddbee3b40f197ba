/*
 * One lead's contact, count, registration, note, type, broker, verification and label fields, all
 * strings.
 */
namespace Syvidor.Model
{
    public class LeadDetailsNotes
    {
        public string CustomerId { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Address { get; set; }

        public string PhoneNo { get; set; }

        public string EmailID { get; set; }

        public string view_count { get; set; }

        public string save_count { get; set; }

        /// <summary>
        /// Older view and save counts are kept beside the current ones, and this class never
        /// compares or updates them.
        /// </summary>
        public string view_count_old { get; set; }

        public string save_count_old { get; set; }

        public string web_site { get; set; }

        /// <summary>
        /// The reg_datetime and reg_date fields are separate strings, and nothing here derives one
        /// from the other.
        /// </summary>
        public string reg_datetime { get; set; }

        public string reg_date { get; set; }

        public string Notes { get; set; }

        public string LeadType { get; set; }

        public string brokerageName { get; set; }

        public string PhoneVerification { get; set; }

        public string EmailVerification { get; set; }

        public string brokerId { get; set; }

        public string LabelID { get; set; }
    }
}
