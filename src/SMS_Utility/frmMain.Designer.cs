namespace SMS_Utility
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.MFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSaveConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpenConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.MDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuParam = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuParameters = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTime = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEvtMsg = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsplblCmdStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.tspMainProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.pnlLogin = new System.Windows.Forms.Panel();
            this.lblPort = new System.Windows.Forms.Label();
            this.cbPort = new System.Windows.Forms.ComboBox();
            this.btnLogin = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.pnlLogin.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MFile,
            this.MDevice});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(930, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // MFile
            // 
            this.MFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSaveConfig,
            this.mnuOpenConfig});
            this.MFile.Enabled = false;
            this.MFile.Name = "MFile";
            this.MFile.Text = "&File";
            // 
            // mnuSaveConfig
            // 
            this.mnuSaveConfig.Name = "mnuSaveConfig";
            this.mnuSaveConfig.Text = "&Save configuration...";
            this.mnuSaveConfig.Click += new System.EventHandler(this.mnuSaveConfig_Click);
            // 
            // mnuOpenConfig
            // 
            this.mnuOpenConfig.Name = "mnuOpenConfig";
            this.mnuOpenConfig.Text = "&Open configuration...";
            this.mnuOpenConfig.Click += new System.EventHandler(this.mnuOpenConfig_Click);
            // 
            // MDevice
            // 
            this.MDevice.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuParam,
            this.mnuParameters,
            this.mnuTime,
            this.mnuEvtMsg});
            this.MDevice.Enabled = false;
            this.MDevice.Name = "MDevice";
            this.MDevice.Text = "&Device";
            // 
            // mnuParam
            // 
            this.mnuParam.Name = "mnuParam";
            this.mnuParam.Text = "&Parameters";
            this.mnuParam.Click += new System.EventHandler(this.mnuParam_Click);
            // 
            // mnuParameters
            // 
            this.mnuParameters.Name = "mnuParameters";
            this.mnuParameters.Text = "Parameters (&tabs)";
            this.mnuParameters.Click += new System.EventHandler(this.mnuParameters_Click);
            // 
            // mnuTime
            // 
            this.mnuTime.Name = "mnuTime";
            this.mnuTime.Text = "System &time";
            this.mnuTime.Click += new System.EventHandler(this.mnuTime_Click);
            // 
            // mnuEvtMsg
            // 
            this.mnuEvtMsg.Name = "mnuEvtMsg";
            this.mnuEvtMsg.Text = "DI &event messages";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsplblCmdStatus,
            this.tspMainProgress});
            this.statusStrip1.Location = new System.Drawing.Point(0, 718);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(930, 22);
            this.statusStrip1.TabIndex = 2;
            // 
            // tsplblCmdStatus
            // 
            this.tsplblCmdStatus.Name = "tsplblCmdStatus";
            this.tsplblCmdStatus.Size = new System.Drawing.Size(600, 17);
            this.tsplblCmdStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tspMainProgress
            // 
            this.tspMainProgress.Name = "tspMainProgress";
            this.tspMainProgress.Size = new System.Drawing.Size(200, 16);
            this.tspMainProgress.Visible = false;
            // 
            // pnlLogin
            // 
            this.pnlLogin.Controls.Add(this.lblPort);
            this.pnlLogin.Controls.Add(this.cbPort);
            this.pnlLogin.Controls.Add(this.btnLogin);
            this.pnlLogin.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlLogin.Location = new System.Drawing.Point(0, 24);
            this.pnlLogin.Name = "pnlLogin";
            this.pnlLogin.Size = new System.Drawing.Size(930, 34);
            this.pnlLogin.TabIndex = 1;
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(8, 10);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(30, 13);
            this.lblPort.TabIndex = 0;
            this.lblPort.Text = "Port:";
            // 
            // cbPort
            // 
            this.cbPort.Location = new System.Drawing.Point(48, 6);
            this.cbPort.Name = "cbPort";
            this.cbPort.Size = new System.Drawing.Size(200, 21);
            this.cbPort.TabIndex = 1;
            // 
            // btnLogin
            // 
            this.btnLogin.Location = new System.Drawing.Point(258, 5);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(90, 24);
            this.btnLogin.TabIndex = 2;
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // frmMain
            // 
            this.ClientSize = new System.Drawing.Size(930, 740);
            this.Controls.Add(this.pnlLogin);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SMS Utility";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.pnlLogin.ResumeLayout(false);
            this.pnlLogin.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        public System.Windows.Forms.ToolStripMenuItem MFile;
        private System.Windows.Forms.ToolStripMenuItem mnuSaveConfig;
        private System.Windows.Forms.ToolStripMenuItem mnuOpenConfig;
        private System.Windows.Forms.ToolStripMenuItem MDevice;
        private System.Windows.Forms.ToolStripMenuItem mnuParam;
        private System.Windows.Forms.ToolStripMenuItem mnuParameters;
        private System.Windows.Forms.ToolStripMenuItem mnuTime;
        private System.Windows.Forms.ToolStripMenuItem mnuEvtMsg;
        private System.Windows.Forms.StatusStrip statusStrip1;
        public System.Windows.Forms.ToolStripStatusLabel tsplblCmdStatus;
        public System.Windows.Forms.ToolStripProgressBar tspMainProgress;
        private System.Windows.Forms.Panel pnlLogin;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.ComboBox cbPort;
        private System.Windows.Forms.Button btnLogin;
    }
}
