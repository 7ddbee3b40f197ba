/*
 * Holds the login_count value as a string.
 */
using Newtonsoft.Json;

namespace Fendelor.Model
{
    public class LeadsCountDetails
    {
        public string login_count { get; set; }
    }
}
