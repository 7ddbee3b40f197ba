// Stand-in for the Plugin.Settings package (not served by any registry here): the settings live
// as one JSON object of string keys and values in settings.json in the app's data folder. The
// file is read on every call and rewritten on every change, so it is always the truth.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings
{
    internal class SettingsImplementation : ISettings
    {
        const string FileName = "settings.json";
        static readonly object locker = new object();

        // Date-like values stay exactly as stored.
        static readonly JsonSerializerSettings readSettings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

        public string GetValueOrDefault(string key, string defaultValue)
        {
            lock (locker)
            {
                string value;
                return Load().TryGetValue(key, out value) ? value : defaultValue;
            }
        }

        public bool AddOrUpdateValue(string key, string value)
        {
            lock (locker)
            {
                Dictionary<string, string> values = Load();
                string old;
                bool had = values.TryGetValue(key, out old);
                if (value == null)
                {
                    values.Remove(key);
                }
                else
                {
                    values[key] = value;
                }
                if (had == (value != null) && old == value)
                {
                    return false;
                }
                File.WriteAllText(DataFolder.PathOf(FileName), JsonConvert.SerializeObject(values, Formatting.Indented));
                return true;
            }
        }

        public bool Contains(string key)
        {
            lock (locker)
            {
                return Load().ContainsKey(key);
            }
        }

        static Dictionary<string, string> Load()
        {
            string path = DataFolder.PathOf(FileName);
            if (!File.Exists(path))
            {
                return new Dictionary<string, string>();
            }
            return JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path), readSettings)
                ?? new Dictionary<string, string>();
        }
    }
}
