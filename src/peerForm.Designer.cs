namespace Sharp2p.HybridExample
{
    partial class peerForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textBoxLog = new System.Windows.Forms.TextBox();
            this.buttonBootstrap = new System.Windows.Forms.Button();
            this.buttonBehaviour = new System.Windows.Forms.Button();
            this.buttonConnect = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBoxLog
            // 
            this.textBoxLog.Location = new System.Drawing.Point(12, 74);
            this.textBoxLog.Multiline = true;
            this.textBoxLog.Name = "textBoxLog";
            this.textBoxLog.Size = new System.Drawing.Size(418, 200);
            this.textBoxLog.TabIndex = 0;
            // 
            // buttonBootstrap
            // 
            this.buttonBootstrap.Location = new System.Drawing.Point(13, 13);
            this.buttonBootstrap.Name = "buttonBootstrap";
            this.buttonBootstrap.Size = new System.Drawing.Size(75, 23);
            this.buttonBootstrap.TabIndex = 1;
            this.buttonBootstrap.Text = "Bootstrap";
            this.buttonBootstrap.UseVisualStyleBackColor = true;
            this.buttonBootstrap.Click += new System.EventHandler(this.buttonBootstrap_Click);
            // 
            // buttonBehaviour
            // 
            this.buttonBehaviour.Location = new System.Drawing.Point(301, 13);
            this.buttonBehaviour.Name = "buttonBehaviour";
            this.buttonBehaviour.Size = new System.Drawing.Size(129, 23);
            this.buttonBehaviour.TabIndex = 2;
            this.buttonBehaviour.Text = "change behaviour";
            this.buttonBehaviour.UseVisualStyleBackColor = true;
            this.buttonBehaviour.Click += new System.EventHandler(this.buttonBehaviour_Click);
            // 
            // buttonConnect
            // 
            this.buttonConnect.Location = new System.Drawing.Point(13, 43);
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Size = new System.Drawing.Size(165, 23);
            this.buttonConnect.TabIndex = 3;
            this.buttonConnect.Text = "connect to bootstrap peer";
            this.buttonConnect.UseVisualStyleBackColor = true;
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            // 
            // peerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(454, 286);
            this.Controls.Add(this.buttonConnect);
            this.Controls.Add(this.buttonBehaviour);
            this.Controls.Add(this.buttonBootstrap);
            this.Controls.Add(this.textBoxLog);
            this.Name = "peerForm";
            this.Text = "peerForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox textBoxLog;
        private System.Windows.Forms.Button buttonBootstrap;
        private System.Windows.Forms.Button buttonBehaviour;
        private System.Windows.Forms.Button buttonConnect;
    }
}
