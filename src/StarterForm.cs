/*
 * Main window that opens a new peer window on each click, giving each window its own pair of
 * consecutive ports.
 */
namespace Sharp2p.HybridExample
{
    using System;
    using System.Windows.Forms;
    using Sharp2p.Core;

    public partial class StarterForm : Form
    {
        int lastPort = 10002;
        Server server = new Server("localhost", 10000);
        public StarterForm()
        {
            this.InitializeComponent();
        }

        private void buttonCreate_Click(object sender, EventArgs e)
        {
            // Arguments are evaluated left to right, so the first click passes 10002 and 10003 and
            // the next passes 10004 and 10005.
            peerForm pf = new peerForm(lastPort++, lastPort++);
            pf.Show();
        }
    }
}
