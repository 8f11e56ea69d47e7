/*
 * Shows the latest detection result of a keyboard step: a PASS/FAIL banner, a per-key grid of four
 * corner Z values plus maximum tilt, counts, serial number, step name, and a property grid for the
 * selected key or ROI. Results arrive as notifications from EventNotificationCenter and as the
 * Bootstrapper start event. RenderDetectResult fills the labels and rebuilds the grid's
 * BindingList from the material's key list for the result's detect mode. The grid is bound to that
 * list by InitData during OnLoad, so the handlers that read it assume the control has loaded. The
 * last rendered result is kept for CSV export and for pruning rows when a new detection starts.
 */
using Keyboard.Core;
using Keyboard.Core.Notification;
using SeldeVan.Common;
using SeldeVan.Detect;
using SeldeVan.IO;
using SeldeVan.Material;
using SeldeVan.Material.Dto;
using SeldeVan.Notification;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;


namespace SeldeVan.UserControls
{
    public partial class DetectResultStatistics : UserControl
    {
        /// <summary>
        /// Held by RenderDetectResult so that the summary, the grid rebuild and the step index
        /// update run as one unit per result.
        /// </summary>
        readonly object _renderRecordLocker = new object();
        /// <summary>
        /// Collects every notification subscription made in InitializeMyComponent so that
        /// OnHandleDestroyed can remove them all in a single call.
        /// </summary>
        private List<EventSubscribeResponse> _eventSubcribes = new List<EventSubscribeResponse>();
        private IOControlSetting _ioSetting;

        /// <summary>
        /// Row source of gridViewRecord; it stays null until InitData runs, and a new list is
        /// created on each InitData call.
        /// </summary>
        private BindingList<KeyResultDto> _bindKeySource;

        /// <summary>
        /// Result most recently passed to RenderGridView; used by export and by ResetGridData to
        /// pick the detect mode.
        /// </summary>
        DetectItemResult _lastDetectResult;

        /// <summary>
        /// Exposed to the designer so a host form can set the height of the top PASS/FAIL panel.
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public int SplitterDistance
        {
            get => this.splitContainerMain.SplitterDistance;
            set
            {
                this.splitContainerMain.SplitterDistance = value;
            }
        }

        #region life

        public DetectResultStatistics()
        {
            InitializeComponent();
            InitializeMyComponent();
        }

        private void InitializeMyComponent()
        {
            #region event

            EventNotificationCenter.Subcribe<ProjectScanFinishedNotificationData>(OnProjectScanFinished,
                ref _eventSubcribes);
            EventNotificationCenter.Subcribe<ProjectDetectFinishedNotificationData>(OnProjectDetectFinished,
                ref _eventSubcribes);
            EventNotificationCenter.Subcribe<DetectStatisticsEventNotificationData>(OnDetectStatisticsHandler,
                ref _eventSubcribes);

            EventNotificationCenter.Subcribe<DetectStatisticsPropertyGridEventNotificationData>(
                OnPropertyGridRenderHandler, ref _eventSubcribes);

            EventNotificationCenter.Subcribe<ProjectDetectStepChangedNotificationData>(OnProjectStepChanged,
                ref _eventSubcribes);


            // Removed on Disposed rather than on handle destruction, because Bootstrapper is a
            // static event source that would otherwise keep this control alive.
            Bootstrapper.DetectStartedHandler += Bootstrapper_DetectStartedHandler;
            this.Disposed += (sender, e) => Bootstrapper.DetectStartedHandler -= Bootstrapper_DetectStartedHandler;

            #endregion

            #region gridview setting

            // Columns are defined in the designer with DataPropertyName values Name, Z1 to Z4 and
            // MaxTilt, so automatic columns would duplicate them.
            this.gridViewRecord.AutoGenerateColumns = false;
            this.gridViewRecord.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gridViewRecord.MultiSelect = false;
            this.gridViewRecord.CellFormatting += GridViewRecord_CellFormatting;
            this.gridViewRecord.RowStateChanged += GridViewRecord_RowStateChanged;
            #endregion

            FixControlFlicker();
        }


        /// <summary>
        /// InitData runs before base.OnLoad so the grid is bound before any Load handlers of the
        /// host run.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            InitData();

            base.OnLoad(e);
        }

        /// <summary>
        /// Unsubscribing here means no notification handler runs once the window handle is gone;
        /// the handlers also check IsHandleCreated.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            EventNotificationCenter.UnSubscribe(this._eventSubcribes.ToArray());

