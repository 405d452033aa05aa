// Stand-in for the Sharp2p library: TCP links, each read on a background thread.
namespace Sharp2p.Core
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Sockets;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Threading;

    public delegate void ConnectionEventHandler(Connection connection, P2PMessage message);

    public class Connection
    {
        public string RemoteIP;
        public int RemotePort;
        public Guid remotePeerGuid;
        private TcpClient client;
        private ConnectionEventHandler handler;
        private BinaryFormatter formatter = new BinaryFormatter();

        /// <summary>Takes an accepted link.</summary>
        public Connection(TcpClient client, ConnectionEventHandler handler)
        {
            this.client = client;
            this.handler = handler;
            IPEndPoint remote = (IPEndPoint)client.Client.RemoteEndPoint;
            this.RemoteIP = remote.Address.ToString();
            this.RemotePort = remote.Port;
            Connection.Start(this.Read);
        }

        /// <summary>Dials ip:port.</summary>
        public Connection(string ip, int port, ConnectionEventHandler handler)
            : this(new TcpClient(ip, port), handler)
        {
            this.RemoteIP = ip;
            this.RemotePort = port;
        }

        public static void Listen(string host, int port, Action<TcpClient> accept)
        {
            TcpListener listener = new TcpListener(Dns.GetHostAddresses(host)[0], port);
            listener.Start();
            Connection.Start(() => { while (true) accept(listener.AcceptTcpClient()); });
        }

        private static void Start(ThreadStart body)
        {
            new Thread(body) { IsBackground = true }.Start();
        }

        public void SendMessage(P2PMessage message)
        {
            lock (this.formatter)
            {
                this.formatter.Serialize(this.client.GetStream(), message);
            }
        }

        public void Close()
        {
            this.client.Close();
        }

        public override string ToString()
        {
            return this.RemoteIP + ":" + this.RemotePort;
        }

        private void Read()
        {
            BinaryFormatter reader = new BinaryFormatter();
            try
            {
                while (true)
                {
                    P2PMessage message = (P2PMessage)reader.Deserialize(this.client.GetStream());
                    this.remotePeerGuid = message.guid;
                    this.handler(this, message);
                }
            }
            catch (Exception)
            {
                // The link is closed, or the handler failed: the connection ends.
                this.client.Close();
            }
        }
    }

    /// <summary>A link between peers on their control port.</summary>
    public class ControlConnection : Connection
    {
        public ControlConnection(TcpClient client, ConnectionEventHandler handler)
            : base(client, handler)
        {
        }

        public ControlConnection(string ip, int port, ConnectionEventHandler handler)
            : base(ip, port, handler)
        {
        }
    }

    /// <summary>Opens and keeps a peer's outbound control connections.</summary>
    public class ConnectionManager
    {
        private Guid guid;
        private ConnectionEventHandler handler;
        private List<ControlConnection> connections = new List<ControlConnection>();

        public ConnectionManager(Guid guid, ConnectionEventHandler handler)
        {
            this.guid = guid;
            this.handler = handler;
        }

        public ControlConnection CreateNewControlConnection(string ip, int port)
        {
            ControlConnection connection = new ControlConnection(ip, port, this.handler);
            lock (this.connections)
            {
                this.connections.Add(connection);
            }
            connection.SendMessage(new ConnectRequest(this.guid));
            return connection;
        }

        public ControlConnection GetControlConnectionsByRemoteGuid(Guid guid)
        {
            lock (this.connections)
            {
                return this.connections.Find(c => c.remotePeerGuid == guid);
            }
        }
    }
}
