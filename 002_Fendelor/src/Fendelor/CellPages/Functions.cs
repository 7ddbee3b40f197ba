using System.Net.Http;
using System.Threading.Tasks;
using Fendelor.Helper;

namespace Fendelor.CellPages
{
    /// <summary>
    /// The follow-up list's request helpers: the agent's credentials for a lead URL, and a GET.
    /// </summary>
    public static class Functions
    {
        public static string GetCreduserLead()
        {
            return "&apikey=" + SaveSettings.API_KEY;
        }

        public static async Task<string> GetResponse(string url)
        {
            return await new HttpClient().GetStringAsync(url);
        }
    }
}
