// Stand-in for the Fendelor web API: the agent's mailbox — inbox list, one message (as JSON and as
// the mail portal's HTML page), the mailbox password id, and sending (kept in the sender's SENT
// folder; mail to an agent of this API lands in that agent's INBOX).
using System.Net;

namespace FendelorApi
{
    public static class MailRoutes
    {
        public static void Add(Dictionary<string, Func<Call, IResult>> routes)
        {
            routes["inboxList"] = InboxList;
            routes["inboxDetails"] = InboxDetails;
            routes["emailPassword"] = EmailPassword;
            routes["emailSentNew"] = c => Send(c, true, true);
            routes["emailUnknownCustomerNew"] = c => Send(c, false, true);
            routes["composeMail"] = c => Send(c, false, false);
            // The page is also served at the root (see Program.cs), wherever the mail setting points.
            routes["mailbox_mobile_message"] = MessagePage;
        }

        static object MailRow(Mail m)
        {
            return new
            {
                to = m.To,
                reply_to = m.ReplyTo,
                from = m.From,
                date = m.Date,
                subject = m.Subject,
                uid = m.Uid,
                unread = m.Unread,
                answered = m.Answered,
                attachments = m.Attachments.Select(a => new { name = a.Name, size = a.Size })
            };
        }

        static Mail Find(Agent agent, string folder, string uid)
        {
            return agent.Mailbox.FirstOrDefault(m => m.Uid == uid && string.Equals(m.Folder, folder == "" ? "INBOX" : folder, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>InboxViewModel: InboxListDetails, messages.result of the INBOX, newest first.</summary>
        static IResult InboxList(Call c)
        {
            var agent = c.Agent();
            var inbox = agent == null ? new List<Mail>() : agent.Mailbox.Where(m => m.Folder == "INBOX").OrderByDescending(m => Store.Date(m.Date)).ToList();
            return Call.Json(new
            {
                status = agent == null ? 0 : 1,
                message = agent == null ? Store.BadKey : inbox.Count(m => m.Unread) + " unread",
                messages = new { result = inbox.Select(MailRow) }
            });
        }

        /// <summary>InboxDetailViewModel: Inbox_View_list_details; reading marks the message read.</summary>
        static IResult InboxDetails(Call c)
        {
            var agent = c.Agent();
            var mail = agent == null ? null : Find(agent, "INBOX", c.Q("uid"));
            if (mail == null)
            {
                return Call.Json(new { status = 0, message = agent == null ? Store.BadKey : "Message not found", type_content = "", result_inbox = (object)null });
            }
            mail.Unread = false;
            return Call.Json(new
            {
                status = 1,
                type_content = "INBOX",
                result_inbox = new
                {
                    to = mail.To,
                    reply_to = mail.ReplyTo,
                    from = mail.From,
                    date = mail.Date,
                    subject = mail.Subject,
                    uid = mail.Uid,
                    unread = mail.Unread,
                    answered = mail.Answered,
                    body = mail.Body,
                    html = false,
                    attachments = mail.Attachments.Select(a => new { name = a.Name, size = a.Size })
                }
            });
        }

        /// <summary>Compose pages: the id of the agent's mailbox password (pid), sent back with each mail.</summary>
        static IResult EmailPassword(Call c)
        {
            var agent = c.Agent();
            if (agent == null)
            {
                return Call.Json(new { status = 0, message = Store.BadKey });
            }
            return Call.Json(new { status = 1, pid = agent.MailPid });
        }

        /// <summary>
        /// emailSentNew (to a lead), emailUnknownCustomerNew (to anyone) and composeMail (reply):
        /// mail_status 1 when sent. The first two need the mailbox password id.
        /// </summary>
        static IResult Send(Call c, bool toLead, bool needsPassword)
        {
            var agent = c.Agent();
            if (agent == null)
            {
                return Call.Json(new { mail_status = 0, message = Store.BadKey });
            }
            if (needsPassword && c.Q("password").Trim() != agent.MailPid)
            {
                return Call.Json(new { mail_status = 0, message = "Mailbox password is wrong" });
            }
            Lead lead = null;
            if (toLead)
            {
                lead = c.Store.LeadFor(agent, c.Q("customerId"));
                if (lead == null)
                {
                    return Call.Json(new { mail_status = 0, message = "Lead not found" });
                }
            }
            var to = c.Q("to").Split(',', ';').Select(s => s.Trim()).Where(s => s != "").ToList();
            if (to.Count == 0 || to.Any(a => a.IndexOf('@') <= 0 || a.IndexOf('@') == a.Length - 1))
            {
                return Call.Json(new { mail_status = 0, message = "Invalid recipient address" });
            }
            var now = Store.Now();
            var sent = new Mail
            {
                Uid = Store.NextId(agent.Mailbox, m => m.Uid, 1001),
                Folder = "SENT",
                To = to,
                ReplyTo = new List<string> { agent.Email },
                From = agent.Email,
                Date = now,
                Subject = c.Q("subject"),
                Body = c.Q("message"),
                CustomerId = lead == null ? null : lead.CustomerId
            };
            agent.Mailbox.Add(sent);
            foreach (var address in to)
            {
                var recipient = c.Store.Agents.FirstOrDefault(a => string.Equals(a.Email, address, StringComparison.OrdinalIgnoreCase));
                if (recipient != null)
                {
                    recipient.Mailbox.Add(new Mail
                    {
                        Uid = Store.NextId(recipient.Mailbox, m => m.Uid, 1001),
                        Folder = "INBOX",
                        To = to,
                        ReplyTo = new List<string> { agent.Email },
                        From = agent.Name + " <" + agent.Email + ">",
                        Date = now,
                        Subject = sent.Subject,
                        Body = sent.Body,
                        Unread = true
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
                c.Store.AddActivity(l, agent, "mail", "E-mail sent by " + agent.Name + " to " + string.Join(", ", to) + ": " + sent.Subject);
            }
            return Call.Json(new { mail_status = 1, message = "Mail sent", uid = sent.Uid });
        }

        /// <summary>
        /// ViewEmailPage's web view: GET /mailbox_mobile_message?api_key=..&userId=..&type=INBOX&id=uid,
        /// the message as an HTML page; viewing marks it read.
        /// </summary>
        public static IResult MessagePage(Call c)
        {
            var agent = c.Agent();
            if (agent == null)
            {
                return Results.Content("<html><body><p>Mailbox login failed: " + Store.BadKey + ".</p></body></html>", "text/html; charset=utf-8", null, 403);
            }
            var mail = Find(agent, c.Q("type"), c.Q("id"));
            if (mail == null)
            {
                return Results.Content("<html><body><p>Message not found.</p></body></html>", "text/html; charset=utf-8", null, 404);
            }
            mail.Unread = false;
            string e(string s) => WebUtility.HtmlEncode(s ?? "");
            var body = string.Join("", (mail.Body ?? "").Replace("\r", "").Split("\n\n").Select(p => "<p>" + e(p).Replace("\n", "<br/>") + "</p>"));
            var attachments = mail.Attachments.Count == 0 ? "" : "<p>Attachments: " + string.Join(", ", mail.Attachments.Select(a => e(a.Name) + (a.Size == null ? "" : " (" + a.Size / 1024 + " KB)"))) + "</p>";
            var html = "<!DOCTYPE html><html><head><title>" + e(mail.Subject) + "</title></head><body>"
                + "<h2>" + e(mail.Subject) + "</h2>"
                + "<p>From: " + e(mail.From) + "</p>"
                + "<p>To: " + e(string.Join(", ", mail.To)) + "</p>"
                + "<p>Date: " + e(mail.Date) + "</p>"
                + body + attachments
                + "</body></html>";
            return Results.Content(html, "text/html; charset=utf-8");
        }
    }
}
