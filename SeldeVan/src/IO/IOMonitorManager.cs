/*
 * Polls the configured IO card ports on dedicated background threads, turns level changes into
 * notifications and per-port trigger events, and drives output pulses, a heartbeat port and
 * blinking three-colour lights. Start loads the IO settings and controller through
 * TryGetIOControllerInstance, then StartMonitorTask launches four threads. The monitor thread
 * reads each card in batches and compares the result with the last levels in IoBitArrays. It
 * queues change records to the command thread, which publishes each record and raises
 * IoSignalTrigger for every port setting whose MonitorMode accepts the new level. Port pulses
 * queued by EnqueueOutputIoSignal are written one at a time by the output thread, and the ping
 * thread pulses the heartbeat port either continuously or once per EnqueuePingIoSignal request.
 * Stop cancels the threads, disposes the queues and clears the shared dictionaries, while
 * StartListening runs a separate polling loop for the start and turntable signals.
 */
using Keyboard.Core;
using Keyboard.Core.ConcurrentCollection;
using Keyboard.Core.Message;
using Keyboard.Core.Notification;
using SeldeVan.Notification;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static SeldeVan.IO.IOMonitorManager;

namespace SeldeVan.IO
{
    /// <summary>
    /// IO监听管理
    /// </summary>
    public static class IOMonitorManager
    {
        #region Private field
        /// <summary>
        /// Controller instances keyed by name; TryGetIOControllerInstance picks the one whose key
        /// equals IOControllerType from the config, and IoControllerNames exposes the keys.
        /// </summary>
        private static ConcurrentDictionary<string, IIOController> _ioControllerInstances = new ConcurrentDictionary<string, IIOController>();
        /// <summary>
        /// Assigned through TryGetIOControllerInstance, since Start passes this field as its out
        /// argument, so it can hold a controller whose Init failed; CheckIoController tests
        /// Initialized before most reads and writes.
        /// </summary>
        private static IIOController _ioController;

        /// <summary>
        /// One cancellation source per background thread; each thread reads its token when it
        /// starts, and DisposeMonitorTask cancels all four.
        /// </summary>
        private static CancellationTokenSource _ioMonitorTokenSource;
        private static CancellationTokenSource _ioOutputTokenSource;
        private static CancellationTokenSource _ioCommandTokenSource;
        private static CancellationTokenSource _ioPingTokenSource;

        /// <summary>
        /// Port numbers waiting for the output thread; null before Start and after Stop, which
        /// EnqueueOutputIoSignal checks before adding.
        /// </summary>
        private static SemaphoreSlimQueueWorker<int> _ioOutputSignalQueue;
        /// <summary>
        /// Change records handed from the monitor thread to the command thread, so publishing and
        /// event handlers run off the polling thread.
        /// </summary>
        private static SemaphoreSlimQueueWorker<IoStateChangeNotificationData> _ioCommandQueue;
        /// <summary>
        /// Heartbeat requests; created only by the ping thread in question-and-answer mode, so in
        /// every other case it stays null and EnqueuePingIoSignal returns false.
        /// </summary>
        private static SemaphoreSlimQueueWorker _ioPingOutputSignalQueue;

        /// <summary>
        /// All four are background threads, so they don't keep the process alive; each ends when
        /// its own token is cancelled.
        /// </summary>
        private static Thread _ioMonitorThread;
        private static Thread _ioOutputThread;
        private static Thread _ioCommandThread;
        private static Thread _ioPingOutSignalThread;

        /// <summary>
        /// IO控制卡配置
        /// </summary>
        private static IOControlSetting _ioControllerSetting;

        /// <summary>
        /// IO监测端口列表
        /// </summary>
        private static List<IOPortSetting> _monitorPorts;
        #endregion

        #region 公共属性
        /// <summary>
        /// 心跳端口配置
        /// </summary>
        public static IOPortSetting IoPingOutSetting;

        /// <summary>
        /// IO端口触发状态暂存
        /// Key： 端口模式（0:Input,1:Output）
        /// Value： 每一个IOCard中各端口状态存储，BitArray顺序存储各端口的触发次数 IOPortSetting.Name:IOPortSetting
        /// </summary>
        public static ConcurrentDictionary<string, int> IoTriggerState = new ConcurrentDictionary<string, int>();

        /// <summary>
        /// IO口累计触发次数统计, key: IOPortSetting.Name
        /// </summary>
        public static ConcurrentDictionary<string, long> IoTriggerCounter = new ConcurrentDictionary<string, long>();

        /// <summary>
        /// IO输入输出组状态映射, Key: 组编号
        /// </summary>
        public static ConcurrentDictionary<string, BitArray> IoBitArrays = new ConcurrentDictionary<string, BitArray>();

        /// <summary>
        /// Blink timers for Yellow and Buzzer only, created by InitThreeColorLightTimer when the
        /// light feature is enabled and used by TurnThreeColorLight for endless blinking.
        /// </summary>
        private static Dictionary<ThreeColorEnum, System.Timers.Timer> _threeColorControlTimers;

        /// <summary>
        /// Cancels the StartListening loop; _isListening stops a second loop from being started
        /// while one runs.
        /// </summary>
        private static CancellationTokenSource _cardListeningCst;
        private static bool _isListening = false;
        /// <summary>
        /// Pause in milliseconds between polls of the StartListening loop.
        /// </summary>
        private static int _cardPortListeningDelay = 10; // 监听延时
        /// <summary>
        /// 轴位移完成重置信号量
        /// </summary>
        public static AutoResetEvent AxisMoveResetEvent = new AutoResetEvent(false);
        #endregion

