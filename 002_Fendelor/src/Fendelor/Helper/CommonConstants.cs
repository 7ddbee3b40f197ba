namespace Fendelor.Helper
{
    /// <summary>
    /// Messages shared by the pages.
    /// </summary>
    public static class CommonConstants
    {
        public const string SomethingWentWrong = "Something went wrong, please try again.";
    }
}
