using System.Collections.Generic;
using System.Threading.Tasks;
using Fendelor.Api.DataModels.DataObjects;

namespace Fendelor.Repository.Database
{
    /// <summary>
    /// The cached lead lists in the local database, one key for each kind of list.
    /// </summary>
    public static class LeadsTables
    {
        private static readonly string[] Keys = { "GC", "SC", "Pipeline", "PipelineWithLabels", "PipelineForDomain" };

        public static Task<List<LeadModel>> GetGc_Leads(this LocalDatabase database)
        {
            return GetLeads(database, "GC");
        }

        public static Task<List<LeadModel>> GetSc_Leads(this LocalDatabase database)
        {
            return GetLeads(database, "SC");
        }

        public static Task<List<LeadModel>> Get_PipelineLeads(this LocalDatabase database)
        {
            return GetLeads(database, "Pipeline");
        }

        public static Task<List<LeadModel>> Get_PipelineLeadsWithLabels(this LocalDatabase database)
        {
            return GetLeads(database, "PipelineWithLabels");
        }

        public static Task<List<LeadModel>> Get_PipelineLeadsForDomain(this LocalDatabase database)
        {
            return GetLeads(database, "PipelineForDomain");
        }

        public static async Task RemoveLeadsTables(this LocalDatabase database)
        {
            foreach (var key in Keys)
            {
                await database.RemoveObjectAsync(key);
            }
        }

        private static async Task<List<LeadModel>> GetLeads(LocalDatabase database, string key)
        {
            return await database.GetObjectAsync<List<LeadModel>>(key) ?? new List<LeadModel>();
        }
    }
}
