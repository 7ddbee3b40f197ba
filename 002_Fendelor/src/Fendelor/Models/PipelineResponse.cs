using System.Collections.Generic;

namespace Fendelor.Models
{
    /// <summary>
    /// Reply of a pipeline request: the leads it found.
    /// </summary>
    public class PipelineResponse
    {
        public List<PipelineModel> data { get; set; }
    }
}
