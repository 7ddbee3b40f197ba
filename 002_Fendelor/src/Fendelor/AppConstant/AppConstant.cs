namespace FendeLor.AppConstant
{
    /// <summary>
    /// Settings of the property pages: the API base, whether ViewPropertityList shows the saved
    /// searches instead of the properties, and whether the refresh timer runs.
    /// </summary>
    public static class AppConstant
    {
        public static string ServerAPIName { get; set; } = new Fendelor.Helper.Constants().CONNECT_URL;
        public static bool SavedSearchViewList { get; set; }
        public static bool TimerEnabled { get; set; }
    }
}
