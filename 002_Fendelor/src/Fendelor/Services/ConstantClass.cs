namespace Fendelor.Services
{
    /// <summary>
    /// Names of the entity lists the follow-up list reads from the Fendelor API.
    /// </summary>
    public static class ConstantClass
    {
        public const string Allleads = "Allleads";
        public const string AllLabels = "AllLabels";
    }
}
