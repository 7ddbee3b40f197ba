// Stand-in for the Fendelor web API: the agent's lead lists — all leads, by lead type, by web
// domain, by label, the online ones — and the two graphs counted from them.
using System.Globalization;
using System.Text;

namespace FendelorApi
{
    public static class LeadListRoutes
    {
        public static void Add(Dictionary<string, Func<Call, IResult>> routes)
        {
            routes["GetLeadsList"] = GetLeadsList;
            routes["newFilteroptionDetails"] = ByLeadType;
            routes["DomainList"] = ByDomain;
            routes["LeadsListDisplay"] = ByLabel;
            routes["onlineuserList"] = OnlineUsers;
            routes["monthlywiseGraphData"] = MonthlyGraph;
            routes["leadWiseGraphData"] = StatusGraph;
        }

        static object LabelRows(Store store, Agent agent)
        {
            return store.LabelsOf(agent).Select(l => new { labelId = l.LabelId, labelName = l.LabelName, colorCode = l.ColorCode, userId = l.UserId }).ToList();
        }

        /// <summary>Leads, New Leads, Follow Up, Pipeline, Labels popup: the agent's leads and labels.</summary>
        static IResult GetLeadsList(Call c)
        {
            var agent = c.Agent();
            if (agent == null)
            {
                return Call.Json(new { status = false, message = Store.BadKey, leadsDetailss = new object[0], labelLists = new object[0], labelList = new object[0] });
            }
            var labels = LabelRows(c.Store, agent);
            var leads = c.Store.LeadsOf(agent);
            return Call.Json(new
            {
                status = true,
                message = leads.Count + " leads",
                userId = agent.UserId,
                firstName = agent.FirstName,
                lastName = agent.LastName,
                leadsDetailss = leads.Select(c.Store.LeadRow),
                labelLists = labels,
                labelList = labels
            });
        }

        /// <summary>The lead type code of a filter name ("Buy"/"Buyer"/"1" → "1"); null if unknown.</summary>
        static string LeadTypeCode(string filter)
        {
            switch (filter.Trim().ToLowerInvariant())
            {
                case "1": case "buy": case "buyer": return "1";
                case "2": case "sell": case "seller": return "2";
                case "3": case "both": case "buyer_seller": return "3";
                default: return null;
            }
        }

        /// <summary>FilltterListPage: FilterModelDetail, success and the leads of one type.</summary>
        static IResult ByLeadType(Call c)
        {
            var agent = c.Agent();
            var code = LeadTypeCode(c.Q("leadType"));
            if (agent == null || code == null)
            {
                return Call.Json(new { success = false, message = agent == null ? Store.BadKey : "Unknown lead type", data = new object[0] });
            }
            var rows = c.Store.LeadsOf(agent).Where(l => l.LeadType == code).Select(c.Store.LeadRow).ToList();
            return Call.Json(new { success = true, message = rows.Count + " leads", data = rows });
        }

        /// <summary>
        /// DomainWiseList reads the body as page text, strips "RE^" and Base64-decodes a JSON array
        /// of lead rows; "null" there (a wrong key) shows its zero-record view. It is sent as
        /// text/html because HtmlWeb leaves the body of other content types unread.
        /// </summary>
        static IResult ByDomain(Call c)
        {
            var agent = c.Agent();
            string json = "null";
            if (agent != null)
            {
                var domain = c.Q("domain").Trim();
                var rows = c.Store.LeadsOf(agent).Where(l => string.Equals(l.Domain, domain, StringComparison.OrdinalIgnoreCase)).Select(c.Store.LeadRow).ToList();
                json = Call.Serialize(rows);
            }
            return Results.Text("RE^" + Convert.ToBase64String(Encoding.UTF8.GetBytes(json)), "text/html; charset=utf-8");
        }

        /// <summary>LabelWiseLeadsList: labelleadcCount, totalRecord as a string and the rows.</summary>
        static IResult ByLabel(Call c)
        {
            var agent = c.Agent();
            if (agent == null)
            {
                return Call.Json(new { status = 0, message = Store.BadKey, totalRecord = "0", results = new object[0] });
            }
            var labelId = c.Q("labelId").Trim();
            var rows = c.Store.LeadsOf(agent).Where(l => l.LabelIds.Contains(labelId)).Select(c.Store.LeadRow).ToList();
            var label = c.Store.LabelsOf(agent).FirstOrDefault(l => l.LabelId == labelId);
            return Call.Json(new { status = 1, message = label == null ? "Unknown label" : label.LabelName, totalRecord = rows.Count.ToString(), results = rows });
        }

        /// <summary>OnlineUsers: OfflineonlineUsers, the agent's leads with On_Off_message; the app keeps "Online".</summary>
        static IResult OnlineUsers(Call c)
        {
            var agent = c.Agent();
            if (agent == null)
            {
                return Call.Json(new { status = 0, message = Store.BadKey, cus_leads_list = new object[0] });
            }
            var leads = c.Store.LeadsOf(agent);
            return Call.Json(new
            {
                status = 1,
                message = leads.Count(l => l.Online) + " online",
                userId = agent.UserId,
                cus_leads_list = leads.OrderByDescending(l => l.Online).Select(c.Store.LeadRow)
            });
        }

        /// <summary>GraphWiseData: leads per registration month, oldest month first.</summary>
        static IResult MonthlyGraph(Call c)
        {
            var agent = c.Agent();
            var leads = agent == null ? new List<Lead>() : c.Store.LeadsOf(agent);
            var months = leads.Select(l => Store.Date(l.RegDateTime)).Where(d => d != DateTime.MinValue)
                .GroupBy(d => new DateTime(d.Year, d.Month, 1)).OrderBy(g => g.Key)
                .Select(g => new { leadcount = g.Count().ToString(), month_name = g.Key.ToString("MMM yyyy", CultureInfo.InvariantCulture) });
            return Call.Json(new
            {
                status = agent == null ? 0 : 1,
                message = agent == null ? Store.BadKey : "Leads per month",
                firstName = agent == null ? "" : agent.FirstName,
                agent_das_lead_count_monthwise_graph = months
            });
        }

        /// <summary>
        /// LeadStatuswiseGraphData: per pipeline stage, the agent's leads that entered their current
        /// stage between fromDate and toDate (both days included).
        /// </summary>
        static IResult StatusGraph(Call c)
        {
            var agent = c.Agent();
            var leads = agent == null ? new List<Lead>() : c.Store.LeadsOf(agent);
            var from = Store.Date(c.Q("fromDate")).Date;
            var to = Store.Date(c.Q("toDate"));
            to = to == DateTime.MinValue ? DateTime.MaxValue : to.Date.AddDays(1);
            var inRange = leads.Where(l =>
            {
                var since = Store.Date(string.IsNullOrEmpty(l.StatusDate) ? l.RegDateTime : l.StatusDate);
                return since >= from && since < to;
            }).ToList();
            return Call.Json(new
            {
                status = agent == null ? 0 : 1,
                message = agent == null ? Store.BadKey : inRange.Count + " leads",
                agent_das_lead_status_count_graph = c.Store.Statuses.Select(s => new
                {
                    leadstatuscount = inRange.Count(l => l.LeadStatusId == s.StatusId).ToString(),
                    leadStatusName = s.StatusName,
                    leadStatusId = s.StatusId
                })
            });
        }
    }
}
