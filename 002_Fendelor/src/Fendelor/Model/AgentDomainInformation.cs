/*
 * Holds one agent's domain name as a single settable property.
 */
using Newtonsoft.Json;

namespace Fendelor.Model
{
    public class AgentDomainInformation
    {
        public string domainName { get; set; }
    }
}
