using Newtonsoft.Json;

namespace Fendelor.Models
{
    /// <summary>
    /// A reply of the Fendelor API, read as the type its caller asks for.
    /// </summary>
    public class FendeLorResponse
    {
        public string Content { get; set; }

        public T As<T>()
        {
            return JsonConvert.DeserializeObject<T>(Content);
        }
    }
}