            base.OnHandleDestroyed(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Colours every cell of a row by its DTO: NG rows get white text on brown, others black on
        /// white smoke. Any failure, for example a row index outside the list, is only written to
        /// the console.
        /// </summary>
        private void GridViewRecord_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                var dto = _bindKeySource[e.RowIndex];
                Color backColor = dto.IsNG ? Color.Brown : Color.WhiteSmoke;
                Color foreColor = dto.IsNG ? Color.White : Color.Black;
                e.CellStyle.BackColor = backColor;
                e.CellStyle.ForeColor = foreColor;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        private void GridViewRecord_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            // Only a change to the Selected state matters (mono reports the row's whole state).
            if (!e.StateChanged.HasFlag(DataGridViewElementStates.Selected))
                return;
            try
            {
                // The row index maps straight to the list index because the grid is bound to
                // _bindKeySource without sorting or filtering.
                KeyResultDto dto = _bindKeySource[e.Row.Index];
                if (propertyGridRoi.SelectedObject != dto)
                {
                    propertyGridRoi.SelectedObject = dto;
                }

                // Refresh runs even when the object did not change, so values updated in place by
                // RenderGridView are redrawn.
                propertyGridRoi.Refresh();
            }
            catch (Exception x)
            {
                Debug.WriteLine("行选择出错:" + x.Message);
            }
        }

        /// <summary>
        /// Does the same job as the row state handler, driven by the grid's current selection; it
        /// reads only the first selected row, which is the only one since MultiSelect is false.
        /// </summary>
        private void DataGridView_SelectionChanged(object sender, EventArgs e)
        {
            var selectRows = gridViewRecord.SelectedRows;
            if (selectRows.Count == 0)
                return;
            var dto = _bindKeySource[gridViewRecord.SelectedRows[0].Index];
            if (propertyGridRoi.SelectedObject != dto)
            {
                propertyGridRoi.SelectedObject = dto;
            }

            propertyGridRoi.Refresh();
        }

