// Stand-in for the Fendelor web API: a lead's saved and viewed listings, and each listing's page
// (the links point back at this API, built from the request's own host).
using System.Net;

namespace FendelorApi
{
    public static class PropertyRoutes
    {
        public static void Add(Dictionary<string, Func<Call, IResult>> routes)
        {
            routes["savedPropertiesList"] = Saved;
            routes["viewPropertityList"] = Viewed;
        }

        static Dictionary<string, object> Row(Call c, Listing listing, int count, string when)
        {
            return new Dictionary<string, object>
            {
                ["ListingID"] = listing.ListingId,
                ["Name"] = listing.Name,
                ["Img"] = c.BaseUrl + "/listing/" + Uri.EscapeDataString(listing.ListingId) + "/image",
                ["Url"] = c.BaseUrl + "/listing/" + Uri.EscapeDataString(listing.ListingId),
                ["Property Count"] = count.ToString(),
                ["Property City"] = listing.City,
                ["Price"] = listing.Price,
                ["Date"] = when
            };
        }

        /// <summary>The lead's saved listings; "Property Count" is how often the lead viewed each.</summary>
        public static List<Dictionary<string, object>> SavedRows(Call c, Lead lead)
        {
            return lead.Saved.Select(s => new { Saved = s, Listing = c.Store.ListingById(s.ListingId) }).Where(x => x.Listing != null)
                .Select(x => Row(c, x.Listing, lead.Viewed.Where(v => v.ListingId == x.Saved.ListingId).Sum(v => v.Count), x.Saved.SavedOn)).ToList();
        }

        /// <summary>The lead's viewed listings; "Property Count" is the number of views.</summary>
        public static List<Dictionary<string, object>> ViewedRows(Call c, Lead lead)
        {
            return lead.Viewed.Select(v => new { Viewed = v, Listing = c.Store.ListingById(v.ListingId) }).Where(x => x.Listing != null)
                .Select(x => Row(c, x.Listing, x.Viewed.Count, x.Viewed.LastViewed)).ToList();
        }

        static IResult Reply(Call c, Func<Call, Lead, List<Dictionary<string, object>>> rows)
        {
            var agent = c.Agent();
            var lead = agent == null ? null : c.Store.LeadFor(agent, c.Q("customerId"));
            if (lead == null)
            {
                return Call.Json(new { status = 0, message = agent == null ? Store.BadKey : "Lead not found", resultset = new object[0] });
            }
            return Call.Json(new { status = 1, message = lead.Name, resultset = rows(c, lead) });
        }

        /// <summary>PropertitySavedListPage: {"resultset": [...]}.</summary>
        static IResult Saved(Call c)
        {
            return Reply(c, SavedRows);
        }

        /// <summary>ViewPropertityList (through DataControllerRepository): {"resultset": [...]}.</summary>
        static IResult Viewed(Call c)
        {
            return Reply(c, ViewedRows);
        }

        /// <summary>PropertityWebviewPage: the listing as an HTML page.</summary>
        public static IResult ListingPage(Call c, string id)
        {
            var l = c.Store.ListingById(id);
            if (l == null)
            {
                return Results.Content("<html><body><p>Listing " + WebUtility.HtmlEncode(id) + " not found.</p></body></html>", "text/html; charset=utf-8", null, 404);
            }
            string e(string s) => WebUtility.HtmlEncode(s ?? "");
            var html = "<!DOCTYPE html><html><head><title>" + e(l.Name) + "</title></head><body>"
                + "<h1>" + e(l.Name) + "</h1>"
                + "<p>" + e(l.Address) + ", " + e(l.City) + "</p>"
                + "<p>Price: " + e(l.Price) + "</p>"
                + "<p>" + e(l.PropertyType) + " · " + l.Beds + " bedrooms · " + l.Baths + " bathrooms</p>"
                + "<p>" + e(l.Description) + "</p>"
                + "<p>Listing ID: " + e(l.ListingId) + "</p>"
                + "<img src=\"" + e(c.BaseUrl + "/listing/" + Uri.EscapeDataString(l.ListingId) + "/image") + "\" alt=\"" + e(l.Name) + "\"/>"
                + "</body></html>";
            return Results.Content(html, "text/html; charset=utf-8");
        }

        /// <summary>The listing's picture (the rows' Img): a drawn card with its name and price.</summary>
        public static IResult ListingImage(Call c, string id)
        {
            var l = c.Store.ListingById(id);
            if (l == null)
            {
                return Results.NotFound();
            }
            var svg = "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"320\" height=\"200\"><rect width=\"320\" height=\"200\" fill=\"#004b8d\"/>"
                + "<text x=\"16\" y=\"90\" fill=\"#fff\" font-size=\"18\">" + WebUtility.HtmlEncode(l.Name) + "</text>"
                + "<text x=\"16\" y=\"125\" fill=\"#fff\" font-size=\"16\">" + WebUtility.HtmlEncode(l.Price) + "</text></svg>";
            return Results.Content(svg, "image/svg+xml");
        }
    }
}
