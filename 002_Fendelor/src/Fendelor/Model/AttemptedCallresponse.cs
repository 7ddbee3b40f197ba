/*
 * Binds the "message" field of a call-attempt reply to Message.
 */
using Newtonsoft.Json;

namespace Fendelor.Model
{
    public class AttemptedCallresponse
    {
        [JsonProperty("message")]
        public string Message { get; set; }
    }


}
