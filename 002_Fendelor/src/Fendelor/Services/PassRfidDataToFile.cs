using System;
using System.IO;
using Fendelor.Models;
using Newtonsoft.Json;

namespace Fendelor.Services
{
    /// <summary>
    /// Writes RFID scan results, and the lead chosen from them, to files in the app's local folder.
    /// </summary>
    public class PassRfidDataToFile
    {
        public void Selected_RememberId(string ldid)
        {
            File.WriteAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "rfid_selected.txt"), ldid);
        }

        public void JsonPassRFID(CustomScanResults scanResults)
        {
            File.WriteAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "rfid_scan.json"), JsonConvert.SerializeObject(scanResults));
        }
    }
}
