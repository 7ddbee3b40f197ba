namespace Fendelor.Models
{
    /// <summary>
    /// One lead of the pipeline list: its customer id and full name.
    /// </summary>
    public class PipelineModel
    {
        public string id { get; set; }
        public string TitleFirstMiddleLastName { get; set; }
    }
}
