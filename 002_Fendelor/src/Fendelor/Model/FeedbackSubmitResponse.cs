namespace Fendelor.Model
{
    /// <summary>
    /// The feedbackSubmit reply.
    /// </summary>
    public class FeedbackSubmitResponse
    {
        public string message { get; set; }
    }
}
