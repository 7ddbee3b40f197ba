/*
 * Pairs a lead status name with its count, both held as strings.
 */
namespace Syvidor.Model
{
    public class AgentDasLeadStatusCountGraph
    {
        public string leadstatuscount { get; set; }
        public string leadStatusName { get; set; }
    }
}
