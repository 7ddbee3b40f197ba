/*
 * Extension methods on LocalDatabase that read the cached lead lists, each under its own fixed
 * key, and clear them. Every read goes through GetLeads, so a missing entry comes back as an empty
 * list instead of null.
 */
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
        /// <summary>
        /// The key is a plain string such as "GC", so a list can only be read back under exactly
        /// the spelling it was stored with.
        /// </summary>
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

        public static Task<bool> RemoveLeadsTables(this LocalDatabase database)
        {
            return database.RemoveAllObjectsOfTypeAsync<List<LeadModel>>();
        }

        private static async Task<List<LeadModel>> GetLeads(LocalDatabase database, string key)
        {
            // The null check runs after the await, so a key that was never saved yields a new
            // empty list, and callers can enumerate the result without checking for null.
            return await database.GetObjectAsync<List<LeadModel>>(key) ?? new List<LeadModel>();
        }
    }
}
