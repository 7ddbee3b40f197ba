/*
 * Holds a viewed listing's ID, name, count, image, URL and city, all strings, matching
 * SavedPropertityModel under view-prefixed names.
 */
namespace Syvidor.Model
{
    public class ViewPropertityModels
    {
        public string viewListingID { get; set; }
        public string viewPropertityName { get; set; }
        public string viewPropertityCount { get; set; }
        public string viewImagePropertity { get; set; }
        public string viewPropertyListUrl { get; set; }
        public string viewPropertyCity { get; set; }
    }
}
