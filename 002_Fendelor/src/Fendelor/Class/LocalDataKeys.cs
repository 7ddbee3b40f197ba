namespace Fendelor.Class
{
    /// <summary>
    /// Keys of the filter values kept on the device.
    /// </summary>
    public static class LocalDataKeys
    {
        public const string pipelinewithcustomfield = "pipelinewithcustomfield";
    }
}
