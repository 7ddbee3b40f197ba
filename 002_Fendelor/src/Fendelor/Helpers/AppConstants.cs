using Fendelor.Helper;

namespace Fendelor.Helpers
{
    /// <summary>
    /// URLs that end where a customer id is appended.
    /// </summary>
    public static class AppConstants
    {
        public static string CustomerDetailsUrl
        {
            get
            {
                return new UrlRepository().leads_details(SaveSettings.API_KEY, SaveSettings.USER_ID, "");
            }
        }
    }
}
