// Stand-in for the Fendelor web API: one request as the route handlers see it (its query and form,
// the agent its api key names, the lead it names, its own host for the links it hands out) and the
// JSON reply and HTML page writers.
using System.Net;
using System.Text.Json;

namespace FendelorApi
{
    public class Call
    {
        /// <summary>The reply of a route for one lead when the api key or the lead is unknown.</summary>
        static readonly object NoLead = new { status = 0, message = "Lead not found" };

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

        /// <summary>A value of the POST form body (the passwords), "" when absent.</summary>
        public string F(string key)
        {
            return Http.Request.HasFormContentType ? Http.Request.Form[key].ToString() : "";
        }

        /// <summary>The agent of the "apikey" (or "api_key") value; null for a wrong key or user id.</summary>
        public Agent Agent()
        {
            var key = Q("apikey");
            return Store.AgentByKey(key == "" ? Q("api_key") : key, Q("userId"));
        }

        /// <summary>
        /// A route for the lead named by "customerId": the body runs with the api key's agent and
        /// the lead when the agent may see it, else the reply is the failure given (or NoLead).
        /// </summary>
        public static Func<Call, IResult> ForLead(Func<Call, Agent, Lead, IResult> body, object failure = null)
        {
            return c =>
            {
                var agent = c.Agent();
                var lead = agent == null ? null : c.Store.LeadFor(agent, c.Q("customerId"));
                return lead == null ? Json(failure ?? NoLead) : body(c, agent, lead);
            };
        }

        /// <summary>This API's address as the caller reached it, e.g. "http://127.0.0.1:5187".</summary>
        public string BaseUrl => Http.Request.Scheme + "://" + Http.Request.Host;

        /// <summary>The page of a listing on this API (the rows' Url and Img).</summary>
        public string ListingUrl(string listingId)
        {
            return BaseUrl + "/listing/" + Uri.EscapeDataString(listingId);
        }

        /// <summary>Text made safe for an HTML page; null gives "".</summary>
        public static string Html(string text)
        {
            return WebUtility.HtmlEncode(text ?? "");
        }

        /// <summary>An HTML page of this API, as a web view of the app loads it.</summary>
        public static IResult Page(string title, string body, int status = 200)
        {
            return Results.Content("<!DOCTYPE html><html><head><title>" + Html(title) + "</title></head><body>" + body + "</body></html>", "text/html; charset=utf-8", null, status);
        }

        public static string Serialize(object value)
        {
            return JsonSerializer.Serialize(value);
        }

        public static IResult Json(object value)
        {
            return Results.Text(Serialize(value), "application/json; charset=utf-8");
        }
    }
}
