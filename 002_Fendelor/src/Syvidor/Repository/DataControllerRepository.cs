using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace Syvidor.Repository
{
    /// <summary>
    /// Reads list replies of the Fendelor API into models of type T.
    /// </summary>
    public class DataControllerRepository<T>
    {
        private static readonly HttpClient _clientHttp = new HttpClient();

        /// <summary>
        /// Reads the "resultset" rows of a viewed-properties reply: each row's ListingID, Name, Img,
        /// Url, "Property City" and "Property Count" become T's viewListingID, viewPropertityName,
        /// viewImagePropertity, viewPropertyListUrl, viewPropertyCity and viewPropertityCount.
        /// </summary>
        public static async Task<List<T>> GetViewPropertitys(string url)
        {
            var reponse = await _clientHttp.GetStringAsync(url);

            JObject jObject = JObject.Parse(reponse);
            JArray jarray = (JArray)jObject["resultset"];

            return jarray.Select(y => new JObject
            {
                { "viewListingID", y["ListingID"] },
                { "viewPropertityName", y["Name"] },
                { "viewImagePropertity", y["Img"] },
                { "viewPropertyListUrl", y["Url"] },
                { "viewPropertyCity", y["Property City"] },
                { "viewPropertityCount", y["Property Count"] }
            }.ToObject<T>()).ToList();
        }
    }
}
