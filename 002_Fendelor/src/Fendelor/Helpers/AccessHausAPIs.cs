using System.Net.Http;
using System.Threading.Tasks;

namespace Fendelor.Helpers
{
    /// <summary>
    /// Reads customer data from the web API.
    /// </summary>
    public class AccessHausAPIs
    {
        public async Task<string> GetCustomerById(CusDetailsArgs args, string url)
        {
            var client = new HttpClient();
            return await client.GetStringAsync(url);
        }
    }
}
