/*
 * Window for one hybrid peer. It builds a TestHybrid on two ports, subscribes to its connect
 * events, starts its listeners and at once dials the port two below its first port. Inbound
 * requests and established outbound connections are then written to the log box. The buttons
 * register with the bootstrap server, dial the first known peer other than itself, and switch the
 * peer's role. AddLog can be called from any thread.
 */
namespace Sharp2p.HybridExample
{
    using System;
    using System.Windows.Forms;
    using Sharp2p.Hybrid;
    using Sharp2p.Core;
    using Sharp2p.Core.ControlMessage;

    public partial class peerForm : Form
    {
        private int port1, port2;
        private HybridPeer peer;

        public peerForm(int port1, int port2)
        {
            this.port1 = port1;
            this.port2 = port2;
            this.InitializeComponent();
            this.StartPeer();

        }

        public void StartPeer()
        {
            this.peer = new TestHybrid("localhost", this.port1, this.port2, this);
            this.peer.Connect += this.peer_Connect;
            this.peer.ConnectOk += this.peer_ConnectOk;
            this.peer.StartListeners();
            // With the first window (port1 10002) this dials 10000; the second window (10004)
            // dials the first window's 10002.
            this.peer.ConnectToPeer("localhost", this.port1 - 2);
        }

        private void peer_ConnectOk(Connection connection, P2PMessage message)
        {
            this.AddLog("outbound " + connection.ToString() + " established");
        }

        private void peer_Connect(Connection connection, P2PMessage message)
        {
            this.AddLog("inbound " + connection.ToString() + " request");
        }

        private delegate void log(string mex);

        public void AddLog(string mex)
        {
            // A call from another thread re-enters AddLog through Invoke, so the text box is
            // updated on the thread that owns it.
            if (this.textBoxLog.InvokeRequired)
            {
                log lg = this.AddLog;
                this.textBoxLog.Invoke(lg, new object[] { mex });
            }
            else
            {
                this.textBoxLog.Text += "\r\n" + mex;
                this.textBoxLog.Refresh();
            }
        }

        private void buttonBootstrap_Click(object sender, EventArgs e)
        {
            this.peer.ConnectToBootstrapServer("localhost", 10000);
        }

        private void buttonConnect_Click(object sender, EventArgs e)
        {
            try
            {
                // Dials the first entry in the peer list whose guid differs from this peer's and
                // then stops; any exception is ignored.
                for (int i = 0; i < this.peer.peers.peers.Count; i++)
                {
                    if (this.peer.peers.peers[i].guid != this.peer.guid)
                    {
                        this.peer.ConnectToPeer(this.peer.peers.peers[i]);
                        break;
                    }
                }
            }
            catch { }

        }

        private void buttonBehaviour_Click(object sender, EventArgs e)
        {
            this.peer.ChangeBehaviour();
            this.AddLog("behaviour: " + this.peer.PeerBehaviour);
        }
    }
}
