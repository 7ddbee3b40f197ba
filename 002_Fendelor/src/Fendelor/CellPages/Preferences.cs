using Fendelor.Helper;

namespace Fendelor.CellPages
{
    /// <summary>
    /// The signed-in agent's preferences that the follow-up list puts into its URLs.
    /// </summary>
    public static class Preferences
    {
        public static string useridPref
        {
            get { return SaveSettings.USER_ID; }
        }

        public static string IncludeOnlyUserServer { get; set; } = "";
    }
}
