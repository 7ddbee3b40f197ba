using System.Collections.Generic;
using Fendelor.Api.DataModels.DataObjects;

namespace Fendelor.Api
{
    /// <summary>
    /// A group of cached leads; the list is not grouped, so the heading is not kept.
    /// </summary>
    public class LeadsGroupList : List<LeadModel>
    {
        public LeadsGroupList(string heading)
        {
        }
    }
}
