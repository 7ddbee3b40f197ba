/*
 * Covers a lead's notes and reminders, opened from the lead's page after OpenLead. The tests add
 * and edit notes, run the checks the add popups make in turn, add a reminder that also lands in
 * the device calendar, and delete a reminder after a confirmation. They also check the toasts each
 * step shows once StopApi has cut the network. Most checks read the screen text Do returns; one
 * reads the rendered list's items to see a field the text lacks. The lead starts with two notes
 * and one reminder.
 */
using System;
using System.Linq;
using Fendelor.Helper;
using Fendelor.Model;
using Xamarin.Forms;
using Xunit;

namespace Fendelor.Tests
{
    /// <summary>A lead's notes and reminders, from the lead's page (issue 8).</summary>
    public class NotesAndRemindersTests
    {
        [Fact]
        public void AddingANoteShowsItInTheLeadsNotes()
        {
            using (var session = new AppSession())
            {
                session.OpenLead("Lena Fischer");
                // The lead starts with two notes.
                string notes = session.Do("tap Notes");
                Assert.Contains("Looking for 3+ bedrooms near the school.", notes);
                Assert.Contains("lstNotes (2 rows)", notes);

                // The add popup's agent picker offers two agents.
                Assert.Contains("[Anna | Omar]", session.Do("tap addNotes"));
                session.Do("check onGeneral");
                session.Do("pick listAgentPicker Omar");
                session.Do("type notesDetails Booked a second viewing for Friday.");
                // Saving closes the popup and shows the refreshed list.
                string list = session.Do("tap saveNotes");

                Assert.StartsWith("== NotestDetailListPage", list);
                Assert.Contains("toast: Notes added sucesssfully..", list);
                Assert.Contains("lstNotes (3 rows)", list);
                // The new note is listed first, dated today in the list's day-month-year format.
                Assert.Contains("[0] " + DateTime.Today.ToString("dd-MMM-yyyy"), list);
                Assert.Contains("| Booked a second viewing for Friday.", list);
            }
        }

        [Fact]
        public void TheNotePopupAsksForStatusThenPersonThenText()
        {
            using (var session = new AppSession())
            {
                session.OpenLead("Lena Fischer");
                session.Do("tap Notes");
                session.Do("tap addNotes");
                // The popup checks status first, then person, then text. Each alert is dismissed
                // with Ok before the next try.
                Assert.Contains("\"Please select status.\"", session.Do("tap saveNotes"));
                session.Do("answer Ok");
                session.Do("check onCall");
                Assert.Contains("\"Please select a person.\"", session.Do("tap saveNotes"));
                session.Do("answer Ok");
                session.Do("pick listAgentPicker Anna");
                session.Do("type notesDetails x");
                // Typing and then clearing the field leaves the details empty, which trips the
                // third check.
                session.Do("type notesDetails");
                Assert.Contains("\"Notes details is not empty.\"", session.Do("tap saveNotes"));
                session.Do("answer Ok");
                // Backing out of the popup saves nothing, so the list keeps two rows.
                Assert.Contains("lstNotes (2 rows)", session.Do("back"));
            }
        }

        [Fact]
        public void EditingANoteReplacesItsText()
        {
            using (var session = new AppSession())
            {
                session.OpenLead("Lena Fischer");
                string notes = session.Do("tap Notes");
                // RowOf locates the note by its text rather than by a fixed index.
                string popup = session.Do("row lstNotes " + AppSession.RowOf(notes, "Called Lena: she liked Birch Lane"));
                Assert.StartsWith("== NotesEditPopupPage (popup)", popup);
                // The edit popup fills the customer name as the two name parts joined with no
                // space, and shows the note's whole current text.
                Assert.Contains("CustomerName \"LenaFischer\"", popup);
                Assert.Contains("notesDetails_update \"Called Lena: she liked Birch Lane, second viewing to plan.\"", popup);

                session.Do("type notesDetails_update Called Lena: Birch Lane viewing set for Friday.");
                string list = session.Do("tap saveNotes");

                Assert.StartsWith("== NotestDetailListPage", list);
                Assert.Contains("toast: Notes updated sucesssfully..", list);
                // There are still two rows and the old text is gone, so the edit replaces the note
                // instead of adding one.
                Assert.Contains("lstNotes (2 rows)", list);
                Assert.Contains("| Called Lena: Birch Lane viewing set for Friday.", list);
                Assert.DoesNotContain("she liked Birch Lane", list);
            }
        }

