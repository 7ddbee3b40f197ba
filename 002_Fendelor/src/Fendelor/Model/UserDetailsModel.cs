using Newtonsoft.Json;

namespace Fendelor.Model
{
    public class UserDetailsModel
    {
        /// <summary>
        /// The server key "message" lands in msg. Renaming the property is harmless; changing the
        /// attribute text breaks the binding.
        /// </summary>
        [JsonProperty("message")]
        public string msg { get; set; }

        /// <summary>
        /// Status is a string here, so numeric or text values both load, unlike the bool status in
        /// LeadsDetails.
        /// </summary>
        [JsonProperty("status")]
        public string status { get; set; }

        [JsonProperty("api_key")]
        public string api_key { get; set; }

        [JsonProperty("login")]
        public string login { get; set; }

        [JsonProperty("roleId")]
        public string roleId { get; set; }

        [JsonProperty("userId")]
        public string userId { get; set; }

        [JsonProperty("firstName")]
        public string firstName { get; set; }

        [JsonProperty("lastName")]
        public string lastName { get; set; }

        [JsonProperty("roleName")]
        public string roleName { get; set; }

        [JsonProperty("companyId")]
        public string companyId { get; set; }
    }
}
