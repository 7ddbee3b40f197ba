/*
 * Checks the More page: it shows the agent's domain, and its feedback popup sends a name and text,
 * then closes with a toast. The popup refuses a missing name or text. With the API stopped, both
 * the page and the popup report the failure with a toast. Each test logs in before tapping
 * TapMore.
 */
using Xunit;

namespace Fendelor.Tests
{
    public class MoreTests
    {
        [Fact]
        public void MoreShowsTheAgentsLastDomain()
        {
            using (var session = new AppSession())
            {
                session.LogIn();
                string more = session.Do("tap TapMore");
                Assert.StartsWith("== MorePage", more);
                Assert.Contains("domainNameAgent \"lakeside-listings.example\"", more);
            }
        }

        [Fact]
        public void FeedbackIsSentWithAToastAndThePopupCloses()
        {
            using (var session = new AppSession())
            {
                session.LogIn();
                session.Do("tap TapMore");
                Assert.StartsWith("== FeedbackSubmitPage (popup)", session.Do("tap emailFeedBack"));
                session.Do("type FeedBackAgent Anna");
                // Text holding & and # still goes through and produces the success toast.
                session.Do("type detailFeedBack Please add a map view & filters #2");
                string screen = session.Do("tap feedbackSubmit");
                Assert.StartsWith("== MorePage", screen);
                Assert.Contains("-- toast: Feedback has been added sucessfully", screen);
            }
        }

        [Fact]
        public void FeedbackWithoutNameOrTextIsNotSent()
        {
            using (var session = new AppSession())
            {
                session.LogIn();
                session.Do("tap TapMore");
                session.Do("tap emailFeedBack");
                // The name is checked before the feedback text. Answering Ok dismisses the first
                // alert so the second check can run.
                Assert.Contains("\"Please enter name\"", session.Do("tap feedbackSubmit"));
                session.Do("answer Ok");
                session.Do("type FeedBackAgent Anna");
                Assert.Contains("\"Please enter feedback\"", session.Do("tap feedbackSubmit"));
            }
        }

        [Fact]
        public void MoreAndFeedbackTellOfANetworkFailure()
        {
            using (var session = new AppSession())
            {
                session.LogIn();
                session.StopApi();
                Assert.Contains("-- toast: Something went wrong, please try again.", session.Do("tap TapMore"));
                session.Do("tap emailFeedBack");
                session.Do("type FeedBackAgent Anna");
                session.Do("type detailFeedBack Please add a map view");
                string screen = session.Do("tap feedbackSubmit");
                // On failure the popup stays open instead of returning to the More page.
                Assert.StartsWith("== FeedbackSubmitPage (popup)", screen);
                Assert.Contains("-- toast: Something went wrong, please try again.", screen);
            }
        }
    }
}
