// Stand-in for the Fendelor web API: the agent's mailbox — inbox list, one message (as the mail
// portal's HTML page), the mailbox password id, and sending (mail to an agent of this API lands in
// that agent's inbox).
namespace FendelorApi
{
    public static class MailRoutes
    {
        static readonly object NotSent = new { mail_status = 0 };

        public static void Add(Dictionary<string, Func<Call, IResult>> routes)
        {
            routes["inboxList"] = InboxList;
            routes["emailPassword"] = EmailPassword;
            routes["emailSentNew"] = Call.ForLead((c, agent, lead) => Send(c, agent, lead), NotSent);
            routes["emailUnknownCustomerNew"] = c => Send(c, c.Agent(), null);
        }

        /// <summary>A message as the inbox list shows it: from, subject, date, and uid to open it.</summary>
        static Dictionary<string, object> MailRow(Mail m)
        {
            return new Dictionary<string, object>
            {
                ["from"] = m.From,
                ["date"] = m.Date,
                ["subject"] = m.Subject,
                ["uid"] = m.Uid
            };
        }

        /// <summary>InboxViewModel: InboxListDetails, messages.result of the inbox, newest first.</summary>
        static IResult InboxList(Call c)
        {
            var agent = c.Agent();
            var inbox = agent == null ? new List<Mail>() : agent.Mailbox.OrderByDescending(m => Store.Date(m.Date)).ToList();
            return Call.Json(new { messages = new { result = inbox.Select(MailRow) } });
        }

        /// <summary>Compose pages: the id of the agent's mailbox password (pid), sent back with each mail.</summary>
        static IResult EmailPassword(Call c)
        {
            var agent = c.Agent();
            return Call.Json(new { pid = agent == null ? null : agent.MailPid });
        }

        /// <summary>
        /// emailSentNew (to a lead) and emailUnknownCustomerNew (to anyone): mail_status 1 when
        /// sent with the mailbox password id posted.
        /// </summary>
        static IResult Send(Call c, Agent agent, Lead lead)
        {
            if (agent == null || c.F("password").Trim() != agent.MailPid)
            {
                return Call.Json(NotSent);
            }
            var to = c.Q("to").Split(',', ';').Select(s => s.Trim()).Where(s => s != "").ToList();
            if (to.Count == 0 || to.Any(a => a.IndexOf('@') <= 0 || a.IndexOf('@') == a.Length - 1))
            {
                return Call.Json(NotSent);
            }
            var now = Store.Now();
            foreach (var address in to)
            {
                var recipient = c.Store.Agents.FirstOrDefault(a => string.Equals(a.Email, address, StringComparison.OrdinalIgnoreCase));
                if (recipient != null)
                {
                    recipient.Mailbox.Add(new Mail
                    {
                        Uid = Store.NextId(recipient.Mailbox, m => m.Uid, 1001),
                        To = to,
                        From = agent.Name + " <" + agent.Email + ">",
                        Date = now,
                        Subject = c.Q("subject"),
                        Body = c.Q("message")
                    });
                }
            }
            // The mail shows in the activity of the lead it was sent from and of each lead it went to.
            var leads = c.Store.Leads.Where(l => to.Contains(l.Email, StringComparer.OrdinalIgnoreCase) && c.Store.LeadFor(agent, l.CustomerId) != null).ToList();
            if (lead != null && !leads.Contains(lead))
            {
                leads.Add(lead);
            }
            foreach (var l in leads)
            {
                c.Store.AddActivity(l, "E-mail sent by " + agent.Name + " to " + string.Join(", ", to) + ": " + c.Q("subject"));
            }
            return Call.Json(new { mail_status = 1 });
        }

        /// <summary>
        /// ViewEmailPage's web view: GET /mailbox_mobile_message?api_key=..&userId=..&type=INBOX&id=uid,
        /// the message as an HTML page.
        /// </summary>
        public static IResult MessagePage(Call c)
        {
            var agent = c.Agent();
            if (agent == null)
            {
                return Call.Page("Mailbox", "<p>Mailbox login failed: " + Store.BadKey + ".</p>", 403);
            }
            var mail = agent.Mailbox.FirstOrDefault(m => m.Uid == c.Q("id"));
            if (mail == null)
            {
                return Call.Page("Message not found", "<p>Message not found.</p>", 404);
            }
            var body = string.Join("", (mail.Body ?? "").Replace("\r", "").Split("\n\n").Select(p => "<p>" + Call.Html(p).Replace("\n", "<br/>") + "</p>"));
            var attachments = mail.Attachments.Count == 0 ? "" : "<p>Attachments: " + string.Join(", ", mail.Attachments.Select(a => Call.Html(a.Name) + (a.Size == null ? "" : " (" + a.Size / 1024 + " KB)"))) + "</p>";
            return Call.Page(mail.Subject, "<h2>" + Call.Html(mail.Subject) + "</h2>"
                + "<p>From: " + Call.Html(mail.From) + "</p>"
                + "<p>To: " + Call.Html(string.Join(", ", mail.To)) + "</p>"
                + "<p>Date: " + Call.Html(mail.Date) + "</p>"
                + body + attachments);
        }
    }
}
