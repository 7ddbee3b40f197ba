// Stand-in for the Fendelor web API: one lead — its details (leads_details, read by several pages
// in different shapes, so one object holds every part), pipeline status, calls, SMS, edits,
// labels, reassignment, appointments, and the activity feeds.
using System.Globalization;

namespace FendelorApi
{
    public static class LeadRoutes
    {
        public static void Add(Dictionary<string, Func<Call, IResult>> routes)
        {
            routes["leads_details"] = Call.ForLead(LeadsDetails, new { status_data = false });
            routes["StatusUpdated"] = Call.ForLead(StatusUpdated, new { status_data = false });
            routes["attemptCallDetailsupdated"] = Call.ForLead(CallAttempted);
            routes["SMSsent"] = Call.ForLead(SmsSent);
            routes["leadsDetailsUpdate"] = Call.ForLead(LeadUpdate);
            routes["labelListDisplay"] = Call.ForLead(LabelChoices, new { lead_customer_label_list_checked = new object[0] });
            routes["updateCustomerLabel"] = Call.ForLead(UpdateLabels);
            routes["reAssignLeads"] = Call.ForLead(Reassign);
            routes["eventStored"] = Call.ForLead(EventStored);
            routes["GetLogs"] = GetLogs;
            routes["GetCustomerLogs"] = Call.ForLead(GetCustomerLogs, new { StatusResult = new { Success = false } });
        }

        /// <summary>
        /// One object for every caller: CusromerDetailPage (status_data, data, lable_code,
        /// last_call_status, labels, list, Thread, LeadReminder, SavedPropertyCount),
        /// AssignAgentPopup (lstAgents), NotestDetailListPage ("1"/"2" → "Result" maps, keyed by
        /// note id) and RemainderListDetailsPage (ModuleInfo). Of labels, list, Thread and
        /// LeadReminder the page reads only how many there are.
        /// </summary>
        static IResult LeadsDetails(Call c, Agent agent, Lead lead)
        {
            var store = c.Store;
            var labels = store.LabelsOfLead(lead);
            var notes = store.NotesOfLead(lead);
            var leadNotes = lead.LeadNotes.OrderByDescending(n => Store.Date(n.RegDateTime)).ToList();
            var reminders = store.RemindersOfLead(lead).Select(Store.ReminderRow).ToList();

            var leadNoteMap = new Dictionary<string, object>();
            foreach (var n in leadNotes)
            {
                leadNoteMap[n.NoteId] = new { Notes = n.Notes, reg_datetime = n.RegDateTime };
            }
            var noteMap = new Dictionary<string, object>();
            foreach (var n in notes)
            {
                noteMap[n.NoteId] = Store.NoteRow(n);
            }

            return Call.Json(new Dictionary<string, object>
            {
                ["status_data"] = true,
                ["data"] = new
                {
                    FirstName = lead.FirstName,
                    LastName = lead.LastName,
                    Phone = lead.Phone,
                    Mobile = lead.Mobile,
                    Email = lead.Email,
                    Address1 = lead.Address,
                    City = lead.City,
                    Reg_date = Store.Date(lead.RegDateTime).ToString("dd MMM yyyy", CultureInfo.InvariantCulture),
                    LastTouchDate = lead.LastTouchDate,
                    Created = lead.RegDateTime,
                    Channel = lead.Domain,
                    Count = lead.LoginCount.ToString()
                },
                ["lable_code"] = new { data = new { colorcode = labels.Count == 0 ? "" : labels[0].ColorCode } },
                ["last_call_status"] = lead.LastCallStatus,
                ["labels"] = labels.Select(l => new { colorcode = l.ColorCode }).ToList(),
                ["list"] = PropertyRoutes.ViewedRows(c, lead),
                ["Thread"] = leadNotes.Select(n => n.NoteId).Concat(notes.Select(n => n.NoteId)).ToList(),
                ["LeadReminder"] = reminders,
                ["SavedPropertyCount"] = PropertyRoutes.SavedRows(c, lead).Count,
                ["lstAgents"] = store.Colleagues(agent).Select(Store.AgentRow).ToList(),
                ["1"] = new { Result = leadNoteMap },
                ["2"] = new { Result = noteMap },
                ["ModuleInfo"] = reminders
            });
        }

