// Stand-in helper shared by the stubs that keep files (Plugin.Settings, and linked into Akavache,
// Plugin.Calendars, Xamarin.Essentials and the platform stand-in, whose Forms.DataDirectory is
// Folder): the app's data folder is FENDELOR_DATA_DIR when that environment variable is set (so
// tests can isolate), else LocalApplicationData/Fendelor. Read on every use, so a change of the
// variable takes effect at once. Read and Write keep one JSON value in a file of the folder.
using System;
using System.IO;
using Newtonsoft.Json;

namespace Plugin.Settings
{
    internal static class DataFolder
    {
        // Date-like strings stay strings until a typed member asks for a date.
        static readonly JsonSerializerSettings readSettings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

        /// <summary>The folder, made if it is not there yet.</summary>
        internal static string Folder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("FENDELOR_DATA_DIR");
                if (string.IsNullOrEmpty(folder))
                {
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Fendelor");
                }
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        internal static string PathOf(string fileName)
        {
            return Path.Combine(Folder, fileName);
        }

        /// <summary>The value kept in the file, or default(T) when there is no file.</summary>
        internal static T Read<T>(string fileName)
        {
            string path = PathOf(fileName);
            return File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path), readSettings) : default(T);
        }

        internal static void Write(string fileName, object value)
        {
            File.WriteAllText(PathOf(fileName), JsonConvert.SerializeObject(value, Formatting.Indented));
        }
    }
}
