/*
 * Saved property list entry in public fields; count and image are strings.
 */
namespace Fendelor.Model
{
    public class SavedPropertityList
    {
        public string SavedPropertyListingID;
        public string SavedPropertyName;
        public string SavedPropertyPropertyCount;
        public string SavedPropertyImg;
    }
}
