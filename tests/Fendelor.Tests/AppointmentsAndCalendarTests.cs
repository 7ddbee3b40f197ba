/*
 * Drives appointment creation from a lead's page, the calendar tab and the due-reminders list
 * through AppSession, each test on a fresh session with its own data folder and API process. The
 * appointment tests open a lead, fill AppCreateEventPage and then check the lead status, the
 * toast, the device calendar file and the Appointments list after a second start. The calendar and
 * reminder tests read the reminders the API is seeded with. Several tests call StopApi partway so
 * that the next request fails, then expect a toast on the screen instead of a "! " notice, which
 * AppSession.Do would turn into a failed test.
 */
using System;
using Fendelor.Helper;
using Xunit;

namespace Fendelor.Tests
{
    /// <summary>Appointments, the agent's calendar and due reminders (issue 9).</summary>
    public class AppointmentsAndCalendarTests
    {
        /// <summary>
        /// Computed once from today, so the appointment always lies six days ahead. The validation
        /// test sets the end to five days ahead to get an end before the start. The yyyy-MM-dd form
        /// is what the date command is given and what the calendar file's Start and End values
        /// begin with.
        /// </summary>
        static readonly string Day = DateTime.Today.AddDays(6).ToString("yyyy-MM-dd");

        [Fact]
        public void SettingAnAppointmentMovesTheLeadToAppSetFillsTheDeviceCalendarAndTheAppointmentsList()
        {
            using (var session = new AppSession())
            {
                // The status is checked before the save so that the later App set status can only
                // come from saving the appointment.
                Assert.Contains("Last Call Status :Contacted", session.OpenLead("Lena Fischer"));
                // The first tap opens the page: the calendar permission is granted already.
                Assert.StartsWith("== AppCreateEventPage", session.Do("tap Appointment"));
                session.Do("type eventName Second viewing");
                session.Do("type eventLocation 12 Birch Lane");
                session.Do("type decription Bring the floor plans.");
                session.Do("date alaramDatePickerStart " + Day);
                session.Do("time timePickerAlaramStart 10:00");
                session.Do("date alaramDatePickerEnd " + Day);
                session.Do("time timePickerAlaramEnd 11:00");
                // Saving returns to the lead's page in the same step, so the header, the new
                // status and the toast are all read from this one screen.
                string lead = session.Do("tap saveAppointment");

                Assert.StartsWith("== CusromerDetailPage", lead);
                Assert.Contains("Last Call Status :App set", lead);
                Assert.Contains("toast: Appointment has been added successfully", lead);
                // DeviceCalendar reads calendars.json in this session's data folder. The event
                // name there carries a prefix ahead of the typed name, and each time is the picked
                // day joined to the picked hour with T and seconds.
                string calendar = session.DeviceCalendar();
                Assert.Contains("\"Name\": \"Syvidor Appointment Second viewing\"", calendar);
                Assert.Contains("\"Start\": \"" + Day + "T10:00:00\"", calendar);
                Assert.Contains("\"End\": \"" + Day + "T11:00:00\"", calendar);

                // The appointments are the device's own (sqlite), so they outlast a restart.
                Assert.Contains("| Appointments | 1", session.Start());
                string list = session.Do("tap Appointments");
                Assert.StartsWith("== Appointment", list);
                Assert.Contains("listAppointments (1 row)", list);
                // A row's cells are joined by pipes, so this checks that name, location and
                // description sit in one row and in that order.
                Assert.Contains("| Second viewing | Location | : | 12 Birch Lane | Description | : | Bring the floor plans.", list);
            }
        }

        [Fact]
        public void TheAppointmentPageAsksForEachFieldAndAnEndAfterTheStart()
        {
            using (var session = new AppSession())
            {
                session.OpenLead("Lena Fischer");
                session.Do("tap Appointment");
                // Each empty field is refused with its own alert, in the order name, location,
                // description. The alert is answered with Ok so that the next tap reaches the next
                // check.
                Assert.Contains("\" Please enter event name\"", session.Do("tap saveAppointment"));
                session.Do("answer Ok");
                session.Do("type eventName Second viewing");
                Assert.Contains("\" Please enter event location\"", session.Do("tap saveAppointment"));
                session.Do("answer Ok");
                session.Do("type eventLocation 12 Birch Lane");
                Assert.Contains("\" Please enter description\"", session.Do("tap saveAppointment"));
                session.Do("answer Ok");
                session.Do("type decription Bring the floor plans.");
                session.Do("date alaramDatePickerStart " + Day);
                // The end date is one day before the start, so the save is refused with an alert
                // and the page stays open.
                session.Do("date alaramDatePickerEnd " + DateTime.Today.AddDays(5).ToString("yyyy-MM-dd"));
                string refused = session.Do("tap saveAppointment");
                Assert.Contains("\"Plaese enter valid date time\"", refused);
                Assert.StartsWith("== AppCreateEventPage", refused);
            }
        }

