/*
 * Exercises the agent's mailbox through an AppSession: the inbox lists messages and opens one by
 * row, the search box filters by sender or subject, and a message sent to oneself appears at the
 * top of the inbox. Compose pages report an empty recipient, a stopped network and a missing
 * mailbox password. Most tests log in, tap TapInbox and then read the screen text each Do returns,
 * whose first line names the page.
 */
using Xunit;

namespace Fendelor.Tests
{
    public class MailTests
    {
        [Fact]
        public void InboxListsTheAgentsMessagesAndARowOpensTheMessage()
        {
            using (var session = new AppSession())
            {
                session.LogIn();
                string inbox = session.Do("tap TapInbox");
                Assert.StartsWith("== Inbox", inbox);
                Assert.Contains("list lstinbox (3 rows)", inbox);
                Assert.Contains("[0] Lena Fischer <lena.fischer@mail.example> | Viewing on Saturday? | 09:14", inbox);
                Assert.Contains("[2] Lakeside Title Co. <closing@lakeside-title.example> | Closing documents for 14 Birch Lane | 11:02", inbox);

                // RowOf finds the row whose text holds the subject, so opening the message does
                // not rest on a fixed index.
                string message = session.Do("row lstinbox " + AppSession.RowOf(inbox, "Closing documents for 14 Birch Lane"));
                Assert.StartsWith("== ViewEmailPage", message);
                Assert.Contains("Signatures are due by 22 December.", message);
            }
        }

        [Fact]
        public void InboxSearchKeepsTheMessagesWhoseSenderOrSubjectHoldsTheText()
        {
            using (var session = new AppSession())
            {
                session.LogIn();
                session.Do("tap TapInbox");
                // The filter ignores case: lower-case text matches a subject here, and the
                // upper-case search below matches a sender.
                string bySubject = session.Do("type Find birch");
                Assert.Contains("list lstinbox (1 row)", bySubject);
                Assert.Contains("[0] Lakeside Title Co.", bySubject);
                string bySender = session.Do("type Find OMAR");
                Assert.Contains("list lstinbox (1 row)", bySender);
                Assert.Contains("| Handover: Maple Court buyers", bySender);
                // An empty search brings back all three rows.
                Assert.Contains("list lstinbox (3 rows)", session.Do("type Find "));
            }
        }

        [Fact]
        public void MailSentToOneselfLandsInTheInbox()
        {
            using (var session = new AppSession())
            {
                session.LogIn();
                session.Do("tap TapInbox");
                Assert.StartsWith("== ComposeMailPage", session.Do("tap FAB"));
                session.Do("type ToEmailID " + AppSession.Email);
                session.Do("type SubjectMail Note to self");
                session.Do("type Description Call Lena about Saturday.");
                Assert.Contains("-- alert \"Sucesss\": \"Your mail has been sent sucessfully\"", session.Do("tap Send"));
                // Dismissing the success alert returns to the inbox, where the new message is row
                // 0.
                string inbox = session.Do("answer Ok");
                Assert.StartsWith("== Inbox", inbox);
                Assert.Contains("[0] Anna Berg <anna.berg@fendelor.example> | Note to self", inbox);
                Assert.Contains("Call Lena about Saturday.", session.Do("row lstinbox 0"));
            }
        }

        [Fact]
        public void ComposePagesAndTheInboxShowTheFailureWhenTheNetworkDrops()
        {
            using (var session = new AppSession())
            {
                // The lead's compose page is reached from the lead rather than the inbox. The API
                // is stopped before it opens, so its opening call already fails with a toast.
                session.OpenLead("Daniel Moreau");
                session.StopApi();
                string compose = session.Do("tap Mail");
                Assert.StartsWith("== CustomerComposeMailPage", compose);
                Assert.Contains("-- toast: Something went wrong, please try again.", compose);
                session.Do("type SubjectMail Viewing");
                session.Do("type Description See you at 11.");
                Assert.Contains("-- alert \"Failed\": \"Your mail has been sent not sucessfully\"", session.Do("tap Send"));
                // After a failed send, Ok leaves the user on the compose page, unlike the success
                // path.
                Assert.StartsWith("== CustomerComposeMailPage", session.Do("answer Ok"));

                string inbox = session.Do("tap TapInbox");
                Assert.StartsWith("== Inbox", inbox);
                Assert.Contains("-- toast: Something went wrong, please try again.", inbox);
                // The inbox's compose button also makes a call that fails once the network is
                // down.
                Assert.Contains("-- toast: Something went wrong, please try again.", session.Do("tap FAB"));
                session.Do("type ToEmailID " + AppSession.Email);
                session.Do("type SubjectMail Note to self");
                session.Do("type Description Body");
                Assert.Contains("-- alert \"Failed\": \"Your mail has been sent not sucessfully\"", session.Do("tap Send"));
                Assert.StartsWith("== ComposeMailPage", session.Do("answer Ok"));
            }
        }

        [Fact]
        public void SendWithAnEmptyToIsRefusedOnThePage()
        {
            using (var session = new AppSession())
            {
                session.LogIn();
                session.Do("tap TapInbox");
                session.Do("tap FAB");
                session.Do("type SubjectMail Hello");
                session.Do("type Description Body");
                string screen = session.Do("tap Send");
                Assert.StartsWith("== ComposeMailPage", screen);
                // The empty To field is caught by a validation alert on the page instead of the
                // Failed alert, and the page stays open.
                Assert.Contains("-- alert \"Syvidor\": \"Email address cannot be empty\"", screen);
            }
        }

        [Fact]
        public void SendWithoutTheMailboxPasswordFailsWithoutACrash()
        {
            using (var session = new AppSession())
            {
                session.LogIn();
                session.Do("tap TapInbox");
                // The password reply carries no pid (it was asked with a stale key), so the page
                // sends while its passwordEmail is still null, as before the reply arrives.
                session.WithStaleKey("tap FAB");
                session.Do("type ToEmailID " + AppSession.Email);
                session.Do("type SubjectMail Too soon");
                session.Do("type Description Body");
                Assert.Contains("-- alert \"Failed\": \"Your mail has been sent not sucessfully\"", session.Do("tap Send"));
                // Here Ok returns to the inbox, while after a network failure it stays on the
                // compose page.
                Assert.StartsWith("== Inbox", session.Do("answer Ok"));
            }
        }
    }
}
