// Part of the stand-in market-data server: the live-price push endpoint (Bayeux over HTTP
// long-polling), fed by the same price walk as the candle history.
using System.Collections.Concurrent;
using System.Globalization;
using System.Text.Json.Nodes;
using static DravaLix.StandIn.Server.StandInServer;

namespace DravaLix.StandIn.Server;

/// <summary>
/// The live-price push: a Bayeux server over HTTP long-polling. The handshake must carry a push
/// token the gateway issued ("authToken"); each subscribed "/teletrader/symbols/&lt;id&gt;" gets a
/// snapshot first, then a change at each tick of the price walk.
/// </summary>
public class BayeuxSessions
{
    private readonly ConcurrentDictionary<string, Session> sessions = new();

    public ICollection<Session> All => sessions.Values;

    public class Session
    {
        public string PushType { get; init; } = "";
        public ConcurrentDictionary<string, double> Subscriptions { get; } = new();
        public ConcurrentQueue<JsonObject> Outbox { get; } = new();
    }

    public static void Map(WebApplication app, JsonObject data, PushTokens tokens)
    {
        var bayeux = app.Services.GetRequiredService<BayeuxSessions>();
        var tick = TimeSpan.FromMilliseconds(app.Configuration.GetValue("TickMilliseconds", 1000));
        var assets = data["assets"]!.AsArray().Select(a => a!.AsObject()).ToDictionary(a => ((string)a["providerAssetCode"]!).Replace("tts-", ""));

        app.MapPost(app.Configuration["BayeuxPath"]!, async (HttpContext context) =>
        {
            var requests = (await JsonNode.ParseAsync(context.Request.Body))!.AsArray().Select(m => m!.AsObject()).ToList();
            var replies = new JsonArray();
            foreach (var message in requests)
            {
                var channel = (string)message["channel"]!;
                var clientId = (string?)message["clientId"];
                var session = clientId == null ? null : bayeux.sessions.GetValueOrDefault(clientId);
                var reply = new JsonObject { ["channel"] = channel, ["id"] = message["id"]?.DeepClone() };
                switch (channel)
                {
                    case "/meta/handshake":
                        if (tokens.IsValid((string?)message["authToken"]))
                        {
                            var id = Guid.NewGuid().ToString("N");
                            bayeux.sessions[id] = new Session { PushType = (string?)message["pushType"] ?? "" };
                            reply["successful"] = true; reply["clientId"] = id; reply["version"] = "1.0";
                            reply["supportedConnectionTypes"] = new JsonArray("long-polling");
                            reply["advice"] = new JsonObject { ["reconnect"] = "retry", ["interval"] = 0, ["timeout"] = tick.TotalMilliseconds };
                        }
                        else
                        {
                            reply["successful"] = false; reply["error"] = "403::Invalid push token";
                            reply["advice"] = new JsonObject { ["reconnect"] = "none" };
                        }
                        break;
                    case "/meta/connect" when session != null:
                        await WaitForMessages(session, tick, context.RequestAborted);
                        foreach (var (symbol, _) in session.Subscriptions)
                            Enqueue(session, symbol, assets[symbol], snapshot: false);
                        while (session.Outbox.TryDequeue(out var pushed))
                            replies.Add(pushed);
                        reply["successful"] = true; reply["clientId"] = clientId;
                        break;
                    case "/meta/subscribe" when session != null:
                        var symbolId = ((string)message["subscription"]!).Split('/').Last();
                        reply["subscription"] = message["subscription"]?.DeepClone();
                        reply["successful"] = assets.ContainsKey(symbolId);
                        if (assets.ContainsKey(symbolId))
                            Enqueue(session, symbolId, assets[symbolId], snapshot: true);
                        break;
                    case "/meta/unsubscribe" when session != null:
                        session.Subscriptions.TryRemove(((string)message["subscription"]!).Split('/').Last(), out _);
                        reply["subscription"] = message["subscription"]?.DeepClone(); reply["successful"] = true;
                        break;
                    case "/meta/disconnect" when session != null:
                        bayeux.sessions.TryRemove(clientId!, out _);
                        reply["successful"] = true;
                        break;
                    default:
                        reply["successful"] = false; reply["error"] = "402::Unknown client";
                        reply["advice"] = new JsonObject { ["reconnect"] = "handshake" };
                        break;
                }
                replies.Add(reply);
            }
            return Results.Text(replies.ToJsonString(), "application/json");
        });
    }

    private static async Task WaitForMessages(Session session, TimeSpan tick, CancellationToken cancellation)
    {
        var until = DateTime.UtcNow + tick;
        while (session.Outbox.IsEmpty && DateTime.UtcNow < until && !cancellation.IsCancellationRequested)
            await Task.Delay(50, CancellationToken.None);
    }

    /// <summary>Queues the symbol's price now: every field for a snapshot, only what changes otherwise.</summary>
    private static void Enqueue(Session session, string symbolId, JsonObject asset, bool snapshot)
    {
        var now = DateTime.UtcNow;
        var code = (string)asset["providerAssetCode"]!;
        var basePrice = (double)asset["basePrice"]!;
        var last = Math.Round(PriceWalk.At(code, basePrice, now), (int)asset["decimalPlaces"]!);
        if (!snapshot && session.Subscriptions.TryGetValue(symbolId, out var previous) && previous == last)
            return;
        session.Subscriptions[symbolId] = last;
        var close = PriceWalk.At(code, basePrice, now.Date.AddTicks(-1));
        var values = new JsonObject
        {
            ["symbolId"] = int.Parse(symbolId), ["last"] = Num(last), ["dateTime"] = now.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture),
            ["change"] = Num(last - close), ["changePercent"] = Num(Math.Round((last - close) / close * 100, 2)),
            ["bid"] = Num(last), ["ask"] = Num(last)
        };
        if (snapshot)
        {
            var day = PriceWalk.Candles(code, basePrice, Period.DAILY, 1, now.Date, now).Single();
            values["open"] = Num(day.Open); values["high"] = Num(day.High); values["low"] = Num(day.Low);
            values["volume"] = Num(day.Volume); values["tradeVolume"] = "0";
        }
        session.Outbox.Enqueue(new JsonObject { ["channel"] = $"/teletrader/symbols/{symbolId}", ["data"] = values });
    }
}
