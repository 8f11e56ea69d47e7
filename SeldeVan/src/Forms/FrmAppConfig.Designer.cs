namespace SeldeVan.Forms
{
    partial class FrmAppConfig
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAppConfig));
            this.btnSave = new System.Windows.Forms.Button();
            this.txtLMIIpAddr = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.txtLMIPort = new System.Windows.Forms.NumericUpDown();
            this.KeepHistoryResultCount = new System.Windows.Forms.NumericUpDown();
            this.label22 = new System.Windows.Forms.Label();
            this.IsSaveResultImage = new System.Windows.Forms.CheckBox();
            this.label17 = new System.Windows.Forms.Label();
            this.ChkIsSaveRawImage = new System.Windows.Forms.CheckBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.splitContainerIO = new System.Windows.Forms.SplitContainer();
            this.groupBoxInput = new System.Windows.Forms.GroupBox();
            this.gridInputView = new System.Windows.Forms.DataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPort = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLevel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDuration = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colInputEventType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colInputMonitor = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.panelInput = new System.Windows.Forms.Panel();
            this.labInputDelete = new System.Windows.Forms.Label();
            this.labInputAdd = new System.Windows.Forms.Label();
            this.groupBoxOutput = new System.Windows.Forms.GroupBox();
            this.gridOutputView = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOutputEventType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colOutputMonitor = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.panelOutput = new System.Windows.Forms.Panel();
            this.labOutputDelete = new System.Windows.Forms.Label();
            this.labOutputAdd = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cmbIOBrand = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.txtRawImageSaveDays = new System.Windows.Forms.NumericUpDown();
            this.txtDiskUsagePercent = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtSaveResultMinNumber = new System.Windows.Forms.NumericUpDown();
            this.tabControlMain = new System.Windows.Forms.TabControl();
            this.tabPageBase = new System.Windows.Forms.TabPage();
            this.groupBoxResolution = new System.Windows.Forms.GroupBox();
            this.txtYSolution = new System.Windows.Forms.NumericUpDown();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.txtXSolution = new System.Windows.Forms.NumericUpDown();
            this.label21 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.groupBoxSpace = new System.Windows.Forms.GroupBox();
            this.txtKeySpaceMatchName = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.txtKeySpaceMinWidth = new System.Windows.Forms.NumericUpDown();
            this.label23 = new System.Windows.Forms.Label();
            this.groupBoxPassword = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.txtAdminPwd = new System.Windows.Forms.TextBox();
            this.txtLoginTimeout = new System.Windows.Forms.NumericUpDown();
            this.label28 = new System.Windows.Forms.Label();
            this.groupBoxLmi = new System.Windows.Forms.GroupBox();
            this.label29 = new System.Windows.Forms.Label();
            this.txtLmiStartSleepMilliseconds = new System.Windows.Forms.NumericUpDown();
            this.label30 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtLmiInitSleepMilliseconds = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBoxSummaryFIle = new System.Windows.Forms.GroupBox();
            this.cmbSummaryExtension = new System.Windows.Forms.ComboBox();
            this.label27 = new System.Windows.Forms.Label();
            this.btnSummaryFolder = new System.Windows.Forms.Button();
            this.txtSummaryFolder = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.chkEnableSummarySave = new System.Windows.Forms.CheckBox();
            this.groupBoxResult = new System.Windows.Forms.GroupBox();
            this.tabPageIO = new System.Windows.Forms.TabPage();
            this.tabPageUpload = new System.Windows.Forms.TabPage();
            this.txtNGCount = new System.Windows.Forms.NumericUpDown();
            this.label31 = new System.Windows.Forms.Label();
            this.txtFileExtension = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.btnBrowser = new System.Windows.Forms.Button();
            this.txtShopFloorFolder = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txtResultNG = new System.Windows.Forms.TextBox();
            this.txtResultOK = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtUserNumber = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtLineName = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtMachineModel = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtMachineName = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.chkEnableShopFloor = new System.Windows.Forms.CheckBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnAcceleratorExe = new System.Windows.Forms.Button();
            this.txtAcceleratorExe = new System.Windows.Forms.TextBox();
            this.label32 = new System.Windows.Forms.Label();
            this.chkEnableAccelerator = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.txtLMIPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.KeepHistoryResultCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerIO)).BeginInit();
            this.splitContainerIO.Panel1.SuspendLayout();
            this.splitContainerIO.Panel2.SuspendLayout();
            this.splitContainerIO.SuspendLayout();
            this.groupBoxInput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridInputView)).BeginInit();
            this.panelInput.SuspendLayout();
            this.groupBoxOutput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridOutputView)).BeginInit();
            this.panelOutput.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRawImageSaveDays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDiskUsagePercent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSaveResultMinNumber)).BeginInit();
            this.tabControlMain.SuspendLayout();
            this.tabPageBase.SuspendLayout();
            this.groupBoxResolution.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtYSolution)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtXSolution)).BeginInit();
            this.groupBoxSpace.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtKeySpaceMinWidth)).BeginInit();
            this.groupBoxPassword.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLoginTimeout)).BeginInit();
            this.groupBoxLmi.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLmiStartSleepMilliseconds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLmiInitSleepMilliseconds)).BeginInit();
            this.groupBoxSummaryFIle.SuspendLayout();
            this.groupBoxResult.SuspendLayout();
            this.tabPageIO.SuspendLayout();
            this.tabPageUpload.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNGCount)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.BackColor = System.Drawing.Color.Brown;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.Location = new System.Drawing.Point(240, 3);
            this.btnSave.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(204, 45);
            this.btnSave.TabIndex = 7;
            this.btnSave.Text = "保存配置";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // txtLMIIpAddr
            // 
            this.txtLMIIpAddr.Location = new System.Drawing.Point(96, 23);
            this.txtLMIIpAddr.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtLMIIpAddr.Name = "txtLMIIpAddr";
            this.txtLMIIpAddr.Size = new System.Drawing.Size(91, 21);
            this.txtLMIIpAddr.TabIndex = 31;
            this.txtLMIIpAddr.Text = "192.168.1.10";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(15, 28);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(71, 12);
            this.label20.TabIndex = 30;
            this.label20.Text = "LMI链接配置";
            // 
            // txtLMIPort
            // 
            this.txtLMIPort.Location = new System.Drawing.Point(199, 23);
            this.txtLMIPort.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtLMIPort.Maximum = new decimal(new int[] {
            63550,
            0,
            0,
            0});
            this.txtLMIPort.Name = "txtLMIPort";
            this.txtLMIPort.Size = new System.Drawing.Size(45, 21);
            this.txtLMIPort.TabIndex = 29;
            this.txtLMIPort.Value = new decimal(new int[] {
            520,
            0,
            0,
            0});
            // 
            // KeepHistoryResultCount
            // 
            this.KeepHistoryResultCount.Location = new System.Drawing.Point(123, 26);
            this.KeepHistoryResultCount.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.KeepHistoryResultCount.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.KeepHistoryResultCount.Name = "KeepHistoryResultCount";
            this.KeepHistoryResultCount.Size = new System.Drawing.Size(104, 21);
            this.KeepHistoryResultCount.TabIndex = 24;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(10, 30);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(101, 12);
            this.label22.TabIndex = 23;
            this.label22.Text = "缓存检测结果数量";
            // 
            // IsSaveResultImage
            // 
            this.IsSaveResultImage.AutoSize = true;
            this.IsSaveResultImage.Location = new System.Drawing.Point(365, 27);
            this.IsSaveResultImage.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.IsSaveResultImage.Name = "IsSaveResultImage";
            this.IsSaveResultImage.Size = new System.Drawing.Size(144, 16);
            this.IsSaveResultImage.TabIndex = 22;
            this.IsSaveResultImage.Text = "是否保存检测结果图像";
            this.IsSaveResultImage.UseVisualStyleBackColor = true;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(10, 58);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(101, 12);
            this.label17.TabIndex = 18;
            this.label17.Text = "检测结果保存天数";
            // 
            // ChkIsSaveRawImage
            // 
            this.ChkIsSaveRawImage.AutoSize = true;
            this.ChkIsSaveRawImage.Location = new System.Drawing.Point(248, 27);
            this.ChkIsSaveRawImage.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ChkIsSaveRawImage.Name = "ChkIsSaveRawImage";
            this.ChkIsSaveRawImage.Size = new System.Drawing.Size(96, 16);
            this.ChkIsSaveRawImage.TabIndex = 17;
            this.ChkIsSaveRawImage.Text = "是否保存源图";
            this.ChkIsSaveRawImage.UseVisualStyleBackColor = true;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // splitContainerIO
            // 
            this.splitContainerIO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerIO.Location = new System.Drawing.Point(3, 49);
            this.splitContainerIO.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.splitContainerIO.Name = "splitContainerIO";
            this.splitContainerIO.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerIO.Panel1
            // 
            this.splitContainerIO.Panel1.Controls.Add(this.groupBoxInput);
            // 
            // splitContainerIO.Panel2
            // 
            this.splitContainerIO.Panel2.Controls.Add(this.groupBoxOutput);
            this.splitContainerIO.Size = new System.Drawing.Size(705, 530);
            this.splitContainerIO.SplitterDistance = 274;
            this.splitContainerIO.SplitterWidth = 3;
            this.splitContainerIO.TabIndex = 35;
            // 
            // groupBoxInput
            // 
            this.groupBoxInput.Controls.Add(this.gridInputView);
            this.groupBoxInput.Controls.Add(this.panelInput);
            this.groupBoxInput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxInput.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.groupBoxInput.ForeColor = System.Drawing.Color.Black;
            this.groupBoxInput.Location = new System.Drawing.Point(0, 0);
            this.groupBoxInput.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBoxInput.Name = "groupBoxInput";
            this.groupBoxInput.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBoxInput.Size = new System.Drawing.Size(705, 274);
            this.groupBoxInput.TabIndex = 33;
            this.groupBoxInput.TabStop = false;
            this.groupBoxInput.Text = "输入IO";
            // 
            // gridInputView
            // 
            this.gridInputView.AllowUserToAddRows = false;
            this.gridInputView.AllowUserToDeleteRows = false;
            this.gridInputView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gridInputView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridInputView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colPort,
            this.colLevel,
            this.colDuration,
            this.colInputEventType,
            this.colInputMonitor});
            this.gridInputView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridInputView.Location = new System.Drawing.Point(3, 43);
            this.gridInputView.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            this.gridInputView.Name = "gridInputView";
            this.gridInputView.RowHeadersVisible = false;
            this.gridInputView.RowHeadersWidth = 62;
            this.gridInputView.RowTemplate.Height = 30;
            this.gridInputView.Size = new System.Drawing.Size(699, 229);
            this.gridInputView.TabIndex = 0;
            // 
            // colName
            // 
            this.colName.DataPropertyName = "Name";
            this.colName.HeaderText = "名称";
            this.colName.MinimumWidth = 8;
            this.colName.Name = "colName";
            // 
            // colPort
            // 
            this.colPort.DataPropertyName = "Port";
            this.colPort.HeaderText = "端口号";
            this.colPort.MinimumWidth = 8;
            this.colPort.Name = "colPort";
            this.colPort.ToolTipText = "端口号从0开始";
            // 
            // colLevel
            // 
            this.colLevel.DataPropertyName = "Level";
            this.colLevel.HeaderText = "触发电平";
            this.colLevel.MinimumWidth = 8;
            this.colLevel.Name = "colLevel";
            // 
            // colDuration
            // 
            this.colDuration.DataPropertyName = "Duration";
            this.colDuration.HeaderText = "脉冲时长";
            this.colDuration.MinimumWidth = 8;
            this.colDuration.Name = "colDuration";
            // 
            // colInputEventType
            // 
            this.colInputEventType.DataPropertyName = "EventType";
            this.colInputEventType.HeaderText = "触发事件";
            this.colInputEventType.MinimumWidth = 8;
            this.colInputEventType.Name = "colInputEventType";
            // 
            // colInputMonitor
            // 
            this.colInputMonitor.DataPropertyName = "MonitorMode";
            this.colInputMonitor.HeaderText = "监听模式";
            this.colInputMonitor.MinimumWidth = 8;
            this.colInputMonitor.Name = "colInputMonitor";
            // 
            // panelInput
            // 
            this.panelInput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelInput.Controls.Add(this.labInputDelete);
            this.panelInput.Controls.Add(this.labInputAdd);
            this.panelInput.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelInput.Location = new System.Drawing.Point(3, 16);
            this.panelInput.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            this.panelInput.Name = "panelInput";
            this.panelInput.Size = new System.Drawing.Size(699, 27);
            this.panelInput.TabIndex = 1;
            // 
            // labInputDelete
            // 
            this.labInputDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labInputDelete.Image = global::SeldeVan.Properties.Resources.icon_roundreduce;
            this.labInputDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labInputDelete.Location = new System.Drawing.Point(636, 3);
            this.labInputDelete.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labInputDelete.Name = "labInputDelete";
            this.labInputDelete.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labInputDelete.Size = new System.Drawing.Size(54, 20);
            this.labInputDelete.TabIndex = 10;
            this.labInputDelete.Text = "删除";
            this.labInputDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labInputDelete.Click += new System.EventHandler(this.labInputDelete_Click);
            // 
            // labInputAdd
            // 
            this.labInputAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labInputAdd.Image = global::SeldeVan.Properties.Resources.icon_roundadd;
            this.labInputAdd.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labInputAdd.Location = new System.Drawing.Point(576, 3);
            this.labInputAdd.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labInputAdd.Name = "labInputAdd";
            this.labInputAdd.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labInputAdd.Size = new System.Drawing.Size(54, 20);
            this.labInputAdd.TabIndex = 9;
            this.labInputAdd.Text = "添加";
            this.labInputAdd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labInputAdd.Click += new System.EventHandler(this.labInputAdd_Click);
            // 
            // groupBoxOutput
            // 
            this.groupBoxOutput.Controls.Add(this.gridOutputView);
            this.groupBoxOutput.Controls.Add(this.panelOutput);
            this.groupBoxOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxOutput.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.groupBoxOutput.ForeColor = System.Drawing.Color.Black;
            this.groupBoxOutput.Location = new System.Drawing.Point(0, 0);
            this.groupBoxOutput.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBoxOutput.Name = "groupBoxOutput";
            this.groupBoxOutput.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBoxOutput.Size = new System.Drawing.Size(705, 253);
            this.groupBoxOutput.TabIndex = 34;
            this.groupBoxOutput.TabStop = false;
            this.groupBoxOutput.Text = "输出IO";
            // 
            // gridOutputView
            // 
            this.gridOutputView.AllowUserToAddRows = false;
            this.gridOutputView.AllowUserToDeleteRows = false;
            this.gridOutputView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridOutputView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gridOutputView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridOutputView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn4,
            this.colOutputEventType,
            this.colOutputMonitor});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridOutputView.DefaultCellStyle = dataGridViewCellStyle2;
            this.gridOutputView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridOutputView.Location = new System.Drawing.Point(3, 43);
            this.gridOutputView.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            this.gridOutputView.Name = "gridOutputView";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridOutputView.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gridOutputView.RowHeadersVisible = false;
            this.gridOutputView.RowHeadersWidth = 62;
            this.gridOutputView.RowTemplate.Height = 30;
            this.gridOutputView.Size = new System.Drawing.Size(699, 208);
            this.gridOutputView.TabIndex = 3;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "Name";
            this.dataGridViewTextBoxColumn1.HeaderText = "名称";
            this.dataGridViewTextBoxColumn1.MinimumWidth = 8;
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "Port";
            this.dataGridViewTextBoxColumn2.HeaderText = "端口号";
            this.dataGridViewTextBoxColumn2.MinimumWidth = 8;
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ToolTipText = "端口号从0开始";
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "Level";
            this.dataGridViewTextBoxColumn3.HeaderText = "触发电平";
            this.dataGridViewTextBoxColumn3.MinimumWidth = 8;
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = "Duration";
            this.dataGridViewTextBoxColumn4.HeaderText = "脉冲时长";
            this.dataGridViewTextBoxColumn4.MinimumWidth = 8;
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            // 
            // colOutputEventType
            // 
            this.colOutputEventType.DataPropertyName = "EventType";
            this.colOutputEventType.HeaderText = "触发事件";
            this.colOutputEventType.MinimumWidth = 8;
            this.colOutputEventType.Name = "colOutputEventType";
            // 
            // colOutputMonitor
            // 
            this.colOutputMonitor.DataPropertyName = "MonitorMode";
            this.colOutputMonitor.HeaderText = "监听模式";
            this.colOutputMonitor.MinimumWidth = 8;
            this.colOutputMonitor.Name = "colOutputMonitor";
            // 
            // panelOutput
            // 
            this.panelOutput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelOutput.Controls.Add(this.labOutputDelete);
            this.panelOutput.Controls.Add(this.labOutputAdd);
            this.panelOutput.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelOutput.Location = new System.Drawing.Point(3, 16);
            this.panelOutput.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            this.panelOutput.Name = "panelOutput";
            this.panelOutput.Size = new System.Drawing.Size(699, 27);
            this.panelOutput.TabIndex = 2;
            // 
            // labOutputDelete
            // 
            this.labOutputDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labOutputDelete.Image = global::SeldeVan.Properties.Resources.icon_roundreduce;
            this.labOutputDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labOutputDelete.Location = new System.Drawing.Point(636, 3);
            this.labOutputDelete.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labOutputDelete.Name = "labOutputDelete";
            this.labOutputDelete.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labOutputDelete.Size = new System.Drawing.Size(54, 20);
            this.labOutputDelete.TabIndex = 10;
            this.labOutputDelete.Text = "删除";
            this.labOutputDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labOutputDelete.Click += new System.EventHandler(this.labOutputDelete_Click);
            // 
            // labOutputAdd
            // 
            this.labOutputAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labOutputAdd.Image = global::SeldeVan.Properties.Resources.icon_roundadd;
            this.labOutputAdd.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labOutputAdd.Location = new System.Drawing.Point(576, 3);
            this.labOutputAdd.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labOutputAdd.Name = "labOutputAdd";
            this.labOutputAdd.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labOutputAdd.Size = new System.Drawing.Size(54, 20);
            this.labOutputAdd.TabIndex = 9;
            this.labOutputAdd.Text = "添加";
            this.labOutputAdd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labOutputAdd.Click += new System.EventHandler(this.labOutputAdd_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cmbIOBrand);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panel2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.panel2.Size = new System.Drawing.Size(705, 46);
            this.panel2.TabIndex = 0;
            // 
            // cmbIOBrand
            // 
            this.cmbIOBrand.FormattingEnabled = true;
            this.cmbIOBrand.Location = new System.Drawing.Point(84, 13);
            this.cmbIOBrand.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmbIOBrand.Name = "cmbIOBrand";
            this.cmbIOBrand.Size = new System.Drawing.Size(277, 20);
            this.cmbIOBrand.TabIndex = 32;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 31;
            this.label1.Text = "IO卡类型";
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnSave);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(5, 613);
            this.pnlBottom.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(719, 52);
            this.pnlBottom.TabIndex = 12;
            // 
            // txtRawImageSaveDays
            // 
            this.txtRawImageSaveDays.Location = new System.Drawing.Point(123, 54);
            this.txtRawImageSaveDays.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtRawImageSaveDays.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.txtRawImageSaveDays.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.txtRawImageSaveDays.Name = "txtRawImageSaveDays";
            this.txtRawImageSaveDays.Size = new System.Drawing.Size(105, 21);
            this.txtRawImageSaveDays.TabIndex = 32;
            this.txtRawImageSaveDays.Value = new decimal(new int[] {
            7,
            0,
            0,
            0});
            // 
            // txtDiskUsagePercent
            // 
            this.txtDiskUsagePercent.Location = new System.Drawing.Point(365, 54);
            this.txtDiskUsagePercent.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtDiskUsagePercent.Name = "txtDiskUsagePercent";
            this.txtDiskUsagePercent.Size = new System.Drawing.Size(99, 21);
            this.txtDiskUsagePercent.TabIndex = 36;
            this.txtDiskUsagePercent.Value = new decimal(new int[] {
            90,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(245, 58);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(113, 12);
            this.label3.TabIndex = 35;
            this.label3.Text = "磁盘最大使用百分比";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(467, 58);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(11, 12);
            this.label4.TabIndex = 37;
            this.label4.Text = "%";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(489, 58);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 33;
            this.label2.Text = "最小结果保存数";
            // 
            // txtSaveResultMinNumber
            // 
            this.txtSaveResultMinNumber.Location = new System.Drawing.Point(596, 54);
            this.txtSaveResultMinNumber.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtSaveResultMinNumber.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.txtSaveResultMinNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.txtSaveResultMinNumber.Name = "txtSaveResultMinNumber";
            this.txtSaveResultMinNumber.Size = new System.Drawing.Size(91, 21);
            this.txtSaveResultMinNumber.TabIndex = 34;
            this.txtSaveResultMinNumber.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // tabControlMain
            // 
            this.tabControlMain.Controls.Add(this.tabPageBase);
            this.tabControlMain.Controls.Add(this.tabPageIO);
            this.tabControlMain.Controls.Add(this.tabPageUpload);
            this.tabControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlMain.ImageList = this.imageList1;
            this.tabControlMain.Location = new System.Drawing.Point(5, 4);
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.SelectedIndex = 0;
            this.tabControlMain.Size = new System.Drawing.Size(719, 609);
            this.tabControlMain.TabIndex = 13;
            // 
            // tabPageBase
            // 
            this.tabPageBase.Controls.Add(this.groupBoxResolution);
            this.tabPageBase.Controls.Add(this.groupBoxSpace);
            this.tabPageBase.Controls.Add(this.groupBoxPassword);
            this.tabPageBase.Controls.Add(this.groupBoxLmi);
            this.tabPageBase.Controls.Add(this.groupBoxSummaryFIle);
            this.tabPageBase.Controls.Add(this.groupBoxResult);
            this.tabPageBase.ImageIndex = 0;
            this.tabPageBase.Location = new System.Drawing.Point(4, 23);
            this.tabPageBase.Name = "tabPageBase";
            this.tabPageBase.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageBase.Size = new System.Drawing.Size(711, 582);
            this.tabPageBase.TabIndex = 0;
            this.tabPageBase.Text = "全局配置";
            this.tabPageBase.UseVisualStyleBackColor = true;
            // 
            // groupBoxResolution
            // 
            this.groupBoxResolution.Controls.Add(this.txtYSolution);
            this.groupBoxResolution.Controls.Add(this.label18);
            this.groupBoxResolution.Controls.Add(this.label19);
            this.groupBoxResolution.Controls.Add(this.txtXSolution);
            this.groupBoxResolution.Controls.Add(this.label21);
            this.groupBoxResolution.Controls.Add(this.label14);
            this.groupBoxResolution.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxResolution.Location = new System.Drawing.Point(3, 355);
            this.groupBoxResolution.Name = "groupBoxResolution";
            this.groupBoxResolution.Size = new System.Drawing.Size(705, 58);
            this.groupBoxResolution.TabIndex = 41;
            this.groupBoxResolution.TabStop = false;
            this.groupBoxResolution.Text = "像素长度设置";
            // 
            // txtYSolution
            // 
            this.txtYSolution.DecimalPlaces = 4;
            this.txtYSolution.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.txtYSolution.Location = new System.Drawing.Point(344, 20);
            this.txtYSolution.Name = "txtYSolution";
            this.txtYSolution.Size = new System.Drawing.Size(120, 21);
            this.txtYSolution.TabIndex = 47;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(469, 26);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(53, 12);
            this.label18.TabIndex = 46;
            this.label18.Text = "pixel/mm";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(287, 26);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(35, 12);
            this.label19.TabIndex = 45;
            this.label19.Text = "Y方向";
            // 
            // txtXSolution
            // 
            this.txtXSolution.DecimalPlaces = 4;
            this.txtXSolution.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.txtXSolution.Location = new System.Drawing.Point(84, 20);
            this.txtXSolution.Name = "txtXSolution";
            this.txtXSolution.Size = new System.Drawing.Size(120, 21);
            this.txtXSolution.TabIndex = 44;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(209, 26);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(53, 12);
            this.label21.TabIndex = 43;
            this.label21.Text = "pixel/mm";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(17, 25);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(35, 12);
            this.label14.TabIndex = 41;
            this.label14.Text = "X方向";
            // 
            // groupBoxSpace
            // 
            this.groupBoxSpace.Controls.Add(this.txtKeySpaceMatchName);
            this.groupBoxSpace.Controls.Add(this.label25);
            this.groupBoxSpace.Controls.Add(this.label24);
            this.groupBoxSpace.Controls.Add(this.txtKeySpaceMinWidth);
            this.groupBoxSpace.Controls.Add(this.label23);
            this.groupBoxSpace.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxSpace.Location = new System.Drawing.Point(3, 297);
            this.groupBoxSpace.Name = "groupBoxSpace";
            this.groupBoxSpace.Size = new System.Drawing.Size(705, 58);
            this.groupBoxSpace.TabIndex = 42;
            this.groupBoxSpace.TabStop = false;
            this.groupBoxSpace.Text = "空格键设置";
            // 
            // txtKeySpaceMatchName
            // 
            this.txtKeySpaceMatchName.Location = new System.Drawing.Point(374, 21);
            this.txtKeySpaceMatchName.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtKeySpaceMatchName.Name = "txtKeySpaceMatchName";
            this.txtKeySpaceMatchName.Size = new System.Drawing.Size(233, 21);
            this.txtKeySpaceMatchName.TabIndex = 44;
            this.txtKeySpaceMatchName.Text = "Space,空格";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(269, 27);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(89, 12);
            this.label25.TabIndex = 43;
            this.label25.Text = "空格键匹配名称";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(218, 26);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(17, 12);
            this.label24.TabIndex = 42;
            this.label24.Text = "mm";
            // 
            // txtKeySpaceMinWidth
            // 
            this.txtKeySpaceMinWidth.DecimalPlaces = 2;
            this.txtKeySpaceMinWidth.Location = new System.Drawing.Point(108, 21);
            this.txtKeySpaceMinWidth.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtKeySpaceMinWidth.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.txtKeySpaceMinWidth.Name = "txtKeySpaceMinWidth";
            this.txtKeySpaceMinWidth.Size = new System.Drawing.Size(108, 21);
            this.txtKeySpaceMinWidth.TabIndex = 41;
            this.txtKeySpaceMinWidth.Value = new decimal(new int[] {
            70,
            0,
            0,
            0});
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(13, 27);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(89, 12);
            this.label23.TabIndex = 40;
            this.label23.Text = "空格键最小长度";
            // 
            // groupBoxPassword
            // 
            this.groupBoxPassword.Controls.Add(this.label7);
            this.groupBoxPassword.Controls.Add(this.label15);
            this.groupBoxPassword.Controls.Add(this.txtAdminPwd);
            this.groupBoxPassword.Controls.Add(this.txtLoginTimeout);
            this.groupBoxPassword.Controls.Add(this.label28);
            this.groupBoxPassword.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxPassword.Location = new System.Drawing.Point(3, 239);
            this.groupBoxPassword.Name = "groupBoxPassword";
            this.groupBoxPassword.Size = new System.Drawing.Size(705, 58);
            this.groupBoxPassword.TabIndex = 40;
            this.groupBoxPassword.TabStop = false;
            this.groupBoxPassword.Text = "管理密码设置";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(13, 26);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 12);
            this.label7.TabIndex = 41;
            this.label7.Text = "管理密码";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(442, 27);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(29, 12);
            this.label15.TabIndex = 43;
            this.label15.Text = "分钟";
            // 
            // txtAdminPwd
            // 
            this.txtAdminPwd.Location = new System.Drawing.Point(84, 22);
            this.txtAdminPwd.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtAdminPwd.Name = "txtAdminPwd";
            this.txtAdminPwd.PasswordChar = '*';
            this.txtAdminPwd.Size = new System.Drawing.Size(122, 21);
            this.txtAdminPwd.TabIndex = 42;
            // 
            // txtLoginTimeout
            // 
            this.txtLoginTimeout.Location = new System.Drawing.Point(327, 22);
            this.txtLoginTimeout.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtLoginTimeout.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.txtLoginTimeout.Name = "txtLoginTimeout";
            this.txtLoginTimeout.Size = new System.Drawing.Size(108, 21);
            this.txtLoginTimeout.TabIndex = 42;
            this.txtLoginTimeout.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(231, 27);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(77, 12);
            this.label28.TabIndex = 41;
            this.label28.Text = "密码超时时长";
            // 
            // groupBoxLmi
            // 
            this.groupBoxLmi.Controls.Add(this.btnAcceleratorExe);
            this.groupBoxLmi.Controls.Add(this.txtAcceleratorExe);
            this.groupBoxLmi.Controls.Add(this.label32);
            this.groupBoxLmi.Controls.Add(this.chkEnableAccelerator);
            this.groupBoxLmi.Controls.Add(this.label29);
            this.groupBoxLmi.Controls.Add(this.txtLmiStartSleepMilliseconds);
            this.groupBoxLmi.Controls.Add(this.label30);
            this.groupBoxLmi.Controls.Add(this.txtLMIIpAddr);
            this.groupBoxLmi.Controls.Add(this.txtLMIPort);
            this.groupBoxLmi.Controls.Add(this.label5);
            this.groupBoxLmi.Controls.Add(this.label20);
            this.groupBoxLmi.Controls.Add(this.txtLmiInitSleepMilliseconds);
            this.groupBoxLmi.Controls.Add(this.label6);
            this.groupBoxLmi.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxLmi.Location = new System.Drawing.Point(3, 149);
            this.groupBoxLmi.Name = "groupBoxLmi";
            this.groupBoxLmi.Size = new System.Drawing.Size(705, 90);
            this.groupBoxLmi.TabIndex = 39;
            this.groupBoxLmi.TabStop = false;
            this.groupBoxLmi.Text = "Lmi设置";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(665, 28);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(29, 12);
            this.label29.TabIndex = 45;
            this.label29.Text = "毫秒";
            // 
            // txtLmiStartSleepMilliseconds
            // 
            this.txtLmiStartSleepMilliseconds.Location = new System.Drawing.Point(601, 24);
            this.txtLmiStartSleepMilliseconds.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtLmiStartSleepMilliseconds.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.txtLmiStartSleepMilliseconds.Name = "txtLmiStartSleepMilliseconds";
            this.txtLmiStartSleepMilliseconds.Size = new System.Drawing.Size(61, 21);
            this.txtLmiStartSleepMilliseconds.TabIndex = 44;
            this.txtLmiStartSleepMilliseconds.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(496, 28);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(101, 12);
            this.label30.TabIndex = 43;
            this.label30.Text = "扫描头启动后延时";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(440, 28);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 40;
            this.label5.Text = "毫秒";
            // 
            // txtLmiInitSleepMilliseconds
            // 
            this.txtLmiInitSleepMilliseconds.Location = new System.Drawing.Point(376, 24);
            this.txtLmiInitSleepMilliseconds.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtLmiInitSleepMilliseconds.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.txtLmiInitSleepMilliseconds.Name = "txtLmiInitSleepMilliseconds";
            this.txtLmiInitSleepMilliseconds.Size = new System.Drawing.Size(61, 21);
            this.txtLmiInitSleepMilliseconds.TabIndex = 39;
            this.txtLmiInitSleepMilliseconds.Value = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(260, 28);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(113, 12);
            this.label6.TabIndex = 38;
            this.label6.Text = "扫描头初始化后延时";
            // 
            // groupBoxSummaryFIle
            // 
            this.groupBoxSummaryFIle.Controls.Add(this.cmbSummaryExtension);
            this.groupBoxSummaryFIle.Controls.Add(this.label27);
            this.groupBoxSummaryFIle.Controls.Add(this.btnSummaryFolder);
            this.groupBoxSummaryFIle.Controls.Add(this.txtSummaryFolder);
            this.groupBoxSummaryFIle.Controls.Add(this.label26);
            this.groupBoxSummaryFIle.Controls.Add(this.chkEnableSummarySave);
            this.groupBoxSummaryFIle.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxSummaryFIle.Location = new System.Drawing.Point(3, 94);
            this.groupBoxSummaryFIle.Name = "groupBoxSummaryFIle";
            this.groupBoxSummaryFIle.Size = new System.Drawing.Size(705, 55);
            this.groupBoxSummaryFIle.TabIndex = 43;
            this.groupBoxSummaryFIle.TabStop = false;
            this.groupBoxSummaryFIle.Text = "汇总结果保存";
            // 
            // cmbSummaryExtension
            // 
            this.cmbSummaryExtension.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSummaryExtension.FormattingEnabled = true;
            this.cmbSummaryExtension.Location = new System.Drawing.Point(557, 21);
            this.cmbSummaryExtension.Name = "cmbSummaryExtension";
            this.cmbSummaryExtension.Size = new System.Drawing.Size(121, 20);
            this.cmbSummaryExtension.TabIndex = 23;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(497, 25);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(53, 12);
            this.label27.TabIndex = 22;
            this.label27.Text = "保存类型";
            // 
            // btnSummaryFolder
            // 
            this.btnSummaryFolder.Location = new System.Drawing.Point(450, 19);
            this.btnSummaryFolder.Name = "btnSummaryFolder";
            this.btnSummaryFolder.Size = new System.Drawing.Size(35, 23);
            this.btnSummaryFolder.TabIndex = 21;
            this.btnSummaryFolder.Text = "…";
            this.btnSummaryFolder.UseVisualStyleBackColor = true;
            this.btnSummaryFolder.Click += new System.EventHandler(this.btnSummaryFolder_Click);
            // 
            // txtSummaryFolder
            // 
            this.txtSummaryFolder.Location = new System.Drawing.Point(186, 20);
            this.txtSummaryFolder.Name = "txtSummaryFolder";
            this.txtSummaryFolder.Size = new System.Drawing.Size(260, 21);
            this.txtSummaryFolder.TabIndex = 20;
            this.txtSummaryFolder.Text = "MISADEX";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(120, 24);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(53, 12);
            this.label26.TabIndex = 19;
            this.label26.Text = "保存路径";
            // 
            // chkEnableSummarySave
            // 
            this.chkEnableSummarySave.AutoSize = true;
            this.chkEnableSummarySave.Checked = true;
            this.chkEnableSummarySave.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkEnableSummarySave.Location = new System.Drawing.Point(19, 23);
            this.chkEnableSummarySave.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chkEnableSummarySave.Name = "chkEnableSummarySave";
            this.chkEnableSummarySave.Size = new System.Drawing.Size(72, 16);
            this.chkEnableSummarySave.TabIndex = 18;
            this.chkEnableSummarySave.Text = "是否启用";
            this.chkEnableSummarySave.UseVisualStyleBackColor = true;
            // 
            // groupBoxResult
            // 
            this.groupBoxResult.Controls.Add(this.label22);
            this.groupBoxResult.Controls.Add(this.label4);
            this.groupBoxResult.Controls.Add(this.KeepHistoryResultCount);
            this.groupBoxResult.Controls.Add(this.txtDiskUsagePercent);
            this.groupBoxResult.Controls.Add(this.ChkIsSaveRawImage);
            this.groupBoxResult.Controls.Add(this.txtRawImageSaveDays);
            this.groupBoxResult.Controls.Add(this.IsSaveResultImage);
            this.groupBoxResult.Controls.Add(this.label17);
            this.groupBoxResult.Controls.Add(this.label3);
            this.groupBoxResult.Controls.Add(this.txtSaveResultMinNumber);
            this.groupBoxResult.Controls.Add(this.label2);
            this.groupBoxResult.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxResult.Location = new System.Drawing.Point(3, 3);
            this.groupBoxResult.Name = "groupBoxResult";
            this.groupBoxResult.Size = new System.Drawing.Size(705, 91);
            this.groupBoxResult.TabIndex = 38;
            this.groupBoxResult.TabStop = false;
            this.groupBoxResult.Text = "检测结果保存";
            // 
            // tabPageIO
            // 
            this.tabPageIO.Controls.Add(this.splitContainerIO);
            this.tabPageIO.Controls.Add(this.panel2);
            this.tabPageIO.ImageIndex = 2;
            this.tabPageIO.Location = new System.Drawing.Point(4, 23);
            this.tabPageIO.Name = "tabPageIO";
            this.tabPageIO.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageIO.Size = new System.Drawing.Size(711, 582);
            this.tabPageIO.TabIndex = 1;
            this.tabPageIO.Text = "IO监听";
            this.tabPageIO.UseVisualStyleBackColor = true;
            // 
            // tabPageUpload
            // 
            this.tabPageUpload.Controls.Add(this.txtNGCount);
            this.tabPageUpload.Controls.Add(this.label31);
            this.tabPageUpload.Controls.Add(this.txtFileExtension);
            this.tabPageUpload.Controls.Add(this.label16);
            this.tabPageUpload.Controls.Add(this.btnBrowser);
            this.tabPageUpload.Controls.Add(this.txtShopFloorFolder);
            this.tabPageUpload.Controls.Add(this.label13);
            this.tabPageUpload.Controls.Add(this.txtResultNG);
            this.tabPageUpload.Controls.Add(this.txtResultOK);
            this.tabPageUpload.Controls.Add(this.label12);
            this.tabPageUpload.Controls.Add(this.txtUserNumber);
            this.tabPageUpload.Controls.Add(this.label11);
            this.tabPageUpload.Controls.Add(this.txtLineName);
            this.tabPageUpload.Controls.Add(this.label10);
            this.tabPageUpload.Controls.Add(this.txtMachineModel);
            this.tabPageUpload.Controls.Add(this.label9);
            this.tabPageUpload.Controls.Add(this.txtMachineName);
            this.tabPageUpload.Controls.Add(this.label8);
            this.tabPageUpload.Controls.Add(this.chkEnableShopFloor);
            this.tabPageUpload.ImageIndex = 1;
            this.tabPageUpload.Location = new System.Drawing.Point(4, 23);
            this.tabPageUpload.Name = "tabPageUpload";
            this.tabPageUpload.Size = new System.Drawing.Size(711, 582);
            this.tabPageUpload.TabIndex = 2;
            this.tabPageUpload.Text = "ShopFloor上传";
            this.tabPageUpload.UseVisualStyleBackColor = true;
            // 
            // txtNGCount
            // 
            this.txtNGCount.Location = new System.Drawing.Point(85, 194);
            this.txtNGCount.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtNGCount.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.txtNGCount.Name = "txtNGCount";
            this.txtNGCount.Size = new System.Drawing.Size(176, 21);
            this.txtNGCount.TabIndex = 44;
            this.txtNGCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(17, 196);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(65, 12);
            this.label31.TabIndex = 43;
            this.label31.Text = "NG触发次数";
            // 
            // txtFileExtension
            // 
            this.txtFileExtension.Location = new System.Drawing.Point(364, 158);
            this.txtFileExtension.Name = "txtFileExtension";
            this.txtFileExtension.Size = new System.Drawing.Size(176, 21);
            this.txtFileExtension.TabIndex = 16;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(291, 161);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(53, 12);
            this.label16.TabIndex = 15;
            this.label16.Text = "文件后缀";
            // 
            // btnBrowser
            // 
            this.btnBrowser.Location = new System.Drawing.Point(505, 44);
            this.btnBrowser.Name = "btnBrowser";
            this.btnBrowser.Size = new System.Drawing.Size(35, 23);
            this.btnBrowser.TabIndex = 14;
            this.btnBrowser.Text = "…";
            this.btnBrowser.UseVisualStyleBackColor = true;
            this.btnBrowser.Click += new System.EventHandler(this.btnBrowser_Click);
            // 
            // txtShopFloorFolder
            // 
            this.txtShopFloorFolder.Location = new System.Drawing.Point(85, 46);
            this.txtShopFloorFolder.Name = "txtShopFloorFolder";
            this.txtShopFloorFolder.Size = new System.Drawing.Size(414, 21);
            this.txtShopFloorFolder.TabIndex = 13;
            this.txtShopFloorFolder.Text = "MISADEX";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(17, 49);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(53, 12);
            this.label13.TabIndex = 12;
            this.label13.Text = "上传目录";
            // 
            // txtResultNG
            // 
            this.txtResultNG.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtResultNG.Location = new System.Drawing.Point(176, 158);
            this.txtResultNG.Name = "txtResultNG";
            this.txtResultNG.Size = new System.Drawing.Size(85, 21);
            this.txtResultNG.TabIndex = 11;
            this.txtResultNG.Text = "FAIL";
            // 
            // txtResultOK
            // 
            this.txtResultOK.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtResultOK.Location = new System.Drawing.Point(85, 158);
            this.txtResultOK.Name = "txtResultOK";
            this.txtResultOK.Size = new System.Drawing.Size(85, 21);
            this.txtResultOK.TabIndex = 10;
            this.txtResultOK.Text = "PASS";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(17, 161);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(53, 12);
            this.label12.TabIndex = 9;
            this.label12.Text = "测试结果";
            // 
            // txtUserNumber
            // 
            this.txtUserNumber.Location = new System.Drawing.Point(364, 121);
            this.txtUserNumber.Name = "txtUserNumber";
            this.txtUserNumber.Size = new System.Drawing.Size(176, 21);
            this.txtUserNumber.TabIndex = 8;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(291, 124);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(53, 12);
            this.label11.TabIndex = 7;
            this.label11.Text = "员工工号";
            // 
            // txtLineName
            // 
            this.txtLineName.Location = new System.Drawing.Point(85, 121);
            this.txtLineName.Name = "txtLineName";
            this.txtLineName.Size = new System.Drawing.Size(176, 21);
            this.txtLineName.TabIndex = 6;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(17, 124);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(53, 12);
            this.label10.TabIndex = 5;
            this.label10.Text = "线体编号";
            // 
            // txtMachineModel
            // 
            this.txtMachineModel.Location = new System.Drawing.Point(364, 82);
            this.txtMachineModel.Name = "txtMachineModel";
            this.txtMachineModel.Size = new System.Drawing.Size(176, 21);
            this.txtMachineModel.TabIndex = 4;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(291, 85);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53, 12);
            this.label9.TabIndex = 3;
            this.label9.Text = "机种名称";
            // 
            // txtMachineName
            // 
            this.txtMachineName.Location = new System.Drawing.Point(85, 82);
            this.txtMachineName.Name = "txtMachineName";
            this.txtMachineName.Size = new System.Drawing.Size(176, 21);
            this.txtMachineName.TabIndex = 2;
            this.txtMachineName.Text = "MISADEX";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(17, 85);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(53, 12);
            this.label8.TabIndex = 1;
            this.label8.Text = "机器名称";
            // 
            // chkEnableShopFloor
            // 
            this.chkEnableShopFloor.AutoSize = true;
            this.chkEnableShopFloor.Location = new System.Drawing.Point(21, 13);
            this.chkEnableShopFloor.Name = "chkEnableShopFloor";
            this.chkEnableShopFloor.Size = new System.Drawing.Size(108, 16);
            this.chkEnableShopFloor.TabIndex = 0;
            this.chkEnableShopFloor.Text = "启用 ShopFloor";
            this.chkEnableShopFloor.UseVisualStyleBackColor = true;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "icon_setting.png");
            this.imageList1.Images.SetKeyName(1, "gateway.png");
            this.imageList1.Images.SetKeyName(2, "icon_attestation.png");
            this.imageList1.Images.SetKeyName(3, "icon_scan.png");
            // 
            // btnAcceleratorExe
            // 
            this.btnAcceleratorExe.Location = new System.Drawing.Point(360, 52);
            this.btnAcceleratorExe.Name = "btnAcceleratorExe";
            this.btnAcceleratorExe.Size = new System.Drawing.Size(35, 23);
            this.btnAcceleratorExe.TabIndex = 49;
            this.btnAcceleratorExe.Text = "…";
            this.btnAcceleratorExe.UseVisualStyleBackColor = true;
            this.btnAcceleratorExe.Click += new System.EventHandler(this.btnAcceleratorExe_Click);
            // 
            // txtAcceleratorExe
            // 
            this.txtAcceleratorExe.Location = new System.Drawing.Point(96, 53);
            this.txtAcceleratorExe.Name = "txtAcceleratorExe";
            this.txtAcceleratorExe.Size = new System.Drawing.Size(260, 21);
            this.txtAcceleratorExe.TabIndex = 48;
            this.txtAcceleratorExe.Text = "MISADEX";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(17, 57);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(65, 12);
            this.label32.TabIndex = 47;
            this.label32.Text = "加速器路径";
            // 
            // chkEnableAccelerator
            // 
            this.chkEnableAccelerator.AutoSize = true;
            this.chkEnableAccelerator.Checked = true;
            this.chkEnableAccelerator.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkEnableAccelerator.Location = new System.Drawing.Point(412, 56);
            this.chkEnableAccelerator.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chkEnableAccelerator.Name = "chkEnableAccelerator";
            this.chkEnableAccelerator.Size = new System.Drawing.Size(108, 16);
            this.chkEnableAccelerator.TabIndex = 46;
            this.chkEnableAccelerator.Text = "是否启用加速器";
            this.chkEnableAccelerator.UseVisualStyleBackColor = true;
            // 
            // FrmAppConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(729, 669);
            this.Controls.Add(this.tabControlMain);
            this.Controls.Add(this.pnlBottom);
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "FrmAppConfig";
            this.Padding = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "全局配置参数";
            ((System.ComponentModel.ISupportInitialize)(this.txtLMIPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.KeepHistoryResultCount)).EndInit();
            this.splitContainerIO.Panel1.ResumeLayout(false);
            this.splitContainerIO.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerIO)).EndInit();
            this.splitContainerIO.ResumeLayout(false);
            this.groupBoxInput.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridInputView)).EndInit();
            this.panelInput.ResumeLayout(false);
            this.groupBoxOutput.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridOutputView)).EndInit();
            this.panelOutput.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.pnlBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtRawImageSaveDays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDiskUsagePercent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSaveResultMinNumber)).EndInit();
            this.tabControlMain.ResumeLayout(false);
            this.tabPageBase.ResumeLayout(false);
            this.groupBoxResolution.ResumeLayout(false);
            this.groupBoxResolution.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtYSolution)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtXSolution)).EndInit();
            this.groupBoxSpace.ResumeLayout(false);
            this.groupBoxSpace.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtKeySpaceMinWidth)).EndInit();
            this.groupBoxPassword.ResumeLayout(false);
            this.groupBoxPassword.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLoginTimeout)).EndInit();
            this.groupBoxLmi.ResumeLayout(false);
            this.groupBoxLmi.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLmiStartSleepMilliseconds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLmiInitSleepMilliseconds)).EndInit();
            this.groupBoxSummaryFIle.ResumeLayout(false);
            this.groupBoxSummaryFIle.PerformLayout();
            this.groupBoxResult.ResumeLayout(false);
            this.groupBoxResult.PerformLayout();
            this.tabPageIO.ResumeLayout(false);
            this.tabPageUpload.ResumeLayout(false);
            this.tabPageUpload.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNGCount)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.CheckBox ChkIsSaveRawImage;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.CheckBox IsSaveResultImage;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.NumericUpDown KeepHistoryResultCount;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.NumericUpDown txtLMIPort;
        private System.Windows.Forms.TextBox txtLMIIpAddr;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbIOBrand;
        private System.Windows.Forms.GroupBox groupBoxOutput;
        private System.Windows.Forms.GroupBox groupBoxInput;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.SplitContainer splitContainerIO;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panelInput;
        private System.Windows.Forms.Label labInputDelete;
        private System.Windows.Forms.Label labInputAdd;
        private System.Windows.Forms.DataGridView gridInputView;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPort;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLevel;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDuration;
        private System.Windows.Forms.DataGridViewComboBoxColumn colInputEventType;
        private System.Windows.Forms.DataGridViewComboBoxColumn colInputMonitor;
        private System.Windows.Forms.Panel panelOutput;
        private System.Windows.Forms.Label labOutputDelete;
        private System.Windows.Forms.Label labOutputAdd;
        private System.Windows.Forms.DataGridView gridOutputView;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewComboBoxColumn colOutputEventType;
        private System.Windows.Forms.DataGridViewComboBoxColumn colOutputMonitor;
        private System.Windows.Forms.NumericUpDown txtRawImageSaveDays;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown txtDiskUsagePercent;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown txtSaveResultMinNumber;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TabControl tabControlMain;
        private System.Windows.Forms.TabPage tabPageBase;
        private System.Windows.Forms.TabPage tabPageIO;
        private System.Windows.Forms.TabPage tabPageUpload;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.GroupBox groupBoxLmi;
        private System.Windows.Forms.GroupBox groupBoxResult;
        private System.Windows.Forms.GroupBox groupBoxPassword;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtAdminPwd;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown txtLmiInitSleepMilliseconds;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox chkEnableShopFloor;
        private System.Windows.Forms.TextBox txtMachineModel;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtMachineName;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtUserNumber;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtLineName;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtResultNG;
        private System.Windows.Forms.TextBox txtResultOK;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtShopFloorFolder;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button btnBrowser;
        private System.Windows.Forms.TextBox txtFileExtension;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.GroupBox groupBoxResolution;
        private System.Windows.Forms.NumericUpDown txtYSolution;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.NumericUpDown txtXSolution;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.GroupBox groupBoxSpace;
        private System.Windows.Forms.NumericUpDown txtKeySpaceMinWidth;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox txtKeySpaceMatchName;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.GroupBox groupBoxSummaryFIle;
        private System.Windows.Forms.CheckBox chkEnableSummarySave;
        private System.Windows.Forms.Button btnSummaryFolder;
        private System.Windows.Forms.TextBox txtSummaryFolder;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.ComboBox cmbSummaryExtension;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.NumericUpDown txtLoginTimeout;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.NumericUpDown txtLmiStartSleepMilliseconds;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.NumericUpDown txtNGCount;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Button btnAcceleratorExe;
        private System.Windows.Forms.TextBox txtAcceleratorExe;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.CheckBox chkEnableAccelerator;
    }
}
