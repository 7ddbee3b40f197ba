using Acr.UserDialogs;

namespace Fendelor.Helpers
{
    /// <summary>
    /// Small UI helpers shared by pages.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// Shows the loading dialog; the caller hides it when its work is done.
        /// </summary>
        public static IProgressDialog CCProgress()
        {
            return UserDialogs.Instance.Loading("Please wait...");
        }
    }
}
