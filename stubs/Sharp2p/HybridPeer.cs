// Stand-in for the Sharp2p library: the hybrid peer, a SuperNode or a LeafNode.
namespace Sharp2p.Hybrid
{
    using System;
    using System.Collections.Generic;
    using System.Net.Sockets;
    using System.Runtime.Serialization.Formatters.Binary;
    using Sharp2p.Core;
    using Sharp2p.Core.ControlMessage;
    using Sharp2p.Core.DataMessage;

    public abstract class NodeBehaviour
    {
        public override string ToString()
        {
            return this.GetType().Name;
        }
    }

    public class SuperNode : NodeBehaviour
    {
        public List<Guid> LeafNodesGuid = new List<Guid>();
    }

    public class LeafNode : NodeBehaviour
    {
        public Guid SuperNodeGuid;
    }

    /// <summary>A leaf's refusal, naming the super peer to connect to instead.</summary>
    [Serializable]
    public class ConnectionRefused : P2PMessage
    {
        public string SuperPeerIP;
        public int SuperPeerPort;

        public ConnectionRefused(Guid guid, string ip, int port)
        {
            this.guid = guid;
            this.SuperPeerIP = ip;
            this.SuperPeerPort = port;
        }
    }

    public abstract class HybridPeer
    {
        public Guid guid = Guid.NewGuid();
        public PeerList peers;
        protected ConnectionManager manager;
        private string host;
        private int port1, port2;
        private Guid acceptedBy;

        public HybridPeer(string host, int port1, int port2)
        {
            this.host = host;
            this.port1 = port1;
            this.port2 = port2;
            this.manager = new ConnectionManager(this.guid, this.Receive);
            this.PeerBehaviour = this.isSuperNodeCapable() && !this.isLeafNodePreferred() ? (NodeBehaviour)new SuperNode() : new LeafNode();
        }

        public event ConnectionEventHandler Connect, ConnectOk;

        public NodeBehaviour PeerBehaviour { get; private set; }

        /// <summary>port1 takes control connections, port2 data connections.</summary>
        public void StartListeners()
        {
            Connection.Listen(this.host, this.port1, client => new ControlConnection(client, this.Receive));
            Connection.Listen(this.host, this.port2, client => new Connection(client, this.Receive));
        }

        public void ConnectToPeer(string host, int port)
        {
            this.manager.CreateNewControlConnection(host, port);
        }

        public void ConnectToPeer(PeerInfo peer)
        {
            this.ConnectToPeer(peer.ip, peer.port);
        }

        /// <summary>Registers with the server and keeps the peers it answers with.</summary>
        public void ConnectToBootstrapServer(string host, int port)
        {
            using (TcpClient client = new TcpClient(host, port))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(client.GetStream(), new PeerInfo(this.guid, this.host, this.port1));
                this.peers = (PeerList)formatter.Deserialize(client.GetStream());
            }
        }

        /// <summary>A LeafNode becomes a SuperNode; a SuperNode becomes the LeafNode of a peer that accepted its connection, if any.</summary>
        public void ChangeBehaviour()
        {
            if (this.PeerBehaviour is LeafNode)
            {
                this.PeerBehaviour = new SuperNode();
            }
            else if (this.acceptedBy != Guid.Empty)
            {
                this.PeerBehaviour = new LeafNode { SuperNodeGuid = this.acceptedBy };
            }
        }

        public virtual void OnConnectError(Connection connection, P2PMessage message)
        {
            connection.Close();
        }

        public abstract void OnConnect(Connection connection, P2PMessage message);

        public abstract bool isSuperNodeCapable();

        public abstract bool isLeafNodePreferred();

        public abstract void OnQuery(Connection connection, P2PMessage message);

        public abstract void OnQueryResponse(Connection connection, P2PMessage message);

        public abstract void OnDataRequest(Connection connection, DataRequest message);

        public abstract void OnDataPackageReceived(Connection connection, DataPackage message);

        public abstract void OnDataPackageAckReceived(Connection connection, DataPackageReceived message);

        public abstract void OnDataPackageError(Connection connection, DataPackageError message);

        private void Receive(Connection connection, P2PMessage message)
        {
            switch (message)
            {
                case ConnectRequest _:
                    this.Connect?.Invoke(connection, message);
                    this.OnConnect(connection, message);
                    break;
                case ConnectOK _:
                    this.acceptedBy = message.guid;
                    this.ConnectOk?.Invoke(connection, message);
                    break;
                case ConnectionRefused _:
                    this.OnConnectError(connection, message);
                    break;
                case DataRequest request:
                    this.OnDataRequest(connection, request);
                    break;
                case DataPackage package:
                    this.OnDataPackageReceived(connection, package);
                    break;
                case DataPackageReceived received:
                    this.OnDataPackageAckReceived(connection, received);
                    break;
                case DataPackageError error:
                    this.OnDataPackageError(connection, error);
                    break;
            }
        }
    }
}
