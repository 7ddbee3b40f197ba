namespace Fendelor.Model
{
    /// <summary>
    /// Lead detail reply holder; its nested leads class is the lead it carries.
    /// </summary>
    public class ResponceLeadDetaisl
    {
        public class leads
        {
        }
    }
}
