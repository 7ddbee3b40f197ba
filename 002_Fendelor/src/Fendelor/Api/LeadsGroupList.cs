using System.Collections.Generic;
using Fendelor.Api.DataModels.DataObjects;

namespace Fendelor.Api
{
    /// <summary>
    /// A group of cached leads in the Domain view; its list binds no group heading, so the heading
    /// is not kept.
    /// </summary>
    public class LeadsGroupList : List<LeadModel>
    {
        public LeadsGroupList(string heading)
        {
        }
    }
}
