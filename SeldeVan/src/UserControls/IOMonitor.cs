/*
 * Shows one label per configured IO port, with Mode 0 ports in the input panel and Mode 1 ports in
 * the output panel. Each label is filed under a key made of mode, port and extension card, and
 * state notifications find their label through that key. InitData rebuilds the labels from
 * AppConfig, and it runs in the constructor right after the designer layout exists. Clicking a
 * label asks IOMonitorManager to write the opposite level. The image changes only when the next
 * state notification reports the new level. The notification subscription made in the constructor
 * is released when the handle is destroyed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Keyboard.Core;
using Keyboard.Core.Notification;
using SeldeVan.Common;
using SeldeVan.IO;
using SeldeVan.Notification;
// ReSharper disable PossibleMultipleEnumeration

namespace SeldeVan.UserControls
{
    public partial class IOMonitor : UserControl
    {
        #region 变量

        /// <summary>
        /// Assigned by InitData from AppConfig; the click handler reads its controller type to
        /// decide whether input ports may be written.
        /// </summary>
        private IOControlSetting _ioSetting;

        /// <summary>
        /// 映射IO输入端口
        /// </summary>
        private readonly Dictionary<string, Label> _inputIoControls = new Dictionary<string, Label>();

        /// <summary>
        /// 映射IO输出端口
        /// </summary>
        private readonly Dictionary<string, Label> _outputIoControls = new Dictionary<string, Label>();

        /// <summary>
        /// ToolTip锁
        /// </summary>
        private readonly object _tooltipLocker = new object();

        /// <summary>
        /// Filled through ref by Subcribe during construction and handed back to UnSubscribe in
        /// OnHandleDestroyed, so both calls act on the same subscriptions.
        /// </summary>
        private List<EventSubscribeResponse> _eventSubcribes = new List<EventSubscribeResponse>();

        #endregion

        public IOMonitor()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it uses the designer's tooltip, image
            // list and panels.
            InitializeMyComponent();
        }

        #region Private Method
        private void InitializeMyComponent()
        {
            //订阅IO状态变更通知
            EventNotificationCenter.Subcribe<IoStateChangeNotificationData>(OnIoStateChangedNotificationHandler, ref _eventSubcribes);

            // Active serves as the "tooltip is shown" flag for ShowToolTip and HideToolTip, so it
            // must start false for the first mouse-enter to show anything; these lines also
            // override the designer's balloon style.
            toolTip4Label.Active = false;
            toolTip4Label.IsBalloon = false;
            toolTip4Label.ToolTipIcon = ToolTipIcon.None;

            InitData();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            //取消订阅
            EventNotificationCenter.UnSubscribe(_eventSubcribes.ToArray());
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// 手动更变IO输出状态
        /// </summary>
        private void LabIoItem_Click(object sender, EventArgs e)
        {
            // Clicks do nothing until the IO manager has started.
            if (!IOMonitorManager.IsStarted) return;
            if (!(sender is Label label)) return;
            if (!(label.Tag is IOPortSetting ioPortSetting)) return;
            //输入IO，只支持Local模式下写，Remote模式下由外部硬件控制
            if (ioPortSetting.Mode == 0 && _ioSetting.IOControllerType != "LocalVisualIOController") return;

            // The image index holds the last reported level, 1 when the label is built. Example
            // with Level 1: index 1 gives newVal 0, so isOn is false; with Level 0 the same click
            // gives isOn true.
            var oldVal = label.ImageIndex;
            //切换状态写值
            var newVal = oldVal == 1 ? 0 : 1;
            //决定开或关
            var isOn = newVal == ioPortSetting.Level;

            // Stays false when Mode is neither 0 nor 1; the label itself is left alone, and only a
            // later notification changes its image.
            var result = false;
            //输入Io
            if (ioPortSetting.Mode == 0)
            {
                result = IOMonitorManager.WriteInput(ioPortSetting, isOn);
            }
            else if (ioPortSetting.Mode == 1)
            {
                result = IOMonitorManager.Write(ioPortSetting, isOn);
            }
            Debug.WriteLine($"切换IO:{ioPortSetting.Name} {result}");
        }

        /// <summary>
        /// IO项鼠标移开
        /// </summary>
        private void LabIoItem_MouseLeave(object sender, EventArgs e)
        {
            if (!(sender is Label label)) return;
            HideToolTip(label);
        }

        /// <summary>
        /// IO项鼠标移入
        /// </summary>
        private void LabIoItem_MouseEnter(object sender, EventArgs e)
        {
            if (!(sender is Label label)) return;
            ShowToolTip(label);
        }

        /// <summary>
        /// 重置IO面板
        /// </summary>
        public void InitData()
        {
            if (InvokeRequired)
            {
                // Invoke blocks the calling thread until the UI thread has rebuilt the labels.
                Invoke(new Action(InitData));
                return;
            }

            _ioSetting = AppConfig.Instance.IoSetting;
            // When the config has no groups or no ports, the labels already shown are kept as they
            // are.
            if (_ioSetting?.IOGroups == null || _ioSetting?.Ports == null) return;
            IOInputPanel.Controls.Clear();
            // Controls.Clear only detaches the labels, so they are disposed here and their keys
            // dropped before the rebuild.
            foreach (var label in _inputIoControls.Values) label.Dispose();
            _inputIoControls.Clear();

            foreach (var ioItem in _ioSetting.Ports.Where(x => x.Mode == 0))
            {
                // Port numbers are shown one-based, so port 0 reads "1"; image index 1 is the icon
                // shown before any notification arrives.
                var labIoItem = new Label
                {
                    BorderStyle = BorderStyle.FixedSingle,
                    ImageAlign = ContentAlignment.MiddleLeft,
                    ImageIndex = 1,
                    ImageList = imageList4IOState,
                    Name = $"labInputIO_{ioItem.Port}",
                    Size = new Size(60, 28),
                    Margin = new Padding(3, 3, 0, 0),
                    Tag = ioItem,
                    Text = $"{ioItem.Port + 1}",
                    TextAlign = ContentAlignment.MiddleRight
                };
                labIoItem.Click += LabIoItem_Click;
                labIoItem.MouseEnter += LabIoItem_MouseEnter;
                labIoItem.MouseLeave += LabIoItem_MouseLeave;
                // Dictionary.Add throws if two ports share mode, port and card number, and the
                // ports after them then get no label.
                _inputIoControls.Add(GetIoLabelName(ioItem.Mode, ioItem.Port, ioItem.ExtendCardNo), labIoItem);
                IOInputPanel.Controls.Add(labIoItem);
            }

            IOOutputPanel.Controls.Clear();
            foreach (var label in _outputIoControls.Values) label.Dispose();
            _outputIoControls.Clear();
            // Output ports are rebuilt the same way and keyed with mode 1, so they never collide
            // with input keys.
            foreach (var ioItem in _ioSetting.Ports.Where(x => x.Mode == 1))
            {
                var labIoItem = new Label
                {
                    BorderStyle = BorderStyle.FixedSingle,
                    ImageAlign = ContentAlignment.MiddleLeft,
                    ImageIndex = 1,
                    ImageList = imageList4IOState,
                    Name = $"labOutputIO_{ioItem.Port}",
                    Size = new Size(60, 28),
                    Margin = new Padding(3, 3, 0, 0),
                    Tag = ioItem,
                    Text = $"{ioItem.Port + 1}",
                    TextAlign = ContentAlignment.MiddleRight
                };
                labIoItem.Click += LabIoItem_Click;
                labIoItem.MouseEnter += LabIoItem_MouseEnter;
                labIoItem.MouseLeave += LabIoItem_MouseLeave;
                _outputIoControls.Add(GetIoLabelName(ioItem.Mode, ioItem.Port, ioItem.ExtendCardNo), labIoItem);
                IOOutputPanel.Controls.Add(labIoItem);
            }
        }

        /// <summary>
        /// 获取标签名称
        /// </summary>
        private string GetIoLabelName(int mode, int port, int extendNo = 0)
        {
            // Example: mode 1, port 3, card 0 gives "M1_P3_E0"; the notification handler must
            // build the same string to find a label.
            return $"M{mode}_P{port}_E{extendNo}";
        }

        /// <summary>
        /// 隐藏 ToolTip
        /// </summary>
        private void HideToolTip(Label label)
        {
            // Hides only when the tooltip is flagged as shown, which pairs each leave with the
            // earlier enter.
            lock (_tooltipLocker)
            {
                if (!toolTip4Label.Active) return;
                toolTip4Label.Active = false;
                toolTip4Label.Hide(label);
            }
        }

        /// <summary>
        /// 显示 ToolTip
        /// </summary>
        private void ShowToolTip(Label label)
        {
            lock (_tooltipLocker)
            {
                if (toolTip4Label.Active) return;
                // The tooltip text is the port's Name, or null when the Tag holds no port setting.
                var ioPortSetting = label.Tag as IOPortSetting;
                toolTip4Label.Active = true;
                toolTip4Label.Show(ioPortSetting?.Name, label);
            }
        }
        #endregion

        #region 通知事件

        /// <summary>
        /// IO状态改变
        /// </summary>
        private void OnIoStateChangedNotificationHandler(IoStateChangeNotificationData eventData)
        {
            // Start tick for the elapsed milliseconds logged in the finally block.
            var tick = Environment.TickCount;
            try
            {
                if (eventData?.PortItems == null) return;
                //处理异步线程的委托失效问题
                if (!IsHandleCreated || !Visible) return;

                // Ports are grouped by mode: mode 0 looks in the input map and every other mode in
                // the output map.
                var ioResultGroups = eventData.PortItems.GroupBy(g => g.Mode).ToList();
                foreach (var modeGroup in ioResultGroups)
                {
                    var mode = modeGroup.Key;
                    foreach (var ioItem in modeGroup)
                    {
                        var labelName = GetIoLabelName(ioItem.Mode, ioItem.Port, ioItem.ExtendCardNo);
                        Label labelItem;
                        // Ports without a label are skipped; a mode 2 port, for example, builds an
                        // "M2_" key that no label has.
                        if (!(mode == 0 ? _inputIoControls.TryGetValue(labelName, out labelItem) : _outputIoControls.TryGetValue(labelName, out labelItem)) || labelItem == null) continue;
                        // The reported level is used directly as the image index (0 "icon_ok", 1
                        // "icon_ng"), and Refresh repaints at once.
                        labelItem.ImageIndex = ioItem.Level;
                        labelItem.Refresh();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so they do not reach whoever raised the
                // notification.
                LoggerHelper.Error($"IO State Changed Notification Handler Error，NotificationData:{eventData}", ex);
            }
            finally
            {
                // Runs on the early returns too, so every notification is logged with its
                // duration, including those dropped while hidden.
                LoggerHelper.Debug($"IO State Changed Notification Handler Finished,NotificationData:{eventData},Milliseconds:{Environment.TickCount - tick}ms");
            }
        }
        #endregion
    }
}
