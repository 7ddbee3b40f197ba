/*
 * One note tied to a customer ID, with date, time, category and notify-people kept as separate
 * unparsed strings.
 */
namespace Syvidor.Model
{
    public class IndividualCustomerLeadNoteDetail
    {
        public string CustLeadNoteId { get; set; }

        public string CustomerId { get; set; }

        public string Notes { get; set; }

        public string NoteDate { get; set; }

        public string NoteTime { get; set; }

        public string NoteCategory { get; set; }

        public string NotifyPeople { get; set; }
    }
}
