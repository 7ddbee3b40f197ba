namespace Fendelor.Models
{
    /// <summary>
    /// A follow-up label: its id and name.
    /// </summary>
    public class LABELS
    {
        public long LabelId { get; set; }
        public string LabelName { get; set; }
    }
}
