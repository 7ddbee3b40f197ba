using System.Net.Http;
using Fendelor.Helper;

namespace Fendelor.Connection
{
    /// <summary>
    /// Server address, path and message handler of the label-wise leads request.
    /// </summary>
    public class GlobalVariableLeads
    {
        public static string BASE_URL_ANDROID = new Constants().CONNECT_URL;
        public static string getLabelWiseLeadsList = "getLabelWiseLeadsList";

        public static HttpMessageHandler GetClientHandler()
        {
            return new HttpClientHandler();
        }
    }
}
