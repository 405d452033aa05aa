/*
 * A hybrid peer that reports connection events to its peerForm and handles inbound connections
 * according to its current role. As a leaf node it answers a caller with ConnectionRefused, which
 * carries its super node's address, and then closes the connection. As a super node it replies
 * ConnectOK and records the caller as one of its leaves. When a ConnectionRefused comes back,
 * OnConnectError logs the failure and opens a control connection to the super node named in that
 * message. It reports itself super-node capable and not leaf-preferring, and its query and data
 * handlers throw when called.
 */
namespace Sharp2p.HybridExample
{
    using Sharp2p.Core;
    using Sharp2p.Core.DataMessage;
    using Sharp2p.Hybrid;

    public class TestHybrid : HybridPeer
    {
        /// <summary>
        /// Window that receives log lines, set once by the constructor.
        /// </summary>
        private peerForm form;

        public TestHybrid(string host, int port1, int port2, peerForm form)
            : base(host, port1, port2)
        {
            this.form = form;
        }

        public override void OnConnectError(Connection connection, P2PMessage message)
        {
            // The redirect below reads the super-node address from this cast, so the error message
            // is expected to be a ConnectionRefused.
            ConnectionRefused cr = message as ConnectionRefused;
            form.AddLog("Impossibile connettersi a " + connection.RemoteIP + ":" + connection.RemotePort);
            this.manager.CreateNewControlConnection(cr.SuperPeerIP, cr.SuperPeerPort);
            base.OnConnectError(connection, message);
        }

        public override void OnConnect(Connection connection, P2PMessage message)
        {
            System.Diagnostics.Trace.WriteLine("OnConnect..");
            if (this.PeerBehaviour is LeafNode)
            {
                LeafNode ln = this.PeerBehaviour as LeafNode;
                // Finds the control connection to this leaf's super node, so that its address can
                // be passed on to the caller.
                ControlConnection con = this.manager.GetControlConnectionsByRemoteGuid(ln.SuperNodeGuid);
                connection.SendMessage(new ConnectionRefused(this.guid, con.RemoteIP, con.RemotePort));
                connection.Close();
            }
            else
            {
                connection.SendMessage(new Sharp2p.Core.ControlMessage.ConnectOK(this.guid));
                SuperNode sn = this.PeerBehaviour as SuperNode;
                // Records the accepted caller's guid among this super node's leaves.
                sn.LeafNodesGuid.Add(connection.remotePeerGuid);
            }
        }

        public override bool isSuperNodeCapable()
        {
            return true;
        }

        public override bool isLeafNodePreferred()
        {
            return false;
        }

        public override void OnQuery(Connection connection, P2PMessage message)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        public override void OnQueryResponse(Connection connection, P2PMessage message)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        public override void OnDataRequest(Connection connection, DataRequest message)
        {
            throw new System.NotImplementedException();
        }

        public override void OnDataPackageReceived(Connection connection, DataPackage message)
        {
            throw new System.NotImplementedException();
        }

        public override void OnDataPackageAckReceived(Connection connection, DataPackageReceived message)
        {
            throw new System.NotImplementedException();
        }

        public override void OnDataPackageError(Connection connection, DataPackageError message)
        {
            throw new System.NotImplementedException();
        }
    }
}
