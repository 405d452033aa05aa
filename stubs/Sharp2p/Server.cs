// Stand-in for the Sharp2p library: the bootstrap server.
namespace Sharp2p.Core
{
    using System.Collections.Generic;

    public class Server
    {
        private List<PeerInfo> peers = new List<PeerInfo>();

        /// <summary>Listens on host:port at once, on a background thread.</summary>
        public Server(string host, int port)
        {
            Connection.Listen(host, port, client => new Connection(client, this.Receive));
        }

        /// <summary>Registers a peer once per guid and answers with every peer known; anything else gets no answer.</summary>
        private void Receive(Connection connection, P2PMessage message)
        {
            PeerInfo peer = message as PeerInfo;
            if (peer == null)
            {
                return;
            }
            lock (this.peers)
            {
                if (!this.peers.Exists(p => p.guid == peer.guid))
                {
                    this.peers.Add(peer);
                }
                connection.SendMessage(new PeerList(new List<PeerInfo>(this.peers)));
            }
        }
    }
}
