namespace Fendelor.Class
{
    /// <summary>
    /// Texts of the busy overlay of the pipeline list.
    /// </summary>
    public static class PipelineListContents
    {
        public const string GreenText = "Loading";
        public const string RedText = "Please wait";
    }
}