        /// <summary>
        /// Text of the last failure, set by Start, CheckIoController and
        /// TryGetIOControllerInstance.
        /// </summary>
        public static string LastError { get; set; }
        /// <summary>
        /// Becomes true only at the end of Start, after all queues exist; the enqueue methods
        /// refuse work until then.
        /// </summary>
        public static bool IsStarted { get; private set; } = false;
        public static IIOController IoController { get => _ioController; }
        /// <summary>
        /// Returns a fresh empty list when no config has been loaded, so callers can enumerate
        /// without a null check; items added to that empty list are not kept.
        /// </summary>
        public static List<IOPortSetting> MonitorPorts { get => _monitorPorts ?? new List<IOPortSetting>(); }
        public static string[] IoControllerNames { get => _ioControllerInstances.Keys.ToArray(); }
        /// <summary>
        /// Registers the two built-in controllers under their class names; the config's
        /// IOControllerType must equal one of these keys or Start fails.
        /// </summary>
        static IOMonitorManager()
        {
            _ioControllerInstances.TryAdd(nameof(LocalVisualIOController), new LocalVisualIOController());  // 初始化默认实例
            _ioControllerInstances.TryAdd(nameof(LeadShineIOCardController), new LeadShineIOCardController());  // 初始化默认实例
        }

        #region 启动和监听
        public static bool Start()
        {
            // A second Start while running returns true at once, without reloading the config or
            // starting more threads.
            if (IsStarted) return true;
            // Besides finding the controller, this reloads _ioControllerSetting and _monitorPorts,
            // which the threads read as they start, so it must come before StartMonitorTask.
            if (!TryGetIOControllerInstance(out _ioController))
            {
                LastError = "IO控制卡初始化失败!";
                LoggerHelper.Error(LastError);
                MessageCenter.Instance.Warn(LastError);
                return false;
            }

            // An empty port list only warns; Start goes on.
            if (_monitorPorts == null || _monitorPorts.Count == 0)
            {
                LastError = "未配置任何需要监听的IO端口号，程序功能可能出现异常！";
                LoggerHelper.Warn(LastError);
                MessageCenter.Instance.Warn(LastError);
            }

            // 追加又右灯板的PingOut设置
            IoPingOutSetting = _monitorPorts.FirstOrDefault(x => x.EventType == IOPortEventType.Ping && x.Mode == 1);

            // IoPingOutSetting is set above because the ping thread reads it as soon as it starts.
            StartMonitorTask();
            InitThreeColorLightTimer();
            Thread.Sleep(50);
            // Only for LocalVisualIOController, a batch write of 1 to group 0 is made before the
            // heartbeat is switched on.
            if (_ioController is LocalVisualIOController)
            {
                _ioController.WriteBatch(0, 1);
            }
            // Writes the ping port's on level; does nothing and returns false when no Ping output
            // port is configured.
            SetHeartBeat(); // 设置心跳
            
            // Set last, so EnqueueOutputIoSignal and EnqueuePingIoSignal return false until the
            // queues and threads exist.
            IsStarted = true;

            return true;
        }
        #endregion

        #region 停止和释放
        public static void Stop()
        {
            if (!IsStarted) return;
            // While Bootstrapper.IsDetecting is true, Stop returns without doing anything, leaving
            // the threads running and IsStarted true.
            if (Bootstrapper.IsDetecting) return;

            // The heartbeat port is written to its reverse level before the threads are cancelled.
            SetHeartBeat(false);
            Thread.Sleep(100); // 等待关闭心跳
            // Blinking lights stop with the monitor; Start creates their timers again.
            ClearThreeColorLightTimer();
            DisposeMonitorTask();
            // Clearing IoBitArrays means the first poll after the next Start seeds each card with
            // its current levels and reports no changes for it.
            IoTriggerCounter.Clear();
            IoBitArrays.Clear();
            IoTriggerState.Clear();
            IsStarted = false;
        }
        /// <summary>
        /// Cancels all four tokens, waits 50 ms, then disposes the queues; setting them to null
        /// makes the enqueue methods return false instead of adding to a disposed queue.
        /// </summary>
        private static void DisposeMonitorTask()
        {
            _ioMonitorTokenSource?.Cancel();
            _ioOutputTokenSource?.Cancel();
            _ioCommandTokenSource?.Cancel();
            _ioPingTokenSource?.Cancel();
            Thread.Sleep(50);

            _ioOutputSignalQueue?.Dispose();
            _ioOutputSignalQueue = null;
            _ioCommandQueue?.Dispose();
            _ioCommandQueue = null;
            _ioPingOutputSignalQueue?.Dispose();
            _ioPingOutputSignalQueue = null;
        }
        #endregion

        /// <summary>
        /// 开始IO监听任务
        /// </summary>
        private static void StartMonitorTask()
        {
            // IO批量监听任务
            _ioMonitorTokenSource = new CancellationTokenSource();
            // The monitor, output and command threads run at highest priority; the ping thread
            // below keeps normal priority.
            _ioMonitorThread = new Thread(MonitorIoProcess) { IsBackground = true, Priority = ThreadPriority.Highest };
            _ioMonitorThread.Start();

            // IO输出任务
            _ioOutputTokenSource = new CancellationTokenSource();
            // Created before the output thread starts, because that thread calls Take on it
            // without a null check.
            _ioOutputSignalQueue = new SemaphoreSlimQueueWorker<int>();
            _ioOutputThread = new Thread(OutputIoSignalProcess) { IsBackground = true, Priority = ThreadPriority.Highest };
            _ioOutputThread.Start();

            // 监听命令执行任务,防止在监听过程中执行命令造成IO卡死
            _ioCommandTokenSource = new CancellationTokenSource();
            _ioCommandQueue = new SemaphoreSlimQueueWorker<IoStateChangeNotificationData>();
            _ioCommandThread = new Thread(IoCommandProcess) { IsBackground = true, Priority = ThreadPriority.Highest };
            _ioCommandThread.Start();

            // 心跳信号输出任务
            _ioPingTokenSource = new CancellationTokenSource();
            _ioPingOutSignalThread = new Thread(IoPingSignalProcess) { IsBackground = true };
            _ioPingOutSignalThread.Start();
        }

