namespace Fendelor
{
    /// <summary>
    /// App-wide settings, whose values are kept under Default.
    /// </summary>
    public class AppSettings
    {
        public AppDefaultSettings Default { get; set; } = new AppDefaultSettings();
    }
}