        private void toolMenuItemExport_Click(object sender, EventArgs e)
        {
            try
            {
                // Export needs both rows in the grid and a stored result; after ClearData the list
                // is empty, so nothing happens.
                if (_bindKeySource.Count == 0 || _lastDetectResult == null)
                    return;
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    dialog.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;
                    dialog.Filter = "csv Files|*.csv|All Files|*.*";
                    dialog.FilterIndex = 1;
                    dialog.DefaultExt = "csv";
                    dialog.CheckPathExists = true;
                    dialog.RestoreDirectory = true;
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        var file = dialog.FileName;
                        // Only the folder of the chosen path is passed on; SaveResult2Csv receives
                        // a directory and its boolean result decides which message is shown.
                        var success = this._lastDetectResult.SaveResult2Csv(Path.GetDirectoryName(file));
                        if (success)
                            MessageBox.Show("保存完成", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        else
                            MessageBox.Show("保存失败", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception x)
            {
                MessageBox.Show("保存结果出错:" + x.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Methods


        /// <summary>
        /// Marshals itself onto the UI thread when called from another thread, then binds a fresh
        /// empty list and clears the summary text.
        /// </summary>
        public void InitData()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(InitData));
                return;
            }

            _ioSetting = AppConfig.Instance.IoSetting;
            _bindKeySource = new BindingList<KeyResultDto>();
            gridViewRecord.DataSource = _bindKeySource;
            labSummary.Text = string.Empty;
        }

        private void FixControlFlicker()
        {
        }


        public void AutoSizeListViewColumnWidth()
        {
        }

        /// <summary>
        /// Drops rows whose key Id is no longer in the material's key list for the last result's
        /// detect mode, so the grid does not show keys from an older key set while the next result
        /// is pending.
        /// </summary>
        private void ResetGridData()
        {
            if (_bindKeySource == null || _lastDetectResult == null)
                return;
            var keys = MaterialManager.Current.KeyItems[_lastDetectResult.DetectMode];
            // Except compares Ids as a set, so with rows 1, 2, 3 and keys 1, 3 only Id 2 is
            // removed.
            var removeIds = _bindKeySource.Select(x => x.Id).Except(keys.Select(x => x.Id)).ToArray();
            if (removeIds.Length == 0)
                return;
            var removeItems = new List<KeyResultDto>(removeIds.Length);
            foreach (var removeKey in removeIds)
            {
                var item = _bindKeySource.FirstOrDefault(x => x.Id == removeKey);
                removeItems.Add(item);
            }

            foreach (var item in removeItems)
            {
                _bindKeySource.Remove(item);
            }
        }

        private void Bootstrapper_DetectStartedHandler(object sender, EventArgs e)
        {
            // The started event comes from Bootstrapper, not from the notification center. It is
            // unsubscribed only when the control is disposed, so this check keeps it from touching
            // the controls while the handle is gone.
            if (!this.IsHandleCreated)
                return;
            this.ResetGridData();
            // The PASS and FAIL captions come from shop floor configuration and are re-read at
            // each start, so configuration changes apply to the next run.
            labOKTitle.Text = AppConfig.Instance.ShopFloor.OKName;
            labNGTitle.Text = AppConfig.Instance.ShopFloor.NGName;
        }

        private void OnPropertyGridRenderHandler(DetectStatisticsPropertyGridEventNotificationData eventData)
        {
            if (!this.IsHandleCreated || eventData?.Data == null)
                return;
            BaseRoiResult dto = eventData.Data;
            // Returns early when the same object is already shown.
            if (propertyGridRoi.SelectedObject == dto)
                return;
            // Only key results have a grid row; other ROI results go straight to the property grid
            // without touching the selection.
            if (dto is KeyResult key)
            {
                KeyResultDto keyDetail = this._bindKeySource.FirstOrDefault(x => x.Id == key.Id);
                if (keyDetail != null)
                {
                    // Selecting the row raises RowStateChanged, which puts the row's DTO into the
                    // property grid before the line below replaces it.
                    DataGridViewRow viewRow = (gridViewRecord.Rows[_bindKeySource.IndexOf(keyDetail)]);
                    viewRow.Selected = true;
                    gridViewRecord.CurrentCell = viewRow.Cells[0];
                }
            }
            // Shown after the row is selected, so the row's grid DTO that RowStateChanged puts into
            // the property grid is replaced by this result.
            propertyGridRoi.SelectedObject = dto;
            propertyGridRoi.Refresh();
        }

        private void OnDetectStatisticsHandler(DetectStatisticsEventNotificationData eventData)
        {
            if (!this.IsHandleCreated || eventData?.Data == null)
                return;
            var statistics = eventData.Data;
            // Yield is formatted with P1, so a yield of 0.201 shows as 20.1% and Total and NgCount
            // are printed as plain numbers.
            labSummary.Text =
                $"产能:{statistics.Total} | {AppConfig.Instance.ShopFloor.NGName}次数:{statistics.NgCount} | 良率:{statistics.Yield:P1}";

            // The banner changes only when the notification carries a verdict; a null IsNG updates
            // the summary text alone.
            if (eventData.IsNG.HasValue)
            {
                this.labResult.Text = eventData.IsNG.Value
                    ? AppConfig.Instance.ShopFloor.NGName
                    : AppConfig.Instance.ShopFloor.OKName;
                this.labResult.BackColor = eventData.IsNG.Value ? Color.DarkRed : Color.DarkGreen;
            }
        }

        private void OnProjectScanFinished(ProjectScanFinishedNotificationData data)
        {
            if (!this.IsHandleCreated || data.Result == null)
                return;
        }

        private void OnProjectDetectFinished(ProjectDetectFinishedNotificationData data)
        {
            if (!this.IsHandleCreated || data.Result == null)
                return;
            // Cancelled runs leave the previous result on screen.
            if (data.Result.IsCancel)
                return;
            int tickStart = Environment.TickCount;
            RenderDetectResult(data.Result);
            // The elapsed time is measured with Environment.TickCount in milliseconds around the
            // whole render.
            LoggerHelper.Debug(
                $"物料:{_lastDetectResult.SerialNumber},刷新检测详情GridView完成,耗时:{Environment.TickCount - tickStart}ms");
        }

        private void OnProjectStepChanged(ProjectDetectStepChangedNotificationData data)
        {
            if (!this.IsHandleCreated || data.Result == null)
                return;
            RenderDetectResult(data.Result);
        }

        /// <summary>
        /// Returns the Z of the point at the given position, or -999 when the key has fewer points;
        /// a key with three points gets Z4 = -999, shown as -999.0000 by the F4 column format.
        /// </summary>
        float GetZValue(KeyPointResult[] items, int index)
        {
            return index < items.Length ? items[index].ZValue : -999;
        }

        private void RenderDetectResult(DetectItemResult data)
        {
            lock (_renderRecordLocker)
            {
                RenderSummary(data);
                RenderGridView(data);
                UiInteractionMgr.RenderDetectStepIndex = data.Index;
            }
        }

        private void RenderSummary(DetectItemResult data)
        {
            // Unlike OnDetectStatisticsHandler, the banner here follows the IsNG flag of the
            // single result being shown.
            this.labResult.Text = data.IsNG ? AppConfig.Instance.ShopFloor.NGName : AppConfig.Instance.ShopFloor.OKName;
            this.labResult.BackColor = data.IsNG ? Color.DarkRed : Color.DarkGreen;

            // The counts are per key in this result, so four keys with one NG show 3 and 1.
            this.labOK.Text = data.Keys.Count(x => !x.IsNG).ToString();
            this.labNG.Text = data.Keys.Count(x => x.IsNG).ToString();
            this.labSN.Values.ExtraText = data.SerialNumber;
            // The step name is looked up by the result's Index among the material's detect items;
            // an unknown index leaves the label empty.
            var stepInfo =
                MaterialManager.Current.DetectItems.FirstOrDefault(x =>
                    x.Index == data.Index);
            this.labStepName.Text = stepInfo?.Name ?? string.Empty;
        }

        private void RenderGridView(DetectItemResult data)
        {
            try
            {
                this._lastDetectResult = data;
                // The list is rebuilt from empty on every result, so grid rows always follow the
                // key order given by Sort.
                this._bindKeySource.Clear();
                var keys = MaterialManager.Current.KeyItems[_lastDetectResult.DetectMode];
                foreach (var keyItem in keys.OrderBy(o => o.Sort))
                {
                    // After the Clear this finds only rows added earlier in this loop, so two key
                    // items with the same Id share one row.
                    KeyResultDto keyDto = this._bindKeySource.FirstOrDefault(x => x.Id == keyItem.Id);
                    if (keyDto == null)
                    {
                        keyDto = new KeyResultDto {Id = keyItem.Id, Name = keyItem.Name};
                        this._bindKeySource.Add(keyDto);
                    }

                    var result = this._lastDetectResult.Keys.FirstOrDefault(x => x.Id == keyItem.Id);
                    // Keys without a result in this run keep just their Id and Name, with default
                    // values in the other columns.
                    if (result == null)
                        continue;
                    // Points are ordered by Sequence so that Z1 to Z4 map to the corners named in
                    // the column headers: top left, top right, bottom right, bottom left.
                    var points = this._lastDetectResult.KeyPoints.Where(x => x.KeyId == keyItem.Id)
                        .OrderBy(o => o.Sequence).ToArray();
                    keyDto.Name = result.Name;
                    keyDto.MaxTilt = result.TiltMax;
                    keyDto.Center = result.ZAverage;
                    keyDto.IsNG = result.IsNG;
                    keyDto.Z1 = GetZValue(points, 0);
                    keyDto.Z2 = GetZValue(points, 1);
                    keyDto.Z3 = GetZValue(points, 2);
                    keyDto.Z4 = GetZValue(points, 3);
                }
            }
            catch (Exception e)
            {
                LoggerHelper.Error($"物料:{_lastDetectResult?.SerialNumber},刷新检测详情GridView出错:" + e.Message, e);
            }
        }

        private void RenderListViewItem(DetectItemResult data)
        {
            try
            {
            }
            catch (Exception e)
            {
                Debug.WriteLine("绘制结果列表出错:" + e.Message);
            }
        }


        private void RemoveListViewItem()
        {
        }

        private ListViewGroup GetDetailListViewGroup(int stepIndex)
        {
            ListViewGroup group = null;
            switch (stepIndex)
            {
            }

            return group;
        }

        /// <summary>
        /// Clears what is shown; export, which needs grid rows, waits for the next result.
        /// </summary>
        public void ClearData()
        {
            // Uses a null check because ClearData can be called before OnLoad has created the
            // list.
            _bindKeySource?.Clear();
            this.propertyGridRoi.SelectedObject = null;
            this.propertyGridRoi.Refresh();
            this.labSN.Values.ExtraText = string.Empty;
            this.labStepName.Text = string.Empty;
            // labResult and labSummary keep their last text; only the per-result counts, serial
            // number and step name are reset.
            this.labOK.Text = this.labNG.Text = "0";
        }

        #endregion
    }
}
