/*
 * Drives an LMI laser sensor through the GoSdk to capture surface scans. OnInit can first start
 * the configured accelerator executable. It then constructs the KApi and GoSdk libraries, connects
 * to the sensor at the stored IP, selects surface mode, and registers OnReceiveData as the data
 * handler. Start takes the base scan slot, starts acquisition, resets CurrentScanData, zeroes the
 * z buffer, and arms the timeout timer. OnReceiveData converts the uniform surface heights into
 * floats in _zValues and passes them and the intensity image to CurrentScanData. Its finally block
 * calls Stop, which disarms the timer and frees the slot. A timeout also ends in Stop.
 */
using Keyboard;
using Keyboard.Core;
using SeldeVan.Scan3D;
using Lmi3d.GoSdk;
using Lmi3d.GoSdk.Messages;
using Lmi3d.Zen;
using Lmi3d.Zen.Io;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace SeldeVan._3D
{
    /// <summary>
    /// LMI-3D激光控制器API，调用Init方法后，使用Start方法启动扫描
    /// </summary>
    public class LMI3DManager : Base3DManager<LMI3DData>
    {
        /// <summary>
        /// Lazy&lt;T&gt; builds the shared instance on first use of Instance, thread-safely by
        /// default.
        /// </summary>
        private static readonly Lazy<LMI3DManager> _lazyInstance = new Lazy<LMI3DManager>(() => new LMI3DManager());
        public static LMI3DManager Instance => _lazyInstance.Value;
        /// <summary>
        /// Written in place of samples the sensor reports as short.MinValue, that is, points with
        /// no height.
        /// </summary>
        private const float InvalidZValue = 100.0f;
        // create the system object pointers
        private GoSystem _lmiSystem;
        private GoAccelerator _lmiAccelerator;
        private GoSensor _lmiSensor;
        private GoSetup _lmiSetup;
        private Process _lmiGoAcceleratorProcess;
        public override string Name { get; protected set; } = "LMI";
        public LMI3DManager()
        {
        }
        /// <summary>
        /// The library constructors run before any GoSystem is created. Errors are rethrown, so the
        /// base Init catch logs them and leaves Initialized false.
        /// </summary>
        protected override bool OnInit()
        {
            try
            {

                //启动GoAccelerator 
                bool isStarted = StartGoAccelerator();

                // KApi必须作为对KApi，Gosdk库使用GoSdk类的最终类型进行编译；参考SDK开发指南以获取详细信息
                KApiLib.Construct();

                // GoSdkLib必须作为对KApi，Gosdk库使用GoSdk类的最终类型进行编译；参考SDK开发指南以获取详细信息
                GoSdkLib.Construct();

                // 构造传感器对象
                _lmiSystem = new GoSystem();
                KIpAddress ipAddress = KIpAddress.Parse(IPAddress);
                _lmiSensor = _lmiSystem.FindSensorByIpAddress(ipAddress);

                // Setup is read only after the connection is made.
                _lmiSensor.Connect();
                // Get the sensor's Setup subsystem.
                _lmiSetup = _lmiSensor.Setup;

                // 将传感器设置为Surface模式以采集表面数据
                _lmiSetup.ScanMode = GoMode.Surface;

                // 配置数据流
                _lmiSystem.EnableData(true);

                // 注册数据接收事件
                _lmiSystem.SetDataHandler(OnReceiveData);


                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The accelerator is stopped first, then the system disconnects, and the SDK objects are
        /// disposed and set to null. Start then reports failure until Init runs again.
        /// </summary>
        protected override bool OnUnInit()
        {
            StopGoAccelerator();
            _lmiSystem?.Disconnect();
            _lmiSetup?.Dispose();
            _lmiSensor?.Dispose();
            _lmiSystem?.Dispose();
            _lmiSetup = null;
            _lmiAccelerator = null;
            _lmiSensor = null;
            _lmiSystem = null;
            return true;
        }
        /// <summary>
        /// 启动GoAccelerator 
        /// </summary>
        /// <returns></returns>
        public bool StartGoAccelerator()
        {
            //是否需要启动加速服务
            if (!AppConfig.Instance.LmiGoAcceleratorEnable)
                return false;
            string goAcceleratorPath = AppConfig.Instance.LmiGoAccelerator;
            try
            {
                //检测路径是否存在
                if (string.IsNullOrEmpty(AppConfig.Instance.LmiGoAccelerator) || !File.Exists(goAcceleratorPath))
                {
                    LastError = "Lmi GoAccelerator 服务启动失败,无效的路径:" + goAcceleratorPath;
                    ErrorLog(LastError);
                    return false;
                }

                //是否已经启动加速服务
                string goAcceleratorName = Path.GetFileNameWithoutExtension(goAcceleratorPath);
                if (IsGoAcceleratorsStarted(goAcceleratorName))
                    return true;

                _lmiGoAcceleratorProcess = new Process();
                _lmiGoAcceleratorProcess.StartInfo.FileName = goAcceleratorPath;
                _lmiGoAcceleratorProcess.StartInfo.UseShellExecute = true;
                // With UseShellExecute, the runas verb asks Windows to run the executable with
                // elevation.
                _lmiGoAcceleratorProcess.StartInfo.Verb = "runas";
                bool isStarted = _lmiGoAcceleratorProcess.Start();
                if (isStarted)
                {
                    int tickCount = Environment.TickCount;
                    int sleepTime = AppConfig.Instance.LmiInitSleepMilliseconds;
                    //启动进程
                    // Waits at least sleepTime, and longer only while the started process still
                    // runs without showing up under its name.
                    while (!IsGoAcceleratorsStarted(goAcceleratorName) && !_lmiGoAcceleratorProcess.HasExited || Environment.TickCount - tickCount < sleepTime)
                    {
                        // For example, with LmiInitSleepMilliseconds at 3000 and the process found
                        // after 500 ms, the elapsed-time condition still keeps the loop sleeping
                        // in 100 ms steps until about 3000 ms.
                        Thread.Sleep(100);
                    }
                }
                // Reflects only whether Process.Start succeeded, not whether the service appeared
                // within the wait.
                return isStarted;
            }
            catch (Exception ex)
            {
                LastError = "Lmi GoAccelerator 服务启动出错,路径:" + goAcceleratorPath + ",Error:" + ex.Message;
                ErrorLog(LastError, ex);
                return false;
            }
        }
        /// <summary>
        /// 关闭进程
        /// </summary>
        /// <returns></returns>
        public bool StopGoAccelerator()
        {
            //是否需要启动加速服务
            if (!AppConfig.Instance.LmiGoAcceleratorEnable)
                return false;

            string goAcceleratorPath = AppConfig.Instance.LmiGoAccelerator;
            //检测路径是否存在
            if (string.IsNullOrEmpty(goAcceleratorPath) || !File.Exists(goAcceleratorPath))
            {
                LastError = "Lmi GoAccelerator 服务启动失败,无效的路径:" + goAcceleratorPath;
                ErrorLog(LastError);
                return false;
            }

            try
            {
                // Disposing the Process object only frees its handle. The process itself is ended
                // by the Kill loop below.
                _lmiGoAcceleratorProcess?.Dispose();
                _lmiGoAcceleratorProcess = null;
                string goAcceleratorName = Path.GetFileNameWithoutExtension(goAcceleratorPath);
                Process[] processes = Process.GetProcessesByName(goAcceleratorName);
                if (processes.Length == 0)
                    return true;
                foreach (Process p in processes)
                {
                    if (!p.HasExited)
                    {
                        p.Kill();
                    }
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool IsGoAcceleratorsStarted(string processName)
        {
            try
            {
                Process[] processes = Process.GetProcessesByName(processName);
                return processes.Length != 0;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// The steps that follow TryScanEnter run while the scan slot is held. IsStarted is set
        /// last, so any failure before it goes to the catch with the flag still false.
        /// </summary>
        public override bool Start(LMI3DData scanData = null)
        {
            if (!Initialized || _lmiSystem == null)
                return false;
            try
            {
                if (!TryScanEnter())
                    return false;

                _lmiAccelerator?.Start();
                _lmiSystem.Start();
                CurrentScanData = scanData ?? new LMI3DData();
                CurrentScanData.Start();
                ClearArraySize();

                // A period of 0 makes the timer fire once, MaxMillisecondsTimeout ms after the
                // start.
                _runTimeoutTimer?.Change(MaxMillisecondsTimeout, 0);
                IsStarted = true;
                return true;
            }
            catch (Exception ex)
            {
                LastError = Name + "控制器(" + IPAddress + ")启动扫描出错:" + ex.Message;
                ErrorLog(LastError, ex);
                // Start sets IsStarted only after everything succeeds, so on failure Stop returns
                // early, and the slot taken above is released here.
                Stop();
                ReleaseScanSemaphore();
                return false;
            }
        }

        /// <summary>
        /// When no scan is running, the early return happens before the try, so the finally does
        /// not release the slot. Otherwise the slot is released even if stopping throws.
        /// </summary>
        public override bool Stop()
        {
            if (_lmiSystem == null)
                return false;
            if (!IsStarted)
                return true;
            try
            {
                _lmiAccelerator?.Stop();
                _lmiSystem.Stop();
                // Clearing IsRunMode means later Init failures are no longer reported through
                // ErrorLog until the flag is set again.
                IsRunMode = false;
                IsStarted = false;
                _runTimeoutTimer?.Change(Timeout.Infinite, Timeout.Infinite);
                return true;
            }
            catch (Exception ex)
            {
                LastError = Name + "控制器(" + IPAddress + ")停止扫描出错:" + ex.Message;
                ErrorLog(LastError, ex);
                return false;
            }
            finally
            {
                ReleaseScanSemaphore();
            }
        }

        private void OnReceiveData(KObject data)
        {
            try
            {
                int tickCount = Environment.TickCount;

                //在处理完使用使用结束后，调用Dispose方法
                //dataset是KObject类的数据集类
                //接收的数据可以包含多种不同类型的数据
                GoDataSet dataset = data as GoDataSet;
                if (dataset == null)
                {
                    LastError = Name + "数据采集回调出错，无效的数据类型:" + data?.GetType().FullName;
                    ErrorLog(LastError);
                    return;
                }
                // One dataset can hold several messages. Each is handled by its type, and types
                // not listed here are skipped.
                for (int i = 0; i < dataset.Count; i++)
                {
                    GoDataMsg dataObj = (GoDataMsg)dataset.Get(i);
                    switch (dataObj.MessageType)
                    {
                        //轮廓数据返回的是一种数据数组类型，Z轴坐标采集缺失的情况应该被舍弃，无效的Z数据用-32.768标记，进行离线后处理
                        case GoDataMessageType.UniformSurface:
                            {
                                //GoUniformAlpha实际表现出来的是一张图片的数据
                                GoUniformSurfaceMsg result = (GoUniformSurfaceMsg)dataObj;

                                int width = (int)result.Width;
                                int length = (int)result.Length;
                                // Row-major layout: point (y, x) sits at y*width + x, e.g. width
                                // 1000, row 2, column 5 gives index 2005.
                                int size = width * length;
                                //Z轴的坐标系数
                                float zResolution = result.ZResolution / 1000000f;
                                float zOffset = result.ZOffset / 1000f;
                                // The buffer is resized only when the surface size differs from
                                // the previous scan.
                                ResetArraySize(size);
                                //z轴信息：使用了zResolution进行分辨的数据是分辨后的有符号整数值，需要转换成实际值
                                for (int y = 0; y < length; y++)
                                {
                                    for (int x = 0; x < width; x++)
                                    {
                                        short value = result.Get(y, x);
                                        float zValue = value == short.MinValue ? InvalidZValue : zOffset + value * zResolution;//Z轴偏移
                                        _zValues[y * width + x] = zValue;
                                    }
                                }
                                // The same _zValues array is used again for every scan and is
                                // zeroed by the next Start.
                                CurrentScanData.Set3DData(_zValues, size, width, length, zResolution);
                            }
                            break;
                        case GoDataMessageType.SurfacePointCloud:
                            {
                                GoSurfacePointCloudMsg result = (GoSurfacePointCloudMsg)dataObj;
                                long width = result.Width;
                                long length = result.Length;
                                long size = width * length;
                                IntPtr pointCloudPtr = result.Data;
                            }
                            break;
                        //灰度图是摄像头获取的图像数据，可以根据需要保存下来供机械手参考
                        case GoDataMessageType.SurfaceIntensity:
                            {
                                GoSurfaceIntensityMsg result = (GoSurfaceIntensityMsg)dataObj;
                                long width = result.Width;
                                long length = result.Length;
                                long size = width * length;

                                IntPtr intensityImagePtr = result.Data;
                                // The message dimensions are long values, narrowed to int for
                                // SetImageData along with the size.
                                CurrentScanData.SetImageData(intensityImagePtr, (int)size, (int)width, (int)length);
                            }
                            break;
                    }
                }
                CurrentScanData.Stop();
                LoggerHelper.Info($"{Name}数据采集回调完成，耗时:{Environment.TickCount - tickCount}");
            }
            catch (Exception ex)
            {
                LastError = Name + "数据采集回调出错:" + ex.Message;
                ErrorLog(LastError, ex);
                // A failed conversion marks the scan data with the error, so waiting callers see
                // it as not successful.
                CurrentScanData.Error(LastError);
            }
            finally
            {
                // Runs on every path, so each dataset received ends the current scan, frees the
                // slot, and disarms the timeout.
                data?.Dispose();
                Stop();
            }

        }

        /// <summary>
        /// Releases the SDK objects and the accelerator process handle, then lets the base class
        /// dispose the semaphore and timer and clear its flags.
        /// </summary>
        public override void Dispose()
        {
            _lmiSystem?.Dispose();
            _lmiSensor?.Dispose();
            _lmiAccelerator?.Dispose();
            _lmiSetup?.Dispose();
            _lmiGoAcceleratorProcess?.Dispose();
            base.Dispose();
        }
    }
}
