/*
 * Carries one pipeline request's filter values as plain settable properties, the date range as two
 * strings and the domain choice as a DomainTypes value; nothing here checks them or sets defaults.
 */
namespace Fendelor.Models
{
    /// <summary>
    /// Filters of a pipeline request.
    /// </summary>
    public class PipelineFillters
    {
        public string Domain { get; set; }
        public string SearchString { get; set; }
        public string QualifiedStatus { get; set; }
        public string Type { get; set; }
        public DomainTypes DomainType { get; set; }
        public string CustomFieldFilter { get; set; }
        public string fromDate { get; set; }
        public string toDate { get; set; }
        public int FillterState { get; set; }
    }
}
