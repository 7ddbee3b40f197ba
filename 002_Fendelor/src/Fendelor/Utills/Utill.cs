using Fendelor.Models;
using Newtonsoft.Json;
using Plugin.Settings;
using System.Collections.Generic;

namespace Fendelor.Utills
{
    /// <summary>
    /// Shared values of the saved searches: the stored list, the date and time formats and the day
    /// last chosen.
    /// </summary>
    public static class Utill
    {
        public static string DateFormat { get; set; } = "dd MMM yyyy";
        public static string TimeFormat { get; set; } = "hh:mm tt";
        public static string SelectedDay { get; set; }

        /// <summary>
        /// The saved searches stored as JSON under the "SavedSearch" setting; an empty list when
        /// none are stored.
        /// </summary>
        public static FavourateListModel GetSearch()
        {
            string saved = CrossSettings.Current.GetValueOrDefault("SavedSearch", string.Empty);
            FavourateListModel search = JsonConvert.DeserializeObject<FavourateListModel>(saved);
            return search ?? new FavourateListModel { favList = new List<SavedSearchModel.SaveSearchModel>() };
        }
    }
}
