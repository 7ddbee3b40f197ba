namespace Fendelor.Models
{
    /// <summary>
    /// The client a page works for, as ClientService hands it out.
    /// </summary>
    public class Client
    {
    }
}
