/*
 * The main window of a 3D key-height detection station: it hosts the designer-built layout, adds
 * the runtime controls, and ties operator input to the detection engine. The constructor runs the
 * designer layout first, then InitializeMyComponent, which sets up the UI thread environment,
 * hooks the keyboard scanner monitor and Bootstrapper start/stop events, subscribes to project
 * notifications, and places two result canvases, an IO monitor, a log view and a statistics panel.
 * The start button toggles Bootstrapper under a one-slot static semaphore, and Bootstrapper's
 * events call back into RefreshDetectButton to update the UI. The detect-mode menu writes
 * AppConfig.Instance.DetectMode and shows one or two canvas cells. Notification subscriptions are
 * dropped when the window handle is destroyed.
 */
using Keyboard.Core;
using Keyboard.Core.Message;
using Keyboard.Core.Notification;
using SeldeVan.Detect;
using SeldeVan.Forms;
using SeldeVan.Notification;
using SeldeVan.Material;
using SeldeVan.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using SeldeVan.Common;
using SeldeVan._3D;

namespace SeldeVan.Forms
{
	public partial class FrmMain : Form
	{
		private const float SplitHPercent = 0.82f;
		private const float SplitVPercent = 0.18f;
		private UserControls.IOMonitor _ioMonitorControl;
		private UserControls.MonitorLog _monitorLogControl;
		private UserControls.DetectResultRoiCanvas _resultRoiCanvas1;
		private UserControls.DetectResultRoiCanvas _resultRoiCanvas2;
		private UserControls.DetectResultStatistics _resultStatistics;
		/// <summary>
		/// Icons for the top-bar drop-downs, keyed by each button's Tag: the plain key ("material",
		/// "setting") is the closed icon and the key plus "_open" is the open icon. The dictionary
		/// is rebuilt in InitializeMyComponent.
		/// </summary>
		private Dictionary<string, Image> _menuItemImages = new Dictionary<string, Image>();
		/// <summary>
		/// Handles returned by EventNotificationCenter.Subcribe, kept so that OnHandleDestroyed can
		/// unsubscribe all of them in one call.
		/// </summary>
		private readonly List<EventSubscribeResponse> _eventSubcribes = new List<EventSubscribeResponse>();
		/// <summary>
		/// Static, so one slot is shared by every FrmMain instance. btnStart_Click holds it while
		/// starting or stopping.
		/// </summary>
		private static readonly SemaphoreSlim MainUiSemaphoreSlim = new SemaphoreSlim(1, 1);//主界面是否正在进行某些操作

		/// <summary>
		/// Toggled between "Default" and "Grid" by btnLayoutMenuItem_Click. With any other value a
		/// click changes no layout and only resets the cell buttons.
		/// </summary>
		private string _workSpaceLayoutName = "Default";

	    public FrmMain()
		{
			// Must come first: InitializeMyComponent adds controls into designer containers such
			// as groupIOMonitor and canvasPage1, and reads menuMaterial.Tag.
			InitializeComponent();
            InitializeMyComponent();
        }

