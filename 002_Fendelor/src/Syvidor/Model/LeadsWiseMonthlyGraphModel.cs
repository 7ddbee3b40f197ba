using System.Collections.Generic;

namespace Syvidor.Model
{
    /// <summary>
    /// The leadWiseGraphData reply: leads counted by pipeline status.
    /// </summary>
    public class LeadsWiseMonthlyGraphModel
    {
        public List<AgentLeadStatusCountGraph> agent_das_lead_status_count_graph { get; set; }
    }
}
