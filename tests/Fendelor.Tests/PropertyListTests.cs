using System.Text.RegularExpressions;
using Xunit;

namespace Fendelor.Tests
{
    public class PropertyListTests
    {
        /// <summary>Logs in, opens the Leads tab and the lead of that name (by its row, wherever it is).</summary>
        static string OpenLead(AppSession session, string name)
        {
            session.LogIn();
            string leads = session.Do("tap TapLeads");
            string index = Regex.Match(leads, @"\[(\d+)\] " + name + " ").Groups[1].Value;
            return session.Do("row lstleads " + index);
        }

        [Fact]
        public void SavedCountOpensTheLeadsSavedListingsAndARowOpensItsPage()
        {
            using (var session = new AppSession())
            {
                Assert.Contains("savedPropertityCount \"2\"", OpenLead(session, "Lena Fischer"));
                string saved = session.Do("tap Saved");
                Assert.StartsWith("== PropertitySavedListPage", saved);
                Assert.Contains("list propertySavedList (2 rows)", saved);
                Assert.Contains("[0] Listing ID | : | L2001 | Name | : | Birch Lane Family Home | City | : | Lakeside | Count | : | 5", saved);
                Assert.Contains("[1] Listing ID | : | L2005 | Name | : | Pinecrest Townhouse | City | : | Lakeside | Count | : | 2", saved);

                string page = session.Do("row propertySavedList 1");
                Assert.StartsWith("== PropertityWebviewPage", page);
                Assert.Contains("Pinecrest Townhouse", page);
                Assert.Contains("Listing ID: L2005", page);
            }
        }

        [Fact]
        public void ViewCountOpensTheLeadsViewedListings()
        {
            using (var session = new AppSession())
            {
                Assert.Contains("txtViewCount \"2\"", OpenLead(session, "Priya Nair"));
                string viewed = session.Do("tap Viewed");
                Assert.StartsWith("== ViewPropertityList", viewed);
                Assert.Contains("list propertyViewList (2 rows)", viewed);
                Assert.Contains("[0] Listing ID | : | L2002 | Name | : | Maple Court Condo | City | : | Lakeside | Count | : | 2", viewed);
                Assert.Contains("[1] Listing ID | : | L2004 | Name | : | Orchard Road Bungalow | City | : | Millbrook | Count | : | 1", viewed);
            }
        }

        [Fact]
        public void AViewedListingShowsItsPageAndTheArrowReturnsToTheSameRows()
        {
            using (var session = new AppSession())
            {
                OpenLead(session, "Lena Fischer");
                session.Do("tap Viewed");
                string page = session.Do("row propertyViewList 0");
                Assert.StartsWith("== PropertityWebviewPage", page);
                Assert.Contains("Birch Lane Family Home", page);
                Assert.Contains("Price: $485,000", page);
                Assert.Contains("House · 4 bedrooms · 3 bathrooms", page);

                string list = session.Do("tap 1");
                Assert.StartsWith("== ViewPropertityList", list);
                Assert.Contains("list propertyViewList (3 rows)", list);
                Assert.Contains("[1] Listing ID | : | L2002 | Name | : | Maple Court Condo", list);
            }
        }

        [Fact]
        public void ALeadWithNoListingsHasZeroCountsAndEmptyLists()
        {
            using (var session = new AppSession())
            {
                string lead = OpenLead(session, "Tom Kowalski");
                Assert.Contains("txtViewCount \"0\"", lead);
                Assert.Contains("savedPropertityCount \"0\"", lead);
                Assert.Contains("list propertySavedList (0 rows)", session.Do("tap Saved"));
                Assert.StartsWith("== CusromerDetailPage", session.Do("tap BackDashboard"));
                Assert.Contains("list propertyViewList (0 rows)", session.Do("tap Viewed"));
            }
        }
    }
}