        private void InitializeMyComponent()
        {
			// Lets the form's OnKeyDown see keys before the focused child control, so scanner
			// keystrokes reach KeyboardInputMonitor wherever focus is.
			this.KeyPreview = true;
			Startup.InitMainUiThreadEnvironment();
            // ReceiveInputKey shows the growing SN text. ReceiveFinished colours the full SN by
            // validation.
            KeyboardInputMonitor.Instance.ReceiveInputKey += OnSNReceiveInputKey;
            KeyboardInputMonitor.Instance.ReceiveFinished += OnSnReceiveFinished;
			Bootstrapper.Init(true);
			// Start and stop both go to the same handler, which reads Bootstrapper.IsStarted to
			// decide the UI state.
			Bootstrapper.DetectStartedHandler += RefreshDetectButton;
			Bootstrapper.DetectStopHandler += RefreshDetectButton;
			_eventSubcribes.Add(EventNotificationCenter.Subcribe<ProjectScanFinishedNotificationData>(OnProjectScanFinished, true));
			_eventSubcribes.Add(EventNotificationCenter.Subcribe<ProjectDetectFinishedNotificationData>(OnProjectDetectFinished, true));
			_eventSubcribes.Add(EventNotificationCenter.Subcribe<ProjectChangedEventNotificationData>(OnProjectChanged, true));

			// The form is borderless, so dragging the top bar moves the window. Dragging is
			// skipped while the window is full screen.
			toolStripTopBar.MouseDown += (object sender, MouseEventArgs args) =>
			{
				if (IsFullScreen)
					return;
				WinFormUtil.DragMoveEventHandler.Invoke(this.Handle, args);
			};
			_ioMonitorControl = new UserControls.IOMonitor() { Dock = DockStyle.Fill };
			groupIOMonitor.Controls.Add(_ioMonitorControl);

			_monitorLogControl = new UserControls.MonitorLog() { Dock = DockStyle.Fill };
			groupLogs.Controls.Add(_monitorLogControl);

			// Both canvases get the same four bottom-bar labels, so the bar shows whatever the
			// canvas that wrote last put there.
			_resultRoiCanvas1 = new UserControls.DetectResultRoiCanvas(1)
			{
				Dock = DockStyle.Fill,
				LabScale = labScale,
				LabMouseHeight = labMouseHeight,
				LabMouseLocation = labMouseLocation,
				LabRoiHeight = labRoiHeight,
			};
			_resultRoiCanvas2 = new UserControls.DetectResultRoiCanvas(2)
			{
				Dock = DockStyle.Fill,
				LabScale = labScale,
				LabMouseHeight = labMouseHeight,
				LabMouseLocation = labMouseLocation,
				LabRoiHeight = labRoiHeight,
			};
			canvasPage1.Controls.Add(_resultRoiCanvas1);
			canvasPage2.Controls.Add(_resultRoiCanvas2);
			_resultStatistics = new UserControls.DetectResultStatistics() { Dock = DockStyle.Fill };
			this.splitContainerMain.Panel2.Controls.Add(_resultStatistics);
			//初始化菜单工具
			_menuItemImages = new Dictionary<string, Image>
			{
				["menu"] = Resources.icon_menu_white,
				["menu_open"] = Resources.icon_menu,
				["material"] = Resources.icon_material_white,
				["material_open"] = Resources.icon_material,
				["setting"] = Resources.icon_setting_white,
				["setting_open"] = Resources.icon_setting,
			};
			// The Tags "material" and "setting" come from the designer. A Tag without a matching
			// key would make the indexer throw KeyNotFoundException.
			menuMaterial.Image = _menuItemImages[$"{menuMaterial.Tag}"];
			menuSystem.Image = _menuItemImages[$"{menuSystem.Tag}"];
			InitDetectModeContextMenuItems();
			FixControlFlicker();
		}

		private void FixControlFlicker()
		{
		}

		/// <summary>
		/// Builds one menu item per DetectMode entry. The Tag holds the enum key as a string, so
		/// ContextMenuItemMode_Click can parse it back and ContextMenuMode_Opening can compare it
		/// with the configured mode.
		/// </summary>
		private void InitDetectModeContextMenuItems()
		{
	        var items = new List<ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase>();
            foreach (var item in typeof(DetectMode).ToEnumArrayList())
	        {
                var menuItem = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem() { Tag = item.Key.ToString(), Text = item.Value};
		        menuItem.Click += ContextMenuItemMode_Click;
		        items.Add(menuItem);
	        }
		    ContextMenuModeItems.Items.AddRange(items.ToArray());
		    // Applying the saved mode writes it back to AppConfig and sets the header description
		    // and the cell visibility to match it.
		    SwitchDetectionMode(AppConfig.Instance.DetectMode);
        }

		private void AutoSizeListViewColumnWidth()
		{
			// Skips the resize when the statistics control is missing or its window handle does
			// not exist yet.
			if (this._resultStatistics == null || !this._resultStatistics.IsHandleCreated)
				return;

			this._resultStatistics.AutoSizeListViewColumnWidth();
		}


		#region Windows 事件

		protected override void OnLoad(EventArgs e)
		{
			// The last project is loaded only if MaterialManager still has it. Otherwise
			// SetMaterialName finds no current name and the menu keeps its designer text.
			if (MaterialManager.Instance.Exist(AppConfig.Instance.LastProjectName))
				MaterialManager.Instance.LoadProject(AppConfig.Instance.LastProjectName);
			SetMaterialName(); //设置当前物料名称
			SetUserName();
			Bootstrapper.ClearDiskUsage();//清除磁盘统计
			// Clears the placeholder SN text set in the designer.
			txtSN.Text = string.Empty;
			base.OnLoad(e);
		}


		protected override void OnHandleDestroyed(EventArgs e)
		{
			// Unsubscribing here stops project notifications from reaching a form whose handle is
			// gone.
			EventNotificationCenter.UnSubscribe(_eventSubcribes.ToArray());
			base.OnHandleDestroyed(e);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);

