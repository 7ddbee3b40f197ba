using Xamarin.Forms;

namespace FendeLor.Views
{
    /// <summary>
    /// The details page of one listing, titled with its name.
    /// </summary>
    public class ViewPropertityListDetails : ContentPage
    {
        public ViewPropertityListDetails(int listingId, string listingName)
        {
            Title = listingName;
            Content = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Text = "Listing ID : " + listingId
            };
        }
    }
}
