/*
 * A saved property search holding an ID, the owning customer ID, city, type, bed and bath, price
 * bounds, advanced-search text, creation time and a listing mail setting. All of these are
 * strings.
 */
namespace Syvidor.Model
{
    public class PropertySavedSearchDetail
    {
        public string SearchId { get; set; }

        public string CustomerId { get; set; }

        public string P_City { get; set; }

        public string P_Type { get; set; }

        public string P_Bed { get; set; }

        public string P_Bath { get; set; }

        /// <summary>
        /// The price bounds are strings, and nothing here checks that the minimum is at most the
        /// maximum.
        /// </summary>
        public string P_MinPrice { get; set; }

        public string P_MaxPrice { get; set; }

        public string Advance_Search { get; set; }

        public string CreatedOn { get; set; }

        public string Listing_Mail { get; set; }
    }
}
