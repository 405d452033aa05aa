// Stand-in for the Sharp2p library: the messages, [Serializable] objects written one after another on a TCP stream.
namespace Sharp2p.Core
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public abstract class P2PMessage
    {
        /// <summary>The sender's guid.</summary>
        public Guid guid;
    }

    /// <summary>Opens a control connection.</summary>
    [Serializable]
    public class ConnectRequest : P2PMessage
    {
        public ConnectRequest(Guid guid)
        {
            this.guid = guid;
        }
    }

    /// <summary>A peer and the address to dial; sent to the server, it registers the peer.</summary>
    [Serializable]
    public class PeerInfo : P2PMessage
    {
        public string ip;
        public int port;

        public PeerInfo(Guid guid, string ip, int port)
        {
            this.guid = guid;
            this.ip = ip;
            this.port = port;
        }
    }

    /// <summary>The server's answer: every peer it knows.</summary>
    [Serializable]
    public class PeerList : P2PMessage
    {
        public List<PeerInfo> peers;

        public PeerList(List<PeerInfo> peers)
        {
            this.peers = peers;
        }
    }
}

namespace Sharp2p.Core.ControlMessage
{
    using System;

    [Serializable]
    public class ConnectOK : P2PMessage
    {
        public ConnectOK(Guid guid)
        {
            this.guid = guid;
        }
    }
}

namespace Sharp2p.Core.DataMessage
{
    using System;

    [Serializable]
    public class DataRequest : P2PMessage
    {
    }

    [Serializable]
    public class DataPackage : P2PMessage
    {
    }

    [Serializable]
    public class DataPackageReceived : P2PMessage
    {
    }

    [Serializable]
    public class DataPackageError : P2PMessage
    {
    }
}
