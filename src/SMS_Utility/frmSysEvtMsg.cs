using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SMS_Utility
{
    /// <summary>
    /// Lists the system event messages in the UI language: the table of that language is copied
    /// into frmMain.strCurSystemEvt, as a write to the unit does, and shown one event a row.
    /// </summary>
    public class frmSysEvtMsg : Form
    {
        private IContainer components;
        private ListBox lbSysEvtMsg;
        private Button btnOK;

        private frmMain MFrm;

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
            this.lbSysEvtMsg = new System.Windows.Forms.ListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbSysEvtMsg
            // 
            this.lbSysEvtMsg.Location = new System.Drawing.Point(12, 12);
            this.lbSysEvtMsg.Name = "lbSysEvtMsg";
            this.lbSysEvtMsg.Size = new System.Drawing.Size(360, 160);
            this.lbSysEvtMsg.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(297, 180);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // frmSysEvtMsg
            // 
            this.AcceptButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(384, 212);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lbSysEvtMsg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSysEvtMsg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "System Event Messages";
            this.Load += new System.EventHandler(this.frmSysEvtMsg_Load);
            this.ResumeLayout(false);
        }

        public frmSysEvtMsg(frmMain Mf)
        {
            InitializeComponent();
            MFrm = Mf;
        }

        private void frmSysEvtMsg_Load(object sender, EventArgs e)
        {
            string[] strSystemEvtMsg = frmMain.strSystemEvtMsg_EN;

            if (MFrm.strLanguage == "zh-CHT")
            {
                strSystemEvtMsg = frmMain.strSystemEvtMsg_CHT;
            }
            else if (MFrm.strLanguage == "zh-CHS")
            {
                strSystemEvtMsg = frmMain.strSystemEvtMsg_CHS;
            }
            // The English table is the default, so any UI language other than these two Chinese
            // codes shows English.
            for (int i = 0; i < frmMain.SystemEvtNum; i++)
            {
                // Just opening this dialog overwrites the shared static strCurSystemEvt.
                frmMain.strCurSystemEvt[i] = strSystemEvtMsg[i];
                lbSysEvtMsg.Items.Add(i + ": " + frmMain.strCurSystemEvt[i]);
            }
        }
    }
}
