using System.Collections.Generic;

namespace Fendelor.Services
{
    /// <summary>
    /// Reply of the label list request: a success flag and the labels by name.
    /// </summary>
    public class RaadallLabelsList
    {
        public bool success { get; set; }
        public List<LabelData> data { get; set; }

        public class LabelData
        {
            public string name { get; set; }
        }
    }
}
