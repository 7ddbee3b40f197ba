using System.Collections.Generic;
using Fendelor.Api.DataModels.DataObjects;

namespace Fendelor.Api
{
    /// <summary>
    /// A group of cached leads under a heading, for a grouped list.
    /// </summary>
    public class LeadsGroupList : List<LeadModel>
    {
        public LeadsGroupList(string heading)
        {
            Heading = heading;
        }

        public string Heading { get; set; }
    }
}
