/*
 * Wraps one status id and name under status_lead, using a nested lead_Status type.
 */
using Newtonsoft.Json;
namespace Fendelor.Model
{
    public class LeadStatus
    {

        public lead_Status status_lead { get; set; }

        public class lead_Status
        {
            public string statusID { get; set; }

            public string Status { get; set; }
        }
    }
}
