namespace SMS_Utility
{
    partial class frmParam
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Main Parameters");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("DI 0");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("DI 1");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("DI 2");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("AI 0");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("AI 1");
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("AI 2");
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("AI 3");
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("AI 4");
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("AI 5");
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("AI 6");
            System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("AI 7");
            System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("Local IO Parameters", new System.Windows.Forms.TreeNode[] {
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5,
            treeNode6,
            treeNode7,
            treeNode8,
            treeNode9,
            treeNode10,
            treeNode11,
            treeNode12});
            System.Windows.Forms.TreeNode treeNode14 = new System.Windows.Forms.TreeNode("Modbus Parameters");
            System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("Device Status");
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmParam));
            this.tvMember = new System.Windows.Forms.TreeView();
            this.dgvParam = new System.Windows.Forms.DataGridView();
            this.col1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gbDetail = new System.Windows.Forms.GroupBox();
            this.txtDetailMsg = new System.Windows.Forms.TextBox();
            this.btnDownLoad = new System.Windows.Forms.Button();
            this.btnUpLoad = new System.Windows.Forms.Button();
            this.tSaveData = new System.Windows.Forms.Timer(this.components);
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvParam)).BeginInit();
            this.gbDetail.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvMember
            // 
            this.tvMember.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tvMember.Location = new System.Drawing.Point(-1, 52);
            this.tvMember.Name = "tvMember";
            treeNode1.Name = "nMainParam";
            treeNode1.Text = "Main Parameters";
            treeNode2.Name = "nDI0";
            treeNode2.Text = "DI 0";
            treeNode3.Name = "nDI1";
            treeNode3.Text = "DI 1";
            treeNode4.Name = "nDI2";
            treeNode4.Text = "DI 2";
            treeNode5.Name = "nAI0";
            treeNode5.Text = "AI 0";
            treeNode6.Name = "nAI1";
            treeNode6.Text = "AI 1";
            treeNode7.Name = "nAI2";
            treeNode7.Text = "AI 2";
            treeNode8.Name = "nAI3";
            treeNode8.Text = "AI 3";
            treeNode9.Name = "nAI4";
            treeNode9.Text = "AI 4";
            treeNode10.Name = "nAI5";
            treeNode10.Text = "AI 5";
            treeNode11.Name = "nAI6";
            treeNode11.Text = "AI 6";
            treeNode12.Name = "nAI7";
            treeNode12.Text = "AI 7";
            treeNode13.Name = "nLocalIO";
            treeNode13.Text = "Local IO Parameters";
            treeNode14.Name = "nModbusParam";
            treeNode14.Text = "Modbus Parameters";
            treeNode15.Name = "nDeviceStatus";
            treeNode15.Text = "Device Status";
            this.tvMember.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode13,
            treeNode14,
            treeNode15});
            this.tvMember.Size = new System.Drawing.Size(280, 443);
            this.tvMember.TabIndex = 0;
            this.tvMember.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvMember_AfterSelect);
            // 
            // dgvParam
            // 
            this.dgvParam.AllowUserToAddRows = false;
            this.dgvParam.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvParam.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvParam.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvParam.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvParam.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.col1,
            this.col2,
            this.col3});
            this.dgvParam.Cursor = System.Windows.Forms.Cursors.Default;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvParam.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvParam.GridColor = System.Drawing.SystemColors.Control;
            this.dgvParam.Location = new System.Drawing.Point(277, 52);
            this.dgvParam.MultiSelect = false;
            this.dgvParam.Name = "dgvParam";
            this.dgvParam.RowHeadersVisible = false;
            this.dgvParam.RowTemplate.Height = 25;
            this.dgvParam.Size = new System.Drawing.Size(642, 443);
            this.dgvParam.TabIndex = 1;
            this.dgvParam.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvParam_CellValueChanged);
            this.dgvParam.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvParam_CellClick);
            this.dgvParam.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvParam_CellEnter);
            this.dgvParam.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvParam_CellContentClick);
            // 
            // col1
            // 
            this.col1.HeaderText = "Parameter";
            this.col1.Name = "col1";
            this.col1.ReadOnly = true;
            this.col1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // col2
            // 
            this.col2.HeaderText = "Value";
            this.col2.Name = "col2";
            this.col2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // col3
            // 
            this.col3.HeaderText = "Message";
            this.col3.Name = "col3";
            this.col3.ReadOnly = true;
            this.col3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.col3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // gbDetail
            // 
            this.gbDetail.Controls.Add(this.txtDetailMsg);
            this.gbDetail.Location = new System.Drawing.Point(12, 501);
            this.gbDetail.Name = "gbDetail";
            this.gbDetail.Size = new System.Drawing.Size(894, 121);
            this.gbDetail.TabIndex = 2;
            this.gbDetail.TabStop = false;
            this.gbDetail.Text = "Detailed Message";
            // 
            // txtDetailMsg
            // 
            this.txtDetailMsg.BackColor = System.Drawing.Color.White;
            this.txtDetailMsg.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDetailMsg.Location = new System.Drawing.Point(6, 15);
            this.txtDetailMsg.Multiline = true;
            this.txtDetailMsg.Name = "txtDetailMsg";
            this.txtDetailMsg.ReadOnly = true;
            this.txtDetailMsg.Size = new System.Drawing.Size(882, 100);
            this.txtDetailMsg.TabIndex = 0;
            // 
            // btnDownLoad
            // 
            this.btnDownLoad.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.btnDownLoad.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnDownLoad.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDownLoad.Font = new System.Drawing.Font("PMingLiU", 12F);
            this.btnDownLoad.Image = ((System.Drawing.Image)(resources.GetObject("btnDownLoad.Image")));
            this.btnDownLoad.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDownLoad.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnDownLoad.Location = new System.Drawing.Point(717, 11);
            this.btnDownLoad.Name = "btnDownLoad";
            this.btnDownLoad.Size = new System.Drawing.Size(144, 35);
            this.btnDownLoad.TabIndex = 31;
            this.btnDownLoad.Text = "Write to Device";
            this.btnDownLoad.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDownLoad.UseVisualStyleBackColor = false;
            this.btnDownLoad.Click += new System.EventHandler(this.btnDownLoad_Click);
            // 
            // btnUpLoad
            // 
            this.btnUpLoad.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.btnUpLoad.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnUpLoad.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnUpLoad.Font = new System.Drawing.Font("PMingLiU", 12F);
            this.btnUpLoad.Image = ((System.Drawing.Image)(resources.GetObject("btnUpLoad.Image")));
            this.btnUpLoad.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnUpLoad.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnUpLoad.Location = new System.Drawing.Point(553, 11);
            this.btnUpLoad.Name = "btnUpLoad";
            this.btnUpLoad.Size = new System.Drawing.Size(163, 35);
            this.btnUpLoad.TabIndex = 30;
            this.btnUpLoad.Text = "Read From Device";
            this.btnUpLoad.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnUpLoad.UseVisualStyleBackColor = false;
            this.btnUpLoad.Click += new System.EventHandler(this.btnUpLoad_Click);
            // 
            // tSaveData
            // 
            this.tSaveData.Tick += new System.EventHandler(this.tSaveData_Tick);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.btnClose.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnClose.Location = new System.Drawing.Point(863, 12);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(52, 34);
            this.btnClose.TabIndex = 32;
            this.btnClose.Text = "Exit";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmParam
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(924, 634);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnDownLoad);
            this.Controls.Add(this.btnUpLoad);
            this.Controls.Add(this.gbDetail);
            this.Controls.Add(this.dgvParam);
            this.Controls.Add(this.tvMember);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmParam";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Device Parameters";
            this.Load += new System.EventHandler(this.frmParam_Load);
            this.Shown += new System.EventHandler(this.frmParam_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmParam_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmParam_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dgvParam)).EndInit();
            this.gbDetail.ResumeLayout(false);
            this.gbDetail.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TreeView tvMember;
        private System.Windows.Forms.DataGridView dgvParam;
        private System.Windows.Forms.GroupBox gbDetail;
        private System.Windows.Forms.TextBox txtDetailMsg;
        private System.Windows.Forms.Button btnDownLoad;
        private System.Windows.Forms.Button btnUpLoad;
        private System.Windows.Forms.Timer tSaveData;
        private System.Windows.Forms.DataGridViewTextBoxColumn col1;
        private System.Windows.Forms.DataGridViewTextBoxColumn col2;
        private System.Windows.Forms.DataGridViewTextBoxColumn col3;
        private System.Windows.Forms.Button btnClose;
    }
}
