namespace Fendelor.Model
{
    /// <summary>
    /// One entry of a lead-detail reply's leads_details; nothing reads its members.
    /// </summary>
    public class LeadsDetail
    {
    }
}
