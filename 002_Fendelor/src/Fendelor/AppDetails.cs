using Fendelor.Models;

namespace Fendelor
{
    /// <summary>
    /// Shared between pages while the app runs: the index of the selected tab and the property last
    /// opened from the history.
    /// </summary>
    public class AppDetails
    {
        public int TabIndex { get; set; }
        public PropertyModel HistoryproprtyData { get; set; }
    }
}
