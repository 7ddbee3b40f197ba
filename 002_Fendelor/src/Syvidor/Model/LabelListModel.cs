using System.Collections.Generic;

namespace Syvidor.Model
{
    /// <summary>
    /// The labelListDisplay reply: the agent's labels, each marked as on the lead or not.
    /// </summary>
    public class LabelListModel
    {
        public List<LeadCustomerLabelList> lead_customer_label_list_checked { get; set; }
    }
}
