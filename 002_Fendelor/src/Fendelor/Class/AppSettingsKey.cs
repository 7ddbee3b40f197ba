namespace Fendelor.Class
{
    /// <summary>
    /// Keys of the values kept in the app settings.
    /// </summary>
    public static class AppSettingsKey
    {
        public const string UserType = "UserType";
    }
}
