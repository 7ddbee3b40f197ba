/*
 * Holds a label's ID, name and color code, plus a selectedstatus flag kept as a string.
 */
namespace Syvidor.Model
{
    public class LeadCustomerLabelList
    {
        public string labelid { get; set; }
        public string labelname { get; set; }
        public string colorcode { get; set; }
        public string selectedstatus { get; set; }
    }
}
