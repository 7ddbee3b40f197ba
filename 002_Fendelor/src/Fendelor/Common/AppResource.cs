namespace Fendelor.Common
{
    /// <summary>
    /// Message texts shown by the pages.
    /// </summary>
    public class AppResource
    {
        public static string InternetAlert { get; } = "Please check internet connection";
    }
}