        [Fact]
        public void AnAppointmentSavedOfflineTellsOfTheFailedUpload()
        {
            using (var session = new AppSession())
            {
                session.OpenLead("Lena Fischer");
                session.Do("tap Appointment");
                session.Do("type eventName Second viewing");
                session.Do("type eventLocation 12 Birch Lane");
                session.Do("type decription Bring the floor plans.");
                // The API is stopped only after every field is filled, so the save passes the
                // page's checks and only the upload fails. The toast text comes from
                // CommonConstants, so the test follows its wording.
                session.StopApi();
                Assert.Contains("toast: " + CommonConstants.SomethingWentWrong, session.Do("tap saveAppointment"));
            }
        }

        [Fact]
        public void TheCalendarAndDueRemindersTellOfAFailedNetwork()
        {
            using (var session = new AppSession())
            {
                session.LogIn();
                session.Do("tap TapCalender");
                // Stopping the API after the calendar opens makes picking a day the first request
                // to fail. The screen must then show the failure toast and not the empty-day
                // alert, which would pass for a day with no reminders.
                session.StopApi();
                string day = session.Do("date calendar1 2026-12-18");
                Assert.Contains("toast: " + CommonConstants.SomethingWentWrong, day);
                Assert.DoesNotContain("\"No data found\"", day);
                // The two backs lead to the screen where Due Reminders is tapped; that load fails
                // the same way.
                session.Do("back");
                session.Do("back");
                Assert.Contains("toast: " + CommonConstants.SomethingWentWrong, session.Do("tap Due Reminders"));
            }
        }

        [Fact]
        public void TappingADayOnTheCalendarListsThatDaysReminders()
        {
            using (var session = new AppSession())
            {
                session.LogIn();
                Assert.Contains("calendar calendar1", session.Do("tap TapCalender"));
                string day = session.Do("date calendar1 2026-12-18");
                // A day that holds a seeded reminder opens AppointmentPopupPage as a popup listing
                // that day's reminders. Back closes it so the calendar can take the next date.
                Assert.StartsWith("== AppointmentPopupPage (popup)", day);
                Assert.Contains("dailylstRemainders (1 row)", day);
                Assert.Contains("Confirm Saturday viewing at Birch Lane.", day);
                session.Do("back");

                // The day before holds no reminder, so the popup shows the No data found alert
                // over an empty list.
                string empty = session.Do("date calendar1 2026-12-17");
                Assert.Contains("\"No data found\"", empty);
                Assert.Contains("dailylstRemainders (0 rows)", empty);
            }
        }

        [Fact]
        public void DueRemindersListsTheAgentsRemindersAndOpensOne()
        {
            using (var session = new AppSession())
            {
                // The dashboard's count of 3 must match the three rows the list then shows. RowOf
                // finds the row by its text, so the order the reminders come in does not matter.
                Assert.Contains("| Due Reminders | 3", session.LogIn());
                string list = session.Do("tap Due Reminders");
                Assert.Contains("lstRemainders (3 rows)", list);
                string details = session.Do("row lstRemainders " + AppSession.RowOf(list, "Confirm Saturday viewing"));
                Assert.StartsWith("== AgentReminderDetailsPage", details);
                Assert.Contains("remindTypes \"Call\"", details);
                Assert.Contains("remindDetails \"Confirm Saturday viewing at Birch Lane.\"", details);
                // The time appears as day-month-year with a 12-hour clock and AM, not in the ISO
                // form the calendar file uses.
                Assert.Contains("reminderTime \"18-12-2026 10:00 AM\"", details);
            }
        }
    }
}
