/*
 * Abstract base for 3D scanner controllers that adds connection, scan locking, timeout and result
 * waiting around hardware-specific hooks. Init loads the config, checks the IP, and calls OnInit.
 * Subclasses override Start and Stop. A one-slot semaphore lets only one scan run at a time, and a
 * one-shot timer calls OnScanTimeoutCallback if the scan does not finish in time. Callers read
 * results through TryGetScanDataAsync, which polls CurrentScanData.IsFinished. The z buffer
 * _zValues is reused across scans.
 */
using Keyboard.Core;
using Keyboard.Core.Message;
using SeldeVan.Material;
using SeldeVan.Scan3D;
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace SeldeVan._3D
{
    public abstract class Base3DManager<T> : IDisposable where T : Base3DScanData, new()
    {
        /// <summary>
        /// Static in a generic class, so each closed Base3DManager type has its own lock, shared by
        /// all of its instances.
        /// </summary>
        private static readonly object _initLocker = new object();
        protected readonly SemaphoreSlim _scanSemaphoreSlim;
        protected static readonly ConcurrentDictionary<string, double[]> Scan3dDataDictionary = new ConcurrentDictionary<string, double[]>();
        protected float[] _zValues;
        protected CancellationTokenSource _runTimeoutCst;
        protected Timer _runTimeoutTimer;

        protected Base3DManager()
        {
            _scanSemaphoreSlim?.Dispose();
            // Initial and maximum count are both 1. Only one scan can hold the slot.
            _scanSemaphoreSlim = new SemaphoreSlim(1, 1);
            // Created disarmed. Subclasses arm it when a scan starts and disarm it when the scan
            // stops.
            _runTimeoutTimer = new Timer(OnScanTimeoutCallback, null, Timeout.Infinite, Timeout.Infinite);
            _zValues = new float[0];
        }

        /// <summary>
        /// Reallocates only when the length changes. Array.Resize keeps the old values up to the
        /// shorter length. An equal size keeps the current contents.
        /// </summary>
        protected void ResetArraySize(int newSize)
        {
            if (_zValues != null && _zValues.Length == newSize)
                return;
            Array.Resize(ref _zValues, newSize);
        }

        /// <summary>
        /// Zeroes the buffer in place without reallocating, so references held elsewhere still
        /// point to the same array.
        /// </summary>
        protected void ClearArraySize()
        {
            if (_zValues == null)
                return;
            Array.Clear(_zValues, 0, _zValues.Length);
        }

        /// <summary>
        /// Waits at most 10 ms for the slot. A running scan makes this fail with LastError set, and
        /// the caller must then abort its start.
        /// </summary>
        protected bool TryScanEnter()
        {
            //Lmi3d的Hie算法存在无法绘制完全问题,不可以异步扫描数据
            if (!_scanSemaphoreSlim.Wait(10))
            {
                LastError = Name + "控制器(" + IPAddress + ")正在扫描数据，无法重复启动";
                return false;
            }

            return true;
        }

        protected void ReleaseScanSemaphore()
        {
            // Releasing a full SemaphoreSlim throws. The count check makes repeated or unpaired
            // calls harmless.
            if (_scanSemaphoreSlim.CurrentCount == 0)
                _scanSemaphoreSlim.Release();
        }

        /// <summary>
        /// Runs on a timer thread. It acts only if the current scan has not finished: it marks the
        /// data with an error and calls Stop.
        /// </summary>
        protected void OnScanTimeoutCallback(object data)
        {
            if (!CurrentScanData.IsFinished)
            {
                LastError = $"{Name}数据采集超时({MaxMillisecondsTimeout}ms)，自动NG";
                ErrorLog(LastError);
                CurrentScanData.Error("数据采集超时");
                Stop();
            }
        }

        public virtual string Name { get; protected set; }
        /// <summary>
        /// 扫描最大超时时间
        /// </summary>
        public int MaxMillisecondsTimeout { get; set; } = 1000;
        /// <summary>
        /// Zvalue分辨率
        /// </summary>
        public float ZValueResolution { get; set; } = 100000;
        public bool Initialized { get; protected set; }
        public string LastError { get; protected set; }
        public string IPAddress { get; protected set; }
        public int IPPort { get; protected set; }
        public bool IsStarted { get; protected set; }
        public T CurrentScanData { get; protected set; }

        public bool IsRunMode { get; set; }
        protected virtual void ResetConnection(string ip)
        {
            // Uninitializes only when already connected to a different, non-empty address. The
            // same address, or no previous address, leaves the connection as it is.
            if (Initialized && !string.IsNullOrEmpty(IPAddress) && IPAddress != ip)
            {
                UnInit();
            }
        }

        /// <summary>
        /// 异步初始化
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        public Task<bool> InitAsync(string ip, int port = 0) => Task.Run(() => Init(ip, port));

        public bool Init(string ip, int port = 0)
        {
            // The static lock serializes Init calls, including those that come through InitAsync
            // on pool threads.
            lock (_initLocker)
            {
                try
                {
                    // Runs before the Initialized check, so every Init call reloads settings and
                    // may resize the z buffer, even when already connected.
                    LoadConfig();
                    if (Initialized)
                        return true;
                    // Only the IP is validated. The port is stored as given, and 0 is the default.
                    if(!System.Net.IPAddress.TryParse(ip,out var _))
                    {
                        LastError = $"{Name}控制器初始化失败，无效的地址:{ip}:{port}";
                        ErrorLog(LastError, null);
                        return false;
                    }

                    IPAddress = ip;
                    IPPort = port;
                    Initialized = OnInit();
                    return Initialized;
                }
                catch (Exception ex)
                {
                    LastError = $"{Name}控制器初始化出错，地址:{ip}:{port},Error:" + ex.Message;
                    // Errors during initialization are reported to the message center and the log
                    // only in run mode. LastError is always set.
                    if (IsRunMode) ErrorLog(LastError, ex);
                    Initialized = false;
                    return false;
                }
            }
        }

        /// <summary>
        /// Refuses while a scan is running. Returns true when Initialized ends up false, including
        /// when OnUnInit reports failure on an instance that was never initialized.
        /// </summary>
        public bool UnInit()
        {
            if (IsStarted)
            {
                LastError = Name + "控制器(" + IPAddress + ")卸载失败，正在扫描数据";
                ErrorLog(LastError);
                return false;
            }
            try
            {
                if (OnUnInit())
                {
                    Initialized = false;
                }

                return !Initialized;
            }
            catch (Exception ex)
            {
                LastError = Name + "控制器(" + IPAddress + ")卸载出错，Error:" + ex.Message;
                ErrorLog(LastError, ex);
                return false;
            }
        }

        protected abstract bool OnInit();
        protected abstract bool OnUnInit();
        /// <summary>
        /// 加载配置
        /// </summary>
        protected virtual void LoadConfig()
        {
            // Used when no material scan setting exists. With a setting, the size is Width times
            // Height, for example 2000 × 1500 gives 3,000,000 floats.
            int arraySize = 28000000;
            if (MaterialManager.Current?.ScanSetting != null)
            {
                MaxMillisecondsTimeout = MaterialManager.Current.ScanSetting.MaxScanMilliseconds;
                int newSize = MaterialManager.Current.ScanSetting.Width * MaterialManager.Current.ScanSetting.Height;
                if (newSize != arraySize)
                {
                    arraySize = newSize;
                }
            }

            ResetArraySize(arraySize);
        }
        public virtual bool Start(T scanData = null)
        {
            return true;
        }

        public virtual bool Stop()
        {
            return true;
        }

        /// <summary>
        /// Fails at once when not initialized or when no scan was ever started. Otherwise, on a
        /// pool thread, it polls every 10 ms until IsFinished or the timeout passes. A timeout of 0
        /// or less uses MaxMillisecondsTimeout. Data is returned even on timeout, but Success is
        /// then false.
        /// </summary>
        public virtual Task<OperationResult<T>> TryGetScanDataAsync(int millisecondsTimeout = 0)
        {
            if (!Initialized)
                return Task.FromResult(new OperationResult<T>
                {
                    Success = false
                });
            if (CurrentScanData == null)
                return Task.FromResult(new OperationResult<T>
                {
                    Success = false
                });
            //短时间同步等待结果返回
            return Task.Run(() =>
            {
                T newData = default;
                int timeOut = millisecondsTimeout <= 0 ? MaxMillisecondsTimeout : millisecondsTimeout;
                int tickCount = Environment.TickCount;
                // Subtracting Environment.TickCount values still gives the right elapsed time when
                // the counter wraps past int.MaxValue.
                while (!CurrentScanData.IsFinished && Environment.TickCount - tickCount < timeOut)
                {
                    Thread.Sleep(10);
                }

                newData = CurrentScanData;
                return new OperationResult<T>
                {
                    Success = newData != null && newData.IsFinished,
                    Data = newData
                };
            });
        }

        public virtual void Dispose()
        {
            _scanSemaphoreSlim?.Dispose();
            _runTimeoutCst?.Dispose();
            _runTimeoutTimer?.Dispose();
            Initialized = false;
            IsStarted = false;
        }

        /// <summary>
        /// Each error goes to the ListView message channel and to the logger. Null or empty
        /// messages are ignored.
        /// </summary>
        protected void ErrorLog(string message, Exception ex = null)
        {
            if (string.IsNullOrEmpty(message))
                return;
            MessageCenter.Instance.Error(message, MessageMode.ListView);
            LoggerHelper.Error(message, ex);
        }
    }
}
