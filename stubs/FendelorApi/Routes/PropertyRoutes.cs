// Stand-in for the Fendelor web API: a lead's saved and viewed listings, and each listing's page
// (the links point back at this API, built from the request's own host).
namespace FendelorApi
{
    public static class PropertyRoutes
    {
        public static void Add(Dictionary<string, Func<Call, IResult>> routes)
        {
            var noLead = new { resultset = new object[0] };
            // PropertitySavedListPage: {"resultset": [...]}.
            routes["savedPropertiesList"] = Call.ForLead((c, agent, lead) => Call.Json(new { resultset = SavedRows(c, lead) }), noLead);
            // ViewPropertityList (through DataControllerRepository): {"resultset": [...]}.
            routes["viewPropertityList"] = Call.ForLead((c, agent, lead) => Call.Json(new { resultset = ViewedRows(c, lead) }), noLead);
        }

        static Dictionary<string, object> Row(Call c, Listing listing, int count)
        {
            return new Dictionary<string, object>
            {
                ["ListingID"] = listing.ListingId,
                ["Name"] = listing.Name,
                ["Img"] = c.ListingUrl(listing.ListingId),
                ["Url"] = c.ListingUrl(listing.ListingId),
                ["Property Count"] = count.ToString(),
                ["Property City"] = listing.City
            };
        }

        /// <summary>The lead's saved listings; "Property Count" is how often the lead viewed each.</summary>
        public static List<Dictionary<string, object>> SavedRows(Call c, Lead lead)
        {
            return lead.Saved.Select(s => new { Saved = s, Listing = c.Store.ListingById(s.ListingId) }).Where(x => x.Listing != null)
                .Select(x => Row(c, x.Listing, lead.Viewed.Where(v => v.ListingId == x.Saved.ListingId).Sum(v => v.Count))).ToList();
        }

        /// <summary>The lead's viewed listings; "Property Count" is the number of views.</summary>
        public static List<Dictionary<string, object>> ViewedRows(Call c, Lead lead)
        {
            return lead.Viewed.Select(v => new { Viewed = v, Listing = c.Store.ListingById(v.ListingId) }).Where(x => x.Listing != null)
                .Select(x => Row(c, x.Listing, x.Viewed.Count)).ToList();
        }

        /// <summary>PropertityWebviewPage: the listing as an HTML page.</summary>
        public static IResult ListingPage(Call c, string id)
        {
            var l = c.Store.ListingById(id);
            return Call.Page(l.Name, "<h1>" + Call.Html(l.Name) + "</h1>"
                + "<p>" + Call.Html(l.Address) + ", " + Call.Html(l.City) + "</p>"
                + "<p>Price: " + Call.Html(l.Price) + "</p>"
                + "<p>" + Call.Html(l.PropertyType) + " · " + l.Beds + " bedrooms · " + l.Baths + " bathrooms</p>"
                + "<p>" + Call.Html(l.Description) + "</p>"
                + "<p>Listing ID: " + Call.Html(l.ListingId) + "</p>");
        }
    }
}
