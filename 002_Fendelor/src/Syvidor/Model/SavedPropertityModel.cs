/*
 * Holds a saved listing's ID, name, image, URL, count and city, all strings, so the count needs
 * parsing before arithmetic.
 */
namespace Syvidor.Model
{
    public class SavedPropertityModel
    {
        public string savedListingID { get; set; }
        public string savedPropertityName { get; set; }
        public string savedImage { get; set; }
        public string savedPropertityUrl { get; set; }
        public string savedPropertityCount { get; set; }
        public string savedPropertityCityt { get; set; }
    }
}
