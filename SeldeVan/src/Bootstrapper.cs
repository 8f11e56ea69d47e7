/*
 * Runs the detection line through static state and handlers. Init subscribes to IO signals and
 * keyboard serial-number input and builds the table that maps each IO event type to a handler.
 * Start needs a loaded material and starts IO monitoring and the 3D scanner; Stop and UnInit take
 * this down. Once started, a feed signal creates a ProjectDetection and appends it to
 * DetectionInProcess, a 3D scan signal runs a step on the oldest queued part, and a reset signal
 * moves that part to DetectionFinishedProcess and counts it in YieldStatistics. Start, stop, alarm
 * and emergency signals switch IsDetecting and the tower lights, and a feed is refused unless
 * detecting with no alarm or emergency stop. RunRecheck replays one step from a saved 3D data
 * file, outside the line queues.
 */
using Keyboard.Core;
using Keyboard.Core.Message;
using Keyboard.Core.Notification;
using SeldeVan._3D;
using SeldeVan.Common;
using SeldeVan.Detect;
using SeldeVan.IO;
using SeldeVan.Material;
using SeldeVan.Notification;
using SeldeVan.Scan3D;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace SeldeVan
{
    public class Bootstrapper
    {
        /// <summary>
        /// Filled by Init and read by OnIoSignalTrigger. Dispatch waits for IsStarted, which only
        /// Start sets, and Start calls Init first when needed, so the table exists before any
        /// lookup.
        /// </summary>
        private static Dictionary<IOPortEventType, Action<IOPortTriggerEventArgs>> _ioSignalActions;
        /// <summary>
        /// Created fresh by InitDetectConfig on each Start and cancelled by Stop. It is null until
        /// the first Start, which is why Stop cancels through a null check.
        /// </summary>
        private static CancellationTokenSource _cancellationToken;
        /// <summary>
        /// Last serial counter value handed out. It is changed only by ResetSequence and, under
        /// _lockSequence, by TryGetSerialNumber.
        /// </summary>
        private static long _currentSequence = 0;
        private static readonly object _lockSequence = new object();
        /// <summary>
        /// Makes each feed's create, enqueue and start one step, so two feed signals cannot
        /// interleave parts in DetectionInProcess.
        /// </summary>
        private static readonly object _enqueueDetectItemLocker = new object();

        /// <summary>
        /// True only while IOMonitorManager.Start has succeeded. IO events are ignored while it is
        /// false.
        /// </summary>
        public static bool IsStarted { get; private set; } = false;
        public static bool IsInited { get; private set; } = false;
        /// <summary>
        /// Separate from IsStarted: a started line can be paused by the stop signal or an emergency
        /// stop, and feeds are accepted only while this is true.
        /// </summary>
        public static bool IsDetecting { get; private set; } = false;
        /// <summary>
        /// Last serial number received from keyboard input. It is used only when SN checking is on
        /// and is emptied after each part finishes, so each part needs a new scan.
        /// </summary>
        public static string CurrentSerialNumber { get; private set; }

        public static Statistics YieldStatistics = new Statistics();
        public static bool IsEmergencyStop { get; set; }
        /// <summary>
        /// True while any alarm port last reported its active level. Every port's state is kept in
        /// _ioAlarmStates.
        /// </summary>
        public static bool IsAlarm => _ioAlarmStates.Any(x => x.Value);

        public static string LastError { get; set; }

        ///正在检测过程
        public static ConcurrentQueue<ProjectDetection> DetectionInProcess = new ConcurrentQueue<ProjectDetection>();

        ///已完成过程
        public static ConcurrentQueue<ProjectDetection> DetectionFinishedProcess = new ConcurrentQueue<ProjectDetection>();

        ///复检完成过程
        public static ConcurrentQueue<DetectStepItem> RecheckFinishedProcess = new ConcurrentQueue<DetectStepItem>();

        /// <summary>
        /// With reset false a second call does nothing. With reset true every step runs again,
        /// including the event subscriptions and the scanner init. IsInited is set before the work,
        /// so a call made during this one returns at once.
        /// </summary>
        public static bool Init(bool reset = false)
        {
            if (IsInited && !reset)
                return true;
            IsInited = true;
            // In local sequence mode this returns early while no material is loaded, so the
            // counter stays 0 until Start runs it again through Clear.
            ResetSequence();
            ResetStatistics();
            ClearDetectionInProcess();
            ClearDetectionFinishedProcess();
            // Both subscriptions are removed by UnInit. IO events arriving before Start are
            // dropped by the IsStarted guard in OnIoSignalTrigger.
            IOMonitorManager.IoSignalTrigger += OnIoSignalTrigger;
            KeyboardInputMonitor.Instance.ReceiveFinished += OnSnReceiveFinished;

            DiskUsageMonitor.Instance.Init();
            // The returned task is not awaited, so Init returns before the scanner has finished
            // starting.
            LMI3DManager.Instance.InitAsync(AppConfig.Instance.LmiListenIP);
            // Every event type gets a handler here. A type missing from this table is logged and
            // ignored by OnIoSignalTrigger.
            _ioSignalActions = new Dictionary<IOPortEventType, Action<IOPortTriggerEventArgs>>
            {
                {IOPortEventType.Feed,OnIoTriggerFeed},
                { IOPortEventType.Scan3D,OnIoTrigger3DScan},
                { IOPortEventType.Start, OnIoTriggerStart},
                { IOPortEventType.Stop, OnIoTriggerStop},
                { IOPortEventType.Alarm, OnIoTriggerAlarm},
                { IOPortEventType.Reset, OnIoTriggerReset},
                { IOPortEventType.Emergency, OnIoTriggerEmergency},
                {IOPortEventType.ChangeSetting,OnIoTriggerChangeProject },
                { IOPortEventType.Camera, OnIoTriggerCamera},
                { IOPortEventType.Ping, OnIoTriggerPing},
                { IOPortEventType.Other, OnIoTriggerOther},
            };
            return true;
        }

        /// <summary>
        /// Unsubscribes first so no new IO or keyboard event arrives while the devices and queues
        /// are being released. It then ends with Stop, which does nothing if the line was never
        /// started.
        /// </summary>
        public static void UnInit()
        {
            IsInited = false;
            IOMonitorManager.IoSignalTrigger -= OnIoSignalTrigger;
            KeyboardInputMonitor.Instance.ReceiveFinished -= OnSnReceiveFinished;
            IOMonitorManager.Stop();
            IOMonitorManager.IoController?.UnInit();
            ImageSaveQueue.UnInit();
            DiskUsageMonitor.Instance.UnInit();
            LMI3DManager.Instance.UnInit();
            Stop();
        }

        /// <summary>
        /// The material check comes before the IsStarted check, so Start fails with LastError set
        /// whenever no material is loaded, even on a running line. Clear runs before IO monitoring
        /// starts, so a restarted line begins with empty queues, zeroed statistics and a freshly
        /// read serial counter.
        /// </summary>
        public static bool Start()
        {
            if (MaterialManager.Current == null)
            {
                LastError = "未加载物料配置信息，启动失败!";
                return false;
            }
            if (IsStarted)
                return true;
            if (!IsInited)
                Init();
            Clear();
            var result = IOMonitorManager.Start();
            // IsStarted comes only from the IO monitor's start result. The started event, the soft
            // start trigger and the scanner run mode all depend on it being true.
            IsStarted = result;

            OnDetectStartedHandler();
            InitDetectConfig();
            // Needs the cancellation source from InitDetectConfig and IsStarted, so it must follow
            // both.
            AutoTriggerStartIoPort();
            MessageCenter.Instance.Send($"启动检测{(IsStarted ? "成功" : "失败")}",
                IsStarted ? MessageType.Success : MessageType.Error,
                MessageMode.Global | MessageMode.Status);
            if (IsStarted)
            {
                ClearRecheckFinishedProcess();

                NotifyStatistics();

                // Run mode follows IsStarted, which is true here. The scanner is initialised a
                // second time after Init's asynchronous call.
                LMI3DManager.Instance.IsRunMode = IsStarted;
                LMI3DManager.Instance.Init(AppConfig.Instance.LmiListenIP);
            }
            return IsStarted;
        }

        /// <summary>
        /// IsStarted is cleared before OnDetectStopHandler because that method raises
        /// DetectStopHandler only when IsStarted is false. Unlike Clear, one finished part is kept,
        /// so GetLastProjectDetection still returns the latest result after stopping.
        /// </summary>
        public static void Stop()
        {
            if (!IsStarted)
                return;
            IsStarted = false;
            IsDetecting = false;
            IsEmergencyStop = false;
            OnDetectStopHandler();
            _cancellationToken?.Cancel();
            IOMonitorManager.Stop();
            ClearDetectionInProcess();
            ClearDetectionFinishedProcess(1);
            // Clearing the alarm states makes IsAlarm false, so the next Start is not blocked by
            // alarms reported before the stop.
            _ioAlarmStates.Clear();
            LMI3DManager.Instance.Stop();
            MessageCenter.Instance.Info($"停止检测", MessageMode.Global | MessageMode.Status);
        }

        /// <summary>
        /// Empties every queue with nothing left and restarts the counter and statistics. It
        /// publishes statistics without a detection, so the notification carries no serial number
        /// or NG flag.
        /// </summary>
        public static void Clear()
        {
            ClearDetectionInProcess();
            ClearDetectionFinishedProcess(0);
            ClearRecheckFinishedProcess(0);

            ResetSequence();
            ResetStatistics();
            NotifyStatistics();
        }

        private static void ResetStatistics()
        {
            YieldStatistics.Reset();
        }

        #region 初始化检测信息

        private static void InitDetectConfig()
        {
            _cancellationToken = new CancellationTokenSource();
        }

        #endregion 初始化检测信息

        #region 通知处理过程

        /// <summary>
        /// Always publishes the shared YieldStatistics object. When a part is passed, its serial
        /// number and NG result are added so subscribers can tell which part changed the counts.
        /// </summary>
        public static void NotifyStatistics(ProjectDetection projectDetection = null)
        {
            DetectStatisticsEventNotificationData notificationData = new DetectStatisticsEventNotificationData { Data = YieldStatistics };
            if (projectDetection != null)
            {
                notificationData.SerialNumber = projectDetection.SerialNumber;
                notificationData.IsNG = projectDetection.IsNG;
            }
            EventNotificationCenter.Publish(notificationData);
        }

        /// <summary>
        /// Only queues a request for DiskUsageMonitor, which receives the result folder, the days
        /// to keep results, the disk usage percent and the minimum number of results to keep.
        /// Nothing is queued while no material is loaded or its result folder is empty.
        /// </summary>
        public static void ClearDiskUsage()
        {
            if (string.IsNullOrEmpty(MaterialManager.Current?.ResultRootFolder))
                return;
            DiskUsageMonitor.Instance.Enqueue(new DiskCheckParam(
                MaterialManager.Current.ResultRootFolder,
                AppConfig.Instance.SavedResultKeepDays,
                AppConfig.Instance.DiskUsagePercent,
                AppConfig.Instance.SavedResultMinNumber));
        }

        #endregion 通知处理过程

        #region 处理方法

        /// <summary>
        /// 重置序列号
        /// </summary>
        private static void ResetSequence()
        {
            // Outside local mode the counter is built from the current time: two-digit year,
            // month, day, hour and minute, followed by five zeros. This gives a 15-digit number,
            // and the first part fed in that minute gets the value ending in 00001.
            if (!AppConfig.Instance.SaveSequenceLocal)
            {
                _currentSequence = Convert.ToInt64($"{DateTime.Now:yyMMddHHmm00000}");
            }
            else
            {
                _currentSequence = 0;
                // The main window's Init runs before a material is loaded; Start reads the file.
                if (MaterialManager.Current == null)
                    return;
                var exchangeFilePath = Path.Combine(FileDirectory.SavedDetectResultFolder, MaterialManager.Current.Name, "Sequence.txt");
                // A missing file, text that is not a whole number, or a stored 0 all leave the
                // counter at 0.
                if (File.Exists(exchangeFilePath))
                {
                    var fileContent = File.ReadAllText(exchangeFilePath);
                    if (long.TryParse(fileContent, out var result))
                    {
                        _currentSequence = result;
                    }
                }

                // Writes the file for a new material, so the next feed finds Sequence.txt present.
                if (_currentSequence == 0)
                {
                    SaveSequence();
                }
            }
        }

        /// <summary>
        /// Uses MaterialManager.Current without a null check. Callers reach it only after a
        /// material is loaded: TryGetSerialNumber reads the material first, and ResetSequence
        /// returns earlier without one.
        /// </summary>
        private static void SaveSequence()
        {
            if (!AppConfig.Instance.SaveSequenceLocal)
                return;

            var directoryPath = Path.Combine(FileDirectory.SavedDetectResultFolder, MaterialManager.Current.Name);
            if (!Directory.Exists(directoryPath))
                Directory.CreateDirectory(directoryPath);
            var fileName = Path.Combine(directoryPath, "Sequence.txt");
            File.WriteAllText(fileName, _currentSequence.ToString());
        }

        /// <summary>
        /// Returns false when SN checking is on and the scanned number is empty or fails
        /// validation; LastError then holds the checker's error. With checking off the counter
        /// always advances and is saved before the number is built, so a number is not handed out
        /// twice after a restart.
        /// </summary>
        private static bool TryGetSerialNumber(out string serialNumber)
        {
            lock (_lockSequence)
            {
                if (MaterialManager.Current.SnCheck.EnableSNCheck)
                {
                    serialNumber = CurrentSerialNumber;
                    if (!MaterialManager.Current.SnCheck.Validate(serialNumber))
                    {
                        LastError = MaterialManager.Current.SnCheck.LastError;
                        MessageCenter.Instance.Error(LastError, MessageMode.Global | MessageMode.Volatile);
                        LoggerHelper.Error(LastError);
                        return false;
                    }
                }
                else
                {
                    // The counter advances under _lockSequence, so simultaneous callers get
                    // distinct numbers. Example: in local mode, a stored 41 becomes 42, the file
                    // is rewritten with 42, and the number is the prefix followed by 00000042.
                    _currentSequence++;
                    SaveSequence();
                    // PadLeft only widens short values; a counter with more than 8 digits is used
                    // at its full length. The time-based 15-digit counter is used unpadded.
                    var number = AppConfig.Instance.SaveSequenceLocal ? _currentSequence.ToString().PadLeft(8, '0') : _currentSequence.ToString();
                    serialNumber = AppConfig.Instance.DetectSerialNumberPrefix + number;
                }

                return !string.IsNullOrEmpty(serialNumber);
            }
        }

        /// <summary>
        /// Disposes each queued part as it is taken out. Another thread may dequeue between the
        /// count check and TryDequeue, so a failed dequeue simply loops again.
        /// </summary>
        private static void ClearDetectionInProcess()
        {
            while (DetectionInProcess.Count > 0)
            {
                if (DetectionInProcess.TryDequeue(out var detection))
                {
                    detection?.Dispose();
                }
            }
            // The SN input paused by a dropped part's feed is taken up again.
            KeyboardInputMonitor.Instance.ReStart();
        }

        /// <summary>
        /// Dequeues the oldest parts until leaveCount remain. Example: 5 finished parts with
        /// leaveCount 1 dispose the four oldest and keep the newest. A disk-usage check is queued
        /// on every call, even when nothing was removed.
        /// </summary>
        public static void ClearDetectionFinishedProcess(int leaveCount = 0)
        {
            int clearCount = 0;
            while (DetectionFinishedProcess.Count > leaveCount)
            {
                if (DetectionFinishedProcess.TryDequeue(out var detection))
                {
                    detection?.Dispose();
                    clearCount += 1;
                }
            }

            // Forces a collection only when parts were actually disposed, so calls that remove
            // nothing cost no collection.
            if (clearCount > 0)
            {
                //回收垃圾
                GC.Collect();
            }
            ClearDiskUsage();
        }

        /// <summary>
        /// Same oldest-first trimming as ClearDetectionFinishedProcess, but with no disk-usage
        /// check.
        /// </summary>
        public static void ClearRecheckFinishedProcess(int leaveCount = 0)
        {
            int clearCount = 0;
            while (RecheckFinishedProcess.Count > leaveCount)
            {
                if (RecheckFinishedProcess.TryDequeue(out var detection))
                {
                    detection?.Dispose();

                    clearCount++;
                }
            }

            if (clearCount > 0)
                GC.Collect();
        }

        /// <summary>
        /// The queue is FIFO, so its last element is the most recently finished part. The result is
        /// null when the queue is empty.
        /// </summary>
        public static ProjectDetection GetLastProjectDetection()
        {
            return DetectionFinishedProcess.LastOrDefault();
        }

        /// <summary>
        /// Parts still in process are searched before finished ones, so a number present in both
        /// queues returns the in-process part. If neither queue has it, the result is null.
        /// </summary>
        public static ProjectDetection GetProjectDetection(string serialNumber)
        {
            return DetectionInProcess.FirstOrDefault(x => x.SerialNumber == serialNumber)
                   ?? DetectionFinishedProcess.FirstOrDefault(x => x.SerialNumber == serialNumber);
        }

        /// <summary>
        /// Uses the current material's step definitions, so a data file must belong to the loaded
        /// material. The result is never put into the line queues or the yield statistics.
        /// </summary>
        public static async Task<OperationResult> RunRecheck(string lmi3dFileName)
        {
            OperationResult result = new OperationResult { Success = false };
            // Only the base name is matched, so the folder and the extension of the chosen file do
            // not affect which step is found.
            string scan3dDataFileName = Path.GetFileNameWithoutExtension(lmi3dFileName);
            // A match needs the file name's part before the first "_" to be "lmi" plus the step
            // index, so "lmi12_200_150" matches step 12 and not step 1.
            var stepItem = MaterialManager.Current.DetectItems.FirstOrDefault(x => scan3dDataFileName.Split('_')[0] == $"{LMI3DData.LmiDataNamePrefix}{x.Index}");
            if (stepItem == null)
            {
                result.Success = false;
                result.Message = "选择的Lmi 3D数据不合法，未找到对应的检测步骤:" + scan3dDataFileName;
                return result;
            }

            // The serial number is FJ- plus a timestamp down to seconds, so two rechecks started
            // in the same second share a number.
            DetectStepItem detectItem = new DetectStepItem(MaterialManager.Current, $"FJ-{DateTime.Now:yyyyMMddHHmmss}", stepItem, DetectKeyMode.Normal);

            detectItem.DetectFinished += (object o, ProjectDetectFinishedNotificationData data) =>
             EventNotificationCenter.Publish(data);
            // Success comes from the step run itself, and the step's LastError is returned as the
            // message even when the run succeeds.
            result.Success = await detectItem.RunTestAsync(lmi3dFileName);
            result.Message = detectItem.LastError;
            RecheckFinishedProcess.Enqueue(detectItem);
            // Keeps only the recheck just run; earlier ones are disposed.
            ClearRecheckFinishedProcess(1);
            return result;
        }

        #endregion 处理方法

        #region 触发IO相关方法-软触发

        /// <summary>
        /// 检测开始事件
        /// </summary>
        public static event EventHandler DetectStartedHandler;

        /// <summary>
        /// 检测停止事件
        /// </summary>
        public static event EventHandler DetectStopHandler;

        /// <summary>
        /// 检测开启－处理事件
        /// </summary>
        private static void OnDetectStartedHandler()
        {
            // Raised only when the IO monitor started, so a failed Start raises neither event.
            if (IsStarted)
                DetectStartedHandler?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>
        /// 检测停止－处理事件
        /// </summary>
        private static void OnDetectStopHandler()
        {
            if (!IsStarted)
                DetectStopHandler?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>
        /// 创建检测项
        /// </summary>
        /// <returns></returns>
        private static ProjectDetection ProduceDetectItem()
        {
            // Errors thrown while building the part are turned into a null result with LastError
            // set, so EnqueueDetectItem reports them through one path.
            try
            {
                if (!TryGetSerialNumber(out var serialNumber))
                {
                    return null;
                }
                return new ProjectDetection(MaterialManager.Current, serialNumber);
            }
            catch (Exception ex)
            {
                LastError = "物料创建出错:" + ex.Message;
                LoggerHelper.Error(LastError);
                return null;
            }
        }

        /// <summary>
        /// 放入检测项
        /// </summary>
        /// <returns></returns>
        private static bool EnqueueDetectItem(bool isRecoup = false)
        {
            var actionName = isRecoup ? "自动补料" : "进料";
            try
            {
                lock (_enqueueDetectItemLocker)
                {
                    int startTickCount = Environment.TickCount;
                    var detectItem = ProduceDetectItem();
                    string msg = string.Empty;
                    if (detectItem == null)
                    {
                        msg = actionName + "出错," + LastError;
                        LoggerHelper.Error(msg);
                        MessageCenter.Instance.Error(msg, MessageMode.Global | MessageMode.Status);
                        return false;
                    }

                    // The part is queued before it is started, so a 3D scan signal arriving during
                    // the start already finds it with TryPeek.
                    DetectionInProcess.Enqueue(detectItem);
                    StartDetection(detectItem);
                    // TickCount difference in milliseconds covers creating, queueing and starting
                    // the part.
                    msg = $"物料:{detectItem.SerialNumber} 进料成功，耗时:{Environment.TickCount - startTickCount}ms";

                    LoggerHelper.Info(msg);
                    MessageCenter.Instance.Info(msg, MessageMode.Global | MessageMode.Status);
                    return true;
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(actionName + "出错,Error:" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Does nothing for null or for a part that has already started. Keyboard input is stopped
        /// here and restarted in StopDetection or ClearDetectionInProcess, so no new serial number
        /// is taken while a part is on the line.
        /// </summary>
        private static void StartDetection(ProjectDetection projectDetection)
        {
            if (projectDetection != null && !projectDetection.IsStarted)
            {
                YieldStatistics.Enqueue(new StatisticsItem(projectDetection.SerialNumber, projectDetection.DateTime4Begin));
                projectDetection.Start();
                KeyboardInputMonitor.Instance.Stop();
            }
        }

        /// <summary>
        /// Moves the part to the finished queue before updating statistics and publishing them, so
        /// subscribers that read GetLastProjectDetection see this part. Emptying
        /// CurrentSerialNumber makes an SN-checked line need a fresh scan for the next feed.
        /// </summary>
        private static void StopDetection(ProjectDetection projectDetection)
        {
            if (projectDetection == null)
                return;
            DetectionFinishedProcess.Enqueue(projectDetection);
            YieldStatistics.Increment(projectDetection.IsNG);
            projectDetection.Stop();
            NotifyStatistics(projectDetection);
            KeyboardInputMonitor.Instance.ReStart();
            CurrentSerialNumber = string.Empty;
        }

        /// <summary>
        /// When no monitored port is configured for the Start event, no start signal can ever
        /// arrive, so detecting is turned on here right after Start. Passing null is expected by
        /// OnIoTriggerStart.
        /// </summary>
        public static void AutoTriggerStartIoPort()
        {
            try
            {
                if (!IsStarted)
                    return;
                var startPortSetting = IOMonitorManager.MonitorPorts.FirstOrDefault(x => x.EventType == IOPortEventType.Start);
                if (startPortSetting == null)
                {
                    OnIoTriggerStart(null);
                }
            }
            catch (Exception ex)
            {
                MessageCenter.Instance.Error("自动触发启动IO出错:" + ex.Message, MessageMode.Global | MessageMode.Status);
            }
        }

        #endregion 触发IO相关方法-软触发

        #region 注册事件方法

        /// <summary>
        /// Ignored when the text is empty or SN checking is off. An invalid number is still stored
        /// after its error is shown, and TryGetSerialNumber validates it again and refuses the
        /// feed.
        /// </summary>
        private static void OnSnReceiveFinished(object sender, string sn)
        {
            if (string.IsNullOrEmpty(sn))
                return;
            if (!MaterialManager.Current.SnCheck.EnableSNCheck)
                return;
            if (MaterialManager.Current.SnCheck.Validate(sn))
            {
                MessageCenter.Instance.Info($"扫描键盘SN码:{sn}", MessageMode.Global | MessageMode.Status);
                LoggerHelper.Info($"扫描键盘SN码:{sn}");
            }
            else
            {
                MessageCenter.Instance.Error(MaterialManager.Current.SnCheck.LastError, MessageMode.Global | MessageMode.Volatile);
                LoggerHelper.Error(MaterialManager.Current.SnCheck.LastError);
            }
            CurrentSerialNumber = sn;
        }

        #endregion 注册事件方法

        #region 注册Io相关事件方法

        /// <summary>
        /// IO触发事件
        /// </summary>
        /// <param name="portData"></param>
        public static void OnIoTriggerFeed(IOPortTriggerEventArgs portData)
        {
            try
            {
                if (!IsDetecting)
                {
                    MessageCenter.Instance.Warn("进料失败,尚未启动检测，请先触发启动信号！", MessageMode.Global | MessageMode.Status);
                    return;
                }
                if (IsAlarm || IsEmergencyStop)
                {
                    LastError = "当前有异常警报未处理或急停开启，此进料信号无效！";
                    LoggerHelper.Warn(LastError);
                    MessageCenter.Instance.Warn(LastError, MessageMode.Global | MessageMode.Status);
                    return;
                }
                IOMonitorManager.TurnThreeColorLight(new IOMonitorManager.ThreeColorState(IOMonitorManager.ThreeColorEnum.Green, true));
                EnqueueDetectItem();
            }
            catch (Exception e)
            {
                LastError = $"IO触发出错,{portData?.Port}-{portData?.Name},Error:{e.Message}!";
                LoggerHelper.Error(LastError);
            }
        }

        /// <summary>
        /// 触发复位信号
        /// </summary>
        /// <param name="portData"></param>
        public static void OnIoTriggerReset(IOPortTriggerEventArgs portData)
        {
            // Handles only Reset events, even when called directly, because it reads the port data
            // without null checks.
            if (portData.EventType != IOPortEventType.Reset)
                return;
            try
            {
                var msg = $"机构复位IO:{portData.Port}-{portData.Name} 触发";
                MessageCenter.Instance.Info(msg, MessageMode.Global | MessageMode.Status);
                LoggerHelper.Info(msg);
                // Green goes off for every reset signal, including one that finds no part to
                // finish.
                IOMonitorManager.TurnThreeColorLight(new IOMonitorManager.ThreeColorState(IOMonitorManager.ThreeColorEnum.Green, false));

                // Always finishes the oldest part in process. Parts leave in the order they were
                // fed, whatever their serial numbers.
                if (!DetectionInProcess.TryDequeue(out var detect))
                {
                    LastError = $"机构复位IO({portData.Port}-{portData.Name})触发,但未找到当前检测的物料";
                    LoggerHelper.Error(LastError);
                    MessageCenter.Instance.Error(LastError, MessageMode.Global | MessageMode.Status);
                    return;
                }
                // The part's results are saved in the background; the finished parts beyond
                // KeepHistoryResultCount are cleared once that save ends.
                StopDetection(detect);
            }
            catch (Exception e)
            {
                LastError = $"机构复位IO触发出错,{portData.Port}-{portData.Name},Error:{e.Message}!";
                LoggerHelper.Error(LastError);
            }
        }

        /// <summary>
        /// Does not dequeue: several scan signals can each run a step on the same oldest part until
        /// it reports IsComplete.
        /// </summary>
        private static void OnIoTrigger3DScan(IOPortTriggerEventArgs portData)
        {
            if (portData.EventType != IOPortEventType.Scan3D)
                return;

            try
            {
                if (!DetectionInProcess.TryPeek(out var projectItem))
                {
                    LastError = $"3D扫描IO({portData.Port}-{portData.Name})触发,但未找到需要检测的物料，可能进料信号未触发";
                    LoggerHelper.Error(LastError);
                    MessageCenter.Instance.Error(LastError, MessageMode.Global | MessageMode.Status);
                    return;
                }
                if (projectItem.IsComplete)
                {
                    LastError = $"3D扫描IO({portData.Port}-{portData.Name})触发,当前物料已检测完成，此检测步骤无效";
                    LoggerHelper.Error(LastError);
                    MessageCenter.Instance.Error(LastError, MessageMode.Global | MessageMode.Status);
                    return;
                }
                LastError = $"3D扫描IO({portData.Port}-{portData.Name})触发，开始获取数据并检测";
                LoggerHelper.Info(LastError);
                MessageCenter.Instance.Info(LastError, MessageMode.Global | MessageMode.Status);
                // The returned task is not awaited, so this handler returns before the scan
                // finishes. Errors raised later are not caught by this try block.
                projectItem.RunAsync(new TriggerScan3DParam { IoPort = portData.Port, Time = DateTime.Now });
            }
            catch (Exception e)
            {
                LoggerHelper.Error($"3D扫描IO({portData.Port}-{portData.Name})触发,事件执行出错", e);
            }
        }

        /// <summary>
        /// Only switches IsDetecting and the lights; it adds no part. It is blocked while already
        /// detecting, while any alarm is active or while an emergency stop is on. The port may be
        /// null when called from AutoTriggerStartIoPort.
        /// </summary>
        public static void OnIoTriggerStart(IOPortTriggerEventArgs triggerPort)
        {
            try
            {
                if (IsDetecting)
                {
                    LoggerHelper.Warn("正在检测中，无法重复启动！");
                    return;
                }
                //直接触发启动，需要判断当前是否重新或急停状态
                if (IsAlarm || IsEmergencyStop)
                {
                    LoggerHelper.Warn("当前有异常警报未处理或急停开启，无法启动！");
                    return;
                }
                IsDetecting = true;
                IOMonitorManager.TurnThreeColorLight(new IOMonitorManager.ThreeColorState(IOMonitorManager.ThreeColorEnum.Green, true));
                IOMonitorManager.TurnThreeColorLight(new IOMonitorManager.ThreeColorState(IOMonitorManager.ThreeColorEnum.Red, false));
                IOMonitorManager.TurnThreeColorLight(new IOMonitorManager.ThreeColorState(IOMonitorManager.ThreeColorEnum.Yellow, false));
            }
            catch (Exception e)
            {
                LastError = $"IO触发出错,{triggerPort?.Port}-{triggerPort?.Name},Error:{e.Message}!";
                LoggerHelper.Error(LastError);
            }
        }

        /// <summary>
        /// Pauses feeding without calling Stop: the line stays started and parts already in
        /// DetectionInProcess keep their place. It is refused during an alarm or emergency stop.
        /// </summary>
        public static void OnIoTriggerStop(IOPortTriggerEventArgs triggerPort)
        {
            var startTickCount = Environment.TickCount;
            try
            {
                if (IsAlarm || IsEmergencyStop)
                {
                    LastError = "当前有异常警报未处理或急停开启，停止触发无效！";
                    LoggerHelper.Warn(LastError);
                    MessageCenter.Instance.Warn(LastError, MessageMode.Global | MessageMode.Status);
                    return;
                }
                //直接触发停止，变灯处理
                IOMonitorManager.TurnThreeColorLight(new IOMonitorManager.ThreeColorState(IOMonitorManager.ThreeColorEnum.Yellow, false));
                IOMonitorManager.TurnThreeColorLight(new IOMonitorManager.ThreeColorState(IOMonitorManager.ThreeColorEnum.Red, true));
                IOMonitorManager.TurnThreeColorLight(new IOMonitorManager.ThreeColorState(IOMonitorManager.ThreeColorEnum.Green, false));
                MessageCenter.Instance.Info("停止IO触发，检测暂停", MessageMode.Global | MessageMode.Status);
                IsDetecting = false;
            }
            catch (Exception e)
            {
                LastError = $"IO触发出错,{triggerPort?.Port}-{triggerPort?.Name},Error:{e.Message}!";
                LoggerHelper.Error(LastError);
            }
            finally
            {
                LoggerHelper.Debug($"IO停止信号触发操作完成,耗时:{Environment.TickCount - startTickCount}ms！");
            }
        }

        /// <summary>
        /// A signal is active when its level equals the port's trigger level. A repeated active
        /// level while already in emergency stop returns after the status message, so the queues
        /// are not cleared twice.
        /// </summary>
        public static void OnIoTriggerEmergency(IOPortTriggerEventArgs triggerPort)
        {
            try
            {
                var isTrigger = triggerPort.TriggerLevel == triggerPort.Level;
                MessageCenter.Instance.Info("急停IO状态改变: " + (isTrigger ? "急停触发" : "急停清除"), MessageMode.Global | MessageMode.Status);
                if (IsEmergencyStop && isTrigger)
                    return;
                var wasEmergencyStop = IsEmergencyStop;
                IsEmergencyStop = isTrigger;
                // Clearing an emergency stop re-enables detecting directly, without a Start
                // signal; an inactive level with no emergency stop leaves detecting as it is.
                IsDetecting = !IsEmergencyStop && (IsDetecting || wasEmergencyStop);
                // Clearing the emergency stop leaves the lights and queues as they are.
                if (!IsEmergencyStop)
                    return;
                // Parts in process are dropped and disposed. One finished part is kept, as in
                // Stop.
                ClearDetectionInProcess();
                ClearDetectionFinishedProcess(1);
                // The yellow light and the buzzer get a third argument of true that the green and
                // red calls do not pass.
                IsDetecting = false;
                IOMonitorManager.TurnThreeColorLight(new IOMonitorManager.ThreeColorState(IOMonitorManager.ThreeColorEnum.Red, false));
                IOMonitorManager.TurnThreeColorLight(new IOMonitorManager.ThreeColorState(IOMonitorManager.ThreeColorEnum.Green, false));
                IOMonitorManager.TurnThreeColorLight(new IOMonitorManager.ThreeColorState(IOMonitorManager.ThreeColorEnum.Yellow, true, true));
                IOMonitorManager.TurnThreeColorLight(new IOMonitorManager.ThreeColorState(IOMonitorManager.ThreeColorEnum.Buzzer, true, true));
            }
            catch (Exception e)
            {
                LastError = $"IO触发出错,{triggerPort?.Port}-{triggerPort?.Name},Error:{e.Message}!";
                LoggerHelper.Error(LastError);
            }
        }

        /// <summary>
        /// Holds the last known state of each alarm port, keyed by port number. Entries are added
        /// on each port's first signal and are removed only by Stop.
        /// </summary>
        private static readonly Dictionary<int, bool> _ioAlarmStates = new Dictionary<int, bool>();

        public static void OnIoTriggerAlarm(IOPortTriggerEventArgs triggerPort)
        {
            try
            {
                var isTrigger = triggerPort.TriggerLevel == triggerPort.Level;
                // The first signal from a port adds it; every later signal overwrites its state.
                if (!_ioAlarmStates.ContainsKey(triggerPort.Port))
                {
                    _ioAlarmStates.Add(triggerPort.Port, isTrigger);
                }
                _ioAlarmStates[triggerPort.Port] = isTrigger;
                // The lights change only when this edge is active and no other alarm port is
                // active.
                var hasAnyTrigger = isTrigger && _ioAlarmStates.Count(x => x.Value) == 1;
                // Example: ports 3 and 5 are alarm ports. Port 3 going active makes the count 1
                // and sets the alarm lights. Port 5 going active makes it 2 and leaves them. Port
                // 3 clearing changes only its state, and IsAlarm stays true while port 5 is
                // active.
                if (hasAnyTrigger)
                {
                    IOMonitorManager.TurnThreeColorLight(new IOMonitorManager.ThreeColorState(IOMonitorManager.ThreeColorEnum.Red, false));
                    IOMonitorManager.TurnThreeColorLight(new IOMonitorManager.ThreeColorState(IOMonitorManager.ThreeColorEnum.Green, false));
                    IOMonitorManager.TurnThreeColorLight(new IOMonitorManager.ThreeColorState(IOMonitorManager.ThreeColorEnum.Yellow, true, true));
                    IOMonitorManager.TurnThreeColorLight(new IOMonitorManager.ThreeColorState(IOMonitorManager.ThreeColorEnum.Buzzer, true, true));
                }
                MessageCenter.Instance.Info("报警IO状态改变: " + (isTrigger ? "报警触发" : "报警清除"), MessageMode.Global | MessageMode.Status);
            }
            catch (Exception ex)
            {
                LastError = $"IO触发出错,{triggerPort?.Port}-{triggerPort?.Name},Error:{ex.Message}!";
                LoggerHelper.Error(LastError);
            }
        }

        /// <summary>
        /// 外部相机拍照
        /// </summary>
        /// <param name="portData"></param>
        private static void OnIoTriggerCamera(IOPortTriggerEventArgs portData)
        {
            if (portData.EventType != IOPortEventType.Camera)
                return;
            try
            {
                LoggerHelper.Debug($"相机IO触发，IO:{portData.Port}-{portData.Name}");
            }
            catch (Exception e)
            {
                LoggerHelper.Error($"相机IO触发:IO:{portData.Port}-{portData.Name},事件执行出错", e);
            }
        }

        /// <summary>
        /// 切换物料
        /// </summary>
        /// <param name="triggerPort"></param>
        public static void OnIoTriggerChangeProject(IOPortTriggerEventArgs triggerPort)
        {
            try
            {
                string msg = string.Empty;
                if (MaterialManager.Current.IoPort == triggerPort.Port)
                {
                    msg = $"当前物料配置：{MaterialManager.Current.Name}，重复切换，操作无效！";
                    MessageCenter.Instance.Warn(msg, MessageMode.Global | MessageMode.Status);
                    msg = $"{msg} 触发IO:{triggerPort.Port}";
                    LoggerHelper.Debug(msg);
                    return;
                }
                // The first material whose IoPort equals the signalling port is chosen, in the
                // order of MaterialManager.Projects.Values.
                var project = MaterialManager.Projects.Values.FirstOrDefault(x => x.IoPort == triggerPort.Port);
                if (project == null)
                {
                    msg = $"IO:{triggerPort.Port}未找到对应的物料配置信息，切换失败！";
                    LoggerHelper.Error(msg);
                    MessageCenter.Instance.Error(msg, MessageMode.Global | MessageMode.Status);
                    return;
                }
                Stop();
                EventNotificationCenter.Publish(new ProjectChangedEventNotificationData
                {
                    ProjectName = project.Name,
                    IoPort = triggerPort.Port,
                    AutoStart = true,
                });
            }
            catch (Exception e)
            {
                LastError = $"IO触发出错,{triggerPort.Port}-{triggerPort.Name},Error:{e.Message}!";
                LoggerHelper.Error(LastError);
            }
        }

        /// <summary>
        /// The logged result is whatever EnqueuePingIoSignal returns for this heartbeat.
        /// </summary>
        private static void OnIoTriggerPing(IOPortTriggerEventArgs portData)
        {
            try
            {
                var result = IOMonitorManager.EnqueuePingIoSignal();
                LoggerHelper.Debug($"心跳IO触发:{portData?.Port}-{portData?.Name}，事件类型:{portData?.EventType} {portData?.Count},{result}");
            }
            catch (Exception e)
            {
                LastError = $"心跳IO触发出错,{portData?.Port}-{portData?.Name},Error:{e.Message}!";
                LoggerHelper.Error(LastError);
            }
        }

        public static void OnIoTriggerOther(IOPortTriggerEventArgs portData)
        {
            try
            {
                LoggerHelper.Debug($"IO触发:{portData?.Port}-{portData?.Name}，事件类型:{portData?.EventType} {portData?.Count}");
            }
            catch (Exception e)
            {
                LastError = $"IO触发出错,{portData?.Port}-{portData?.Name},Error:{e.Message}!";
                LoggerHelper.Error(LastError);
            }
        }

        /// <summary>
        /// Entry point for every IO event. Events are dropped while the line is not started, and
        /// unknown event types are logged and not dispatched.
        /// </summary>
        private static void OnIoSignalTrigger(object sender, IOPortTriggerEventArgs args)
        {
            if (!IsStarted || args == null)
                return;

            var type = args.EventType;
            if (!_ioSignalActions.ContainsKey(type))
            {
                LoggerHelper.Error($"IO监听事件:{type} 未配置，无法触发相应操作!");
                return;
            }
            _ioSignalActions[type]?.Invoke(args);
        }

        #endregion 注册Io相关事件方法
    }
}
