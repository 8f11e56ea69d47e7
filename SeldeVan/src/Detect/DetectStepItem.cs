/*
 * Runs one inspection step for one material item. It starts a 3D scan acquisition and drives the
 * start output. When the scan data object reports back through its finished, error or cancel
 * handler, it measures key-point heights against base planes and judges them with tolerance
 * ranges. RunAsync or RunTestAsync starts the work; OnScanDataFinished and OnScanDataError hand
 * off to RunDetectAsync, which calls ProcessDetectData, which calls GenerateKeySlants once per
 * key. All stages write into the one shared Result object and the LastError string, listeners
 * follow progress through the Scan3DFinished and DetectFinished events, and the OK or NG output
 * port is queued once detection ends.
 */
using Keyboard.Core;
using Keyboard.Core.Message;
using Keyboard.Material.Component;
using SeldeVan._3D;
using SeldeVan.IO;
using SeldeVan.Material;
using SeldeVan.Notification;
using SeldeVan.Scan3D;
using SharpDX;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace SeldeVan.Detect
{
    /// <summary>
    /// Holds the state of one step for one serial number. The IsScan3D, IsFinished and
    /// IsCancelExcute flags are set inside this class by Cancel, the scan handlers and
    /// RunDetectAsync. IsCompleted turns true after either a finished detection or a cancellation.
    /// </summary>
    public class DetectStepItem : IDisposable
    {
        /// <summary>
        /// 物料项
        /// </summary>
        private readonly SeldeVanMaterial _materialItem;

        /// <summary>
        /// Tolerance ranges per tolerance type, taken from the material for the thimble or normal
        /// mode when the object is constructed. GenerateKeySlants looks up every tilt and distance
        /// type here.
        /// </summary>
        private Dictionary<ToleranceType, ToleranceRange> _toleranceRanges;

        /// <summary>
        /// 物料序列号
        /// </summary>
        public string SerialNumber { get; private set; }

        /// <summary>
        /// 步骤对象
        /// </summary>
        public SeldeVanStepItem StepItem { get; private set; }

        /// <summary>
        /// 是否已经完成扫描
        /// </summary>
        public bool IsScan3D { get; set; }

        /// <summary>
        /// 是否已完成
        /// </summary>
        public bool IsFinished { get; set; }

        /// <summary>
        /// 检测是否Ng
        /// </summary>
        public bool IsNG => Result != null && Result.IsNG;

        /// <summary>
        /// 是否取消执行
        /// </summary>
        public bool IsCancelExcute { get; set; }

        /// <summary>
        /// 是否结束
        /// </summary>
        public bool IsCompleted => IsFinished || IsCancelExcute;

        /// <summary>
        /// 检测结果
        /// </summary>
        public DetectItemResult Result { get; set; }

        /// <summary>
        /// 扫描数据完成通知
        /// </summary>
        public event EventHandler<ProjectScanFinishedNotificationData> Scan3DFinished;

        /// <summary>
        /// 数据检测完成通知
        /// </summary>
        public event EventHandler<ProjectDetectFinishedNotificationData> DetectFinished;

        /// <summary>
        /// 最后发生的错误
        /// </summary>
        public string LastError { get; private set; }

        /// <summary>
        /// 顶针模式
        /// </summary>
        public bool IsThimbleMode => StepDetectMode == DetectKeyMode.Thimble;

        /// <summary>
        /// 顶针检测模式
        /// </summary>
        public DetectKeyMode StepDetectMode { get; private set; }

        /// <summary>
        ///并发锁
        /// </summary>
        private readonly SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Builds Result up front so that the scan data object already carries the three handlers
        /// that drive the rest of the flow. stepItem.Index is read at once, so a null stepItem
        /// throws here.
        /// </summary>
        public DetectStepItem(SeldeVanMaterial materialItem, string serialNumber, SeldeVanStepItem stepItem, DetectKeyMode stepMode = DetectKeyMode.Normal)
        {
            _materialItem = materialItem;
            SerialNumber = serialNumber;
            StepItem = stepItem;
            StepDetectMode = stepMode;

            Result = new DetectItemResult
            {
                Index = stepItem.Index,
                SerialNumber = serialNumber,
                DetectMode = StepDetectMode,
                Data3D = new LMI3DData(stepItem)
                {
                    FinishedHandler = OnScanDataFinished,
                    ErrorHandler = OnScanDataError,
                    CancelHandler = OnScanDataCancel
                }
            };
            // The ranges are picked once, from the constructor's mode. A later change of
            // StepDetectMode by CheckDetectStepMode does not pick them again.
            _toleranceRanges = materialItem.ToleranceRanges[IsThimbleMode ? DetectKeyMode.Thimble : DetectKeyMode.Normal];
        }

        /// <summary>
        /// Derives the step's mode from the application-wide DetectMode. It starts from Normal and
        /// switches to Thimble only when the step matches that setting's pattern. For example, with
        /// Normal_Thimble a step with Index 2 becomes Thimble, while step 1 stays Normal unless its
        /// name contains the tested character; any setting not listed leaves it Normal.
        /// </summary>
        private void CheckDetectStepMode()
        {
            StepDetectMode = DetectKeyMode.Normal;
            switch (AppConfig.Instance.DetectMode)
            {
                case DetectMode.Thimble:
                    //顶针模式下 第一个步骤和名字中包含"正"的步骤为 顶针模式
                    if (StepItem.Index == 1 || StepItem.Name.Contains("正"))
                    {
                        StepDetectMode = DetectKeyMode.Thimble;
                        return;
                    }
                    break;
                case DetectMode.Thimble_Normal:
                    //先顶再常规 第一个步骤和名字中包含"正"的步骤为 顶针模式
                    if (StepItem.Index == 1 || StepItem.Name.Contains("正"))
                    {
                        StepDetectMode = DetectKeyMode.Thimble;
                        return;
                    }

                    break;
                case DetectMode.Normal_Thimble:
                    //先常规再顶 第二个步骤和名字中包含 "反"的步骤为 顶针模式
                    if (StepItem.Index == 2 || StepItem.Name.Contains("反"))
                    {
                        StepDetectMode = DetectKeyMode.Thimble;
                        return;
                    }
                    break;
            }


        }
        /// <summary>
        /// 取消检测
        /// </summary>
        public void Cancel()
        {
            // Once the scan has delivered data, or a cancel was already done, cancelling is
            // ignored, so a step already in detection still completes with its computed result.
            if (IsScan3D || IsCancelExcute) return;
            IsCancelExcute = true;
            Result.IsCancel = true;
            Result.FinishedTime = DateTime.Now;
            Result.Data3D.Cancel();
            // DetectFinished is raised with Success false on the caller's thread, and no output
            // port is queued for a cancelled step.
            OnDetectFinished(new ProjectDetectFinishedNotificationData
            {
                Success = false,
                Message = "自动取消检测",
                Result = Result
            });
        }

        /// <summary>
        /// 启动异步工作
        /// </summary>
        /// <returns></returns>
        public Task<bool> RunAsync()
        {

            // The semaphore has a single slot and is taken with a 10 ms timeout. If it is held,
            // the call logs and returns an already completed false task instead of starting a
            // second scan.
            if (!_semaphoreSlim.Wait(10))
            {
                LastError = $"物料:{SerialNumber},步骤:{StepItem.Index}-{StepItem.Name} 已经启动检测，无法重复启动";
                MessageCenter.Instance.Error(LastError);
                LoggerHelper.Error(LastError);
                return Task.FromResult(false);
            }

            // The task's result only reports whether the scanner was started; the inspection
            // result arrives later through DetectFinished. Because ScanDataAsync sleeps in its
            // finally block, the task completes only after those waits and the start output
            // request.
            return Task.Factory.StartNew(() =>
            {
                return ScanDataAsync();
            });

        }

        /// <summary>
        /// 历史回放
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public Task<bool> RunTestAsync(string fileName)
        {
            // Shares the semaphore with RunAsync, so a replay and a live scan of the same step
            // cannot both hold it.
            if (!_semaphoreSlim.Wait(10))
            {
                LastError = $"物料:{SerialNumber},步骤:{StepItem.Index}-{StepItem.Name} 已经启动复检，无法重复启动";
                MessageCenter.Instance.Error(LastError);
                LoggerHelper.Error(LastError);
                return Task.FromResult(false);
            }

            return Task.Factory.StartNew(() =>
            {
                // Loads a saved 3D data file into the existing scan data object between Start and
                // Stop instead of acquiring. The task's result is whether loading succeeded.
                Result.Data3D.Start();
                var isLoaded = Result.Data3D.LoadData(fileName);
                Result.Data3D.Stop();
                if (!isLoaded)
                {
                    LastError = $"物料:{SerialNumber},步骤:{StepItem.Index}-{StepItem.Name} 复检加载历史3d数据失败";
                    MessageCenter.Instance.Error(LastError);
                    LoggerHelper.Error(LastError);
                    return false;
                }
                return true;
            });
        }

        /// <summary>
        /// 扫描数据
        /// </summary>
        /// <returns></returns>
        private bool ScanDataAsync()
        {
            var succ = true;
            var msg = string.Empty;
            // Normally this is the object built in the constructor. When Result.Data3D holds
            // another type, a fresh one is made with the finished and error handlers but no cancel
            // handler, and it is not stored in Result.
            var data = Result.Data3D as LMI3DData;
            if (data == null)
            {
                data = new LMI3DData(StepItem)
                {
                    FinishedHandler = OnScanDataFinished,
                    ErrorHandler = OnScanDataError
                };
            }
            try
            {
                //1、启动3d
                succ = LMI3DManager.Instance.Init(AppConfig.Instance.LmiListenIP, 0);
                if (!succ)
                {
                    msg = LMI3DManager.Instance.LastError;
                    return false;
                }
                succ = LMI3DManager.Instance.Start(data);
                if (!succ)
                    msg = LMI3DManager.Instance.LastError;
                return succ;
            }
            catch (Exception e)
            {
                msg = e.Message;
                succ = false;
                return succ;
            }
            finally
            {
                // The finally block runs on every path, including both returns above and the
                // exception path, before the caller receives the return value.
                if (succ)
                {
                    Thread.Sleep(AppConfig.Instance.LmiStartSleepMilliseconds); //启动Lmi异步采集之后等待，使得扫描头项目处于等待外触发状态

                }
                //传动轴动
                var isEnqueued = IOMonitorManager.EnqueueOutputIoSignal(StepItem.StartPort);
                // The start output is queued even when the scanner failed to start. msg is
                // overwritten with this summary, so data.Error below receives the summary rather
                // than the manager's or the exception's text.
                msg = $"物料:{SerialNumber},步骤:{StepItem.Index}-{StepItem.Name},Lmi扫描头启动{(succ ? "成功" : "失败")}，发送轴动IO_{StepItem.StartPort}:{isEnqueued}";

                MessageCenter.Instance.Info(msg);
                LoggerHelper.Info(msg);
                if (!succ)
                {
                    // On failure the thread blocks for the material's MaxScanMilliseconds before
                    // passing the message to data.Error.
                    Thread.Sleep(_materialItem.ScanSetting.MaxScanMilliseconds);
                    data.Error(msg);
                }
            }

        }



        /// <summary>
        /// The task's bool result is discarded. An exception thrown during processing marks the
        /// step NG, raises DetectFinished as failed and writes the NG output.
        /// </summary>
        private void RunDetectAsync()
        {
            Task.Run(() =>
            {
                try
                {
                    // Results are computed, the step is marked finished and listeners are notified
                    // before the OK or NG output is queued, so DetectFinished handlers see a
                    // filled Result.
                    ProcessDetectData();
                    IsFinished = true;
                    Result.FinishedTime = DateTime.Now;
                    // Message carries the summary that ProcessDetectData left in LastError.
                    // LastError is replaced by the output summary only after the event.
                    OnDetectFinished(new ProjectDetectFinishedNotificationData
                    {
                        Success = !Result.IsNG,
                        Message = LastError,
                        Result = Result,

                    });
                    //输出结果
                    var ioPort = Result.IsNG ? StepItem.NGPort : StepItem.OKPort;
                    // Exactly one of the two ports is queued: NGPort when Result.IsNG is true,
                    // otherwise OKPort.
                    var isEnqueued = IOMonitorManager.EnqueueOutputIoSignal(ioPort);

                    //显示检测结果通知
                    LastError = $"物料:{SerialNumber},步骤:{StepItem.Index}-{StepItem.Name},3D数据检测完成,检测结果输出IO_{ioPort}:{isEnqueued}";
                    Result.LastError = LastError;
                    LoggerHelper.Info(LastError);
                    MessageCenter.Instance.Info(LastError);

                    return !Result.IsNG;
                }
                catch (Exception e)
                {
                    // Exceptions from ProcessDetectData or from the first DetectFinished handlers
                    // end up here.
                    LastError = $"物料:{SerialNumber},步骤:{StepItem.Index}-{StepItem.Name},3D数据检测出错：{e.Message}";
                    Result.IsNG = true;
                    Result.LastError = LastError;
                    LoggerHelper.Error(LastError, e);
                    MessageCenter.Instance.Error(LastError);
                    IsFinished = true;
                    Result.FinishedTime = DateTime.Now;
                    OnDetectFinished(new ProjectDetectFinishedNotificationData
                    {
                        Success = false,
                        Message = LastError,
                        Result = Result,
                    });
                    IOMonitorManager.EnqueueOutputIoSignal(StepItem.NGPort);
                    return false;
                }
            });
        }
        /// <summary>
        /// 处理检测结果
        /// </summary>
        /// <returns></returns>
        private void ProcessDetectData()
        {
            // Environment.TickCount counts milliseconds, so DetectElapsed is the processing time
            // in ms.
            var tickStart = Environment.TickCount;
            var data = Result.Data3D;
            var scanError = Result.Scan3DError;
            // Example: with BaseCompensationValue 0.05 and ThimbleCompensationValue 0.02, a
            // thimble step adds 0.07 to each raw height and a normal step adds 0.05.
            var baseCompensation = IsThimbleMode
                ? _materialItem.BaseCompensationValue + _materialItem.ThimbleCompensationValue
                : _materialItem.BaseCompensationValue; //顶针模式下用来补偿的值
            // Keys, key points and adjacent pairs all come from the same mode's collections, so
            // the constructor's mode decides every later lookup.
            var keys = IsThimbleMode ? _materialItem.KeyItems[DetectKeyMode.Thimble] : _materialItem.KeyItems[DetectKeyMode.Normal];
            var keyPoints = IsThimbleMode ? _materialItem.KeyPoints[DetectKeyMode.Thimble] : _materialItem.KeyPoints[DetectKeyMode.Normal];
            var adjacentItems = IsThimbleMode ? _materialItem.AdjacentPoints[DetectKeyMode.Thimble] : _materialItem.AdjacentPoints[DetectKeyMode.Normal];

            // With Data3D null both calls are skipped and keyPlaneFactor falls back to the default
            // struct, whose C is 0, so it is reported below and makes the step NG.
            var basePlaneArr = data?.GetBasePlaneHeight(_materialItem.KeyBasePlaneItems);
            var keyPlaneFactor = data?.GetBasePlaneFactors(basePlaneArr) ?? default;
            // A C of 0 (fewer than three base planes with a height) is logged here and makes the
            // step NG below. Processing continues with that factor, and the base-plane loop below
            // indexes basePlaneArr, which is null when Data3D is null.
            if (keyPlaneFactor.C == 0)//如果获取的因子为0，那么可能出现除0异常
            {
                var error = $"物料:{SerialNumber},步骤:{StepItem.Index}-{StepItem.Name},3D数据基准面预算因子获取异常:{keyPlaneFactor}";
                LoggerHelper.Error(error);
                MessageCenter.Instance.Error(error);
            }


            Result.KeyPlaneFactor = keyPlaneFactor;

            // basePlaneArr is read by the same index as KeyBasePlaneItems, so the loop relies on
            // one entry per base plane item.
            for (var i = 0; i < _materialItem.KeyBasePlaneItems.Count; i++)
            {
                var basePlane = _materialItem.KeyBasePlaneItems[i];

                var z = basePlaneArr[i];
                var basePlaneResult = new KeyBasePlaneResult(basePlane)
                {
                    ZValue = z.Z
                };
                Result.BasePlanes.Add(basePlaneResult);
            }

            // Keyed by point Id. A second point with the same Id replaces the first, and only the
            // last one reaches Result.KeyPoints and the adjacent-pair lookup.
            var keyPointResults = new Dictionary<string, KeyPointResult>();
            foreach (var keyPoint in keyPoints)
            {
                var keyPointResult = new KeyPointResult(keyPoint);
                // With scanError set, the heights are substitutes from GetKeyPointErrorHeight
                // rather than measurements. Index 0 becomes the judged height and index 1 is
                // stored unchanged as LmiZValue.
                var heights = GetKeyPointHeight(keyPlaneFactor, keyPoint, scanError);
                // -999 is kept as a sentinel and bypasses the compensation and tolerance offset.
                // Every other raw height h becomes GetOffsetValue(h + baseCompensation), or
                // h + baseCompensation for a point without a tolerance.
                keyPointResult.ZValue = heights[0] == Base3DScanData.ZErrorValue ? heights[0] : keyPoint.Tolerance?.GetOffsetValue(heights[0] + baseCompensation) ?? heights[0] + baseCompensation;
                keyPointResult.LmiZValue = heights[1];
                keyPointResult.IsNG = keyPoint.Tolerance?.IsNG(keyPointResult.ZValue) ?? true; //如果公差范围为null默认NG

                keyPointResults[keyPoint.Id] = keyPointResult;
            }
            Result.KeyPoints.AddRange(keyPointResults.Values);

            if (!IsThimbleMode)//顶针模式下实际是没有距离检测的。为了兼容性方法设计，这边也进行判断
            {
                foreach (var adjacentItem in adjacentItems)
                {
                    // Pairs whose start or end Id has no result are skipped with no log and no NG.
                    if (keyPointResults.TryGetValue(adjacentItem.StartPointId, out var startResult) &&
                       keyPointResults.TryGetValue(adjacentItem.EndPointId, out var endResult))
                    {
                        var result = new KeyAdjacentPointResult(startResult.Location, endResult.Location);
                        result.KeyId = adjacentItem.KeyId;
                        result.Type = adjacentItem.Tolerance?.Type ?? default;
                        // Example: start 0.30 and end 0.42 give 0.12, which is then offset by the
                        // tolerance when one is set. Without a tolerance, Type stays the enum
                        // default and the pair is NG.
                        result.Value = adjacentItem.Tolerance?.GetOffsetValue(Math.Abs(startResult.ZValue - endResult.ZValue)) ?? Math.Abs(startResult.ZValue - endResult.ZValue); //高度差只用于判断差，没有方向
                        // The key names are looked up only for the display name. A missing key
                        // leaves that part empty before the hash sign.
                        var targetKey = keys.FirstOrDefault(x => x.Id == startResult.KeyId);
                        var endKey = keys.FirstOrDefault(x => x.Id == endResult.KeyId);
                        result.Name = $"{targetKey?.Name}#{startResult.Name} - {endKey?.Name}#{endResult.Name}";
                        result.IsNG = adjacentItem.Tolerance?.IsNG(result.Value) ?? true; //如果公差范围为null默认NG

                        Result.KeyAdjacent.Add(result);
                    }
                }
            }
            // Runs after Result.KeyPoints is filled, because GenerateKeySlants reads the points
            // from there. Each call appends one KeyResult to Result.Keys.
            foreach (var key in keys)
            {
                GenerateKeySlants(key);
            }

            // Overall NG comes from a scan error (whose substitute heights are not measured), a
            // missing base plane (heights divided by C = 0) and the per-key results. Each key
            // already includes its own points' NG and tilt NG. Adjacent-pair NG and base-plane
            // values do not affect this flag.
            Result.IsNG = scanError || keyPlaneFactor.C == 0 || Result.Keys.Any(x => x.IsNG);
            Result.DetectElapsed = Environment.TickCount - tickStart;
            LastError = $"物料:{SerialNumber},步骤:{StepItem.Index}-{StepItem.Name},3D数据检测完成,NG:{Result.IsNG},耗时:{Result.DetectElapsed} ms";
            Result.LastError = LastError;
            LoggerHelper.Info(LastError);
            MessageCenter.Instance.Info(LastError);
        }

        /// <summary>
        /// 构造键内倾斜数据
        /// </summary>
        /// <param name="keyItem"></param>
        /// <returns></returns>
        private void GenerateKeySlants(KeyItem keyItem)
        {
            // Builds one KeyResult. It picks the tilt and distance types that apply to the key,
            // pairs two of the key's points for each, judges their signed height difference and
            // derives the key's NG from its points and tilts.
            var keyResult = new KeyResult(keyItem);


            var toleranceTypes = new List<ToleranceType>();
            // Space keys get four tilt types regardless of mode. Other keys get only the two
            // distance types in thimble mode and six types otherwise.
            if (keyItem.IsSpace())
            {
                toleranceTypes.AddRange(new[]
                {
                    ToleranceType.InKeySlantXUp,
                    ToleranceType.InKeySlantXDown,
                    ToleranceType.InKeySlantYLeft,
                    ToleranceType.InKeySlantYRight
                });
            }
            else
            {
                if (IsThimbleMode)
                {
                    toleranceTypes.AddRange(new[]
                    {
                        ToleranceType.DistanceX,
                        ToleranceType.DistanceY,
                    });
                }
                else
                {
                    toleranceTypes.AddRange(new[]
       {
                        ToleranceType.InKeySlantLeft2Right,
                         ToleranceType.InKeySlantUp2Down,
                        ToleranceType.InKeySlantLeftUp2RightDown,
                        ToleranceType.InKeySlantRightUp2LeftDown,
                        ToleranceType.DistanceX,
                        ToleranceType.DistanceY,
                    });
                }
            }


            // tilts is indexed like toleranceTypes. Slots whose points are missing stay null and
            // are dropped when Tilts is assigned.
            var tilts = new KeyAdjacentPointResult[toleranceTypes.Count];
            // Ordering by Name makes the FirstOrDefault picks below deterministic when more than
            // one of the key's points has the same location type.
            var keyPoints = Result.KeyPoints.Where(x => x.KeyId == keyItem.Id).OrderBy(o => o.Name).ToArray();

            // The editor makes a key's points at its corners, and a space key's also at the middle
            // of its upper and lower edges: the pairs below take the lower-left corner as the left
            // point, the upper-right as the right, the upper-left as the upper and the lower-right
            // as the lower one, and the space key's edge middles as its two extra points.
            var errorMsg = string.Empty;
            for (var index = 0; index < toleranceTypes.Count; index++)
            {
                var toleranceType = toleranceTypes[index];
                KeyPointResult start = null, end = null;
                // The dictionary indexer throws KeyNotFoundException for a type the mode's ranges
                // lack. RunDetectAsync's catch then reports the whole step as NG.
                var standard = _toleranceRanges[toleranceType];
                switch (toleranceType)
                {
                    //左右侧两个检测点的高度差（ZL - ZR）
                    case ToleranceType.DistanceX:
                        start = keyPoints.FirstOrDefault(x => x.LocationType == PointLocation.KeyDownLeft);
                        end = keyPoints.FirstOrDefault(x => x.LocationType == PointLocation.KeyTopRight);
                        break;
                    //上下侧两个检测点的高度差（ZU - ZD）
                    case ToleranceType.DistanceY:
                        start = keyPoints.FirstOrDefault(x => x.LocationType == PointLocation.KeyTopLeft);
                        end = keyPoints.FirstOrDefault(x => x.LocationType == PointLocation.KeyDownRight);
                        break;
                    //键内倾斜（X轴方向）
                    case ToleranceType.InKeySlantLeft2Right:
                        start = keyPoints.FirstOrDefault(x => x.LocationType == PointLocation.KeyDownLeft);
                        end = keyPoints.FirstOrDefault(x => x.LocationType == PointLocation.KeyDownRight);
                        break;
                    //键内倾斜（Y轴方向）
                    case ToleranceType.InKeySlantUp2Down:
                        start = keyPoints.FirstOrDefault(x => x.LocationType == PointLocation.KeyDownLeft);
                        end = keyPoints.FirstOrDefault(x => x.LocationType == PointLocation.KeyTopLeft);
                        break;
                    //键内倾斜（对角X轴方向）
                    case ToleranceType.InKeySlantLeftUp2RightDown:
                        start = keyPoints.FirstOrDefault(x => x.LocationType == PointLocation.KeyTopRight);
                        end = keyPoints.FirstOrDefault(x => x.LocationType == PointLocation.KeyDownRight);
                        break;
                    //键内倾斜（对角Y轴方向）
                    case ToleranceType.InKeySlantRightUp2LeftDown:
                        start = keyPoints.FirstOrDefault(x => x.LocationType == PointLocation.KeyTopRight);
                        end = keyPoints.FirstOrDefault(x => x.LocationType == PointLocation.KeyTopLeft);
                        break;
                    //空格键（X轴向上）
                    case ToleranceType.InKeySlantXUp:
                        start = keyPoints.FirstOrDefault(x => x.LocationType == PointLocation.KeyDownLeft);
                        end = keyPoints.FirstOrDefault(x => x.LocationType == PointLocation.KeyUp);
                        break;
                    //空格键（X轴向下）
                    case ToleranceType.InKeySlantXDown:
                        start = keyPoints.FirstOrDefault(x => x.LocationType == PointLocation.KeyTopRight);
                        end = keyPoints.FirstOrDefault(x => x.LocationType == PointLocation.KeyUp);
                        break;
                    //空格键（Y轴向左）
                    case ToleranceType.InKeySlantYLeft:
                        start = keyPoints.FirstOrDefault(x => x.LocationType == PointLocation.KeyTopLeft);
                        end = keyPoints.FirstOrDefault(x => x.LocationType == PointLocation.KeyDown);
                        break;
                    //空格键（Y轴向右）
                    case ToleranceType.InKeySlantYRight:
                        start = keyPoints.FirstOrDefault(x => x.LocationType == PointLocation.KeyDownRight);
                        end = keyPoints.FirstOrDefault(x => x.LocationType == PointLocation.KeyDown);
                        break;
                }

                string name = $"{keyItem.Name}#{toleranceType.GetDescription()}";
                // A missing point leaves that tilt out of Tilts and does not make the key NG. In
                // thimble mode it is not even logged.
                if (start == null || end == null)
                {
                    if (!IsThimbleMode)
                    {
                        errorMsg = $"键内倾斜:{name},检测失败，未找到对应的测量点";
                        MessageCenter.Instance.Error(errorMsg);
                        LoggerHelper.Error(errorMsg);
                    }
                }
                else
                {
                    // Unlike adjacent pairs, the value is signed: start 0.40 and end 0.35 give
                    // 0.05, the reverse gives -0.05, and that sign reaches the tolerance check.
                    var data = new KeyAdjacentPointResult
                    {
                        Name = name,
                        KeyId = keyItem.Id,
                        Type = toleranceType,
                        Start = start.Location,
                        End = end.Location,
                        Value = start.ZValue - end.ZValue
                    };
                    // A range whose Standard is null counts as unset. The tilt is still kept in
                    // Tilts and marked NG.
                    if (standard?.Standard == null)
                    {
                        errorMsg = $"键内倾斜:{data.Name},检测失败，未设置上下限";
                        MessageCenter.Instance.Error(errorMsg);
                        LoggerHelper.Error(errorMsg);
                        data.IsNG = true; //如果公差范围为null默认NG
                    }
                    else
                    {
                        data.IsNG = standard.IsNG(data.Value);
                    }


                    tilts[index] = data;
                }
            }

            keyResult.Tilts = tilts.Where(x => x != null).ToArray();
            // The average covers all of the key's points, including any carrying the -999 error
            // value, and is 0 for a key without points.
            keyResult.ZAverage = keyPoints.Length == 0 ? 0 : keyPoints.Average(x => x.ZValue);
            keyResult.IsTiltNG = keyResult.Tilts.Any(x => x != null && x.IsNG);
            // A key is NG when any of its points or any kept tilt is NG. Tilts dropped for missing
            // points do not count.
            keyResult.IsNG = keyPoints.Any(x => x.IsNG) || keyResult.IsTiltNG;

            Result.Keys.Add(keyResult);
        }
        [Obsolete("使用 GenerateKeySlants替换", true)]
        private void GenerateKeySlants_Old(KeyItem keyItem)
        {
        }

        /// <summary>
        /// 临时随机高度
        /// </summary>
        private static readonly Random rd = new Random((int)DateTime.Now.Ticks);

        /// <summary>
        /// 获取指定检测点高度
        /// </summary>
        /// <param name="planeFactor"></param>
        /// <param name="keyPointItem"></param>
        /// <param name="isErrorData"></param>
        /// <returns></returns>
        private float[] GetKeyPointHeight(Data3dPlaneFactorStruct planeFactor, KeyPointItem keyPointItem, bool isErrorData = false)
        {
            // With isErrorData false, the heights are read from the current Result.Data3D using
            // planeFactor and the point's location and radius. With it true, the scan data is not
            // read at all.
            return isErrorData ? GetKeyPointErrorHeight() : Result.Data3D.GetZHeight(planeFactor, keyPointItem.Location, keyPointItem.Radius);
        }
        /// <summary>
        /// 获取扫描出错的高度
        /// </summary>
        /// <returns></returns>
        private float[] GetKeyPointErrorHeight()
        {
            // Each value lies between 0 and 1.5 and is rounded to four decimals by formatting with
            // f4 and parsing back; for example, 0.73619 becomes 0.7362.
            var s = rd.NextFloat(0, 1.5f).ToString("f4");
            var s2 = rd.NextFloat(0, 1.5f).ToString("f4");
            return new float[] { float.Parse(s), float.Parse(s2) };
        }

        [Obsolete("使用ScanDataAsync替换")]
        private bool ScanDataSync()
        {
            return true;
        }


        /// <summary>
        /// Called by the scan data object when acquisition ends. It records the data, raises
        /// Scan3DFinished, then starts detection on a worker thread without waiting.
        /// </summary>
        private void OnScanDataFinished(Base3DScanData data)
        {
            LastError = $"物料:{SerialNumber},步骤:{StepItem.Index}-{StepItem.Name},3D数据扫描完成,耗时:{data.ScanElapsed}ms";

            MessageCenter.Instance.Info(LastError);
            LoggerHelper.Info(LastError);

            // Setting IsScan3D makes a later Cancel call return at once, so cancelling no longer
            // interrupts this step. The delivered object then replaces Result.Data3D, and
            // ProcessDetectData reads heights from it.
            IsScan3D = true;
            Result.Scan3DElapsed = data?.ScanElapsed ?? 0;
            Result.Data3D = data;
            OnScan3DFinished(new ProjectScanFinishedNotificationData
            {
                Success = true,
                Message = LastError,
                Result = Result,
                SerialNumber = SerialNumber,
                StepItem = StepItem,
            });

            //进行检测
            RunDetectAsync();

        }
        /// <summary>
        /// Treats a failed acquisition like a finished one. It raises Scan3DFinished with Success
        /// false and still runs detection, so the step still ends with DetectFinished and an output
        /// port.
        /// </summary>
        private void OnScanDataError(Base3DScanData data, string error)
        {
            LastError = $"物料:{SerialNumber},步骤:{StepItem.Index}-{StepItem.Name},3D数据扫描失败:{error}";

            MessageCenter.Instance.Error(LastError);
            LoggerHelper.Error(LastError);

            IsScan3D = true;
            Result.Scan3DElapsed = data?.ScanElapsed ?? 0;
            Result.Data3D = data;
            // ProcessDetectData later assigns Result.IsNG again from Scan3DError, the plane factor
            // and the key results.
            Result.IsNG = true;
            Result.LastError = LastError;
            OnScan3DFinished(new ProjectScanFinishedNotificationData
            {
                Success = false,
                Message = LastError,
                Result = Result,
                SerialNumber = SerialNumber,
                StepItem = StepItem,
            });

            //进行检测
            RunDetectAsync();
        }

        /// <summary>
        /// Handles a scan cancelled by the data object. It marks the step cancelled and not NG,
        /// raises no event and starts no detection, so no output port is queued.
        /// </summary>
        private void OnScanDataCancel(Base3DScanData data)
        {

            LastError = $"物料:{SerialNumber},步骤:{StepItem.Index}-{StepItem.Name},3D数据扫描自动取消";
            MessageCenter.Instance.Warn(LastError);
            LoggerHelper.Warn(LastError);

            IsFinished = false;
            IsCancelExcute = true;
            IsScan3D = false;
            Result.IsNG = false;
            Result.Data3D = data;
            Result.LastError = LastError;
        }



        /// <summary>
        /// Both events are raised synchronously on the calling thread, so a slow handler delays the
        /// rest of the calling method.
        /// </summary>
        protected virtual void OnScan3DFinished(ProjectScanFinishedNotificationData e)
        {
            Scan3DFinished?.Invoke(this, e);
        }
        protected virtual void OnDetectFinished(ProjectDetectFinishedNotificationData e)
        {
            DetectFinished?.Invoke(this, e);
        }

        /// <summary>
        /// Disposes Result and the semaphore. A later RunAsync or RunTestAsync call then throws
        /// ObjectDisposedException from the semaphore's Wait.
        /// </summary>
        public void Dispose()
        {
            Result?.Dispose();
            _semaphoreSlim?.Dispose();
        }
    }
}
