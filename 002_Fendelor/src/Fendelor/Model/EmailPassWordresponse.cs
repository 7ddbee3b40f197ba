/*
 * Holds the pid and integer status of an email-password reply.
 */
using Newtonsoft.Json;

namespace Fendelor.Model
{
    public class EmailPassWordresponse
    {
        public string pid { get; set; }
        public int status { get; set; }

    }
}