        /// <summary>Call, pipeline popup, appointment: moves the lead to a stage; status_data true.</summary>
        static IResult StatusUpdated(Call c, Agent agent, Lead lead)
        {
            var status = c.Store.Statuses.First(s => s.StatusId == c.Q("statusId"));
            var changed = lead.LeadStatusId != status.StatusId;
            lead.LeadStatusId = status.StatusId;
            lead.StatusDate = c.Q("updatedOn");
            lead.LastCallStatus = status.StatusName;
            c.Store.AddActivity(lead, changed ? "Pipeline status changed to " + status.StatusName + " by " + agent.Name : "Pipeline status confirmed as " + status.StatusName + " by " + agent.Name);
            return Call.Json(new { status_data = true });
        }

        /// <summary>CusromerDetailPage's call: records the attempt; the app tests "Lead call attempted".</summary>
        static IResult CallAttempted(Call c, Agent agent, Lead lead)
        {
            lead.CallAttempts++;
            var number = string.IsNullOrEmpty(lead.Phone) ? lead.Mobile : lead.Phone;
            c.Store.AddActivity(lead, "Call attempted by " + agent.Name + " to " + number + " (attempt " + lead.CallAttempts + ")");
            return Call.Json(new { message = "Lead call attempted" });
        }

        /// <summary>SMSPopup: keeps the message; the app tests "Lead Customer SMS Sent Successfully".</summary>
        static IResult SmsSent(Call c, Agent agent, Lead lead)
        {
            var text = c.Q("message");
            var mobile = c.Q("mobileNo").Trim();
            if (mobile == "")
            {
                return Call.Json(new { message = "Mobile number is missing" });
            }
            c.Store.SmsSent.Add(new Sms { CustomerId = lead.CustomerId, UserId = agent.UserId, MobileNo = mobile, Message = text, SentOn = Store.Now() });
            c.Store.AddActivity(lead, "SMS sent to " + mobile + " by " + agent.Name + ": " + text);
            return Call.Json(new { message = "Lead Customer SMS Sent Successfully" });
        }

        /// <summary>EditLeadsPopupPage: status 1 when saved; every field is required.</summary>
        static IResult LeadUpdate(Call c, Agent agent, Lead lead)
        {
            string first = c.Q("firstName").Trim(), last = c.Q("lastName").Trim(), phone = c.Q("phoneNo").Trim(), email = c.Q("emailId").Trim();
            if (first == "" || last == "" || phone == "" || email == "")
            {
                return Call.Json(new { status = 0 });
            }
            lead.FirstName = first;
            lead.LastName = last;
            // The page offers the mobile when the lead has no landline; that number stays the mobile.
            if (!(string.IsNullOrEmpty(lead.Phone) && phone == lead.Mobile))
            {
                lead.Phone = phone;
            }
            lead.Email = email;
            c.Store.AddActivity(lead, "Lead details updated by " + agent.Name + ": " + lead.Name + ", " + phone + ", " + email);
            return Call.Json(new { status = 1 });
        }

        /// <summary>AddLabelList: the agent's labels, each marked selected or not for this lead.</summary>
        static IResult LabelChoices(Call c, Agent agent, Lead lead)
        {
            return Call.Json(new
            {
                lead_customer_label_list_checked = c.Store.LabelsOf(agent).Select(l => new
                {
                    labelid = l.LabelId,
                    labelname = l.LabelName,
                    colorcode = l.ColorCode,
                    selectedstatus = lead.LabelIds.Contains(l.LabelId) ? "true" : "false"
                })
            });
        }

