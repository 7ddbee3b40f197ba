namespace Fendelor.Model
{
    /// <summary>
    /// A label term that a lead's label ids are matched against.
    /// </summary>
    public class TermsListData2
    {
        public string id { get; set; }
    }
}
