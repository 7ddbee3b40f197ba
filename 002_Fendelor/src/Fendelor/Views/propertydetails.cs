using Fendelor.Models;
using Xamarin.Forms;

namespace Fendelor.Views
{
    /// <summary>
    /// The details page of one property; it shows the property's id.
    /// </summary>
    public class propertydetails : ContentPage
    {
        public propertydetails(PropertyModel property)
        {
            Title = "Property Details";
            Content = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Text = "Property " + property.property_Id
            };
        }
    }
}
