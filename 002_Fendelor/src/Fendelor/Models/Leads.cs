namespace Fendelor.Models
{
    /// <summary>
    /// One row of the grouped new-leads list: the lead's id with its label, pipeline stage and site.
    /// </summary>
    public class Leads
    {
        public string LeadDataID { get; set; }
        public string label { get; set; }
        public string pipeline { get; set; }
        public string siteName { get; set; }
    }
}
