// Stand-in for the Fendelor web API: a lead's notes and reminders (add, edit, delete) and the
// agent's reminders (due list, one day of the calendar).
using System.Globalization;

namespace FendelorApi
{
    public static class NoteRoutes
    {
        public static void Add(Dictionary<string, Func<Call, IResult>> routes)
        {
            routes["addNotedata"] = AddNote;
            routes["addNotedataUpdate"] = UpdateNote;
            routes["LeadIndivdualDetails"] = OneNote;
            routes["addRemainderData"] = AddReminder;
            routes["deleteRemiderDetails"] = DeleteReminder;
            routes["agentReminderList"] = AgentReminders;
            routes["reminderListAgent"] = RemindersOfDay;
        }

        static object NoteRow(Note n)
        {
            return new { CustLeadNoteId = n.NoteId, CustomerId = n.CustomerId, Notes = n.Notes, NoteDate = n.NoteDate, NoteTime = n.NoteTime, NoteCategory = n.NoteCategory, NotifyPeople = n.NotifyPeople };
        }

        static string NoteKind(string category)
        {
            return category == "onCall" ? "Call note" : "Note";
        }

        /// <summary>Addpage: AddresponsePostData, status 1 with the stored note.</summary>
        static IResult AddNote(Call c)
        {
            var agent = c.Agent();
            var lead = agent == null ? null : c.Store.LeadFor(agent, c.Q("customerId"));
            if (lead == null)
            {
                return Call.Json(new { status = 0, message = agent == null ? Store.BadKey : "Lead not found" });
            }
            if (c.Q("notes").Trim() == "")
            {
                return Call.Json(new { status = 0, message = "Notes details is empty" });
            }
            var now = DateTime.Now;
            var date = Store.Date(c.Q("noteDate"));
            var time = Store.Date(c.Q("noteTime"));
            var note = new Note
            {
                NoteId = Store.NextId(c.Store.Notes, n => n.NoteId, 901),
                CustomerId = lead.CustomerId,
                UserId = agent.UserId,
                Notes = c.Q("notes"),
                NoteDate = (date == DateTime.MinValue ? now : date).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                NoteTime = (time == DateTime.MinValue ? now : time).ToString("HH:mm:ss", CultureInfo.InvariantCulture),
                NoteCategory = c.Q("noteCategory") == "" ? "onGeneral" : c.Q("noteCategory"),
                NotifyPeople = c.Q("brokerIds")
            };
            c.Store.Notes.Add(note);
            c.Store.AddActivity(lead, agent, "note", NoteKind(note.NoteCategory) + " added by " + agent.Name + ": " + note.Notes);
            return Call.Json(new
            {
                status = 1,
                message = "Lead Customer Note Added",
                userId = agent.UserId,
                firstName = agent.FirstName,
                lastName = agent.LastName,
                Lead_customer_note_data = new[] { NoteRow(note) }
            });
        }

        /// <summary>NotesEditPopupPage: the app tests "Lead Customer Note Updated".</summary>
        static IResult UpdateNote(Call c)
        {
            var agent = c.Agent();
            var note = agent == null ? null : c.Store.Notes.FirstOrDefault(n => n.NoteId == c.Q("customerNoteId"));
            var lead = note == null ? null : c.Store.LeadFor(agent, note.CustomerId);
            if (lead == null)
            {
                return Call.Json(new { status = 0, message = agent == null ? Store.BadKey : "Note not found" });
            }
            if (c.Q("notes").Trim() == "")
            {
                return Call.Json(new { status = 0, message = "Notes details is empty" });
            }
            var date = Store.Date(c.Q("noteDate"));
            var time = Store.Date(c.Q("noteTime"));
            note.Notes = c.Q("notes");
            note.NoteDate = date == DateTime.MinValue ? note.NoteDate : date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            note.NoteTime = time == DateTime.MinValue ? note.NoteTime : time.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
            note.NoteCategory = c.Q("noteCategory") == "" ? note.NoteCategory : c.Q("noteCategory");
            note.NotifyPeople = c.Q("brokerIds") == "" ? note.NotifyPeople : c.Q("brokerIds");
            c.Store.AddActivity(lead, agent, "note", NoteKind(note.NoteCategory) + " updated by " + agent.Name + ": " + note.Notes);
            return Call.Json(new { status = 1, message = "Lead Customer Note Updated" });
        }

        /// <summary>NotesEditPopupPage: NotesIndividualModel, the lead's name and the note.</summary>
        static IResult OneNote(Call c)
        {
            var agent = c.Agent();
            var note = agent == null ? null : c.Store.Notes.FirstOrDefault(n => n.NoteId == c.Q("customerNoteId"));
            var lead = note == null ? null : c.Store.LeadFor(agent, note.CustomerId);
            if (lead == null)
            {
                return Call.Json(new { status = 0, message = agent == null ? Store.BadKey : "Note not found", individual_customer_lead_note_details = new object[0] });
            }
            return Call.Json(new { status = 1, message = "Note details", firstName = lead.FirstName, lastName = lead.LastName, individual_customer_lead_note_details = new[] { NoteRow(note) } });
        }

