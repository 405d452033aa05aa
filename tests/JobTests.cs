/*
 * Drives the example application through its windows. Create clicks the shared StarterForm's
 * create button and takes the newest peerForm, while Open builds a peerForm on chosen ports for
 * tests that run their own Server. Buttons are pressed with PerformClick, and results are read by
 * counting textBoxLog lines that start with a given text. The peer behind a window is fetched from
 * its private peer field. Windows stay open from test to test, so checks count within one window
 * or against a baseline.
 */
namespace Sharp2p.HybridExample.Tests
{
    using System;
    using System.Linq;
    using System.Net.Sockets;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;
    using Sharp2p.Core;
    using Sharp2p.Hybrid;
    using Xunit;

    /// <summary>The jobs, through the forms; the Bootstrap button targets localhost:10000, so one StarterForm is shared.</summary>
    public class JobTests
    {
        /// <summary>
        /// Created and shown on the first Create call, then kept, so every later Create reuses the
        /// same StarterForm.
        /// </summary>
        private static StarterForm starter;

        [Fact]
        public void StartOpensStarterFormWithTheServerListening()
        {
            Create();
            Assert.True(starter.Visible);
            // Connecting throws a SocketException when nothing accepts on localhost:10000, which
            // fails the test.
            new TcpClient("localhost", 10000).Close();
        }

        [Fact]
        public void CreatePeerLinksToThePreviousWindow()
        {
            peerForm first = Create(), second = Create();
            // The dialing side is matched by the host name it dialed, and the accepting side by
            // the loopback address of the incoming link.
            Wait(() => Count(second, "outbound localhost:") == 1 && Count(first, "inbound 127.0.0.1:") == 1);
            // The cast throws if first is not a SuperNode.
            Assert.Contains(Peer(second).guid, ((SuperNode)Peer(first).PeerBehaviour).LeafNodesGuid);
        }

        [Fact]
        public void BootstrapKeepsTheRegisteredPeersOncePerGuid()
        {
            peerForm first = Create(), second = Create();
            Click(first, "buttonBootstrap");
            Click(second, "buttonBootstrap");
            // The server keeps one entry per guid, so the repeated bootstrap must not add a second
            // entry for second.
            Click(second, "buttonBootstrap");
            Assert.Single(Peer(second).peers.peers, p => p.guid == Peer(first).guid);
            Assert.Single(Peer(second).peers.peers, p => p.guid == Peer(second).guid);
        }

        [Fact]
        public void ConnectToBootstrapPeerLinksBothWindows()
        {
            peerForm first = Create(), second = Create();
            Wait(() => Count(first, "inbound") == 1);
            Click(first, "buttonBootstrap");
            Click(second, "buttonBootstrap");
            // The baseline sums inbound lines over every open peer window, so the later check
            // holds whichever window accepts the new link.
            int inbound = Application.OpenForms.OfType<peerForm>().Sum(f => Count(f, "inbound"));
            Click(second, "buttonConnect");
            // Two outbound lines are expected: the link made at creation plus the new one.
            Wait(() => Count(second, "outbound") == 2);
            Wait(() => Application.OpenForms.OfType<peerForm>().Sum(f => Count(f, "inbound")) == inbound + 1);
        }

        [Fact]
        public void ConnectToBootstrapPeerBeforeBootstrapDoesNothing()
        {
            Create();
            peerForm second = Create();
            Wait(() => Count(second, "outbound") == 1);
            string log = second.Controls["textBoxLog"].Text;
            Click(second, "buttonConnect");
            Thread.Sleep(500);
            // Processes pending window messages so that any log update from the click shows before
            // the comparison.
            Application.DoEvents();
            Assert.Equal(log, second.Controls["textBoxLog"].Text);
        }

        [Fact]
        public void ChangeBehaviourSwitchesToLeafOfTheAcceptingPeerAndBack()
        {
            new Server("localhost", 20000);
            peerForm first = Open(20002), second = Open(20004);
            Wait(() => Count(second, "outbound") == 1);
            // first turns into a SuperNode. second then becomes a LeafNode of the peer that
            // accepted its link, which is first.
            Click(first, "buttonBehaviour");
            Assert.Equal(1, Count(first, "behaviour: SuperNode"));
            Click(second, "buttonBehaviour");
            Assert.Equal(1, Count(second, "behaviour: LeafNode"));
            Assert.Equal(Peer(first).guid, ((LeafNode)Peer(second).PeerBehaviour).SuperNodeGuid);
            Click(second, "buttonBehaviour");
            // A LeafNode turning back gets a new SuperNode whose leaf list starts empty.
            Assert.Empty(((SuperNode)Peer(second).PeerBehaviour).LeafNodesGuid);
        }

        [Fact]
        public void LeafRedirectsNewPeerToItsSuperNode()
        {
            new Server("localhost", 20010);
            peerForm first = Open(20012), leaf = Open(20014);
            Wait(() => Count(leaf, "outbound") == 1);
            Click(leaf, "buttonBehaviour");
            peerForm third = Open(20016);
            Wait(() => Count(third, "Impossibile connettersi a localhost:20014") == 1);
            // After being refused by the leaf, third links to first's port 20012. first then has
            // two inbound links: the leaf and third.
            Wait(() => Count(third, "outbound localhost:20012 established") == 1 && Count(first, "inbound") == 2);
            Assert.Contains(Peer(third).guid, ((SuperNode)Peer(first).PeerBehaviour).LeafNodesGuid);
        }

        private static peerForm Open(int port1)
        {
            // Each window takes two consecutive ports, which is why these tests space their ports
            // by two.
            peerForm form = new peerForm(port1, port1 + 1);
            form.Show();
            return form;
        }

        private static peerForm Create()
        {
            if (starter == null)
            {
                starter = new StarterForm();
                starter.Show();
            }
            Click(starter, "buttonCreate");
            // Takes the most recently opened peerForm, so the click must show the new window
            // before it returns.
            return Application.OpenForms.OfType<peerForm>().Last();
        }

        private static void Click(Form form, string button)
        {
            ((Button)form.Controls[button]).PerformClick();
        }

        private static HybridPeer Peer(peerForm form)
        {
            // GetField gives null if the field is missing, and the following call then throws
            // NullReferenceException.
            return (HybridPeer)typeof(peerForm).GetField("peer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static int Count(Form form, string text)
        {
            // Only lines that begin with the text count, so "inbound" counts every inbound line
            // whatever the address.
            return form.Controls["textBoxLog"].Text.Split('\n').Count(line => line.StartsWith(text));
        }

        private static void Wait(Func<bool> done)
        {
            // Polling every 10 ms gives about 1000 checks before the 10-second deadline fails the
            // test with "timed out".
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
