using System.Linq;
using System.Threading.Tasks;
using Fendelor.Common;
using Fendelor.Models;

namespace Fendelor.DataAccessLayer
{
    /// <summary>
    /// Fetches the agent's leads from the server as pipeline rows; the fillters and isPipeline are
    /// not applied, so every lead is returned.
    /// </summary>
    public class RestService
    {
        public async Task<PipelineResponse> GetPipeline(PipelineFillters fillters, bool isPipeline)
        {
            var reply = await HController.Instance.GetLeadsList();
            return new PipelineResponse
            {
                data = reply.leadsDetailss.Select(x => new PipelineModel { id = x.CustomerId, TitleFirstMiddleLastName = x.FirstName + " " + x.LastName }).ToList()
            };
        }
    }
}
