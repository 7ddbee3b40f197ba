namespace Fendelor.Models
{
    /// <summary>
    /// A follow-up label: its name.
    /// </summary>
    public class LABELS
    {
        public string LabelName { get; set; }
    }
}
