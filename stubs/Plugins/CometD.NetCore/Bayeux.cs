// Stand-in for CometD.NetCore: the Bayeux client types the app calls.
using System.Collections.Generic;
using CometD.NetCore.Bayeux;
using CometD.NetCore.Bayeux.Client;
using CometD.NetCore.Client.Transport;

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
        public LongPollingTransport(IDictionary<string, object> options)
        {
        }
    }
}

namespace CometD.NetCore.Client
{
    public class BayeuxClient
    {
        public BayeuxClient(string url, IList<ClientTransport> transports)
        {
        }

        public bool Connected { get; private set; }

        public void Handshake(IDictionary<string, object> fields)
        {
        }

        public IClientSessionChannel GetChannel(string channelId) => null;

        public void Disconnect()
        {
        }
    }
}
