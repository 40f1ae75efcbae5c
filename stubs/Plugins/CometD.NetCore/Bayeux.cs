// Stand-in for CometD.NetCore: a Bayeux client over HTTP long-polling with the members the app
// calls. Handshake sends the given fields and waits for the server's reply, throwing when it is
// refused; a background loop then holds a /meta/connect open and hands each message that arrives
// to the listeners of its channel: meta replies to those added with AddListener, data to those
// subscribed. Subscriptions asked for before the handshake are sent after it. A refused connect
// follows the server's advice: handshake again with the same fields when told to, and wait the
// advised interval before the next try.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CometD.NetCore.Bayeux;
using CometD.NetCore.Bayeux.Client;
using CometD.NetCore.Client.Transport;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CometD.NetCore.Bayeux
{
    public interface IMessage : IDictionary<string, object>
    {
        string Channel { get; }
    }
}

namespace CometD.NetCore.Bayeux.Client
{
    public interface IClientSessionChannelListener
    {
    }

    public interface IMessageListener : IClientSessionChannelListener
    {
        void OnMessage(IClientSessionChannel channel, IMessage message);
    }

    public interface IClientSessionChannel
    {
        string Id { get; }

        void AddListener(IClientSessionChannelListener listener);

        void Subscribe(IMessageListener listener);

        void Unsubscribe();
    }
}

namespace CometD.NetCore.Client.Transport
{
    public abstract class ClientTransport
    {
    }

    public class LongPollingTransport : ClientTransport
    {
        /// <summary>
        /// The options are ignored in this stub, while CometD.NetCore's long-polling transport
        /// takes its settings from them.
        /// </summary>
        public LongPollingTransport(IDictionary<string, object> options)
        {
        }
    }
}

namespace CometD.NetCore.Client
{
    /// <summary>A Bayeux message: its fields by name, with "channel" and, for data, "data".</summary>
    public class Message : Dictionary<string, object>, IMessage
    {
        public string Channel => TryGetValue("channel", out var channel) ? channel?.ToString() : null;
    }

    public class BayeuxClient
    {
        private static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };
        private readonly string url;
        private readonly ConcurrentDictionary<string, SessionChannel> channels = new ConcurrentDictionary<string, SessionChannel>();
        private readonly CancellationTokenSource stop = new CancellationTokenSource();
        private int messageId;
        private string clientId;
        private IDictionary<string, object> handshakeFields;

        /// <summary>
        /// The transports are ignored here, and every message goes by HTTP POST to url through one
        /// shared HttpClient, whereas CometD.NetCore sends through the transports it is given.
        /// </summary>
        public BayeuxClient(string url, IList<ClientTransport> transports) => this.url = url;

        public bool Connected { get; private set; }

        /// <summary>Sends the handshake with the given fields and waits for the reply; a refused one throws.</summary>
        public void Handshake(IDictionary<string, object> fields)
        {
            handshakeFields = fields;
            // Here the caller is blocked until the server replies, and a refused handshake throws;
            // CometD.NetCore's Handshake returns at once and reports the outcome only through the
            // /meta/handshake channel's listeners.
            Shake();
            Task.Run(ConnectLoop);
        }

        private void Shake()
        {
            var handshake = new JObject
            {
                ["channel"] = "/meta/handshake",
                ["version"] = "1.0",
                ["supportedConnectionTypes"] = new JArray("long-polling")
            };
            foreach (var field in handshakeFields ?? new Dictionary<string, object>())
                handshake[field.Key] = field.Value == null ? JValue.CreateNull() : JToken.FromObject(field.Value);
            var reply = Send(handshake).GetAwaiter().GetResult().FirstOrDefault(m => m.Channel == "/meta/handshake");
            if (reply == null || !true.Equals(reply["successful"]))
            {
                Dispatch(reply);
                throw new InvalidOperationException($"Bayeux handshake refused: {(reply != null && reply.TryGetValue("error", out var error) ? error : "no reply")}");
            }
            clientId = reply["clientId"].ToString();
            Connected = true;
            Dispatch(reply);
            foreach (var channel in channels.Values.Where(c => c.Subscribers.Count > 0))
                _ = SendMeta("/meta/subscribe", channel.Id);
        }

