// Stand-in for the Xamarin.Essentials package (its served build throws on every device call
// here): preferences are read from preferences.json in the app's data folder, a JSON object of
// string keys and values; a missing file or key gives the default.
using Plugin.Settings;
using System.Collections.Generic;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        const string FileName = "preferences.json";

        public static string Get(string key, string defaultValue)
        {
            var values = DataFolder.Read<Dictionary<string, string>>(FileName);
            string value;
            return values != null && values.TryGetValue(key, out value) ? value : defaultValue;
        }
    }
}
