/*
 * Edits the program-wide settings held in AppConfig.Instance through a three-tab dialog. The
 * constructor fills the IO card list and the enum choices of the grid combo columns. OnLoad then
 * runs InitFormData, which copies the config into the controls, seeds default IO groups and ports
 * when none exist, and splits the ports into an input list (Mode 0) and an output list (Mode 1)
 * bound to the two grids. The add and delete handlers change only those lists. btnSave_Click
 * writes every control back into AppConfig.Instance, rebuilds Ports from the two lists, saves and
 * closes with DialogResult.OK.
 */
using SeldeVan.Forms;
using SeldeVan.IO;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace SeldeVan.Forms
{
    public partial class FrmAppConfig : Form
    {
        /// <summary>
        /// Input port rows shown in gridInputView. They are created in InitFormData, so the add,
        /// delete and save handlers depend on OnLoad having run first.
        /// </summary>
        private BindingList<IOPortSetting> _inputIos;
        /// <summary>
        /// Output port rows shown in gridOutputView, with the same lifetime as _inputIos.
        /// </summary>
        private BindingList<IOPortSetting> _outputIos;

        public FrmAppConfig()
        {
            InitializeComponent();
            //2.E.由于弹出2D边缘图像窗体阻塞，出现无法移动主窗体问题时，设置参数配置窗体可以移动(放置在form1中无效)
            this.MouseDown += (sender, args) =>
            {
                // MouseDown only fires for clicks on the form's own surface, not on child
                // controls, so only a click on bare background starts the drag.
                Keyboard.Core.WinFormUtil.DragMoveEventHandler.Invoke(this.Handle, 
                    args);
            };
            //load io界面设定
            cmbIOBrand.Items.Clear();
            // The brand box is not DropDownList, so when InitFormData sets Text to a saved name
            // missing from this list, that name still shows and is saved back unchanged.
            cmbIOBrand.Items.AddRange(IOMonitorManager.IoControllerNames);
            // With auto-generation off, only the designer columns appear, matched to IOPortSetting
            // by DataPropertyName. Otherwise every public property, such as Mode, would get its
            // own column.
            gridInputView.AutoGenerateColumns = false;
            gridOutputView.AutoGenerateColumns = false;
            // A combo column needs ValueType and a DataSource of enum values so that a bound enum
            // cell matches one of its items. A value not in the list makes the grid raise
            // DataError.
            colInputEventType.ValueType = typeof(IOPortEventType);
            colInputEventType.DataSource = Enum.GetValues(typeof(IOPortEventType));
            colInputMonitor.ValueType = typeof(IOMonitorMode);
            colInputMonitor.DataSource = Enum.GetValues(typeof(IOMonitorMode));
            colOutputEventType.ValueType = typeof(IOPortEventType);
            colOutputEventType.DataSource = Enum.GetValues(typeof(IOPortEventType));
            colOutputMonitor.ValueType = typeof(IOMonitorMode);
            colOutputMonitor.DataSource = Enum.GetValues(typeof(IOMonitorMode));
            // cmbSummaryExtension is DropDownList-style, so these two strings are the only values
            // a user can pick.
            cmbSummaryExtension.Items.AddRange(new object[] {
                ".csv",
                ".xlsx"
            });
        }
        /// <summary>
        /// 初始化表单数据
        /// </summary>
        private void InitFormData()
        {
            // Each Value assignment throws ArgumentOutOfRangeException when the stored value falls
            // outside that control's Minimum and Maximum. For the two resolution boxes that range
            // is the control default of 0 to 100. Nothing in this method catches the exception.
            txtXSolution.Value = Convert.ToDecimal(AppConfig.Instance.XResolution);
            txtYSolution.Value = Convert.ToDecimal(AppConfig.Instance.YResolution);
            txtKeySpaceMinWidth.Value = Convert.ToDecimal(AppConfig.Instance.KeySpaceMinWidth);
            txtKeySpaceMatchName.Text = AppConfig.Instance.KeySpaceMatchName;
            txtLMIIpAddr.Text = AppConfig.Instance.LmiListenIP?.ToString(CultureInfo.InvariantCulture);
            txtLMIPort.Value = AppConfig.Instance.LmiListenPort;
            txtLmiInitSleepMilliseconds.Value = Convert.ToDecimal(AppConfig.Instance.LmiInitSleepMilliseconds);
            txtLmiStartSleepMilliseconds.Value = Convert.ToDecimal(AppConfig.Instance.LmiStartSleepMilliseconds);
            chkEnableAccelerator.Checked = AppConfig.Instance.LmiGoAcceleratorEnable;
            txtAcceleratorExe.Text = AppConfig.Instance.LmiGoAccelerator;

            //显示端
            ChkIsSaveRawImage.Checked = AppConfig.Instance.IsSaveRawImage;
            txtRawImageSaveDays.Value = AppConfig.Instance.SavedResultKeepDays;
            txtSaveResultMinNumber.Value = AppConfig.Instance.SavedResultMinNumber;
            // DiskUsagePercent is stored as a fraction and shown as a percent, e.g. 0.9 becomes
            // 90.
            txtDiskUsagePercent.Value = Convert.ToDecimal(AppConfig.Instance.DiskUsagePercent * 100);
            IsSaveResultImage.Checked = AppConfig.Instance.IsSaveResultImage;
            KeepHistoryResultCount.Value = AppConfig.Instance.KeepHistoryResultCount;
            //admin
            txtAdminPwd.Text = AppConfig.Instance.Admin.AdminPassword;
            txtLoginTimeout.Value = AppConfig.Instance.Admin.LoginTimeoutMinutes;
            //汇总文件保存
            chkEnableSummarySave.Checked = AppConfig.Instance.SummarySave.Enabled;
            txtSummaryFolder.Text = AppConfig.Instance.SummarySave.FolderPath;
            cmbSummaryExtension.Text = AppConfig.Instance.SummarySave.FileExtension;

            //shopfloor
            chkEnableShopFloor.Checked = AppConfig.Instance.ShopFloor.EnableShopFloor;
            txtShopFloorFolder.Text = AppConfig.Instance.ShopFloor.ShopFloorFolder;
            txtMachineName.Text = AppConfig.Instance.ShopFloor.MachineName;
            txtMachineModel.Text = AppConfig.Instance.ShopFloor.MachineModel;
            txtUserNumber.Text = AppConfig.Instance.ShopFloor.UserNumber;
            txtLineName.Text = AppConfig.Instance.ShopFloor.LineNumber;
            txtResultNG.Text = AppConfig.Instance.ShopFloor.NGName;
            txtResultOK.Text = AppConfig.Instance.ShopFloor.OKName;
            txtFileExtension.Text = AppConfig.Instance.ShopFloor.FileExtension;
            txtNGCount.Value = AppConfig.Instance.ShopFloor.TriggerNgMinCount;

            
            // io
            if (AppConfig.Instance.IoSetting == null)
            {
                // The default IoSetting goes straight onto the shared AppConfig.Instance, so it
                // stays in memory even if the dialog is closed without saving.
                AppConfig.Instance.IoSetting = new IOControlSetting();
            }
            if (AppConfig.Instance.IoSetting.IOGroups == null ||
                AppConfig.Instance.IoSetting.IOGroups.Count == 0)
            {
                // The default groups, used only when the list is missing or empty, are an input
                // group (Sequence 0, Type 0) and an output group (Sequence 1, Type 1). Each has 32
                // channels under GroupNumber 0.
                AppConfig.Instance.IoSetting.IOGroups = new System.Collections.Generic.List<IOCardGroup>()
                {
                    //输入
                    new IOCardGroup() {
                        GroupNumber = 0,
                        Sequence = 0,
                        Type = 0,
                        Channels = 32,
                    },
                    //输出
                    new IOCardGroup() {
                        GroupNumber = 0,
                        Sequence = 1,
                        Type = 1,
                        Channels = 32,
                    },
                };
            }
            cmbIOBrand.Text = AppConfig.Instance.IoSetting.IOControllerType;
            // Defaults are added only when Ports is empty. An existing port list is never merged
            // with them.
            if (AppConfig.Instance.IoSetting.Ports.Count == 0)
            {
                // There are six default inputs, all Mode 0 on ports 0 to 5. The emergency stop is
                // watched on MonitorMode.Both and the rest on Low.
                var defInput = new System.Collections.Generic.List<IOPortSetting>() {
                    new IOPortSetting(){
                        Name="进料",Port=4,Duration=100 ,Mode=  0 ,EventType= IOPortEventType.Feed,Level=0 ,MonitorMode= IOMonitorMode.Low
                    }
                    ,new IOPortSetting(){
                        Name="正向扫描准备",Port=0,Duration=100 ,Mode=  0 ,EventType= IOPortEventType.Scan3D,Level=0 ,MonitorMode= IOMonitorMode.Low
                    },
                    new IOPortSetting(){
                        Name="反向扫描准备",Port=1,Duration=100 ,Mode=  0 ,EventType= IOPortEventType.Scan3D,Level=0 ,MonitorMode= IOMonitorMode.Low
                    },
                    new IOPortSetting(){
                        Name="扫描完成",Port=5,Duration=100 ,Mode=  0 ,EventType= IOPortEventType.Reset,Level=0 ,MonitorMode= IOMonitorMode.Low
                    },
                    new IOPortSetting(){
                        Name="停止",Port=3,Duration=100 ,Mode=  0 ,EventType= IOPortEventType.Stop,Level=0 ,MonitorMode= IOMonitorMode.Low
                    }
                    ,
                    new IOPortSetting(){
                        Name="急停",Port=2,Duration=100 ,Mode=  0 ,EventType= IOPortEventType.Emergency,Level=0 ,MonitorMode= IOMonitorMode.Both
                    }
                    };
                // There are eight default outputs, all Mode 1 with MonitorMode.None. The heartbeat
                // pulses for 1000 and the others for 100.
                var defOutput = new System.Collections.Generic.List<IOPortSetting> {
                        new IOPortSetting(){
                            Name="心跳检测",Port=18, Duration=1000 ,Mode= 1, EventType= IOPortEventType.Ping ,Level=0 ,MonitorMode= IOMonitorMode.None
                             }
                        ,
                        new IOPortSetting(){
                            Name="正向扫描准备完成",Port=19,Duration=100 ,Mode= 1, EventType= IOPortEventType.Other ,Level=0 ,MonitorMode= IOMonitorMode.None
                        },
                        new IOPortSetting(){
                            Name="反向扫描准备完成",Port=26,Duration=100 ,Mode= 1, EventType= IOPortEventType.Other ,Level=0 ,MonitorMode= IOMonitorMode.None
                        },
                        new IOPortSetting(){
                            Name="正向检测OK",Port=25,Duration=100 ,Mode= 1, EventType= IOPortEventType.Other ,Level=0 ,MonitorMode= IOMonitorMode.None
                        },
                        new IOPortSetting(){
                            Name="正向检测NG",Port=24, Duration=100 ,Mode= 1, EventType= IOPortEventType.Other ,Level=0 ,MonitorMode= IOMonitorMode.None
                        },
                        new IOPortSetting(){
                            Name="反向检测OK",Port=4, Duration=100 ,Mode= 1, EventType= IOPortEventType.Other ,Level=0 ,MonitorMode= IOMonitorMode.None
                        },
                        new IOPortSetting(){
                            Name="反向检测NG",Port=27,Duration=100,Mode=  1, EventType= IOPortEventType.Other ,Level=0 ,MonitorMode= IOMonitorMode.None
                        },
                        new IOPortSetting(){
                            Name="建料Lmi扫描",Port=12,Duration=100,Mode= 1, EventType= IOPortEventType.Other ,Level=0 ,MonitorMode= IOMonitorMode.None
                        }};
                // Inputs are added before outputs, the same order btnSave_Click uses when it
                // rebuilds Ports.
                AppConfig.Instance.IoSetting.Ports.AddRange(defInput);
                AppConfig.Instance.IoSetting.Ports.AddRange(defOutput);
            }
            // The split is made only on Mode. A port whose Mode is neither 0 nor 1 appears in
            // neither grid. It is then dropped on save, because Ports is cleared and refilled from
            // these two lists alone.
            _inputIos = new BindingList<IOPortSetting>(AppConfig.Instance.IoSetting.Ports.Where(x => x.Mode == 0).ToList());
            _outputIos = new BindingList<IOPortSetting>(AppConfig.Instance.IoSetting.Ports.Where(x => x.Mode == 1).ToList());
            // Binding to BindingList lets the Insert and RemoveAt calls in the handlers refresh
            // the grids with no manual row handling.
            gridInputView.DataSource = _inputIos;
            gridOutputView.DataSource = _outputIos;
            // This overrides the designer distance of 274 with half the current height, e.g. 530
            // gives 265.
            splitContainerIO.SplitterDistance = splitContainerIO.Height / 2;
        }

        protected override void OnLoad(EventArgs e)
        {
            // InitFormData runs before base.OnLoad, so handlers of the Load event already see the
            // filled controls and the bound grids.
            InitFormData();
            base.OnLoad(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
        }

        private void labInputAdd_Click(object sender, EventArgs e)
        {
            // The new row goes just below the current row, or at the end when there is none. For
            // example, with the current row at index 2 of 5, the new row lands at index 3.
            var idx = _inputIos.Count;
            if (gridInputView.CurrentRow != null) { idx = gridInputView.CurrentRow.Index + 1; }
            // Mode is set to 0 so the row stays an input when Ports is rebuilt on save.
            var ioSetting = new IOPortSetting() { Mode = 0 };
            _inputIos.Insert(idx, ioSetting);
            // This selects the new row but does not change CurrentRow, so a delete that follows
            // still acts on the previously current row.
            gridInputView.Rows[idx].Selected = true;
        }

        private void labInputDelete_Click(object sender, EventArgs e)
        {
            if (gridInputView.CurrentRow == null)
            {
                MessageBox.Show("选择需要删除的数据", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            var idx = gridInputView.CurrentRow.Index;
            // This guard returns without change when the current index is beyond the list.
            if (idx >= _inputIos.Count) { return; }
            _inputIos.RemoveAt(idx);
        }
        private void labOutputAdd_Click(object sender, EventArgs e)
        {
            var idx = _outputIos.Count;
            if (gridOutputView.CurrentRow != null) { idx = gridOutputView.CurrentRow.Index + 1; }
            // Mode is set to 1 so the row is saved as an output.
            var ioSetting = new IOPortSetting() { Mode = 1 };
            _outputIos.Insert(idx, ioSetting);
            gridOutputView.Rows[idx].Selected = true;
        }

        private void labOutputDelete_Click(object sender, EventArgs e)
        {
            if (gridOutputView.CurrentRow == null)
            {
                MessageBox.Show("选择需要删除的数据", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            var idx = gridOutputView.CurrentRow.Index;
            if (idx >= _outputIos.Count) { return; }
            _outputIos.RemoveAt(idx);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Every value is written into the live config before Save runs. If a later step
                // throws, the message is shown and the form stays open, but the fields already
                // written remain changed in memory.
                AppConfig.Instance.XResolution = Convert.ToSingle(txtXSolution.Value);
                AppConfig.Instance.YResolution = Convert.ToSingle(txtYSolution.Value);
                AppConfig.Instance.KeySpaceMinWidth = Convert.ToSingle(txtKeySpaceMinWidth.Value);
                // Only leading and trailing commas are removed, e.g. ",Space,空格," becomes
                // "Space,空格". Inner commas are kept.
                AppConfig.Instance.KeySpaceMatchName = txtKeySpaceMatchName.Text.Trim(new[] { ',' });
                AppConfig.Instance.SummarySave.Enabled = chkEnableSummarySave.Checked;
                AppConfig.Instance.SummarySave.FolderPath = txtSummaryFolder.Text.Trim();
                AppConfig.Instance.SummarySave.FileExtension = cmbSummaryExtension.Text;

                //lmi控制端
                AppConfig.Instance.LmiListenIP = txtLMIIpAddr.Text.Trim();
                AppConfig.Instance.LmiListenPort = Convert.ToInt32(txtLMIPort.Value);
                AppConfig.Instance.LmiInitSleepMilliseconds = Convert.ToInt32(txtLmiInitSleepMilliseconds.Value);
                AppConfig.Instance.LmiStartSleepMilliseconds = Convert.ToInt32(txtLmiStartSleepMilliseconds.Value);
                AppConfig.Instance.LmiGoAcceleratorEnable = chkEnableAccelerator.Checked;
                AppConfig.Instance.LmiGoAccelerator = txtAcceleratorExe.Text.Trim();

                //显示端
                AppConfig.Instance.SavedResultKeepDays = Convert.ToInt32(txtRawImageSaveDays.Value);
                AppConfig.Instance.SavedResultMinNumber = Convert.ToInt32(txtSaveResultMinNumber.Value);
                // The percent goes back to a fraction rounded to two places, e.g. 90 / 100 = 0.90,
                // stored as 0.9f.
                AppConfig.Instance.DiskUsagePercent = Convert.ToSingle(Math.Round(txtDiskUsagePercent.Value / 100, 2));
                AppConfig.Instance.IsSaveRawImage = ChkIsSaveRawImage.Checked;
                AppConfig.Instance.IsSaveResultImage = IsSaveResultImage.Checked;
                AppConfig.Instance.KeepHistoryResultCount = Convert.ToInt32(KeepHistoryResultCount.Value);
                //admin
                AppConfig.Instance.Admin.AdminPassword = txtAdminPwd.Text.Trim();
                AppConfig.Instance.Admin.LoginTimeoutMinutes = Convert.ToInt32(txtLoginTimeout.Value);

                //shopfloor
                AppConfig.Instance.ShopFloor.EnableShopFloor = chkEnableShopFloor.Checked;
                AppConfig.Instance.ShopFloor.ShopFloorFolder = txtShopFloorFolder.Text.Trim();
                AppConfig.Instance.ShopFloor.MachineName = txtMachineName.Text.Trim();
                AppConfig.Instance.ShopFloor.MachineModel = txtMachineModel.Text.Trim();
                AppConfig.Instance.ShopFloor.UserNumber = txtUserNumber.Text.Trim();
                AppConfig.Instance.ShopFloor.LineNumber = txtLineName.Text.Trim();
                AppConfig.Instance.ShopFloor.NGName = txtResultNG.Text.Trim();
                AppConfig.Instance.ShopFloor.OKName = txtResultOK.Text.Trim();
                // Leading and trailing dots are stripped, so ".txt" is stored as "txt". The
                // summary extension is instead stored with its dot, as picked, e.g. ".csv".
                AppConfig.Instance.ShopFloor.FileExtension = txtFileExtension.Text.Trim(new[] { '.' });
                AppConfig.Instance.ShopFloor.TriggerNgMinCount = Convert.ToInt32(txtNGCount.Value);


                // io
                AppConfig.Instance.IoSetting.IOControllerType = cmbIOBrand.Text;
                // Ports is rebuilt with inputs first and then outputs, each in its grid's row
                // order, so row order in the grids becomes list order in the config.
                AppConfig.Instance.IoSetting.Ports.Clear();
                AppConfig.Instance.IoSetting.Ports.AddRange(_inputIos);
                AppConfig.Instance.IoSetting.Ports.AddRange(_outputIos);

                // Setting DialogResult to OK before Close lets a caller of ShowDialog tell a save
                // apart from a cancel.
                AppConfig.Instance.Save();
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnSummaryFolder_Click(object sender, EventArgs e)
        {
            var filePath = BrowserFolder();
            // A null result, from a cancel or an error, leaves the existing path text unchanged.
            if (string.IsNullOrEmpty(filePath)) return;
            txtSummaryFolder.Text = filePath;
        }

        private void btnBrowser_Click(object sender, EventArgs e)
        {
            var filePath = BrowserFolder();
            if (string.IsNullOrEmpty(filePath)) return;
            txtShopFloorFolder.Text = filePath;
        }

        /// <summary>
        /// 选择文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAcceleratorExe_Click(object sender, EventArgs e)
        {
            try
            {
                using (var ofd = new OpenFileDialog())
                {
                    // The picker opens in the program's base directory and lists only .exe files.
                    // Only a path that still exists when checked is copied into the text box.
                    ofd.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;
                    ofd.Filter = "LMI加速器|*.exe";
                    ofd.FilterIndex = 0;
                    ofd.RestoreDirectory = false;
                    ofd.CheckPathExists = true;
                    ofd.DefaultExt = "exe";
                    if (ofd.ShowDialog() == DialogResult.OK)
                    {
                        var fileName = ofd.FileName;//这里是我们选择的exe文件。把这个文件的地址储存到fileName里面去。
                        if (!System.IO.File.Exists(fileName))
                        {
                            MessageBox.Show("选择的加速器文件不存在，请检查!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        txtAcceleratorExe.Text = fileName;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("选择路径出错:" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// This shows a folder picker rooted at My Computer, with no new-folder button, and returns
        /// the chosen path. On a cancel it warns and returns null, and on an exception it shows the
        /// message and returns null.
        /// </summary>
        private string BrowserFolder()
        {
            try
            {
                var filePath = string.Empty;
                using (FolderBrowserDialog dialog = new FolderBrowserDialog())
                {
                    dialog.ShowNewFolderButton = false;
                    dialog.RootFolder = Environment.SpecialFolder.MyComputer;
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        filePath = dialog.SelectedPath;
                    }
                }
                // A cancelled dialog leaves filePath empty, so cancelling also brings up this
                // warning before null is returned.
                if (string.IsNullOrEmpty(filePath))
                {
                    MessageBox.Show("选择需要保存的路径", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return null;
                }
                return filePath;
            }
            catch (Exception ex)
            {
                MessageBox.Show("选择路径出错:" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }
    }
}
