/*
 * Builds and edits the key regions drawn on the canvas for each detect mode. Per-mode bind lists
 * of keys, key points and adjacent line points, plus one shared list of base planes, get insert,
 * delete and set handlers, and their items are drawn as objects on named canvas layers. Keys can
 * be generated from detected rectangles, which are ordered row by row off the UI thread, or copied
 * from another mode. Measuring points are placed at each key's corners, moved inward by the offset
 * inputs. Bulk edits pause the lists' CRUD events and draw the objects by hand, then resume the
 * events. InitKeyRoiSettings must run before any method that indexes the mode dictionaries.
 */
using Keyboard.Core.ConcurrentCollection;
using Keyboard.Core.CustomEventArgs;
using Keyboard.Core.Json;
using Keyboard.Material;
using Keyboard.Material.Component;
using Keyboard.Material.Data;
using Keyboard.Material.Object;
using SeldeVan;
using SeldeVan.Detect;
using SeldeVan.Material;
using SeldeVan.Detect.Object;
using SysaLix.EasyCanvas;
using SysaLix.EasyCanvas.Brushes;
using SysaLix.EasyCanvas.Primitives;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SeldeVan.Forms
{
    public partial class FrmMaterialManager : Form
    {
        /// <summary>
        /// Redraws every ROI layer from the bind lists of the current setting mode. Base planes are
        /// not stored per mode, so they are drawn whatever the mode is.
        /// </summary>
        private void RenderStepCanvasRoi()
        {
            // With no canvas there is nothing to draw into, and the layer lookups below would
            // fail.
            if (_canvas is null) return;
            // Clears all layers first, so that switching modes does not leave the previous mode's
            // objects on screen.
            ClearCanvasLayer();
            //按键基准面
            if (_bindKeySourceDic.TryGetValue(_currentSettingMode, out var keyItems))
            {
                // ToArray hands CreateKeyRoiObjects a snapshot rather than the live bind list.
                CreateKeyRoiObjects(keyItems.ToArray());
            }
            //按键基准点
            if (_bindKeyPointSourceDic.TryGetValue(_currentSettingMode, out var keyPoints))
            {
                CreateKeyPointRoiObjects(keyPoints.ToArray());
            }
            //按键临近点
            if (_bindKeyLineSourceDic.TryGetValue(_currentSettingMode, out var keyLinePoints))
            {
                CreateKeyLineRoiObjects(keyLinePoints.ToArray());
            }

            //基准面

            CreateKeyBasePlantRoiObjects(_bindKeyBasePlaneSource.ToArray());
            //绘制
            _canvas.Invalidate();
        }
        /// <summary>
        /// Wraps the manager item's stored keys, key points and adjacent points in one
        /// ObjectBindList per DetectKeyMode value. A mode with no stored data gets an empty list,
        /// so every later lookup by mode finds an entry.
        /// </summary>
        private void InitKeyRoiSettings()
        {
            _bindKeyPointSourceDic = new Dictionary<DetectKeyMode, ObjectBindList<KeyPointItem>>();
            _bindKeySourceDic = new Dictionary<DetectKeyMode, ObjectBindList<KeyItem>>();
            _bindKeyLineSourceDic = new Dictionary<DetectKeyMode, ObjectBindList<KeyLinePointItem>>();
            // Iterates the enum's values instead of a fixed set of modes, so each mode added to
            // DetectKeyMode gets its own lists here.
            var enums = typeof(DetectKeyMode).ToEnumArrayList();    //方便后面的扩展性
            foreach (var item in enums)
            {
                var mode = (DetectKeyMode)item.Key;
                //key
                var assignKeyItems = _managerItem.KeyItems.TryGetValue(mode, out var keyItems) ? new ObjectBindList<KeyItem>(keyItems) : new ObjectBindList<KeyItem>();
                // These handlers run when the list changes through an insert, delete or set, as
                // long as the list's CRUD events are not paused. In a paused list they do not run,
                // and the bulk methods below draw the canvas objects themselves.
                assignKeyItems.InsertItemHandler = this.KeyItem_InsertHandler;
                assignKeyItems.DeleteItemHandler = this.KeyItem_DeleteHandler;
                assignKeyItems.SetItemHandler = this.KeyItem_SetHandler;
                assignKeyItems.ListChanged += this.KeyItem_ListChanged;
                _bindKeySourceDic.Add(mode, assignKeyItems);
                //key point
                var assignKeyPointItems = _managerItem.KeyPoints.TryGetValue(mode, out var keyPoints) ? new ObjectBindList<KeyPointItem>(keyPoints) : new ObjectBindList<KeyPointItem>();
                assignKeyPointItems.InsertItemHandler = this.KeyPointItem_InsertHandler;
                assignKeyPointItems.DeleteItemHandler = this.KeyPointItem_DeleteHandler;
                assignKeyPointItems.SetItemHandler = this.KeyPointItem_SetHandler;
                assignKeyPointItems.ListChanged += this.KeyPointItem_ListChanged;
                _bindKeyPointSourceDic.Add(mode, assignKeyPointItems);
                //键帽临近点
                var assignKeyLineItems = _managerItem.AdjacentPoints.TryGetValue(mode, out var keyLinePoints) ? new ObjectBindList<KeyLinePointItem>(keyLinePoints) : new ObjectBindList<KeyLinePointItem>();

                // Adjacent point lists get the three CRUD handlers but no ListChanged
                // subscription.
                assignKeyLineItems.InsertItemHandler = this.KeyLineItem_InsertHandler;
                assignKeyLineItems.DeleteItemHandler = this.KeyLineItem_DeleteHandler;
                assignKeyLineItems.SetItemHandler = this.KeyLineItem_SetHandler;
                _bindKeyLineSourceDic.Add(mode, assignKeyLineItems);
            }

            //基准面
            _bindKeyBasePlaneSource = new ObjectBindList<KeyBasePlaneItem>(_managerItem.KeyBasePlaneItems)
            {
                InsertItemHandler = this.KeyBasePlaneItem_InsertHandler,
                DeleteItemHandler = this.KeyBasePlaneItem_DeleteHandler,
                SetItemHandler = this.KeyBasePlaneItem_SetHandler,
            };
            // Built once over the manager's base plane items and shared by all modes, unlike the
            // per-mode dictionaries above.
            _bindKeyBasePlaneSource.ListChanged += this.KeyBasePlaneItemListChanged;

        }

        private void AutoCopyKeyRoiObjects()
        {
            // This takes the first other mode without checking whether
            // it is empty. Returning on Count <= 0 only ends the copy when that first mode has no
            // keys. With only one mode, Value is null and Count throws.
            var firstOtherMode = _bindKeySourceDic.FirstOrDefault(x => x.Key != _currentSettingMode);
            // The source mode is whichever other mode the dictionary enumerates first.
            var fromMode = firstOtherMode.Key;
            if (firstOtherMode.Value.Count <= 0) return;
            var keyItemLayer = _canvas.Layers["layer_keyItem"];
            var pointLayer = _canvas.Layers["layer_keyPoint"];
            var pointLineLayer = _canvas.Layers["layer_keyLinePoint"];
            var fromKeySource = _bindKeySourceDic[fromMode];
            var fromPointSource = _bindKeyPointSourceDic[fromMode];
            var curKeySource = _bindKeySourceDic[_currentSettingMode];
            var curPointSource = _bindKeyPointSourceDic[_currentSettingMode];
            var curLineSource = _bindKeyLineSourceDic[_currentSettingMode];
            try
            {
                var tc = Environment.TickCount;
                // All three current lists are paused, so Clear and Add below do not trigger the
                // insert and delete handlers. The canvas objects are cleared and created by hand
                // instead.
                curKeySource.PauseFireCurdEvent();
                curPointSource.PauseFireCurdEvent();
                curLineSource.PauseFireCurdEvent();
                curKeySource.Clear();
                ClearCanvasLayer(keyItemLayer);
                curPointSource.Clear();
                ClearCanvasLayer(pointLayer);
                // Adjacent points of the current mode are cleared but never copied from the source
                // mode.
                curLineSource.Clear();
                ClearCanvasLayer(pointLineLayer);
                foreach (var keyItem in fromKeySource)
                {
                    var keyItemClone = keyItem.SerializingClone();
                    // A fresh Guid in "N" form (32 hex digits, no dashes) gives the copy an Id
                    // distinct from the source key, so the two modes' points do not match the same
                    // key.
                    keyItemClone.Id = Guid.NewGuid().ToString("N");
                    curKeySource.Add(keyItemClone);
                    // Points are matched to their source key by the old Id before they are
                    // re-linked to the clone's new Id below.
                    var keyPoints = fromPointSource.Where(x => x.KeyId == keyItem.Id).ToArray();
                    CreateKeyRoiObjects(keyItemClone);
                    var tempPointArr = new KeyPointItem[keyPoints.Length];
                    for (int i = 0; i < keyPoints.Length; i++)
                    {
                        var point = keyPoints[i];
                        var clonePoint = point.SerializingClone();
                        clonePoint.Id = Guid.NewGuid().ToString("N");
                        clonePoint.KeyId = keyItemClone.Id;
                        tempPointArr[i] = clonePoint;
                        // Collected into tempPointArr as well, so that one
                        // CreateKeyPointRoiObjects call draws all of this key's points.
                        curPointSource.Add(clonePoint);
                    }
                    CreateKeyPointRoiObjects(tempPointArr);

                }
                Debug.WriteLine($"Key Rectangles Render Finished, {Environment.TickCount - tc} ms");
            }
            catch (Exception e)
            {
                // Whatever was copied before the exception stays in the lists and on the canvas.
                MessageBox.Show($"自动复制按键信息出错:{e.Message}", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Placed in finally, so the lists resume firing events even after a failed copy.
                curKeySource.ResetFireCurdEvent();
                curPointSource.ResetFireCurdEvent();
                curLineSource.ResetFireCurdEvent();
            }


        }


        /// <summary>
        /// 异步根据当前所有矩形生成按键位置
        /// </summary>
        /// <param name="rectangles"></param>
        /// <returns></returns>
        private Task AutoGenerateKeyRoiObjectsAsync(Rectangle[] rectangles)
        {
            // With no canvas or no rectangles, an already completed task is returned and nothing
            // is changed.
            if (this._canvas is null
            || rectangles is null) return Task.FromResult(false);
            // Sorting runs on a thread-pool thread; building the keys must happen on the UI
            // thread, where the form is invoked below.
            return Task.Run(() =>
            {
                var tc = Environment.TickCount;
                var rectDic = new Dictionary<PointF, Rectangle>();
                foreach (var item in rectangles)
                {
                    // Each rectangle is keyed by its top-left corner. Rectangles must have
                    // distinct corners, because Dictionary.Add throws on a duplicate key and the
                    // task would then end faulted.
                    rectDic.Add(item.Location, item);
                }
                // rearrange returns the same corner points in row order, and the dictionary maps
                // each one back to its rectangle.
                var sortedPoints = rearrange(rectDic.Keys.ToArray());
                var sortedRects = new Rectangle[sortedPoints.Length];
                for (int i = 0; i < sortedPoints.Length; i++)
                {
                    sortedRects[i] = rectDic[sortedPoints[i]];
                }

                Debug.WriteLine($"Key Rectangles Sort Finished,{Environment.TickCount - tc} ms");
                if (this.InvokeRequired)
                {
                    // Invoke blocks until the UI thread has finished, so the returned task
                    // completes only after the keys exist.
                    this.Invoke(new Action<Rectangle[]>(AutoGenerateKeyRoiObjects), new object[] { sortedRects });
                }
                else AutoGenerateKeyRoiObjects(sortedRects);
            });

        }

        //根据当前所有矩形生成按键
        private void AutoGenerateKeyRoiObjects(Rectangle[] rectangles)
        {
            var tc = Environment.TickCount;
            var keyItemLayer = _canvas.Layers["layer_keyItem"];
            var pointLayer = _canvas.Layers["layer_keyPoint"];
            var pointLineLayer = _canvas.Layers["layer_keyLinePoint"];
            var curKeySource = _bindKeySourceDic[_currentSettingMode];
            var curPointSource = _bindKeyPointSourceDic[_currentSettingMode];
            var curLineSource = _bindKeyLineSourceDic[_currentSettingMode];
            // Each list is paused only around its own Clear, so clearing does not trigger delete
            // handlers. The key list is running again before the Adds in the loop, so the insert
            // handler can draw each key and create its points.
            curKeySource.PauseFireCurdEvent();
            curKeySource.Clear();
            ClearCanvasLayer(keyItemLayer);
            curKeySource.ResetFireCurdEvent();
            curPointSource.PauseFireCurdEvent();
            curPointSource.Clear();
            ClearCanvasLayer(pointLayer);
            curPointSource.ResetFireCurdEvent();
            curLineSource.PauseFireCurdEvent();
            curLineSource.Clear();
            ClearCanvasLayer(pointLineLayer);
            curLineSource.ResetFireCurdEvent();
            foreach (var item in rectangles)
            {
                // Taken before Add, so with the list just cleared the keys are numbered 1, 2, 3 in
                // rectangle order.
                var serial = curKeySource.Count + 1;
                var keyItem = new KeyItem()
                {
                    Name = $"{"Key_"}{serial}",
                    Location = new PointF(item.X + item.Width / 2, item.Y + item.Height / 2),
                    Width = item.Width,
                    Height = item.Height,
                    Mode = _currentSettingMode,
                    Sort = serial
                };
                curKeySource.Add(keyItem);

            }
            Debug.WriteLine($"Key Rectangles Render Finished, {Environment.TickCount - tc} ms");

        }

        /// <summary>
        /// 自动生成关联点
        /// </summary>
        private void AutoGenerateKeyPointRoiObjects()
        {
            var source = this._bindKeySourceDic[_currentSettingMode];
            // With no keys it returns before anything is cleared, so existing points remain.
            if (source.Count == 0) return;
            var tc = Environment.TickCount;
            var keyPointLayer = this._canvas.Layers["layer_keyPoint"];
            var keyLinePointLayer = this._canvas.Layers["layer_keyLinePoint"];
            var curKeyPointSource = this._bindKeyPointSourceDic[_currentSettingMode];
            var curLinePointSource = this._bindKeyLineSourceDic[_currentSettingMode];
            curLinePointSource.PauseFireCurdEvent();
            curLinePointSource.Clear();
            ClearCanvasLayer(keyLinePointLayer);
            curLinePointSource.ResetFireCurdEvent();
            // The point list stays paused for the whole loop. CreateKeyPoints adds the points and
            // draws them itself, and the list resumes only after the last key.
            curKeyPointSource.PauseFireCurdEvent();
            curKeyPointSource.Clear();
            ClearCanvasLayer(keyPointLayer);
            foreach (var item in source)
            {
                CreateKeyPoints(item);
            }
            curKeyPointSource.ResetFireCurdEvent();
            Debug.WriteLine($"Key Points Render Finished, {Environment.TickCount - tc} ms");
        }
        /// <summary>
        /// 重新排序
        /// </summary>
        /// <param name="points"></param>
        public PointF[] rearrange(PointF[] points)
        {
            var nearest = findNearest(points);
            float nearestToOrigin = float.MaxValue;
            PointF orgPoint = new PointF();
            var listPoints = new List<PointF>();
            for (var i = 0; i < points.Length; i++)
            {
                var p = points[i];
                listPoints.Add(p);

                // Squared distance is enough for comparing, and it saves a square root for every
                // point.
                var d1 = p.X * p.X + p.Y * p.Y;
                if (d1 < nearestToOrigin)
                {
                    nearestToOrigin = d1;
                    orgPoint = p;
                }
            }

            var resPointList = new List<PointF>();
            // listPoints is a copy that rearrangeRows empties as it assigns rows, so the caller's
            // array is left unchanged.
            rearrangeRows(listPoints, resPointList, orgPoint, nearest / 2);
            return resPointList.ToArray();
        }

        //寻找所有点之间的最小距离
        private float findNearest(PointF[] points)
        {
            float nearest = float.MaxValue;
            for (var i = 0; i < points.Length; i++)
            {
                var p = points[i];
                for (var j = 0; j < points.Length; j++)
                {
                    if (i == j) continue;
                    var nextP = points[j];
                    var d = (p.X - nextP.X) * (p.X - nextP.X) + (p.Y - nextP.Y) * (p.Y - nextP.Y);
                    if (d < nearest) nearest = d;
                }
            }

            return (float)Math.Sqrt(nearest);
        }

        /// <summary>
        /// Moves every point within ydis vertically of basePoint from srcPoints to dstPoints,
        /// ordered by squared distance from basePoint. It then recurses, using the remaining point
        /// nearest the origin as the next base. The base point itself always qualifies (its Y
        /// difference is 0), so each call removes at least one point and the recursion ends when
        /// srcPoints is empty.
        /// </summary>
        private void rearrangeRows(List<PointF> srcPoints, List<PointF> dstPoints, PointF basePoint, float ydis)
        {
            if (srcPoints.Count < 1) return;
            //选出同一行的
            var sortDic = new SortedDictionary<float, PointF>();
            // The index moves on only when a point is skipped. RemoveAt shifts the next point into
            // slot i, so a point that is taken must not advance it.
            for (int i = 0; i < srcPoints.Count;)
            {
                var p = srcPoints[i];
                if (Math.Abs(p.Y - basePoint.Y) > ydis)
                {
                    i++;
                    continue;
                }

                var key = ((p.X - basePoint.X) * (p.X - basePoint.X) + (p.Y - basePoint.Y) * (p.Y - basePoint.Y));
                // SortedDictionary keeps the row in ascending distance from the base, which gives
                // the output order within the row.
                sortDic.Add(key, p);
                srcPoints.RemoveAt(i);
            }

            //输出
            foreach (var item in sortDic.Values)
            {
                dstPoints.Add(item);
            }
            //找出和原点最近的点
            PointF orgPoint = new PointF(); float nearestToOrigin = float.MaxValue;
            for (int i = 0; i < srcPoints.Count; i++)
            {
                var p = srcPoints[i];
                var d = p.X * p.X + p.Y * p.Y;
                if (d < nearestToOrigin)
                {
                    nearestToOrigin = d;
                    orgPoint = p;
                }
            }



            rearrangeRows(srcPoints, dstPoints, orgPoint, ydis);
        }
        /// <summary>
        /// Shared PropertyChanged handler for keys, key points and base planes. Only a KeyItem
        /// location change that comes with KeyPropertyChangedEventArgs does any work. Every sender
        /// shown in the property grid is refreshed.
        /// </summary>
        private void KeyItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Debug.WriteLine(sender.GetType().FullName + " " + e.PropertyName + "  PropertyChanged");
            //特殊判断

            if (sender is KeyItem keyItem && e is KeyPropertyChangedEventArgs eArgs)
            {
                if (e.PropertyName == "Location")
                {
                    //按键位置变动的时候 位置points变化
                    var filterPoints = this._bindKeyPointSourceDic[_currentSettingMode].Where(x => x.KeyId == keyItem.Id && x.LocationType != PointLocation.KeyCustom).ToArray();
                    // When a key moves or is resized, its linked points get a new radius from the
                    // key width and are re-placed at their corners using the current offsets;
                    // hand-placed (KeyCustom) points have no corner and stay where they were put.
                    var radius = GetKeyPointRadius(keyItem.Width);
                    for (int i = 0; i < filterPoints.Length; i++)
                    {
                        var keyPoint = filterPoints[i];
                        keyPoint.Radius = radius;
                        keyPoint.Location = GetKeyCorner(keyItem, keyPoint.LocationType);
                    }
                }
                if (e.PropertyName == "Name")
                {

                }

            }
            else if (sender is KeyBasePlaneItem basePlane)
            {
                if (e.PropertyName == "Location")
                {

                }
            }
            //刷新
            if (propertyGridKeyItem.SelectedObject == sender)
            {
                propertyGridKeyItem.Refresh();
            }

        }
        /// <summary>
        /// Only writes the moved object's name and new location to the debug output.
        /// </summary>
        private void KeyRoiObject_LocationChanged(object sender, EventArgs e)
        {
            if (!(sender is KeyObject keyObject)) return;
            Debug.WriteLine($"KeyObject {keyObject.ObjectData.Name} Location Changed:{keyObject.Location}");
        }
        /// <summary>
        /// Draws each key as a KeyObject on the key layer. It also adds the objects to the layer
        /// without checking whether the item is already drawn, which is why the callers clear the
        /// layer first.
        /// </summary>
        private void CreateKeyRoiObjects(params KeyItem[] items)
        {
            if (items is null || items.Length == 0) return;

            foreach (var item in items)
            {
                // Unsubscribed first, so an item rebuilt on the canvas again holds the handler once.
                item.PropertyChanged -= this.KeyItem_PropertyChanged;
                item.PropertyChanged += this.KeyItem_PropertyChanged;
                KeyObject roi = new KeyObject(item)
                {
                    Style =
                    {
                        Stroke =
                        {
                            Color = KeyColor,
                        }

                    }
                };
                this._canvas.Layers["layer_keyItem"].Objects.Add(roi);
            }


        }

        /// <summary>
        /// Key points also subscribe to the shared handler, which for them only refreshes the
        /// property grid.
        /// </summary>
        private void CreateKeyPointRoiObjects(params KeyPointItem[] items)
        {
            if (items is null || items.Length == 0) return;

            foreach (var item in items)
            {
                item.PropertyChanged -= this.KeyItem_PropertyChanged;
                item.PropertyChanged += this.KeyItem_PropertyChanged;
                KeyPointObject roi = new KeyPointObject(item)
                {
                    Style =
                    {
                        Stroke =
                        {
                            Color = KeyPointColor,
                        }

                    }
                };
                this._canvas.Layers["layer_keyPoint"].Objects.Add(roi);
            }


        }


        /// <summary>
        /// Base planes are drawn with the same KeyObject type as keys, on their own layer and with
        /// a 2-pixel stroke.
        /// </summary>
        private void CreateKeyBasePlantRoiObjects(params KeyBasePlaneItem[] items)
        {
            if (items is null || items.Length == 0) return;

            foreach (var item in items)
            {
                item.PropertyChanged -= this.KeyItem_PropertyChanged;
                item.PropertyChanged += this.KeyItem_PropertyChanged;
                KeyObject roi = new KeyObject(item)
                {
                    Style =
                    {
                        Stroke =
                        {
                            Color = KeyBaseColor,
                            StrokeWidth=2
                        }

                    }
                };
                this._canvas.Layers["layer_keyBasePlant"].Objects.Add(roi);
            }
        }
        /// <summary>
        /// Adjacent point objects are drawn without a PropertyChanged subscription.
        /// </summary>
        private void CreateKeyLineRoiObjects(params KeyLinePointItem[] items)
        {
            if (items is null || items.Length == 0) return;

            foreach (var item in items)
            {
                KeyLinePointObject roi = new KeyLinePointObject(item){
                    Style =
                    {
                        Stroke =
                        {
                            Color = KeyLineColor
                        }

                    }
                };
                this._canvas.Layers["layer_keyLinePoint"].Objects.Add(roi);
            }


        }

        /// <summary>
        /// A new ToleranceRange is built from the three numeric inputs on each read, so it always
        /// reflects the current input values.
        /// </summary>
        private ToleranceRange CurrentToleranceRange => new ToleranceRange
        {
            ToleranceLowerLimit = Convert.ToSingle(txtLowerLimit.Value),
            Standard = Convert.ToSingle(txtStandard.Value),
            ToleranceUpperLimit = Convert.ToSingle(txtUpperLimit.Value)
        };

        /// <summary>
        /// Returns a point for the given location type, measured from the key's centre. Corner and
        /// edge points are moved inward: the X input is divided by the configured XResolution and
        /// the Y input by YResolution. Example: centre (100,50), Width 40, Height 20, both inputs
        /// 0.5, both resolutions 0.05 give xMov = yMov = 10. KeyTopLeft is then (100-20+10,
        /// 50-10+10) = (90, 50). Types not handled below, such as KeyCustom, return the default
        /// PointF (0,0).
        /// </summary>
        private PointF GetKeyCorner(KeyItem keyItem, PointLocation type)
        {
            var p = new PointF();
            var pLocation = keyItem.Location;
            var pointX = Convert.ToSingle(txtPointX.Value);
            var pointY = Convert.ToSingle(txtPointY.Value);
            // A resolution of 0 in the configuration would give an infinite or NaN offset here.
            var xMov = pointX / AppConfig.Instance.XResolution;
            var yMov = pointY / AppConfig.Instance.YResolution;
            switch (type)
            {
                case PointLocation.KeyTopLeft:
                    {
                        p = new PointF(pLocation.X - keyItem.Width / 2f + xMov, pLocation.Y - keyItem.Height / 2f + yMov);
                        break;
                    }
                case PointLocation.KeyTopRight:
                    {
                        p = new PointF(pLocation.X + keyItem.Width / 2f - xMov, pLocation.Y - keyItem.Height / 2f + yMov);
                        break;
                    }
                case PointLocation.KeyDownLeft:
                    {
                        p = new PointF(pLocation.X - keyItem.Width / 2f + xMov, pLocation.Y + keyItem.Height / 2f - yMov);
                        break;
                    }
                case PointLocation.KeyDownRight:
                    {
                        p = new PointF(pLocation.X + keyItem.Width / 2f - xMov, pLocation.Y + keyItem.Height / 2f - yMov);
                        break;
                    }
                case PointLocation.KeyUp:
                    {
                        p = new PointF(pLocation.X, pLocation.Y - keyItem.Height / 2f + yMov);
                        break;
                    }
                case PointLocation.KeyDown:
                    {
                        p = new PointF(pLocation.X, pLocation.Y + keyItem.Height / 2f - yMov);
                        break;
                    }
                case PointLocation.KeyCenter:
                    {
                        p = pLocation;
                        break;
                    }
            }
            return p;
        }

        /// <summary>
        /// 生成按键的测量点：四个角，空格键另加上下边中点
        /// </summary>
        /// <param name="keyItem"></param>
        private void CreateKeyPoints(KeyItem keyItem)
        {
            if (keyItem == null) return;
            // The order runs clockwise from top-left, and names and sequences are numbered in this
            // order.
            var locations = new List<PointLocation> { PointLocation.KeyTopLeft, PointLocation.KeyTopRight, PointLocation.KeyDownRight, PointLocation.KeyDownLeft };
            if (keyItem.IsSpace())
            {
                locations.Add(PointLocation.KeyUp);
                locations.Add(PointLocation.KeyDown);
            }
            var pointList = _bindKeyPointSourceDic[_currentSettingMode];
            // Every new point gets its own SerializingClone of the mode's Ball tolerance range
            // rather than sharing the stored object.
            var range = _managerItem.ToleranceRanges[_currentSettingMode][ToleranceType.Ball];
            var radius = GetKeyPointRadius(keyItem.Width);
            // Numbering continues after points already linked to this key. Name runs before
            // Sequence in the initializer, so both get the incremented value. A key with no points
            // gets Z_1..Z_4 with Sequence 1..4, and a space key also gets Z_5 and Z_6.
            var sequence = pointList.Count(x => x.KeyId == keyItem.Id);
            // ToArray runs the lambda once per location here, so the captured counter is
            // incremented exactly once for each point.
            var points = locations.Select(location => new KeyPointItem()
            {
                KeyId = keyItem.Id,
                Name = $"Z_{++sequence}",
                Location = GetKeyCorner(keyItem, location),
                LocationType = location,
                Radius = radius,
                Sequence = sequence,
                Tolerance = range.SerializingClone()
            }).ToArray();
            foreach (var point in points)
            {
                pointList.Add(point);
            }
            // The callers pause the point list, so the canvas objects are made here.
            CreateKeyPointRoiObjects(points);
        }

        /// <summary>
        /// Draws the inserted key, then creates its corner points with the point list paused. This
        /// stops the point insert handler from drawing the points a second time.
        /// </summary>
        private void KeyItem_InsertHandler(int index, KeyItem keyItem)
        {
            Debug.WriteLine($"KeyItem_InsertHandler: {index} {keyItem?.Name}");
            CreateKeyRoiObjects(keyItem);
            var keyPointSource = _bindKeyPointSourceDic[_currentSettingMode];
            keyPointSource.PauseFireCurdEvent();
            CreateKeyPoints(keyItem);
            keyPointSource.ResetFireCurdEvent();
            // The null-conditional call skips the repaint when no canvas exists.
            _canvas?.Invalidate();
        }

    }
}
