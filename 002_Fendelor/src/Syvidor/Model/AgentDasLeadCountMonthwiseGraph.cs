/*
 * Pairs a month name with a lead count, both held as strings.
 */
namespace Syvidor.Model
{
    public class AgentDasLeadCountMonthwiseGraph
    {
        public string leadcount { get; set; }
        public string month_name { get; set; }
    }
}
