/*
 * Pairs a pipeline status name with its id.
 */
using Newtonsoft.Json;

namespace Fendelor.Model
{
    public class PipeLineStatus
    {
        public string statusName { get; set; }

        public string statusID { get; set; }
    }
}
