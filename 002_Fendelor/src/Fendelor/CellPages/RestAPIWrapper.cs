using System.Net.Http;
using System.Threading.Tasks;
using Fendelor.Views;

namespace Fendelor.CellPages
{
    /// <summary>
    /// Sends a GET request for a page.
    /// </summary>
    public static class RestAPIWrapper
    {
        public static async Task GetRequest(string url, FollowUpPage page)
        {
            await new HttpClient().GetStringAsync(url);
        }
    }
}
