// Stand-in helper shared by the stubs that keep files (Plugin.Settings, and linked into Akavache,
// Plugin.Calendars, Xamarin.Essentials): the app's data folder is FENDELOR_DATA_DIR when that
// environment variable is set (so tests can isolate), else LocalApplicationData/Fendelor.
// Read on every use, so a change of the variable takes effect at once.
using System;
using System.IO;

namespace Plugin.Settings
{
    internal static class DataFolder
    {
        internal static string PathOf(string fileName)
        {
            string folder = Environment.GetEnvironmentVariable("FENDELOR_DATA_DIR");
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Fendelor");
            }
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, fileName);
        }
    }
}
