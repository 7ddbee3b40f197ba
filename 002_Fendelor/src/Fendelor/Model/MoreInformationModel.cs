using System.Collections.Generic;

namespace Fendelor.Model
{
    /// <summary>
    /// The moreDetails reply: the agent's domain information.
    /// </summary>
    public class MoreInformationModel
    {
        public List<AgentDomainInformation> agent_domain_information { get; set; }
    }
}
