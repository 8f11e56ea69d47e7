/*
 * Keeps the material manager's canvas in step with its bound lists of keys, measurement points,
 * neighbour lines and base planes, and handles the form's buttons and selectors. The list handlers
 * find the canvas object whose ObjectData is the changed item, build, dispose or remove it, and
 * then repaint. Button clicks mostly change the lists for the current detect mode
 * (_currentSettingMode) and leave canvas updates to those handlers, or they select a canvas
 * creation tool. The scan and file-load handlers replace or refill _current3dData, show its height
 * map as a grey image and copy its size and Z resolution into the form. Detect mode, tolerance
 * type and the per-mode list dictionaries are shared state, so most handlers act only on the
 * currently selected mode.
 */
using ComponentFactory.Krypton.Toolkit;
using ComponentFactory.Krypton.Workspace;
using SeldeVan.Detect.Object;
using Keyboard.Core;
using Keyboard.Core.ConcurrentCollection;
using Keyboard.Core.Json;
using Keyboard.Material;
using Keyboard.Material.Component;
using Keyboard.Material.Object;
using SeldeVan._3D;
using SeldeVan.IO;
using SeldeVan.Material;
using SeldeVan.Scan3D;
using SysaLix.EasyCanvas;
using Newtonsoft.Json;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace SeldeVan.Forms
{
    public partial class FrmMaterialManager : Form
    {
        #region - 按键模型与画布模型监听处理 .
        /// <summary>
        /// 监听按键列表删除按键事件处理 .
        /// </summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
        private void KeyItem_DeleteHandler(int index, KeyItem item)
        {
            // Runs in three steps: dispose and remove the key's canvas object, remove the current
            // mode's measurement bindings that point at the key's Id, then repaint.
            Debug.WriteLine($"KeyItem_DeleteHandler: {index} {item?.Name}");

            // 还原坐标画布中的ROI删除改变 .
            var layer = _canvas.Layers["layer_keyItem"];
            // Objects are matched by reference on ObjectData, so only the KeyObject built for this
            // exact KeyItem instance is found; if none matches, objItem is null and Dispose is
            // skipped.
            var objItem = layer.Objects.FirstOrDefault(x => x is KeyObject keyObject && keyObject.ObjectData == item);
            objItem?.Dispose();
            layer.Objects.Remove(objItem);

            // 删除按键相关的测量关系线. 
            var source = _bindKeyPointSourceDic[_currentSettingMode];
            // ToArray takes a snapshot first, so the loop below does not change the collection
            // that is still being enumerated; for example, two bindings with KeyId 5 are both
            // collected before either is removed.
            var bindData = source.Where(x => x.KeyId == item.Id).ToArray();
            foreach (var bItem in bindData)
            {
                // Only the list for the current detect mode is cleaned; bindings to the same key
                // Id in other modes' lists are left as they are.
                source.Remove(bItem);
            }

            // 强制刷新画布显示 .
            _canvas?.Invalidate();
        }

        /// <summary>
        /// 按键列表值改变处理 .
        /// </summary>
        /// <param name="index"></param>
        /// <param name="oldItem"></param>
        /// <param name="newItem"></param>
        private void KeyItem_SetHandler(int index, KeyItem oldItem, KeyItem newItem)
        {
            // A replaced key needs no object rebuild here; repainting lets the canvas show the new
            // item's values.
            Debug.WriteLine($"KeyItem_SetHandler: {index} {oldItem?.Name} {newItem?.Name}");

            // 强制刷新画布显示 .
            _canvas?.Invalidate();
        }

        /// <summary>
        /// 监听按键列表变化事件处理 .
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KeyItem_ListChanged(object sender, ListChangedEventArgs e)
        {
        }
        #endregion;

        #region - 按键测量特征点模型与画布模型监听处理 .
        /// <summary>
        /// 按键测量特征点列表插入按键测量特征点事件处理 .
        /// </summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
        private void KeyPointItem_InsertHandler(int index, KeyPointItem item)
        {
            // The single item is wrapped in an array so that the same CreateKeyPointRoiObjects
            // routine used for whole lists builds its canvas object.
            Debug.WriteLine($"KeyPointItem_InsertHandler: {index} {item?.Name}");

            // 还原坐标画布中的ROI插入改变 .
            CreateKeyPointRoiObjects(new[] { item });

            // 强制刷新画布显示 .
            _canvas.Invalidate();
        }

        /// <summary>
        /// 监听测量特征点删除事件处理 .
        /// </summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
        private void KeyPointItem_DeleteHandler(int index, KeyPointItem item)
        {
            Debug.WriteLine($"KeyPointItem_DeleteHandler: {index} {item?.Name}");

            // 还原坐标画布中的被删除的测量特征点ROI .
            var layer = _canvas.Layers["layer_keyPoint"];
            // Same reference-match cleanup as for keys, but on the key-point layer and for
            // KeyPointObject instances only.
            var objItem = layer.Objects.FirstOrDefault(x => x is KeyPointObject keyObject && keyObject.ObjectData == item);
            objItem?.Dispose();
            layer.Objects.Remove(objItem);

            // 强制刷新画布显示 .
            _canvas.Invalidate();
        }

        /// <summary>
        /// 监听测量特征点值改变处理 .
        /// </summary>
        /// <param name="index"></param>
        /// <param name="oldItem"></param>
        /// <param name="newItem"></param>
        private void KeyPointItem_SetHandler(int index, KeyPointItem oldItem, KeyPointItem newItem)
        {
            // Only a repaint; the existing canvas object is not rebuilt for the new item.
            Debug.WriteLine($"KeyPointItem_SetHandler: {index} {oldItem?.Name} {newItem?.Name}");

            // 强制刷新画布显示 .
            _canvas.Invalidate();
        }

        /// <summary>
        /// 监听测量特征点列表变化事件处理 .
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KeyPointItem_ListChanged(object sender, ListChangedEventArgs e)
        {
        }
        #endregion;

        #region - 按键测量连线点模型与画布模型监听处理 .
        /// <summary>
        /// 按键测量特征点列表插入按键测量特征点事件处理 .
        /// </summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
        private void KeyLineItem_InsertHandler(int index, KeyLinePointItem item)
        {
            // Builds the canvas object for one new neighbour line through the shared
            // CreateKeyLineRoiObjects routine.
            Debug.WriteLine($"KeyLineItem_InsertHandler: {index} {item}");

            // 还原坐标画布中的ROI插入改变 .
            CreateKeyLineRoiObjects(new[] { item });

            // 强制刷新画布显示 .
            _canvas?.Invalidate();
        }

        /// <summary>
        /// 监听相邻按键测量连线点删除事件处理 .
        /// </summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
        private void KeyLineItem_DeleteHandler(int index, KeyLinePointItem item)
        {
            Debug.WriteLine($"KeyLineItem_DeleteHandler: {index} {item}");

            // 还原坐标画布中的被删除的测量特征点ROI .
            var layer = _canvas.Layers["layer_keyLinePoint"];
            // Removes only the KeyLinePointObject whose ObjectData is this exact line item; other
            // lines on the layer stay.
            var objItem = layer.Objects.FirstOrDefault(x => x is KeyLinePointObject keyObject && keyObject.ObjectData == item);
            objItem?.Dispose();
            layer.Objects.Remove(objItem);

            // 强制刷新画布显示 .
            _canvas?.Invalidate();
        }

        /// <summary>
        /// 监听测量特征点值改变处理 .
        /// </summary>
        /// <param name="index"></param>
        /// <param name="oldItem"></param>
        /// <param name="newItem"></param>
        private void KeyLineItem_SetHandler(int index, KeyLinePointItem oldItem, KeyLinePointItem newItem)
        {
        }
        #endregion;

        #region - 按键基准面模型与画布模型监听处理 .
        /// <summary>
        /// 按键底平面列表插入按键测量特征点事件处理 .
        /// </summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
        private void KeyBasePlaneItem_InsertHandler(int index, KeyBasePlaneItem item)
        {
            // Base planes get their canvas object through CreateKeyBasePlantRoiObjects, one item
            // at a time.
            Debug.WriteLine($"KeyBasePlantItem_InsertHandler: {index} {item?.Name}");

            // 还原坐标画布中的ROI插入改变 .
            CreateKeyBasePlantRoiObjects(new[] { item });

            // 强制刷新画布显示 .
            _canvas.Invalidate();
        }

        /// <summary>
        /// 监听底平面删除事件处理 .
        /// </summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
        private void KeyBasePlaneItem_DeleteHandler(int index, KeyBasePlaneItem item)
        {
            Debug.WriteLine($"KeyBasePlantItem_DeleteHandler: {index} {item?.Name}");

            // 还原坐标画布中的被删除的测量特征点ROI .
            var layer = _canvas.Layers["layer_keyBasePlant"];
            // Base-plane canvas objects are KeyObject instances, the same type as keys (the
            // base-plane delete button also tests for KeyObject), so they are told apart by layer
            // and by the ObjectData reference.
            var objItem = layer.Objects.FirstOrDefault(x => x is KeyObject keyObject && keyObject.ObjectData == item);
            objItem?.Dispose();
            layer.Objects.Remove(objItem);

            // 强制刷新画布显示 .
            _canvas.Invalidate();
        }

        /// <summary>
        /// 监听底平面量值改变处理 .
        /// </summary>
        /// <param name="index"></param>
        /// <param name="oldItem"></param>
        /// <param name="newItem"></param>
        private void KeyBasePlaneItem_SetHandler(int index, KeyBasePlaneItem oldItem, KeyBasePlaneItem newItem)
        {
            // A replaced base plane is only repainted; any recalculation happens through the
            // ListChanged handler below.
            Debug.WriteLine($"KeyBasePlantItem_SetHandler: {index} {oldItem?.Name} {newItem?.Name}");

            // 强制刷新画布显示 .
            _canvas.Invalidate();
        }

        /// <summary>
        /// 监听基准面倾斜度改变事件处理 .
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KeyBasePlaneItemListChanged(object sender, ListChangedEventArgs e)
        {
            // Every list change, whether an add, a removal or an item change, runs
            // ProcessBasePlantFactor again, so the base-plane factor follows the current set of
            // planes.
            ProcessBasePlantFactor();
        }
        #endregion;

        #region - UI界面事件处理 .
        /// <summary>
        /// 探测模式选择改变 .
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DropDownDetectKeyMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 获取当前选择的探测模式 .
            var selectItemName = DropDownDetectKeyMode.SelectedItem?.ToString();
            if (string.IsNullOrEmpty(selectItemName))
                return;
            // _detectModes maps enum names to display texts, and the lookup goes backwards from
            // the shown text; an unknown text gives a null Key, which makes the TryParse below
            // fail and ends the handler.
            var modeName = _detectModes.FirstOrDefault(x => x.Value == selectItemName).Key;

            // 判断选择的公差探测模式是否有改变，如果改变则把前一个探测模式相关的内容数据改为不可见的方式 .
            if (!Enum.TryParse(modeName, out DetectKeyMode newMode))
                return;
            // Choosing the mode that is already active does nothing, so ChangeDetectMode runs only
            // on a real switch.
            if (_currentSettingMode != newMode)
            {
                // 刷新公差探测模式的显示内容 .
                ChangeDetectMode(newMode);
            }
        }

        /// <summary>
        /// 公差类型改变事件 .
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbTolerance_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 当前选择的公差项目名称 .
            var toleranceName = this.cmbTolerance.Text;
            if (string.IsNullOrEmpty(toleranceName))
                return;
            // Same reverse lookup as for detect modes: display text to enum name, and then to
            // ToleranceType.
            var toleranceKey = _toleranceTypes.FirstOrDefault(x => x.Value == toleranceName).Key;
            if (!Enum.TryParse(toleranceKey, out ToleranceType toleranceType))
            {
                MessageBox.Show("选择公差类型无效:" + toleranceName, "提示", MessageBoxButtons.OK,
                     MessageBoxIcon.Hand);
                return;
            }

            // 从容差字典里查找对应的公差类型默认设置，如果设置了读取的初值到前端表格，如未设置则保存的设置初值设置为0 .
            var toleranceMap = _managerItem.ToleranceRanges[_currentSettingMode];
            // Tolerance ranges are kept per detect mode, so the same tolerance type can have
            // different values in each mode; a missing or null entry ends the handler after a
            // warning.
            if (!toleranceMap.TryGetValue(toleranceType, out var tolerance) || tolerance == null)
            {
                MessageBox.Show("当前物料默认公差初始化异常!", "提示", MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return;
            }
            // With no Standard set, all three fields are shown as 0; otherwise the standard, lower
            // and upper limits are each parsed to decimal from their stored Value.
            if (tolerance?.Standard == null)
            {
                this.txtStandard.Value = this.txtUpperLimit.Value = this.txtLowerLimit.Value = 0;
            }
            else
            {
                this.txtStandard.Value = tolerance.Standard.Value.ParseDecimal();
                this.txtLowerLimit.Value = tolerance.ToleranceLowerLimit.Value.ParseDecimal();
                this.txtUpperLimit.Value = tolerance.ToleranceUpperLimit.Value.ParseDecimal();
            }
        }

        /// <summary>
        /// 公差类型绘制 .
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbTolerance_DrawItem(object sender, DrawItemEventArgs e)
        {
            // A negative index comes up when the list is empty or nothing is selected, and then
            // nothing is drawn.
            if (!(sender is ComboBox comboBox) || e.Index < 0)
                return;
            e.DrawBackground();
            var text = comboBox.Items[e.Index].ToString();
            var brush = Brushes.Black;
            var font = comboBox.Font;
            e.Graphics.DrawString(text, font, brush, e.Bounds, StringFormat.GenericDefault);
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// 公差类型项目大小测量 .
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbTolerance_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            // A fixed 22-pixel row height; WinForms raises MeasureItem only when DrawMode is
            // OwnerDrawVariable.
            e.ItemHeight = 22;
        }

        /// <summary>
        /// 按键监测参数设置 .
        /// </summary>
        /// <param name="s"></param>
        /// <param name="e"></param>
        private void PropertyGridKeyItem_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // The property grid edits the selected item directly, so a repaint is enough to show
            // the new settings.
            _canvas?.Invalidate();
        }

        /// <summary>
        /// 双击键盘扫描模组LOGO加载LMI扫描数据文件 .
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void labKeyboardLogo_DoubleClick(object sender, EventArgs e)
        {
            // 原始3D数据加载 .
            bool success = false;
            var message = string.Empty;
            try
            {
                using (var dialog = new OpenFileDialog())
                {
                    // The dialog starts in the application folder; DefaultExt becomes "data"
                    // because the leading dot is trimmed.
                    dialog.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;
                    dialog.Filter = "LMI 3D扫描数据|*.data";
                    dialog.FilterIndex = 0;
                    dialog.RestoreDirectory = false;
                    dialog.CheckPathExists = true;
                    dialog.DefaultExt = ".data".TrimStart('.');
                    if (dialog.ShowDialog() != DialogResult.OK)
                        return;
                    var matchFile = dialog.FileName;
                    if (!File.Exists(matchFile))
                    {
                        MessageBox.Show("选择的3D数据文件不存在，请检查!", "提示",
                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                    // Loads the file into the existing _current3dData object instead of a new one,
                    // so the settings on that object stay in place.
                    _current3dData.LoadData(matchFile);
                    // The grey image is built from the Z heights; a failure sets a message and
                    // returns, and the finally block then reports it.
                    success = _current3dData.TryGetZBitmap(out var bitmap);
                    if (!success || bitmap == null)
                    {
                        message = "3D高度数据转灰度图像失败";
                        return;
                    }
                    // The canvas and the width, height and Z resolution fields are only updated
                    // after the image was built.
                    SetCanvasImage(bitmap);
                    this.txtScanWidth.Value = _current3dData.Width;
                    this.txtScanHeight.Value = _current3dData.Height;
                    this.txtZResolution.Value = _current3dData.ZResolution.ParseDecimal();
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
                success = false;
            }
            finally
            {
                // The finally block runs on every exit, including the early returns inside the
                // dialog block; a cancelled dialog or a missing file shows nothing more here.
                buttonScan3D.Enabled = true;
                // An error is shown only when a message exists, so a cancelled dialog (success
                // false, message empty) stays silent; an exception also lands here through the
                // catch.
                if (!success && !string.IsNullOrEmpty(message))
                {
                    // The error is also recorded on the 3D data object before the message box is
                    // shown.
                    _current3dData.Error(message);
                    MessageBox.Show($"3D扫描出错:{message}", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (success)
                {
                    AutoFitImage();
                    MessageBox.Show($"3D扫描完成，数据大小:{_current3dData.Width}*{_current3dData.Height},耗时:{_current3dData.ScanElapsed} ms", 
                        "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// 监听键盘输入设置 .
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonRoiKeyListen_Click(object sender, EventArgs e)
        {
            // Tag holds the listen state as 0 or 1; Convert.ToInt32 turns a null Tag into 0, so
            // the first click turns listening on.
            var listenState = Convert.ToInt32(buttonRoiKeyListen.Tag);
            if (listenState == 1) // 取消监听键盘 .
            {
                buttonRoiKeyListen.Text = @"监听键盘按键";
                buttonRoiKeyListen.Tag = 0;
                buttonRoiKeyListen.Checked = false;
                _isListenKeyboard = false;
            }
            else // 按键监听键盘 .
            {
                buttonRoiKeyListen.Text = @"取消按键监听";
                buttonRoiKeyListen.Tag = 1;
                buttonRoiKeyListen.Checked = true;
                _isListenKeyboard = true;
            }
        }

        /// <summary>
        /// 按键添加 .
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonRoiKeyAdd_Click(object sender, EventArgs e)
        {
            if (_canvas == null)
                return;
            // The chosen tool name is kept in _creatorCanvasToolName, a field other code in the
            // form can read, and the canvas switches to that creation tool.
            _creatorCanvasToolName = "KeyCreator";
            _canvas.SelectTool(_creatorCanvasToolName);
        }

        /// <summary>
        /// 新增测量点 .
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonRoiPointAdd_Click(object sender, EventArgs e)
        {
            if (_canvas == null)
                return;
            // Same pattern as adding a key, but with the key-point creation tool.
            _creatorCanvasToolName = "KeyPointCreator";
            _canvas.SelectTool(_creatorCanvasToolName);
        }

        /// <summary>
        /// 按键移除事件 .
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonRoiKeyDelete_Click(object sender, EventArgs e)
        {
            if (_canvas == null)
                return;
            var roiObject = _canvas.SelectedObject;
            // The selection must be a KeyObject that carries a KeyItem, which keeps base-plane
            // KeyObjects from being removed through this button.
            if (!(roiObject is KeyObject keyObject) || !(keyObject?.ObjectData is KeyItem deleteItem))
            {
                MessageBox.Show("选择需要移除的按键", "提示", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            // 查看当前要删除的按键，是否被测量连线。如被测量则先将依赖的线段删除后，再删除测量按键，如不被依赖则直接删除按键 .
            _bindKeySourceDic[_currentSettingMode].Remove(deleteItem);
        }

        /// <summary>
        /// 移除按键测量特征点 .
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonRoiPointDelete_Click(object sender, EventArgs e)
        {
            if (_canvas == null)
                return;
            var roiObject = _canvas.SelectedObject;
            if (!(roiObject is KeyPointObject keyPointObject))
            {
                MessageBox.Show("选择需要移除的测量点", "提示", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            // Only removes the item from the current mode's key-point list;
            // KeyPointItem_DeleteHandler is the method that removes a key point's canvas object.
            // The cast takes it that a KeyPointObject always holds a KeyPointItem.
            _bindKeyPointSourceDic[_currentSettingMode].Remove((KeyPointItem)keyPointObject.ObjectData);
        }

        /// <summary>
        /// 移除相邻点连线 .
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonRoiLineDelete_Click(object sender, EventArgs e)
        {
            if (_canvas == null)
                return;
            var roiObject = _canvas.SelectedObject;
            if (!(roiObject is KeyLinePointObject keyLinePointObject))
            {
                MessageBox.Show("选择需要移除的相邻点连线", "提示", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            // Removes the line item from the current mode's line list; the
            // KeyLineItem_DeleteHandler method is what removes its canvas object.
            _bindKeyLineSourceDic[_currentSettingMode].Remove(keyLinePointObject.ObjectData);
        }

        /// <summary>
        /// 基准面添加 .
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonRoiBasePlantAdd_Click(object sender, EventArgs e)
        {
            if (_canvas == null)
                return;
            _creatorCanvasToolName = "KeyBaseCreator";
            _canvas.SelectTool(_creatorCanvasToolName);
        }

        /// <summary>
        /// 基准面移除事件 .
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonRoiBasePlantDelete_Click(object sender, EventArgs e)
        {
            if (_canvas == null)
                return;
            var roiObject = _canvas.SelectedObject;
            if (!(roiObject is KeyObject keyObject) || !(keyObject?.ObjectData is KeyBasePlaneItem deletePlaneItem))
            {
                MessageBox.Show("选择需要移除的基准区域", "提示", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            // Base planes live in one list, _bindKeyBasePlaneSource, that is not split by detect
            // mode.
            _bindKeyBasePlaneSource.Remove(deletePlaneItem);
        }

        /// <summary>
        /// 3D扫描 .
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void buttonScan3D_Click(object sender, EventArgs e)
        {
            // Cancelling here returns before the try block, so the scan button is never disabled
            // or re-enabled.
            if (MessageBox.Show("请确保治具已移动到测试位置,确定后会立即开始扫描!", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                return;
            var result = true;
            var message = string.Empty;
            // The scan count's parity picks the direction label: 0 (even) picks the first label
            // and 1 (odd) the second. The matching step's orientation is used later, and the first
            // step is the fallback if no name contains the label.
            var scanDirect = _scanCount % 2 == 0 ? "正" : "反";
            var stepItem = _stepItems.FirstOrDefault(x => x.Name.Contains(scanDirect)) ?? _stepItems.FirstOrDefault();
            try
            {
                buttonScan3D.Enabled = false;
                var scanPort = Convert.ToInt32(txtScanPort.Value);
                var timeout = Convert.ToInt32(txtScanTimeout.Value);
                // The scan needs the IO controller; if it is missing the handler stops with result
                // false, and the finally block reports it.
                if (!IOMonitorManager.TryGetIOControllerInstance(out var ioController))
                {
                    message = "IO控制卡初始化失败!";
                    result = false;
                    return;
                }

                // 启动 LMI3D 监听服务 .
                LMI3DManager.Instance.MaxMillisecondsTimeout = timeout;
                // The listener is started with the configured listen address, and the timeout is
                // set first so it applies to the coming scan.
                result = LMI3DManager.Instance.Init(AppConfig.Instance.LmiListenIP, 0);
                if (!result)
                {
                    message = LMI3DManager.Instance.LastError;
                    return;
                }

                // 启动 LMI3D 扫描 .
                result = LMI3DManager.Instance.Start(_current3dData);
                // After Start succeeds the handler sleeps for the configured time. That sleep runs
                // before the first await, so it holds the UI thread.
                if (!result)
                {
                    message = LMI3DManager.Instance.LastError;
                    return;
                }

                // 睡眠等待LMI3D启动成功 .
                Thread.Sleep(AppConfig.Instance.LmiStartSleepMilliseconds);

                // 发送点位信号开始采集图像 .
                result = IOMonitorManager.SignalOutput(scanPort);
                // The scan port's output signal starts the capture; if it fails, the count is not
                // advanced.
                if (!result)
                {
                    message = $"3D数据获取超时,超时时长:{timeout}ms";
                    return;
                }
                // The count goes up once the trigger is sent, before data arrives, so a later
                // timeout still flips the direction used by the next scan.
                _scanCount++;
                // Awaiting here frees the UI thread while waiting up to the timeout; the handler
                // then resumes on the form's context to update controls.
                var scanResult = await LMI3DManager.Instance.TryGetScanDataAsync(timeout);
                result = scanResult.Success;
                if (!result)
                {
                    message = $"3D数据获取超时,超时时长:{timeout}ms";
                    return;
                }
                // _current3dData is replaced by the scan's data object, so any failure before this
                // line is recorded on the previous data object in the finally block.
                _current3dData = scanResult.Data;

                // 设置旋转变换 .
                if (stepItem != null)
                {
                    // The orientation flags are set before TryGetZBitmap, so the conversion uses
                    // this step's rotation and flips.
                    _current3dData.Rotate90 = stepItem.Rotate90;
                    _current3dData.H_Flip = stepItem.H_Flip;
                    _current3dData.V_Flip = stepItem.V_Flip;
                }

                // 根据Z值获取相应的灰度图像 .
                result = _current3dData.TryGetZBitmap(out var greyImage);
                // A failed conversion or a null image counts as a scan error with its own message.
                if (!result || greyImage == null)
                {
                    message = "3D高度数据转灰度图像失败";
                    return;
                }

                // 在画布上展示获取的图像 .
                SetCanvasImage(greyImage);
                // The form fields show the size and Z resolution of the data just scanned.
                this.txtScanWidth.Value = _current3dData.Width;
                this.txtScanHeight.Value = _current3dData.Height;
                this.txtZResolution.Value = _current3dData.ZResolution.ParseDecimal();
            }
            catch (Exception ex)
            {
                message = ex.Message;
                result = false;
            }
            finally
            {
                buttonScan3D.Enabled = true;
                // Every failure path sets result to false and fills message, so errors are always
                // shown here; success fits the image to the view before the summary.
                if (!result)
                {
                    _current3dData.Error(message);
                    MessageBox.Show($"3D扫描出错:{message}", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    AutoFitImage();
                    MessageBox.Show($"3D扫描完成，数据大小:{_current3dData.Width}*{_current3dData.Height},耗时:{_current3dData.ScanElapsed} ms",
                        "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Auto Match Key Name Configuration File .
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonRoiKeyName_Click(object sender, EventArgs e)
        {
            var success = false;
            var message = string.Empty;
            int count = 0, elapsed = 0;
            try
            {
                // Stops with a warning if the bound key dictionary has no entries; this test runs
                // before the confirmation and file dialogs.
                if (_bindKeySourceDic.Count == 0)
                {
                    MessageBox.Show("当前没有需要匹配名称按键，请检查!", "提示",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (MessageBox.Show("自动匹配按键名称会先清空当前的配置信息，确定要继续!", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                {
                    return;
                }
                using (var dialog = new OpenFileDialog())
                {
                    dialog.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;
                    dialog.Filter = "按键名称配置 |*.keyboard";
                    dialog.FilterIndex = 0;
                    dialog.RestoreDirectory = false;
                    dialog.CheckPathExists = true;
                    dialog.DefaultExt = ".keyboard".TrimStart('.');
                    if (dialog.ShowDialog() != DialogResult.OK)
                        return;
                    var matchFile = dialog.FileName;
                    if (!File.Exists(matchFile))
                    {
                        MessageBox.Show("选择的按键名称配置文件不存在，请检查!", "提示",
                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                    // Environment.TickCount gives milliseconds, so elapsed covers reading, parsing
                    // and renaming.
                    var ticks = Environment.TickCount;
                    var text = File.ReadAllText(matchFile);
                    // The file is read as a JSON map from key ids to names through the project's
                    // Deserialize extension; parse errors go to the catch block.
                    var matchs = text.Deserialize<Dictionary<string, string>>();
                    foreach (var keyItem in _bindKeySourceDic[_currentSettingMode])
                    {
                        // The lookup key comes from the key's Sort value; for example, Sort 12
                        // gives "Key_12". A key with no entry keeps its name and is not counted.
                        var key = $"{"Key_"}{keyItem.Sort}";
                        if (!matchs.TryGetValue(key, out var keyName))
                            continue;
                        keyItem.Name = keyName;
                        count++;
                    }
                    // success is set only after all keys were processed, so a failure partway
                    // leaves some keys already renamed and is reported as an error.
                    elapsed = Environment.TickCount - ticks;
                    success = true;
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
                success = false;
            }
            finally
            {
                // An early return (no keys, confirmation or dialog cancelled, missing file) shows
                // nothing more here.
                buttonScan3D.Enabled = true;
                // As in the other handlers, a failure without a message (an early return) shows
                // nothing; success repaints the canvas so new names appear.
                if (!success && !string.IsNullOrEmpty(message))
                {
                    MessageBox.Show($"按键名称配置加载出错:{message}", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (success)
                {
                    _canvas.Invalidate();
                    MessageBox.Show($"按键名称配置加载完成,共匹配{count}个按键,耗时:{elapsed} ms", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// 在源3D数据上自动生成按键相关数据 .
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnAutoProcessKey_Click(object sender, EventArgs e)
        {
            try
            {
                // The button is disabled for the whole run, and the finally block re-enables it
                // and repaints on every exit, including the early returns.
                btnAutoProcessKey.Enabled = false;

                // 判断当前是否已经生成了3D数据 .
                if (_current3dData == null || _current3dData.IsDisposed)
                {
                    MessageBox.Show($"未找到3D数据，请先扫描!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // 开始执行测量形体区域 .
                if (MessageBox.Show("自动生成按键会先清空当前的ROI配置信息，确定要继续!", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                {
                    return;
                }
                // The minimum key area from the form is passed on to the region search; its units
                // are those used by TryGetKeyRoiRectangles.
                var minAreaSize = Convert.ToInt32(txtMinkeySize.Value);
                // If no key regions are found, the error message stored on the 3D data object is
                // shown.
                if (!_current3dData.TryGetKeyRoiRectangles(out var rectangles, minAreaSize))
                {
                    MessageBox.Show($"自动获取按键区域失败:{_current3dData.ErrorMessage}", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                // 根据获取的按键区域自动生成按键ROI对象 .
                await AutoGenerateKeyRoiObjectsAsync(rectangles);
            }
            catch (Exception ex)
            {
                MessageBox.Show($"自动查找相邻点出错:{ex.Message}", "提示", MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return;
            }
            finally
            {
                // Runs after the awaited generation too, so the canvas shows the generated ROI
                // objects once the handler ends.
                btnAutoProcessKey.Enabled = true;
                _canvas.Invalidate();
            }
        }
        #endregion
    }
}
