namespace Fendelor.Helpers
{
    /// <summary>
    /// Messages shown to the user.
    /// </summary>
    public static class ConstantString
    {
        public const string CheckInternet = "Please check internet connection";
    }
}
