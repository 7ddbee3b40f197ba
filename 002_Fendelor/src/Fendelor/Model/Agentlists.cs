/*
 * Data holder for one agent: a broker id, a first name and a user id.
 */
namespace Fendelor.Model
{
    public class AgentLists
    {
            public string brokerId { get; set; }
            public string firstName { get; set; }
            public string userId { get; set; }
    }

}
