namespace Syvidor.Model
{
    /// <summary>
    /// The updateCustomerLabel reply.
    /// </summary>
    public class LabelListUpdateResponse
    {
        public string message { get; set; }
    }
}
