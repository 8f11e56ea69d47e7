/*
 * Handles canvas input and fills the material manager form. Mouse and key handlers record press
 * position, button state and Ctrl state. A right press switches the canvas to the pan tool, and
 * the release restores the earlier tool. Canvas selection changes are mirrored into the key grid
 * and property grid, and objects drawn with the creator tools become key, detection-point or
 * base-plane records in the lists for the current detect mode. InitFormData loads, copies or
 * creates the material, copies its values into the controls and seeds default steps. It sets
 * _isLoadForm last, and the resize and plane-factor handlers ignore calls until that flag is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using SeldeVan.Detect.Object;
using Keyboard.Core;
using Keyboard.Core.ConcurrentCollection;
using Keyboard.Core.Domain;
using Keyboard.Core.Json;
using Keyboard.Material;
using Keyboard.Material.Component;
using Keyboard.Material.Creator;
using Keyboard.Material.Data;
using Keyboard.Material.Object;
using SeldeVan.Material;
using SeldeVan.Scan3D;
using SysaLix.EasyCanvas;
using SysaLix.EasyCanvas.Objects;
using SysaLix.EasyCanvas.Objects.Tools;
using SysaLix.EasyCanvas.Render.Renderers;
using SysaLix.EasyCanvas.Utilities;
using SysaLix.EVSLib.Canvas;
using SysaLix.EVSLib.Utilities;

namespace SeldeVan.Forms
{
    public partial class FrmMaterialManager : Form
    {
        /// <summary>
        /// 设置鼠标是否在按键区域上（用于提示）
        /// </summary>
        /// <param name="e"></param>
        private void SetIsMouseOverRoiObjectTooltip(Point e)
        {
            // Does nothing while a button is held. It only hides the tooltip and never shows one;
            // showing is left to selection and mouse-down.
            if(_isMouseDown || _keyToolTip == null) return;

            // Hit testing runs in view coordinates over every canvas object, not only the active
            // layer, so the tooltip stays while the pointer is over an object on any layer.
            var hitObject = _canvas.Objects.LastOrDefault(x => x.IsInRange(e, Method.View));
            if(hitObject == null)
           {
                HideKeyToolTip();
            }
        }

        /// <summary>
        /// 按键区域框设置当前选择状态
        /// </summary>
        /// <param name="e"></param>
        private void SetMouseInRoiObjectSelected(Point e)
        {
            // Works only on the active layer and changes nothing when there is none.
            var currentLayer = _canvas.Layers.ActiveLayer;
            if(currentLayer == null) return;

            // Clears the earlier selection in this layer first, so afterwards at most one object
            // of the active layer is selected; objects on other layers keep their state.
            foreach(var item in currentLayer.Objects.Where(x => x.Selected))
            {
                item.Selected = false;
            }

            // Where objects overlap, the first one in the layer's collection wins, unlike the
            // LastOrDefault lookup in the hover check.
            var hitObject = currentLayer.Objects.FirstOrDefault(x => x.IsInRange(e, Method.View));
            if(hitObject == null) return;

            hitObject.Selected = true;
            // ShowKeyToolTip returns early while the tooltip is already active, so a second hit
            // does not move a tooltip that is showing.
            ShowKeyToolTip(hitObject);
            Debug.WriteLine("Select RoiObject:{0}", e);
        }

        /// <summary>
        /// 获取位于鼠标坐标的区域
        /// </summary>
        /// <param name="e"></param>
        /// <param name="layer"></param>
        /// <returns></returns>
        private RoiObject GetMouseInRoiObject(Point e, CanvasLayer layer = null)
        {
            // A null layer argument falls back to the active layer, and the null-conditional
            // returns null when there is no active layer either.
            layer = layer ?? _canvas.Layers.ActiveLayer;
            return layer
                ?.Objects.FirstOrDefault(x => x.IsInRange(e, Method.View));
        }

        /// <summary>
        /// 获取当前选择的图层集合，如果参数null，则取当前激活图层集合
        /// </summary>
        /// <param name="layerName"></param>
        /// <returns></returns>
        public List<RoiObject> GetLayerSelectRoiObjects(string layerName = null)
        {
            // layerName is not used: every selected object on the whole canvas is returned, and
            // the list is empty when nothing is selected.
            return _canvas
                .Objects
                .Where(x => x.Selected)
                .ToList();
        }

        /// <summary>
        /// 获取当前选择的图层集合，如果参数null，则取当前激活图层集合
        /// </summary>
        /// <param name="layerName"></param>
        /// <returns></returns>
        public RoiObject GetLayerSelectRoiObject(string layerName = null)
        {
            // layerName is not used here either; returns the first selected object on the canvas,
            // or null.
            return _canvas
                .Objects
                .FirstOrDefault(x => x.Selected);
        }

        /// <summary>
        /// 移除指定的ROI区域，如果参数null，则取当前图层集合
        /// </summary>
        /// <param name="roiObjects"></param>
        /// <returns></returns>
        public bool RemoveLayerRoiObjects(params RoiObject[] roiObjects)
        {
            // success starts true and is ANDed with each Remove, so one failed removal makes the
            // result false while the loop still handles the remaining items.
            var success = true;
            var layer = _canvas.Layers.ActiveLayer;
            // Returns false without touching any item when there is no active layer or the array
            // is null.
            if(layer == null) return false;
            if(roiObjects == null) return false;
            foreach(var item in roiObjects)
            {
                success &= layer.Objects.Remove(item);
                // Each item is disposed whether or not Remove found it in the active layer, so
                // callers must not reuse the objects they passed in.
                item.Dispose();
            }

            return success;
        }

        /// <summary>
        /// 设置选择指定的按键区域
        /// </summary>
        /// <param name="item"></param>
        private void SetSelectKeyRoiObject(KeyItem item)
        {
            // Returns without changing any selection when the canvas or the key is missing.
            if(_canvas == null)
               return;
            if(item == null)
                return;

            // Deselects every canvas object, then reselects only KeyObjects whose ObjectData is ==
            // to the given key, so several objects bound to the same key all end up selected.
            foreach(var obj in _canvas.Objects)
            {
                obj.Selected = false;
                if(obj is KeyObject keyObject && keyObject.ObjectData == item)
                {
                    obj.Selected = true;
                }
            }

            // Selection flags alone do not repaint, so the canvas is invalidated to show the new
            // state.
            _canvas.Invalidate();
        }

        /// <summary>
        /// 获取指定按键数据的ROI元素.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private KeyObject GetKeyRoiObject(KeyItem item)
        {
            if(_canvas == null) return null;
            if(item == null) return null;
            // Searches only the layer named "layer_keyItem"; returns null when no KeyObject in it
            // is bound to the key.
            return _canvas.Layers["layer_keyItem"]
               .Objects.FirstOrDefault(x => x is KeyObject keyObject && keyObject.ObjectData == item) as KeyObject;
        }

       private void Canvas_KeyUp(object sender, CanvasKeyEventArgs e)
        {
            // Both key events recompute the flag from the event's KeyData, so _isCtrlDown follows
            // the latest key event. OnMouseWheelScale reads it to choose the zoom anchor.
            _isCtrlDown = e.KeyData.HasFlag(Keys.Control);
        }

        private void Canvas_KeyDown(object sender, CanvasKeyEventArgs e)
        {
            _isCtrlDown = e.KeyData.HasFlag(Keys.Control);
        }

        private void Canvas_MouseDown(object sender, CanvasMouseEventArgs e)
        {
            // The press point is kept so that Canvas_MouseUp can tell a right click from a
            // right-button drag.
            _mouseDownPoint = e.Location;
            _isMouseDown = true;
            // Stores the tool active before the press so that the release can restore it after the
            // temporary pan tool.
            _lastSelectCanvasTool = _canvas.SelectedTool;
            if(e.Button == MouseButtons.Right)
            {
                _canvas.SelectTool("PanTool");
            }
            else if(e.Button == MouseButtons.Left)
            {
                // A left press shows the tooltip for whichever object the canvas currently reports
                // as selected.
                if(_canvas.SelectedObject != null)
                {
                    ShowKeyToolTip(_canvas.SelectedObject);
                }
            }
        }

        private void Canvas_MouseMove(object sender, CanvasMouseEventArgs e)
        {
            _mouseLastPoint = e.Location;
            SetIsMouseOverRoiObjectTooltip(_mouseLastPoint);
            // Called for its label updates; the returned height is discarded here.
            GetPointHeight(_mouseLastPoint);
            // Repaints on every move.
            _canvas.Invalidate();
        }

        private void Canvas_MouseUp(object sender, MouseEventArgs e)
        {
            Debug.WriteLine($"Canvas MouseUp Trigger,{_mouseLastPoint},{e.Button}");
            _mouseLastPoint = e.Location;
            _isMouseDown = false;
            // If a tool other than the pan tool was active before the press and a different tool
            // is active now, the old one is selected again. For example, KeyCreator active, right
            // press switches to PanTool, release restores KeyCreator. Otherwise, a remaining pan
            // tool is cancelled and no tool stays active.
            if(_lastSelectCanvasTool != null && _lastSelectCanvasTool.Name != "PanTool" && _canvas.SelectedTool != _lastSelectCanvasTool)
            {
                _canvas.SelectTool(_lastSelectCanvasTool.Name);
            }
            else if(_canvas.SelectedTool?.Name == "PanTool")
            {
                _canvas.CancelSelectTool();
            }

            if(e.Button == MouseButtons.Right)
            {
                // A right release within 10 pixels on each axis of the press counts as a click.
                // For example, down at (100,100) and up at (108,95) passes; up at (115,100) is a
                // pan and does not.
                if(Math.Abs(e.Location.X - _mouseDownPoint.X) <= 10 && Math.Abs(e.Location.Y - _mouseDownPoint.Y) <= 10)
                {
                    //如果相同点右键之后显示菜单
                    ShowCanvasContextMenu(e.Location);
                }
            }
        }

        private void Canvas_ObjectSelectionChanged(object sender, EventArgs<RoiObject> e)
        {
            // Events without an object are ignored.
            if(e.Data == null) return;

            var target = e.Data;
            var isSelected = target.Selected;
            Debug.WriteLine($"Canvas_ObjectSelectionChanged Trigger,Roi:{target.Tag},isSelected:{isSelected}!");
            // Only reacts when an object becomes selected; deselection events are ignored.
            if(!isSelected) return;
            // _lastSelectedRoiObject is not cleared on deselection, so reselecting the same object
            // later does not refresh the grids.
            if(_lastSelectedRoiObject == target) return;

            _lastSelectedRoiObject = target;
            //按键区域
            if(target is KeyObject keyObject && keyObject.ObjectData is KeyItem keyItem)
            {
                // The row index comes from the current mode's key list, which is the list bound to
                // dataGridKeyView by BindKeyGridDataSource, so list index and row index match. The
                // key must belong to that list.
                var rowIndex = _bindKeySourceDic[_currentSettingMode].IndexOf(keyItem);
                var row      = dataGridKeyView.Rows[rowIndex];
                row.Selected = true;
                // Setting CurrentCell moves the grid's current row as well as highlighting it.
                dataGridKeyView.CurrentCell = row.Cells[0];
                this.propertyGridKeyItem.SelectedObject = keyObject.ObjectData;
                propertyGridKeyItem.Refresh();
                return;
            }
            
            //检测点
            if(target is KeyPointObject keyPointObject)
            {
                // Detection points have no grid row; only the property grid is switched to the
                // point's data.
                this.propertyGridKeyItem.SelectedObject = keyPointObject.ObjectData;
                propertyGridKeyItem.Refresh();
                return;
            }

            //轮廓线点
            if(target is KeyLinePointObject keyLinePointObject)
            {
                this.propertyGridKeyItem.SelectedObject = keyLinePointObject.ObjectData;
                propertyGridKeyItem.Refresh();
            }
        }

        private void OnObjectCreated(object sender, EventArgs<RoiObject> e)
        {
            // Tolerates a null event argument as well as a null object.
            var target = e?.Data;
            if(target == null) return;

            Debug.WriteLine($"OnObjectCreated Trigger,{target.Location}");
            // A rectangle from KeyCreator becomes a new KeyItem in the key list of the current
            // detect mode.
            if(sender is KeyCreator && target is RectObject rectObject) //创建了按键
            {
                var source = _bindKeySourceDic[_currentSettingMode];
                // The code is derived from the existing Sort values and is used both as the name
                // suffix and as the new key's Sort.
                var code   = source.Select(x => x.Sort).ToArray().NextSequenceInArray(1);
                var keyItem = new KeyItem()
                {
                    Name     = $"Key_{code}",
                    Location = target.Location,
                    Width    = rectObject.Width,
                    Height   = rectObject.Height,
                    Sort     = code,
                };
                source.Add(keyItem);
            }
            else if(sender is KeyPointCreator && target is PointObject pointObject)
            {
                //检测点创建：没法立即添加数据，需要选中对应按键区域
                var wp = _canvas.ViewPort.ToViewPoint(pointObject.Location);
                // Looks up the key in the key layer explicitly, whatever layer is active.
                var hitRoiObj = GetMouseInRoiObject(Point.Round(wp), _canvas.Layers["layer_keyItem"]);
                if(!(hitRoiObj is KeyObject hitKeyObject))
                {
                    // A point placed outside every key is disposed and the user is warned, so no
                    // point record is added.
                    pointObject.Dispose();
                    MessageBox.Show(@"请在需要添加测量点的按键区域内点击!", @"提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                var pointList = _bindKeyPointSourceDic[_currentSettingMode];
                // Tolerances are taken from the material's map for the current detect mode.
                var toleranceMap = _managerItem.ToleranceRanges[_currentSettingMode];

                var keyItem = hitKeyObject.ObjectData as KeyItem;
                // GetKeyPointRadius ignores the key width; the radius always comes from the
                // point-radius input.
                var keyRadius = GetKeyPointRadius(keyItem.Width);
                // Numbering counts the points already on this key. For example, two existing
                // points give sequence 3 and name "Z_3".
                var sequence = pointList.Count(x => x.KeyId == keyItem.Id) + 1;
                // New points take a copy of the Normal tolerance of the current mode's tolerance
                // map, so that map must hold a Normal entry.
                var range = toleranceMap[ToleranceType.Normal].SerializingClone();
                var pointItem = new KeyPointItem()
                {
                    KeyId = keyItem.Id,
                    Name = $"Z_{sequence}",
                    Location      = target.Location,
                    LocationType  = PointLocation.KeyCustom,
                    Radius        = keyRadius,
                    Sequence      = sequence,
                    Tolerance = range
                    
                };
                pointList.Add(pointItem);
            }

            // This is a separate if, not part of the else-if chain, so base-plane creation is
            // checked after the key and point cases.
            if(sender is KeyBaseCreator && target is RectObject baseRect)
            {
                // Names follow the current count. For example, two existing base planes give
                // "B_3".
                var basePlaneItem = new KeyBasePlaneItem()
                {
                    Name     = $"B_{_bindKeyBasePlaneSource.Count + 1}",
                    Location = target.Location,
                    Width    = baseRect.Width,
                    Height   = baseRect.Height,
                };
                _bindKeyBasePlaneSource.Add(basePlaneItem);
            }
        }

        private void CanvasRenderControl_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if(_canvas == null) return;
            switch (e.Button)
            {
                case MouseButtons.Left:
                    var currentObject = this._canvas.Objects.LastOrDefault(x => x.Selected);
                    break;
                // A right double click refits the image to the view.
                case MouseButtons.Right:
                    AutoFitImage();
                    break;
            }
        }

        private void CanvasRenderControl_MouseClick(object sender, MouseEventArgs e)
        {
            
        }

        private void CanvasRenderControl_MouseUp(object sender, MouseEventArgs e)
        {
           
        }

        public void OnRoiDataPropertyChanged(object sender, System.EventArgs e)
        {
            // Property changes only trigger a repaint while the form is visible.
            if(_canvas == null || !this.Visible) return;
            _canvas.Invalidate();
        }

        private void CanvasRenderControl_SizeChanged(object sender, EventArgs e)
        {
            Debug.WriteLine($"{Name} PnlMainContainer_SizeChanged Trigger,IsLoad:{_isLoadForm}");
            // Resizes raised before InitFormData finishes are ignored.
            if(this._isLoadForm == false) return;
            AutoFitImage();
        }

        private void CanvasRenderControl_MouseEnter(object sender, EventArgs e)
        {
            this._isMouseHoverCanvas = true;
            labMouseLocation.Text = @"Mouse Enter";
        }

        private void CanvasRenderControl_MouseLeave(object sender, EventArgs e)
        {
            this._isMouseHoverCanvas = false;
            labMouseLocation.Text = "Mouse Leave";
        }

        private void CanvasRenderControl_MouseWheel(object sender, MouseEventArgs e)
        {
            OnMouseWheelScale(e);
        }

        /// <summary>
        /// 鼠标滚动事件：缩放视图
        /// </summary>
        /// <param name="e"></param>
        private void OnMouseWheelScale(MouseEventArgs e)
        {
            if(_canvas == null) return;
            var currentScale = _canvas.Scale;
            // A negative wheel delta zooms out and any other delta zooms in, stepping to the next
            // level from ScaleLevel.
            var scaleLevel   = e.Delta < 0 ? ScaleLevel.Zoom.Out : ScaleLevel.Zoom.In;
            var nextScale    = ScaleLevel.GetNextScale(currentScale, scaleLevel);
            Debug.WriteLine($"OnMouseWheelScale=>e:{e.X},{e.Y} ,Canvas Tag:{_canvas.Name},CurrentScale:{currentScale},Next:{nextScale}");

            // With Ctrl held, the zoom is anchored at the cursor; otherwise it is anchored at the
            // client centre.
            if(_isCtrlDown)
            {
                _canvas.SetScale(nextScale, e.Location);
            }
            else
            {
                _canvas.SetScale(nextScale, PositionType.ClientCenter);
            }
            _canvas.Invalidate();
        }

        private void Canvas_ScaleChanged(object sender, ScaleChangedEventArgs e)
        {
            Debug.WriteLine($"Canvas_ScaleChanged Tag:{this._canvas.Name},Scale:{_canvas.Scale}");
            // P0 shows the scale as a whole percentage. For example, 1.5 is shown as 150 %, with
            // spacing set by the current culture.
            labScale.Text = _canvas.Scale.ToString("P0");
        }

        private void zoomImageBar_EditValueChanged(object sender, EventArgs e)
        {
            if(_canvas == null) return;
            // The bar's value is the scale in hundredths of a percent, e.g. 5000 for 50%.
            var value = ((TrackBar)sender).Value;
            var expectScale = value / 10000f;
            // Read before SetScale, so the debug line logs the scale that was in effect before the
            // change.
            var currentScale = _canvas.Scale;
            _canvas.SetScale(expectScale, PositionType.ClientCenter);
            _canvas.Invalidate();
            Debug.WriteLine($"ZoomBar EditValueChanged Trigger Finished,Canvas:{_canvas.Name},value:{value},Scale:{currentScale}。");
        }

        public void AutoFitImage()
        {
            // Fitting is skipped until a source bitmap has been set.
            if(_canvas == null || _sourceRoiBitmap == null) return;
            _canvas.FitView();
            Debug.WriteLine("AutoFitImage Trigger");
        }

        /// <summary>
        /// 初始化工具栏按钮与画布工具的绑定
        /// </summary>
        private void InitToolBar()
        {
            // Links each toolbar button to the canvas tool with the given name; the names must
            // match the tools registered on the canvas.
            _toolBarBinder = new ToolButtonBinder(_canvas);
            _toolBarBinder.Bind(buttonRoiKeyAdd, "KeyCreator");
            _toolBarBinder.Bind(buttonRoiPointAdd, "KeyPointCreator");
            _toolBarBinder.Bind(buttonRoiBasePlantAdd, "KeyBaseCreator");
        }

        /// <summary>
        ///  自动调整拆分控件分隔
        /// </summary>
        private void AutoResizeSplitControl()
        {
        }

        /// <summary>
        /// 获取检测点区域半径
        /// </summary>
        /// <param name="keyWidth"></param>
        /// <returns></returns>
        private float GetKeyPointRadius(float keyWidth = 0f)
        {
            // The radius is the point-radius input converted from decimal.
            return Decimal.ToSingle(txtPointRadius.Value);
        }

        /// <summary>
        /// 获取检测点高度
        /// </summary>
        /// <param name="location"></param>
        /// <returns></returns>
        private float GetPointHeight(Point location)
        {
            var height = 0f;
            // The mouse point is in view coordinates, and the 3D lookup uses real coordinates.
            var real = _canvas.ViewPort.ToRealPoint(location);

            // Without 3D data, zValues stays empty, the height stays 0 and the label shows just
            // "Z:".
            var zValues = new float[0];
            if(this._current3dData != null)
            {
                zValues = _current3dData.GetZHeight(_currentPlaneFactor, real, 10f);
                // The first height returned is the method's result; the lookup relative to the
                // current plane factor must return at least one value.
                height = zValues[0];
            }

            labMouseLocation.Text = $"{real}";
            // Values are formatted to four decimals and joined by '#'. For example, {1.23456, 2}
            // shows as "Z:1.2346#2.0000".
            labZHeight.Text = $"{"Z:" + string.Join("#",zValues.Select(x=>$"{x:f4}")).TrimEnd('#')}";

            return height;
        }

        private void ProcessBasePlantFactor()
        {
            // Runs only after the form has loaded and when 3D data exists; the factor is computed
            // from all base-plane items in the list.
            if(!_isLoadForm || this._current3dData == null) return;
            _currentPlaneFactor = this._current3dData.GetBasePlaneFactors(_bindKeyBasePlaneSource.ToList());
            labPlaneFactor.Text = this._currentPlaneFactor.ToString();
        }

        private void ShowCanvasContextMenu(Point e)
        {
            // Only objects already selected anywhere on the canvas are checked, and only those
            // with a Tag count, so a right click on such an object hides the tooltip.
            var selectedRoiObj = GetLayerSelectRoiObjects();
            var hasHitKeyRoi = selectedRoiObj.Any(x => x.Tag != null && x.IsInRange(e, Method.View));
            if(hasHitKeyRoi)
            {
                HideKeyToolTip();
            }
        }

        /// <summary>
        /// 初始化按键区域的ToolTip工具
        /// </summary>
        private void InitKeyToolTip()
        {
            // Active is used as the shown or hidden flag by ShowKeyToolTip and HideKeyToolTip, so
            // it starts false to let the first show go through.
            _keyToolTip = new ToolTip()
            {
                IsBalloon = false,
                ShowAlways = true,
                AutoPopDelay = 4000,
                InitialDelay = 500,
                ReshowDelay = 200,
                ToolTipIcon = ToolTipIcon.Info,
                ToolTipTitle = @"按键信息",
                Active = false
            };
        }

        /// <summary>
        /// 显示按键区域ToolTip
        /// </summary>
        /// <param name="roiObject"></param>
        private bool ShowKeyToolTip(RoiObject roiObject)
        {
            // Returns false while a tooltip is showing, and also for objects whose Tag is not
            // KeyObjectData.
            if(_keyToolTip.Active) return false;
            var keyData = roiObject.Tag as KeyObjectData;
            if(keyData == null) return false;

            var rectReal = roiObject.GetBounds();
            // The tooltip is anchored at the bottom-right corner of the object's bounds, converted
            // to view coordinates.
            var rectView = _canvas.ViewPort.ToViewRect(rectReal);
            _keyToolTip.Active = true;
            _keyToolTip.Show(keyData.Name ?? "", _canvas.RenderControl, new Point((int)rectView.Right, (int)rectView.Bottom));
            return true;
        }

        /// <summary>
        /// 隐藏按键区域ToolTip
        /// </summary>
        private void HideKeyToolTip()
        {
            // Hiding is skipped when nothing is shown, so repeated calls from mouse moves are
            // cheap.
            if(!_keyToolTip.Active) return;
            _keyToolTip.Active = false;
            _keyToolTip.Hide(_canvas.RenderControl);
        }

        /// <summary>
        /// 初始化表单数据
        /// </summary>
        private void InitFormData()
        {
            //初始化材料参数
            if(!String.IsNullOrEmpty(this.MaterialName) && _materialNames.Contains(MaterialName))
            {
                // An existing material is opened only when the name is non-empty and listed in
                // _materialNames; every other case creates a new project.
                var material = MaterialManager.Instance.LoadProject(MaterialName);
                // A copy gets a new name and a code, and is then treated as a new material, so the
                // source material keeps its own name; its template image and 3D data are read
                // from the source's folder before the rename.
                if(IsCopy)
                {
                    _managerItem = (SeldeVanMaterial)material.Clone();
                    _managerItem.Load3dData();
                    _managerItem.Name = "Untitled";
                    // The code is built from the current tick count, so each new or copied
                    // material gets a fresh code.
                    _managerItem.Code = $"WL-{DateTime.Now.Ticks}";
                    _isAdd = true;
                }
                else
                {
                    _managerItem = material;
                    _isAdd = false;
                }
            }
            else
            {
                _isAdd = true;
                _managerItem = MaterialManager.Instance.NewProject("Untitled");
                _managerItem.Code = $"WL-{DateTime.Now.Ticks}";
                //带入上一次修改的步骤
                if(MaterialManager.Current != null)
                {
                    // A new material starts with a copy of the current material's detect steps, so
                    // edits to it do not change the current one.
                    _managerItem.DetectItems = MaterialManager.Current.DetectItems.SerializingClone();
                }
            }

            //加载图片,可能会有3D数据
            _managerItem.Load3dData();

            // When the material has no 3D data, an empty set is created. Its name uses
            // txtName.Text as it stands before the name binding below.
            _current3dData = _managerItem.Data3d?.Data != null ?
                new LMI3DData(_managerItem.Data3d) :
                new LMI3DData() { Name = "Template-" + txtName.Text };

            //绑定参数
            txtName.Text             = _managerItem.Name;
            // The name can only be edited for new or copied materials.
            txtName.Enabled          = _isAdd;
            txtPointX.Value          = Convert.ToDecimal(_managerItem.PointCorner.X);
            txtPointY.Value          = Convert.ToDecimal(_managerItem.PointCorner.Y);
            txtBaseCompensationValue.Value = Convert.ToDecimal(_managerItem.BaseCompensationValue);
            txtThimbleCompensationValue.Value = Convert.ToDecimal(_managerItem.ThimbleCompensationValue);
            txtSearchRudis.Value     = Convert.ToDecimal(_managerItem.AdjacentSearchRadius);
            txtPointRadius.Value     = Convert.ToDecimal(_managerItem.PointRadius);
            txtMinkeySize.Value      = Convert.ToInt32(_managerItem.MinKeySize);
            txtLineAngle.Value       = Convert.ToDecimal(_managerItem.MaxKeyLineAngle);

            //绑定扫描值
            txtZMin.Value           = Convert.ToDecimal(_managerItem.ScanSetting.ZMinValue);
            txtZMax.Value           = Convert.ToDecimal(_managerItem.ScanSetting.ZMaxValue);
            txtZResolution.Value    = Convert.ToDecimal(_managerItem.ScanSetting.ZResolution);
            txtScanWidth.Value      = Convert.ToDecimal(_managerItem.ScanSetting.Width);
            txtScanHeight.Value     = Convert.ToDecimal(_managerItem.ScanSetting.Height);
            txtScanTimeout.Value    = Convert.ToDecimal(_managerItem.ScanSetting.MaxScanMilliseconds);
            txtScanPort.Value       = _managerItem.ScanSetting.ScanPort;
            txtIoPort.Value         = _managerItem.IoPort;

            //sn码
            this.chkEnableSNCheck.Checked = this._managerItem.SnCheck.EnableSNCheck;
            this.txtSNLenght.Value        = this._managerItem.SnCheck.SNLength;
            // The two radio buttons mirror the stored integer mode; any other value leaves both
            // unchecked.
            this.rdoSNMax.Checked         = this._managerItem.SnCheck.SNCheckMode == (int) SNCheckMode.Max_Inclusive;
            this.rdoSNFixed.Checked       = this._managerItem.SnCheck.SNCheckMode == (int) SNCheckMode.Fixed_Inclusive;

            if(_managerItem.Template != null)
            {
                // The canvas owns and disposes its bitmap, so it shows a copy of the template.
                SetCanvasImage(_managerItem.Template.CloneBitmap());
            }

            //绑定测量点
            if(this._managerItem.DetectItems.Count == 0)
            {
                // A material without steps is seeded with two default scan steps.
                this._managerItem.DetectItems.AddRange(new[]
                {
                    new SeldeVanStepItem()
                    {
                        Index       = 1,
                        Name        = "3D正向扫描",
                        PreparePort = 0,
                        StartPort   = 19,
                        OKPort      = 25,
                        NGPort      = 24,
                        Rotate90    = (int)RotateType._90,
                        H_Flip      = true,
                        V_Flip      = false,
                        IsEnable    = true,
                        IsOnlyNGRoi = true,
                    },
                    new SeldeVanStepItem()
                    {
                        Index       = 2,
                        Name        = "3D反向扫描",
                        PreparePort = 1,
                        StartPort   = 16,
                        OKPort      = 4,
                        NGPort      = 27,
                        Rotate90    = (int)RotateType._90,
                        H_Flip      = true,
                        V_Flip      = false,
                        IsEnable    = true,
                        IsOnlyNGRoi = true,
                    },
                });
            }
            // The BindingList wraps the material's own DetectItems list, so edits in the step grid
            // change the material directly.
            _stepItems = new BindingList<SeldeVanStepItem>(_managerItem.DetectItems);

            InitKeyRoiSettings();
            BindStepGridDataSource();

            //初始化公差下拉框选择(处理界面状态改变)
            ChangeDetectMode(DetectKeyMode.Normal);
            // ChangeDetectMode has already bound the grids for Normal mode before these selectors
            // are reset to their first entries.
            this.cmbTolerance.SelectedIndex = 0;
            DropDownDetectKeyMode.SelectedIndex = 0;

            // Set last, so resize and plane-factor handlers ignore events raised while the
            // controls are being filled.
            _isLoadForm = true;
        }

        /// <summary>
        /// 改变检测点模式
        /// </summary>
        /// <param name="mode"></param>
        private void ChangeDetectMode(DetectKeyMode mode)
        {
            // The mode is stored first because the tolerance handler, grid binding and canvas
            // rendering all read _currentSettingMode.
            _currentSettingMode = mode;
            groupBoxDefaultRange.Text = "公差设置 - " + mode.GetDescription();

            // Calls the selection handler directly with null arguments to refresh the tolerance
            // controls for the new mode.
            cmbTolerance_SelectedIndexChanged(null, null);

            //检测的类型改变
            BindKeyGridDataSource();
            RenderStepCanvasRoi();
        }

        private void BindKeyGridDataSource()
        {
            // The grid is switched to the current mode's key list. OnObjectCreated adds to this
            // same list and the selection handler looks up rows in it.
            dataGridKeyView.DataSource = _bindKeySourceDic[_currentSettingMode];
            dataGridKeyView.Refresh();
        }

        private void BindStepGridDataSource()
        {
            // Binds the step grid to _stepItems, so it must run after InitFormData has created
            // that list.
            this.gvDetectStep.DataSource = _stepItems;
            this.gvDetectStep.Refresh();
        }
    }
}
