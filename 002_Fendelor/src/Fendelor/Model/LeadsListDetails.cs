/*
 * Lead display models. LeadListDetails holds contact, address and note text for a lead. LeadMsg
 * pairs a short summary with a Xamarin.Forms ImageSource, so it depends on the UI layer.
 */
using Xamarin.Forms;

namespace Fendelor.Model
{
    public class LeadListDetails
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CustomerId { get; set; }
        public string view_count { get; set; }
        public string Address { get; set; }
        public string LeadType { get; set; }
        public string reg_datetime { get; set; }
        public string PhoneNo { get; set; }
        public string EmailID { get; set; }
        public string reg_date { get; set; }
        public string Notes { get; set; }
        public string web_site { get; set; }
    }
    public class LeadMsg
    {
        public string FirstName { get; set; }
        public string view_count { get; set; }
        public string Address { get; set; }
        public string reg_datetime { get; set; }
        public ImageSource imgsource { get; set; }
    }
}
