namespace Fendelor.Api.DataModels.DataObjects
{
    /// <summary>
    /// A lead as the lead cache keeps it.
    /// </summary>
    public class LeadModel
    {
        public string id { get; set; }
        public bool deleted { get; set; }
        public bool status { get; set; }
        public string leadProgress { get; set; }
        public string source { get; set; }
        public string MadeFrom_Lead { get; set; }
    }
}
