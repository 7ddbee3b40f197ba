using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Fendelor.Services
{
    /// <summary>
    /// Usage events: each event is written with its parameters to the debug output.
    /// </summary>
    public static class AnalyticsService
    {
        public static void SendEvent(string eventName, Dictionary<string, string> parameters)
        {
            Debug.WriteLine(eventName + ": " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
        }
    }
}
