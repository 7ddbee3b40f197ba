/*
 * Holds integer Offline and Online values as settable properties.
 */
using Newtonsoft.Json;

namespace Fendelor.Model
{
    public class Status
    {
        public int Offline { get; set; }


        public int Online { get; set; }
    }
}
