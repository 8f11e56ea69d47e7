/*
 * Shows one device step's 3D detection result as a Z-height image with result overlays on a canvas
 * split into four named layers, and lets the user inspect it. The constructor subscribes to
 * scan-finished and detect-finished notifications, and the subscriptions are released when the
 * handle is destroyed. A detect-finished result whose Index equals StepIndex is rendered: its
 * height bitmap becomes the background, the layers are rebuilt from its keys, measuring points,
 * adjacent-point lines and base planes, and a thumbnail may be stored back on the result. Left
 * presses pick an object by searching the layers in a fixed order, show a tooltip built from its
 * result and publish that result, while mouse moves write image coordinates and Z heights into the
 * status labels. The control owns _currentResult and disposes it when it is replaced, cleared or
 * the handle is destroyed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

using Keyboard.Material;
using Keyboard.Material.Object;
using Keyboard.Core;
using Keyboard.Core.Message;
using Keyboard.Core.Notification;

using Newtonsoft.Json;

using SysaLix.EasyCanvas;
using SysaLix.EasyCanvas.ViewPorts;
using SysaLix.EasyCanvas.RenderControls;
using SysaLix.EVSLib;
using SysaLix.EVSLib.Canvas;

using AM3DArithmCaller;

using SeldeVan;
using SeldeVan.Detect;
using SeldeVan.Material;
using SeldeVan.Common;
using SeldeVan.Scan3D;
using SeldeVan.Notification;
using SeldeVan.Detect.Object;

// ReSharper disable once CheckNamespace
namespace SeldeVan.UserControls
{
    /// <summary>
    /// 检测结果ROI画布:加载Z高度图
    /// </summary>
    public class DetectResultRoiCanvas : UserControl
    {
        /// <summary>
        /// Control.MouseButtons is the live static button state, not the state from the last event,
        /// and the equality holds only while the left button is the only one held.
        /// </summary>
        private bool IsLeftMouseDown => MouseButtons == MouseButtons.Left;

        #region 自定义属性
        /// <summary>
        /// 设备步骤 1~暂定3
        /// </summary>
        public int StepIndex { get; private set; }

        /// <summary>
        /// 尺寸
        /// </summary>
        public ToolStripLabel LabScale { get; set; }

        /// <summary>
        /// 鼠标位置
        /// </summary>
        public ToolStripLabel LabMouseLocation { get; set; }

        /// <summary>
        /// 鼠标高度
        /// </summary>
        public ToolStripLabel LabMouseHeight { get; set; }

        /// <summary>
        /// Roi
        /// </summary>
        public ToolStripLabel LabRoiHeight { get; set; }
        #endregion

        #region 私有变量
        /// <summary>
        /// Set in OnLoad and read only by the size-changed debug trace.
        /// </summary>
        private bool _isLoadForm = false;
        /// <summary>
        /// Follows enter and leave of the render panel, not of the whole user control.
        /// </summary>
        private bool _isMouseHoverCanvas = false;
        /// <summary>
        /// Tool that Canvas_MouseUp re-selects after a release; while it is null, every release
        /// cancels the active tool, which ends the PanTool chosen on a right press. OnObjectCreated
        /// resets it to null.
        /// </summary>
        private string _creatorCanvasToolName = null;
        /// <summary>
        /// Filled by ref through the Subcribe calls in InitializeMyComponent and handed to
        /// UnSubscribe as an array in OnHandleDestroyed.
        /// </summary>
        private List<EventSubscribeResponse> _eventSubcribes = new List<EventSubscribeResponse>();

        /// <summary>
        /// 画布背景颜色
        /// </summary>
        public Color CanvasBackColor { get; set; } = Color.FromArgb(83, 83, 83);

        /// <summary>
        /// 画布
        /// </summary>
        private Canvas _canvas;

        /// <summary>
        /// 原始Roi图像
        /// </summary>
        private Bitmap _sourceRoiBitmap;

        /// <summary>
        /// Created inactive; its Active flag also marks whether a tip is on screen, and
        /// HideKeyToolTip checks that flag before hiding.
        /// </summary>
        private ToolTip _keyToolTip;

        /// <summary>
        /// Decides the wheel zoom anchor: with Ctrl held the zoom centres on the cursor, otherwise
        /// on the canvas centre.
        /// </summary>
        private bool _isCtrlDown = false;
        /// <summary>
        /// True between a canvas press and its release; SetIsMouseOverRoiObjectTooltip does nothing
        /// while it is set.
        /// </summary>
        private bool _isMouseDown = false;
        /// <summary>
        /// Render-panel coordinates of the last press, used as the tooltip anchor.
        /// </summary>
        private Point _mouseDownPoint = Point.Empty;
        private Point _mouseLastPoint = Point.Empty;
        /// <summary>
        /// Updated only when an object becomes selected, and reset to null when a left press hits
        /// nothing.
        /// </summary>
        private RoiObject _lastSelectedRoiObject = null;
        /// <summary>
        /// The result currently drawn. It supplies the Z heights for the mouse label and the point
        /// lists for the key tooltip, and while it is null clicks publish nothing and AutoFitImage
        /// does nothing.
        /// </summary>
        private DetectItemResult _currentResult;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="stepIndex">设备步骤</param>
        public DetectResultRoiCanvas(int stepIndex)
        {
            // Must be assigned before InitializeMyComponent, because InitRoiCanvas builds the
            // canvas name from it.
            StepIndex = stepIndex;
            // Creates canvasRenderControl, which InitRoiCanvas wraps and attaches handlers to, so
            // this call has to come first.
            this.InitializeComponent();
            this.InitializeMyComponent();
        }

        private void InitializeMyComponent()
        {
            // Notifications may arrive before a window handle exists, so both handlers return
            // early until IsHandleCreated is true.
            EventNotificationCenter.Subcribe<ProjectScanFinishedNotificationData>(OnProjectScanFinished, ref _eventSubcribes);
            EventNotificationCenter.Subcribe<ProjectDetectFinishedNotificationData>(OnProjectDetectFinished, ref _eventSubcribes);
            this.InitRoiCanvas();
            this.InitKeyToolTip();
        }

        protected override void OnLoad(EventArgs e)
        {
            this._isLoadForm = true;
            // Back colour and starting zoom are applied at load time, after a caller has had the
            // chance to set CanvasBackColor. A scale of 0.13 shows as about 13 percent in
            // LabScale.
            this._canvas.BackColor = this.CanvasBackColor;

            this._canvas.Scale = 0.13f;

            base.OnLoad(e);
        }

        /// <summary>
        /// Unsubscribes before disposing the canvas, so no later notification renders onto a
        /// disposed canvas.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            //取消事件订阅
            EventNotificationCenter.UnSubscribe(_eventSubcribes.ToArray());

            //页面卸载--释放Canvas资源
            this.DisposedRoiCanvas();

            // Releases the result this control took ownership of in RenderCanvasROI.
            this._currentResult?.Dispose();

            base.OnHandleDestroyed(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
        }
        #endregion

        #region 界面事件
        /// <summary>
        /// 初始化Canvas并显示
        /// </summary>
        private void InitRoiCanvas()
        {
            // Releases any earlier canvas and background bitmap before building a new one; on the
            // first call both fields are null and nothing is disposed.
            this.DisposedRoiCanvas();

            // Click, double-click, wheel, enter and leave are taken straight from the panel, while
            // move, down, up and key events come through the canvas below with viewport-aware
            // arguments.
            canvasRenderControl.MouseDoubleClick += CanvasRenderControl_MouseDoubleClick;
            canvasRenderControl.MouseClick += CanvasRenderControl_MouseClick;
            canvasRenderControl.MouseUp += CanvasRenderControl_MouseUp;
            canvasRenderControl.MouseWheel += CanvasRenderControl_MouseWheel;
            canvasRenderControl.MouseLeave += CanvasRenderControl_MouseLeave;
            canvasRenderControl.MouseEnter += CanvasRenderControl_MouseEnter;

            // The name carries StepIndex, so debug traces from several step canvases can be told
            // apart.
            this._canvas = new Canvas(canvasRenderControl)
            {
                Name = $"KeyboardResultCanvas_{StepIndex}"
            };
            // Which object a press selects is decided by SetMouseInRoiObjectSelected, which uses
            // its own layer order.
            this._canvas.PassEventToSelectedObjectFirst = false;
            // Layers are looked up by these exact names everywhere else in this class, so a rename
            // must be made in every lookup. SetMouseInRoiObjectSelected searches them in the
            // reverse of this order.
            this._canvas.Layers.Clear();
            this._canvas.Layers.Add(new CanvasLayer("layer_keyBasePlant"));
            this._canvas.Layers.Add(new CanvasLayer("layer_keyItem"));
            this._canvas.Layers.Add(new CanvasLayer("layer_keyPoint"));
            this._canvas.Layers.Add(new CanvasLayer("layer_keyLinePoint"));

           this._canvas.MouseMove += Canvas_MouseMove;
            this._canvas.MouseUp += Canvas_MouseUp;
            this._canvas.MouseDown += Canvas_MouseDown;
            this._canvas.KeyDown += Canvas_KeyDown;
            this._canvas.KeyUp += Canvas_KeyUp;
            this._canvas.ScaleChanged += Canvas_ScaleChanged;
            this._canvas.ObjectSelectionChanged += Canvas_ObjectSelectionChanged;

            this.InitCanvasTools();
        }

        private void InitCanvasTools()
        {
        }

        /// <summary>
        /// 设置画布图像
        /// </summary>
        /// <param name="bitmap">背景图像</param>
        public void SetCanvasImage(Bitmap bitmap)
        {
            // A null bitmap is ignored and leaves the current image in place; ClearCanvas is the
            // way to remove the background.
            if (this._canvas == null || bitmap == null)
            {
                return;
            }

            try
            {
                // Takes ownership: the previous bitmap is disposed, and the new one is kept until
                // the next call or until DisposedRoiCanvas, so a caller must not dispose what it
                // passes in. RenderCanvasROI passes a clone for this reason.
                this._sourceRoiBitmap?.Dispose();
                this._sourceRoiBitmap = bitmap;
                this._canvas.SetInitBitmap(_sourceRoiBitmap, _sourceRoiBitmap.Size);
            }
            catch (Exception e)
            {
                LoggerHelper.Error("ToolCanvas 刷新图像出错!", e);
            }
            finally
            {
                // Runs even when setting the image throws, so the canvas repaints either way.
                RefreshCanvasSafeInvoke();
            }
        }

        /// <summary>
        /// 跨线程刷新
        /// </summary>
        private void RefreshCanvasSafeInvoke(bool isSafeCheck = true)
        {
            if (this._canvas == null)
            {
                return;
            }

            // Invoke blocks until the UI thread has run the refresh. The marshalled call passes
            // false, so on the UI thread it goes straight to Invalidate without a second check;
            // Canvas_MouseMove also passes false.
            if (isSafeCheck && this.InvokeRequired)
            {
                this.Invoke(new Action<bool>(RefreshCanvasSafeInvoke), false);
            }
            else
            {
                this._canvas.Invalidate();
            }
        }

        /// <summary>
        /// 清理当前图层的Roi
        /// </summary>
        public void ClearActiveLayer()
        {
            if (this._canvas == null)
            {
                return;
            }

            // Which layer is active is not set anywhere in this class.
            ClearCanvasLayer(this._canvas.Layers.ActiveLayer);
        }

        /// <summary>
        /// 清理命名图层的Roi
        /// </summary>
        private void ClearCanvasLayer(CanvasLayer layer)
        {
            if (layer == null)
            {
                return;
            }

            // Objects are disposed before the list is cleared, so a removed object cannot be added
            // to a layer again.
            foreach (var roiObject in layer.Objects)
            {
                roiObject.Dispose();
            }
            layer.Objects.Clear();
        }

        /// <summary>
        /// 清理命名图层的Roi
        /// </summary>
        private void ClearCanvasLayer(string layerName = null)
        {
            if (this._canvas == null)
            {
                return;
            }

            try
            {
                var layers = this._canvas.Layers
                    .WhereIf(!string.IsNullOrEmpty(layerName), x => x.Name == layerName);
                foreach (CanvasLayer layer in layers)
                {
                    this.ClearCanvasLayer(layer);
                }
            }
            catch (Exception e)
            {
                LoggerHelper.Error("clear canvas layer error " + layerName, e);
            }
            finally
            {
                // The repaint runs even when a layer lookup or a dispose throws.
                RefreshCanvasSafeInvoke();
            }
        }

        /// <summary>
        /// 显示图层
        /// </summary>
        private void ShowCanvasLayer(bool visible = true, string layerName = null)
        {
            if (this._canvas == null)
            {
                return;
            }

            try
            {
                foreach (CanvasLayer layer in this._canvas.Layers)
                {
                    // With a name, that layer takes the given visibility and every other layer the
                    // opposite. For example, (true, "layer_keyPoint") shows only the point layer,
                    // while (false, "layer_keyPoint") hides it and shows the other three. A
                    // whitespace-only name counts as no name.
                    if (!string.IsNullOrWhiteSpace(layerName))
                    {
                        layer.Visible = layer.Name == layerName ? visible : !visible;
                    }
                    else
                    {
                        layer.Visible = visible;
                    }
                }
            }
            catch (Exception e)
            {
                LoggerHelper.Error("clear canvas layer error " + layerName, e);
            }
            finally
            {
                RefreshCanvasSafeInvoke();
            }
        }

        /// <summary>
        /// 取消所有已选中的Roi
        /// </summary>
        private void CancelSelectedRoiItems()
        {
            if (this._canvas == null)
            {
                return;
            }
            // GetAllObjects is used so objects in every layer lose their selection highlight
            // before the thumbnail is drawn.
            foreach (var roiObject in this._canvas.GetAllObjects())
            {
                roiObject.Selected = false;
            }
        }

        /// <summary>
        /// 获取画布绘制的图像
        /// </summary>
        /// <param name="size">生成大小</param>
        /// <param name="image">画布图像</param>
        /// <returns>是否成功</returns>
        public bool TryGetCanvasBitmap(SizeF size, out Bitmap image)
        {
            // Stays null whenever false is returned.
            image = null;

            try
            {
                //先放大缩略图的字体
                this.SetRoiObjectFontSize(40);

                //先取消选中样式,再绘制缩略图
                this.CancelSelectedRoiItems();

                //获取实际内容区域
                var rect = this._canvas.GetContentRect();

                // An off-screen viewport of the requested size is fitted to the content rectangle,
                // so the image covers every object whatever the on-screen zoom or pan.
                var viewPort = new ScreenViewPort
                {
                    ViewPortSize = size
                };

                viewPort.FitContentView(rect);

                image = this._canvas.RenderToImage(viewPort);

                return true;
            }
            catch (Exception e)
            {
                LoggerHelper.Error($"生成算法工具缩略图出错:{e.Message}", e);
                return false;
            }
            finally
            {
                // Runs whether or not rendering succeeded: a size of 0 restores each type's
                // default font, and the invalidate redraws the screen with that size.
                this.SetRoiObjectFontSize();

                this._canvas.Invalidate();
            }
        }

        /// <summary>
        /// 销毁画布
        /// </summary>
        private void DisposedRoiCanvas()
        {
            // Called both when the canvas is rebuilt and when the handle is destroyed.
            this._canvas?.Dispose();
            this._sourceRoiBitmap?.Dispose();
        }
        #endregion

        #region 画布交互事件
        /// <summary>
        /// 检查点击坐标处是否有Roi(鼠标单击)
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool CheckIsInRoiObject(MouseEventArgs e)
        {
            // Only objects in the active layer are tested. Each object gets fresh
            // CanvasMouseEventArgs built with the current viewport, so it can map the screen point
            // into image space itself.
            var activeLayer = _canvas.Layers.ActiveLayer;
            if (activeLayer == null)
            {
                return false;
            }
            return activeLayer.Objects.Any(x =>
                x.CanHandleMouseDown(new CanvasMouseEventArgs(e, _canvas.ViewPort)));
        }

        /// <summary>
        /// 检查当前鼠标滑过位置是否有Roi
        /// </summary>
        /// <returns></returns>
        private bool CheckIsMouseOverRoiObject()
        {
            // Reads the hover flags the canvas keeps on each object in the active layer.
            var activeLayer = _canvas.Layers.ActiveLayer;
            if (activeLayer == null)
            {
                return false;
            }
            return activeLayer.Objects.Any(x => x.IsMouseHover);
        }

        /// <summary>
        /// 设置当前鼠标滑过位置Roi的提示
        /// </summary>
        /// <param name="e"></param>
        private void SetIsMouseOverRoiObjectTooltip(Point e)
        {
            // Leaves the tooltip alone while a button is held or before InitKeyToolTip has run.
            if (_isMouseDown || this._keyToolTip == null)
            {
                return;
            }

            //查找位置相关Roi
            var overRoi = _canvas.Objects.LastOrDefault(x => x.IsInRange(e, Method.MouseDown));
            // Only hides; a tip is shown by SetMouseInRoiObjectSelected on a left press, and this
            // method never shows one.
            if (overRoi == null)
            {
                HideKeyToolTip();
            }
        }

        /// <summary>
        /// 设置鼠标点击处Contains的Roi选中
        /// </summary>
        /// <param name="e"></param>
        private RoiObject SetMouseInRoiObjectSelected(Point e)
        {
            // Used by the left-press handler: it clears all selections, picks one object, then
            // shows its tooltip and publishes its result.
            if (this._canvas == null)
            {
                return null;
            }

            //按顺序依次点击处图层
            RoiObject overRoi = null;

            //取消ROI图层已有选中
            foreach (var roi in this._canvas.Objects.Where(x => x.Selected))
            {
                // Selection is exclusive, so every earlier selection is cleared first, even when
                // the press then hits nothing.
                roi.Selected = false;
            }

            //顶层是结果结果点图层的点
            overRoi = this._canvas.Layers["layer_keyLinePoint"].Objects
                .FirstOrDefault(x => x.IsInRange(e, Method.MouseDown));
            // The first layer with a hit wins, and within a layer the first matching object in
            // list order wins. The order is line points, then measuring points, then keys, then
            // base planes. For example, a press on a measuring point that lies inside a key
            // rectangle selects the point, not the key.
            if (overRoi == null)
            {
                overRoi = this._canvas.Layers["layer_keyPoint"].Objects
                    .FirstOrDefault(x => x.IsInRange(e, Method.MouseDown));
            }
            if (overRoi == null)
            {
                overRoi = this._canvas.Layers["layer_keyItem"].Objects
                    .FirstOrDefault(x => x.IsInRange(e, Method.MouseDown));
            }
            if (overRoi == null)
            {
                overRoi = this._canvas.Layers["layer_keyBasePlant"].Objects
                    .FirstOrDefault(x => x.IsInRange(e, Method.MouseDown));
            }

            // A miss also forgets the last selection, so _lastSelectedRoiObject is null after a
            // click on empty space.
            if (overRoi == null)
            {
                this.HideKeyToolTip();
                _lastSelectedRoiObject = null;
                return null;
            }

            overRoi.Selected = true;

            // The result is resolved once and passed to ShowKeyToolTip, which then skips its own
            // lookup.
            var roiObjectData = this.GetRoiObjectResultData(overRoi);
            this.ShowKeyToolTip(overRoi, roiObjectData);

            // An object for which GetRoiObjectResultData returns null is selected, but it gets no
            // tooltip and no notification is published for it.
            if (roiObjectData != null)
            {
                EventNotificationCenter.Publish(new DetectStatisticsPropertyGridEventNotificationData()
                {
                    Data = roiObjectData
                });
            }

            Debug.WriteLine($"Select RoiObject:{e}");
            return overRoi;
        }

        /// <summary>
        /// 获取指定图层选中的Roi
        /// </summary>
        /// <param name="layerName"></param>
        /// <returns></returns>
        public List<RoiObject> GetLayerSelectRoiObjects(string layerName = null)
        {
            // Collects selected objects from canvas.Objects in list order.
            return this._canvas.Objects.Where(x => x.Selected).ToList();
        }

        /// <summary>
        /// 获取指定图层选中
        /// </summary>
        /// <param name="layerName"></param>
        /// <returns></returns>
        public RoiObject GetLayerSelectRoiObject(string layerName = null)
        {
            // Returns the first selected object in list order, or null if none is selected.
            return this._canvas.Objects.FirstOrDefault(x => x.Selected);
        }

        /// <summary>
        /// 移除图层的Roi
        /// </summary>
        /// <param name="roiObjects"></param>
        /// <returns></returns>
        public bool RemoveLayerRoiObjects(params RoiObject[] roiObjects)
        {
            // Starts true and is ANDed with each Remove result, so one object missing from the
            // active layer makes the result false. Every passed object is still disposed,
            // including ones that were not found.
            bool isSuccess = true;

            var activeLayer = this._canvas.Layers.ActiveLayer;
            // Without an active layer or with a null array nothing is removed or disposed.
            if (activeLayer == null || roiObjects == null)
            {
                return false;
            }

            foreach (var roiObject in roiObjects)
            {
                isSuccess &= activeLayer.Objects.Remove(roiObject);
                roiObject.Dispose();
            }

            return isSuccess;
        }

        /// <summary>
        /// 设置选中的按键ROI
        /// </summary>
        /// <param name="item"></param>
        private void SetSelectKeyRoiObject(KeyItem item)
        {
            if (_canvas == null || item == null)
            {
                return;
            }

            // Matching compares ObjectData with item by reference. Every matching KeyObject
            // becomes selected and all other objects are cleared, and a single refresh follows the
            // loop.
            foreach (var roiObject in _canvas.Objects)
            {
                roiObject.Selected = false;

                KeyObject keyObject = roiObject as KeyObject;
                if (keyObject != null && keyObject.ObjectData == item)
                {
                    roiObject.Selected = true;
                }
            }

            this.RefreshCanvasSafeInvoke();
        }

        /// <summary>
        /// 在按键图层中查找指定按键ROI
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private KeyObject GetKeyRoiObject(KeyItem item)
        {
            if (_canvas == null || item == null)
            {
                return null;
            }

            // Searches only the key layer and compares ObjectData by reference; returns null if
            // nothing matches or the match is not a KeyObject.
            var keyRoiObject = _canvas.Layers["layer_keyItem"].Objects.FirstOrDefault(roiObject =>
            {
                var keyObject = roiObject as KeyObject;
                return keyObject != null && keyObject.ObjectData == item;
            });
            return keyRoiObject as KeyObject;
        }

        private void Canvas_KeyUp(object sender, CanvasKeyEventArgs e)
        {
            // The Ctrl state is recomputed from the modifier flags on every key event, so it
            // follows the last key event the canvas received.
            _isCtrlDown = e.KeyData.HasFlag(Keys.Control);
        }

        private void Canvas_KeyDown(object sender, CanvasKeyEventArgs e)
        {
            _isCtrlDown = e.KeyData.HasFlag(Keys.Control);
        }

        private void Canvas_MouseDown(object sender, CanvasMouseEventArgs e)
        {
            // Stored before selection runs, because ShowKeyToolTip places the tip relative to this
            // point.
            _mouseDownPoint = e.Location;
            _isMouseDown = true;
            // A right press switches to PanTool for the drag, and Canvas_MouseUp ends it. A left
            // press runs the layer-ordered selection.
            if (e.Button == MouseButtons.Right)
            {
                _canvas.SelectTool("PanTool");
            }
            else if (e.Button == MouseButtons.Left)
            {
                this.SetMouseInRoiObjectSelected(e.Location);
            }
        }

        private void Canvas_MouseMove(object sender, CanvasMouseEventArgs e)
        {
            _mouseLastPoint = e.Location;
            // Every move updates the coordinate and height labels, then repaints at once; false
            // skips the thread check, because these mouse events are raised on the UI thread.
            this.RenderMouseHeight(_mouseLastPoint);

            this.RefreshCanvasSafeInvoke(false);
        }

        private void Canvas_MouseUp(object sender, MouseEventArgs e)
        {
            Debug.WriteLine($"Canvas MouseUp Trigger,{this._mouseLastPoint},{e.Button}");

            _mouseLastPoint = e.Location;
            _isMouseDown = false;

            // With no creator tool pending, the release cancels whatever tool is active, including
            // the PanTool from a right press.
            if (string.IsNullOrEmpty(_creatorCanvasToolName))
                _canvas.CancelSelectTool();
            else
                _canvas.SelectTool(_creatorCanvasToolName);

            if (e.Button == MouseButtons.Left)
            {
            }
            else if (e.Button == MouseButtons.Right)
            {
                // A right release, which ends a pan, also hides any open tooltip.
                this.HideKeyToolTip();
            }
        }

        private void Canvas_ObjectSelectionChanged(object sender, SysaLix.EasyCanvas.EventArgs<RoiObject> e)
        {
            if (e.Data == null)
                return;

            RoiObject currentRoi = e.Data;
            bool isSelected = currentRoi.Selected;

            Debug.WriteLine($"Canvas_ObjectSelectionChanged Trigger,Roi:{currentRoi.Tag},isSelected:{isSelected}!");

            //当前选中的Roi
            if (isSelected && this._lastSelectedRoiObject != currentRoi)
            {
                this._lastSelectedRoiObject = currentRoi;
            }
        }

        private void OnObjectCreated(object sender, SysaLix.EasyCanvas.EventArgs<RoiObject> e)
        {
            var data = e?.Data;
            if (data == null)
                return;

            Debug.WriteLine($"OnObjectCreated Trigger,{data.Location}");

            //如果是框选Roi
            this._creatorCanvasToolName = null;
            _canvas.CancelSelectTool();
        }

        private void CanvasRenderControl_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (_canvas == null)
            {
                return;
            }

            switch (e.Button)
            {
                case MouseButtons.Left:
                    var roiObject = _canvas.Objects.LastOrDefault(x => x.Selected);
                    break;
                // A right double-click fits the whole image into view; AutoFitImage does nothing
                // while there is no result.
                case MouseButtons.Right:
                    this.AutoFitImage();
                    break;
            }
        }

        private void CanvasRenderControl_MouseClick(object sender, MouseEventArgs e)
        {
            // Right clicks are ignored, and so are clicks while the canvas has no result.
            if (e.Button == MouseButtons.Right)
            {
                return;
            }

            if (this._currentResult == null)
            {
                return;
            }

            // A notification is published only when the shared RenderDetectStepIndex differs from
            // this canvas's StepIndex; it carries the result shown here.
            if (UiInteractionMgr.RenderDetectStepIndex == StepIndex)
            {
                return;
            }

            EventNotificationCenter.Publish(new ProjectDetectStepChangedNotificationData()
            {
                Result = _currentResult
            });
        }

        private void CanvasRenderControl_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void CanvasRenderControl_SizeChanged(object sender, EventArgs e)
        {
            Debug.WriteLine($"{this.Name} PnlMainContainer_SizeChanged Trigger,IsLoad:{this._isLoadForm}");
        }

        private void CanvasRenderControl_MouseEnter(object sender, EventArgs e)
        {
            this._isMouseHoverCanvas = true;
            // Changes the location label's text until the next mouse move overwrites it with
            // coordinates.
            this.LabMouseLocation.Text = "Mouse Enter";
        }

        private void CanvasRenderControl_MouseLeave(object sender, EventArgs e)
        {
            this._isMouseHoverCanvas = false;
            this.LabMouseLocation.Text = "Mouse Leave";
            // Leaving the panel also hides any open tooltip.
            this.HideKeyToolTip();
        }

        private void CanvasRenderControl_MouseWheel(object sender, MouseEventArgs e)
        {
            OnMouseWheelScale(e);
        }

        /// <summary>
        /// 滚轮缩放
        /// </summary>
        /// <param name="e"></param>
        private void OnMouseWheelScale(MouseEventArgs e)
        {
            if (this._canvas == null)
            {
                return;
            }
            var currentScale = _canvas.Scale;
            // A negative wheel delta, meaning a scroll toward the user, zooms out, and any other
            // delta zooms in; ScaleLevel supplies the next scale step.
            ScaleLevel.Zoom type = (e.Delta < 0) ? ScaleLevel.Zoom.Out : ScaleLevel.Zoom.In;
            float nextScale = ScaleLevel.GetNextScale(currentScale, type);
            Debug.WriteLine(
                $"OnMouseWheelScale=>e:{e.X},{e.Y} ,Canvas Tag:{_canvas.Name},CurrentScale:{currentScale},Next:{nextScale}");
            // With Ctrl held the scale is anchored at the cursor position, otherwise at the canvas
            // centre.
            if (this._isCtrlDown)
            {
                _canvas.SetScale(nextScale, e.Location);
            }
            else
            {
                _canvas.SetScale(nextScale, PositionType.CENTER);
            }

            // The tooltip was placed in screen space for the old scale, so it is hidden after any
            // zoom.
            this.HideKeyToolTip();
            this.RefreshCanvasSafeInvoke();
        }

        private void Canvas_ScaleChanged(object sender, ScaleChangedEventArgs e)
        {
            Debug.WriteLine($"Canvas_ScaleChanged Tag:{_canvas.Name},Scale:{_canvas.Scale}");
            RenderScale();
        }

        /// <summary>
        /// 自动缩放图像
        /// </summary>
        public void AutoFitImage()
        {
            // Without a result there is nothing to fit, and the current scale stays as it is.
            if (_canvas == null || this._currentResult == null)
            {
                return;
            }
            var preScale = _canvas.Scale;
            _canvas.FitView();
            Debug.WriteLine($"AutoFitImage Trigger,PrevScale:{preScale},CurrentScale:{_canvas.Scale}");
        }

        private void RenderScale()
        {
            if (this.LabScale == null)
            {
                return;
            }

            // The P0 format turns the scale into a whole percentage: 0.13 becomes 13 with a
            // percent sign, with spacing set by the current culture.
            this.LabScale.Text = _canvas.Scale.ToString("P0");
        }

        private void RenderMouseHeight(Point location)
        {
            // Converts render-panel pixels into image coordinates, so both labels show positions
            // on the height map, not on screen.
            PointF roiPoint = _canvas.ViewPort.ToRealPoint(location);

            if (this.LabMouseLocation != null)
            {
                this.LabMouseLocation.Text = $"{roiPoint}";
            }

            if (this._currentResult?.Data3D != null &&
                this.LabMouseHeight != null)
            {
                // GetZHeight can return several values. They are printed to four decimals and
                // joined with '#', so for example 1.23456 and 2.5 give "Z=1.2346#2.5000", and an
                // empty array gives "Z=".
                float[] heights = this._currentResult.Data3D.GetZHeight(
                    this._currentResult.KeyPlaneFactor, roiPoint, 10F);
                this.LabMouseHeight.Text =
                    "Z=" + string.Join("#", heights.Select(x => $"{x:f4}")).TrimEnd('#');
            }
        }
        #endregion

        #region ToolTip处理
        private void InitKeyToolTip()
        {
            // Starts inactive; ShowKeyToolTip and HideKeyToolTip switch Active on and off around
            // each display.
            this._keyToolTip = new ToolTip
            {
                IsBalloon = false,
                ShowAlways = true,
                AutoPopDelay = 4000,
                InitialDelay = 500,
                ReshowDelay = 200,
                ToolTipIcon = ToolTipIcon.Info,
                ToolTipTitle = "按键信息",
                Active = false
            };
        }

        /// <summary>
        /// Chooses the text by the runtime type of the result: a key result gets a multi-section
        /// text, and point, adjacent-point and base-plane results get one line each. It returns
        /// false when there is no result or no text.
        /// </summary>
        private bool ShowKeyToolTip(RoiObject roiObject, BaseRoiResult data = null)
        {
            var ticks = Environment.TickCount;
            string content = string.Empty;
            string title = string.Empty;
            var baseResult = data ?? this.GetRoiObjectResultData(roiObject);
            if (baseResult == null)
            {
                return false;
            }

            var keyResult = baseResult as KeyResult;
            if (keyResult != null)
            {
                content = $"坐标：{keyResult.Location}，最大倾斜：{keyResult.TiltMax:f4}{Environment.NewLine}";

                // Point and adjacent lists are read from _currentResult, which RenderCanvasROI
                // assigns before it creates the objects that lead here.
                var pnts = _currentResult.KeyPoints
                    .Where(x => x.KeyId == keyResult.Id)
                    .OrderBy(o => o.Sequence);
                // Points are listed by Sequence, one per line, each followed by the configured NG
                // or OK name; for example, two points give two lines below the measuring-point
                // heading.
                var pntStr = string.Join(Environment.NewLine, pnts.Select(x =>
                    $"{x.Name}：{x.ZValue:f4}，{(x.IsNG ? AppConfig.Instance.ShopFloor.NGName : AppConfig.Instance.ShopFloor.OKName)}"));
                // Each section is added only if it has lines. The adjacent section comes last and
                // has no trailing newline.
                if (!string.IsNullOrEmpty(pntStr))
                    content += $"测量点：{Environment.NewLine}{pntStr}{Environment.NewLine}";

                var tltStr = string.Join(Environment.NewLine, keyResult.Tilts.Select(x =>
                    $"{x.Name}：{x.Value:f4}，{(x.IsNG ? AppConfig.Instance.ShopFloor.NGName : AppConfig.Instance.ShopFloor.OKName)}"));
                if (!string.IsNullOrEmpty(tltStr))
                    content += $"倾斜：{Environment.NewLine}{tltStr}{Environment.NewLine}";

                var adyPnts = _currentResult.KeyAdjacent.Where(x => x.KeyId == keyResult.Id);
                var adyStr = string.Join(Environment.NewLine, adyPnts.Select(x =>
                    $"{x.Name}：{x.Value:f4}，{(x.IsNG ? AppConfig.Instance.ShopFloor.NGName : AppConfig.Instance.ShopFloor.OKName)}"));
                if (!string.IsNullOrEmpty(adyStr))
                    content += $"相邻：{Environment.NewLine}{adyStr}";

                title = "按键 " + keyResult.Name;
            }
            else
            {
                var pntPick = baseResult as KeyPointResult;
                if (pntPick != null)
                {
                    content = $"名称:{pntPick.Name},坐标:{pntPick.Location},高度值:{pntPick.ZValue:f4}";
                    title = "测量点信息";
                }
                else
                {
                    var adPicked = baseResult as KeyAdjacentPointResult;
                    if (adPicked != null)
                    {
                        content = $"名称:{adPicked.Name},Start{adPicked.Start},End{adPicked.End},高度差:{adPicked.Value:f4}";
                        title = "相邻点信息";
                    }
                    else
                    {
                        var bsePicked = baseResult as KeyBasePlaneResult;
                        if (bsePicked != null)
                        {
                            content = $"名称:{bsePicked.Name},坐标:{bsePicked.Location},高度值:{bsePicked.ZValue:f4}";
                            title = "基准点信息";
                        }
                    }
                }
            }

            // No text means no branch matched, so no tip is shown.
            if (string.IsNullOrEmpty(content))
            {
                return false;
            }

            // The anchor is the last press point, not the current cursor position, given in
            // render-panel coordinates.
            var location = new Point(_mouseDownPoint.X + 5, _mouseDownPoint.Y + 5);
            this._keyToolTip.Active = true;
            this._keyToolTip.ToolTipTitle = title;
            this._keyToolTip.Show(content, _canvas.RenderControl, location);

            Debug.WriteLine($"{title} ShowTitle Finished,{Environment.TickCount - ticks}ms");

            return true;
        }

        private void HideKeyToolTip()
        {
            // The Active flag marks whether a tip is showing, so repeated calls do not call Hide
            // again.
            if (!this._keyToolTip.Active)
            {
                return;
            }

            this._keyToolTip.Active = false;
            this._keyToolTip.Hide(_canvas.RenderControl);
        }

        /// <summary>
        /// Returns the ObjectData of the first wrapper type the object matches, checked in this
        /// order; any other type gives null.
        /// </summary>
        private BaseRoiResult GetRoiObjectResultData(RoiObject roiObject)
        {
            var itemObject = roiObject as KeyResultObject;
            if (itemObject != null)
            {
                return itemObject.ObjectData;
            }
            var pntPicked = roiObject as KeyPointResultObject;
            if (pntPicked != null)
            {
                return pntPicked.ObjectData;
            }
            var adPicked = roiObject as KeyLineResultObject;
            if (adPicked != null)
            {
                return adPicked.ObjectData;
            }
            var bsePicked = roiObject as KeyBasePlaneResultObject;
            if (bsePicked != null)
            {
                return bsePicked.ObjectData;
            }

            return null;
        }
        #endregion

        /// <summary>
        /// Only reports the scan outcome to the log and the message centre; the canvas is not
        /// changed.
        /// </summary>
        private void OnProjectScanFinished(ProjectScanFinishedNotificationData data)
        {
            // Both the handle check and the null check are needed, because the subscription exists
            // from the constructor on.
            if (!this.IsHandleCreated || data.Result == null)
            {
                return;
            }

            var ticks = Environment.TickCount;
            var data3D = data.Result.Data3D;
            string title =
                $"物料:{data.SerialNumber},步骤:{data.StepItem?.Index},3D扫描后界面刷新,结果: {data.Success},耗时:{Environment.TickCount - ticks}ms";

            LoggerHelper.Info(title);
            MessageCenter.Instance.Send(title, data.Success ? MessageType.Info : MessageType.Error);
        }

        private void OnProjectDetectFinished(ProjectDetectFinishedNotificationData data)
        {
            if (!this.IsHandleCreated || data.Result == null)
            {
                return;
            }

            //当检测完指定下标后在Canvas进行渲染
            if (data.Result.Index != this.StepIndex)
            {
                return;
            }
            
            // A cancelled result clears the canvas and disposes the previous result; the cancelled
            // result itself is not stored.
            if (data.Result.IsCancel)
            {
                this.ClearCanvas(true);
            }
            else
            {
                this.RenderCanvasROI(data);
            }
        }

        /// <summary>
        /// 更新当前检测步骤的Canvas的ROI
        /// </summary>
        /// <param name="data"></param>
        private void RenderCanvasROI(ProjectDetectFinishedNotificationData data)
        {
            // RenderCanvasROI is called from OnProjectDetectFinished.
            try
            {
                //同线程锁
                lock (UiInteractionMgr.RenderCanvasLocker)
                {
                    // The old result is disposed before it is replaced. The new result becomes
                    // current even if its Data3D is null.
                    this._currentResult?.Dispose();

                    this._currentResult = data.Result;
                    if (this._currentResult?.Data3D == null || _canvas == null)
                    {
                        // This return still runs the finally block, which resets the flag, fits
                        // the view and repaints.
                        return;
                    }

                    UiInteractionMgr.IsRenderCanvas = true;
                    // The step's settings are found by Index. If no step matches, isOnlyNG below
                    // defaults to true.
                    var stepItem = MaterialManager.Current.DetectItems.FirstOrDefault(x =>
                        x.Index == this._currentResult.Index);

                    var ticks = Environment.TickCount;
                    var data3D = this._currentResult.Data3D;

                    if (data3D.TryGetZBitmap(out Bitmap bitmap))
                    {
                        // A clone is passed because SetCanvasImage takes ownership of the bitmap
                        // and later disposes it.
                        Bitmap cloneBitmap = ImageUtility.CloneBitmap(bitmap);
                        this.SetCanvasImage(cloneBitmap);
                    }

                    // These names must match those added in InitRoiCanvas.
                    var keyItemLayer = _canvas.Layers["layer_keyItem"];
                    var keyPointLayer = _canvas.Layers["layer_keyPoint"];
                    var keyLinePointLayer = _canvas.Layers["layer_keyLinePoint"];
                    var keyBasePlantLayer = _canvas.Layers["layer_keyBasePlant"];

                    //清理上一次的检测目标
                    this.ClearCanvasLayer(keyItemLayer);
                    // Old objects are disposed and removed before new ones are added, so results
                    // from two runs never mix.
                    this.ClearCanvasLayer(keyPointLayer);
                    this.ClearCanvasLayer(keyLinePointLayer);
                    this.ClearCanvasLayer(keyBasePlantLayer);

                    //生成按键ROI
                    var isOnlyNG = stepItem?.IsOnlyNGRoi ?? true;
                    // Every key is added whatever the NG setting; only measuring points and
                    // adjacent lines are filtered.
                    foreach (KeyResult keyResult in _currentResult.Keys)
                    {
                        var keyObject = new KeyResultObject(keyResult);
                        keyItemLayer.Objects.Add(keyObject);
                    }
                    // With IsOnlyNGRoi on, only NG items are drawn; for example, five points of
                    // which one is NG give a single point object.
                    var pnts = !isOnlyNG
                        ? _currentResult.KeyPoints
                        : _currentResult.KeyPoints.Where(x => x.IsNG);
                    foreach (var pnt in pnts)
                    {
                        var keyPickedObject = new KeyPointResultObject(pnt);
                        keyPointLayer.Objects.Add(keyPickedObject);
                    }
                    var lines = !isOnlyNG
                        ? _currentResult.KeyAdjacent
                        : _currentResult.KeyAdjacent.Where(x => x.IsNG);
                    foreach (var line in lines)
                    {
                        var keyLinePickedObject = new KeyLineResultObject(line);
                        keyLinePointLayer.Objects.Add(keyLinePickedObject);
                    }
                    var planCount = _currentResult.BasePlanes.Count;
                    // Base-plane markers and the factor box are drawn only when there are at least
                    // three planes; with two or fewer the base layer stays empty.
                    if (planCount > 2)
                    {
                        for (var i = 0; i < planCount; i++)
                        {
                            var plan = _currentResult.BasePlanes[i];
                            var keyBasePickedObject = new KeyBasePlaneResultObject(plan);
                            keyBasePlantLayer.Objects.Add(keyBasePickedObject);
                        }

                        PointF[] basePoints = _currentResult.BasePlanes.Select(x => x.Location).ToArray();
                        // The box is the bounding rectangle of the plane locations. For planes at
                        // (10,20), (110,20) and (60,120) it spans 10 to 110 and 20 to 120, so it
                        // is 100 by 100 with its centre at (60,70).
                        RectangleF planRect = RectangleF.FromLTRB(basePoints.Min(x => x.X), basePoints.Min(x => x.Y),
                            basePoints.Max(x => x.X), basePoints.Max(x => x.Y));
                        var basePlantResult = new KeyBasePlaneFactorObject
                        {
                            Location = GdiDrawingHelper.GetCenterF(planRect),
                            Width = planRect.Width,
                            Height = planRect.Height,
                            Text = $"基准面运算因子:{_currentResult.KeyPlaneFactor}"
                        };
                        keyBasePlantLayer.Objects.Add(basePlantResult);
                    }

                    //缓存带ROI的检测图像
                    if (!data3D.IsErrorData && AppConfig.Instance.IsSaveResultImage &&
                        this.TryGetCanvasBitmap(new SizeF(_currentResult.Data3D.Height / 2, _currentResult.Data3D.Width / 2),
                            out Bitmap canvasBmp))
                    {
                        // The result takes ownership of the thumbnail, and any earlier one is
                        // disposed.
                        this._currentResult.ResultBitmap?.Dispose();
                        this._currentResult.ResultBitmap = canvasBmp;
                    }

                    var content =
                        $"物料:{_currentResult.SerialNumber}，步骤:{_currentResult.Index},3D检测完成后结果ROI刷新完成,耗时:{(Environment.TickCount - ticks)}";
                    LoggerHelper.Debug(content);
                    MessageCenter.Instance.Info(content);
                }
            }
            catch (Exception e)
            {
                var title =
                    $"物料:{data.Result.SerialNumber},步骤:{data.Result.Index},3D扫描后界面刷新出错：{e.Message}";
                LoggerHelper.Info(title);
                // The message type follows data.Success, not whether an exception occurred.
                MessageCenter.Instance.Send(title, data.Success ? MessageType.Info : MessageType.Error);
            }
            finally
            {
                // Runs on every path, including the early return and the error path.
                UiInteractionMgr.IsRenderCanvas = false;

                this.AutoFitImage();

                _canvas.RenderControl.Invalidate();
                // Giving focus to the panel lets key events, and so the Ctrl tracking for wheel
                // zoom, reach this canvas.
                _canvas.RenderControl.Focus();
            }
        }

        /// <summary>
        /// 设置Roi说明的字体大小
        /// </summary>
        private void SetRoiObjectFontSize(float size = 0f)
        {
            // Only measuring-point and line labels are resized; key and base-plane labels are not.
            // A size of 0 restores each type's DefaultFontSize, so TryGetCanvasBitmap sets 40 for
            // the thumbnail and then calls this with no argument.
            CanvasLayer keyPointLayer = _canvas.Layers["layer_keyPoint"];
            CanvasLayer keyLinePointLayer = _canvas.Layers["layer_keyLinePoint"];
            foreach (RoiObject roiObject in keyPointLayer.Objects)
            {
                var picked = roiObject as KeyPointResultObject;
                if (picked != null)
                {
                    picked.FontSize = size == 0 ? KeyPointResultObject.DefaultFontSize : size;
                }
            }
            foreach (RoiObject roiObject in keyLinePointLayer.Objects)
            {
                var picked = roiObject as KeyLineResultObject;
                if (picked != null)
                {
                    picked.FontSize = size == 0 ? KeyLineResultObject.DefaultFontSize : size;
                }
            }
        }

        /// <summary>
        /// 清理界面显示(触发显示检出页面需要等待执行，解决切换界面显示时的卡顿)
        /// </summary>
        public void ClearCanvas(bool clearBmp = true)
        {
            // Clears objects from all four layers, removes the background image, then disposes and
            // nulls the result, so clicks and AutoFitImage do nothing until the next render.
            if (_canvas == null)
            {
                return;
            }

            CanvasLayer itemLayer = _canvas.Layers["layer_keyItem"];
            CanvasLayer keyPointLayer = _canvas.Layers["layer_keyPoint"];
            CanvasLayer keyLinePointLayer = _canvas.Layers["layer_keyLinePoint"];
            CanvasLayer keyBasePlantLayer = _canvas.Layers["layer_keyBasePlant"];

            //清理上一次的检测图像和ROI
            ClearCanvasLayer(itemLayer);
            ClearCanvasLayer(keyPointLayer);
            ClearCanvasLayer(keyLinePointLayer);
            ClearCanvasLayer(keyBasePlantLayer);

            // Passing a default bitmap and an empty size leaves the canvas without a background
            // image.
            _canvas.SetInitBitmap(default(Bitmap), default(Size));
            _canvas.Invalidate();

            this._currentResult?.Dispose();
            this._currentResult = null;
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Hosts the canvas drawing; its mouse events are wired in InitRoiCanvas.
        /// </summary>
        private Panel canvasRenderControl;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only designer components are released here; the canvas, bitmap and result are
            // released in OnHandleDestroyed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a single panel docked to fill the control.
        /// </summary>
        private void InitializeComponent()
        {
            this.canvasRenderControl = new Panel();
            this.SuspendLayout();
            // 
            // canvasRenderControl
            // 
            this.canvasRenderControl.Dock = DockStyle.Fill;
            this.canvasRenderControl.Location = new Point(0, 0);
            this.canvasRenderControl.Margin = new Padding(0);
            this.canvasRenderControl.Name = "canvasRenderControl";
            this.canvasRenderControl.Size = new Size(750, 578);
            this.canvasRenderControl.TabIndex = 2;
            // 
            // DetectResultRoiCanvas
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.canvasRenderControl);
            this.Name = "DetectResultRoiCanvas";
            this.Size = new Size(750, 578);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
