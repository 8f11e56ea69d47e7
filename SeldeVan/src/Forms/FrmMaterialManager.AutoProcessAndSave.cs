/*
 * Event handlers for a material configuration dialog. They copy key settings from another setting
 * mode, generate measuring points, renumber keys by position, reset tolerances, link measuring
 * points to nearby points, and write every edited value back into `_managerItem` on save. Keys,
 * measuring points and point links sit in three dictionaries keyed by setting mode, and
 * `_currentSettingMode` picks which list each handler works on. Most long-running handlers disable
 * their own button, show exceptions in a message box, and in `finally` re-enable the button and
 * repaint `_canvas`. Grid selection handlers keep the property grid and the canvas highlight on
 * the same `KeyItem`.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Keyboard.Core;
using Keyboard.Core.ConcurrentCollection;
using Keyboard.Core.Json;
using Keyboard.Material.Component;
using SeldeVan.Material;
using SeldeVan.Scan3D;
using SysaLix.EasyCanvas;
using Math = System.Math;

namespace SeldeVan.Forms
{
    public partial class FrmMaterialManager : Form
    {
        /// <summary>
        /// 第一个按键拉框完之后，点击自动复制所有按键配置
        /// 拉框位置，默认键，样式提供参考
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAutoCopyKey_Click(object sender, EventArgs e)
        {
            try
            {
                btnAutoCopyKey.Enabled = false;

                // Takes the first mode entry whose key is not the current mode as the copy source,
                // so the order of entries in `_bindKeySourceDic` decides which mode is copied.
                var first =
                    _bindKeySourceDic.FirstOrDefault(x => x.Key != _currentSettingMode);
                string toName = first.Key.GetDescription();
                // A source mode with no keys ends the handler before the confirmation prompt; the
                // `finally` block still re-enables the button.
                if (first.Value.Count <= 0)
                {
                    MessageBox.Show($"{first.Key.GetDescription()}尚未设置按键信息，无法复制", "提示",
                       MessageBoxButtons.OK,
                       MessageBoxIcon.Warning);
                    return;
                }

                if (MessageBox.Show($"确定要复制{first.Key.GetDescription()}的按键配置信息，此操作不可撤销!", "提示",
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Question) ==
                    DialogResult.Cancel)
                {
                    return;
                }

                // The copy is done by `AutoCopyKeyRoiObjects`. The success message then reports
                // the source list's count, not a count returned by the copy.
                AutoCopyKeyRoiObjects();
                MessageBox.Show($@"成功从<{first.Key.GetDescription()}>复制{first.Value.Count}个按键配置信息", "提示",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            catch (Exception exception)
            {
                MessageBox.Show("自动复制按键信息出错:" + exception.Message, "提示", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            finally
            {
                btnAutoCopyKey.Enabled = true;
                _canvas.Invalidate();
            }
        }

        private void btnAutoProcessKeyPoints_Click(object sender, EventArgs e)
        {
            try
            {
                btnAutoProcessKeyPoints.Enabled = false;

                // This guard counts mode entries in the dictionary, not the keys in the current
                // mode.
                if (_bindKeySourceDic.Count == 0)
                {
                    MessageBox.Show("当前没有需要生成测量点的按键,请先生成按键", "提示", MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }

                if (MessageBox.Show("自动生成会先清空当前所有按键的测量点，确定要继续!", "提示", MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Question) ==
                    DialogResult.Cancel)
                {
                    return;
                }

                // Runs only after the user confirms, because the prompt warns that existing
                // measuring points of every key are cleared first.
                AutoGenerateKeyPointRoiObjects();
            }
            catch (Exception exception)
            {
                MessageBox.Show("自动生成按键测量点出错:" + exception.Message, "提示", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            finally
            {
                btnAutoProcessKeyPoints.Enabled = true;
                _canvas.Invalidate();
            }
        }

        private void btnAutoSortKey_Click(object sender, EventArgs e)
        {
            // As in the measuring-point handler, this checks how many modes the dictionary holds,
            // and it runs before the `try`, so the button is not disabled on this path.
            if (_bindKeySourceDic.Count == 0)
            {
                MessageBox.Show("当前没有需要排序的按键，请检查!", "提示", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            try
            {
                btnAutoSortKey.Enabled = false;
                ObjectBindList<KeyItem> source = _bindKeySourceDic[_currentSettingMode];
                // Maps each key's offset position back to its item, so the points reordered by
                // `rearrange` can be turned back into keys.
                Dictionary<PointF, KeyItem> map = new Dictionary<PointF, KeyItem>();
                foreach (var keyItem in source)
                {
                    // Position is `Location` minus half the size, which is the top-left corner
                    // when `Location` is the centre: `Location` (100,50), width 40, height 20
                    // gives (80,40). Two keys with the same corner make `Add` throw, and the catch
                    // reports it.
                    map.Add(new PointF(keyItem.Location.X - keyItem.Width / 2f,
                        keyItem.Location.Y - keyItem.Height / 2f), keyItem);
                }

                // The order returned by `rearrange` decides the numbering. The lookup below needs
                // it to return the same `PointF` values it was given.
                var sortArray = rearrange(map.Keys.ToArray());
                for (var index = 0; index < sortArray.Length; index++)
                {
                    KeyItem keyItem = map[sortArray[index]];
                    // `Sort` is 1-based. Only default names of the form `Key_n` are renumbered:
                    // the third key in order named `Key_7` becomes `Key_3`, while a custom name is
                    // left unchanged.
                    keyItem.Sort = index + 1;
                    if (keyItem.Name.StartsWith("Key_"))
                    {
                        keyItem.Name = $@"{"Key_"}{keyItem.Sort}";
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show("自动排序出错:" + exception.Message, "提示", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            finally
            {
                btnAutoSortKey.Enabled = true;
                _canvas.Invalidate();
            }
        }

        private void btnReplaceTolerance_Click(object sender, EventArgs e)
        {
            string toleranceName = cmbTolerance.Text;
            // Maps the combo box's display text back to its enum name. If no entry matches, `key`
            // is null and `TryParse` fails, which shows the error below.
            string key = _toleranceTypes.FirstOrDefault(x => x.Value == toleranceName).Key;

            if (!Enum.TryParse<ToleranceType>(key, out var toleranceType))
            {
                MessageBox.Show("选择的默认公差类型无效:" + toleranceName, "提示", MessageBoxButtons.OK,
                                   MessageBoxIcon.Error);
                return;
            }

            // Per-mode table of default tolerance ranges. The entry for the chosen type is
            // overwritten with the values now on screen before the existing items are updated.
            var toleranceRange = _managerItem.ToleranceRanges[_currentSettingMode];
            if (!toleranceRange.TryGetValue(toleranceType, out ToleranceRange source) || source == null)
            {
                MessageBox.Show("当前物料默认公差初始化异常!", "提示", MessageBoxButtons.OK,
                  MessageBoxIcon.Error);
                return;
            }

            if (MessageBox.Show($"确定要重置所有{toleranceName} 的公差，此操作无法撤销!", "提示",
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Question) ==
                DialogResult.Cancel)
            {
                return;
            }


            //获取当前公差设置
            var ctToleranceRange = CurrentToleranceRange;

            // The mode's default is replaced for every tolerance type, including types the switch
            // below does not handle. For those types no item is updated and no success message is
            // shown.
            source.Replace(ctToleranceRange);

            //按键点 基准点 笔形点
            bool ok = false;
            switch (toleranceType)
            {
                case ToleranceType.Normal:
                case ToleranceType.Ball:
                {
                    // Ball (corner) and Normal (hand-placed) tolerances live on the measuring
                    // points; each type and the two adjacent-point types on the link list are
                    // filtered by their own tolerance type.
                    foreach (var keyPoint in _bindKeyPointSourceDic[_currentSettingMode])
                    {
                        if (keyPoint.Tolerance?.Type == toleranceType)
                        {
                            keyPoint.Tolerance.Replace(ctToleranceRange);
                        }
                    }

                    ok = true;
                }
                    break;
                // The adjacent-point types live on the link list. Only links whose tolerance
                // already has the same type get the new range.
                case ToleranceType.AdjacentPointsBase:
                {
                    foreach (var keyLinePointItem in _bindKeyLineSourceDic[_currentSettingMode]
                                 .Where(x => x.Tolerance.Type == ToleranceType.AdjacentPointsBase))
                    {
                        if (keyLinePointItem.Tolerance != null)
                        {
                            keyLinePointItem.Tolerance.Replace(ctToleranceRange);
                        }
                    }

                    ok = true;
                }
                    break;
                case ToleranceType.AdjacentPointsThimble:
                {
                    foreach (var keyLinePointItem in _bindKeyLineSourceDic[_currentSettingMode]
                                 .Where(x => x.Tolerance.Type == ToleranceType.AdjacentPointsThimble))
                    {
                        if (keyLinePointItem.Tolerance != null)
                        {
                            keyLinePointItem.Tolerance.Replace(ctToleranceRange);
                        }
                    }

                    ok = true;
                }
                    break;
            }

            if (ok)
                MessageBox.Show("重置所有" + toleranceName + " 的公差成功", "提示", MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }

        /// <summary>
        /// 自动建立笔形点和基准点 到其周边孔的联系
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonRoiLineProcess_Click(object sender, EventArgs e)
        {
            try
            {
                //最大相邻点距离
                float searchRadius = Convert.ToSingle(txtSearchRudis.Value);
                // A zero radius would match no neighbours, so the user is sent back to the field
                // instead.
                if (searchRadius <= 0)
                {
                    MessageBox.Show("输入需要检索相邻点的半径", "提示", MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    txtSearchRudis.Focus();
                    return;
                }

                // Threshold in degrees. A neighbour whose direction from the point is below it is
                // not linked.
                float angle = Convert.ToSingle(txtLineAngle.Value);
                int startTick = Environment.TickCount;
                buttonRoiLineProcess.Enabled = false;
                CanvasLayer layer = _canvas.Layers["layer_keyLinePoint"];
                ObjectBindList<KeyItem> keyList = _bindKeySourceDic[_currentSettingMode];
                ObjectBindList<KeyPointItem> keyPointList = _bindKeyPointSourceDic[_currentSettingMode];
                ObjectBindList<KeyLinePointItem> keyLineList = _bindKeyLineSourceDic[_currentSettingMode];
                var toleranceRange =
                    _managerItem.ToleranceRanges[_currentSettingMode];
                // List change events are paused while the links are rebuilt and resumed at the
                // end; the finally below resumes them too, so an exception does not leave them
                // paused.
                keyLineList.PauseFireCurdEvent();
                // Rebuilding is from scratch: all links of the current mode and their canvas
                // objects are removed before searching.
                keyLineList.Clear();
                ClearCanvasLayer(layer);
                //全新
                //1 自动按顺序匹配 基准点和相邻点
                foreach (var keyItem in keyList)
                {
                    // Links are only built between measuring points of the same key. A key without
                    // points is skipped.
                    KeyPointItem[] keyPoints = keyPointList.Where(x => x.KeyId == keyItem.Id).ToArray();
                    if (keyPoints.Length == 0) continue;
                    //遍历这些点
                    foreach (KeyPointItem keyPoint in keyPoints)
                    {
                        PointF center = keyPoint.Location;
                        //查找在指定半径范围内除自身之外的最近点，仅当检索点本身是基准点时和笔形点时有效
                        KeyPointItem[] neighbours = keyPointList
                            .Where(x => x.Id != keyPoint.Id && x.KeyId == keyItem.Id &&
                                        ((float)Math.Sqrt(Math.Pow(x.Location.X - center.X, 2) +
                                                          Math.Pow(x.Location.Y - center.Y, 2))) <=
                                        searchRadius).ToArray();

                        if (neighbours.Length == 0) continue;

                        //计算和所有这样的近邻点的夹角
                        //小于指定角度的不要
                        SortedDictionary<double, KeyPointItem> neighboursByAngle = new SortedDictionary<double, KeyPointItem>();
                        foreach (KeyPointItem neighbour in neighbours)
                        {

                            // The absolute `Atan2` angle folds directions into 0 to 180 degrees. A
                            // neighbour at dx=10, dy=-10 gives -45°, stored as 45°, the same as
                            // one at dx=10, dy=10.
                            double degrees =
                                Math.Abs(Math.Atan2(neighbour.Location.Y - center.Y, neighbour.Location.X - center.X) *
                                         180 / Math.PI);

                            // Neighbours at an identical angle keep only the first one found,
                            // since the sorted dictionary cannot hold the same key twice.
                            if (neighboursByAngle.ContainsKey(degrees))
                            {
                                continue;
                            }
                            neighboursByAngle.Add(degrees, neighbour);
                        }

                        //去除小于指定角度的
                        var kv = neighboursByAngle
                            .Where(x => x.Key >= angle).OrderBy(x => x.Key)
                            .FirstOrDefault();
                        // No neighbour met the angle threshold; the default pair has a null
                        // `Value`.
                        if (kv.Value == null) continue;

                        //如果已经存在这样的关系则过滤
                        if (keyLineList.Any(x => x.StartPoint.Id == keyPoint.Id && x.Name == kv.Value.Name))
                        {
                            LoggerHelper.Debug("已存在指定的相邻点配置项:" + kv.Value.Name + " " + keyPoint.Name);
                            continue;
                        }

                        //增加一个方向公差，和一个距离公差
                        var toleranceType = keyPoint.LocationType == PointLocation.KeyBase
                            ? ToleranceType.AdjacentPointsBase
                            : ToleranceType.AdjacentPointsThimble;
                        // The link stores both endpoints' locations and Ids as well as the point
                        // objects. Its name is the tolerance type's description, and its tolerance
                        // is a `SerializingClone` of the mode's default range for that type.
                        var newLine = new KeyLinePointItem()
                        {
                            Name = $"{toleranceType.GetDescription()}",
                            KeyId = keyPoint.KeyId,
                            Start = keyPoint.Location,
                            End = kv.Value.Location,
                            StartPointId = keyPoint.Id,
                            EndPointId = kv.Value.Id,
                            StartPoint = keyPoint,
                            EndPoint = kv.Value,
                            Tolerance = toleranceRange[toleranceType].SerializingClone()
                        };
                        keyLineList.Add(newLine);
                        // Each link gets its canvas object as soon as it is added, on the layer
                        // cleared above.
                        CreateKeyLineRoiObjects(new KeyLinePointItem[] { newLine });
                    }
                }


                // Resumes the list's change events. `Invalidate` then repaints once for all links
                // made in this run.
                keyLineList.ResetFireCurdEvent();
                _canvas.Invalidate();
                LoggerHelper.Debug($@"自动检索相邻点完成,耗时:{Environment.TickCount - startTick}ms");
            }
            catch (Exception exception)
            {
                MessageBox.Show("自动查找相邻点出错:" + exception.Message, "提示", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            finally
            {
                _bindKeyLineSourceDic[_currentSettingMode].ResetFireCurdEvent();
                buttonRoiLineProcess.Enabled = true;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // The emptiness check runs on the untrimmed text; trimming happens only when the name
            // is stored.
            if (string.IsNullOrEmpty(txtName.Text))
            {
                MessageBox.Show("请输入配置名称!", "提示", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            _managerItem.Name = txtName.Text.Trim();
            // Duplicate names are rejected only when creating a new configuration. Editing may
            // keep the current name.
            if (_isAdd && _materialNames.Contains(_managerItem.Name))
            {
                MessageBox.Show("输入的配置名称已存在，请重新输入!", "提示", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            _managerItem.AdjacentSearchRadius = Convert.ToSingle(txtSearchRudis.Value);
            _managerItem.PointRadius = Convert.ToSingle(txtPointRadius.Value);
            _managerItem.BaseCompensationValue = Convert.ToSingle(txtBaseCompensationValue.Value);
            _managerItem.ThimbleCompensationValue = Convert.ToSingle(txtThimbleCompensationValue.Value);
            _managerItem.MinKeySize = Convert.ToInt32(txtMinkeySize.Value);
            _managerItem.MaxKeyLineAngle = Convert.ToSingle(txtLineAngle.Value);
            _managerItem.PointCorner = new PointF(Convert.ToSingle(txtPointX.Value), Convert.ToSingle(txtPointY.Value));

            _managerItem.ScanSetting.ZMinValue = Convert.ToSingle(txtZMin.Value);
            _managerItem.ScanSetting.ZMaxValue = Convert.ToSingle(txtZMax.Value);
            _managerItem.ScanSetting.ZResolution = Convert.ToSingle(txtZResolution.Value);
            _managerItem.ScanSetting.Width = Convert.ToInt32(txtScanWidth.Value);
            _managerItem.ScanSetting.Height = Convert.ToInt32(txtScanHeight.Value);
            _managerItem.ScanSetting.MaxScanMilliseconds = Convert.ToInt32(txtScanTimeout.Value);
            _managerItem.ScanSetting.ScanPort = Convert.ToInt32(txtScanPort.Value);
            _managerItem.IoPort = Convert.ToInt32(txtIoPort.Value);

            _managerItem.SnCheck.EnableSNCheck = chkEnableSNCheck.Checked;
            _managerItem.SnCheck.SNLength = Convert.ToInt32(txtSNLenght.Value);
            // The Max radio button selects `Max_Inclusive`; any other state stores
            // `Fixed_Inclusive`.
            _managerItem.SnCheck.SNCheckMode = rdoSNMax.Checked ? (int)SNCheckMode.Max_Inclusive : (int)SNCheckMode.Fixed_Inclusive;

            _managerItem.KeyBasePlaneItems = _bindKeyBasePlaneSource.ToList();
            foreach (var keySource in _bindKeySourceDic)
            {
                // Keys are stored in `Sort` order, so the numbering from the sort handler carries
                // into the saved configuration.
                _managerItem.KeyItems[keySource.Key] = keySource.Value.OrderBy(o => o.Sort).ToList();
            }

            foreach (var keySource in _bindKeyPointSourceDic)
            {
                _managerItem.KeyPoints[keySource.Key] = keySource.Value.ToList();
            }

            foreach (var keySource in _bindKeyLineSourceDic)
            {
                _managerItem.AdjacentPoints[keySource.Key] = keySource.Value.ToList();
            }

            // Only steps that have a name and are enabled are saved; the others are dropped.
            _managerItem.DetectItems = _stepItems.Where(x => !string.IsNullOrEmpty(x.Name) && x.IsEnable).ToList();
            // The template is replaced only when the current ROI bitmap is a different object. The
            // old template is disposed before a clone of the ROI bitmap is stored.
            if (_sourceRoiBitmap != null && _managerItem.Template != _sourceRoiBitmap)
            {
                _managerItem.Template?.Dispose();
                _managerItem.Template = _sourceRoiBitmap.CloneBitmap();
            }

            // 3D data is copied only while the scan object is alive, so a disposed scan leaves the
            // stored data unchanged.
            if (_current3dData != null && !_current3dData.IsDisposed)
            {
                _managerItem.Data3d.Set(_current3dData);
            }

            // If backing up the result summary fails, nothing is saved and the dialog stays open.
            // This handler shows no message for that case.
            if (!_managerItem.BackupResultSummaryFile())
            {
                return;
            }

            _managerItem.Save();
            // After saving, the project is reloaded by name, so `MaterialManager` works from the
            // saved state.
            MaterialManager.Instance.LoadProject(_managerItem.Name);
            MessageBox.Show("保存成功!", "提示", MessageBoxButtons.OK,
                MessageBoxIcon.Information);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void DataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            var row = dataGridKeyView.Rows[e.RowIndex];
        }

        private void DataGridView_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            // This event fires for any row state change, so only changes to the selected state go
            // on.
            if (e.StateChanged != DataGridViewElementStates.Selected) return;

            try
            {
                // The row index is used as a position in the current mode's key list, which
                // assumes the grid shows that list in order. A row past the list's end is ignored.
                ObjectBindList<KeyItem> keySource = _bindKeySourceDic[_currentSettingMode];
                if (keySource.Count <= e.Row.Index) return;
                KeyItem keyItem = keySource[e.Row.Index];
                if (propertyGridKeyItem.SelectedObject != keyItem)
                {
                    propertyGridKeyItem.SelectedObject = keyItem;
                }

                // `Refresh` re-reads the values even when the same key stays selected, and the
                // canvas highlight follows the grid selection.
                propertyGridKeyItem.Refresh();
                SetSelectKeyRoiObject(keyItem);
            }
            catch (Exception exception)
            {
                // Selection errors are only written to debug output, so a failed row change does
                // not interrupt the user.
                Debug.WriteLine("行选择出错:" + exception.Message);
            }
        }

        private void DataGridView_SelectionChanged(object sender, EventArgs e)
        {
            // Uses the first selected row only, with the same index-to-list mapping and bounds
            // guard as the row-state handler.
            int selectedRowCount = dataGridKeyView.SelectedRows.Count;
            if (selectedRowCount == 0) return;
            var dataRow = dataGridKeyView.SelectedRows[0];
            if (dataRow == null) return;
            ObjectBindList<KeyItem> keySource = _bindKeySourceDic[_currentSettingMode];
            if (keySource.Count <= dataRow.Index) return;

            KeyItem keyItem = keySource[dataRow.Index];
            if (propertyGridKeyItem.SelectedObject != keyItem)
            {
                propertyGridKeyItem.SelectedObject = keyItem;
            }

            propertyGridKeyItem.Refresh();
            SetSelectKeyRoiObject(keyItem);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container only on explicit disposal, then lets the
            // base form release its own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
