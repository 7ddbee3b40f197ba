/*
 * Checks the lead filters: lead type, pipeline stage, label and domain. Each test logs in on a
 * fresh session, picks a row in the filter's popup and checks the page that opens: its list, its
 * empty notice, and the first card's image and online strip read through AppSession.Card. It then
 * searches within that list by typing into Find and opens a row. The failure paths stop the API or
 * use a stale key, then expect a toast or an empty notice on the screen.
 */
using Xunit;

namespace Fendelor.Tests
{
    public class LeadFilterTests
    {
        [Fact]
        public void FilterSellerListsOnlySellers()
        {
            using (var session = new AppSession())
            {
                session.LogIn();
                session.Do("tap TapLeads");
                // Row 1 of the filter popup is the seller type, and Both sits at index 2.
                Assert.Contains("[2] Both", session.Do("tap Fillter"));
                string sellers = session.Do("row FilterListsDetails 1");
                Assert.StartsWith("== FilltterListPage", sellers);
                Assert.Contains("list lstFillterLstleads (2 rows)", sellers);
                Assert.Contains("[0] Marcus Reid", sellers);
                Assert.Contains("[1] Grace Okafor", sellers);
                Assert.DoesNotContain("No Leads Found", sellers);
                // Card reads the row's view: the drawable image names the lead type, and the
                // strip's colour gives online or offline.
                Assert.Equal("drawable/seller.png offline", session.Card("lstFillterLstleads", 0));

                // Find narrows the filtered list, not all leads, so row 0 afterwards is the only
                // match.
                Assert.Contains("list lstFillterLstleads (1 row)", session.Do("type Find gr"));
                Assert.Contains("txtCustomer \"Grace Okafor\"", session.Do("row lstFillterLstleads 0"));
            }
        }

        [Fact]
        public void PipelineStageListsOnlyItsLeadsAndSearchesWithinTheStage()
        {
            using (var session = new AppSession())
            {
                session.LogIn();
                // This pipeline popup is opened from the dashboard. Row 2 is the stage holding one
                // seeded lead.
                Assert.Contains("[5] Sold", session.Do("tap pipeline"));
                string contacted = session.Do("row pipelineListsDetails 2");
                Assert.StartsWith("== PipelineFillterPage", contacted);
                Assert.Contains("list lstleads (1 row)", contacted);
                Assert.Contains("[0] Lena Fischer", contacted);
                Assert.DoesNotContain("No Leads Found", contacted);
                Assert.Equal("drawable/buyer.png online", session.Card("lstleads", 0));

                // A search with no match empties the list, and an empty Find brings back the
                // stage's own lead, not every lead.
                Assert.Contains("list lstleads (0 rows)", session.Do("type Find ma"));
                Assert.Contains("list lstleads (1 row)", session.Do("type Find "));
                Assert.Contains("txtCustomer \"Lena Fischer\"", session.Do("row lstleads 0"));
                session.Do("back");

                session.Do("tap pipline");
                string showing = session.Do("row pipelineListsDetails 4");
                // Stage row 4 holds no lead, which shows as the ZeroRecord notice over an empty
                // list.
                Assert.Contains("ZeroRecord \"No Leads Found\"", showing);
                Assert.Contains("list lstleads (0 rows)", showing);

                session.Do("tap pipline");
                session.StopApi();
                // With the API stopped, picking the stage shows the failure toast, and a search
                // afterwards runs over the empty list without error.
                Assert.Contains("-- toast: Something went wrong", session.Do("row pipelineListsDetails 2"));
                Assert.Contains("list lstleads (0 rows)", session.Do("type Find a"));
            }
        }

        [Fact]
        public void LabelListsOnlyTheLeadsCarryingIt()
        {
            using (var session = new AppSession())
            {
                session.LogIn();
                session.Do("tap TapLeads");
                Assert.Contains("[3] Hot Buyer", session.Do("tap Labels"));
                string hot = session.Do("row labelListsDetails 3");
                Assert.StartsWith("== LabelWiseLeadsList", hot);
                Assert.Contains("list lstLabelleads (2 rows)", hot);
                Assert.Contains("[0] Priya Nair", hot);
                Assert.Contains("[1] Lena Fischer", hot);
                // No empty notice of any wording may be on screen while the label's two leads are
                // listed.
                Assert.DoesNotContain("Record", hot);
                Assert.Equal("drawable/buyer_seller.png online", session.Card("lstLabelleads", 0));

                Assert.Contains("list lstLabelleads (1 row)", session.Do("type Find le"));
                Assert.Contains("txtCustomer \"Lena Fischer\"", session.Do("row lstLabelleads 0"));
                session.Do("back");

                session.Do("tap Labels");
                session.StopApi();
                // After the stop, the label page shows its empty notice instead of a toast, while
                // reopening the label popup gives the toast.
                Assert.Contains("ZeroRecord \"There is no Records\"", session.Do("row labelListsDetails 3"));
                Assert.Contains("-- toast: Something went wrong", session.Do("tap Labels"));
            }
        }

        [Fact]
        public void LabelWithNoLeadShowsTheEmptyNoticeAndSearchesNothing()
        {
            using (var session = new AppSession())
            {
                // The second seeded agent's label in row 2 carries no lead. Its empty notice reads
                // differently from the one shown after a failed load.
                session.LogIn("omar.haddad@fendelor.example", "Harbour-2026");
                session.Do("tap TapLeads");
                Assert.Contains("[2] Auction Watcher", session.Do("tap Labels"));
                string empty = session.Do("row labelListsDetails 2");
                Assert.Contains("ZeroRecord \"0 Record\"", empty);
                Assert.Contains("list lstLabelleads (0 rows)", empty);
                Assert.Contains("list lstLabelleads (0 rows)", session.Do("type Find a"));
            }
        }

        [Fact]
        public void DomainListsOnlyItsLeads()
        {
            using (var session = new AppSession())
            {
                session.LogIn();
                session.Do("tap TapLeads");
                Assert.Contains("[1] lakeside-listings.example", session.Do("tap domain"));
                string domain = session.Do("row domainListsDetails 1");
                Assert.StartsWith("== DomainWiseList", domain);
                Assert.Contains("list lstdomainleads (2 rows)", domain);
                Assert.Contains("[0] Marcus Reid", domain);
                Assert.Contains("[1] Tom Kowalski", domain);
                Assert.DoesNotContain("No Leads Found", domain);
                Assert.Equal("drawable/seller.png offline", session.Card("lstdomainleads", 0));

                Assert.Contains("list lstdomainleads (1 row)", session.Do("type Find to"));
                Assert.Contains("txtCustomer \"Tom Kowalski\"", session.Do("row lstdomainleads 0"));
                session.Do("back");

                session.Do("tap domain");
                // A stale key gets a reply without lead data, which the page shows as No Leads
                // Found. A search afterwards keeps that notice.
                Assert.Contains("ZeroRecord \"No Leads Found\"", session.WithStaleKey("row domainListsDetails 1"));
                Assert.Contains("ZeroRecord \"No Leads Found\"", session.Do("type Find to"));
                session.StopApi();
                Assert.Contains("-- toast: Something went wrong", session.Do("tap domain"));
            }
        }
    }
}
