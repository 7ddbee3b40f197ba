/*
 * Holds one domain name, the same shape as AgentDomainInformation.
 */
using Newtonsoft.Json;
namespace Fendelor.Model
{
    public class DomainList
    {

        public string domainName { get; set; }


    }
}
