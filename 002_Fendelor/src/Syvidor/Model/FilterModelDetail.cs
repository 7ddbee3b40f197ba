using System.Collections.Generic;

namespace Syvidor.Model
{
    /// <summary>
    /// Reply of newFilteroptionDetails: whether it succeeded, and the leads of the chosen lead type.
    /// </summary>
    public class FilterModelDetail
    {
        public bool success { get; set; }
        public List<FilterModelNew> data { get; set; }
    }
}
