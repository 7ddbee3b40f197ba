using System.Linq;
using Xunit;

namespace Fendelor.Tests
{
    public class ActivityAndReportTests
    {
        static string Row(string screen, int index)
        {
            return screen.Split('\n').First(l => l.TrimStart().StartsWith("[" + index + "]"));
        }

        [Fact]
        public void AnSmsShowsFirstInTheActivityFeedWhoseRowOpensTheLeadAlsoAfterARestart()
        {
            using (var session = new AppSession())
            {
                session.LogIn();
                session.Do("tap ActivityFeed");
                Assert.StartsWith("== CusromerDetailPage", session.Do("row lstActivityFeed 1"));
                session.Do("tap SMS");
                session.Do("type smsDetails Can we talk on Monday?");
                session.Do("tap saveNotes");
                session.Do("tap TapDashboard");

                string feed = session.Do("tap ActivityFeed");
                Assert.Contains("Lena Fischer | SMS sent to +1 555 0142 by Anna Berg: Can we talk on Monday?", Row(feed, 0));
                Assert.Contains("txtCustomer \"Lena Fischer\"", session.Do("row lstActivityFeed 0"));

                session.Start();
                Assert.Contains("Can we talk on Monday?", Row(session.Do("tap ActivityFeed"), 0));
            }
        }

        [Fact]
        public void ALeadsOwnFeedHoldsOnlyItsEntriesNewestFirst()
        {
            using (var session = new AppSession())
            {
                session.LogIn();
                session.Do("tap ActivityFeed");
                session.Do("row lstActivityFeed 3");
                session.Do("tap Pipeline");
                session.Do("row pipelineListsDetails 2");
                session.Do("answer Ok");

                string feed = session.Do("tap Activity");
                Assert.StartsWith("== ActivityFeedListIndivdualCustomer", feed);
                Assert.Contains("list lstActivityFeed (2 rows)", feed);
                Assert.Contains("Marcus Reid | Pipeline status changed to Contacted by Anna Berg", Row(feed, 0));
                Assert.Contains("Marcus Reid | New lead registered on lakeside-listings.example (Zillow)", Row(feed, 1));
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
                Assert.Contains("txtCustomer \"Priya Nair\"", session.Do("row lstOnlineUsers 1"));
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
                Assert.StartsWith("== Dashboard", session.Do("tap 1"));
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
                Assert.StartsWith("== Dashboard", session.Do("tap 1"));

                session.Do("tap ActivityFeed");
                session.Do("row lstActivityFeed 0");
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
