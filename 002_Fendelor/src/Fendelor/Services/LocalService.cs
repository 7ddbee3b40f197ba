using System;
using System.IO;

namespace Fendelor.Services
{
    /// <summary>
    /// The local error log: each message is appended as one line to SystemError.log in the app's
    /// data folder.
    /// </summary>
    public class LocalService
    {
        public void Add_System_Error(string message)
        {
            File.AppendAllText(Path.Combine(DataFolder(), "SystemError.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
        }

        /// <summary>
        /// The app's data folder, as the rest of the app has it: FENDELOR_DATA_DIR when set, else
        /// LocalApplicationData/Fendelor; created when missing.
        /// </summary>
        internal static string DataFolder()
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
}
