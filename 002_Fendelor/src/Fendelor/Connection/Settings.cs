using Fendelor.Helper;

namespace Fendelor.Connection
{
    /// <summary>
    /// The signed-in agent's user and organisation ids, as SaveSettings holds them.
    /// </summary>
    public class Settings
    {
        public static string UserId => SaveSettings.USER_ID;
        public static string OrganisationId => SaveSettings.COMPANY_ID;
    }
}