        #region 输出信号任务
        /// <summary>
        /// 监听所有配置的IO的状态，当IO电平发生变化时激活事件通知, 启动一个专门线程一直监测IO状态
        /// </summary>
        private static void MonitorIoProcess()
        {
            // Works out the card groups once, then loops: read each card, compare with the stored
            // levels, queue a record per changed card, and wait up to 5 ms before the next poll.
            try
            {
                // The token is this thread's own, so a Start soon after Stop cannot keep it polling
                // beside the new monitor thread.
                var token = _ioMonitorTokenSource.Token;
                #region 首次统计IOCard设置 
                Thread.CurrentThread.Priority = ThreadPriority.Highest;
                // 1、统计所有需要监控的对象属性
                IEnumerable<int> monitorIoTypes = _monitorPorts.Select(x => x.Mode).Distinct();  // 查询出所有要监控的IOCard
                // Card groups of the monitored modes are grouped by (Type, ExtendCardNo), so each
                // key is one card read as its groups' bits in GroupNumber order; for example input
                // groups 0 and 1 on card 0 form key (0,0), with group 0 in bits 0-31 and group 1
                // in bits 32-63.
                List<IGrouping<(int, int), IOCardGroup>> ioCardGroups = _ioControllerSetting.IOGroups.Where(x => monitorIoTypes.Contains(x.Type)) // 类型为输入输出
                    .GroupBy(x => (x.Type, x.ExtendCardNo)).ToList();

                // Built only for the start-up log line below; the polling loop works from
                // ioCardGroups.
                Dictionary<string, List<int>> monitorIos = new Dictionary<string, List<int>>();
                foreach (IGrouping<(int, int), IOCardGroup> ioCardGroup in ioCardGroups)
                {
                    int channelType = ioCardGroup.Key.Item1;
                    int channelExtendNumber = ioCardGroup.Key.Item2;
                    // Name of the card, also used as its IoBitArrays key: type 0 on card 0 gives
                    // "input", type 1 on card 2 gives "output_ex2", and any type other than 0
                    // counts as output.
                    string ioName = $"{(channelType == 0 ? "input" : "output")}{(channelExtendNumber > 0 ? $"_ex{channelExtendNumber}" : "")}";
                    IEnumerable<int> ioPorts = _monitorPorts.Where(x => x.MonitorMode != IOMonitorMode.None && x.Mode == channelType && x.ExtendCardNo == channelExtendNumber).Select(x => x.Port).Distinct();
                    monitorIos[ioName] = ioPorts.ToList();
                }
                #endregion

                LoggerHelper.Info($"IO监听线程开始,监听IO类型:{string.Join("|", monitorIoTypes.ToArray())},监听IO:{string.Join("|", monitorIos.Values.SelectMany(x => x))} ");
                while (!token.IsCancellationRequested)
                {
                    int startTime = Environment.TickCount;
                    List<IoStateChangeNotificationData> ioStateChanges = new List<IoStateChangeNotificationData>();
                    foreach (IGrouping<(int, int), IOCardGroup> ioCardGroup in ioCardGroups)
                    {
                        // 获取当前IOCard的端口电平最大值
                        int channelType = ioCardGroup.Key.Item1;
                        int channelExtendNumber = ioCardGroup.Key.Item2;
                        string ioName = $"{(channelType == 0 ? "input" : "output")}{(channelExtendNumber > 0 ? $"_ex{channelExtendNumber}" : "")}";
                        byte[] bytesOfLevel;
                        try
                        {
                            // Each group read gives 4 bytes, so two groups give 8 bytes, 64 bits;
                            // when the controller is unavailable ReadBatch returns zero bytes of
                            // the same length instead of throwing, which reads as all ports low.
                            bytesOfLevel = ioCardGroup.OrderBy(o => o.GroupNumber).SelectMany(o => ReadBatch(o)).ToArray();
                        }
                        catch (Exception ex)
                        {
                            // A failed read skips this card for one poll; IoBitArrays keeps the last
                            // levels seen, so the next good read reports the changes since then.
                            LoggerHelper.Error($"IO监听线程读取IO出错:{ex.Message}", ex);
                            continue;
                        }
                        // BitArray(byte[]) puts bit 0 of byte 0 at index 0, so index n is port n
                        // counted from the lowest bit of the first group.
                        BitArray currentIoBitArray = new BitArray(bytesOfLevel);
                        // On first sight of a card the stored array is a copy of the current one,
                        // so the XOR below is all false and no start-up changes are reported.
                        BitArray ioBitArray = IoBitArrays.GetOrAdd(ioName, (key) => new BitArray(currentIoBitArray));
                        // Xor changes the stored array in place and returns it; that array is
                        // replaced on the next line, so only the result is used. Example: old
                        // levels 1,0,1 and new 0,1,1 for ports 0-2 give 1,1,0, so ports 0 and 1
                        // changed, to levels 0 and 1.
                        BitArray ioBitArrayXorResult = ioBitArray.Xor(currentIoBitArray); // 首位相异或
                        IoBitArrays[ioName] = currentIoBitArray;

                        // Only as many bits as the groups' summed Channels are scanned, capped at
                        // the bits read; two 16-channel groups give 32 of the 64 bits.
                        int ioChannels = ioCardGroup.Sum(x => x.Channels);
                        int ioIndexTo = ioChannels > ioBitArrayXorResult.Count ? ioBitArrayXorResult.Count : ioChannels;
                        List<IoPortItem> portItems = new List<IoPortItem>();
                        for (var portNumber = 0; portNumber < ioIndexTo; portNumber++)
                        {
                            if (!ioBitArrayXorResult[portNumber]) continue;
                            //有改变
                            int level = Convert.ToInt32(currentIoBitArray[portNumber]);
                            portItems.Add(new IoPortItem
                            {
                                Port = portNumber,
                                Mode = ioCardGroup.Key.Item1,
                                ExtendCardNo = ioCardGroup.Key.Item2,
                                Level = level,
                            });
                        }
                        // A card whose changed bits all lie beyond the scanned range produces no
                        // record.
                        if (!portItems.Any()) continue; // 无口改变时不处理
                        // 状态类型相同的端口触发的事件合并为一个中断消息
                        bool[] ioStatus = new bool[currentIoBitArray.Count];
                        currentIoBitArray.CopyTo(ioStatus, 0); // 触发的IO端口状态传递
                        var triggerEvent = new IoStateChangeNotificationData
                        {
                            IoMode = channelType,
                            ExtendCardNo = channelExtendNumber,
                            IoBitArray = ioStatus,
                            PortItems = portItems,
                        };

                        ioStateChanges.Add(triggerEvent);
                    }
                    // Records are queued only when HaveChanged is true; the command thread checks
                    // it again after taking each one.
                    foreach (var eventArgs in ioStateChanges)
                    {
                        if (!eventArgs.HaveChanged) continue;
                        _ioCommandQueue.Add(eventArgs);
                    }

                    // Waits up to 5 ms, returning early on cancellation; a whole poll over 30 ms
                    // is logged as a warning.
                    SpinWait.SpinUntil(() => token.IsCancellationRequested, 5);

                    int elapsed = Environment.TickCount - startTime;
                    if (elapsed > 30) LoggerHelper.Warn($"IO端口循环监听一次,耗时:{elapsed}ms");
                }
                LoggerHelper.Info("IO监听线程结束");
            }
            catch (OperationCanceledException oex)
            {
                LoggerHelper.Error($"IO监听线程出错,线程已取消:{oex}！");
            }
            catch (Exception ex)
            {
                // An exception outside the per-card read ends this thread after logging; a new
                // monitor thread is created only by the next Start.
                LoggerHelper.Error($"IO监听线程出错:{ex}");
            }
            finally
            {

            }
        }
        /// <summary>
        /// Takes change records one by one, publishes each whole record, then for every changed
        /// port finds the matching port settings and raises IoSignalTrigger for those whose
        /// MonitorMode accepts the new level.
        /// </summary>
        private static void IoCommandProcess()
        {
            try
            {
                // The token is this thread's own, as in the monitor thread.
                var token = _ioCommandTokenSource.Token;
                LoggerHelper.Info($"IO触发命令执行线程开始,Running on thread #{Thread.CurrentThread.ManagedThreadId}");
                while (!token.IsCancellationRequested)
                {
                    try
                    {
                        // Take is given the token and a 100 ms limit; when it returns false
                        // nothing was taken and the loop checks the token again.
                        if (_ioCommandQueue.Take(out IoStateChangeNotificationData ioCommand, token, 100))
                        {
                            if (ioCommand == null || !ioCommand.HaveChanged) continue;
                            int start = Environment.TickCount;
                            OnIoStateTrigger(ioCommand);

                            // Filtered by mode and active monitoring once per record; the query is
                            // deferred and runs again for each port item below.
                            IEnumerable<IOPortSetting> monitorPorts = _monitorPorts.Where(x => x.Mode == ioCommand.IoMode && x.MonitorMode != IOMonitorMode.None);
                            foreach (IoPortItem item in ioCommand.PortItems)
                            {
                                // Several settings may share a port, mode and card; each of them
                                // is checked and can raise its own event.
                                IEnumerable<IOPortSetting> changedPorts = monitorPorts.Where(x => x.Port == item.Port && x.ExtendCardNo == item.ExtendCardNo);
                                LoggerHelper.Debug($"IO口电平改变：{item},是否监听:{changedPorts.Any()}");
                                foreach (IOPortSetting triggeredPortCfg in changedPorts)
                                {
                                    // Both fires on every change, Low only on a fall to 0 and High
                                    // only on a rise to 1; a High port going from 1 to 0 is logged
                                    // and skipped. && binds tighter than ||.
                                    bool isTriggered = triggeredPortCfg.MonitorMode == IOMonitorMode.Both
                                        || triggeredPortCfg.MonitorMode == IOMonitorMode.Low && item.Level == 0
                                        || triggeredPortCfg.MonitorMode == IOMonitorMode.High && item.Level == 1;
                                    if (!isTriggered)
                                        continue;
                                    // The counter key is mode, port and card, for example "0-5-0"
                                    // for input port 5 on card 0, not the setting name; each
                                    // matching setting on that port adds one to the same count.
                                    string key = $"{triggeredPortCfg.Mode}-{triggeredPortCfg.Port}-{triggeredPortCfg.ExtendCardNo}";
                                    // Read and write are separate steps; in this class only this
                                    // thread updates the counter, so no count is lost between
                                    // them.
                                    long count = IoTriggerCounter.GetOrAdd(key, 0);
                                    long trigerCount = count + 1;
                                    IoTriggerCounter[key] = trigerCount;
                                    // Level is the configured level of the setting and
                                    // TriggerLevel the level just measured.
                                    OnIoSignalTrigger(new IOPortTriggerEventArgs()
                                    {
                                        Port = triggeredPortCfg.Port,
                                        Name = triggeredPortCfg.Name,
                                        EventType = triggeredPortCfg.EventType,
                                        Level = triggeredPortCfg.Level,
                                        TriggerLevel = item.Level,
                                        Count = trigerCount
                                    });
                                    LoggerHelper.Info($"√√√单一IO口监听事件触发成功：{triggeredPortCfg.Port}({triggeredPortCfg.Name}), 电平:{item.Level},次数:{trigerCount}");
                                }
                            }
                            int elapsed = Environment.TickCount - start;
                            if (elapsed > 10)
                            {
                                LoggerHelper.Info($"IO触发命令执行线程循环一次 耗时:{elapsed}ms");
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors from one record, including those thrown by event handlers, are
                        // logged and the loop goes on with the next record.
                        LoggerHelper.Error($"IO触发命令执行线程消耗命令出错:{ex.Message}！", ex);
                    }
                }
                LoggerHelper.Info("IO触发命令执行线程结束");
            }
            catch (OperationCanceledException oex)
            {
                LoggerHelper.Error($"IO触发命令执行线程出错,线程已取消:{oex}！");
            }
            catch (Exception ex)
            {
                LoggerHelper.Error($"IO触发命令执行线程出错:{ex}");
            }
            finally
            {

            }
        }
        /// <summary>
        /// 从队列中获取数据处理
        /// </summary>
        private static void OutputIoSignalProcess() 
        {
            // Takes queued port numbers one at a time and pulses each with SignalOutput(int), so
            // pulses run in series: a port with a Duration of 200 holds up the queue for about 200
            // ms.
            try
            {
                LoggerHelper.Info($"IO输出线程开始,Running on thread #{Thread.CurrentThread.ManagedThreadId}");
                // The token is this thread's own, so a Start soon after Stop cannot keep it running.
                var token = _ioOutputTokenSource.Token;
                while (!token.IsCancellationRequested)
                {
                    int startTime = Environment.TickCount;
                    bool successed = false;
                    // Stays null when Take times out, so only real outputs are logged.
                    int? ioPort = null;

                    if (_ioOutputSignalQueue.Take(out int port, token, 100)) // 从队列中获取数据处理,当队列为空时等待
                    {
                        ioPort = port;
                        try
                        {
                            // SignalOutput(int) picks the first output setting with this port
                            // number in Priority order, whatever its ExtendCardNo.
                            successed = SignalOutput(port); // 输出信号
                        }
                        catch (Exception ex)
                        {
                            // One failed write is logged and the thread goes on with the next.
                            LoggerHelper.Error($"输出IO:{port}出错:{ex.Message}", ex);
                        }
                    }
                    if (ioPort.HasValue) LoggerHelper.Debug($"输出IO:{ioPort}, Finished:{successed}, {Environment.TickCount - startTime}ms");
                }
                LoggerHelper.Info("IO输出线程结束");
            }
            catch (OperationCanceledException oex)
            {
                LoggerHelper.Error($"IO输出线程出错，线程已取消：{oex}！");
            }
            catch (Exception ex)
            {
                LoggerHelper.Error($"IO输出线程出错：{ex}");
            }
            finally
            {

            }
        }

        /// <summary>
        /// 持续输出心跳信号
        /// </summary>
        private static void IoPingSignalProcess()
        {
            // With no monitored input Ping port it pulses continuously, on for Duration, off, then
            // a further Duration pause, a cycle of about twice Duration; with one configured it
            // switches to question-and-answer mode and pulses once per queued request.
            try
            {
                // The token is this thread's own, so a Start during the pulse or pause after a Stop
                // cannot keep this thread running beside the new one.
                var token = _ioPingTokenSource.Token;
                // With no Ping output configured the thread ends at once and the request queue is
                // never created.
                if (IoPingOutSetting == null) return;           
                int pingMode = 0; // 默认模式： 0，持续切换模式；模式1，问答模式
                // 配置了问答IO，采用问答模式
                var monitorPortSetting = _monitorPorts.FirstOrDefault(x => x.EventType == IOPortEventType.Ping && x.Mode == 0 && x.MonitorMode != IOMonitorMode.None);
                if (monitorPortSetting != null)
                {
                    _ioPingOutputSignalQueue?.Dispose();
                    // Created here rather than in StartMonitorTask, so the queue exists only in
                    // question-and-answer mode.
                    _ioPingOutputSignalQueue = new SemaphoreSlimQueueWorker();
                    pingMode = 1;
                }
                LoggerHelper.Info($"IO心跳信号输出线程开始, IO：{IoPingOutSetting.Port},模式:{(pingMode == 0 ? "持续切换电平" : "问答模式")} Running on thread #{Thread.CurrentThread.ManagedThreadId}");
                while (!token.IsCancellationRequested) // 检查取消请求
                {
                    if (token.IsCancellationRequested) return;
                    int startTime = Environment.TickCount;
                    // In question-and-answer mode Take waits up to Duration ms; each request taken
                    // gives one pulse, so three queued requests give three pulses.
                    if (pingMode == 0 || _ioPingOutputSignalQueue.Take(out byte pingCmd, token, IoPingOutSetting.Duration)) // 从队列中获取数据并执行命令
                    {
                        bool finished = SignalOutput(IoPingOutSetting); // 持续输出心跳信号
                        if (pingMode == 0) Thread.Sleep(IoPingOutSetting.Duration);
                        if (pingMode == 1) LoggerHelper.Debug($"IO心跳信号输出:{IoPingOutSetting.Port},Finished:{finished},{Environment.TickCount - startTime}ms");
                    }
                }
                LoggerHelper.Info("IO心跳信号输出线程结束");
            }
            catch (OperationCanceledException oex)
            {
                LoggerHelper.Error($"IO心跳信号输出线程出错,线程已取消:{oex}！");
            }
            catch (Exception ex)
            {
                LoggerHelper.Error($"IO心跳信号输出线程出错:{ex}");
            }
            finally
            {

            }
        }
        #endregion

        #region 信号输出
        /// <summary>
        /// 开关心跳信号
        /// </summary>
        /// <param name="turnOn"></param>
        public static bool SetHeartBeat(bool turnOn = true)
        {
            // Returns false when no Ping output is configured; otherwise true when the
            // controller's write returns 0.
            if (IoPingOutSetting == null) return false;
            return Write(IoPingOutSetting, turnOn);
        }

        /// <summary>
        /// 获取监听输入端口的配置名称
        /// </summary>
        public static string GetMonitorIoName(int port)
        {
            // First Feed setting with this port in Priority order, of any mode or card; null when
            // there is none or no config has been loaded.
            return _monitorPorts?.FirstOrDefault(x => x.Port == port && x.EventType == IOPortEventType.Feed)?.Name;
        }

        /// <summary>
        /// 线程安全的，通知监听、输出线程执行信号输出
        /// </summary>
        /// <param name="port">A port</param>
        public static bool EnqueueOutputIoSignal(int port)
        {
            // False before Start or after Stop; otherwise the queue's Add result. The pulse
            // happens later on the output thread, so true means queued, not written.
            if (!IsStarted || _ioOutputSignalQueue == null) return false;
            return _ioOutputSignalQueue.Add(port);
        }

        /// <summary>
        /// 线程安全的，通知监听、输出线程执行信号输出
        /// </summary>
        public static bool EnqueuePingIoSignal()
        {
            // Also false unless the ping thread has created the queue in question-and-answer mode;
            // the thread pulses once for each item it takes.
            if (!IsStarted || _ioPingOutputSignalQueue == null) return false;
            return _ioPingOutputSignalQueue.Add(1);
        }

        /// <summary>
        /// 触发指定的IO口输出（闪烁）
        /// </summary>
        /// <param name="port"></param>
        /// <returns></returns>
        public static bool SignalOutput(int port)
        {
            // Matches output settings only, first in Priority order; input ports and ExtendCardNo
            // are not considered.
            IOPortSetting outputPort = _monitorPorts?.FirstOrDefault(x => x.Port == port && x.Mode == 1);
            if (outputPort != null) return SignalOutput(outputPort);
            LoggerHelper.Error($"IO口号:{port}未配置，输出失败!");
            return false;
        }

        /// <summary>
        /// A异步方法，输出信号，当输出完成时返回true, 其他情况为false
        /// </summary>
        /// <param name="outputPort"></param>
        /// <returns></returns>
        public static Task<bool> SignalOutputAsync(IOPortSetting outputPort)
        {
            // Runs the blocking pulse on a thread-pool thread, which is held for the port's
            // Duration.
            return Task.Run(() => SignalOutput(outputPort));
        }

        /// <summary>
        /// 输出信号，当输出完成时返回true, 其他情况为false
        /// </summary>
        /// <param name="outputPort"></param>
        /// <returns></returns>
        public static bool SignalOutput(IOPortSetting outputPort)
        {
            // The controller check happens once before the pulse; the calling thread is then
            // blocked for Duration ms.
            if (!CheckIoController($"IO口:{outputPort?.Port}-{outputPort?.Name}输出信号失败"))
            {
                return false;
            }

            // The value returned is that of the second write.
            bool success = Write(outputPort, true); // 输出信号
            // With a Duration of 100 the port is on for about 100 ms before the reverse level is
            // written.
            Thread.Sleep(outputPort.Duration);
            success = Write(outputPort, false); // 输出取反信号

            return success;
        }

        /// <summary>
        /// 控制IO端口开通还是关闭
        /// </summary>
        /// <param name="portData"></param>
        /// <param name="turnOn"></param>
        /// <returns></returns>
        public static bool Write(IOPortSetting portData, bool turnOn)
        {
            // Input ports (mode 0) can be written only on LocalVisualIOController; any other mode
            // is treated as an output. Unlike SignalOutput and Read, this does not call
            // CheckIoController.
            if (portData.Mode == 0)
            {
                if (_ioController is LocalVisualIOController)
                {
                    return WriteInput(portData, turnOn);
                }
                else
                {
                    string tips = $"IO卡不支持写入输入端口,{portData.Port}-{portData.Name}!";
                    LoggerHelper.Error(tips);
                    return false;
                }
            }
            else
            {
                if (portData.ExtendCardNo > 0)
                {
                    // turnOn selects Level and off selects ReverseLevel, so a port with Level 0
                    // and ReverseLevel 1 is driven to 0 when turned on; success means the
                    // controller returned 0.
                    return _ioController.WriteEx(portData.Port, portData.ExtendCardNo, turnOn ? portData.Level : portData.ReverseLevel) == 0;
                }
                return _ioController.Write(portData.Port, turnOn ? portData.Level : portData.ReverseLevel) == 0;
            }
        }
        /// <summary>
        /// 控制IO输入端口开通还是关闭 - LocalVisualIOController
        /// </summary>
        /// <param name="portData"></param>
        /// <param name="turnOn"></param>
        /// <returns></returns>
        public static bool WriteInput(IOPortSetting portData, bool turnOn)
        {
            // Returns false for any other controller type.
            if (_ioController is LocalVisualIOController ioCard)
            {
                return ioCard.WriteInput(portData.Port, turnOn ? portData.Level : portData.ReverseLevel) == 0;
            }
            return false;
        }

        /// <summary>
        /// 读取IO口电平值
        /// </summary>
        public static int Read(IOPortSetting portData)
        {
            // Returns 0 when the controller is unavailable, the same value as a low level.
            int level = 0; // default;
            if (!CheckIoController($"IO口:{portData.Port}-{portData.Name}读取信号失败"))
            {
                return level;
            }
            if (portData.Mode == 0)
            {
                level = portData.ExtendCardNo > 0 ? _ioController.ReadInputEx(portData.Port, portData.ExtendCardNo) : _ioController.ReadInput(portData.Port);
            }
            else
            {
                level = portData.ExtendCardNo > 0 ? _ioController.ReadOutputEx(portData.Port, portData.ExtendCardNo) : _ioController.ReadOutput(portData.Port);
            }
            return level;
        }

        /// <summary>
        /// 读取IO组合值,每位代表电平
        /// </summary>
        /// <param name="portData"></param>
        /// <returns>字节数组-0位最低端口，n位数最高端口，每个端口值的电平代表的0\1</returns>
        public static byte[] ReadBatch(IOCardGroup portData)
        {
            // When the controller is unavailable this returns four zero bytes, the same length as
            // a real read, so the monitor thread sees every port of the group as low.
            uint level = 0; // default;
            if (!CheckIoController($"IO组:{portData.GroupNumber} 批量读取失败"))
            {
                return BitConverter.GetBytes(level);
            }

            if (portData.Type == 0)
            {
                level = portData.ExtendCardNo > 0 ? _ioController.ReadInputBatchEx(portData.GroupNumber, portData.ExtendCardNo) : _ioController.ReadInputBatch(portData.GroupNumber);
            }
            else
            {
                level = portData.ExtendCardNo > 0 ? _ioController.ReadOutputBatchEx(portData.GroupNumber, portData.ExtendCardNo) : _ioController.ReadOutputBatch(portData.GroupNumber);
            }
            // On little-endian machines (BitConverter.IsLittleEndian) byte 0 holds bits 0-7 of the
            // value, so bit n becomes index n of the monitor thread's BitArray.
            return BitConverter.GetBytes(level);
        }

        /// <summary>
        /// 是否开启了三色灯（输入输出关联）
        /// 开启后输出IO和下料、进料相联动
        /// 关闭后由程序直接控制三色灯
        /// </summary>
        private static bool IsEnableThreeColorLight => AppConfig.Instance.IsEnableThreeColorLight;
        /// <summary>
        /// Only when the light feature is enabled; old timers are disposed first. Timers start
        /// disabled and only TurnThreeColorLight starts them; Red and Green have no timer, so
        /// Infinite on them falls through to a single write.
        /// </summary>
        private static void InitThreeColorLightTimer()
        {
            if (!IsEnableThreeColorLight) return;
            ClearThreeColorLightTimer();
            _threeColorControlTimers = new Dictionary<ThreeColorEnum, System.Timers.Timer>();
            // The 1200 ms interval is replaced by Duration + 400 in TurnThreeColorLight before the
            // timer is started; AutoReset repeats the tick.
            var yellowLightTimer = new System.Timers.Timer(1200)
            {
                AutoReset = true,
                Enabled = false
            };
            // Elapsed runs on a thread-pool thread, so each tick's pulse blocks that thread for
            // the port's Duration.
            yellowLightTimer.Elapsed += (object sender, System.Timers.ElapsedEventArgs e) => ThreeColorLightTurnTimerCallBack(ThreeColorEnum.Yellow);
            _threeColorControlTimers.Add(ThreeColorEnum.Yellow, yellowLightTimer);

            var buzzerTimer = new System.Timers.Timer(1200)
            {
                AutoReset = true,
                Enabled = false
            };
            buzzerTimer.Elapsed += (object sender, System.Timers.ElapsedEventArgs e) => ThreeColorLightTurnTimerCallBack(ThreeColorEnum.Buzzer);
            _threeColorControlTimers.Add(ThreeColorEnum.Buzzer, buzzerTimer);
        }

        /// <summary>
        /// Disposing stops the timers; nothing happens when the feature is disabled or the timers
        /// were never created.
        /// </summary>
        private static void ClearThreeColorLightTimer()
        {
            if (!IsEnableThreeColorLight) return;
            if (_threeColorControlTimers == null) return;
            foreach (var timer in _threeColorControlTimers.Values)
            {
                timer.Dispose();
            }
            _threeColorControlTimers.Clear();
        }

        /// <summary>
        /// Each tick pulses the colour's port once; with an interval of Duration + 400 and a
        /// Duration of 500 the light is on 500 ms and off 400 ms, repeating.
        /// </summary>
        private static void ThreeColorLightTurnTimerCallBack(object data)
        {
            if (data is ThreeColorEnum color)
            {
                var outputPort = GetThreeColorLightPort(color);
                if (outputPort == null) return;
                IOMonitorManager.SignalOutput(outputPort);
            }
        }

        /// <summary>
        /// 开关三色灯
        /// </summary>
        /// <param name="colorLight">颜色名称、开/关及是否无限闪烁</param>
        public static bool TurnThreeColorLight(ThreeColorState colorLight)
        {
            // Returns false when the feature is off, the controller is unavailable or no port
            // matches the colour.
            if (!IsEnableThreeColorLight) return false;
            if (!CheckIoController($"无法操作三色灯-{colorLight.Name}!")) return false;
            var outputPort = GetThreeColorLightPort(colorLight.Name);
            if (outputPort == null) return false;

            // Only Yellow and Buzzer have timers. Infinite starts blinking and returns without a
            // direct write; otherwise the timer is stopped and the call waits one Duration, the
            // length of a pulse in progress, before the final write.
            if (_threeColorControlTimers.ContainsKey(colorLight.Name))
            {
                System.Timers.Timer timer = _threeColorControlTimers[colorLight.Name];
                if (colorLight.Infinite)
                {
                    // Example: a Duration of 300 gives a 700 ms interval.
                    timer.Interval = outputPort.Duration + 400; //间歇一段时间再重新亮
                    timer.Start();
                    return true;
                }
                else
                {
                    timer.Stop();
                    Thread.Sleep(outputPort.Duration);
                }
            }
            // Returns true whatever the Write result is.
            Write(outputPort, colorLight.TurnOn);
            return true;
        }


        /// <summary>
        /// Picks the first output ThreeColorLight setting in Priority order whose name contains the
        /// colour word, Chinese or English, ignoring English case, so "Red lamp" matches Red; any
        /// name containing "鸣" matches Buzzer.
        /// </summary>
        private static IOPortSetting GetThreeColorLightPort(ThreeColorEnum colorLight)
        {
            var threeColorLightOutPorts = _monitorPorts.Where(x => x.Mode == 1 && x.EventType == IOPortEventType.ThreeColorLight);
            IOPortSetting outputPort = null; // 根据保存的IO端口事件类型判断如何关联输出
            switch (colorLight) // 根据保存的IO端口事件类型判断如何关联输出
            {
                case ThreeColorEnum.Red:
                    {
                        outputPort = threeColorLightOutPorts.FirstOrDefault(x => x.Name.Contains("红") || x.Name.ToLower().Contains("red"));
                        break;
                    }
                case ThreeColorEnum.Yellow:
                    {
                        outputPort = threeColorLightOutPorts.FirstOrDefault(x => x.Name.Contains("黄") || x.Name.ToLower().Contains("yellow"));
                        break;
                    }
                case ThreeColorEnum.Green:
                    {
                        outputPort = threeColorLightOutPorts.FirstOrDefault(x => x.Name.Contains("绿") || x.Name.ToLower().Contains("green"));
                        break;
                    }
                case ThreeColorEnum.Buzzer:
                    {
                        outputPort = threeColorLightOutPorts.FirstOrDefault(x => x.Name.Contains("蜂鸣") || x.Name.ToLower().Contains("鸣"));
                        break;
                    }
            }
            if (outputPort == null)
            {
                LoggerHelper.Warn($"三色灯-{colorLight}IO输出端口未配置，操作失败");
            }
            return outputPort;
        }
        #endregion

        #region 通知
        /// <summary>
        /// 三色灯操作状态
        /// </summary>
        public struct ThreeColorState
        {
            public ThreeColorEnum Name;
            public bool TurnOn;
            /// <summary>
            /// Infinite only has effect for Yellow and Buzzer, the colours with blink timers.
            /// </summary>
            public bool Infinite;
            public ThreeColorState(ThreeColorEnum name, bool turnOn, bool infinite = false)
            {
                Name = name;
                TurnOn = turnOn;
                Infinite = infinite;
            }
        }

        /// <summary>
        /// 三色灯及蜂鸣器
        /// </summary>
        public enum ThreeColorEnum
        {
            /// <summary>
            /// 红灯
            /// </summary>
            Red = 0,
            /// <summary>
            /// 黄灯
            /// </summary>
            Yellow = 1,
            /// <summary>
            /// 绿灯
            /// </summary>
            Green = 2,
            /// <summary>
            /// 蜂鸣器
            /// </summary>
            Buzzer = 3,
        }

        /// <summary>
        /// 输入端口改变触发事件
        /// </summary>
        public static event EventHandler<IOPortTriggerEventArgs> IoSignalTrigger;

        /// <summary>
        /// Raised on the command thread with a null sender; a slow handler delays the next record,
        /// and its exceptions are caught and logged by the command loop.
        /// </summary>
        private static void OnIoSignalTrigger(IOPortTriggerEventArgs e)
        {
            IoSignalTrigger?.Invoke(null, e);
        }

        /// <summary>
        /// Publishes the whole card record on any change, before the per-port MonitorMode
        /// filtering; null is ignored.
        /// </summary>
        private static void OnIoStateTrigger(IoStateChangeNotificationData notificationData) 
        {
            if (notificationData == null) return;
            EventNotificationCenter.Publish(notificationData);
        }
        #endregion


        #region 外部开始测试信号触发的事件通知

        /// <summary>
        /// 检查IO控制卡是否可用
        /// </summary>
        /// <param name="errorMessage"></param>
        private static bool CheckIoController(string errorMessage = null)
        {
            // Returns false when no controller is set or it is not initialized, putting the
            // controller's own LastError and the caller's message into LastError.
            if (_ioController == null || !_ioController.Initialized)
            {
                LastError = "未配置IO控制卡或初始化失败(" + _ioController?.LastError + ")! " + errorMessage;
                LoggerHelper.Error(LastError);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 初始化IO控制卡实例
        /// </summary>
        /// <returns></returns>
        public static bool TryGetIOControllerInstance(out IIOController ioController)
        {
            // Start passes _ioController as this out argument, so the field is null from here
            // until the lookup assigns it.
            ioController = null;
            try
            {
                // 加载配置信息
                _ioControllerSetting = AppConfig.Instance.IoSetting;
                // Ports are sorted by ascending Priority, so every FirstOrDefault lookup in this
                // class takes the lowest Priority value first; the config is reloaded on every
                // call.
                _monitorPorts = _ioControllerSetting.Ports.OrderBy(o => o.Priority).ToList();
                // A missing or unknown controller type fails and is reported through
                // MessageCenter.
                if (!_ioControllerInstances.TryGetValue(_ioControllerSetting?.IOControllerType ?? string.Empty, out ioController) || ioController == null)
                {
                    MessageCenter.Instance.Error("获取IO卡实例出错，无效的IO卡类型:" + _ioControllerSetting?.IOControllerType);
                    return false;
                }
                
                // Init is called only while not initialized, so a controller reused across Start
                // and Stop is set up once; a failed Init returns false while _ioController still
                // holds the instance.
                if (ioController != null && !ioController.Initialized)
                {
                    ioController.Init();
                }
                _ioController = ioController;
                return ioController.Initialized;
            }
            catch (Exception ex)
            {
                // Any exception while loading the config or initializing is logged, shown, and
                // turned into a false result.
                LastError = "创建IOController实例出错,Type:" + _ioControllerSetting?.IOControllerType + ",Error:" + ex.Message;
                LoggerHelper.Error(LastError);
                MessageCenter.Instance.Error(LastError);               
                return false;
            }
        }

        /// <summary>
        /// 卡端口启动信号
        /// </summary>
        public static event EventHandler PortStartSignal;

        /// <summary>
        /// 卡端口转盘到位信号
        /// </summary>
        public static event EventHandler PortTurntableOkSignal;

        /// <summary>
        /// 开始监听启动及转盘到位信号
        /// </summary>
        /// <returns></returns>
        public static bool StartListening()
        {
            // A second call while a loop runs returns true without starting another loop.
            if (_isListening) return true;

            _cardListeningCst = new CancellationTokenSource();
            // The loop keeps its own token, so a StartListening right after StopListening does not
            // hand the old loop the new, uncancelled source.
            var token = _cardListeningCst.Token;

            // Polls every 10 ms with fixed ports, not taken from config: input 1 at 0 raises
            // PortStartSignal on every poll while it stays 0; input 7 at 1 with output 1 at 0
            // waits for AxisMoveResetEvent. There is no controller check, so Start must have set
            // _ioController first.
            Task.Run(() =>
            {
                while (!token.IsCancellationRequested)
                {
                    if (_ioController.ReadInput(1) == 0)
                    {
                        Debug.WriteLine("收到启动信号");
                        OnPortStartSignal();
                    }
                    if (_ioController.ReadInput(7) == 1 && _ioController.ReadOutput(1) == 0)
                    {
                        // The AutoResetEvent is consumed by one successful wait, so each Set
                        // allows at most one turntable event.
                        if (AxisMoveResetEvent.WaitOne(10))
                        {
                            Debug.WriteLine("收到转盘到位信号");
                            OnPortTurntableOkSignal();
                            // During this 3 s pause the start signal is not checked either.
                            Thread.Sleep(TimeSpan.FromSeconds(3));
                        }
                    }
                    Thread.Sleep(_cardPortListeningDelay);
                }
            }, _cardListeningCst.Token);
            _isListening = true;
            return true;
        }

        /// <summary>
        /// 停止监听
        /// </summary>
        public static void StopListening()
        {
            if (_isListening)
            {
                // The loop sees the cancellation at its next check, after the current poll or 3 s
                // pause.
                _cardListeningCst.Cancel();
                _isListening = false;
            }
        }

        /// <summary>
        /// Raised on the thread pool so handlers don't hold up polling; events can therefore be
        /// handled at the same time and out of order.
        /// </summary>
        private static void OnPortStartSignal()
        {
            Task.Run(() => 
            {
                PortStartSignal?.Invoke(null, EventArgs.Empty);
            });
        }

        private static void OnPortTurntableOkSignal()
        {
            Task.Run(() =>
            {
                PortTurntableOkSignal?.Invoke(null, EventArgs.Empty);
            });
        }
        #endregion



    }
}
