// Stand-in for the Fendelor web API: the agent's account — login (ValidationUrl), push token,
// dashboard counts, domains, the company's agents and app feedback.
namespace FendelorApi
{
    public static class AccountRoutes
    {
        public static void Add(Dictionary<string, Func<Call, IResult>> routes)
        {
            routes["ValidationUrl"] = ValidationUrl;
            routes["fcmIDStored"] = FcmIdStored;
            routes["GetDashboard"] = GetDashboard;
            routes["moreDetails"] = MoreDetails;
            routes["domainList"] = DomainNames;
            routes["agentList"] = AgentList;
            routes["feedbackSubmit"] = FeedbackSubmit;
        }

        /// <summary>LoginPage: status "1" (a string) with the agent's names and keys, else "0".</summary>
        static IResult ValidationUrl(Call c)
        {
            var email = c.Q("email").Trim();
            var agent = c.Store.Agents.FirstOrDefault(a => string.Equals(a.Email, email, StringComparison.OrdinalIgnoreCase) && a.Password == c.Q("password"));
            if (email == "" || agent == null)
            {
                return Call.Json(new { status = "0", message = "Invalid Username OR Password, Please try again." });
            }
            return Call.Json(new
            {
                status = "1",
                message = "Login successful",
                api_key = agent.ApiKey,
                login = agent.Email,
                userId = agent.UserId,
                firstName = agent.FirstName,
                lastName = agent.LastName,
                roleId = agent.RoleId,
                roleName = agent.RoleName,
                companyId = agent.CompanyId,
                brokerId = agent.BrokerId
            });
        }

        /// <summary>StartUp: stores the device's push token; status 1 lets it open the Dashboard.</summary>
        static IResult FcmIdStored(Call c)
        {
            var agent = c.Agent();
            if (agent == null)
            {
                return Call.Json(new { status = 0, message = Store.BadKey });
            }
            if (c.Q("fcmToken") == "")
            {
                return Call.Json(new { status = 0, message = "No push token given" });
            }
            agent.FcmToken = c.Q("fcmToken");
            return Call.Json(new { status = 1, message = "Push token stored" });
        }

        /// <summary>Dashboard: the agent's name and three counts, each as the first row of an array.</summary>
        static IResult GetDashboard(Call c)
        {
            var agent = c.Agent();
            var leads = agent == null ? new List<Lead>() : c.Store.LeadsOf(agent);
            var reminders = agent == null ? new List<Reminder>() : c.Store.RemindersOf(agent);
            return Call.Json(new
            {
                status = agent == null ? 0 : 1,
                message = agent == null ? Store.BadKey : "Dashboard details",
                firstName = agent == null ? "" : agent.FirstName,
                lastName = agent == null ? "" : agent.LastName,
                agent_remainder_count_details = new[] { new { RemainderCount = reminders.Count.ToString() } },
                agent_online_users_count_details = new[] { new { OnlineCount = leads.Count(l => l.Online).ToString() } },
                agent_new_lead_count_details = new[] { new { newlead = leads.Count(l => l.LeadStatusId == "1").ToString() } },
                agent_total_lead_count_details = new[] { new { leadcount = leads.Count.ToString() } }
            });
        }

        /// <summary>MorePage: the agent's web domains.</summary>
        static IResult MoreDetails(Call c)
        {
            var agent = c.Agent();
            var domains = agent == null ? new List<string>() : agent.Domains;
            return Call.Json(new
            {
                status = agent == null ? 0 : 1,
                message = agent == null ? Store.BadKey : "Agent details",
                firstName = agent == null ? "" : agent.FirstName,
                lastName = agent == null ? "" : agent.LastName,
                email = agent == null ? "" : agent.Email,
                agent_domain_information = domains.Select(d => new { domainName = d })
            });
        }

        /// <summary>DomainPopupPage: the agent's domains with the number of leads from each.</summary>
        static IResult DomainNames(Call c)
        {
            var agent = c.Agent();
            var domains = agent == null ? new List<string>() : agent.Domains;
            var leads = agent == null ? new List<Lead>() : c.Store.LeadsOf(agent);
            return Call.Json(new
            {
                status = agent == null ? 0 : 1,
                message = agent == null ? Store.BadKey : "Domain list",
                domain_list = domains.Select(d => new
                {
                    domainName = d,
                    leadCount = leads.Count(l => string.Equals(l.Domain, d, StringComparison.OrdinalIgnoreCase)).ToString()
                })
            });
        }

        /// <summary>Addpage, AddRemainderPopupPage: a bare array of the company's agents.</summary>
        static IResult AgentList(Call c)
        {
            var agent = c.Agent();
            if (agent == null)
            {
                return Call.Json(new object[0]);
            }
            return Call.Json(c.Store.Agents.Where(a => a.CompanyId == agent.CompanyId).Select(a => new { brokerId = a.BrokerId, firstName = a.FirstName, lastName = a.LastName, userId = a.UserId }));
        }

        /// <summary>FeedbackSubmitPage: stores the text; the app tests the exact success message.</summary>
        static IResult FeedbackSubmit(Call c)
        {
            var agent = c.Agent();
            if (agent == null)
            {
                return Call.Json(new { status = 0, message = Store.BadKey });
            }
            var text = c.Q("feedback");
            if (text.Trim() == "")
            {
                return Call.Json(new { status = 0, message = "Feedback is empty" });
            }
            var feedback = new Feedback { FeedbackId = Store.NextId(c.Store.Feedback, f => f.FeedbackId, 1), UserId = agent.UserId, Text = text, SentOn = Store.Now() };
            c.Store.Feedback.Add(feedback);
            return Call.Json(new { status = 1, message = "Feedback Sent Successfully", feedbackId = feedback.FeedbackId });
        }
    }
}
