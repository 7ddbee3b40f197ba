/*
 * Pairs a status ID with a status name, both strings.
 */
namespace Syvidor.Model
{
    public class LeadStatusNew
    {
        public string statusID { get; set; }
        public string statusName { get; set; }
    }
}
