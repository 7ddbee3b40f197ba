using Rg.Plugins.Popup.Pages;
using Syvidor.Model;
using Xamarin.Forms;

namespace FendeLor.Views
{
    /// <summary>
    /// Popup showing one saved search: its city, type, rooms and price range.
    /// </summary>
    public class SearchDialogue : PopupPage
    {
        public SearchDialogue(SavedSearchDetails search)
        {
            Content = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.White,
                Text = search.P_City + ", " + search.P_Type + ", " + search.P_Bed + " bed, " + search.P_Bath + " bath, " + search.P_MinPrice + " - " + search.P_MaxPrice
            };
        }
    }
}
