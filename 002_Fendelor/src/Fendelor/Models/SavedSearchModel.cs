namespace Fendelor.Models
{
    /// <summary>
    /// Holds the saved-search types.
    /// </summary>
    public class SavedSearchModel
    {
        /// <summary>
        /// One saved search: the day it is kept for and whether it is among the selected ones.
        /// </summary>
        public class SaveSearchModel
        {
            public string Day { get; set; }
            public bool selected { get; set; }
        }
    }
}