        [Fact]
        public void AddingAReminderListsItAndPutsItInTheDeviceCalendar()
        {
            using (var session = new AppSession())
            {
                session.OpenLead("Lena Fischer");
                // The lead starts with one reminder.
                Assert.Contains("lstRemainders (1 row)", session.Do("tap Reminders"));
                Assert.Contains("leadName \"Lena Fischer\"", session.Do("tap addNotes"));
                // Choosing the call type prefills the activity name with "Call_", which the next
                // step extends.
                Assert.Contains("alarmActivityName \"Call_\"", session.Do("check OnCall"));
                session.Do("type alarmActivityName Call_Lena about the offer");
                session.Do("type notesDetails Ask whether she wants to bid on Birch Lane.");
                // The date is nine days from today in the picker's year-month-day form. The same
                // string is checked later in the list row and the calendar entry.
                string day = DateTime.Today.AddDays(9).ToString("yyyy-MM-dd");
                session.Do("date alaramDatePicker " + day);
                session.Do("time timePickerAlaram 11:30");
                session.Do("pick listAgentPicker Anna");
                session.Do("pick listtimeIntervalPicker 15 minutes early");
                // The any-time box is checked twice; the saved row still carries the 11:30 time.
                session.Do("check anyTimecheckBox");
                session.Do("check anyTimecheckBox");
                string list = session.Do("tap remainderAlaramSaved");

                Assert.StartsWith("== RemainderListDetailsPage", list);
                Assert.Contains("toast: Reminder has been added sucessfully", list);
                Assert.Contains("lstRemainders (2 rows)", list);
                Assert.Contains("] " + day + " 11:30:00 | Ask whether she wants to bid on Birch Lane.", list);
                // The screen text lacks the interval, so the test reads the ListView's ItemsSource
                // as ListRemainderDetails and finds the new reminder by its text.
                var rows = ((ListView)session.Device.Items.First(i => i.Name == "lstRemainders").Element).ItemsSource.Cast<ListRemainderDetails>();
                // Picking "15 minutes early" stores only the number of minutes.
                Assert.Equal("15", rows.Single(r => r.RemDetails.StartsWith("Ask whether")).RemTimeInterval);
                string calendar = session.DeviceCalendar();
                // The calendar entry's name puts a fixed prefix before the activity name, and its
                // start joins the picked date and time.
                Assert.Contains("\"Name\": \"Syvidor Reminder Call_Lena about the offer\"", calendar);
                Assert.Contains("\"Start\": \"" + day + "T11:30:00\"", calendar);
                // The dashboard's due-reminder count includes the new reminder.
                Assert.Contains("| Due Reminders | 4", session.Do("tap TapDashboard"));
            }
        }

        [Fact]
        public void TheReminderPopupAsksForTypeThenAgent()
        {
            using (var session = new AppSession())
            {
                session.OpenLead("Lena Fischer");
                session.Do("tap Reminders");
                session.Do("tap addNotes");
                session.Do("type notesDetails Ask about the offer.");
                Assert.Contains("\"Please Select Reminder Type\"", session.Do("tap remainderAlaramSaved"));
                session.Do("answer Ok");
                session.Do("check Other");
                string noAgent = session.Do("tap remainderAlaramSaved");
                Assert.Contains("\"Please select agent name\"", noAgent);
                // A refused save leaves the reminder popup open.
                Assert.StartsWith("== AddRemainderPopupPage (popup)", noAgent);
            }
        }

        [Fact]
        public void NoteStepsTellOfAFailedNetwork()
        {
            using (var session = new AppSession())
            {
                session.OpenLead("Lena Fischer");
                session.Do("tap Notes");
                session.Do("tap addNotes");
                session.Do("check onCall");
                session.Do("pick listAgentPicker Anna");
                session.Do("type notesDetails Booked a second viewing for Friday.");
                // The network is cut only after the popup is filled, so the save itself is what
                // fails.
                session.StopApi();
                Assert.Contains("toast: " + CommonConstants.SomethingWentWrong, session.Do("tap saveNotes"));
                // Each failure is followed by back so that the next step starts from the list or
                // the lead page it needs.
                session.Do("back");
                Assert.Contains("toast: " + CommonConstants.SomethingWentWrong, session.Do("row lstNotes 0"));
                session.Do("back");
                Assert.Contains("toast: " + CommonConstants.SomethingWentWrong, session.Do("tap addNotes"));
                session.Do("back");
                session.Do("back");
                Assert.Contains("toast: " + CommonConstants.SomethingWentWrong, session.Do("tap Notes"));
            }
        }

        [Fact]
        public void EditingANoteTellsOfAFailedNetwork()
        {
            using (var session = new AppSession())
            {
                session.OpenLead("Lena Fischer");
                session.Do("tap Notes");
                session.Do("row lstNotes 0");
                // The popup opens while the network is up, so only the save fails, and the popup
                // stays open.
                session.StopApi();
                string failed = session.Do("tap saveNotes");
                Assert.Contains("toast: " + CommonConstants.SomethingWentWrong, failed);
                Assert.StartsWith("== NotesEditPopupPage (popup)", failed);
            }
        }

        [Fact]
        public void ReminderStepsTellOfAFailedNetwork()
        {
            using (var session = new AppSession())
            {
                session.OpenLead("Lena Fischer");
                session.Do("tap Reminders");
                session.Do("tap addNotes");
                session.Do("check OnCall");
                session.Do("type notesDetails Ask about the offer.");
                session.Do("pick listAgentPicker Anna");
                session.StopApi();
                string list = session.Do("tap remainderAlaramSaved");
                Assert.Contains("toast: " + CommonConstants.SomethingWentWrong, list);
                // A failed reminder save still lands on the reminder list, unlike a failed note
                // edit.
                Assert.StartsWith("== RemainderListDetailsPage", list);

                session.Do("tap deleteRemider");
                // Confirming a delete offline gives a connection toast instead of the generic
                // failure text.
                Assert.Contains("toast: Please check internet connection", session.Do("answer Yes"));
                Assert.Contains("toast: " + CommonConstants.SomethingWentWrong, session.Do("tap addNotes"));
            }
        }

        [Fact]
        public void DeletingAReminderAsksFirstThenRemovesIt()
        {
            using (var session = new AppSession())
            {
                session.OpenLead("Lena Fischer");
                string list = session.Do("tap Reminders");
                Assert.Contains("| Confirm Saturday viewing at Birch Lane.", list);

                // Deleting asks first, and answering No leaves the one reminder in place.
                Assert.Contains("\"Do you want to delete this reminder?\"", session.Do("tap deleteRemider"));
                Assert.Contains("lstRemainders (1 row)", session.Do("answer No"));

                session.Do("tap deleteRemider");
                string after = session.Do("answer Yes");
                Assert.Contains("toast: Reminder has been deleted successfully", after);
                // Yes removes the reminder, leaving the list empty.
                Assert.Contains("lstRemainders (0 rows)", after);
                Assert.DoesNotContain("Confirm Saturday viewing", after);
            }
        }
    }
}
