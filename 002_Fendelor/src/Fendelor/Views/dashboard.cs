namespace Fendelor.Views
{
    /// <summary>
    /// The Dashboard opened from a saved search; Post takes the day of that search, which the
    /// dashboard does not use.
    /// </summary>
    public class dashboard : Dashboard
    {
        public dashboard()
        {
        }

        public dashboard(bool fromSavedSearch, bool? isFavourite, bool fromHistory, string day)
        {
            FromSavedSearch = fromSavedSearch;
            Post(day);
        }

        public bool FromSavedSearch { get; set; }

        public void Post(string day)
        {
        }
    }
}
