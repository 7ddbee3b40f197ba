using Xamarin.Forms;

namespace Fendelor.Views
{
    /// <summary>
    /// The Dashboard opened from a saved search; Post hands it the day of that search.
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

        public string SavedSearchDay { get; private set; }

        public void Post(string day)
        {
            SavedSearchDay = day;
        }
    }
}
