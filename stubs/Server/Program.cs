// Stand-in for the market-data servers the apps talk to: the REST gateway, the SignalR news and
// calendar hubs and the live-price push (Bayeux). Answers are computed from data.json and from a
// seeded price walk; nothing is canned. Listens on 127.0.0.1 at the "Port" setting.
using System.Collections.Concurrent;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.SignalR;

namespace DravaLix.StandIn.Server;

public static class Program
{
    public static void Main(string[] args) => StandInServer.Build(args).Run();
}

public class NewsHub : Hub
{
    /// <summary>Joins the connection to the news of the culture's language.</summary>
    public Task Subscribe(string culture, string subscription) =>
        Groups.AddToGroupAsync(Context.ConnectionId, Language(culture));

    public static string Language(string culture) => (culture ?? "en").Split('-')[0].ToLowerInvariant();
}

public class CalendarHub : Hub
{
}

public static class StandInServer
{
    private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

    /// <summary>Builds the server; "--Port 0" lets the system choose a free port.</summary>
    public static WebApplication Build(params string[] args)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
        builder.Services.AddSignalR();
        builder.Services.AddSingleton<PushTokens>();
        builder.Services.AddSingleton<BayeuxSessions>();
        var port = builder.Configuration.GetValue("Port", 5080);
        builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
        var app = builder.Build();
        var config = app.Configuration;
        var data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")))!.AsObject();
        var posts = new ConcurrentQueue<JsonObject>(data["posts"]!.AsArray().Select(p => p!.AsObject()));
        var events = new ConcurrentQueue<JsonObject>(data["events"]!.AsArray().Select(e => e!.AsObject()));
        var tokens = app.Services.GetRequiredService<PushTokens>();
        var authorization = "FXSMOB " + config["AuthTokenKey"];

        app.Use(async (context, next) =>
        {
            if (context.Request.Path.StartsWithSegments("/api") && context.Request.Headers.Authorization != authorization)
                context.Response.StatusCode = StatusCodes.Status401Unauthorized;
            else
                await next();
        });

