using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Fendelor.Helper;
using Fendelor.Model;
using Fendelor.Models;
using Newtonsoft.Json;

namespace Fendelor.Common
{
    /// <summary>
    /// Loads the agent's leads as grouped-list rows and searches the last loaded rows by tab.
    /// </summary>
    public class HController
    {
        public static HController Instance { get; } = new HController();

        readonly HttpClient _clientHttp = new HttpClient();
        List<Leads> newLeads = new List<Leads>();

        public async Task<List<Leads>> NewLeads()
        {
            var jsonObject = await GetLeadsList();
            newLeads = jsonObject.leadsDetailss.Select(x => new Leads
            {
                LeadDataID = x.CustomerId,
                label = x.LabelIds,
                pipeline = x.LeadStatusId,
                siteName = x.Leadsourcename,
            }).ToList();
            return newLeads;
        }

        /// <summary>
        /// The agent's GetLeadsList reply; RestService reads it too.
        /// </summary>
        internal async Task<LeadsDetails> GetLeadsList()
        {
            UrlRepository urlRepository = new UrlRepository();
            string url = urlRepository.GetLeadsList(SaveSettings.API_KEY, SaveSettings.USER_ID);
            var responseString = await _clientHttp.GetStringAsync(url);
            return JsonConvert.DeserializeObject<LeadsDetails>(responseString);
        }

        /// <summary>
        /// The tag names the tab: "domain" searches labels, "pipeline" stages, anything else sites.
        /// </summary>
        public List<Leads> ConvertTolist(string text, string tag)
        {
            Func<Leads, string> field = tag == "domain" ? (Func<Leads, string>)(x => x.label)
                : tag == "pipeline" ? (Func<Leads, string>)(x => x.pipeline)
                : x => x.siteName;
            return newLeads.Where(x => (field(x) ?? "").ToLower().Contains((text ?? "").ToLower())).ToList();
        }
    }
}
