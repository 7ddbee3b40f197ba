/*
 * Checks the agent's lead lists: the Leads tab, new leads and follow-ups. Each test logs in on a
 * fresh session, checks the row count, chosen rows and the cards read through AppSession.Card,
 * then narrows the list with its search box and opens a lead. The last test stops the API first
 * and checks the failure toast and a search over the empty list.
 */
using Xunit;

namespace Fendelor.Tests
{
    public class LeadListTests
    {
        [Fact]
        public void LeadsTabListsTheAgentsLeadsSearchesAndOpensALead()
        {
            using (var session = new AppSession())
            {
                session.LogIn();
                string leads = session.Do("tap TapLeads");
                Assert.StartsWith("== Leads", leads);
                Assert.Contains("list lstleads (6 rows)", leads);
                Assert.DoesNotContain("No Leads Found", leads);
                // A seeded lead outside this agent's list must be left out.
                Assert.DoesNotContain("Sofia", leads);
                // A row's cells are joined by pipes, so source, currency sign and price are
                // matched in the order they sit in one row.
                Assert.Contains("| Facebook | $ | 275,000", leads);
                Assert.Equal("drawable/buyer.png online", session.Card("lstleads", 0));
                Assert.Equal("drawable/seller.png offline", session.Card("lstleads", 1));

                string found = session.Do("type Find gr");
                Assert.Contains("list lstleads (1 row)", found);
                Assert.Contains("Grace Okafor", found);
                // An empty search brings back all six rows.
                Assert.Contains("list lstleads (6 rows)", session.Do("type Find "));

                Assert.Contains("txtCustomer \"Marcus Reid\"", session.Do("row lstleads 1"));
            }
        }

        [Fact]
        public void NewLeadsListsOnlyTheNewLeadsWithTheirCardsSearchesAndOpensALead()
        {
            using (var session = new AppSession())
            {
                // The dashboard badge counts the new leads, the same two rows the NewLead page
                // lists.
                Assert.Contains("BadgeLabel \"2\"", session.LogIn());
                string leads = session.Do("tap NewLead");
                Assert.StartsWith("== NewLeadPage", leads);
                Assert.Contains("list lstleads (2 rows)", leads);
                Assert.Contains("[0] Daniel Moreau", leads);
                Assert.Contains("[1] Marcus Reid", leads);
                Assert.DoesNotContain("No Leads Found", leads);
                Assert.Equal("drawable/seller.png offline", session.Card("lstleads", 1));

                string found = session.Do("type Find mar");
                Assert.Contains("list lstleads (1 row)", found);
                Assert.Contains("txtCustomer \"Marcus Reid\"", session.Do("row lstleads 0"));
                session.Do("back");
                Assert.Contains("list lstleads (2 rows)", session.Do("type Find "));
                session.Do("back");

                session.StopApi();
                // On this page the failure shows as an alert with an empty title, not as the toast
                // the other lists use.
                Assert.Contains("-- alert \"\": \"Something went wrong", session.Do("tap NewLead"));
            }
        }

        [Fact]
        public void FollowUpListsOnlyTheLeadsInAttemptedContact()
        {
            using (var session = new AppSession())
            {
                session.LogIn();
                string leads = session.Do("tap FollowUp");
                Assert.StartsWith("== FollowUpPage", leads);
                Assert.Contains("list lstleads (2 rows)", leads);
                Assert.Contains("[0] Priya Nair", leads);
                Assert.Contains("[1] Tom Kowalski", leads);
                Assert.Equal("drawable/buyer.png offline", session.Card("lstleads", 1));

                // This page's search box is named serachLeads, not Find.
                Assert.Contains("list lstleads (1 row)", session.Do("type serachLeads to"));
                Assert.Contains("list lstleads (2 rows)", session.Do("type serachLeads "));
                Assert.Contains("txtCustomer \"Tom Kowalski\"", session.Do("row lstleads 1"));
            }
        }

        [Fact]
        public void FollowUpAndLeadsTellOfAFailedLoadAndStillTakeASearch()
        {
            using (var session = new AppSession())
            {
                session.LogIn();
                session.StopApi();
                // The API stops right after login, so both lists load nothing. Each search still
                // runs and leaves zero rows.
                Assert.Contains("-- toast: " + Fendelor.Helper.CommonConstants.SomethingWentWrong, session.Do("tap FollowUp"));
                Assert.Contains("list lstleads (0 rows)", session.Do("type serachLeads to"));
                Assert.Contains("-- toast: " + Fendelor.Helper.CommonConstants.SomethingWentWrong, session.Do("tap TapLeads"));
                Assert.Contains("list lstleads (0 rows)", session.Do("type Find gr"));
            }
        }
    }
}
