// Stand-in for the Xamarin.Essentials package (its served build throws on every device call
// here): preferences are read from preferences.json in the app's data folder, a JSON object of
// string keys and values; a missing file or key gives the default.
using Plugin.Settings;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        const string FileName = "preferences.json";
        static readonly JsonSerializerSettings readSettings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

        public static string Get(string key, string defaultValue)
        {
            string path = DataFolder.PathOf(FileName);
            if (!File.Exists(path))
            {
                return defaultValue;
            }
            var values = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path), readSettings);
            string value;
            return values != null && values.TryGetValue(key, out value) ? value : defaultValue;
        }
    }
}
