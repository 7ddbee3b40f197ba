namespace Fendelor.Models
{
    /// <summary>
    /// One RFID scan: the lead it read.
    /// </summary>
    public class rfid_Reader_data
    {
        public string LDID { get; set; }
    }
}
