namespace Fendelor.Model
{
    /// <summary>
    /// The leads_status part of the LeadsLists reply; nothing reads its members.
    /// </summary>
    public class LeadsStatuss
    {
    }
}
