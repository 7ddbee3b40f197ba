/*
 * Binds the JSON "status" and "message" of an assignment reply; Status is 64-bit.
 */
using System;
using Newtonsoft.Json;

namespace Fendelor.Model
{
    public class AssignResposneDetails
    {
        [JsonProperty("status")]
        public Int64 Status { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
