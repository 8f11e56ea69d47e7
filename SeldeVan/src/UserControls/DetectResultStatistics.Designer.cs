namespace SeldeVan.UserControls
{
    partial class DetectResultStatistics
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.groupBoxResult = new System.Windows.Forms.GroupBox();
            this.labSummary = new System.Windows.Forms.Label();
            this.labResult = new System.Windows.Forms.Label();
            this.splitContainerDetail = new System.Windows.Forms.SplitContainer();
            this.groupRecords = new System.Windows.Forms.GroupBox();
            this.gridViewRecord = new System.Windows.Forms.DataGridView();
            this.colKeyName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPointZ1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPointZ2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPointZ3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPointZ4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMaxTitl = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.labOKTitle = new System.Windows.Forms.Label();
            this.labOK = new System.Windows.Forms.Label();
            this.labNGTitle = new System.Windows.Forms.Label();
            this.labNG = new System.Windows.Forms.Label();
            this.groupDetail = new System.Windows.Forms.GroupBox();
            this.propertyGridRoi = new System.Windows.Forms.PropertyGrid();
            this.contextMenus = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolMenuItemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panelSN = new System.Windows.Forms.Panel();
            this.labSN = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.labStepName = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).BeginInit();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            this.groupBoxResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerDetail)).BeginInit();
            this.splitContainerDetail.Panel1.SuspendLayout();
            this.splitContainerDetail.Panel2.SuspendLayout();
            this.splitContainerDetail.SuspendLayout();
            this.groupRecords.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewRecord)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.groupDetail.SuspendLayout();
            this.contextMenus.SuspendLayout();
            this.panelSN.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerMain.Location = new System.Drawing.Point(0, 0);
            this.splitContainerMain.Name = "splitContainerMain";
            this.splitContainerMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerMain.Panel1
            // 
            this.splitContainerMain.Panel1.Controls.Add(this.groupBoxResult);
            // 
            // splitContainerMain.Panel2
            // 
            this.splitContainerMain.Panel2.Controls.Add(this.splitContainerDetail);
            this.splitContainerMain.Size = new System.Drawing.Size(320, 644);
            this.splitContainerMain.SplitterDistance = 150;
            this.splitContainerMain.TabIndex = 5;
            // 
            // groupBoxResult
            // 
            this.groupBoxResult.Controls.Add(this.labSummary);
            this.groupBoxResult.Controls.Add(this.labResult);
            this.groupBoxResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxResult.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.groupBoxResult.Location = new System.Drawing.Point(0, 0);
            this.groupBoxResult.Name = "groupBoxResult";
            this.groupBoxResult.Size = new System.Drawing.Size(320, 150);
            this.groupBoxResult.TabIndex = 6;
            this.groupBoxResult.TabStop = false;
            this.groupBoxResult.Text = "检测统计";
            // 
            // labSummary
            // 
            this.labSummary.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labSummary.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labSummary.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labSummary.ForeColor = System.Drawing.Color.White;
            this.labSummary.Location = new System.Drawing.Point(3, 108);
            this.labSummary.Name = "labSummary";
            this.labSummary.Size = new System.Drawing.Size(314, 39);
            this.labSummary.TabIndex = 10;
            this.labSummary.Text = "产能:100| FAIL次数:21 | 良率:20.1%";
            this.labSummary.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labResult
            // 
            this.labResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labResult.BackColor = System.Drawing.Color.DarkGreen;
            this.labResult.Font = new System.Drawing.Font("黑体", 28F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labResult.Location = new System.Drawing.Point(55, 16);
            this.labResult.Name = "labResult";
            this.labResult.Size = new System.Drawing.Size(210, 83);
            this.labResult.TabIndex = 9;
            this.labResult.Text = "PASS";
            this.labResult.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // splitContainerDetail
            // 
            this.splitContainerDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerDetail.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainerDetail.Location = new System.Drawing.Point(0, 0);
            this.splitContainerDetail.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainerDetail.Name = "splitContainerDetail";
            this.splitContainerDetail.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerDetail.Panel1
            // 
            this.splitContainerDetail.Panel1.Controls.Add(this.groupRecords);
            // 
            // splitContainerDetail.Panel2
            // 
            this.splitContainerDetail.Panel2.Controls.Add(this.groupDetail);
            this.splitContainerDetail.Size = new System.Drawing.Size(320, 490);
            this.splitContainerDetail.SplitterDistance = 293;
            this.splitContainerDetail.SplitterWidth = 3;
            this.splitContainerDetail.TabIndex = 12;
            // 
            // groupRecords
            // 
            this.groupRecords.Controls.Add(this.gridViewRecord);
            this.groupRecords.Controls.Add(this.panelSN);
            this.groupRecords.Controls.Add(this.flowLayoutPanel1);
            this.groupRecords.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupRecords.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.groupRecords.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.groupRecords.Location = new System.Drawing.Point(0, 0);
            this.groupRecords.Name = "groupRecords";
            this.groupRecords.Size = new System.Drawing.Size(320, 293);
            this.groupRecords.TabIndex = 9;
            this.groupRecords.TabStop = false;
            this.groupRecords.Text = "按键列表";
            // 
            // gridViewRecord
            // 
            this.gridViewRecord.AllowUserToAddRows = false;
            this.gridViewRecord.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridViewRecord.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gridViewRecord.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridViewRecord.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colKeyName,
            this.colPointZ1,
            this.colPointZ2,
            this.colPointZ3,
            this.colPointZ4,
            this.colMaxTitl});
            this.gridViewRecord.ContextMenuStrip = this.contextMenus;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridViewRecord.DefaultCellStyle = dataGridViewCellStyle2;
            this.gridViewRecord.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridViewRecord.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.gridViewRecord.Location = new System.Drawing.Point(3, 17);
            this.gridViewRecord.Name = "gridViewRecord";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridViewRecord.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gridViewRecord.RowHeadersVisible = false;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.White;
            this.gridViewRecord.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.gridViewRecord.RowTemplate.Height = 23;
            this.gridViewRecord.Size = new System.Drawing.Size(314, 203);
            this.gridViewRecord.TabIndex = 10;
            // 
            // colKeyName
            // 
            this.colKeyName.DataPropertyName = "Name";
            this.colKeyName.HeaderText = "按键";
            this.colKeyName.Name = "colKeyName";
            this.colKeyName.ReadOnly = true;
            this.colKeyName.Width = 55;
            // 
            // colPointZ1
            // 
            this.colPointZ1.DataPropertyName = "Z1";
            dataGridViewCellStyle5.Format = "F4";
            this.colPointZ1.DefaultCellStyle = dataGridViewCellStyle5;
            this.colPointZ1.HeaderText = "左上";
            this.colPointZ1.Name = "colPointZ1";
            this.colPointZ1.ReadOnly = true;
            this.colPointZ1.Width = 60;
            // 
            // colPointZ2
            // 
            this.colPointZ2.DataPropertyName = "Z2";
            dataGridViewCellStyle6.Format = "F4";
            this.colPointZ2.DefaultCellStyle = dataGridViewCellStyle6;
            this.colPointZ2.HeaderText = "右上";
            this.colPointZ2.Name = "colPointZ2";
            this.colPointZ2.ReadOnly = true;
            this.colPointZ2.Width = 60;
            // 
            // colPointZ3
            // 
            this.colPointZ3.DataPropertyName = "Z3";
            dataGridViewCellStyle7.Format = "F4";
            this.colPointZ3.DefaultCellStyle = dataGridViewCellStyle7;
            this.colPointZ3.HeaderText = "右下";
            this.colPointZ3.Name = "colPointZ3";
            this.colPointZ3.ReadOnly = true;
            this.colPointZ3.Width = 60;
            // 
            // colPointZ4
            // 
            this.colPointZ4.DataPropertyName = "Z4";
            dataGridViewCellStyle8.Format = "F4";
            dataGridViewCellStyle8.NullValue = null;
            this.colPointZ4.DefaultCellStyle = dataGridViewCellStyle8;
            this.colPointZ4.HeaderText = "左下";
            this.colPointZ4.Name = "colPointZ4";
            this.colPointZ4.ReadOnly = true;
            this.colPointZ4.Width = 60;
            // 
            // colMaxTitl
            // 
            this.colMaxTitl.DataPropertyName = "MaxTilt";
            dataGridViewCellStyle9.Format = "F4";
            this.colMaxTitl.DefaultCellStyle = dataGridViewCellStyle9;
            this.colMaxTitl.HeaderText = "最大倾斜";
            this.colMaxTitl.Name = "colMaxTitl";
            this.colMaxTitl.ReadOnly = true;
            this.colMaxTitl.Width = 60;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flowLayoutPanel1.Controls.Add(this.labOKTitle);
            this.flowLayoutPanel1.Controls.Add(this.labOK);
            this.flowLayoutPanel1.Controls.Add(this.labNGTitle);
            this.flowLayoutPanel1.Controls.Add(this.labNG);
            this.flowLayoutPanel1.Controls.Add(this.labStepName);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 255);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(314, 35);
            this.flowLayoutPanel1.TabIndex = 8;
            // 
            // labOKTitle
            // 
            this.labOKTitle.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labOKTitle.ForeColor = System.Drawing.Color.Green;
            this.labOKTitle.Location = new System.Drawing.Point(3, 0);
            this.labOKTitle.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.labOKTitle.Name = "labOKTitle";
            this.labOKTitle.Size = new System.Drawing.Size(50, 34);
            this.labOKTitle.TabIndex = 0;
            this.labOKTitle.Text = "PASS:";
            this.labOKTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labOK
            // 
            this.labOK.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labOK.Location = new System.Drawing.Point(56, 0);
            this.labOK.Name = "labOK";
            this.labOK.Size = new System.Drawing.Size(39, 34);
            this.labOK.TabIndex = 1;
            this.labOK.Text = "0";
            this.labOK.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labNGTitle
            // 
            this.labNGTitle.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labNGTitle.ForeColor = System.Drawing.Color.Red;
            this.labNGTitle.Location = new System.Drawing.Point(101, 0);
            this.labNGTitle.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.labNGTitle.Name = "labNGTitle";
            this.labNGTitle.Size = new System.Drawing.Size(49, 34);
            this.labNGTitle.TabIndex = 2;
            this.labNGTitle.Text = "FAIL:";
            this.labNGTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labNG
            // 
            this.labNG.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labNG.Location = new System.Drawing.Point(153, 0);
            this.labNG.Name = "labNG";
            this.labNG.Size = new System.Drawing.Size(32, 34);
            this.labNG.TabIndex = 3;
            this.labNG.Text = "0";
            this.labNG.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupDetail
            // 
            this.groupDetail.Controls.Add(this.propertyGridRoi);
            this.groupDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupDetail.ForeColor = System.Drawing.Color.White;
            this.groupDetail.Location = new System.Drawing.Point(0, 0);
            this.groupDetail.Margin = new System.Windows.Forms.Padding(2);
            this.groupDetail.Name = "groupDetail";
            this.groupDetail.Padding = new System.Windows.Forms.Padding(2);
            this.groupDetail.Size = new System.Drawing.Size(320, 194);
            this.groupDetail.TabIndex = 11;
            this.groupDetail.TabStop = false;
            this.groupDetail.Text = "检测对象详情";
            // 
            // propertyGridRoi
            // 
            this.propertyGridRoi.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridRoi.Location = new System.Drawing.Point(2, 16);
            this.propertyGridRoi.Margin = new System.Windows.Forms.Padding(2);
            this.propertyGridRoi.Name = "propertyGridRoi";
            this.propertyGridRoi.Size = new System.Drawing.Size(316, 176);
            this.propertyGridRoi.TabIndex = 0;
            // 
            // contextMenus
            // 
            this.contextMenus.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.contextMenus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolMenuItemExport});
            this.contextMenus.Name = "contextMenuLogs";
            this.contextMenus.Size = new System.Drawing.Size(133, 26);
            // 
            // toolMenuItemExport
            // 
            this.toolMenuItemExport.Name = "toolMenuItemExport";
            this.toolMenuItemExport.Size = new System.Drawing.Size(132, 22);
            this.toolMenuItemExport.Text = "Export CSV";
            this.toolMenuItemExport.Click += new System.EventHandler(this.toolMenuItemExport_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(1, 26);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panelSN
            // 
            this.panelSN.Controls.Add(this.labSN);
            this.panelSN.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelSN.Location = new System.Drawing.Point(3, 220);
            this.panelSN.Name = "panelSN";
            this.panelSN.Size = new System.Drawing.Size(314, 35);
            this.panelSN.TabIndex = 11;
            // 
            // labSN
            // 
            this.labSN.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labSN.Location = new System.Drawing.Point(0, 0);
            this.labSN.Name = "labSN";
            this.labSN.Size = new System.Drawing.Size(314, 35);
            this.labSN.StateNormal.LongText.Color1 = System.Drawing.Color.White;
            this.labSN.StateNormal.LongText.Color2 = System.Drawing.Color.White;
            this.labSN.StateNormal.LongText.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.labSN.StateNormal.LongText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.labSN.StateNormal.ShortText.Color1 = System.Drawing.Color.DodgerBlue;
            this.labSN.StateNormal.ShortText.Color2 = System.Drawing.Color.DodgerBlue;
            this.labSN.StateNormal.ShortText.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labSN.TabIndex = 0;
            this.labSN.Values.Text = "SN:";
            // 
            // labStepName
            // 
            this.labStepName.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labStepName.ForeColor = System.Drawing.Color.DodgerBlue;
            this.labStepName.Location = new System.Drawing.Point(191, 0);
            this.labStepName.Name = "labStepName";
            this.labStepName.Size = new System.Drawing.Size(115, 34);
            this.labStepName.TabIndex = 1;
            this.labStepName.Text = "3D正向扫描";
            this.labStepName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DetectResultStatistics
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.Controls.Add(this.splitContainerMain);
            this.Name = "DetectResultStatistics";
            this.Size = new System.Drawing.Size(320, 644);
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).EndInit();
            this.splitContainerMain.ResumeLayout(false);
            this.groupBoxResult.ResumeLayout(false);
            this.splitContainerDetail.Panel1.ResumeLayout(false);
            this.splitContainerDetail.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerDetail)).EndInit();
            this.splitContainerDetail.ResumeLayout(false);
            this.groupRecords.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridViewRecord)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.groupDetail.ResumeLayout(false);
            this.contextMenus.ResumeLayout(false);
            this.panelSN.ResumeLayout(false);
            this.panelSN.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainerMain;
        private System.Windows.Forms.GroupBox groupBoxResult;
        private System.Windows.Forms.Label labResult;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label labOKTitle;
        private System.Windows.Forms.Label labOK;
        private System.Windows.Forms.GroupBox groupRecords;
        private System.Windows.Forms.Label labNGTitle;
        private System.Windows.Forms.Label labNG;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label labSummary;
        private System.Windows.Forms.SplitContainer splitContainerDetail;
        private System.Windows.Forms.GroupBox groupDetail;
        private System.Windows.Forms.PropertyGrid propertyGridRoi;
        private System.Windows.Forms.ContextMenuStrip contextMenus;
        private System.Windows.Forms.ToolStripMenuItem toolMenuItemExport;
        private System.Windows.Forms.DataGridView gridViewRecord;
        private System.Windows.Forms.DataGridViewTextBoxColumn colKeyName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPointZ1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPointZ2;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPointZ3;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPointZ4;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMaxTitl;
        private System.Windows.Forms.Panel panelSN;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel labSN;
        private System.Windows.Forms.Label labStepName;
    }
}
