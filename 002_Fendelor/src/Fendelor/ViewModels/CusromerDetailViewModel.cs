using System.Collections.Generic;
using Fendelor.Model;

namespace Fendelor.ViewModels
{
    /// <summary>
    /// One customer's lead rows, statuses, notes and searches, as CusromerDetailPage binds them.
    /// </summary>
    public class CusromerDetailViewModel
    {
        public string CustomerId { get; set; }
        public List<LeadListDetails> list { get; set; }
        public List<CustomerStatusDetails> cusStatusList { get; set; }
        public List<NotestListDetails> ListNotes { get; set; }
        public List<SearchListDetails> cSearchList { get; set; }
    }
}
