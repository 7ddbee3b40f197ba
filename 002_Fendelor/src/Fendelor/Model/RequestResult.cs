namespace Fendelor.Model
{
    /// <summary>
    /// The body of a request a page made, kept as JSON text.
    /// </summary>
    public class RequestResult
    {
        public string json { get; set; }
    }
}
