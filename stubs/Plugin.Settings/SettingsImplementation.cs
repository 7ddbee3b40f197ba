// Stand-in for the Plugin.Settings package (not served by any registry here): the settings live
// as one JSON object of string keys and values in settings.json in the app's data folder. The
// file is read on every call and rewritten on every change, so it is always the truth.
using System.Collections.Generic;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings
{
    internal class SettingsImplementation : ISettings
    {
        const string FileName = "settings.json";
        static readonly object locker = new object();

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
                if (value == null)
                {
                    values.Remove(key);
                }
                else
                {
                    values[key] = value;
                }
                DataFolder.Write(FileName, values);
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
            return DataFolder.Read<Dictionary<string, string>>(FileName) ?? new Dictionary<string, string>();
        }
    }
}
