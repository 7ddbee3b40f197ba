namespace Fendelor.Class
{
    /// <summary>
    /// Values the app settings give back when nothing was saved under a key.
    /// </summary>
    public static class DefaultSettings
    {
        public const string UserType = "";
        public const string pipelinewithcustomfield = "";
    }
}
