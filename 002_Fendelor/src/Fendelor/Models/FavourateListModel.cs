using System.Collections.Generic;

namespace Fendelor.Models
{
    /// <summary>
    /// The agent's saved searches.
    /// </summary>
    public class FavourateListModel
    {
        public List<SavedSearchModel.SaveSearchModel> favList { get; set; }
    }
}
