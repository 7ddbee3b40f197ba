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
            routes["leads_details"] = LeadsDetails;
            routes["StatusUpdated"] = StatusUpdated;
            routes["attemptCallDetailsupdated"] = CallAttempted;
            routes["SMSsent"] = SmsSent;
            routes["leadsDetailsUpdate"] = LeadUpdate;
            routes["labelListDisplay"] = LabelChoices;
            routes["updateCustomerLabel"] = UpdateLabels;
            routes["reAssignLeads"] = Reassign;
            routes["eventStored"] = EventStored;
            routes["GetLogs"] = GetLogs;
            routes["GetCustomerLogs"] = GetCustomerLogs;
        }

        /// <summary>The lead a write names, if the api key's agent may see it; else the failure reply.</summary>
        static Lead Target(Call c, out Agent agent, out IResult failure, Func<string, object> reply)
        {
            agent = c.Agent();
            var lead = agent == null ? null : c.Store.LeadFor(agent, c.Q("customerId"));
            failure = agent == null ? Call.Json(reply(Store.BadKey)) : lead == null ? Call.Json(reply("Lead not found")) : null;
            return lead;
        }

        /// <summary>
        /// One object for every caller: CusromerDetailPage (status_data, data, lable_code,
        /// leadStatusDetails, last_call_status, labels, list, Thread, LeadReminder,
        /// SavedPropertyCount), AssignAgentPopup (lstAgents), NotestDetailListPage ("1"/"2" →
        /// "Result" maps), RemainderListDetailsPage (ModuleInfo) and AddAlaramViewModel
        /// (AlaramManagerDetails: status, leads_details, leads_status, agent_list, ...).
        /// </summary>
        static IResult LeadsDetails(Call c)
        {
            Agent agent;
            IResult failure;
            var lead = Target(c, out agent, out failure, m => new { status_data = false, status = 0, message = m });
            if (lead == null)
            {
                return failure;
            }
            var store = c.Store;
            var labels = store.LabelsOfLead(lead);
            var notes = store.NotesOfLead(lead);
            var leadNotes = lead.LeadNotes.OrderByDescending(n => Store.Date(n.RegDateTime)).ToList();
            var reminders = store.RemindersOfLead(lead).Select(store.ReminderRow).ToList();
            var companyAgents = store.Agents.Where(a => a.CompanyId == agent.CompanyId).Select(a => new { brokerId = a.BrokerId, firstName = a.FirstName, lastName = a.LastName, userId = a.UserId }).ToList();
            var statusName = store.StatusName(lead.LeadStatusId);
            var owner = store.AgentById(lead.AgentId);

            var leadNoteMap = new Dictionary<string, object>();
            foreach (var n in leadNotes)
            {
                leadNoteMap[n.NoteId] = new { Notes = n.Notes, reg_datetime = n.RegDateTime };
            }
            var noteMap = new Dictionary<string, object>();
            foreach (var n in notes)
            {
                noteMap[n.NoteId] = new { Notes = n.Notes, CustLeadNoteId = n.NoteId, NoteCategory = n.NoteCategory, NoteDate = n.NoteDate, NoteTime = n.NoteTime, NotifyPeople = n.NotifyPeople };
            }
            var thread = leadNotes.Select(n => new { NoteId = n.NoteId, Notes = n.Notes, Date = n.RegDateTime, Section = "1" })
                .Concat(notes.Select(n => new { NoteId = n.NoteId, Notes = n.Notes, Date = n.NoteDate + " " + n.NoteTime, Section = "2" })).ToList();

            return Call.Json(new Dictionary<string, object>
            {
                ["status_data"] = true,
                ["status"] = 1,
                ["message"] = "Lead details",
                ["userId"] = agent.UserId,
                ["data"] = new
                {
                    CustomerId = lead.CustomerId,
                    FirstName = lead.FirstName,
                    LastName = lead.LastName,
                    Phone = lead.Phone ?? "",
                    Mobile = lead.Mobile ?? "",
                    Email = lead.Email ?? "",
                    Address1 = lead.Address ?? "",
                    City = lead.City ?? "",
                    State = lead.State ?? "",
                    Zip = lead.Zip ?? "",
                    Reg_date = Store.Date(lead.RegDateTime).ToString("dd MMM yyyy", CultureInfo.InvariantCulture),
                    LastTouchDate = lead.LastTouchDate ?? "",
                    Created = lead.RegDateTime ?? "",
                    Channel = lead.Domain ?? "",
                    Count = lead.LoginCount.ToString(),
                    LeadType = lead.LeadType,
                    AgentName = owner == null ? "" : owner.Name
                },
                ["lable_code"] = new { data = new { colorcode = labels.Count == 0 ? "" : labels[0].ColorCode } },
                ["leadStatusDetails"] = new { LeadStatusID = lead.LeadStatusId, LeadStatusName = statusName, UpdatedOn = lead.StatusDate ?? "" },
                ["last_call_status"] = lead.LastCallStatus ?? "",
                ["call_attempts"] = lead.CallAttempts,
                ["labels"] = labels.Select(l => new { colorcode = l.ColorCode, labelid = l.LabelId, labelname = l.LabelName }).ToList(),
                ["list"] = PropertyRoutes.ViewedRows(c, lead),
                ["Thread"] = thread,
                ["LeadReminder"] = reminders,
                ["SavedPropertyCount"] = PropertyRoutes.SavedRows(c, lead).Count,
                ["lstAgents"] = companyAgents,
                ["1"] = new { Result = leadNoteMap },
                ["2"] = new { Result = noteMap },
                ["ModuleInfo"] = reminders,
                ["leads_details"] = new[] { store.LeadRow(lead) },
                ["leads_status"] = store.Statuses.ToDictionary(s => s.StatusId, s => s.StatusName),
                ["agent_list"] = companyAgents,
                ["lead_cust_note_details"] = notes.Select(n => new { n.NoteId, CustLeadNoteId = n.NoteId, n.CustomerId, n.Notes, n.NoteDate, n.NoteTime, n.NoteCategory, n.NotifyPeople }).ToList(),
                ["reminder_details"] = reminders,
                ["updated_customer_status"] = new[] { new { leadStatusName = statusName, leadstatusId = lead.LeadStatusId } },
                ["search_lists"] = lead.Saved.Select(s => store.ListingById(s.ListingId)).Where(l => l != null)
                    .Select(l => new { fld_address_details = l.Address + ", " + l.City, fld_building_type = l.PropertyType, fld_building_detail = l.Beds + " bed, " + l.Baths + " bath", fld_price = l.Price }).ToList()
            });
        }

        /// <summary>Call, pipeline popup, appointment: moves the lead to a stage; status_data true.</summary>
        static IResult StatusUpdated(Call c)
        {
            Agent agent;
            IResult failure;
            var lead = Target(c, out agent, out failure, m => new { status_data = false, message = m });
            if (lead == null)
            {
                return failure;
            }
            var status = c.Store.Statuses.FirstOrDefault(s => s.StatusId == c.Q("statusId"));
            if (status == null)
            {
                return Call.Json(new { status_data = false, message = "Unknown status" });
            }
            var when = Store.Date(c.Q("updatedOn"));
            var changed = lead.LeadStatusId != status.StatusId;
            lead.LeadStatusId = status.StatusId;
            lead.StatusDate = when == DateTime.MinValue ? Store.Now() : Store.Stamp(when);
            lead.LastCallStatus = status.StatusName;
            c.Store.AddActivity(lead, agent, "status", changed ? "Pipeline status changed to " + status.StatusName + " by " + agent.Name : "Pipeline status confirmed as " + status.StatusName + " by " + agent.Name);
            return Call.Json(new { status_data = true, message = "Lead status updated", leadStatusId = status.StatusId, leadStatusName = status.StatusName });
        }

        /// <summary>CusromerDetailPage's call: records the attempt; the app tests "Lead call attempted".</summary>
        static IResult CallAttempted(Call c)
        {
            Agent agent;
            IResult failure;
            var lead = Target(c, out agent, out failure, m => new { status = 0, message = m });
            if (lead == null)
            {
                return failure;
            }
            lead.CallAttempts++;
            lead.LastCallStatus = c.Store.StatusName(lead.LeadStatusId);
            var number = string.IsNullOrEmpty(lead.Phone) ? lead.Mobile : lead.Phone;
            c.Store.AddActivity(lead, agent, "call", "Call attempted by " + agent.Name + " to " + number + " (attempt " + lead.CallAttempts + ")");
            return Call.Json(new { status = 1, message = "Lead call attempted", callAttempts = lead.CallAttempts, last_call_status = lead.LastCallStatus });
        }

        /// <summary>SMSPopup: keeps the message; the app tests "Lead Customer SMS Sent Successfully".</summary>
        static IResult SmsSent(Call c)
        {
            Agent agent;
            IResult failure;
            var lead = Target(c, out agent, out failure, m => new { status = 0, message = m });
            if (lead == null)
            {
                return failure;
            }
            var text = c.Q("message");
            var mobile = c.Q("mobileNo").Trim();
            if (text.Trim() == "")
            {
                return Call.Json(new { status = 0, message = "SMS message is empty" });
            }
            if (mobile == "")
            {
                return Call.Json(new { status = 0, message = "Mobile number is missing" });
            }
            var sms = new Sms { SmsId = Store.NextId(c.Store.SmsSent, s => s.SmsId, 1), CustomerId = lead.CustomerId, UserId = agent.UserId, MobileNo = mobile, Message = text, SentOn = Store.Now() };
            c.Store.SmsSent.Add(sms);
            c.Store.AddActivity(lead, agent, "sms", "SMS sent to " + mobile + " by " + agent.Name + ": " + text);
            return Call.Json(new { status = 1, message = "Lead Customer SMS Sent Successfully", smsId = sms.SmsId });
        }

        /// <summary>EditLeadsPopupPage: status 1 when saved; every field is required.</summary>
        static IResult LeadUpdate(Call c)
        {
            Agent agent;
            IResult failure;
            var lead = Target(c, out agent, out failure, m => new { status = 0, message = m });
            if (lead == null)
            {
                return failure;
            }
            string first = c.Q("firstName").Trim(), last = c.Q("lastName").Trim(), phone = c.Q("phoneNo").Trim(), email = c.Q("emailId").Trim();
            if (first == "" || last == "" || phone == "" || email == "")
            {
                return Call.Json(new { status = 0, message = "First name, last name, phone and e-mail are required" });
            }
            lead.FirstName = first;
            lead.LastName = last;
            // The page offers the mobile when the lead has no landline; that number stays the mobile.
            if (!(string.IsNullOrEmpty(lead.Phone) && phone == lead.Mobile))
            {
                lead.Phone = phone;
            }
            lead.Email = email;
            c.Store.AddActivity(lead, agent, "edit", "Lead details updated by " + agent.Name + ": " + lead.Name + ", " + phone + ", " + email);
            return Call.Json(new { status = 1, message = "Lead details updated" });
        }

        /// <summary>AddLabelList: the agent's labels, each marked selected or not for this lead.</summary>
        static IResult LabelChoices(Call c)
        {
            Agent agent;
            IResult failure;
            var lead = Target(c, out agent, out failure, m => new { status = 0, message = m, lead_customer_label_list_checked = new object[0] });
            if (lead == null)
            {
                return failure;
            }
            return Call.Json(new
            {
                status = 1,
                message = "Label list",
                lead_customer_label_list_checked = c.Store.LabelsOf(agent).Select(l => new
                {
                    labelid = l.LabelId,
                    labelname = l.LabelName,
                    colorcode = l.ColorCode,
                    selectedstatus = lead.LabelIds.Contains(l.LabelId) ? "true" : "false"
                })
            });
        }

        /// <summary>AddLabelList: sets the lead's labels from "3,7," (trailing comma allowed).</summary>
        static IResult UpdateLabels(Call c)
        {
            Agent agent;
            IResult failure;
            var lead = Target(c, out agent, out failure, m => new { status = 0, message = m });
            if (lead == null)
            {
                return failure;
            }
            var ids = c.Q("labelIds").Split(',').Select(s => s.Trim()).Where(s => s != "").Distinct().ToList();
            var known = c.Store.LabelsOf(agent);
            var unknown = ids.FirstOrDefault(id => !known.Any(l => l.LabelId == id));
            if (unknown != null)
            {
                return Call.Json(new { status = 0, message = "Unknown label " + unknown });
            }
            lead.LabelIds = ids;
            var names = c.Store.LabelsOfLead(lead).Select(l => l.LabelName).ToList();
            c.Store.AddActivity(lead, agent, "label", names.Count == 0 ? "Labels cleared by " + agent.Name : "Labels set by " + agent.Name + ": " + string.Join(", ", names));
            return Call.Json(new { status = 1, message = "Lead Customer Label Updated" });
        }

        /// <summary>AssignAgentPopup: gives the lead to another agent of the company; status 1.</summary>
        static IResult Reassign(Call c)
        {
            Agent agent;
            IResult failure;
            var lead = Target(c, out agent, out failure, m => new { status = 0, message = m });
            if (lead == null)
            {
                return failure;
            }
            var targetId = c.Q("brokerIds").Split(',').Select(s => s.Trim()).FirstOrDefault(s => s != "");
            var target = c.Store.Agents.FirstOrDefault(a => a.CompanyId == agent.CompanyId && (a.UserId == targetId || a.BrokerId == targetId));
            if (target == null)
            {
                return Call.Json(new { status = 0, message = "Please select an agent" });
            }
            var from = c.Store.AgentById(lead.AgentId);
            if (from == target)
            {
                return Call.Json(new { status = 1, message = "Lead is already assigned to " + target.Name });
            }
            lead.AgentId = target.UserId;
            // The labels are the old agent's, so they do not travel with the lead.
            lead.LabelIds = lead.LabelIds.Where(id => c.Store.LabelsOf(target).Any(l => l.LabelId == id)).ToList();
            c.Store.AddActivity(lead, agent, "assign", "Lead reassigned from " + (from == null ? "nobody" : from.Name) + " to " + target.Name + " by " + agent.Name);
            return Call.Json(new { status = 1, message = "Lead reassigned to " + target.Name });
        }

        /// <summary>AppCreateEventPage: stores the appointment; status 1.</summary>
        static IResult EventStored(Call c)
        {
            Agent agent;
            IResult failure;
            var lead = Target(c, out agent, out failure, m => new { status = 0, message = m });
            if (lead == null)
            {
                return failure;
            }
            var start = Store.Date(c.Q("startDate"));
            var end = Store.Date(c.Q("endDate"));
            if (c.Q("name").Trim() == "")
            {
                return Call.Json(new { status = 0, message = "Event name is required" });
            }
            if (start == DateTime.MinValue || end == DateTime.MinValue || end < start)
            {
                return Call.Json(new { status = 0, message = "Invalid start or end date" });
            }
            var ev = new CalendarEvent
            {
                EventId = Store.NextId(c.Store.Events, e => e.EventId, 1),
                CustomerId = lead.CustomerId,
                UserId = agent.UserId,
                Name = c.Q("name").Trim(),
                Location = c.Q("location").Trim(),
                Description = c.Q("description"),
                StartDate = Store.Stamp(start),
                EndDate = Store.Stamp(end)
            };
            c.Store.Events.Add(ev);
            c.Store.AddActivity(lead, agent, "event", "Appointment set by " + agent.Name + ": " + ev.Name + (ev.Location == "" ? "" : " at " + ev.Location) + " on " + ev.StartDate);
            return Call.Json(new { status = 1, message = "Event saved", eventId = ev.EventId });
        }

        static object LogRow(Lead lead, Activity a)
        {
            return new { TrackId = lead.CustomerId, FirstName = lead.FirstName, LastName = lead.LastName, Message = a.Message, CreatedTo = a.CreatedOn, ActivityId = a.ActivityId, Kind = a.Kind };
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

        /// <summary>ActivityFeedListIndivdualCustomer: StatusResult and that lead's LogList.</summary>
        static IResult GetCustomerLogs(Call c)
        {
            Agent agent;
            IResult failure;
            var lead = Target(c, out agent, out failure, m => new { StatusResult = new { Success = false, Message = m }, LogList = new object[0] });
            if (lead == null)
            {
                return failure;
            }
            var rows = c.Store.ActivityOfLead(lead).Select(a => LogRow(lead, a)).ToList();
            return Call.Json(new { StatusResult = new { Success = true, Message = rows.Count + " activities of " + lead.Name }, LogList = rows });
        }
    }
}
