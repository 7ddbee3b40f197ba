/*
 * Data holder for one activity-feed entry, with each field, including the date and the time, kept
 * as a string.
 */
namespace Fendelor.Model
{
    public class ActvityFeedListModel
    {
        public  string CustomerId { get; set;}
        public  string FirstName { set; get; }
        public  string LastName { get; set; }
        public  string Message { get; set; }
        public  string CreatedTo { get; set; }
        public  string Date { get; set; }
        public  string Time { get; set; }
    }
}
