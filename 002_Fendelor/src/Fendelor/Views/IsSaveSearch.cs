using Fendelor.Models;
using Rg.Plugins.Popup.Pages;
using System.Collections.Generic;
using Xamarin.Forms;
using static Fendelor.Models.SavedSearchModel;

namespace Fendelor.Views
{
    /// <summary>
    /// Popup telling the agent that a saved search is kept for the chosen day already.
    /// </summary>
    public class IsSaveSearch : PopupPage
    {
        public IsSaveSearch(IsSavePopUpObject popUpObject)
        {
            Content = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.White,
                Text = popUpObject.isFav ? "A favourite search is saved for this day already." : "A search is saved for this day already."
            };
        }

        /// <summary>
        /// True when no saved search is kept for the day, so saving it replaces nothing.
        /// </summary>
        public bool checkForReplace(List<SaveSearchModel> favSearch, string day)
        {
            return !favSearch.Exists(p => p.Day == day);
        }
    }
}
