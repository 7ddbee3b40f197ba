// Stand-in for the phone's push service (Firebase Cloud Messaging), which cannot be reached here:
// the device's registration token is made once and kept in the app's data folder, as the
// service's token stays the same for one installation.
using System;
using System.IO;

namespace Fendelor.Droid
{
    public static class PushService
    {
        public static string Token
        {
            get
            {
                string path = Path.Combine(Xamarin.Forms.Forms.DataDirectory, "push-token.txt");
                if (!File.Exists(path))
                {
                    File.WriteAllText(path, Guid.NewGuid().ToString("N"));
                }
                return File.ReadAllText(path);
            }
        }
    }
}