        public IClientSessionChannel GetChannel(string channelId) => channels.GetOrAdd(channelId, id => new SessionChannel(this, id));

        public void Disconnect()
        {
            if (!Connected)
                return;
            Connected = false;
            stop.Cancel();
            _ = SendMeta("/meta/disconnect", null);
        }

        private async Task ConnectLoop()
        {
            while (Connected)
            {
                try
                {
                    var replies = await Send(new JObject { ["channel"] = "/meta/connect", ["clientId"] = clientId, ["connectionType"] = "long-polling" }, stop.Token);
                    foreach (var message in replies)
                        Dispatch(message);
                    var reply = replies.FirstOrDefault(m => m.Channel == "/meta/connect");
                    if (reply != null && !true.Equals(reply["successful"]))
                        await FollowAdvice(reply.TryGetValue("advice", out var advice) ? advice as JObject : null);
                }
                catch (Exception) when (Connected)
                {
                    await Task.Delay(1000);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>Waits the advised interval (a second when none is given), then handshakes again or stops, as advised.</summary>
        private async Task FollowAdvice(JObject advice)
        {
            await Task.Delay(advice?.Value<int?>("interval") ?? 1000, stop.Token);
            var reconnect = advice?.Value<string>("reconnect");
            if (reconnect == "none")
                Connected = false;
            else if (reconnect == "handshake")
                Shake();
        }

        internal async Task SendMeta(string channel, string subscription)
        {
            var message = new JObject { ["channel"] = channel, ["clientId"] = clientId };
            if (subscription != null)
                message["subscription"] = subscription;
            try
            {
                foreach (var reply in await Send(message))
                    Dispatch(reply);
            }
            catch (Exception)
            {
            }
        }

        private async Task<List<Message>> Send(JObject message, CancellationToken cancellation = default)
        {
            message["id"] = Interlocked.Increment(ref messageId).ToString();
            var content = new StringContent(new JArray(message).ToString(Formatting.None), Encoding.UTF8, "application/json");
            var response = await http.PostAsync(url, content, cancellation).ConfigureAwait(false);
            var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            return JsonConvert.DeserializeObject<List<Message>>(body, settings) ?? new List<Message>();
        }

        private void Dispatch(Message message)
        {
            if (message?.Channel == null)
                return;
            if (!channels.TryGetValue(message.Channel, out var channel))
                return;
            var listeners = message.Channel.StartsWith("/meta/") ? channel.Listeners : channel.Subscribers.Concat(channel.Listeners);
            foreach (var listener in listeners.OfType<IMessageListener>().ToList())
                listener.OnMessage(channel, message);
        }

        private class SessionChannel : IClientSessionChannel
        {
            private readonly BayeuxClient client;

            public SessionChannel(BayeuxClient client, string id)
            {
                this.client = client;
                Id = id;
            }

            public string Id { get; }

            public List<IClientSessionChannelListener> Listeners { get; } = new List<IClientSessionChannelListener>();

            public List<IMessageListener> Subscribers { get; } = new List<IMessageListener>();

            public void AddListener(IClientSessionChannelListener listener) => Listeners.Add(listener);

            public void Subscribe(IMessageListener listener)
            {
                Subscribers.Add(listener);
                if (client.Connected && Subscribers.Count == 1)
                    _ = client.SendMeta("/meta/subscribe", Id);
            }

            public void Unsubscribe()
            {
                Subscribers.Clear();
                if (client.Connected)
                    _ = client.SendMeta("/meta/unsubscribe", Id);
            }
        }
    }
}
