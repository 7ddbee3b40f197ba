/*
 * Supplies connection addresses and per-session user values. The two instance address fields read
 * environment variables when a Constants object is built and fall back to fixed addresses only
 * when the variable is unset. The static user fields start empty and are shared by all code.
 */
namespace Fendelor.Helper
{
    public class Constants
    {
        public string CONNECT_URL = System.Environment.GetEnvironmentVariable("FENDELOR_API_URL") ?? "https://api.fendelor.com/";
        public string CONNECT_URL_MAIL = System.Environment.GetEnvironmentVariable("FENDELOR_MAIL_URL") ?? "https://mail.portal.example/";
        public string CONNECT_URL_EMAIL = "https://www.listings-portal.example/apicustomer/leadgen";
        public static string firstName = "";
        public static string lastName = "";
        public static string api_key = "";
        public static string userId = "";
        public string SectionName = "leadgen";

    }
}
