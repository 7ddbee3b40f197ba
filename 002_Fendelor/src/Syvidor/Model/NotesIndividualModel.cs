using System.Collections.Generic;

namespace Syvidor.Model
{
    /// <summary>
    /// The LeadIndivdualDetails reply: one note and the agent who wrote it.
    /// </summary>
    public class NotesIndividualModel
    {
        public string firstName { get; set; }
        public string lastName { get; set; }
        public List<IndividualCustomerLeadNoteDetail> individual_customer_lead_note_details { get; set; }
    }
}
