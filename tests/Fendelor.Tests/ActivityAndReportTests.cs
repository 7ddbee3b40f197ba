using Xunit;

namespace Fendelor.Tests
{
    public class ActivityAndReportTests
    {
        [Fact]
        public void AnSmsShowsFirstInTheActivityFeedWhoseRowOpensTheLead()
        {
            using (var session = new AppSession())
            {
                session.LogIn();
                string before = session.Do("tap ActivityFeed");
                Assert.StartsWith("== CusromerDetailPage", session.Do("row lstActivityFeed " + AppSession.RowOf(before, "| Lena Fischer |")));
                session.Do("tap SMS");
                session.Do("type smsDetails Can we talk on Monday?");
                session.Do("tap saveNotes");
                session.Do("tap TapDashboard");

                string feed = session.Do("tap ActivityFeed");
                string sms = AppSession.RowOf(feed, "Lena Fischer | SMS sent to +1 555 0142 by Anna Berg: Can we talk on Monday?");
                Assert.Equal("0", sms);
                Assert.Contains("txtCustomer \"Lena Fischer\"", session.Do("row lstActivityFeed " + sms));
            }
        }

        [Fact]
        public void ALeadsOwnFeedHoldsOnlyItsEntriesNewestFirst()
        {
            using (var session = new AppSession())
            {
                session.LogIn();
                string all = session.Do("tap ActivityFeed");
                session.Do("row lstActivityFeed " + AppSession.RowOf(all, "| Marcus Reid |"));
                session.Do("tap Pipeline");
                session.Do("row pipelineListsDetails 2");
                session.Do("answer Ok");

                string feed = session.Do("tap Activity");
                Assert.StartsWith("== ActivityFeedListIndivdualCustomer", feed);
                Assert.Contains("userName \"Marcus Reid\"", feed);
                Assert.Contains("list lstActivityFeed (2 rows)", feed);
                Assert.Equal("0", AppSession.RowOf(feed, "Marcus Reid | Pipeline status changed to Contacted by Anna Berg"));
                Assert.Equal("1", AppSession.RowOf(feed, "Marcus Reid | New lead registered on lakeside-listings.example (Zillow)"));
            }
        }

        [Fact]
        public void OnlineLeadsAreTheAgentsOnlineLeadsAsCountedOnTheDashboardAndARowOpensTheLead()
        {
            using (var session = new AppSession())
            {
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
                Assert.Contains("chart Chart1 Aug 2026: 1 | Sep 2026: 1 | Oct 2026: 1 | Nov 2026: 1 | Dec 2026: 2", report);
                Assert.StartsWith("== Dashboard", session.Do("tap Arrow.png"));
            }
        }

        [Fact]
        public void TheStatusReportCountsLeadsInTheRangeFollowsAStatusChangeAndItsArrowGoesBack()
        {
            using (var session = new AppSession())
            {
                session.LogIn();
                session.Do("tap statistics");
                session.Do("tap Status Report");
                session.Do("date From 2026-11-01");
                session.Do("date To 2026-11-30");
                Assert.Contains("New Lead: 0 | Attemped Contact: 1 | Contacted: 1 | App set: 0 | Showing: 0 | Sold: 0", session.Do("tap Filter"));
                Assert.StartsWith("== Dashboard", session.Do("tap Arrow.png"));

                string feed = session.Do("tap ActivityFeed");
                session.Do("row lstActivityFeed " + AppSession.RowOf(feed, "| Daniel Moreau |"));
                session.Do("tap Pipeline");
                session.Do("row pipelineListsDetails 5");
                session.Do("answer Ok");
                session.Do("tap TapDashboard");
                session.Do("tap statistics");
                session.Do("tap Status Report");
                Assert.Contains("Sold: 1", session.Do("tap Filter"));
            }
        }
    }
}
