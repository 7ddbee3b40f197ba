namespace Fendelor.Models
{
    /// <summary>
    /// One filter choice sent with the "filleter" message.
    /// </summary>
    public class PipelineFillter
    {
    }
}
