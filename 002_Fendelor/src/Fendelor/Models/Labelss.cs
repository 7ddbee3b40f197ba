namespace Fendelor.Models
{
    /// <summary>
    /// The label ids of the follow-up labels.
    /// </summary>
    public enum Labelss
    {
        Highly_Interested,
        Wrong_Number,
        Not_Reachable,
        Call_Back,
        Not_Interested,
        Others
    }
}
