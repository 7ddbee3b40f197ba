/*
 * Plain data holder for one follow-up of the follow-up reply, with one public settable property
 * for each reply field and no logic. FollowUpsMaster extends it with the list's own spellings of
 * the id and name and a creation date.
 */
namespace Fendelor.Models
{
    /// <summary>
    /// A follow-up as the follow-up reply holds it.
    /// </summary>
    public class FollowUps
    {
        public string FOLLOWUP_ID { get; set; }
        public string FOLLOWDATE { get; set; }
        public string FOLLOWTIME { get; set; }
        public string LDID { get; set; }
        public string USERID { get; set; }
        public string ROWVERSION { get; set; }
        public string TXNSTATUS { get; set; }
        public string SOURCETYPE { get; set; }
        public string REMINDER { get; set; }
        public string REMARKS { get; set; }
        public string CITIZENNAME { get; set; }
        public string COMPANYID { get; set; }
        public string COMPANYEMAIL { get; set; }
        public string CONTACT { get; set; }
        public string EMAIL { get; set; }
        public string COMPANYNAME { get; set; }
        public string NEXT_FOLLOWDATE { get; set; }
        public string NEXT_FOLLOWTIME { get; set; }
        public string NEW_FOLLOW_UP { get; set; }
        public string FOLLOWUP_COUNT { get; set; }
        public string FLAG { get; set; }
        public string LAST_UPDATE_DATE { get; set; }
        public string STATUS { get; set; }
        /// <summary>
        /// LABELS is the only field that is not a string; every date, time, count and coordinate,
        /// NEXT_FOLLOWDATE and LATITUDE included, is kept here as unparsed text.
        /// </summary>
        public long LABELS { get; set; }
        public string JSON_DATAP { get; set; }
        public string LATITUDE { get; set; }
        public string LONGITUDE { get; set; }
    }
}
