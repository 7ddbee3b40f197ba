using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Fendelor.Helper;
using Fendelor.Model;
using Fendelor.Models;
using Newtonsoft.Json;

namespace Fendelor.DataAccessLayer
{
    /// <summary>
    /// Fetches the agent's leads from the server as pipeline rows.
    /// </summary>
    public class RestService
    {
        public async Task<PipelineResponse> GetPipeline(PipelineFillters fillters, bool isPipeline)
        {
            var url = new UrlRepository().GetLeadsList(SaveSettings.API_KEY, SaveSettings.USER_ID);
            var json = await new HttpClient().GetStringAsync(url);
            var reply = JsonConvert.DeserializeObject<LeadsDetails>(json);
            return new PipelineResponse
            {
                data = reply.leadsDetailss.Select(x => new PipelineModel { id = x.CustomerId, TitleFirstMiddleLastName = x.FirstName + " " + x.LastName }).ToList()
            };
        }
    }
}
