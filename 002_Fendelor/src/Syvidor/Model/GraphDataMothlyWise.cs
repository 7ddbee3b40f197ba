using System.Collections.Generic;

namespace Syvidor.Model
{
    /// <summary>
    /// The monthlywiseGraphData reply: leads counted by month.
    /// </summary>
    public class GraphDataMothlyWise
    {
        public string firstName { get; set; }
        public List<AgentDasLeadCountMonthwiseGraph> agent_das_lead_count_monthwise_graph { get; set; }
    }
}
