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

        /// <summary>LoginPage, email and password posted: status "1" (a string) with the agent's names and keys, else "0".</summary>
        static IResult ValidationUrl(Call c)
        {
            var email = c.F("email").Trim();
            var agent = c.Store.Agents.FirstOrDefault(a => string.Equals(a.Email, email, StringComparison.OrdinalIgnoreCase) && a.Password == c.F("password"));
            if (agent == null)
            {
                return Call.Json(new { status = "0" });
            }
            return Call.Json(new
            {
                status = "1",
                api_key = agent.ApiKey,
                userId = agent.UserId,
                firstName = agent.FirstName,
                lastName = agent.LastName,
                companyId = agent.CompanyId
            });
        }

        /// <summary>StartUp: stores the device's push token; status 1 lets it open the Dashboard.</summary>
        static IResult FcmIdStored(Call c)
        {
            var agent = c.Agent();
            if (agent == null)
            {
                return Call.Json(new { status = 0 });
            }
            agent.FcmToken = c.Q("fcmToken");
            return Call.Json(new { status = 1 });
        }

        /// <summary>Dashboard: the agent's name and three counts, each as the first row of an array.</summary>
        static IResult GetDashboard(Call c)
        {
            var agent = c.Agent();
            var leads = c.Store.LeadsOf(agent);
            return Call.Json(new
            {
                firstName = agent == null ? "" : agent.FirstName,
                lastName = agent == null ? "" : agent.LastName,
                agent_remainder_count_details = new[] { new { RemainderCount = c.Store.RemindersOf(agent).Count.ToString() } },
                agent_online_users_count_details = new[] { new { OnlineCount = leads.Count(l => l.Online).ToString() } },
                agent_new_lead_count_details = new[] { new { newlead = leads.Count(l => l.LeadStatusId == "1").ToString() } }
            });
        }

        /// <summary>MorePage: the agent's web domains.</summary>
        static IResult MoreDetails(Call c)
        {
            return Call.Json(new { agent_domain_information = Domains(c) });
        }

        /// <summary>DomainPopupPage: the agent's web domains.</summary>
        static IResult DomainNames(Call c)
        {
            return Call.Json(new { domain_list = Domains(c) });
        }

        static IEnumerable<object> Domains(Call c)
        {
            var agent = c.Agent();
            return (agent == null ? new List<string>() : agent.Domains).Select(d => new { domainName = d });
        }

        /// <summary>Addpage, AddRemainderPopupPage: a bare array of the company's agents.</summary>
        static IResult AgentList(Call c)
        {
            var agent = c.Agent();
            return Call.Json(agent == null ? new List<object>() : c.Store.Colleagues(agent).Select(Store.AgentRow).ToList());
        }

        /// <summary>FeedbackSubmitPage: stores the text; the app tests the exact success message.</summary>
        static IResult FeedbackSubmit(Call c)
        {
            var agent = c.Agent();
            if (agent == null)
            {
                return Call.Json(new { message = Store.BadKey });
            }
            var text = c.Q("feedback");
            if (text.Trim() == "")
            {
                return Call.Json(new { message = "Feedback is empty" });
            }
            c.Store.Feedback.Add(new Feedback { UserId = agent.UserId, Text = text, SentOn = Store.Now() });
            return Call.Json(new { message = "Feedback Sent Successfully" });
        }
    }
}
