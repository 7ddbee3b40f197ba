/*
 * One lead note, with date and time kept as separate strings.
 */
using Newtonsoft.Json;

namespace Fendelor.Model
{
    public class NotestListDetails
    {

        public string Notes { get; set; }

        public string CustLeadNoteId { get; set; }

        public string NoteDate { get; set; }

        public string NoteTime { get; set; }

        public string NoteCategory { get; set; }
    }
}