        /// <summary>AddRemainderPopupPage: the app tests "Lead Customer Reminder Added".</summary>
        static IResult AddReminder(Call c)
        {
            var agent = c.Agent();
            var lead = agent == null ? null : c.Store.LeadFor(agent, c.Q("customerId"));
            if (lead == null)
            {
                return Call.Json(new { status = 0, message = agent == null ? Store.BadKey : "Lead not found" });
            }
            var type = c.Store.ReminderTypes.FirstOrDefault(t => string.Equals(t, c.Q("remType"), StringComparison.OrdinalIgnoreCase));
            var when = Store.Date(c.Q("remDateTime"));
            var assignee = c.Store.Agents.FirstOrDefault(a => a.CompanyId == agent.CompanyId && a.UserId == c.Q("agentId"));
            string error = type == null ? "Unknown reminder type" : c.Q("remTypeName").Trim() == "" ? "Reminder name is required"
                : when == DateTime.MinValue ? "Invalid reminder date" : assignee == null ? "Please select agent name" : null;
            if (error != null)
            {
                return Call.Json(new { status = 0, message = error });
            }
            var reminder = new Reminder
            {
                ReminderId = Store.NextId(c.Store.Reminders, r => r.ReminderId, 701),
                CustomerId = lead.CustomerId,
                UserId = agent.UserId,
                AgentId = assignee.UserId,
                RemType = type,
                RemTypeName = c.Q("remTypeName").Trim(),
                RemDetails = c.Q("remDetails"),
                RemDateTime = Store.Stamp(when),
                SetAnytime = c.Q("setAnytime") == "1" ? "1" : "0",
                Interval = c.Q("interval") == "" ? "0" : c.Q("interval"),
                CreatedOn = Store.Now()
            };
            c.Store.Reminders.Add(reminder);
            c.Store.AddActivity(lead, agent, "reminder", type + " reminder added by " + agent.Name + " for " + assignee.Name + ": " + reminder.RemTypeName + " on " + reminder.RemDateTime);
            return Call.Json(new { status = 1, message = "Lead Customer Reminder Added", userId = agent.UserId, firstName = agent.FirstName, lastName = agent.LastName, reminder_id = int.Parse(reminder.ReminderId) });
        }

        /// <summary>RemainderListDetailsPage: the app tests "Reminder details deleted".</summary>
        static IResult DeleteReminder(Call c)
        {
            var agent = c.Agent();
            var reminder = agent == null ? null : c.Store.Reminders.FirstOrDefault(r => r.ReminderId == c.Q("reminderId"));
            var lead = reminder == null ? null : c.Store.LeadFor(agent, reminder.CustomerId);
            if (lead == null)
            {
                return Call.Json(new { status = 0, message = agent == null ? Store.BadKey : "Reminder not found" });
            }
            c.Store.Reminders.Remove(reminder);
            c.Store.AddActivity(lead, agent, "reminder", "Reminder deleted by " + agent.Name + ": " + reminder.RemTypeName + " on " + reminder.RemDateTime);
            return Call.Json(new { status = 1, message = "Reminder details deleted" });
        }

        /// <summary>AgentReminderPage: a bare array of the agent's reminders, soonest first.</summary>
        static IResult AgentReminders(Call c)
        {
            var agent = c.Agent();
            if (agent == null)
            {
                return Call.Json(new object[0]);
            }
            return Call.Json(c.Store.RemindersOf(agent).Select(r =>
            {
                var row = c.Store.ReminderRow(r);
                var lead = c.Store.Leads.FirstOrDefault(l => l.CustomerId == r.CustomerId);
                row["LeadName"] = lead == null ? "" : lead.Name;
                return row;
            }));
        }

        /// <summary>AppointmentPopupPage: rem_details of the agent's reminders on one day ("yyyy-MM-dd").</summary>
        static IResult RemindersOfDay(Call c)
        {
            var agent = c.Agent();
            var day = Store.Date(c.Q("date")).Date;
            if (agent == null || day == DateTime.MinValue)
            {
                return Call.Json(new { status = 0, message = agent == null ? Store.BadKey : "Invalid date", rem_details = new object[0] });
            }
            var rows = c.Store.RemindersOf(agent).Where(r => Store.Date(r.RemDateTime).Date == day).Select(r =>
            {
                var assignee = c.Store.AgentById(r.AgentId);
                var lead = c.Store.Leads.FirstOrDefault(l => l.CustomerId == r.CustomerId);
                return new
                {
                    Title = r.RemTypeName,
                    Description = r.RemDetails,
                    ReminderDateTime = r.RemDateTime,
                    agent_name = assignee == null ? "" : assignee.Name,
                    RemType = r.RemType,
                    LeadRemId = r.ReminderId,
                    LeadName = lead == null ? "" : lead.Name
                };
            }).ToList();
            return Call.Json(new { status = 1, message = rows.Count + " reminders", rem_details = rows });
        }
    }
}
