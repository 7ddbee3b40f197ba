using System.Collections.Generic;

namespace Fendelor.Model
{
    /// <summary>
    /// The domainList reply: the agent's web domains.
    /// </summary>
    public class DomainResponseModel
    {
        public List<DomainList> domain_list { get; set; }
    }
}
