/*
 * Checks the lists of listings a lead saved and viewed, opened from the lead's page by tapping the
 * Saved and Viewed counts. Each row shows a listing's ID, name, city and count. A row opens that
 * listing's web page, and the page's arrow goes back to the list it came from. A stopped API
 * yields a toast and no leftover loading line.
 */
using Xunit;

namespace Fendelor.Tests
{
    public class PropertyListTests
    {
        [Fact]
        public void SavedCountOpensTheLeadsSavedListingsAndARowOpensItsPage()
        {
            using (var session = new AppSession())
            {
                session.OpenLead("Lena Fischer");
                string saved = session.Do("tap Saved");
                Assert.StartsWith("== PropertitySavedListPage", saved);
                Assert.Contains("list propertySavedList (2 rows)", saved);
                // Each row's labels, colons and values are joined with " | ", so the expected
                // strings spell them out in turn.
                Assert.Contains("[0] Listing ID | : | L2001 | Name | : | Birch Lane Family Home | City | : | Lakeside | Count | : | 5", saved);
                Assert.Contains("[1] Listing ID | : | L2005 | Name | : | Pinecrest Townhouse | City | : | Lakeside | Count | : | 2", saved);

                // RowOf finds the row by listing name, so the check holds whatever the row's
                // index.
                string page = session.Do("row propertySavedList " + AppSession.RowOf(saved, "Pinecrest Townhouse"));
                Assert.StartsWith("== PropertityWebviewPage", page);
                Assert.Contains("Listing ID: L2005", page);
            }
        }

        [Fact]
        public void ViewCountListsTheViewedListingsAndTheArrowOfAListingsPageReturnsToThem()
        {
            using (var session = new AppSession())
            {
                session.OpenLead("Lena Fischer");
                string viewed = session.Do("tap Viewed");
                Assert.StartsWith("== ViewPropertityList", viewed);
                Assert.Contains("list propertyViewList (3 rows)", viewed);
                Assert.Contains("[0] Listing ID | : | L2001 | Name | : | Birch Lane Family Home | City | : | Lakeside | Count | : | 5", viewed);
                Assert.Contains("[1] Listing ID | : | L2002 | Name | : | Maple Court Condo | City | : | Lakeside | Count | : | 1", viewed);
                Assert.Contains("[2] Listing ID | : | L2005 | Name | : | Pinecrest Townhouse | City | : | Lakeside | Count | : | 2", viewed);

                string page = session.Do("row propertyViewList " + AppSession.RowOf(viewed, "Birch Lane Family Home"));
                Assert.StartsWith("== PropertityWebviewPage", page);
                Assert.Contains("Listing ID: L2001", page);

                // The arrow returns to the viewed list, not to the lead's page.
                Assert.StartsWith("== ViewPropertityList", session.Do("tap Arrow.png"));
            }
        }

        [Fact]
        public void SavedListingsTellOfANetworkFailure()
        {
            using (var session = new AppSession())
            {
                session.OpenLead("Lena Fischer");
                session.StopApi();
                string saved = session.Do("tap Saved");
                Assert.Contains("-- toast: Something went wrong, please try again.", saved);
                // After the failure, no loading indicator is left on the screen.
                Assert.DoesNotContain("-- loading", saved);
            }
        }
    }
}
