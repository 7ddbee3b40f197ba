/*
 * Holds a lead status name and count as strings, the same shape as AgentDasLeadStatusCountGraph.
 */
namespace Syvidor.Model
{
    public class AgentLeadStatusCountGraph
    {
        public string leadstatuscount { get; set; }
        public string leadStatusName { get; set; }
    }
}
