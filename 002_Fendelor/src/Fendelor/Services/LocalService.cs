using System;
using System.IO;

namespace Fendelor.Services
{
    /// <summary>
    /// The local error log: each message is appended as one line to SystemError.log in the app's
    /// local folder.
    /// </summary>
    public class LocalService
    {
        public void Add_System_Error(string message)
        {
            File.AppendAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SystemError.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
        }
    }
}
