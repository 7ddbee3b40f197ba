/*
 * Holds three app-wide folder path strings, each empty until other code assigns it.
 */
namespace Fendelor.Helper
{
    public static class CommonHelper
    {
        public static string localImageSentFolder = string.Empty;
        public static string localImageRecieveFolder =  string.Empty;
        public static string localDucumentFolder =  string.Empty;
    }   
}
