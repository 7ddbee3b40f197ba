/*
 * Checks one lead's detail page, CusromerDetailPage, and each quick action on it: call, SMS, mail,
 * pipeline status, edit, labels and reassign. Each test opens the lead through AppSession.OpenLead
 * on a fresh session, taps an action, fills its popup or page, and reads the screen it returns to.
 * The seeded API data decides every expected value. The failure paths use StopApi or WithStaleKey
 * and expect a toast or an alert on the screen, since any "! " notice fails the test inside
 * AppSession.Do.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Fendelor.Tests
{
    /// <summary>One lead's page (CusromerDetailPage) and its quick actions, each through its popup or page.</summary>
    public class LeadDetailTests
    {
        [Fact]
        public void PageShowsTheLeadsDetailsAndCounts()
        {
            using (var session = new AppSession())
            {
                // Each value is matched as the element's name followed by its quoted text, so a
                // field shown under another name fails even when its text is right. The counts
                // below come from this lead's seeded data.
                string page = session.OpenLead("Lena Fischer");
                Assert.Contains("txtCustomer \"Lena Fischer\"", page);
                Assert.Contains("statusLead \"Last Call Status :Contacted\"", page);
                Assert.Contains("customerPhoneNo \"+1 555 0142\"", page);
                // The double space is matched exactly as the page shows it.
                Assert.Contains("customerAddress \"77 Elm Street  Lakeside\"", page);
                Assert.Contains("customerEmail \"lena.fischer@mail.example\"", page);
                Assert.Contains("reg_date_count \"14 Sep 2026\"", page);
                Assert.Contains("reg_date_create \"2026-09-14 10:22:00\"", page);
                Assert.Contains("lastTouchDateTime \"2026-12-11 10:02:00\"", page);
                Assert.Contains("website \"annaberg-homes.example\"", page);
                Assert.Contains("leadsLogincount \"9\"", page);
                Assert.Contains("labelListsDetails (2 rows)", page);
                Assert.Contains("txtViewCount \"3\"", page);
                Assert.Contains("notesCounts \"3\"", page);
                Assert.Contains("remainderCount \"1\"", page);
                Assert.Contains("savedPropertityCount \"2\"", page);
            }
        }

        [Fact]
        public void CallShowsTheNewStatusAndDialsTheNumber()
        {
            using (var session = new AppSession())
            {
                session.OpenLead("Lena Fischer");
                // One tap both changes the status shown on the page and opens the dialer. The
                // dialer appears as a line on the same screen.
                string page = session.Do("tap Call");
                Assert.StartsWith("== CusromerDetailPage", page);
                Assert.Contains("statusLead \"Last Call Status :Attemped Contact\"", page);
                Assert.Contains("-- dialer: +1 555 0142", page);
            }
        }

        [Fact]
        public void SmsGoesToTheMobileNumberAndAnEmptyMessageIsRefused()
        {
            using (var session = new AppSession())
            {
                session.OpenLead("Lena Fischer");
                string popup = session.Do("tap SMS");
                // The SMS popup fills in a number that differs from the customerPhoneNo on the
                // page, which is how the test tells the mobile number apart from the main one.
                Assert.Contains("smsPhoneNo \"+1 555 0199\"", popup);

                // In this popup the send button is named saveNotes. With the message empty it
                // raises an alert instead of sending, and Ok must answer that alert before typing.
                Assert.Contains("-- alert \" Syvidor\": \"Please enter message \"", session.Do("tap saveNotes"));
                session.Do("answer Ok");

                session.Do("type smsDetails Valuation on Friday?");
                string page = session.Do("tap saveNotes");
                Assert.StartsWith("== CusromerDetailPage", page);
                Assert.Contains("-- toast: SMS has been sent sucessfully", page);
            }
        }

        [Fact]
        public void PageAndActionsTellOfANetworkFailureWithoutACrash()
        {
            using (var session = new AppSession())
            {
                session.LogIn();
                // The list loads before the API stops, so the lead can still be picked by its row.
                // Every request after that fails.
                string leads = session.Do("tap TapLeads");
                session.StopApi();
                const string failed = "-- toast: Something went wrong, please try again.";
                // Loading the lead fails, yet the following taps still reach the lead's buttons,
                // and each must end in the same toast without a crash.
                Assert.Contains(failed, session.Do("row lstleads " + AppSession.RowOf(leads, "Lena Fischer")));
                Assert.Contains(failed, session.Do("tap Call"));

                session.Do("tap SMS");
                session.Do("type smsDetails Valuation on Friday?");
                // SMS reports its failure with its own toast wording, not the shared one.
                Assert.Contains("-- toast: SMS has been sent not sucessfully", session.Do("tap saveNotes"));
                session.Do("back");
                session.Do("tap Edit");
                Assert.Contains(failed, session.Do("tap updatesData"));
                session.Do("back");
                session.Do("tap Pipeline");
                // Picking stage row 2 posts a status, and that post fails. Back then leaves the
                // pipeline popup.
                Assert.Contains(failed, session.Do("row pipelineListsDetails 2"));
                session.Do("back");
                Assert.Contains(failed, session.Do("tap Labels"));
                Assert.Contains(failed, session.Do("tap AddLabels"));
                session.Do("back");
                Assert.Contains(failed, session.Do("tap Reassign"));
                // With no agent picked, the tap leaves the popup open. The failure toast is then
                // read from Screen, the current screen, without running another command.
                Assert.StartsWith("== AssignAgentPopup", session.Do("tap reAssignAgents"));
                Assert.Contains(failed, session.Screen);
            }
        }

        [Fact]
        public void MailIsSentAndSendingWithoutTheMailboxPasswordFailsWithoutACrash()
        {
            using (var session = new AppSession())
            {
                session.OpenLead("Daniel Moreau");
                // The mail popup fills the recipient from the lead's email. Send shows a success
                // alert, and answering it with Ok returns to the lead's page.
                Assert.Contains("ToEmailID \"daniel.moreau@mail.example\"", session.Do("tap Mail"));
                session.Do("type SubjectMail Viewing");
                session.Do("type Description See you at 11.");
                Assert.Contains("-- alert \"Sucesss\": \"Your mail has been sent sucessfully\"", session.Do("tap Send"));
                Assert.StartsWith("== CusromerDetailPage", session.Do("answer Ok"));

                // The password reply does not carry a pid (here: it was asked with a stale key), so
                // the page sends while passwordEmail is still null.
                session.WithStaleKey("tap Mail");
                session.Do("type SubjectMail Viewing");
                session.Do("type Description See you at 11.");
                // With the mailbox password missing, sending must end in the Failed alert and not
                // in a "! " notice.
                Assert.Contains("-- alert \"Failed\": \"Your mail has been sent not sucessfully\"", session.Do("tap Send"));
            }
        }

        [Fact]
        public void PipelineStatusIsSavedAndShown()
        {
            using (var session = new AppSession())
            {
                session.OpenLead("Daniel Moreau");
                // The pipeline popup lists six stages. Picking row 4 saves that stage, which the
                // same screen confirms with an alert and the status Showing.
                Assert.Contains("pipelineListsDetails (6 rows)", session.Do("tap Pipeline"));
                string page = session.Do("row pipelineListsDetails 4");
                Assert.StartsWith("== CusromerDetailPage", page);
                Assert.Contains("-- alert \"Fendelor\": \"Status has been saved successfully\"", page);
                Assert.Contains("statusLead \"Last Call Status :Showing\"", page);
            }
        }

        [Fact]
        public void EditSavesTheNewValues()
        {
            using (var session = new AppSession())
            {
                session.OpenLead("Daniel Moreau");
                string popup = session.Do("tap Edit");
                // The edit popup is prefilled with the lead's current phone. Only the last name
                // and phone are changed, so after Ok the page must show the joined new full name
                // and the new number.
                Assert.Contains("entry phone \"+1 555 0164\"", popup);
                session.Do("type lastName Moreau-Blanc");
                session.Do("type phone +1 555 0999");
                Assert.Contains("\"Leads details updated sucessfully\"", session.Do("tap updatesData"));
                string page = session.Do("answer Ok");
                Assert.StartsWith("== CusromerDetailPage", page);
                Assert.Contains("txtCustomer \"Daniel Moreau-Blanc\"", page);
                Assert.Contains("customerPhoneNo \"+1 555 0999\"", page);
            }
        }

        [Fact]
        public void LabelsTickedInThePopupBecomeTheLeadsSwatches()
        {
            using (var session = new AppSession())
            {
                // The lead starts with one label, shown ticked in popup row 1. The number after
                // each label's name is what the check command is given to tick that box.
                Assert.Contains("labelListsDetails (1 row)", session.OpenLead("Daniel Moreau"));
                string popup = session.Do("tap Labels");
                Assert.Matches(@"\[1\] Red Hand Raiser\s+\d+ +checkbox labelsCheckBox \[x\]", popup);
                Assert.Matches(@"\[3\] Hot Buyer\s+(\d+) +checkbox labelsCheckBox \[ \]", popup);
                session.Do("check " + Regex.Match(popup, @"\[3\] Hot Buyer\s+(\d+)").Groups[1].Value);
                string page = session.Do("tap AddLabels");
                Assert.Contains("-- alert \"Fendelor\": \"Labels has been updated successfully\"", page);
                // After Ok the page shows two label rows. Reopening the popup shows the new label
                // ticked, so the tick is read back on a fresh open.
                Assert.Contains("labelListsDetails (2 rows)", session.Do("answer Ok"));
                Assert.Matches(@"\[3\] Hot Buyer\s+\d+ +checkbox labelsCheckBox \[x\]", session.Do("tap Labels"));
            }
        }

        [Fact]
        public void ReassignNeedsAnAgentAndMovesTheLeadToThem()
        {
            using (var session = new AppSession())
            {
                session.OpenLead("Daniel Moreau");
                string popup = session.Do("tap Reassign");
                Assert.Contains("currentAgentName \"Anna Berg\"", popup);
                // The picker shows its placeholder until an agent is picked. Tapping
                // reAssignAgents with none picked stays on the popup and shows no toast.
                Assert.Contains("listAgentPicker \"Select a Agent\" [Anna | Omar]", popup);
                string none = session.Do("tap reAssignAgents");
                Assert.StartsWith("== AssignAgentPopup", none);
                Assert.DoesNotContain("-- toast", none);

                // Once the lead is reassigned to the other agent, it leaves this agent's Leads
                // list while the other seeded lead stays.
                session.Do("pick listAgentPicker Omar");
                string page = session.Do("tap reAssignAgents");
                Assert.StartsWith("== CusromerDetailPage", page);
                Assert.Contains("-- toast: Agent reassign sucesssfully..", page);
                string leads = session.Do("tap TapLeads");
                Assert.Contains("Lena Fischer", leads);
                Assert.DoesNotContain("Daniel Moreau", leads);
            }
        }
    }
}
