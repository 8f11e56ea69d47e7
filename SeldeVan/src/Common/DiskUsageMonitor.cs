/*
 * Runs disk cleanup on a single low-priority background worker. The worker is fed through a shared
 * queue and driven by a lazily created singleton. Init clears the queue, creates a fresh
 * cancellation source and starts the worker loop. Enqueue accepts check requests only while
 * initialized. The loop takes one request at a time and first deletes date-named folders older
 * than the retention window. If the drive is still fuller than the threshold, it deletes the
 * oldest nested subfolders. UnInit and Dispose both cancel the source, which ends the loop.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Keyboard.Core;
using Keyboard.Core.Message;
using Keyboard.Core.ConcurrentCollection;

namespace SeldeVan.Common
{
    /// <summary>
    /// 磁盘使用率监控，如果达到指定率，则自动清除老旧数据
    /// </summary>
    public class DiskUsageMonitor : IDisposable
    {
        /// <summary>
        /// Lazy&lt;T&gt; with its default mode builds the instance once even under concurrent first
        /// access; the private constructor forces all use through Instance.
        /// </summary>
        private static readonly Lazy<DiskUsageMonitor> _lazyInstance
            = new Lazy<DiskUsageMonitor>(() => new DiskUsageMonitor());
        private readonly SemaphoreSlimQueueWorker<DiskCheckParam> _checkCommandQueue;
        /// <summary>
        /// Passed to Take as its wait limit, so an idle queue returns false and the loop goes back
        /// to recheck the cancellation token instead of blocking forever.
        /// </summary>
        private const int DequeueItemMaxTimeout = 5000; //清理处理的睡眠时间，防止反复占用CPU
        /// <summary>
        /// Replaced on every Init, so each worker run has its own token; UnInit and Dispose cancel
        /// whichever one is current.
        /// </summary>
        private CancellationTokenSource _cancellationToken;

        private DiskUsageMonitor()
        {
            _checkCommandQueue = new SemaphoreSlimQueueWorker<DiskCheckParam>();
        }

        /// <summary>
        /// 实例
        /// </summary>
        public static DiskUsageMonitor Instance => _lazyInstance.Value;

        /// <summary>
        /// 是否初始化
        /// </summary>
        public bool IsInitialize => _isInitialize;

        private bool _isInitialize = false;
        private bool _isDisposed = false;

        /// <summary>
        /// 如果无法获取检查时的返回信息，则可以通过此属性获取
        /// </summary>
        public string LastError { get; private set; }

        /// <summary>
        /// Init starts the cleanup worker; after UnInit has ended it, Init starts a new one.
        /// </summary>
        public void Init()
        {
            // Guards against starting a second worker loop on the same queue while one is already
            // running.
            if (_isInitialize) return;
            //如果由于软件异常退出，清特命令队列可能存在垃圾，重新启动时，把队列中的所有项移除。
            _checkCommandQueue.Clear();
            //新建取消任务
            _cancellationToken = new CancellationTokenSource();
            // The returned task is not kept; errors inside each iteration are caught and logged by
            // the loop itself.
            RunMonitorTask();
            _isInitialize = true;
        }

        public void UnInit()
        {
            // The flag is cleared before cancelling, so Enqueue rejects new requests at once even
            // while the worker is still winding down.
            _isInitialize = false;
            _cancellationToken?.Cancel();
        }

        /// <summary>
        /// 添加一项磁盘监控，立即触发一次检查
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool Enqueue(DiskCheckParam item)
        {
            if (false == _isInitialize)
            {
                item = null;
                return false;
            }

            if (item == null)
            {
                return false;
            }

            // The result is whatever the queue worker's Add reports; the cleanup itself happens
            // later on the worker thread.
            return _checkCommandQueue.Add(item);
        }

        private Task RunMonitorTask()
        {
            var token = _cancellationToken.Token;
            return Task.Factory.StartNew(() =>
                {
                    // LongRunning with the default scheduler gives the loop its own thread, so
                    // lowering that thread's priority does not affect pool threads.
                    Thread.CurrentThread.Priority = ThreadPriority.Lowest;

                    LoggerHelper.Info("DiskUsage Monitor Task Begin");
                    while (!token.IsCancellationRequested)
                    {
                        try
                        {
                            if (!_checkCommandQueue.Take(out var item, token, DequeueItemMaxTimeout))
                            {
                                continue;
                            }

                            DisposeDiskUsage(item);
                        }
                        catch (Exception e)
                        {
                            // Catching here keeps one failed cleanup, such as a locked file during
                            // Directory.Delete, from ending the loop for all later requests.
                            LoggerHelper.Error("DiskUsage Monitor Check Error::" + e.Message, e);
                        }
                    }
                    LoggerHelper.Info("DiskUsage Monitor Task End");
                },
                _cancellationToken.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Returns false only for a missing item or a folder that does not exist; the worker loop
        /// ignores the return value and relies on LastError and the log.
        /// </summary>
        private bool DisposeDiskUsage(DiskCheckParam item)
        {
            if (item == null || false == Directory.Exists(item.AppFolder))
            {
                LastError = "无效的磁盘路径:" + item?.AppFolder;
                LoggerHelper.Error(LastError);
                return false;
            }

            var ticks = Environment.TickCount;
            var appFolder = new DirectoryInfo(item.AppFolder);
            var now = DateTime.Now;

            if (item.KeepDays > 0)
            {
                // es. D:\DataCollection
                // 1, Ok: \2023-09-01\
                // 2, Problem: 文件目录名称解析问题。会以目标目录进行清理。
                var dirs = appFolder.GetDirectories("*", SearchOption.TopDirectoryOnly);
                // Example: today is 2023-09-05 and KeepDays is 1, so the cutoff is 2023-09-04
                // 00:00; a folder named "2023-09-04" gives a difference of 0 and is deleted, while
                // "2023-09-05" gives 1 and is kept.
                var keepDateTime = new DateTime(now.Year, now.Month, now.Day).AddDays(-item.KeepDays);

                foreach (var directoryInfo in dirs)
                {
                    // Names that do not parse as a date under the current culture are left
                    // untouched, so unrelated folders in the app folder survive this pass.
                    if (false == DateTime.TryParse(directoryInfo.Name, out var dateTime))
                    {
                        continue;
                    }

                    if ((dateTime - keepDateTime).TotalDays <= 0)
                    {
                        Directory.Delete(directoryInfo.FullName, true);
                    }
                }
            }

            var pathRoot = Path.GetPathRoot(item.AppFolder) ?? string.Empty;
            var driveInfo = new DriveInfo(pathRoot);

            // Used fraction from 0 to 1, for example a total of 500 GB with 40 GB free gives 0.92,
            // which exceeds the default threshold of 0.9.
            var cpUsage = (float)(driveInfo.TotalSize - driveInfo.TotalFreeSpace) / driveInfo.TotalSize;

            // MaxUsagePercent is compared as a fraction, not as a percentage; 0 switches this
            // branch off.
            if (item.MaxUsagePercent > 0 && cpUsage > item.MaxUsagePercent)
            {
                LastError = $"当前运行的磁盘:{pathRoot},使用率超过{cpUsage:P1}";

                MessageCenter.Instance.Warn(LastError, MessageMode.Form);
                LoggerHelper.Warn(LastError); //这个日志极少写入，只是预警，而后还是会捕获IO异常。


                // Collects directories at every depth and drops each one whose parent's name
                // equals the app folder's name, which removes the top-level date folders
                // themselves. The rest are sorted oldest creation time first.
                var dirs = appFolder.GetDirectories("*", SearchOption.AllDirectories)
                   .Where(x => x.Parent != null && x.Parent.Name != appFolder.Name).OrderBy(o => o.CreationTime).ToArray();

                // Deletes all but the newest UpUsagePercentKeepCount entries; for example, 12
                // folders with a keep count of 5 delete indexes 0 to 6. If there are no more
                // folders than the keep count, nothing is deleted.
                for (var i = 0; i < dirs.Length - item.UpUsagePercentKeepCount; i++)
                {
                    // A recursive delete of an earlier folder can already have removed a later
                    // nested one in the array, so each entry is rechecked first.
                    if (!Directory.Exists(dirs[i].FullName)) continue;
                    Directory.Delete(dirs[i].FullName, true);
                }
            }

            LoggerHelper.Info($"DiskUsage Monitor Check Finished,AppFolder:{item?.AppFolder},{Environment.TickCount - ticks}ms");

            return true;
        }

        #region Implementation of IDisposable

        public void Dispose()
        {
            if (_isDisposed) return;
            _isDisposed = true;
            _cancellationToken?.Cancel();

            // Gives the worker a short moment to see cancellation before the queue is disposed; it
            // does not wait on the task itself.
            Thread.Sleep(100); //等待异步中清理结束

            _checkCommandQueue?.Dispose();
        }
        #endregion
    }

    /// <summary>
    /// 磁盘检测参数类
    /// </summary>
    public class DiskCheckParam
    {
        /// <summary>
        /// All other settings keep their defaults: 1 day of retention, a threshold of 0.9 and 5
        /// folders kept.
        /// </summary>
        public DiskCheckParam(string appFolder)
        {
            AppFolder = appFolder;
        }

        public DiskCheckParam(string appFolder,int keepDays, float maxUsagePercent, int upUsagePercentKeepCount)
        {
            AppFolder = appFolder;
            KeepDays = keepDays;
            MaxUsagePercent = maxUsagePercent;
            UpUsagePercentKeepCount = upUsagePercentKeepCount;
        }

        /// <summary>执行磁盘检查的目录</summary>
        public string AppFolder { get; set; } = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>磁盘使用率 * 0.x ,0 为关闭</summary>
        public float MaxUsagePercent { get; set; } = 0.9f;

        /// <summary>保留-N天数据, 0 为关闭</summary>
        public int KeepDays { get; set; } = 1;

        /// <summary>从创建时间远到进，删除下面的子目录，保留最新的N个。</summary>
        public int UpUsagePercentKeepCount { get; set; } = 5;
    }
}
