namespace SeldeVan.Forms
{
	partial class FrmMain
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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
			this.btnStart = new System.Windows.Forms.Button();
			this.groupContorl = new System.Windows.Forms.GroupBox();
			this.pnlControl = new System.Windows.Forms.Panel();
			this.panelSN = new System.Windows.Forms.Panel();
			this.txtSN = new System.Windows.Forms.Label();
			this.labScanTitle = new System.Windows.Forms.Label();
			this.imageListSmall = new System.Windows.Forms.ImageList(this.components);
			this.splitContainerLeft = new System.Windows.Forms.SplitContainer();
			this.splitContainerTop = new System.Windows.Forms.SplitContainer();
			this.groupLogs = new System.Windows.Forms.GroupBox();
			this.splitterIoAndLogs = new System.Windows.Forms.Splitter();
			this.groupIOMonitor = new System.Windows.Forms.GroupBox();
			this.HeaderGroupResult = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
			this.btnHeaderSwitchMode = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
			this.ContextMenuMode = new ComponentFactory.Krypton.Toolkit.KryptonContextMenu();
			this.ContextMenuModeHeading = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuHeading();
			this.ContextMenuModeItems = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems();
			this.mainCanvasWorkspace = new ComponentFactory.Krypton.Workspace.KryptonWorkspace();
			this.canvasWorkspaceCell1 = new ComponentFactory.Krypton.Workspace.KryptonWorkspaceCell();
			this.canvasPage1 = new ComponentFactory.Krypton.Navigator.KryptonPage();
			this.canvasWorkspaceCell2 = new ComponentFactory.Krypton.Workspace.KryptonWorkspaceCell();
			this.canvasPage2 = new ComponentFactory.Krypton.Navigator.KryptonPage();
			this.localFileImageFolder = new System.Windows.Forms.FolderBrowserDialog();
			this.toolStripTopBar = new System.Windows.Forms.ToolStrip();
			this.labSystemLog = new System.Windows.Forms.ToolStripLabel();
			this.labOperationUser = new System.Windows.Forms.ToolStripButton();
			this.btnSwitchUser = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.menuMaterial = new System.Windows.Forms.ToolStripDropDownButton();
			this.menuMaterialManager = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.menuMaterialChange = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuMaterialReDetect = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.menuClearDetection = new System.Windows.Forms.ToolStripMenuItem();
			this.labEditCurrent = new System.Windows.Forms.ToolStripLabel();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuSystem = new System.Windows.Forms.ToolStripDropDownButton();
			this.menuGlobalParameter = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.menuSystemPermission = new System.Windows.Forms.ToolStripMenuItem();
			this.labClose = new System.Windows.Forms.ToolStripLabel();
			this.labFullScreen = new System.Windows.Forms.ToolStripLabel();
			this.labMinScreen = new System.Windows.Forms.ToolStripLabel();
			this.toolStripBottomBar = new System.Windows.Forms.ToolStrip();
			this.labVersion = new System.Windows.Forms.ToolStripLabel();
			this.labVersionTitle = new System.Windows.Forms.ToolStripLabel();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.labScale = new System.Windows.Forms.ToolStripLabel();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.labMouseLocation = new System.Windows.Forms.ToolStripLabel();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.labMouseHeight = new System.Windows.Forms.ToolStripLabel();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.labRoiHeight = new System.Windows.Forms.ToolStripLabel();
			this.splitContainerMain = new System.Windows.Forms.SplitContainer();
			this.kryptonPage2 = new ComponentFactory.Krypton.Navigator.KryptonPage();
			this.kryptonContextMenuItems1 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems();
			this.kryptonContextMenuItem1 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
			this.kryptonContextMenuItems3 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems();
			this.btnRestartAccelerator = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
			this.groupContorl.SuspendLayout();
			this.pnlControl.SuspendLayout();
			this.panelSN.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerLeft)).BeginInit();
			this.splitContainerLeft.Panel1.SuspendLayout();
			this.splitContainerLeft.Panel2.SuspendLayout();
			this.splitContainerLeft.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerTop)).BeginInit();
			this.splitContainerTop.Panel1.SuspendLayout();
			this.splitContainerTop.Panel2.SuspendLayout();
			this.splitContainerTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.HeaderGroupResult)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.HeaderGroupResult.Panel)).BeginInit();
			this.HeaderGroupResult.Panel.SuspendLayout();
			this.HeaderGroupResult.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mainCanvasWorkspace)).BeginInit();
			this.mainCanvasWorkspace.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.canvasWorkspaceCell1)).BeginInit();
			this.canvasWorkspaceCell1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.canvasPage1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.canvasWorkspaceCell2)).BeginInit();
			this.canvasWorkspaceCell2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.canvasPage2)).BeginInit();
			this.toolStripTopBar.SuspendLayout();
			this.toolStripBottomBar.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).BeginInit();
			this.splitContainerMain.Panel1.SuspendLayout();
			this.splitContainerMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonPage2)).BeginInit();
			this.SuspendLayout();
			// 
			// btnStart
			// 
			this.btnStart.BackColor = System.Drawing.Color.Brown;
			this.btnStart.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnStart.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnStart.ForeColor = System.Drawing.Color.White;
			this.btnStart.Location = new System.Drawing.Point(91, 14);
			this.btnStart.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
			this.btnStart.Name = "btnStart";
			this.btnStart.Size = new System.Drawing.Size(166, 49);
			this.btnStart.TabIndex = 6;
			this.btnStart.Text = "开始运行";
			this.btnStart.UseVisualStyleBackColor = false;
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			// 
			// groupContorl
			// 
			this.groupContorl.Controls.Add(this.pnlControl);
			this.groupContorl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupContorl.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.groupContorl.ForeColor = System.Drawing.Color.White;
			this.groupContorl.Location = new System.Drawing.Point(0, 0);
			this.groupContorl.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
			this.groupContorl.Name = "groupContorl";
			this.groupContorl.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
			this.groupContorl.Size = new System.Drawing.Size(366, 150);
			this.groupContorl.TabIndex = 3;
			this.groupContorl.TabStop = false;
			this.groupContorl.Text = "控制面板";
			// 
			// pnlControl
			// 
			this.pnlControl.Controls.Add(this.panelSN);
			this.pnlControl.Controls.Add(this.btnStart);
			this.pnlControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlControl.Location = new System.Drawing.Point(4, 20);
			this.pnlControl.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
			this.pnlControl.Name = "pnlControl";
			this.pnlControl.Size = new System.Drawing.Size(358, 127);
			this.pnlControl.TabIndex = 1;
			// 
			// panelSN
			// 
			this.panelSN.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panelSN.Controls.Add(this.txtSN);
			this.panelSN.Controls.Add(this.labScanTitle);
			this.panelSN.Location = new System.Drawing.Point(0, 69);
			this.panelSN.Name = "panelSN";
			this.panelSN.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.panelSN.Size = new System.Drawing.Size(352, 50);
			this.panelSN.TabIndex = 12;
			// 
			// txtSN
			// 
			this.txtSN.BackColor = System.Drawing.Color.WhiteSmoke;
			this.txtSN.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtSN.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.txtSN.ForeColor = System.Drawing.Color.Black;
			this.txtSN.Location = new System.Drawing.Point(37, 0);
			this.txtSN.Name = "txtSN";
			this.txtSN.Size = new System.Drawing.Size(313, 50);
			this.txtSN.TabIndex = 10;
			this.txtSN.Text = "QWERTYUIOP1234567890ASDFG";
			this.txtSN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.txtSN.DoubleClick += new System.EventHandler(this.txtSN_DoubleClick);
			// 
			// labScanTitle
			// 
			this.labScanTitle.BackColor = System.Drawing.Color.WhiteSmoke;
			this.labScanTitle.Dock = System.Windows.Forms.DockStyle.Left;
			this.labScanTitle.ForeColor = System.Drawing.Color.Black;
			this.labScanTitle.Image = global::SeldeVan.Properties.Resources.icon_scan_32;
			this.labScanTitle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labScanTitle.Location = new System.Drawing.Point(2, 0);
			this.labScanTitle.Name = "labScanTitle";
			this.labScanTitle.Size = new System.Drawing.Size(35, 50);
			this.labScanTitle.TabIndex = 11;
			// 
			// imageListSmall
			// 
			this.imageListSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSmall.ImageStream")));
			this.imageListSmall.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListSmall.Images.SetKeyName(0, "notify_sucess.png");
			this.imageListSmall.Images.SetKeyName(1, "notify_error.png");
			this.imageListSmall.Images.SetKeyName(2, "down arrow.png");
			this.imageListSmall.Images.SetKeyName(3, "material");
			this.imageListSmall.Images.SetKeyName(4, "material_open");
			this.imageListSmall.Images.SetKeyName(5, "setting");
			this.imageListSmall.Images.SetKeyName(6, "setting_open");
			this.imageListSmall.Images.SetKeyName(7, "menu");
			this.imageListSmall.Images.SetKeyName(8, "menu_open");
			// 
			// splitContainerLeft
			// 
			this.splitContainerLeft.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainerLeft.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainerLeft.Location = new System.Drawing.Point(3, 2);
			this.splitContainerLeft.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
			this.splitContainerLeft.Name = "splitContainerLeft";
			this.splitContainerLeft.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainerLeft.Panel1
			// 
			this.splitContainerLeft.Panel1.Controls.Add(this.splitContainerTop);
			// 
			// splitContainerLeft.Panel2
			// 
			this.splitContainerLeft.Panel2.Controls.Add(this.HeaderGroupResult);
			this.splitContainerLeft.Size = new System.Drawing.Size(1023, 786);
			this.splitContainerLeft.SplitterDistance = 150;
			this.splitContainerLeft.TabIndex = 8;
			// 
			// splitContainerTop
			// 
			this.splitContainerTop.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainerTop.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainerTop.Location = new System.Drawing.Point(0, 0);
			this.splitContainerTop.Name = "splitContainerTop";
			// 
			// splitContainerTop.Panel1
			// 
			this.splitContainerTop.Panel1.Controls.Add(this.groupContorl);
			// 
			// splitContainerTop.Panel2
			// 
			this.splitContainerTop.Panel2.Controls.Add(this.groupLogs);
			this.splitContainerTop.Panel2.Controls.Add(this.splitterIoAndLogs);
			this.splitContainerTop.Panel2.Controls.Add(this.groupIOMonitor);
			this.splitContainerTop.Size = new System.Drawing.Size(1023, 150);
			this.splitContainerTop.SplitterDistance = 366;
			this.splitContainerTop.TabIndex = 7;
			// 
			// groupLogs
			// 
			this.groupLogs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupLogs.ForeColor = System.Drawing.Color.White;
			this.groupLogs.Location = new System.Drawing.Point(397, 0);
			this.groupLogs.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
			this.groupLogs.Name = "groupLogs";
			this.groupLogs.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
			this.groupLogs.Size = new System.Drawing.Size(256, 150);
			this.groupLogs.TabIndex = 4;
			this.groupLogs.TabStop = false;
			this.groupLogs.Text = "操作日志";
			// 
			// splitterIoAndLogs
			// 
			this.splitterIoAndLogs.Location = new System.Drawing.Point(394, 0);
			this.splitterIoAndLogs.MinExtra = 100;
			this.splitterIoAndLogs.MinSize = 300;
			this.splitterIoAndLogs.Name = "splitterIoAndLogs";
			this.splitterIoAndLogs.Size = new System.Drawing.Size(3, 150);
			this.splitterIoAndLogs.TabIndex = 7;
			this.splitterIoAndLogs.TabStop = false;
			// 
			// groupIOMonitor
			// 
			this.groupIOMonitor.Dock = System.Windows.Forms.DockStyle.Left;
			this.groupIOMonitor.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.groupIOMonitor.Location = new System.Drawing.Point(0, 0);
			this.groupIOMonitor.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
			this.groupIOMonitor.Name = "groupIOMonitor";
			this.groupIOMonitor.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
			this.groupIOMonitor.Size = new System.Drawing.Size(394, 150);
			this.groupIOMonitor.TabIndex = 6;
			this.groupIOMonitor.TabStop = false;
			this.groupIOMonitor.Text = "监听IO";
			// 
			// HeaderGroupResult
			// 
			this.HeaderGroupResult.AllowButtonSpecToolTips = true;
			this.HeaderGroupResult.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup[] {
            this.btnHeaderSwitchMode});
			this.HeaderGroupResult.Dock = System.Windows.Forms.DockStyle.Fill;
			this.HeaderGroupResult.HeaderVisibleSecondary = false;
			this.HeaderGroupResult.Location = new System.Drawing.Point(0, 0);
			this.HeaderGroupResult.Name = "HeaderGroupResult";
			this.HeaderGroupResult.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2010Black;
			// 
			// HeaderGroupResult.Panel
			// 
			this.HeaderGroupResult.Panel.Controls.Add(this.mainCanvasWorkspace);
			this.HeaderGroupResult.Size = new System.Drawing.Size(1023, 632);
			this.HeaderGroupResult.StateNormal.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
			this.HeaderGroupResult.StateNormal.Back.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
			this.HeaderGroupResult.StateNormal.HeaderPrimary.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
			this.HeaderGroupResult.StateNormal.HeaderPrimary.Back.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
			this.HeaderGroupResult.StateNormal.HeaderPrimary.Back.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.QuarterPhase;
			this.HeaderGroupResult.StateNormal.HeaderPrimary.Back.Draw = ComponentFactory.Krypton.Toolkit.InheritBool.True;
			this.HeaderGroupResult.StateNormal.HeaderPrimary.Content.LongText.Color1 = System.Drawing.Color.White;
			this.HeaderGroupResult.StateNormal.HeaderPrimary.Content.ShortText.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Bold);
			this.HeaderGroupResult.TabIndex = 3;
			this.HeaderGroupResult.ValuesPrimary.Description = "顶针模式(正) - 普通模式(反)";
			this.HeaderGroupResult.ValuesPrimary.Heading = "检测结果";
			this.HeaderGroupResult.ValuesPrimary.Image = global::SeldeVan.Properties.Resources.icon_keyboard;
			// 
			// btnHeaderSwitchMode
			// 
			this.btnHeaderSwitchMode.Edge = ComponentFactory.Krypton.Toolkit.PaletteRelativeEdgeAlign.Far;
			this.btnHeaderSwitchMode.Image = global::SeldeVan.Properties.Resources.icon_exchange;
			this.btnHeaderSwitchMode.KryptonContextMenu = this.ContextMenuMode;
			this.btnHeaderSwitchMode.ToolTipBody = "模式切换";
			this.btnHeaderSwitchMode.UniqueName = "8B2E35A0300A477BF4A8050713D89D41";
			// 
			// ContextMenuMode
			// 
			this.ContextMenuMode.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.ContextMenuModeHeading,
            this.ContextMenuModeItems});
			this.ContextMenuMode.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuMode_Opening);
			// 
			// ContextMenuModeHeading
			// 
			this.ContextMenuModeHeading.ExtraText = "";
			this.ContextMenuModeHeading.Image = global::SeldeVan.Properties.Resources.gateway;
			this.ContextMenuModeHeading.Text = "检测模式";
			// 
			// mainCanvasWorkspace
			// 
			this.mainCanvasWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainCanvasWorkspace.Location = new System.Drawing.Point(0, 0);
			this.mainCanvasWorkspace.Name = "mainCanvasWorkspace";
			this.mainCanvasWorkspace.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.ProfessionalSystem;
			// 
			// 
			// 
			this.mainCanvasWorkspace.Root.Children.AddRange(new System.ComponentModel.Component[] {
            this.canvasWorkspaceCell1,
            this.canvasWorkspaceCell2});
			this.mainCanvasWorkspace.Root.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.mainCanvasWorkspace.Root.UniqueName = "EF9D3C0016DA4C06149EF3AA08076FFB";
			this.mainCanvasWorkspace.Root.WorkspaceControl = this.mainCanvasWorkspace;
			this.mainCanvasWorkspace.Size = new System.Drawing.Size(1021, 605);
			this.mainCanvasWorkspace.StateNormal.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
			this.mainCanvasWorkspace.StateNormal.Back.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
			this.mainCanvasWorkspace.TabIndex = 1;
			this.mainCanvasWorkspace.TabStop = true;
			// 
			// canvasWorkspaceCell1
			// 
			this.canvasWorkspaceCell1.AllowPageDrag = true;
			this.canvasWorkspaceCell1.AllowTabFocus = false;
			this.canvasWorkspaceCell1.Button.CloseButtonDisplay = ComponentFactory.Krypton.Navigator.ButtonDisplay.Hide;
			this.canvasWorkspaceCell1.Button.ContextButtonDisplay = ComponentFactory.Krypton.Navigator.ButtonDisplay.Hide;
			this.canvasWorkspaceCell1.Header.HeaderValuesPrimary.MapHeading = ComponentFactory.Krypton.Navigator.MapKryptonPageText.Text;
			this.canvasWorkspaceCell1.Header.HeaderValuesSecondary.MapHeading = ComponentFactory.Krypton.Navigator.MapKryptonPageText.None;
			this.canvasWorkspaceCell1.Header.HeaderVisibleSecondary = false;
			this.canvasWorkspaceCell1.Name = "canvasWorkspaceCell1";
			this.canvasWorkspaceCell1.NavigatorMode = ComponentFactory.Krypton.Navigator.NavigatorMode.HeaderGroup;
			this.canvasWorkspaceCell1.Pages.AddRange(new ComponentFactory.Krypton.Navigator.KryptonPage[] {
            this.canvasPage1});
			this.canvasWorkspaceCell1.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2010Black;
			this.canvasWorkspaceCell1.SelectedIndex = 0;
			this.canvasWorkspaceCell1.UniqueName = "FCE0D96F53014A451B82D20E9355E857";
			// 
			// canvasPage1
			// 
			this.canvasPage1.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
			this.canvasPage1.Flags = 65534;
			this.canvasPage1.ImageSmall = ((System.Drawing.Image)(resources.GetObject("canvasPage1.ImageSmall")));
			this.canvasPage1.LastVisibleSet = true;
			this.canvasPage1.MinimumSize = new System.Drawing.Size(50, 50);
			this.canvasPage1.Name = "canvasPage1";
			this.canvasPage1.Size = new System.Drawing.Size(1019, 268);
			this.canvasPage1.StateNormal.HeaderGroup.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
			this.canvasPage1.StateNormal.HeaderGroup.HeaderPrimary.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
			this.canvasPage1.Text = "正向扫描";
			this.canvasPage1.ToolTipTitle = "Page ToolTip";
			this.canvasPage1.UniqueName = "AC95F912A5CB4B43DF9381F1FD6F96F4";
			// 
			// canvasWorkspaceCell2
			// 
			this.canvasWorkspaceCell2.AllowPageDrag = true;
			this.canvasWorkspaceCell2.AllowTabFocus = false;
			this.canvasWorkspaceCell2.Button.CloseButtonDisplay = ComponentFactory.Krypton.Navigator.ButtonDisplay.Hide;
			this.canvasWorkspaceCell2.Button.ContextButtonDisplay = ComponentFactory.Krypton.Navigator.ButtonDisplay.Hide;
			this.canvasWorkspaceCell2.Header.HeaderValuesPrimary.MapHeading = ComponentFactory.Krypton.Navigator.MapKryptonPageText.Text;
			this.canvasWorkspaceCell2.Header.HeaderVisibleSecondary = false;
			this.canvasWorkspaceCell2.Name = "canvasWorkspaceCell2";
			this.canvasWorkspaceCell2.NavigatorMode = ComponentFactory.Krypton.Navigator.NavigatorMode.HeaderGroup;
			this.canvasWorkspaceCell2.Pages.AddRange(new ComponentFactory.Krypton.Navigator.KryptonPage[] {
            this.canvasPage2});
			this.canvasWorkspaceCell2.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2010Black;
			this.canvasWorkspaceCell2.SelectedIndex = 0;
			this.canvasWorkspaceCell2.UniqueName = "90C9F58A96FC480A0D8909CEA24A7E2D";
			// 
			// canvasPage2
			// 
			this.canvasPage2.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
			this.canvasPage2.Flags = 65534;
			this.canvasPage2.ImageSmall = ((System.Drawing.Image)(resources.GetObject("canvasPage2.ImageSmall")));
			this.canvasPage2.LastVisibleSet = true;
			this.canvasPage2.MinimumSize = new System.Drawing.Size(50, 50);
			this.canvasPage2.Name = "canvasPage2";
			this.canvasPage2.Size = new System.Drawing.Size(1019, 268);
			this.canvasPage2.Text = "反向扫描";
			this.canvasPage2.ToolTipTitle = "Page ToolTip";
			this.canvasPage2.UniqueName = "AE0B22BF2A4F4E90F39C5B453934E9C0";
			// 
			// localFileImageFolder
			// 
			this.localFileImageFolder.SelectedPath = "E:\\Git_Repos\\eye_glasses_detection\\Test\\镜片检测\\Images";
			// 
			// toolStripTopBar
			// 
			this.toolStripTopBar.BackColor = System.Drawing.Color.Brown;
			this.toolStripTopBar.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold);
			this.toolStripTopBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStripTopBar.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.toolStripTopBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labSystemLog,
            this.labOperationUser,
            this.btnSwitchUser,
            this.toolStripSeparator10,
            this.menuMaterial,
            this.labEditCurrent,
            this.toolStripSeparator2,
            this.menuSystem,
            this.labClose,
            this.labFullScreen,
            this.labMinScreen});
			this.toolStripTopBar.Location = new System.Drawing.Point(0, 0);
			this.toolStripTopBar.Name = "toolStripTopBar";
			this.toolStripTopBar.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
			this.toolStripTopBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.toolStripTopBar.Size = new System.Drawing.Size(1400, 45);
			this.toolStripTopBar.TabIndex = 0;
			this.toolStripTopBar.Text = "toolStrip1";
			// 
			// labSystemLog
			// 
			this.labSystemLog.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
			this.labSystemLog.Image = ((System.Drawing.Image)(resources.GetObject("labSystemLog.Image")));
			this.labSystemLog.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.labSystemLog.Name = "labSystemLog";
			this.labSystemLog.Padding = new System.Windows.Forms.Padding(5, 5, 20, 5);
			this.labSystemLog.Size = new System.Drawing.Size(204, 42);
			this.labSystemLog.Text = "MISADEX 3D键高低检测";
			this.labSystemLog.ToolTipText = "MISADEX 3D键高低检测";
			// 
			// labOperationUser
			// 
			this.labOperationUser.Image = ((System.Drawing.Image)(resources.GetObject("labOperationUser.Image")));
			this.labOperationUser.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labOperationUser.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.labOperationUser.Name = "labOperationUser";
			this.labOperationUser.Padding = new System.Windows.Forms.Padding(10, 0, 5, 0);
			this.labOperationUser.Size = new System.Drawing.Size(110, 42);
			this.labOperationUser.Text = "工号：无";
			this.labOperationUser.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnSwitchUser
			// 
			this.btnSwitchUser.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnSwitchUser.Image = ((System.Drawing.Image)(resources.GetObject("btnSwitchUser.Image")));
			this.btnSwitchUser.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnSwitchUser.Name = "btnSwitchUser";
			this.btnSwitchUser.Size = new System.Drawing.Size(28, 42);
			this.btnSwitchUser.Text = "toolStripButton1";
			this.btnSwitchUser.ToolTipText = "切换工号";
			this.btnSwitchUser.Click += new System.EventHandler(this.btnSwitchUser_Click);
			// 
			// toolStripSeparator10
			// 
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			this.toolStripSeparator10.Size = new System.Drawing.Size(6, 45);
			// 
			// menuMaterial
			// 
			this.menuMaterial.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuMaterialManager,
            this.toolStripSeparator6,
            this.menuMaterialChange,
            this.toolStripSeparator1,
            this.menuMaterialReDetect,
            this.toolStripSeparator9,
            this.menuClearDetection});
			this.menuMaterial.ForeColor = System.Drawing.Color.White;
			this.menuMaterial.Image = global::SeldeVan.Properties.Resources.icon_material_white;
			this.menuMaterial.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.menuMaterial.Name = "menuMaterial";
			this.menuMaterial.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.menuMaterial.Size = new System.Drawing.Size(114, 42);
			this.menuMaterial.Tag = "material";
			this.menuMaterial.Text = "物料设置";
			this.menuMaterial.DropDownClosed += new System.EventHandler(this.DropDownMenuItem_DropDownClosed);
			this.menuMaterial.DropDownOpening += new System.EventHandler(this.DropDownMenuItem_DropDownOpening);
			// 
			// menuMaterialManager
			// 
			this.menuMaterialManager.Name = "menuMaterialManager";
			this.menuMaterialManager.Size = new System.Drawing.Size(180, 22);
			this.menuMaterialManager.Text = "物料管理";
			this.menuMaterialManager.Click += new System.EventHandler(this.menuMaterialManager_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(177, 6);
			// 
			// menuMaterialChange
			// 
			this.menuMaterialChange.Name = "menuMaterialChange";
			this.menuMaterialChange.Size = new System.Drawing.Size(180, 22);
			this.menuMaterialChange.Text = "物料切换";
			this.menuMaterialChange.Click += new System.EventHandler(this.menuMaterialManager_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(177, 6);
			// 
			// menuMaterialReDetect
			// 
			this.menuMaterialReDetect.Name = "menuMaterialReDetect";
			this.menuMaterialReDetect.Size = new System.Drawing.Size(180, 22);
			this.menuMaterialReDetect.Text = "物料复检";
			this.menuMaterialReDetect.Click += new System.EventHandler(this.menuMaterialReDetect_Click);
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(177, 6);
			// 
			// menuClearDetection
			// 
			this.menuClearDetection.Name = "menuClearDetection";
			this.menuClearDetection.Size = new System.Drawing.Size(180, 22);
			this.menuClearDetection.Text = "清空检测对象";
			this.menuClearDetection.Click += new System.EventHandler(this.menuClearDetection_Click);
			// 
			// labEditCurrent
			// 
			this.labEditCurrent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.labEditCurrent.Image = ((System.Drawing.Image)(resources.GetObject("labEditCurrent.Image")));
			this.labEditCurrent.Name = "labEditCurrent";
			this.labEditCurrent.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.labEditCurrent.Size = new System.Drawing.Size(34, 42);
			this.labEditCurrent.Text = "编辑";
			this.labEditCurrent.ToolTipText = "编辑当前物料";
			this.labEditCurrent.Click += new System.EventHandler(this.labEditCurrent_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 45);
			// 
			// menuSystem
			// 
			this.menuSystem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuGlobalParameter,
            this.toolStripSeparator8,
            this.menuSystemPermission,
            this.toolStripSeparator11,
            this.btnRestartAccelerator});
			this.menuSystem.ForeColor = System.Drawing.Color.White;
			this.menuSystem.Image = global::SeldeVan.Properties.Resources.icon_setting_white;
			this.menuSystem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.menuSystem.Name = "menuSystem";
			this.menuSystem.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.menuSystem.Size = new System.Drawing.Size(114, 42);
			this.menuSystem.Tag = "setting";
			this.menuSystem.Text = "系统设置";
			this.menuSystem.DropDownClosed += new System.EventHandler(this.DropDownMenuItem_DropDownClosed);
			this.menuSystem.DropDownOpening += new System.EventHandler(this.DropDownMenuItem_DropDownOpening);
			// 
			// menuGlobalParameter
			// 
			this.menuGlobalParameter.Name = "menuGlobalParameter";
			this.menuGlobalParameter.Size = new System.Drawing.Size(180, 22);
			this.menuGlobalParameter.Text = "全局参数";
			this.menuGlobalParameter.Click += new System.EventHandler(this.menuGlobalParameter_Click);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(177, 6);
			this.toolStripSeparator8.Visible = false;
			// 
			// menuSystemPermission
			// 
			this.menuSystemPermission.Name = "menuSystemPermission";
			this.menuSystemPermission.Size = new System.Drawing.Size(180, 22);
			this.menuSystemPermission.Text = "系统权限";
			this.menuSystemPermission.Visible = false;
			this.menuSystemPermission.Click += new System.EventHandler(this.menuSystemPermission_Click);
			// 
			// labClose
			// 
			this.labClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.labClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.labClose.Image = ((System.Drawing.Image)(resources.GetObject("labClose.Image")));
			this.labClose.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.labClose.Name = "labClose";
			this.labClose.Padding = new System.Windows.Forms.Padding(5, 0, 20, 0);
			this.labClose.Size = new System.Drawing.Size(49, 42);
			this.labClose.Text = "退出系统";
			this.labClose.ToolTipText = "退出系统";
			this.labClose.Click += new System.EventHandler(this.menuExit_Click);
			// 
			// labFullScreen
			// 
			this.labFullScreen.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.labFullScreen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.labFullScreen.Image = ((System.Drawing.Image)(resources.GetObject("labFullScreen.Image")));
			this.labFullScreen.Name = "labFullScreen";
			this.labFullScreen.Padding = new System.Windows.Forms.Padding(5, 0, 10, 0);
			this.labFullScreen.Size = new System.Drawing.Size(39, 42);
			this.labFullScreen.Text = "全屏";
			this.labFullScreen.ToolTipText = "全屏";
			this.labFullScreen.Click += new System.EventHandler(this.menuFullScreen_Click);
			// 
			// labMinScreen
			// 
			this.labMinScreen.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.labMinScreen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.labMinScreen.Image = global::SeldeVan.Properties.Resources.icon_min_white_32;
			this.labMinScreen.Name = "labMinScreen";
			this.labMinScreen.Padding = new System.Windows.Forms.Padding(5, 0, 10, 0);
			this.labMinScreen.Size = new System.Drawing.Size(39, 42);
			this.labMinScreen.Text = "最小化";
			this.labMinScreen.ToolTipText = "最小化";
			this.labMinScreen.Click += new System.EventHandler(this.labMinScreen_Click);
			// 
			// toolStripBottomBar
			// 
			this.toolStripBottomBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
			this.toolStripBottomBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.toolStripBottomBar.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.toolStripBottomBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStripBottomBar.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.toolStripBottomBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labVersion,
            this.labVersionTitle,
            this.toolStripSeparator5,
            this.labScale,
            this.toolStripSeparator3,
            this.labMouseLocation,
            this.toolStripSeparator4,
            this.labMouseHeight,
            this.toolStripSeparator7,
            this.labRoiHeight});
			this.toolStripBottomBar.Location = new System.Drawing.Point(0, 835);
			this.toolStripBottomBar.Name = "toolStripBottomBar";
			this.toolStripBottomBar.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
			this.toolStripBottomBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.toolStripBottomBar.Size = new System.Drawing.Size(1400, 25);
			this.toolStripBottomBar.TabIndex = 9;
			this.toolStripBottomBar.Text = "toolStrip1";
			// 
			// labVersion
			// 
			this.labVersion.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.labVersion.ForeColor = System.Drawing.Color.White;
			this.labVersion.Name = "labVersion";
			this.labVersion.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
			this.labVersion.Size = new System.Drawing.Size(41, 22);
			this.labVersion.Text = "1.1.0";
			// 
			// labVersionTitle
			// 
			this.labVersionTitle.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.labVersionTitle.ForeColor = System.Drawing.Color.White;
			this.labVersionTitle.Name = "labVersionTitle";
			this.labVersionTitle.Size = new System.Drawing.Size(48, 22);
			this.labVersionTitle.Text = "Version:";
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
			// 
			// labScale
			// 
			this.labScale.Name = "labScale";
			this.labScale.Size = new System.Drawing.Size(35, 22);
			this.labScale.Text = "100%";
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
			// 
			// labMouseLocation
			// 
			this.labMouseLocation.Name = "labMouseLocation";
			this.labMouseLocation.Size = new System.Drawing.Size(30, 22);
			this.labMouseLocation.Text = "{0,0}";
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
			// 
			// labMouseHeight
			// 
			this.labMouseHeight.Name = "labMouseHeight";
			this.labMouseHeight.Size = new System.Drawing.Size(39, 22);
			this.labMouseHeight.Text = "-999.0";
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
			// 
			// labRoiHeight
			// 
			this.labRoiHeight.Name = "labRoiHeight";
			this.labRoiHeight.Size = new System.Drawing.Size(0, 22);
			// 
			// splitContainerMain
			// 
			this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainerMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.splitContainerMain.Location = new System.Drawing.Point(0, 45);
			this.splitContainerMain.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
			this.splitContainerMain.Name = "splitContainerMain";
			// 
			// splitContainerMain.Panel1
			// 
			this.splitContainerMain.Panel1.Controls.Add(this.splitContainerLeft);
			this.splitContainerMain.Panel1.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
			// 
			// splitContainerMain.Panel2
			// 
			this.splitContainerMain.Panel2.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.splitContainerMain.Size = new System.Drawing.Size(1400, 790);
			this.splitContainerMain.SplitterDistance = 1029;
			this.splitContainerMain.SplitterWidth = 5;
			this.splitContainerMain.TabIndex = 10;
			// 
			// kryptonPage2
			// 
			this.kryptonPage2.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
			this.kryptonPage2.Flags = 65534;
			this.kryptonPage2.LastVisibleSet = true;
			this.kryptonPage2.MinimumSize = new System.Drawing.Size(50, 50);
			this.kryptonPage2.Name = "kryptonPage2";
			this.kryptonPage2.Size = new System.Drawing.Size(100, 100);
			this.kryptonPage2.Text = "kryptonPage2";
			this.kryptonPage2.ToolTipTitle = "Page ToolTip";
			this.kryptonPage2.UniqueName = "8A0B3DB06AA64F529688EF867EA090E2";
			// 
			// kryptonContextMenuItem1
			// 
			this.kryptonContextMenuItem1.Text = "Menu Item";
			// 
			// btnRestartAccelerator
			// 
			this.btnRestartAccelerator.Name = "btnRestartAccelerator";
			this.btnRestartAccelerator.Size = new System.Drawing.Size(180, 22);
			this.btnRestartAccelerator.Text = "重启LMI加速器";
			this.btnRestartAccelerator.Click += new System.EventHandler(this.btnRestartAccelerator_Click);
			// 
			// toolStripSeparator11
			// 
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			this.toolStripSeparator11.Size = new System.Drawing.Size(177, 6);
			// 
			// FrmMain
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
			this.ClientSize = new System.Drawing.Size(1400, 860);
			this.Controls.Add(this.splitContainerMain);
			this.Controls.Add(this.toolStripBottomBar);
			this.Controls.Add(this.toolStripTopBar);
			this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.ForeColor = System.Drawing.Color.White;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
			this.Name = "FrmMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "MISADEX 3D键高低检测";
			this.groupContorl.ResumeLayout(false);
			this.pnlControl.ResumeLayout(false);
			this.panelSN.ResumeLayout(false);
			this.splitContainerLeft.Panel1.ResumeLayout(false);
			this.splitContainerLeft.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainerLeft)).EndInit();
			this.splitContainerLeft.ResumeLayout(false);
			this.splitContainerTop.Panel1.ResumeLayout(false);
			this.splitContainerTop.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainerTop)).EndInit();
			this.splitContainerTop.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.HeaderGroupResult.Panel)).EndInit();
			this.HeaderGroupResult.Panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.HeaderGroupResult)).EndInit();
			this.HeaderGroupResult.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.mainCanvasWorkspace)).EndInit();
			this.mainCanvasWorkspace.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.canvasWorkspaceCell1)).EndInit();
			this.canvasWorkspaceCell1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.canvasPage1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.canvasWorkspaceCell2)).EndInit();
			this.canvasWorkspaceCell2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.canvasPage2)).EndInit();
			this.toolStripTopBar.ResumeLayout(false);
			this.toolStripTopBar.PerformLayout();
			this.toolStripBottomBar.ResumeLayout(false);
			this.toolStripBottomBar.PerformLayout();
			this.splitContainerMain.Panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).EndInit();
			this.splitContainerMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.kryptonPage2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Button btnStart;
		private System.Windows.Forms.GroupBox groupContorl;
		private System.Windows.Forms.ImageList imageListSmall;
		private System.Windows.Forms.SplitContainer splitContainerLeft;
		private System.Windows.Forms.Panel pnlControl;
		private System.Windows.Forms.FolderBrowserDialog localFileImageFolder;
		private System.Windows.Forms.ToolStrip toolStripTopBar;
		private System.Windows.Forms.ToolStripDropDownButton menuMaterial;
		private System.Windows.Forms.ToolStripMenuItem menuMaterialManager;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripLabel labSystemLog;
		private System.Windows.Forms.ToolStripDropDownButton menuSystem;
		private System.Windows.Forms.ToolStripMenuItem menuGlobalParameter;
		private System.Windows.Forms.ToolStrip toolStripBottomBar;
		private System.Windows.Forms.ToolStripLabel labVersion;
		private System.Windows.Forms.ToolStripLabel labVersionTitle;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.GroupBox groupLogs;
		private System.Windows.Forms.ToolStripMenuItem menuMaterialChange;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripLabel labClose;
		private System.Windows.Forms.ToolStripLabel labFullScreen;
		private System.Windows.Forms.ToolStripLabel labEditCurrent;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem menuMaterialReDetect;
		private System.Windows.Forms.GroupBox groupIOMonitor;
		private System.Windows.Forms.ToolStripLabel labScale;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.SplitContainer splitContainerMain;
		private System.Windows.Forms.ToolStripLabel labMouseLocation;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripLabel labMouseHeight;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripLabel labRoiHeight;
		private System.Windows.Forms.ToolStripLabel labMinScreen;
		private System.Windows.Forms.ToolStripMenuItem menuSystemPermission;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
		private System.Windows.Forms.ToolStripMenuItem menuClearDetection;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
		private System.Windows.Forms.ToolStripButton labOperationUser;
		private System.Windows.Forms.ToolStripButton btnSwitchUser;
		private System.Windows.Forms.Label txtSN;
		private System.Windows.Forms.Panel panelSN;
		private System.Windows.Forms.SplitContainer splitContainerTop;
		private System.Windows.Forms.Label labScanTitle;
		private System.Windows.Forms.Splitter splitterIoAndLogs;
		private ComponentFactory.Krypton.Workspace.KryptonWorkspace mainCanvasWorkspace;
		private ComponentFactory.Krypton.Workspace.KryptonWorkspaceCell canvasWorkspaceCell1;
		private ComponentFactory.Krypton.Navigator.KryptonPage canvasPage1;
		private ComponentFactory.Krypton.Workspace.KryptonWorkspaceCell canvasWorkspaceCell2;
		private ComponentFactory.Krypton.Navigator.KryptonPage canvasPage2;
		private ComponentFactory.Krypton.Navigator.KryptonPage kryptonPage2;
		private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup HeaderGroupResult;
		private ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup btnHeaderSwitchMode;
		private ComponentFactory.Krypton.Toolkit.KryptonContextMenu ContextMenuMode;
		private ComponentFactory.Krypton.Toolkit.KryptonContextMenuHeading ContextMenuModeHeading;
		private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems ContextMenuModeItems;
		private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems kryptonContextMenuItems1;
		private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem1;
		private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems kryptonContextMenuItems3;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
		private System.Windows.Forms.ToolStripMenuItem btnRestartAccelerator;
	}
}