        app.MapGet("/api/v1.0/markettools/assets", (HttpContext context, bool? isCrypto, bool? isFollow) =>
        {
            var assets = data["assets"]!.AsArray().Select(a => a!.AsObject())
                .Where(a => (isCrypto == null || (bool)a["isCrypto"]! == isCrypto) && (isFollow == null || (bool)a["isFollow"]! == isFollow))
                .Select(a => Pick(a, "id", "name", "description", "typeDescription", "order", "decimalPlaces", "providerAssetCode"));
            var body = new JsonObject { ["assets"] = new JsonArray(assets.ToArray<JsonNode?>()) }.ToJsonString();
            var eTag = "\"" + Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(body)))[..16] + "\"";
            if (context.Request.Headers.IfNoneMatch == eTag)
                return Results.StatusCode(StatusCodes.Status304NotModified);
            context.Response.Headers.ETag = eTag;
            return Results.Text(body, "application/json");
        });

        app.MapGet("/api/v1.0/markettools/priceproviderhistory", (string request) =>
        {
            var fields = request.Split(';').Select(f => f.Split('=', 2)).ToDictionary(f => f[0], f => f[1]);
            var asset = data["assets"]!.AsArray().FirstOrDefault(a => (string?)a!["providerAssetCode"] == fields["symbol"]);
            if (asset == null || !Enum.TryParse<Period>(fields["period"], out var period))
                return Results.NotFound();
            var start = Day(fields["start"]);
            var lines = PriceWalk.Candles(fields["symbol"], (double)asset["basePrice"]!, period, int.Parse(fields["take"]), start, DateTime.UtcNow)
                .Select(c => string.Join(';', c.Start.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture),
                    Num(c.Open), Num(c.High), Num(c.Low), Num(c.Close), Num(c.Volume)));
            return Results.Text(string.Join('\n', lines), "text/plain");
        });

        app.MapGet("/api/v1.0/markettools/pushtoken", () =>
        {
            var seconds = config.GetValue("PushTokenSeconds", 3600);
            var token = tokens.Issue(DateTime.UtcNow.AddSeconds(seconds));
            return Results.Json(new { token, expiresIn = seconds });
        });

        app.MapGet("/api/v1.0/posts/search", (HttpContext context, string? query, int? hitsPerPage, string? filters) =>
        {
            var facets = Facets(filters);
            var hits = posts.Where(p => (query == null || Searchable(p).Contains(query, StringComparison.OrdinalIgnoreCase))
                    && facets.All(group => group.Any(f => Matches(p, f.Key, f.Value))))
                .OrderByDescending(Published)
                .Take(hitsPerPage ?? 20)
                .Select(p => new JsonObject
                {
                    ["id"] = (string)p["id"]!, ["title"] = (string)p["title"]!, ["summary"] = (string)p["summary"]!,
                    ["category"] = (string)p["category"]!, ["tags"] = p["tags"]!.DeepClone(), ["publicationTime"] = Published(p),
                    ["imageUrl"] = null, ["fullUrl"] = $"{Origin(context)}/news/{p["id"]}", ["authorName"] = (string)p["authorName"]!,
                    ["companyName"] = (string)p["companyName"]!, ["cultureName"] = (string)p["culture"]!, ["isFuture"] = false
                });
            return Results.Text(new JsonObject { ["hits"] = new JsonArray(hits.ToArray<JsonNode?>()) }.ToJsonString(), "application/json");
        });

        app.MapGet("/api/v2.0/{culture}/posts/{id:guid}", (HttpContext context, string culture, Guid id) =>
        {
            var p = posts.FirstOrDefault(x => Guid.Parse((string)x["id"]!) == id && (string)x["culture"]! == culture);
            return p == null ? Results.NotFound() : Results.Json(new
            {
                id, title = (string)p["title"]!, summary = (string)p["summary"]!, content = (string)p["content"]!,
                publicationDate = Published(p), url = $"{Origin(context)}/news/{id}",
                author = new { id = Guid.Empty, name = (string)p["authorName"]! }, company = new { id = Guid.Empty, name = (string)p["companyName"]! }
            });
        });

        app.MapGet("/api/v2.0/{culture}/masterdata/tags", (string culture) =>
            Results.Json(new { tags = data["tags"]!.AsArray().Where(t => (string)t!["culture"]! == culture).Select(t => new { id = (string)t!["id"]!, name = (string)t["name"]! }) }));

        app.MapGet("/api/v1.0/calendar/eventdate", (int view, string countrycode, int volatility, string? start, string? end) =>
        {
            var now = DateTime.UtcNow;
            var (from, to) = view == 0
                ? (now.AddHours(-12), now.AddHours(12))
                : (Day(start ?? now.ToString("yyyyMMdd")), Day(end ?? now.ToString("yyyyMMdd")).AddDays(1).AddTicks(-1));
            var countries = countrycode.Split(',', StringSplitOptions.RemoveEmptyEntries);
            var found = events.Select(e => (e, date: EventDate(e)))
                .Where(x => countries.Contains((string)x.e["country"]!) && (int)x.e["volatility"]! >= volatility && x.date >= from && x.date <= to)
                .OrderBy(x => x.date)
                .Select(x => EventDateResponse(x.e, x.date));
            return Results.Json(found);
        });

        app.MapPost("/admin/posts", async (JsonObject post, IHubContext<NewsHub> hub) =>
        {
            post["id"] ??= Guid.NewGuid().ToString();
            post["publishedUtc"] = DateTime.UtcNow;
            Complete(post, data["posts"]![0]!.AsObject());
            posts.Enqueue(post);
            // Announced to the apps whose list shows the post: those of its culture's language.
            await hub.Clients.Group((string)post["culture"]!).SendAsync(config["PostPushEvent"]!, post["id"]!.ToString());
            return Results.Json(post);
        });

        app.MapPost("/admin/events", async (JsonObject calendarEvent, IHubContext<CalendarHub> hub) =>
        {
            calendarEvent["id"] ??= Guid.NewGuid().ToString();
            calendarEvent["eventId"] ??= Guid.NewGuid().ToString();
            Complete(calendarEvent, data["events"]![0]!.AsObject());
            events.Enqueue(calendarEvent);
            await hub.Clients.All.SendAsync(config["CalendarPushEvent"]!, calendarEvent["id"]!.ToString());
            return Results.Json(calendarEvent);
        });

        BayeuxSessions.Map(app, data, app.Services.GetRequiredService<PushTokens>());
        app.MapHub<NewsHub>(config["NewsHub"]!);
        app.MapHub<CalendarHub>(config["CalendarHub"]!);
        return app;
    }

    private static JsonObject Pick(JsonObject source, params string[] names) =>
        new(names.Select(n => KeyValuePair.Create(n, source[n]?.DeepClone())));

    /// <summary>A post's searchable text: title, summary, content and tags.</summary>
    private static string Searchable(JsonObject post) =>
        string.Join(" ", new[] { post["title"], post["summary"], post["content"] }.Select(v => (string?)v).Concat(post["tags"]!.AsArray().Select(t => (string?)t)));

    /// <summary>Gives a posted item each field of the data file's items that it leaves out, empty.</summary>
    private static void Complete(JsonObject posted, JsonObject like)
    {
        foreach (var (name, value) in like)
            if (!posted.ContainsKey(name))
                posted[name] = value is JsonArray ? new JsonArray() : value?.GetValueKind() == System.Text.Json.JsonValueKind.String ? "" : null;
    }

    internal static string Num(double value) => value.ToString("0.########", CultureInfo.InvariantCulture);

    private static string Origin(HttpContext context) => $"{context.Request.Scheme}://{context.Request.Host}";

    /// <summary>A posted post's time; a data file's post is dated the given hours before this hour.</summary>
    private static DateTime Published(JsonObject post) => post["publishedUtc"] is JsonNode posted ? posted.GetValue<DateTime>()
        : DateTime.UtcNow.Date.AddHours(DateTime.UtcNow.Hour).AddHours(-(double)post["hoursAgo"]!);

    private static DateTime Day(string yyyyMMdd) => DateTime.ParseExact(yyyyMMdd, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);

    private static DateTime EventDate(JsonObject e) =>
        e["dateUtc"] is JsonNode date ? date.GetValue<DateTime>().ToUniversalTime()
            : DateTime.UtcNow.Date.AddDays((int)e["dayOffset"]!).Add(TimeSpan.Parse((string)e["time"]!, CultureInfo.InvariantCulture));

    /// <summary>The search's filters: groups joined by AND, each a list of Name:value terms joined by OR.</summary>
    private static List<List<KeyValuePair<string, string>>> Facets(string? filters) =>
        (filters ?? "").Split(" AND ", StringSplitOptions.RemoveEmptyEntries)
            .Select(group => group.Trim('(', ')').Split(" OR ")
                .Select(term => term.Split(':', 2))
                .Select(term => KeyValuePair.Create(term[0].Trim(), term[1].Trim('\'')))
                .ToList())
            .ToList();

    private static bool Matches(JsonObject post, string facet, string value) => facet switch
    {
        "CultureName" => (string)post["culture"]! == value,
        "Category" => (string)post["category"]! == value,
        "Tags" => post["tags"]!.AsArray().Any(t => (string)t! == value),
        _ => false
    };

    private static JsonObject EventDateResponse(JsonObject e, DateTime date) => new()
    {
        ["id"] = (string)e["id"]!, ["dateUtc"] = date, ["volatility"] = (int)e["volatility"]!,
        ["actual"] = e["actual"]?.DeepClone(), ["consensus"] = e["consensus"]?.DeepClone(), ["previous"] = e["previous"]?.DeepClone(),
        ["isBetterThanExpected"] = e["actual"] is JsonNode a && e["consensus"] is JsonNode c ? (double)a > (double)c : null,
        ["isAllDay"] = false, ["isTentative"] = false, ["isPreliminary"] = false, ["periodType"] = "MONTH",
        ["hasNews"] = false, ["hasRelateds"] = false, ["hasHistory"] = true, ["hasRelatedContent"] = false,
        ["event"] = new JsonObject
        {
            ["id"] = (string)e["eventId"]!, ["name"] = (string)e["name"]!, ["description"] = (string?)e["description"],
            ["htmlDescription"] = $"<p>{e["description"]}</p>", ["internationalCountryCode"] = (string)e["country"]!,
            ["countryName"] = (string?)e["countryName"], ["currencyId"] = (string?)e["currency"], ["symbol"] = (string?)e["currency"],
            ["potencySymbol"] = (string?)e["potencySymbol"], ["isSpeech"] = false, ["isReport"] = false
        }
    };
}

/// <summary>
/// The push tokens the gateway issues, for the live-price endpoint to check: each carries its expiry
/// signed with the server's AuthTokenKey, so it stays valid across a restart until it expires.
/// </summary>
public class PushTokens(IConfiguration config)
{
    public string Issue(DateTime expiry)
    {
        var stamp = new DateTimeOffset(expiry).ToUnixTimeSeconds().ToString(CultureInfo.InvariantCulture);
        return $"{stamp}.{Sign(stamp)}";
    }

    public bool IsValid(string? token) =>
        token?.Split('.') is [var stamp, var signature] && signature == Sign(stamp)
        && DateTimeOffset.FromUnixTimeSeconds(long.Parse(stamp, CultureInfo.InvariantCulture)) > DateTimeOffset.UtcNow;

    private string Sign(string stamp) =>
        Convert.ToHexString(HMACSHA256.HashData(Encoding.UTF8.GetBytes(config["AuthTokenKey"] ?? ""), Encoding.UTF8.GetBytes(stamp)));
}
