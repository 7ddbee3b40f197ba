using System;
using Acr.UserDialogs;

namespace Fendelor.Helper
{
    /// <summary>
    /// A long toast, as the phone shows it for a few seconds.
    /// </summary>
    public static class Toast
    {
        public static void LongAlert(string message)
        {
            UserDialogs.Instance.Toast(message, TimeSpan.FromSeconds(3.5));
        }
    }
}
