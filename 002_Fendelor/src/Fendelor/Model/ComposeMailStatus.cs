/*
 * Holds the integer mail_status returned after a mail is composed.
 */
using Newtonsoft.Json;

namespace Fendelor.Model
{
    public class ComposeMailStatus
    {
        public int mail_status { get; set; }
    }
}
