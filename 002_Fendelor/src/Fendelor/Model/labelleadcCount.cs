using System.Collections.Generic;

namespace Fendelor.Model
{
    /// <summary>
    /// Reply of LeadsListDisplay: the number of leads carrying a label, and those leads.
    /// </summary>
    public class labelleadcCount
    {
        public string totalRecord { get; set; }
        public List<LeadsDetailss> results { get; set; }
    }
}
