// Stand-in for the Fendelor web API. Serves GET {base}/Buyer/USER/{method}?{query} for every method
// the app's UrlRepository builds (POST, with the password in the form body, for the login and the
// mail sends), plus the pages the app shows in web views (a mail message, a listing). Data comes
// from seed.json at start and lives in memory; writes change it.
// Start: dotnet run --project stubs/FendelorApi -- --urls http://127.0.0.1:5187
using FendelorApi;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
var app = builder.Build();

var store = Store.Load(Path.Combine(AppContext.BaseDirectory, "seed.json"));

// Method names differ only in case in places (domainList / DomainList), so they are looked up
// exactly here rather than by the router, which ignores case.
var routes = new Dictionary<string, Func<Call, IResult>>(StringComparer.Ordinal);
AccountRoutes.Add(routes);
LeadListRoutes.Add(routes);
LeadRoutes.Add(routes);
NoteRoutes.Add(routes);
PropertyRoutes.Add(routes);
MailRoutes.Add(routes);

// One request at a time reads or changes the store.
IResult Serve(HttpContext http, Func<Call, IResult> handler)
{
    lock (store)
    {
        return handler(new Call(http, store));
    }
}

app.MapMethods("/Buyer/USER/{method}", new[] { "GET", "POST" }, (string method, HttpContext http) =>
{
    Func<Call, IResult> handler;
    return routes.TryGetValue(method, out handler) ? Serve(http, handler) : Results.NotFound();
});
app.MapGet("/mailbox_mobile_message", (HttpContext http) => Serve(http, MailRoutes.MessagePage));
app.MapGet("/listing/{id}", (string id, HttpContext http) => Serve(http, c => PropertyRoutes.ListingPage(c, id)));

app.Lifetime.ApplicationStarted.Register(() => Console.WriteLine("FendelorApi listening on " + string.Join(", ", app.Urls)));
app.Run();
