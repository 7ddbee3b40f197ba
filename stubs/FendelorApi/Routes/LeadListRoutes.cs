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

        /// <summary>
        /// Leads, New Leads, Follow Up, Pipeline, Labels popup: status (a boolean), the agent's
        /// leads and labels; NewLeadPage shows the message of a failure.
        /// </summary>
        static IResult GetLeadsList(Call c)
        {
            var agent = c.Agent();
            if (agent == null)
            {
                return Call.Json(new { status = false, message = Store.BadKey, leadsDetailss = new object[0], labelList = new object[0] });
            }
            var labels = c.Store.LabelsOf(agent).Select(l => new { labelId = l.LabelId, labelName = l.LabelName, colorCode = l.ColorCode, userId = l.UserId }).ToList();
            return Call.Json(new
            {
                status = true,
                leadsDetailss = c.Store.LeadsOf(agent).Select(Store.LeadRow),
                labelLists = labels,
                labelList = labels
            });
        }

        /// <summary>The lead type code of the filter FilterPagePopup sends ("Buy", "Sell", "Both"); null if another.</summary>
        static string LeadTypeCode(string filter)
        {
            switch (filter)
            {
                case "Buy": return "1";
                case "Sell": return "2";
                case "Both": return "3";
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
                return Call.Json(new { success = false });
            }
            return Call.Json(new { success = true, data = c.Store.LeadsOf(agent).Where(l => l.LeadType == code).Select(Store.LeadRow) });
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
                json = Call.Serialize(c.Store.LeadsOf(agent).Where(l => string.Equals(l.Domain, domain, StringComparison.OrdinalIgnoreCase)).Select(Store.LeadRow));
            }
            return Results.Text("RE^" + Convert.ToBase64String(Encoding.UTF8.GetBytes(json)), "text/html; charset=utf-8");
        }

        /// <summary>LabelWiseLeadsList: labelleadcCount, totalRecord as a string and the rows.</summary>
        static IResult ByLabel(Call c)
        {
            var labelId = c.Q("labelId").Trim();
            var rows = c.Store.LeadsOf(c.Agent()).Where(l => l.LabelIds.Contains(labelId)).Select(Store.LeadRow).ToList();
            return Call.Json(new { totalRecord = rows.Count.ToString(), results = rows });
        }

        /// <summary>OnlineUsers: OfflineonlineUsers, the agent's leads with On_Off_message; the app keeps "Online".</summary>
        static IResult OnlineUsers(Call c)
        {
            return Call.Json(new { cus_leads_list = c.Store.LeadsOf(c.Agent()).Select(Store.LeadRow) });
        }

        /// <summary>GraphWiseData: the agent's first name and leads per registration month, oldest month first.</summary>
        static IResult MonthlyGraph(Call c)
        {
            var agent = c.Agent();
            var months = c.Store.LeadsOf(agent).Select(l => Store.Date(l.RegDateTime))
                .GroupBy(d => new DateTime(d.Year, d.Month, 1)).OrderBy(g => g.Key)
                .Select(g => new { leadcount = g.Count().ToString(), month_name = g.Key.ToString("MMM yyyy", CultureInfo.InvariantCulture) });
            return Call.Json(new
            {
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
            var from = Store.Date(c.Q("fromDate")).Date;
            var to = Store.Date(c.Q("toDate")).Date.AddDays(1);
            var inRange = c.Store.LeadsOf(c.Agent()).Where(l => Store.Date(l.StatusDate) >= from && Store.Date(l.StatusDate) < to).ToList();
            return Call.Json(new
            {
                agent_das_lead_status_count_graph = c.Store.Statuses.Select(s => new
                {
                    leadstatuscount = inRange.Count(l => l.LeadStatusId == s.StatusId).ToString(),
                    leadStatusName = s.StatusName
                })
            });
        }
    }
}
