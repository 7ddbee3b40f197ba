using System.Collections.Generic;

namespace Fendelor.Models
{
    /// <summary>
    /// The results of an RFID scan.
    /// </summary>
    public class CustomScanResults
    {
        public List<rfid_Reader_data> rfid_Reader_Data { get; set; }
    }
}