        /// <summary>AddLabelList: sets the lead's labels from "3,7," (trailing comma allowed); the app tests the message.</summary>
        static IResult UpdateLabels(Call c, Agent agent, Lead lead)
        {
            var ids = c.Q("labelIds").Split(',').Select(s => s.Trim()).Where(s => s != "").Distinct().ToList();
            lead.LabelIds = ids;
            var names = c.Store.LabelsOfLead(lead).Select(l => l.LabelName).ToList();
            c.Store.AddActivity(lead, names.Count == 0 ? "Labels cleared by " + agent.Name : "Labels set by " + agent.Name + ": " + string.Join(", ", names));
            return Call.Json(new { message = "Lead Customer Label Updated" });
        }

        /// <summary>AssignAgentPopup: gives the lead to the agent of the company whose user id it sends; status 1.</summary>
        static IResult Reassign(Call c, Agent agent, Lead lead)
        {
            var target = c.Store.Colleagues(agent).FirstOrDefault(a => a.UserId == c.Q("brokerIds"));
            if (target == null)
            {
                return Call.Json(new { status = 0 });
            }
            var from = c.Store.AgentById(lead.AgentId);
            if (from == target)
            {
                return Call.Json(new { status = 1 });
            }
            lead.AgentId = target.UserId;
            // The labels are the old agent's, so they do not travel with the lead.
            lead.LabelIds = lead.LabelIds.Where(id => c.Store.LabelsOf(target).Any(l => l.LabelId == id)).ToList();
            c.Store.AddActivity(lead, "Lead reassigned from " + from.Name + " to " + target.Name + " by " + agent.Name);
            return Call.Json(new { status = 1 });
        }

        /// <summary>AppCreateEventPage: stores the appointment; status 1.</summary>
        static IResult EventStored(Call c, Agent agent, Lead lead)
        {
            if (c.Q("name").Trim() == "")
            {
                return Call.Json(new { status = 0 });
            }
            var ev = new CalendarEvent
            {
                CustomerId = lead.CustomerId,
                UserId = agent.UserId,
                Name = c.Q("name").Trim(),
                Location = c.Q("location").Trim(),
                Description = c.Q("description"),
                StartDate = c.Q("startDate"),
                EndDate = c.Q("endDate")
            };
            c.Store.Events.Add(ev);
            c.Store.AddActivity(lead, "Appointment set by " + agent.Name + ": " + ev.Name + (ev.Location == "" ? "" : " at " + ev.Location) + " on " + ev.StartDate);
            return Call.Json(new { status = 1 });
        }

        static object LogRow(Lead lead, Activity a)
        {
            return new { TrackId = lead.CustomerId, FirstName = lead.FirstName, LastName = lead.LastName, Message = a.Message, CreatedTo = a.CreatedOn };
        }

        /// <summary>ActivityFeed: {"companyId": {"Activities": [...]}} for the agent's leads, or the text false.</summary>
        static IResult GetLogs(Call c)
        {
            var agent = c.Agent();
            if (agent == null)
            {
                return Results.Text("false", "application/json");
            }
            var leads = c.Store.LeadsOf(agent);
            var rows = Store.Newest(leads.SelectMany(c.Store.ActivityOfLead))
                .Select(a => LogRow(leads.First(l => l.CustomerId == a.CustomerId), a)).ToList();
            return Call.Json(new Dictionary<string, object> { [agent.CompanyId] = new { Activities = rows } });
        }

        /// <summary>ActivityFeedListIndivdualCustomer: StatusResult.Success and that lead's LogList.</summary>
        static IResult GetCustomerLogs(Call c, Agent agent, Lead lead)
        {
            return Call.Json(new { StatusResult = new { Success = true }, LogList = c.Store.ActivityOfLead(lead).Select(a => LogRow(lead, a)).ToList() });
        }
    }
}
