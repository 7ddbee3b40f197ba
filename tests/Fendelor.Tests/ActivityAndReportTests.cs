/*
 * Drives the app through an AppSession using text commands ("tap", "row", "date", "back", "type")
 * and checks the screen text each command returns. The tests cover the activity feed, a single
 * lead's feed, the online leads list, and the two report screens with their arrows back to the
 * dashboard. Some tests call StopApi partway through, so later screens must show an error toast
 * instead of a lingering loading marker. Each test puts its session in a using block so it is
 * disposed at the end.
 */
using Xunit;

namespace Fendelor.Tests
{
    public class ActivityAndReportTests
    {
        [Fact]
        public void TheActivityFeedListsEntriesAndARowOpensTheLead()
        {
            using (var session = new AppSession())
            {
                session.LogIn();
                string feed = session.Do("tap ActivityFeed");
                // RowOf looks up a row's index in the screen dump by its exact text, so this
                // string must match the feed line character for character. The "row" command then
                // opens that index.
                string row = AppSession.RowOf(feed, "Lena Fischer | E-mail sent by Anna Berg to lena.fischer@mail.example: Re: Viewing on Saturday?");
                Assert.Contains("txtCustomer \"Lena Fischer\"", session.Do("row lstActivityFeed " + row));
            }
        }

        [Fact]
        public void ALeadsOwnFeedHoldsOnlyItsEntries()
        {
            using (var session = new AppSession())
            {
                session.OpenLead("Marcus Reid");
                string feed = session.Do("tap Activity");
                // The assertion matches the screen name exactly as the page spells it.
                Assert.StartsWith("== ActivityFeedListIndivdualCustomer", feed);
                Assert.Contains("userName \"Marcus Reid\"", feed);
                Assert.Contains("list lstActivityFeed (1 row)", feed);
                // The lead's feed has a single row, so RowOf must return "0" as a string.
                Assert.Equal("0", AppSession.RowOf(feed, "Marcus Reid | New lead registered on lakeside-listings.example (Zillow)"));

                session.Do("back");
                // The API is stopped only after going back, so the earlier load succeeds and this
                // second tap is the one that fails.
                session.StopApi();
                feed = session.Do("tap Activity");
                Assert.Contains("-- toast: Something went wrong, please try again.", feed);
                Assert.DoesNotContain("-- loading", feed);
            }
        }

        [Fact]
        public void OnlineLeadsAreTheAgentsOnlineLeadsAsCountedOnTheDashboardAndARowOpensTheLead()
        {
            using (var session = new AppSession())
            {
                // The dashboard count from LogIn is checked against the list below. Three leads
                // are online, and a lead who is not online must be missing from the list.
                Assert.Contains("Online Users | 3", session.LogIn());
                string online = session.Do("tap Online Users");
                Assert.Contains("list lstOnlineUsers (3 rows)", online);
                Assert.Contains("Daniel | Online", online);
                Assert.Contains("Priya | Online", online);
                Assert.Contains("Lena | Online", online);
                Assert.DoesNotContain("Sofia", online);
                Assert.Contains("txtCustomer \"Priya Nair\"", session.Do("row lstOnlineUsers " + AppSession.RowOf(online, "Priya | Online")));
            }
        }

        [Fact]
        public void TheLeadReportCountsLeadsByRegistrationMonthAndItsArrowGoesBack()
        {
            using (var session = new AppSession())
            {
                session.LogIn();
                string report = session.Do("tap statistics");
                Assert.StartsWith("== GraphWiseData", report);
                // The months are listed in order with their counts joined by " | ". The last month
                // counts two leads.
                Assert.Contains("chart Chart1 Aug 2026: 1 | Sep 2026: 1 | Oct 2026: 1 | Nov 2026: 1 | Dec 2026: 2", report);
                Assert.StartsWith("== Dashboard", session.Do("tap Arrow.png"));
            }
        }

        [Fact]
        public void TheStatusReportCountsLeadsInTheRangeAndItsArrowGoesBack()
        {
            using (var session = new AppSession())
            {
                session.LogIn();
                session.Do("tap statistics");
                session.Do("tap Status Report");
                session.Do("date From 2026-11-01");
                session.Do("date To 2026-11-30");
                // Only leads that fall inside the From–To range set above are counted. The status
                // labels must match exactly as the screen spells them.
                Assert.Contains("New Lead: 0 | Attemped Contact: 1 | Contacted: 1 | App set: 0 | Showing: 0 | Sold: 0", session.Do("tap Filter"));
                Assert.StartsWith("== Dashboard", session.Do("tap Arrow.png"));
            }
        }

        [Fact]
        public void TheDashboardAndItsReportsTellOfANetworkFailure()
        {
            using (var session = new AppSession())
            {
                const string failed = "-- toast: Something went wrong, please try again.";
                session.Do("type EmailID " + AppSession.Email);
                session.Do("type Password " + AppSession.Password);
                session.Do("tap LoginTab");
                // The API is stopped after LoginTab but before DashaboardTab, so the start-up
                // screen and session.Start() both show the failure toast.
                session.StopApi();
                string startUp = session.Do("tap DashaboardTab");
                Assert.StartsWith("== StartUp", startUp);
                Assert.Contains(failed, startUp);
                Assert.Contains(failed, session.Start());
                string feed = session.Do("tap ActivityFeed");
                // The feed reports this failure with its own "server error" toast rather than the
                // shared message.
                Assert.Contains("-- toast: server error", feed);
                Assert.DoesNotContain("-- loading", feed);
                session.Do("back");
                Assert.Contains(failed, session.Do("tap Online Users"));
                session.Do("back");
                Assert.Contains(failed, session.Do("tap statistics"));
                session.Do("tap Status Report");
                Assert.Contains(failed, session.Do("tap Filter"));
            }
        }
    }
}
