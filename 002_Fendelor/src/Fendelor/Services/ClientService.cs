using Fendelor.Models;

namespace Fendelor.Services
{
    /// <summary>
    /// Hands out the client the pages work for.
    /// </summary>
    public class ClientService
    {
        public Client GetClient()
        {
            return new Client();
        }
    }
}
