using System;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Fendelor.Tests
{
    public class MailTests
    {
        [Fact]
        public void InboxTabListsTheAgentsMessages()
        {
            using (var session = new AppSession())
            {
                session.LogIn();
                string inbox = session.Do("tap TapInbox");
                Assert.StartsWith("== Inbox", inbox);
                Assert.Contains("list lstinbox (3 rows)", inbox);
                Assert.Contains("[0] Lena Fischer <lena.fischer@mail.example> | Viewing on Saturday? | 09:14", inbox);
                Assert.Contains("[2] Lakeside Title Co. <closing@lakeside-title.example> | Closing documents for 14 Birch Lane | 11:02", inbox);
            }
        }

        [Fact]
        public void ARowOpensTheMessageFromTheMailPortalSetting()
        {
            using (var session = new AppSession())
            {
                session.LogIn();
                session.Do("tap TapInbox");
                string message = session.Do("row lstinbox 2");
                Assert.StartsWith("== ViewEmailPage", message);
                Assert.Contains("From: Lakeside Title Co. <closing@lakeside-title.example>", message);
                Assert.Contains("Signatures are due by 22 December.", message);
                Assert.Contains("Attachments: closing-checklist.pdf", message);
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
                string inbox = session.Do("answer Ok");
                Assert.StartsWith("== Inbox", inbox);
                Assert.Contains("[0] Anna Berg <anna.berg@fendelor.example> | Note to self", inbox);
                Assert.Contains("Call Lena about Saturday.", session.Do("row lstinbox 0"));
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
                Assert.Contains("-- alert \"Syvidor\": \"Email address cannot be empty\"", screen);
                session.Do("answer Ok");
                Assert.Contains("list lstinbox (3 rows)", session.Do("tap TapInbox"));
            }
        }

        [Fact]
        public void SendBeforeThePasswordReplyArrivedFailsWithoutACrash()
        {
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            try
            {
                using (var session = new AppSession())
                {
                    session.LogIn();
                    session.Do("tap TapInbox");
                    // The mailbox password request goes to a server that never answers.
                    session.Device.IdleCap = TimeSpan.FromSeconds(1);
                    Environment.SetEnvironmentVariable("FENDELOR_API_URL", "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/");
                    session.Do("tap FAB");
                    Environment.SetEnvironmentVariable("FENDELOR_API_URL", session.ApiUrl);
                    session.Do("type ToEmailID " + AppSession.Email);
                    session.Do("type SubjectMail Too soon");
                    session.Do("type Description Body");
                    string screen = session.Do("tap Send");
                    Assert.DoesNotContain("! exception", screen);
                    Assert.Contains("-- alert \"Failed\": \"Your mail has been sent not sucessfully\"", screen);
                    Assert.DoesNotContain("Too soon", session.Do("answer Ok"));
                    // The held request fails now, within this test.
                    silent.Stop();
                    session.Do("show");
                }
            }
            finally
            {
                silent.Stop();
            }
        }
    }
}
