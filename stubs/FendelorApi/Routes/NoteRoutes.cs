// Stand-in for the Fendelor web API: a lead's notes and reminders (add, edit, delete) and the
// agent's reminders (due list, one day of the calendar).
namespace FendelorApi
{
    public static class NoteRoutes
    {
        public static void Add(Dictionary<string, Func<Call, IResult>> routes)
        {
            routes["addNotedata"] = Call.ForLead(AddNote);
            routes["addNotedataUpdate"] = ForNote(UpdateNote);
            routes["LeadIndivdualDetails"] = ForNote(OneNote);
            routes["addRemainderData"] = Call.ForLead(AddReminder);
            routes["deleteRemiderDetails"] = DeleteReminder;
            routes["agentReminderList"] = AgentReminders;
            routes["reminderListAgent"] = RemindersOfDay;
        }

        /// <summary>
        /// A route for the note named by "customerNoteId": the body runs with the api key's agent,
        /// the note and its lead when the agent may see that lead, else the reply is a failure.
        /// </summary>
        static Func<Call, IResult> ForNote(Func<Call, Agent, Lead, Note, IResult> body)
        {
            return c =>
            {
                var agent = c.Agent();
                var note = agent == null ? null : c.Store.Notes.FirstOrDefault(n => n.NoteId == c.Q("customerNoteId"));
                var lead = note == null ? null : c.Store.LeadFor(agent, note.CustomerId);
                return lead == null ? Call.Json(new { message = "Note not found" }) : body(c, agent, lead, note);
            };
        }

        static string NoteKind(string category)
        {
            return category == "onCall" ? "Call note" : "Note";
        }

        /// <summary>Addpage: AddresponsePostData, status 1 when the note is stored.</summary>
        static IResult AddNote(Call c, Agent agent, Lead lead)
        {
            if (c.Q("notes").Trim() == "")
            {
                return Call.Json(new { status = 0 });
            }
            var note = new Note
            {
                NoteId = Store.NextId(c.Store.Notes, n => n.NoteId, 901),
                CustomerId = lead.CustomerId,
                Notes = c.Q("notes"),
                NoteDate = c.Q("noteDate"),
                NoteTime = c.Q("noteTime"),
                NoteCategory = c.Q("noteCategory"),
                NotifyPeople = c.Q("brokerIds")
            };
            c.Store.Notes.Add(note);
            c.Store.AddActivity(lead, NoteKind(note.NoteCategory) + " added by " + agent.Name + ": " + note.Notes);
            return Call.Json(new { status = 1 });
        }

        /// <summary>NotesEditPopupPage: the app tests "Lead Customer Note Updated".</summary>
        static IResult UpdateNote(Call c, Agent agent, Lead lead, Note note)
        {
            if (c.Q("notes").Trim() == "")
            {
                return Call.Json(new { message = "Notes details is empty" });
            }
            note.Notes = c.Q("notes");
            note.NoteDate = c.Q("noteDate");
            note.NoteTime = c.Q("noteTime");
            note.NoteCategory = c.Q("noteCategory");
            note.NotifyPeople = c.Q("brokerIds");
            c.Store.AddActivity(lead, NoteKind(note.NoteCategory) + " updated by " + agent.Name + ": " + note.Notes);
            return Call.Json(new { message = "Lead Customer Note Updated" });
        }

        /// <summary>NotesEditPopupPage: NotesIndividualModel, the lead's name and the note.</summary>
        static IResult OneNote(Call c, Agent agent, Lead lead, Note note)
        {
            return Call.Json(new { firstName = lead.FirstName, lastName = lead.LastName, individual_customer_lead_note_details = new[] { Store.NoteRow(note) } });
        }

        /// <summary>AddRemainderPopupPage: the app tests "Lead Customer Reminder Added".</summary>
        static IResult AddReminder(Call c, Agent agent, Lead lead)
        {
            if (c.Q("remTypeName").Trim() == "")
            {
                return Call.Json(new { message = "Reminder name is required" });
            }
            var assignee = c.Store.AgentById(c.Q("agentId"));
            var reminder = new Reminder
            {
                ReminderId = Store.NextId(c.Store.Reminders, r => r.ReminderId, 701),
                CustomerId = lead.CustomerId,
                UserId = agent.UserId,
                AgentId = assignee.UserId,
                RemType = c.Q("remType"),
                RemTypeName = c.Q("remTypeName").Trim(),
                RemDetails = c.Q("remDetails"),
                RemDateTime = Store.Stamp(Store.Date(c.Q("remDateTime"))),
                Interval = c.Q("interval") == "" ? "0" : c.Q("interval")
            };
            c.Store.Reminders.Add(reminder);
            c.Store.AddActivity(lead, reminder.RemType + " reminder added by " + agent.Name + " for " + assignee.Name + ": " + reminder.RemTypeName + " on " + reminder.RemDateTime);
            return Call.Json(new { message = "Lead Customer Reminder Added" });
        }

        /// <summary>RemainderListDetailsPage: the app tests "Reminder details deleted".</summary>
        static IResult DeleteReminder(Call c)
        {
            var agent = c.Agent();
            var reminder = agent == null ? null : c.Store.Reminders.FirstOrDefault(r => r.ReminderId == c.Q("reminderId"));
            var lead = reminder == null ? null : c.Store.LeadFor(agent, reminder.CustomerId);
            if (lead == null)
            {
                return Call.Json(new { message = "Reminder not found" });
            }
            c.Store.Reminders.Remove(reminder);
            c.Store.AddActivity(lead, "Reminder deleted by " + agent.Name + ": " + reminder.RemTypeName + " on " + reminder.RemDateTime);
            return Call.Json(new { message = "Reminder details deleted" });
        }

        /// <summary>AgentReminderPage: a bare array of the agent's reminders, soonest first.</summary>
        static IResult AgentReminders(Call c)
        {
            return Call.Json(c.Store.RemindersOf(c.Agent()).Select(Store.ReminderRow));
        }

        /// <summary>AppointmentPopupPage: rem_details of the agent's reminders on one day ("yyyy-MM-dd").</summary>
        static IResult RemindersOfDay(Call c)
        {
            var day = Store.Date(c.Q("date")).Date;
            var rows = c.Store.RemindersOf(c.Agent()).Where(r => Store.Date(r.RemDateTime).Date == day)
                .Select(r => new { Description = r.RemDetails, ReminderDateTime = r.RemDateTime });
            return Call.Json(new { rem_details = rows });
        }
    }
}
