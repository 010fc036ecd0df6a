/*
 * Edits the event message stored for one DI number in the shared static frmMain.EvtMsg array. The
 * constructor sets the UI culture from the main form's language, then keeps the DI number and the
 * maximum message length. Load fills the boxes from the array entry. TextChanged keeps the
 * remaining-characters count and cuts text to the limit. OK writes the entry back, while Cancel
 * closes without changing it.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace SMS_Utility
{
    public class frmEvtMsg : Form
    {
        private IContainer components;
        private Label label1;
        private TextBox txtDINumber;
        private TextBox txtEvtMsg;
        private Button btnOK;
        private Button btnCencel;
        private Label label3;
        private TextBox txtEventID;
        private TextBox lblLen;
        private CheckBox checkBox1;
        private Label label2;

        private frmMain MFrm;
        private int iDINo;
        private int iMaxEvtLen;

        private System.Resources.ResourceManager rm;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEvtMsg));
            this.label1 = new System.Windows.Forms.Label();
            this.txtDINumber = new System.Windows.Forms.TextBox();
            this.txtEvtMsg = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCencel = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.txtEventID = new System.Windows.Forms.TextBox();
            this.lblLen = new System.Windows.Forms.TextBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtDINumber
            // 
            this.txtDINumber.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.txtDINumber.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.txtDINumber, "txtDINumber");
            this.txtDINumber.Name = "txtDINumber";
            this.txtDINumber.ReadOnly = true;
            this.txtDINumber.TabStop = false;
            // 
            // txtEvtMsg
            // 
            resources.ApplyResources(this.txtEvtMsg, "txtEvtMsg");
            this.txtEvtMsg.Name = "txtEvtMsg";
            this.txtEvtMsg.TextChanged += new System.EventHandler(this.txtEvtMsg_TextChanged);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCencel
            // 
            resources.ApplyResources(this.btnCencel, "btnCencel");
            this.btnCencel.Name = "btnCencel";
            this.btnCencel.UseVisualStyleBackColor = true;
            this.btnCencel.Click += new System.EventHandler(this.btnCencel_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // txtEventID
            // 
            this.txtEventID.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.txtEventID.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.txtEventID, "txtEventID");
            this.txtEventID.Name = "txtEventID";
            this.txtEventID.ReadOnly = true;
            this.txtEventID.TabStop = false;
            // 
            // lblLen
            // 
            this.lblLen.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblLen.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.lblLen, "lblLen");
            this.lblLen.Name = "lblLen";
            this.lblLen.ReadOnly = true;
            this.lblLen.TabStop = false;
            // 
            // checkBox1
            // 
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // frmEvtMsg
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.lblLen);
            this.Controls.Add(this.txtEventID);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnCencel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtEvtMsg);
            this.Controls.Add(this.txtDINumber);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "frmEvtMsg";
            this.Load += new System.EventHandler(this.frmEvtMsg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public frmEvtMsg(frmMain Mf, int DINumber, int iLen)
        {
            // The culture is set before InitializeComponent so that ApplyResources loads the
            // localized control resources.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Mf.strLanguage);
            InitializeComponent();
            rm = new ResourceManager("SMS_Utility.Properties.Resources", Assembly.GetExecutingAssembly());
            MFrm = Mf;
            iDINo = DINumber;
            iMaxEvtLen = iLen;
        }

        private void frmEvtMsg_Load(object sender, EventArgs e)
        {
            txtDINumber.Text = iDINo.ToString();
            // The event slot is the DI number plus SystemEvtNum (6), e.g. DI 2 edits EvtMsg[8]; the
            // save path uses the same offset.
            txtEventID.Text = Convert.ToString(iDINo + frmMain.SystemEvtNum);
            // The "(-CLR)" marker is shown as an empty box, so the user never edits the marker
            // itself.
            txtEvtMsg.Text = (frmMain.EvtMsg[iDINo + frmMain.SystemEvtNum].cMessage == "(-CLR)") ? "" : frmMain.EvtMsg[iDINo + frmMain.SystemEvtNum].cMessage;

            // This is the number of characters left, e.g. a limit of 32 with a 5-character message
            // shows 27.
            lblLen.Text = Convert.ToString(iMaxEvtLen - txtEvtMsg.Text.Length);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtEvtMsg.Text.Length > iMaxEvtLen)
            {
                string strTmp = rm.GetString("strEvtLess");
                MessageBox.Show(strTmp + iMaxEvtLen + " !!");
                return;
            }

            // Each save stamps the entry with its own slot number and type 0x01.
            frmMain.EvtMsg[iDINo + frmMain.SystemEvtNum].bEvtNum = Convert.ToUInt32(iDINo + frmMain.SystemEvtNum);
            frmMain.EvtMsg[iDINo + frmMain.SystemEvtNum].bType = 0x01;
            // Empty text is stored as "(-CLR)", the same marker that Load turns back into an empty
            // box.
            if (txtEvtMsg.Text == "")
            {
                frmMain.EvtMsg[iDINo + frmMain.SystemEvtNum].cMessage = "(-CLR)";
            }
            else
            {
                frmMain.EvtMsg[iDINo + frmMain.SystemEvtNum].cMessage = txtEvtMsg.Text;
            }
            this.Close();
        }

        private void btnCencel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void txtEvtMsg_TextChanged(object sender, EventArgs e)
        {
            // The count is taken before truncation, so pasting 35 characters with a limit of 32
            // shows -3 at first. Setting Text to the cut string raises TextChanged again, which
            // then shows 0.
            lblLen.Text = Convert.ToString(iMaxEvtLen - txtEvtMsg.Text.Length);

            if (txtEvtMsg.Text.Length > iMaxEvtLen)
            {
                txtEvtMsg.Text = txtEvtMsg.Text.Substring(0, iMaxEvtLen);
            }
        }
    }
}
