// Stand-in for the Fendelor web API: one request as the route handlers see it (its query, the
// agent its api key names, its own host for the links it hands out) and the JSON reply writer.
using System.Text.Encodings.Web;
using System.Text.Json;

namespace FendelorApi
{
    public class Call
    {
        static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public Call(HttpContext http, Store store)
        {
            Http = http;
            Store = store;
        }

        public HttpContext Http { get; }
        public Store Store { get; }

        /// <summary>A query value as the app sent it, "" when absent.</summary>
        public string Q(string key)
        {
            return Http.Request.Query[key].ToString();
        }

        /// <summary>The agent of the "apikey" (or "api_key") value; null for a wrong key or user id.</summary>
        public Agent Agent()
        {
            var key = Q("apikey");
            return Store.AgentByKey(key == "" ? Q("api_key") : key, Q("userId"));
        }

        /// <summary>This API's address as the caller reached it, e.g. "http://127.0.0.1:5187".</summary>
        public string BaseUrl => Http.Request.Scheme + "://" + Http.Request.Host;

        public static string Serialize(object value)
        {
            return JsonSerializer.Serialize(value, JsonOptions);
        }

        public static IResult Json(object value)
        {
            return Results.Text(Serialize(value), "application/json; charset=utf-8");
        }
    }
}
