namespace Fendelor.Helpers
{
    /// <summary>
    /// The arguments of a customer details request; the customer id travels in the URL.
    /// </summary>
    public class CusDetailsArgs
    {
    }
}