			// The designer sets FormBorderStyle to None, so maximizing here counts as full screen
			// and the button label flips to the exit text.
			labFullScreen.ToolTipText = labFullScreen.Text = IsFullScreen ? "退出全屏" : "全屏";
		}

		/// <summary>
		/// 监控键盘响应
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			//工作状态下监视按键
            KeyboardInputMonitor.Instance.Invoke(e);
			base.OnKeyDown(e);
		}

		#endregion

		#region 窗口标题事件

		private void txtSN_DoubleClick(object sender, EventArgs e)
		{
            // Clears the monitor's buffered input as well as the label, so the next scan starts
            // from empty.
            KeyboardInputMonitor.Instance.Clear();
			txtSN.Text = string.Empty;
		}

		private void btnSwitchUser_Click(object sender, EventArgs e)
		{
			using (var frm = new FrmSwitchUser())
			{
				if (frm.ShowDialog() == DialogResult.OK)
				{
					SetUserName();
				}
			}
		}




		/// <summary>
		/// True only when the window is both borderless and maximized.
		/// </summary>
		private bool IsFullScreen => this.FormBorderStyle == FormBorderStyle.None && this.WindowState == FormWindowState.Maximized;

		private void labMinScreen_Click(object sender, EventArgs e)
		{
			this.WindowState = FormWindowState.Minimized;
		}

		#endregion

		#region 菜单栏


		/// <summary>
		/// 切换界面布局
		/// </summary>
		private void btnLayoutMenuItem_Click(object sender, EventArgs e)
		{
			// Layout changes are refused while a canvas is rendering, and also when the workspace
			// has fewer than two pages.
			if (UiInteractionMgr.IsRenderCanvas)
			{
				return;
			}
			if(this.mainCanvasWorkspace.PageCount <2)
				return;
			if (_workSpaceLayoutName == "Default")
			{
				mainCanvasWorkspace.ApplyGridPages();
				_workSpaceLayoutName = "Grid";
			}
			else if (_workSpaceLayoutName == "Grid")
			{
				mainCanvasWorkspace.ApplySingleCell();
				_workSpaceLayoutName = "Default";
			}
			// After the layout change, every cell now in the workspace gets its close and context
			// buttons hidden and its maximize button shown again.
			ReSetWorkCellButton();
		}

		/// <summary>
		/// 重置单元格按钮按钮
		/// </summary>
		private void ReSetWorkCellButton()
		{
			for (var cell = this.mainCanvasWorkspace.FirstCell();
				cell != null;
				cell = this.mainCanvasWorkspace.NextCell(cell))
			{
				cell.Button.CloseButtonDisplay = ComponentFactory.Krypton.Navigator.ButtonDisplay.Hide;
				cell.Button.ContextButtonDisplay = ComponentFactory.Krypton.Navigator.ButtonDisplay.Hide;
				cell.MaximizeRestoreButton.Visible = true;
			}
		}

		/// <summary>
		/// Normal goes to Maximized. Any other state, including Minimized, goes to Normal and
		/// clears TopMost.
		/// </summary>
		private void menuFullScreen_Click(object sender, EventArgs e)
		{
			if (this.WindowState == FormWindowState.Normal)
			{
				this.WindowState = FormWindowState.Maximized;
			}
			else
			{
				this.WindowState = FormWindowState.Normal;
				this.TopMost = false;
			}
			this.Refresh();
		}
		/// <summary>
		/// 退出程序
		/// </summary>
		private void menuExit_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(@"确定要退出系统!", @"提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
			{
				Application.Exit();
			}
		}

        private void menuClearDetection_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(@"清空物料后，当前尚未检测完毕的任务也会一并删除，确定要清?!", @"提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
                return;
			// Clears the SN text, the Bootstrapper state, both canvases (with true) and the
			// statistics, in that order.
			txtSN.Text = string.Empty;
            Bootstrapper.Clear();
            _resultRoiCanvas1.ClearCanvas(true);
            _resultRoiCanvas2.ClearCanvas(true);
            _resultStatistics.ClearData();
        }

        private async void menuMaterialReDetect_Click(object sender, EventArgs e)
        {
	        // A recheck is refused while detection runs or when no material with a name is loaded.
	        if (Bootstrapper.IsStarted)
	        {
                MessageBox.Show("运行模式下无法进行手动复检，请先停止运行!", @"提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (string.IsNullOrEmpty(MaterialManager.Current?.Name))
            {
                MessageBox.Show("请先加载物料配置!", @"提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            var success = false;
            var msg = string.Empty;
            // The menu item stays disabled until the finally block, so a second recheck cannot
            // begin while one is awaited.
            this.menuMaterialReDetect.Enabled = false;
            try
            {
                using (var fileDialog = new OpenFileDialog())
                {
                    // The dialog opens in the Result folder under the application base directory
                    // and lists only .data files.
                    fileDialog.InitialDirectory = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Result");
                    fileDialog.Filter = "LMI 3D扫描数据|*.data";
                    fileDialog.FilterIndex = 0;
                    fileDialog.RestoreDirectory = false;
                    fileDialog.CheckPathExists = true;
                    fileDialog.DefaultExt = ".data".TrimStart('.');
                    if (fileDialog.ShowDialog() != DialogResult.OK)
                    {
	                    // Returning from inside the try still runs the finally, which shows no box
	                    // while there is no message.
	                    return;
                    }
                    string fileName = fileDialog.FileName;
                    if (!System.IO.File.Exists(fileName))
                    {
                        msg = "选择的3D数据文件不存在，请检查";
                        success = false;
                        return;
                    }
                    // The await resumes on the UI thread through the WinForms synchronization
                    // context, so the finally block can touch the menu item and show message
                    // boxes.
                    var result = await Bootstrapper.RunRecheck(fileName);
                    success = result.Success;
                    msg = result.Message;
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                success = false;
            }
            finally
            {
                this.menuMaterialReDetect.Enabled = true;
                // Outcomes: success shows the completion box; failure with a message shows the
                // error box; failure with no message, as on cancel, shows nothing.
                if (!success && !string.IsNullOrEmpty(msg))
                {
                    MessageBox.Show("手动复检失败:"+msg, @"提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (success)
                {
                    MessageBox.Show("手动复检完成", @"提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        private void btnRestartAccelerator_Click(object sender, EventArgs e)
        {
            // Needs password confirmation first. The accelerator is uninitialized, 500 ms pass, it
            // is started, and another 500 ms pass. The result is sent through MessageCenter, and
            // only exceptions produce a message box.
            if (!FrmPwdConfirm.CheckLogin(true)) return;
            try
            {
                LMI3DManager.Instance.UnInit();
                Thread.Sleep(500);
                bool ok = LMI3DManager.Instance.StartGoAccelerator();
                Thread.Sleep(500);
                MessageCenter.Instance.Send("LMI加速器手动重启" + (ok?"成功":"失败"), ok?MessageType.Success:MessageType.Error);
            }
            catch (Exception exception)
            {
                MessageBox.Show("操作出错:" + exception.Message, @"提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void DropDownMenuItem_DropDownOpening(object sender, EventArgs e)
		{
			// The open-icon key is built from the Tag, for example "setting" becomes
			// "setting_open". The text turns black while the drop-down is open and DropDownClosed
			// restores white and the plain icon.
			var menuItem = sender as ToolStripDropDownButton;
			if (menuItem != null)
			{
				menuItem.Image = _menuItemImages[$"{menuItem.Tag}_open"];
				menuItem.ForeColor = Color.Black;
			}
		}

		private void DropDownMenuItem_DropDownClosed(object sender, EventArgs e)
		{
			var menuItem = sender as ToolStripDropDownButton;
			if (menuItem != null)
			{
				menuItem.ForeColor = Color.White;
				menuItem.Image = _menuItemImages[$"{menuItem.Tag}"];
			}
		}

		#endregion

		#region ListView

		private void ListView_DrawItem(object sender, DrawListViewItemEventArgs e)
		{
			e.DrawDefault = true;
		}

		private void ListView_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
		{
			// Fills the header with the same 48,48,48 grey as the form before the default text is
			// drawn.
			e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(48, 48, 48)), e.Bounds);
			e.DrawText();
		}

		#endregion



		#region 操作按钮
		//编辑当前物料
		private void labEditCurrent_Click(object sender, EventArgs e)
		{
            if (string.IsNullOrEmpty(MaterialManager.Current?.Name))
			{
                MessageBox.Show("请先加载物料配置!", @"提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			if (!FrmPwdConfirm.CheckLogin(true)) return;
            // The manager form opens on the current material. On OK the top-bar material name is
            // refreshed, since it may have changed.
            using (var frm = new FrmMaterialManager() { MaterialName = MaterialManager.Current.Name })
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    SetMaterialName();
                }
            }
		}


		private void menuMaterialManager_Click(object sender, EventArgs e)
		{
			if (!FrmPwdConfirm.CheckLogin(true)) return;
			using (var frm = new FrmMaterial())
			{
				if (frm.ShowDialog() == DialogResult.OK)
				{
					SetMaterialName();
				}
			}	
		}


		//设置
		private void menuGlobalParameter_Click(object sender, EventArgs e)
		{
			if (!FrmPwdConfirm.CheckLogin(true)) return;
			using (var frm = new FrmAppConfig())
			{
				if (frm.ShowDialog() == DialogResult.OK)
				{
					// After global parameters are saved, the IO monitor reloads its data.
					_ioMonitorControl.InitData();
				}
			}
		}

		//系统权限
		private void menuSystemPermission_Click(object sender, EventArgs e)
		{
			if (!FrmPwdConfirm.CheckLogin(true)) return;

			using (var frm = new FrmUser())
			{
				if (frm.ShowDialog() == DialogResult.OK)
				{

				}
			}
		}

		//开始检测
		private void btnStart_Click(object sender, EventArgs e)
		{
			// Without a current material there is nothing to detect, so the click stops before the
			// semaphore is taken.
			if (MaterialManager.Current == null)
			{
				MessageBox.Show("当前物料尚未配置，无法执行检测!", @"提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// The semaphore has one slot and is waited on for only 1 ms, so a second click
			// while a start or stop is still running returns at once instead of queuing
			// another Start or Stop. The wait sits before the try, so the finally releases
			// only a slot this click holds.
			if (!MainUiSemaphoreSlim.Wait(1))
			{
				return;
			}
			try
			{
				this.btnStart.Enabled = false;
				// A running engine is stopped only after the operator confirms. Otherwise the
				// click starts it. The button is disabled for the duration and re-enabled in the
				// finally block.
				if (Bootstrapper.IsStarted)
				{
					if (MessageBox.Show(@"请确保当前物料已全部检测完毕,确定要停止运行!", @"提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
					{
						return;
					}
					Bootstrapper.Stop();
				}
				else
				{
					Bootstrapper.Start();
				}
			}
			catch (Exception exception)
			{
				MessageBox.Show("操作出错:" + exception.Message, @"提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				this.btnStart.Enabled = true;
				MainUiSemaphoreSlim.Release();
			}
		}

		#endregion


		private void ContextMenuMode_Opening(object sender, CancelEventArgs e)
		{
		    // Each time the menu opens, the item whose Tag equals the configured mode is checked
		    // and all others are unchecked.
		    foreach (var menuItem in ContextMenuModeItems.Items)
		    {
		        var modeItem = menuItem as ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem;
		        if (modeItem == null)
		        {
                    continue;
		        }
                modeItem.Checked = modeItem.Tag?.ToString() == AppConfig.Instance.DetectMode.ToString();
            }
                
        }
		private void ContextMenuItemMode_Click(object sender, EventArgs e)
        {
            var menuItem = sender as ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem;
            if (menuItem == null)
                return;
            //解析检测模式
            if (Enum.TryParse<DetectMode>(menuItem.Tag?.ToString(), out var mode))
            {
                // Choosing the mode that is already active does nothing. A Tag that does not parse
                // as a DetectMode is ignored.
                if (AppConfig.Instance.DetectMode == mode)
                    return;
                SwitchDetectionMode(mode);
            }
        }

	 
	    /// <summary>
	    /// Normal and Thimble show only cell 1, without a maximize button. Thimble_Normal and
	    /// Normal_Thimble show both cells, each with a maximize button. Any other value leaves
	    /// visibility unchanged but still updates the config and the description.
	    /// </summary>
	    private void SwitchDetectionMode(DetectMode mode)
        {
            AppConfig.Instance.DetectMode = mode;
            HeaderGroupResult.ValuesPrimary.Description = mode.GetDescription();
            switch (mode)
            {
                case DetectMode.Normal:
                case DetectMode.Thimble:
                {
                    this.canvasWorkspaceCell1.Visible = true;
                    this.canvasWorkspaceCell1.MaximizeRestoreButton.Visible = false;
                    this.canvasWorkspaceCell2.Visible = false;
                    break;
                }
                case DetectMode.Thimble_Normal:
                case DetectMode.Normal_Thimble:
                {
                    this.canvasWorkspaceCell1.Visible = true;
                    this.canvasWorkspaceCell1.MaximizeRestoreButton.Visible = true;
                    this.canvasWorkspaceCell2.Visible = true;
                    this.canvasWorkspaceCell2.MaximizeRestoreButton.Visible = true;
                    break;
                }
            }
        }

        private void RefreshDetectButton(object sender, EventArgs e)
        {
            //改变按钮与窗口状态
            bool isStart = Bootstrapper.IsStarted;
            btnStart.Text = isStart ? @"停止运行" : @"开始运行";
            // While detection runs, the whole top bar and the mode button are disabled, so
            // material, settings and mode cannot change mid-run.
            toolStripTopBar.Enabled = !isStart;
			btnStart.Enabled = true;
            btnHeaderSwitchMode.Enabled = isStart ? ComponentFactory.Krypton.Toolkit.ButtonEnabled.False : ComponentFactory.Krypton.Toolkit.ButtonEnabled.True;
            // The scanner monitor follows the run state only when the current material has SN
            // checking on. Otherwise its IsStart is left as it was.
            if (MaterialManager.Current.SnCheck.EnableSNCheck)
                KeyboardInputMonitor.Instance.IsStart = isStart;
		}




		private void StartTestDetect(object sender, EventArgs e)
		{
			// Waits up to 100 ms for the shared slot and releases it at once, so the method
			// returns only after any start or stop holding the slot has finished, or after the
			// wait times out.
			if (!MainUiSemaphoreSlim.Wait(100))
			{
				return;
			}
			MainUiSemaphoreSlim.Release();
		}

		private void SetMaterialName()
		{
			// An empty or missing name leaves the menu text as it was.
			if (!string.IsNullOrEmpty(MaterialManager.Current?.Name))
			{
				menuMaterial.Text = MaterialManager.Current.Name;
			}
		}

		private void SetUserName()
		{
			var userName = AppConfig.Instance.Admin.LastLoginUserNumber;
			// An empty last-login number is shown as "无".
			labOperationUser.Text = "工号：" + (string.IsNullOrEmpty(userName) ? "无" : userName);
		}


		private void InitTestListViewEx()
		{
		}


		#region 测试方法


		/// <summary>
		/// 处理BMP文件内容
		/// </summary>
		private void ProcessSBWBitmap()
		{
			var bitmap = new Bitmap(1024, 768, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			var graphics = Graphics.FromImage(bitmap);
			graphics.FillRectangle(new SolidBrush(Color.White), new Rectangle(0, 0, bitmap.Width, bitmap.Height));
			var pen = new Pen(Color.Black, 2);
			// Draws a 2 px black line every 6 px. For a height of 768 that is 768 / 6 = 128 lines,
			// at y = 0, 6, …, 762.
			for (var i = 0; i < bitmap.Height / 6; i++)
			{
				graphics.DrawLine(pen, new Point(0, i * 6), new Point(bitmap.Width - 1, i * 6));
			}
			bitmap.Save("D:\\test.bmp", System.Drawing.Imaging.ImageFormat.Bmp);
		}

		#endregion

		private void OnSnReceiveFinished(object sender, string sn)
		{
			// Empty SNs are ignored. When SN checking is on, the text turns green if Validate
			// passes and brown if it fails.
			if(string.IsNullOrEmpty(sn)) return;
			if (!MaterialManager.Current.SnCheck.EnableSNCheck)
				return;
            txtSN.ForeColor = MaterialManager.Current.SnCheck.Validate(sn) ? Color.Green : Color.Brown;
		}
		private void OnSNReceiveInputKey(object sender, string sn)
        {
            // Each keystroke shows the partial SN in black, which clears the colour left by the
            // previous validation.
            txtSN.Text = sn;
			txtSN.ForeColor = Color.Black;
        }



		#region 事件

		private void OnProjectScanFinished(ProjectScanFinishedNotificationData data)
        {
		}

		/// <summary>
		/// 项目检测完成事件
		/// </summary>
		private void OnProjectDetectFinished(ProjectDetectFinishedNotificationData data)
		{
			if (!IsHandleCreated)
				return;
		}

		/// <summary>
		/// A material chosen by its IO port: load it and, when asked, start again on it.
		/// </summary>
		private void OnProjectChanged(ProjectChangedEventNotificationData data)
		{
			// Notifications that arrive before the handle exists are ignored. Otherwise the named
			// project is loaded, the menu name is refreshed, and detection restarts when AutoStart
			// is set.
			if (!IsHandleCreated)
				return;
			MaterialManager.Instance.LoadProject(data.ProjectName);
			SetMaterialName();
			if (data.AutoStart)
				Bootstrapper.Start();
		}

		#endregion
	}
}
