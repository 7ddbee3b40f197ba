/*
 * Pairs a lead status name with its id in public fields.
 */
namespace Fendelor.Model
{
    public class CustomerStatusDetails
    {
        public string LeadStatusName;
        public string LeadStatusID;
    }
}
