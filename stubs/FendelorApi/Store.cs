// Stand-in for the Fendelor web API: the in-memory store, loaded from seed.json at start, and the
// helpers every route uses (the agent of an api key, the agent's leads, the rows of leads,
// reminders, notes and agents as the replies carry them, activity).
using System.Globalization;
using System.Text.Json;

namespace FendelorApi
{
    public class Agent
    {
        public string UserId { get; set; }
        public string BrokerId { get; set; }
        public string CompanyId { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string ApiKey { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public List<string> Domains { get; set; } = new List<string>();
        public string MailPid { get; set; }
        public string FcmToken { get; set; }
        public List<Mail> Mailbox { get; set; } = new List<Mail>();

        public string Name => FirstName + " " + LastName;
    }

    public class Mail
    {
        public string Uid { get; set; }
        public List<string> To { get; set; } = new List<string>();
        public string From { get; set; }
        public string Date { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public List<MailAttachment> Attachments { get; set; } = new List<MailAttachment>();
    }

    public class MailAttachment
    {
        public string Name { get; set; }
        public int? Size { get; set; }
    }

    public class Status
    {
        public string StatusId { get; set; }
        public string StatusName { get; set; }
    }

    public class Label
    {
        public string LabelId { get; set; }
        public string LabelName { get; set; }
        public string ColorCode { get; set; }
        public string UserId { get; set; }
    }

    public class Listing
    {
        public string ListingId { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string Price { get; set; }
        public string PropertyType { get; set; }
        public int Beds { get; set; }
        public int Baths { get; set; }
        public string Description { get; set; }
    }

    public class Lead
    {
        public string CustomerId { get; set; }
        public string AgentId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string LeadType { get; set; }
        public string LeadStatusId { get; set; }
        public string StatusDate { get; set; }
        public string LastCallStatus { get; set; }
        public int CallAttempts { get; set; }
        public bool Online { get; set; }
        public int LoginCount { get; set; }
        public string RegDateTime { get; set; }
        public string LastTouchDate { get; set; }
        public string Domain { get; set; }
        public string LeadSource { get; set; }
        public string Price { get; set; }
        public int HelpCount { get; set; }
        public List<string> LabelIds { get; set; } = new List<string>();
        public List<SavedListing> Saved { get; set; } = new List<SavedListing>();
        public List<ViewedListing> Viewed { get; set; } = new List<ViewedListing>();
        public List<LeadNote> LeadNotes { get; set; } = new List<LeadNote>();

        public string Name => FirstName + " " + LastName;
    }

    public class SavedListing
    {
        public string ListingId { get; set; }
        public bool Favourite { get; set; }
    }

    public class ViewedListing
    {
        public string ListingId { get; set; }
        public int Count { get; set; }
    }

    /// <summary>A note the lead left on the web site (section "1" of the notes page).</summary>
    public class LeadNote
    {
        public string NoteId { get; set; }
        public string Notes { get; set; }
        public string RegDateTime { get; set; }
    }

    /// <summary>An agent's follow-up note on a lead (section "2" of the notes page).</summary>
    public class Note
    {
        public string NoteId { get; set; }
        public string CustomerId { get; set; }
        public string Notes { get; set; }
        public string NoteDate { get; set; }
        public string NoteTime { get; set; }
        public string NoteCategory { get; set; }
        public string NotifyPeople { get; set; }
    }

    public class Reminder
    {
        public string ReminderId { get; set; }
        public string CustomerId { get; set; }
        public string UserId { get; set; }
        public string AgentId { get; set; }
        public string RemType { get; set; }
        public string RemTypeName { get; set; }
        public string RemDetails { get; set; }
        public string RemDateTime { get; set; }
        public string Interval { get; set; }
    }

    /// <summary>An appointment the app stored (kept, not read back).</summary>
    public class CalendarEvent
    {
        public string CustomerId { get; set; }
        public string UserId { get; set; }
        public string Name { get; set; }
        public string Location { get; set; }
        public string Description { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
    }

    public class Activity
    {
        public string ActivityId { get; set; }
        public string CustomerId { get; set; }
        public string Message { get; set; }
        public string CreatedOn { get; set; }
    }

    /// <summary>An SMS the app sent (kept, not read back).</summary>
    public class Sms
    {
        public string CustomerId { get; set; }
        public string UserId { get; set; }
        public string MobileNo { get; set; }
        public string Message { get; set; }
        public string SentOn { get; set; }
    }

    /// <summary>App feedback an agent sent (kept, not read back).</summary>
    public class Feedback
    {
        public string UserId { get; set; }
        public string Text { get; set; }
        public string SentOn { get; set; }
    }

    public class Store
    {
        public const string BadKey = "Invalid API key";

        public List<Agent> Agents { get; set; } = new List<Agent>();
        public List<Status> Statuses { get; set; } = new List<Status>();
        public List<Label> Labels { get; set; } = new List<Label>();
        public List<Listing> Listings { get; set; } = new List<Listing>();
        public List<Lead> Leads { get; set; } = new List<Lead>();
        public List<Note> Notes { get; set; } = new List<Note>();
        public List<Reminder> Reminders { get; set; } = new List<Reminder>();
        public List<CalendarEvent> Events { get; set; } = new List<CalendarEvent>();
        public List<Activity> Activities { get; set; } = new List<Activity>();
        public List<Sms> SmsSent { get; set; } = new List<Sms>();
        public List<Feedback> Feedback { get; set; } = new List<Feedback>();

        public static Store Load(string path)
        {
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
            return JsonSerializer.Deserialize<Store>(File.ReadAllText(path), options);
        }

        public static string Stamp(DateTime time)
        {
            return time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public static string Now()
        {
            return Stamp(DateTime.Now);
        }

        /// <summary>Reads a date the app or the seed wrote; MinValue when it is not one.</summary>
        public static DateTime Date(string text)
        {
            DateTime value;
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out value) ? value : DateTime.MinValue;
        }

        /// <summary>The next free number after the ids already used in a list ("901" → "902").</summary>
        public static string NextId<T>(IEnumerable<T> items, Func<T, string> id, int first)
        {
            int max = first - 1;
            foreach (var item in items)
            {
                int n;
                if (int.TryParse(id(item), out n) && n > max)
                {
                    max = n;
                }
            }
            return (max + 1).ToString();
        }

        /// <summary>The agent whose api key this is; null for an unknown key or a user id of someone else.</summary>
        public Agent AgentByKey(string apiKey, string userId)
        {
            var agent = Agents.FirstOrDefault(a => !string.IsNullOrEmpty(apiKey) && a.ApiKey == apiKey);
            if (agent == null || (!string.IsNullOrEmpty(userId) && userId != agent.UserId))
            {
                return null;
            }
            return agent;
        }

        public Agent AgentById(string userId)
        {
            return Agents.FirstOrDefault(a => a.UserId == userId);
        }

        /// <summary>The agents of the agent's company, the agent included.</summary>
        public List<Agent> Colleagues(Agent agent)
        {
            return Agents.Where(a => a.CompanyId == agent.CompanyId).ToList();
        }

        /// <summary>The agent's leads, newest first; none for no agent (a wrong api key).</summary>
        public List<Lead> LeadsOf(Agent agent)
        {
            return agent == null ? new List<Lead>() : Leads.Where(l => l.AgentId == agent.UserId).OrderByDescending(l => Date(l.RegDateTime)).ToList();
        }

        /// <summary>A lead the agent may see: any lead of an agent of the same company.</summary>
        public Lead LeadFor(Agent agent, string customerId)
        {
            var lead = Leads.FirstOrDefault(l => l.CustomerId == customerId);
            return lead != null && Colleagues(agent).Any(a => a.UserId == lead.AgentId) ? lead : null;
        }

        public List<Label> LabelsOf(Agent agent)
        {
            return Labels.Where(l => l.UserId == agent.UserId).ToList();
        }

        public List<Label> LabelsOfLead(Lead lead)
        {
            return lead.LabelIds.Select(id => Labels.FirstOrDefault(l => l.LabelId == id)).Where(l => l != null).ToList();
        }

        /// <summary>
        /// The agent's reminders, soonest first: those set for the agent and those the agent set;
        /// none for no agent.
        /// </summary>
        public List<Reminder> RemindersOf(Agent agent)
        {
            return agent == null ? new List<Reminder>() : Reminders.Where(r => r.AgentId == agent.UserId || r.UserId == agent.UserId).OrderBy(r => Date(r.RemDateTime)).ToList();
        }

        public List<Reminder> RemindersOfLead(Lead lead)
        {
            return Reminders.Where(r => r.CustomerId == lead.CustomerId).OrderBy(r => Date(r.RemDateTime)).ToList();
        }

        public List<Note> NotesOfLead(Lead lead)
        {
            return Notes.Where(n => n.CustomerId == lead.CustomerId).OrderByDescending(n => Date(n.NoteDate + " " + n.NoteTime)).ToList();
        }

        public Listing ListingById(string listingId)
        {
            return Listings.FirstOrDefault(l => l.ListingId == listingId);
        }

        /// <summary>Records what happened to a lead and touches it.</summary>
        public void AddActivity(Lead lead, string message)
        {
            var activity = new Activity
            {
                ActivityId = NextId(Activities, a => a.ActivityId, 1),
                CustomerId = lead.CustomerId,
                Message = message,
                CreatedOn = Now()
            };
            Activities.Add(activity);
            lead.LastTouchDate = activity.CreatedOn;
        }

        /// <summary>
        /// A lead's activity, newest first: the stored entries plus its registration, which is
        /// where a new lead shows up in the feed.
        /// </summary>
        public List<Activity> ActivityOfLead(Lead lead)
        {
            var list = Activities.Where(a => a.CustomerId == lead.CustomerId).ToList();
            list.Add(new Activity
            {
                ActivityId = "reg-" + lead.CustomerId,
                CustomerId = lead.CustomerId,
                Message = "New lead registered on " + lead.Domain + " (" + lead.LeadSource + ")",
                CreatedOn = lead.RegDateTime
            });
            return Newest(list);
        }

        /// <summary>Newest first; of two entries in the same second, the one added later first.</summary>
        public static List<Activity> Newest(IEnumerable<Activity> list)
        {
            int n;
            return list.OrderByDescending(a => Date(a.CreatedOn)).ThenByDescending(a => int.TryParse(a.ActivityId, out n) ? n : 0).ToList();
        }

        public static string Duration(DateTime since)
        {
            var span = DateTime.Now - since;
            return string.Format("{0} days, {1} hours, {2} minutes ago", span.Days, span.Hours, span.Minutes);
        }

        /// <summary>
        /// One lead as the list replies carry it (GetLeadsList, newFilteroptionDetails, DomainList,
        /// LeadsListDisplay, onlineuserList): the fields the lead cards, the filters and the online
        /// list read.
        /// </summary>
        public static Dictionary<string, object> LeadRow(Lead lead)
        {
            var reg = Date(lead.RegDateTime);
            return new Dictionary<string, object>
            {
                ["CustomerId"] = lead.CustomerId,
                ["FirstName"] = lead.FirstName,
                ["LastName"] = lead.LastName,
                ["Address"] = lead.Address,
                ["LeadType"] = lead.LeadType,
                ["LeadtypeID"] = lead.LeadType,
                ["LeadStatusId"] = lead.LeadStatusId,
                ["view_count"] = lead.Viewed.Count.ToString(),
                ["save_count"] = lead.Saved.Count.ToString(),
                ["favcount"] = lead.Saved.Count(s => s.Favourite).ToString(),
                ["helpcount"] = lead.HelpCount.ToString(),
                ["reg_datetime"] = lead.RegDateTime,
                ["Duration"] = Duration(reg),
                ["Leadsourcename"] = lead.LeadSource,
                ["fld_price"] = lead.Price,
                ["On_Off_message"] = lead.Online ? "Online" : "Offline",
                ["LabelIds"] = string.Join(",", lead.LabelIds)
            };
        }

        /// <summary>A reminder as the lists read it (ModuleInfo, LeadReminder, agentReminderList).</summary>
        public static Dictionary<string, object> ReminderRow(Reminder r)
        {
            return new Dictionary<string, object>
            {
                ["LeadRemId"] = r.ReminderId,
                ["RemType"] = r.RemType,
                ["RemTypeName"] = r.RemTypeName,
                ["RemDetails"] = r.RemDetails,
                ["RemDateTime"] = r.RemDateTime,
                ["RemTime"] = r.Interval
            };
        }

        /// <summary>
        /// An agent's follow-up note as the notes page ("2" of leads_details) and the note edit
        /// popup (LeadIndivdualDetails) read it.
        /// </summary>
        public static object NoteRow(Note n)
        {
            return new { CustLeadNoteId = n.NoteId, Notes = n.Notes, NoteDate = n.NoteDate, NoteTime = n.NoteTime, NoteCategory = n.NoteCategory, NotifyPeople = n.NotifyPeople };
        }

        /// <summary>An agent as the agent pickers read it (agentList, lstAgents of leads_details).</summary>
        public static object AgentRow(Agent a)
        {
            return new { brokerId = a.BrokerId, firstName = a.FirstName, userId = a.UserId };
        }
    }
}
