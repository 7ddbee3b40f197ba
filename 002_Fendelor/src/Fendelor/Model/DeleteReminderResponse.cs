/*
 * Binds the "message" field of a reminder-deletion reply.
 */
using Newtonsoft.Json;

namespace Fendelor.Model
{
    public class DeleteReminderResponse
    {
        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
