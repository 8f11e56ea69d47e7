/*
 * Implements a WinForms editor for one material's configuration. It pairs a drawing canvas,
 * holding key, key-point and key-base objects, with a key list grid, a property grid, a
 * detect-step grid and a tolerance combo. The constructor wires controls and builds the canvas.
 * OnLoad fills the form's data before the base Load runs, OnShown fits the view once the form is
 * visible, and OnHandleDestroyed unsubscribes notifications and disposes the canvas, bitmap and 3D
 * data. While the mouse is over the canvas, ProcessCmdKey consumes every key. In key-listen mode
 * it names the selected key object; otherwise it nudges or resizes the selected rectangles.
 */
#region

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Keyboard.Core;
using Keyboard.Core.ConcurrentCollection;
using Keyboard.Core.Notification;
using Keyboard.Material;
using Keyboard.Material.Component;
using Keyboard.Material.Creator;
using Keyboard.Material.Object;
using SeldeVan.Material;
using SeldeVan.Forms;
using SeldeVan.Scan3D;
using SysaLix.EasyCanvas;
using SysaLix.EasyCanvas.CreationTools;
using SysaLix.EasyCanvas.Geometries;
using SysaLix.EasyCanvas.Objects;
using SysaLix.EasyCanvas.ViewPorts;
using SharpDX.Mathematics.Interop;

#endregion

namespace SeldeVan.Forms
{
    public partial class FrmMaterialManager : Form
    {
        #region constructor  

        /// <summary>
        /// The designer's InitializeComponent must run first, because InitializeMyComponent
        /// subscribes to and configures controls that it creates.
        /// </summary>
        public FrmMaterialManager()
        {
            InitializeComponent();
            InitializeMyComponent();
        }

        private void InitializeMyComponent()
        {
            //载入工程名
            var projectNames = MaterialManager.Instance.GetProjectNames();
            // Project names from the MaterialManager singleton are appended to _materialNames,
            // which starts empty for each form instance.
            _materialNames.AddRange(projectNames);

            // With KeyPreview set, the form receives key events before the focused child control
            // does.
            KeyPreview = true;

            propertyGridKeyItem.ToolbarVisible = true;
            propertyGridKeyItem.HelpVisible = true;
            // Edits made in the property grid are reported through
            // PropertyGridKeyItem_PropertyValueChanged.
            propertyGridKeyItem.PropertyValueChanged += PropertyGridKeyItem_PropertyValueChanged;


            // With auto-generation off, only the designer-defined columns are shown when a data
            // source is bound to the key grid.
            dataGridKeyView.AutoGenerateColumns = false;
            dataGridKeyView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridKeyView.CellValueChanged += DataGridView_CellValueChanged;
            dataGridKeyView.SelectionChanged += DataGridView_SelectionChanged;
            // Full-row selection without multi-select means the selection handler sees at most one
            // selected row, and the grid never shows an empty new-row line.
            dataGridKeyView.MultiSelect = false;
            dataGridKeyView.AllowUserToAddRows = false;
            dataGridKeyView.AllowUserToResizeRows = false;

            gvDetectStep.AutoGenerateColumns = false;
            // Setting both the value type and the data source to the DetectStepMode values makes
            // the combo cells hold enum values rather than their strings.
            colMode.ValueType = typeof(DetectStepMode);
            colMode.DataSource = Enum.GetValues(typeof(DetectStepMode));

            InitDetectStepPages();
            InitToleranceType();
            InitRoiCanvas();
            InitKeyToolTip();
            InitToolBar();
        }

        private void InitDetectStepPages()
        {
            //初始化键盘配置页签
            foreach (var item in SystemExtension.ToEnumArrayList(typeof(DetectKeyMode)))
            {
                // The map is keyed by the enum key's string, and Dictionary.Add throws if that key
                // repeats. Dropdown items follow the order in which ToEnumArrayList yields them.
                _detectModes.Add(item.Key.ToString(), item.Value);
                DropDownDetectKeyMode.Items.Add(item.Value);
            }
        }

