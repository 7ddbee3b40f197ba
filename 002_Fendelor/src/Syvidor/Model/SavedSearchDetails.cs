/*
 * Has the same eleven string fields as PropertySavedSearchDetail: search ID, customer, city, type,
 * bed, bath, price bounds, advanced search, creation time and listing mail.
 */
namespace Syvidor.Model
{
    public class SavedSearchDetails
    {
        public string SearchId { get; set; }

        public string CustomerId { get; set; }

        public string P_City { get; set; }

        public string P_Type { get; set; }

        /// <summary>
        /// Bed and bath are strings and may be empty or null, so parse them before comparing.
        /// </summary>
        public string P_Bed { get; set; }

        public string P_Bath { get; set; }

        public string P_MinPrice { get; set; }

        public string P_MaxPrice { get; set; }

        public string Advance_Search { get; set; }

        public string CreatedOn { get; set; }

        public string Listing_Mail { get; set; }
    }
}
