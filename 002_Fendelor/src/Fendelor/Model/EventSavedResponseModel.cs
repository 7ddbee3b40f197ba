namespace Fendelor.Model
{
    /// <summary>
    /// The eventStored reply; status 1 means the event was saved.
    /// </summary>
    public class EventSavedResponseModel
    {
        public int status { get; set; }
    }
}