        private void InitToleranceType()
        {
            foreach (var item in SystemExtension.ToEnumArrayList(typeof(ToleranceType)))
            {
                _toleranceTypes.Add(item.Key.ToString(), item.Value);
            }

            // In OwnerDrawVariable mode the combo paints nothing itself. The DrawItem and
            // MeasureItem handlers attached below supply each item's height and drawing.
            cmbTolerance.DrawMode = DrawMode.OwnerDrawVariable;
            cmbTolerance.DropDownHeight = 200;
            cmbTolerance.Items.Clear();
            // The combo items are the display values of _toleranceTypes, in dictionary order.
            cmbTolerance.Items.AddRange(_toleranceTypes.Values.ToArray());

            cmbTolerance.DrawItem += cmbTolerance_DrawItem;
            cmbTolerance.MeasureItem += cmbTolerance_MeasureItem;
            cmbTolerance.SelectedIndexChanged += cmbTolerance_SelectedIndexChanged;
        }

        #endregion

        #region overrides

        protected override void OnLoad(EventArgs e)
        {
            // InitFormData runs before base.OnLoad, so anything handling the Load event already
            // sees the form's data filled in.
            InitFormData();
            base.OnLoad(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            //注销所有已经订阅的事件
            EventNotificationCenter.UnSubscribe(_eventSubcribes.ToArray());
            //清理
            DisposedRoiCanvas();
            _current3dData?.Dispose();
            // The field is cleared after disposal so that no later code reaches the disposed 3D
            // data through it.
            _current3dData = null;
            _toolBarBinder?.Dispose();
            // Forces a collection right after the canvas, bitmap and 3D data have been released.
            GC.Collect();
            base.OnHandleDestroyed(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Splitter sizes are recomputed after the base class has applied the new size.
            AutoResizeSplitControl();
        }

        //拦截窗体快捷键 
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // While the mouse is over the canvas, every key is swallowed by returning true, so
            // neither the focused control nor form shortcuts see it. Both handlers are called, but
            // each checks _isListenKeyboard, so only one of them acts. For example, pressing A
            // while listening names the selected key "A", while Ctrl+A gives the name "A,
            // Control".
            if (_isMouseHoverCanvas)
            {
                Debug.WriteLine($@"ProcessCmdKey Canvas Trigger:{keyData}");
                ProcessKeyboardName(keyData);
                MoveCanvasRoiObject(keyData);
                return true;
            }
            else
                return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // These steps run only after the base OnShown, when the form is first displayed.
            ProcessBasePlantFactor();
            AutoFitImage();
            AutoResizeSplitControl();
        }

        #endregion

        #region initialization

        private void InitRoiCanvas()
        {
            // Disposes any earlier canvas and source bitmap before a new canvas is built over the
            // same panel.
            DisposedRoiCanvas();

            #region 初始化绘画板
            canvasRenderControl.MouseDoubleClick += CanvasRenderControl_MouseDoubleClick;
            canvasRenderControl.MouseClick += CanvasRenderControl_MouseClick;
            canvasRenderControl.MouseUp += CanvasRenderControl_MouseUp;
            canvasRenderControl.MouseWheel += CanvasRenderControl_MouseWheel;
            canvasRenderControl.MouseLeave += CanvasRenderControl_MouseLeave;
            canvasRenderControl.MouseEnter += CanvasRenderControl_MouseEnter;
            // The Canvas wraps the panel. Mouse events on the panel itself are subscribed above,
            // separately from the canvas's own mouse events below.
            _canvas = new Canvas(canvasRenderControl) { Name = $"KeyboardCanvas" };
            _canvas.PassEventToSelectedObjectFirst = false;
            _canvas.BackColor = Color.FromArgb(83, 83, 83);
            // The layers are cleared and then four named layers are added in a fixed order. Floor
            // layers are added later, on demand, by GetOrAddFloorLayer.
            _canvas.Layers.Clear();
            //关键
            _canvas.Layers.Add(new CanvasLayer("layer_keyItem"));
            //关键按钮
            _canvas.Layers.Add(new CanvasLayer("layer_keyPoint"));
            //关键边缘
            _canvas.Layers.Add(new CanvasLayer("layer_keyLinePoint"));
            //按键基准板
            _canvas.Layers.Add(new CanvasLayer("layer_keyBasePlant"));

            // event handlers
            _canvas.MouseMove += Canvas_MouseMove;
            _canvas.MouseUp += Canvas_MouseUp;
            _canvas.MouseDown += Canvas_MouseDown;
            _canvas.KeyDown += Canvas_KeyDown;
            _canvas.KeyUp += Canvas_KeyUp;
            _canvas.ScaleChanged += Canvas_ScaleChanged;
            _canvas.ObjectSelectionChanged += Canvas_ObjectSelectionChanged;

            //添加创建工具
            InitCanvasTools();
            #endregion
        }

        private void InitCanvasTools()
        {
            //添加按键板
            var keyCreator = new KeyCreator();
            // All three creator tools report finished objects through the same OnObjectCreated
            // handler.
            _canvas.AddTool(keyCreator);
            keyCreator.ObjectCreated += OnObjectCreated;
            // The key creator needs a drag of 20 and the base creator a drag of 10, while the
            // key-point creator keeps its default.
            keyCreator.MinDragSize = 20;

            //添加按键按钮
            var keyPointCreator = new KeyPointCreator();
            _canvas.AddTool(keyPointCreator);
            keyPointCreator.ObjectCreated += OnObjectCreated;

            //添加按键基准
            var keyBaseCreator = new KeyBaseCreator();
            _canvas.AddTool(keyBaseCreator);
            keyBaseCreator.ObjectCreated += OnObjectCreated;
            keyBaseCreator.MinDragSize = 10;
        }

        #endregion

        #region  method

        public void SetCanvasImage(Bitmap bitmap)
        {
            // A null canvas or bitmap is ignored and the current image is kept.
            if (_canvas == null || bitmap == null)
                return;
            try
            {
                // The form takes ownership of the passed bitmap. The previous one is disposed
                // here, and the new one is disposed by the next call or by DisposedRoiCanvas.
                _sourceRoiBitmap?.Dispose();
                _sourceRoiBitmap = bitmap;
                _canvas.SetInitBitmap(_sourceRoiBitmap, _sourceRoiBitmap.Size);
            }
            catch (Exception e)
            {
                LoggerHelper.Error("ToolCanvas 刷新图像出错!", e);
            }
            finally
            {
                // The canvas is redrawn even when setting the image failed.
                _canvas.Invalidate();
            }
        }

        //处理键盘键值
        private void ProcessKeyboardName(object keyName)
        {
            // Renaming acts only in listen mode and only when the selected object is a KeyObject.
            // The name is the key value's text, so Keys.F1 becomes "F1".
            if (!_isListenKeyboard || keyName == null) return;
            var layerGraph = GetLayerSelectRoiObject();
            if (!(layerGraph is KeyObject keyObject)) return;
            keyObject.ObjectData.Name = keyName.ToString();
            _canvas.Invalidate();
        }

        //移动选中对象
        private void MoveCanvasRoiObject(Keys keyData)
        {
            // In listen mode the arrow keys name keys instead of moving objects.
            if (_isListenKeyboard) return;
            var moveX = 0f;
            var moveY = 0f;
            var sizeW = 0f;
            var sizeH = 0f;
            // Plain arrows move by one unit. Ctrl widens or heightens by one and Shift narrows by
            // one, each with a half-step shift of the location. For example, a rect at X=10 with
            // W=20 spans 10–30. Left+Ctrl gives X=9.5, W=21, spanning 9.5–30.5, and Right+Ctrl
            // gives X=10.5, W=21, spanning 10.5–31.5.
            const float step = 1f;
            switch (keyData)
            {
                case Keys.Left:
                    moveX = -step;
                    break;

                case Keys.Left | Keys.Control:
                    moveX = -step / 2f;
                    sizeW = step;
                    break;

                case Keys.Left | Keys.Shift:
                    moveX = step / 2f;
                    sizeW = -step;
                    break;

                case Keys.Right:
                    moveX = step;
                    break;

                case Keys.Right | Keys.Control:
                    moveX = step / 2f;
                    sizeW = step;
                    break;

                case Keys.Right | Keys.Shift:
                    moveX = -step / 2f;
                    sizeW = -step;
                    break;

                case Keys.Up:
                    moveY = -step;
                    break;

                case Keys.Up | Keys.Control:
                    moveY = -step / 2f;
                    sizeH = step;
                    break;

                case Keys.Up | Keys.Shift:
                    moveY = step / 2f;
                    sizeH = -step;
                    break;

                case Keys.Down:
                    moveY = step;
                    break;

                case Keys.Down | Keys.Control:
                    moveY = step / 2f;
                    sizeH = step;
                    break;

                case Keys.Down | Keys.Shift:
                    moveY = -step / 2f;
                    sizeH = -step;
                    break;
            }
            // A key that matches no case leaves all four deltas at zero and returns without
            // redrawing, although ProcessCmdKey has still consumed it.
            if (moveX == 0 && moveY == 0 && sizeW == 0 && sizeH == 0) return;
            var selectedObjects = GetLayerSelectRoiObjects();
            if (selectedObjects.Count == 0) return;
            foreach (var obj in selectedObjects)
            {
                // Only RectObject instances are moved or resized; other selected objects are left
                // unchanged.
                if (obj is RectObject rect)
                {
                    // A Shift press that would take the width or height to zero or below is ignored.
                    if (rect.Width + sizeW <= 0 || rect.Height + sizeH <= 0) continue;
                    rect.Location = new PointF(obj.Location.X + moveX, obj.Location.Y + moveY);
                    rect.Width = rect.Width + sizeW;
                    rect.Height = rect.Height + sizeH;
                }
            }

            _canvas.Invalidate();
        }

        /// <summary>
        /// 清理当前图层数据
        /// </summary>
        public void ClearActiveLayer()
        {
            if (_canvas == null) return;
            // Only the active layer is cleared; the other layers keep their objects.
            ClearCanvasLayer(_canvas.Layers.ActiveLayer);
        }

        /// <summary>
        /// 清理图层
        /// </summary>
        /// <param name="layer"></param>
        private void ClearCanvasLayer(CanvasLayer layer)
        {
            if (layer == null) return;
            foreach (var obj in layer.Objects)
            {
                // Each object is disposed before the list is emptied, so references to these
                // objects held elsewhere must not be used afterwards.
                obj.Dispose();
            }
            layer.Objects.Clear();
        }

        /// <summary>
        /// 清理所有图层数据
        /// </summary>
        private void ClearCanvasLayer(string layerName = null)
        {
            if (_canvas == null) return;
            try
            {
                // The name filter is passed to WhereIf only under a non-empty layer name. With a
                // null or empty name, the condition is false and all layers are cleared.
                IEnumerable<CanvasLayer> layers =
                    _canvas.Layers.WhereIf(!string.IsNullOrEmpty(layerName), x => x.Name == layerName);
                foreach (var layer in layers)
                {
                    ClearCanvasLayer(layer);
                }
            }
            catch (Exception e)
            {
                LoggerHelper.Error($"clear canvas layer error {layerName}", e);
            }
            finally
            {
                _canvas.Invalidate();
            }
        }


        /// <summary>
        /// 显示图层
        /// </summary>
        /// <param name="visible"></param>
        /// <param name="layerName"></param>
        private void ShowCanvasLayer(bool visible = true, string layerName = null)
        {
            if (_canvas == null) return;
            try
            {
                foreach (var layer in _canvas.Layers)
                {
                    // With a name, the named layer gets the given visibility and every other layer
                    // gets the opposite. For example, ShowCanvasLayer(true, "layer_keyPoint")
                    // shows only that layer. Without a name, every layer gets the given value.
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
                LoggerHelper.Error($"clear canvas layer error {layerName}", e);
            }
            finally
            {
                _canvas.Invalidate();
            }
        }

        /// <summary>
        /// 取消所有选择中的图像
        /// </summary>
        private void CancelSelectedRoiItems()
        {
            if (_canvas == null) return;
            // Clears selection on objects from every layer, not only the active one.
            foreach (var obj in _canvas.GetAllObjects())
            {
                obj.Selected = false;
            }
        }

        /// <summary>
        /// 获取图像位图
        /// </summary>
        /// <param name="size"></param>
        /// <param name="image"></param>
        /// <returns></returns>
        public bool TryGetCanvasBitmap(SizeF size, out Bitmap image)
        {
            image = null;
            try
            {
                // Selection is cleared on all objects before rendering, and the canvas stays
                // deselected afterwards.
                CancelSelectedRoiItems();
                RectangleF contentRect = _canvas.GetContentRect();
                ScreenViewPort viewport = new ScreenViewPort();
                viewport.ViewPortSize = size;
                // A separate viewport of the requested size is fitted to the content bounds, so
                // the image does not depend on the on-screen zoom or pan.
                viewport.FitContentView(contentRect);
                image = _canvas.RenderToImage(viewport);
            }
            catch (Exception ex)
            {
                LoggerHelper.Error($"生成算法工具缩略图出错:{ex.Message}", ex);
                // On any exception the error is logged and false is returned with image left null.
                return false;
            }

            return true;
        }

        //获得创建工具对应图层
        private CanvasLayer GetOrAddFloorLayer(Guid id)
        {
            // A floor layer is named from the Guid's default string form. GetFloorLayer and
            // SetFloorLayerVisible build the same text, so all three must stay in step.
            string layerName = $"FloorCanvasLayer_{id}";
            //如果图层不存在
            if (_canvas.Layers.All(x => x.Name != layerName))
            {
                _canvas.Layers.Add(new CanvasLayer(layerName));
            }
            // After the check above, the name is known to exist, so the lookup by name finds the
            // layer.
            return _canvas.Layers[layerName];
        }

        private CanvasLayer GetFloorLayer(Guid id)
        {
            string layerName = $"FloorCanvasLayer_{id}";
            // Unlike GetOrAddFloorLayer, this returns null when the floor has no layer and never
            // creates one.
            return _canvas.Layers.FirstOrDefault(x => x.Name == layerName);
        }

        private void SetFloorLayerVisible(bool visible, Guid? floorId = null)
        {
            // Without a floor id, the name is null and ShowCanvasLayer sets every layer, including
            // the four fixed ones.
            string layerName = floorId.HasValue ? $"FloorCanvasLayer_{floorId.Value}" : null;
            ShowCanvasLayer(visible, layerName);
        }

        private void DisposedRoiCanvas()
        {
            _canvas?.Dispose();
            _sourceRoiBitmap?.Dispose();
        }

        // 检查是否点击在实体元素内部
        private bool CheckIsInRoiObject(MouseEventArgs e)
        {
            CanvasLayer layer = _canvas.Layers.ActiveLayer;
            if (layer == null) return false;
            // Hit-testing covers only the active layer, wrapping the mouse event in the canvas's
            // current viewport for each object tested.
            return layer.Objects.Any(x => x.CanHandleMouseDown(new CanvasMouseEventArgs(e, _canvas.ViewPort)));
        }

        /// <summary>
        /// 检查鼠标是否在实体元素上
        /// </summary>
        /// <returns></returns>
        private bool CheckIsMouseOverRoiObject()
        {
            CanvasLayer layer = _canvas.Layers.ActiveLayer;
            if (layer == null) return false;
            // Relies on each object's own hover flag rather than on mouse coordinates, again only
            // in the active layer.
            return layer.Objects.Any(x => x.IsMouseHover);
        }
        #endregion

        #region Property

        /// <summary>
        /// Equality on the flags makes this true only when the left button is pressed alone; left
        /// plus right gives false.
        /// </summary>
        private bool IsLeftMouseDown => Control.MouseButtons == MouseButtons.Left;

        public string MaterialName { get; set; }

        public bool IsCopy { get; set; }

        #endregion

        #region Private Fields

        /// <summary>
        /// Fixed drawing colours for key bases, keys, key points and key edge lines.
        /// </summary>
        private readonly Color KeyBaseColor = Color.Purple;
        private readonly Color KeyColor = Color.White;
        private readonly Color KeyPointColor = Color.LimeGreen;
        private readonly Color KeyLineColor = Color.Tomato;
        private bool _isLoadForm = false;

        /// <summary>
        /// 鼠标是否停留在Canvas绘画板上， 防止影响其它控件
        /// </summary>
        private bool _isMouseHoverCanvas = false;

        /// <summary>
        /// Holds the responses from notification subscriptions so that OnHandleDestroyed can
        /// release them all together.
        /// </summary>
        private List<EventSubscribeResponse> _eventSubcribes = new List<EventSubscribeResponse>();
        private List<string> _materialNames = new List<string>();
        private bool _isAdd = false;
        private string _creatorCanvasToolName = null;

        /// <summary>
        /// 监听键盘
        /// </summary>
        private bool _isListenKeyboard = false;
        private Dictionary<string, string> _toleranceTypes = new Dictionary<string, string>();
        private Dictionary<string, string> _detectModes = new Dictionary<string, string>();
        private DetectKeyMode _currentSettingMode = DetectKeyMode.Normal;

        //按下键盘中
        private bool _isCtrlDown = false;
        private bool _isMouseDown = false;
        private Point _mouseDownPoint = Point.Empty;
        private Point _mouseLastPoint = Point.Empty;
        private RoiObject _lastSelectedRoiObject = null;
        private Canvas _canvas;
        private ToolButtonBinder _toolBarBinder;
        private Bitmap _sourceRoiBitmap;

        //集合数据
        private ObjectBindList<KeyBasePlaneItem> _bindKeyBasePlaneSource;
        /// <summary>
        /// The key, key-point and key-line lists are each kept separately for every DetectKeyMode.
        /// </summary>
        private Dictionary<DetectKeyMode, ObjectBindList<KeyItem>> _bindKeySourceDic;
        private Dictionary<DetectKeyMode, ObjectBindList<KeyPointItem>> _bindKeyPointSourceDic;
        private Dictionary<DetectKeyMode, ObjectBindList<KeyLinePointItem>> _bindKeyLineSourceDic;
        private BindingList<SeldeVanStepItem> _stepItems;
        private LMI3DData _current3dData;
        private SeldeVanMaterial _managerItem;
        private ToolTip _keyToolTip;
        private ToolBase _lastSelectCanvasTool;
        private Data3dPlaneFactorStruct _currentPlaneFactor;
        private int _scanCount = 0;
        #endregion

        #region Designer Fields

        /// <summary>
        /// The fields below are the designer-created controls referenced by InitializeComponent and
        /// the handlers.
        /// </summary>
        private IContainer components = null;
        private System.Windows.Forms.Label labCode;
        private System.Windows.Forms.Label labName;
        private TextBox txtName;
        private Button btnSave;
        private GroupBox groupBoxBase;
        private GroupBox groupBoxDefaultRange;
        private SplitContainer splitContainerMain;
        private System.Windows.Forms.Label labLowerLimit;
        private NumericUpDown txtUpperLimit;
        private System.Windows.Forms.Label labUpperLimit;
        private NumericUpDown txtStandard;
        private System.Windows.Forms.Label labStandard;
        private NumericUpDown txtLowerLimit;
        private SplitContainer splitContainerRoi;
        private GroupBox groupBoxKeyList;
        private DataGridView dataGridKeyView;
        private PropertyGrid propertyGridKeyItem;
        private Panel canvasRenderControl;
        private ToolStrip toolStripRoiBar;
        private ToolStripButton buttonRoiPointAdd;
        private ToolStripButton buttonRoiKeyAdd;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton buttonRoiPointDelete;
        private ToolStripLabel labKeyboardLogo;
        private ToolStripSeparator toolStripSeparator5;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colRange;
        private ToolStripButton buttonScan3D;
        private ToolStripButton buttonRoiKeyListen;
        private ToolStripButton buttonRoiKeyDelete;
        private SplitContainer splitContainerLeft;
        private GroupBox groupBoxScan;
        private NumericUpDown txtScanHeight;
        private System.Windows.Forms.Label label4;
        private NumericUpDown txtScanWidth;
        private System.Windows.Forms.Label label3;
        private NumericUpDown txtScanTimeout;
        private System.Windows.Forms.Label label5;
        private ToolStripButton buttonRoiLineProcess;
        private System.Windows.Forms.Label label6;
        private NumericUpDown txtSearchRudis;
        private TabControl tabControlMain;
        private TabPage tabPageBase;
        private TabPage tabPageStep;
        private DataGridView gvDetectStep;
        private NumericUpDown txtScanPort;
        private System.Windows.Forms.Label label7;
        private NumericUpDown txtIoPort;
        private System.Windows.Forms.Label labIoPort;
        private ToolStripSeparator toolStripSeparator9;
        private Button btnReplaceKeyTolerance;
        private ToolTip toolTipDefault;
        private System.Windows.Forms.Label label8;
        private NumericUpDown txtPointRadius;
        private NumericUpDown txtLineAngle;
        private System.Windows.Forms.Label label9;
        private NumericUpDown txtMinkeySize;
        private System.Windows.Forms.Label label10;
        private ToolStripSeparator toolStripSeparator11;
        private NumericUpDown txtPointX;
        private ToolStripButton buttonRoiBasePlantAdd;
        private ToolStripButton buttonRoiBasePlantDelete;
        private ToolStripSeparator toolStripSeparator14;
        private StatusStrip statusStripBar;
        private ToolStripStatusLabel labScale;
        private ToolStripStatusLabel labPlaneFactor;
        private ToolStripStatusLabel labZHeight;
        private ToolStripStatusLabel labMouseLocation;
        private Panel panelTolerance;
        private ComboBox cmbTolerance;
        private GroupBox groupBox1;
        private NumericUpDown txtZResolution;
        private System.Windows.Forms.Label label2;
        private NumericUpDown txtZMax;
        private System.Windows.Forms.Label label1;
        private NumericUpDown txtZMin;
        private System.Windows.Forms.Label labZMin;
        private Panel panel1;
        private RadioButton rdoSNFixed;
        private RadioButton rdoSNMax;
        private NumericUpDown txtSNLenght;
        private System.Windows.Forms.Label label14;
        private CheckBox chkEnableSNCheck;
        private ToolStripButton buttonRoiLineDelete;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripMenuItem btnAutoProcessKey;
        private ToolStripMenuItem buttonRoiKeyName;
        private ToolStripMenuItem btnAutoSortKey;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label13;
        private GroupBox groupBoxSN;
        private NumericUpDown txtPointY;
        private System.Windows.Forms.Label label15;
        private ToolStripMenuItem btnAutoProcessKeyPoints;
        private System.Windows.Forms.Label label16;
        private NumericUpDown txtBaseCompensationValue;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private NumericUpDown txtThimbleCompensationValue;
        private System.Windows.Forms.Label label19;
        private DataGridViewTextBoxColumn colIndex;
        private DataGridViewTextBoxColumn PropName;
        private DataGridViewComboBoxColumn colMode;
        private DataGridViewTextBoxColumn colCompensationValue;
        private DataGridViewTextBoxColumn colInputPort;
        private DataGridViewTextBoxColumn colPort;
        private DataGridViewTextBoxColumn colOK;
        private DataGridViewTextBoxColumn colNG;
        private DataGridViewTextBoxColumn colRotate;
        private DataGridViewCheckBoxColumn colFlip;
        private DataGridViewCheckBoxColumn colVFlip;
        private DataGridViewCheckBoxColumn colOnlyShowNg;
        private DataGridViewCheckBoxColumn colIsEnable;
        private ImageList imageList;
        private ToolStripComboBox DropDownDetectKeyMode;
        private ToolStripSeparator toolStripSeparator1;
        private TabControl tabControlStep;
        private TabPage tabPage1;
        private ToolStripMenuItem btnAutoCopyKey;

        #endregion
    }
}
