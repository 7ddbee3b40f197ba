using System;
using System.IO;
using Fendelor.Models;
using Newtonsoft.Json;

namespace Fendelor.Services
{
    /// <summary>
    /// Writes RFID scan results, and the lead chosen from them, to files in the app's data folder.
    /// </summary>
    public class PassRfidDataToFile
    {
        private static readonly string Folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

        public void Selected_RememberId(string ldid)
        {
            File.WriteAllText(Path.Combine(Folder, "rfid_selected.txt"), ldid);
        }

        public void JsonPassRFID(CustomScanResults scanResults)
        {
            File.WriteAllText(Path.Combine(Folder, "rfid_scan.json"), JsonConvert.SerializeObject(scanResults));
        }
    }
}
