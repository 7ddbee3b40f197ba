using Fendelor.Helper;

namespace Fendelor.Services
{
    /// <summary>
    /// Static server addresses and the token for the label requests of DomainWiseList.
    /// </summary>
    public static class Constants
    {
        public static string BaseURL = new Helper.Constants().CONNECT_URL;
        public static string GetLabelLeads = BaseURL + "Api/GetLabelLeads?Id=";
        public static string GetTokenData => SaveSettings.API_KEY;
    }
}
