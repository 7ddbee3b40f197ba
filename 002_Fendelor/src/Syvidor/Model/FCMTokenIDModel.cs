/*
 * Reply with a message and an integer status, each marked for Json.NET under its own name.
 */
using Newtonsoft.Json;

namespace Syvidor.Model
{
    public class FCMTokenIDModel
    {
        [JsonProperty]
        public string message { get; set; }
        [JsonProperty]
        public int status { get; set; }
    }
}
