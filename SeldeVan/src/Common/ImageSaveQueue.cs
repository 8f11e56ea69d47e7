/*
 * Saves images to disk on one background worker so that callers never wait on file I/O. Callers
 * wrap a bitmap, file name and format in an ImageSaveParam and pass it to Enqueue. The worker
 * started by Init takes items from a static queue, writes each file, and then disposes the item.
 * All state is static, so there is one queue and one worker per process. Init must run before
 * Enqueue. UnInit, or Dispose, cancels the worker through the shared token.
 */
using Keyboard.Core;
using Keyboard.Core.ConcurrentCollection;
using SeldeVan._3D;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace SeldeVan.Common
{
    public class ImageSaveQueue : IDisposable
    {
        /// <summary>
        /// A single static queue holds the work. Enqueue adds to it, and the worker loop in
        /// RunSaveTask is its only consumer.
        /// </summary>
        private static readonly SemaphoreSlimQueueWorker<ImageSaveParam> _saveImageQueue = new SemaphoreSlimQueueWorker<ImageSaveParam>();
        /// <summary>
        /// Gates both Init and Enqueue. UnInit clears it first, so Enqueue rejects new items while
        /// the worker shuts down.
        /// </summary>
        private static bool _isInitialize = false;
        private static bool _isDisposed = false;
        /// <summary>
        /// This token is created anew by each Init. It stops the worker loop, ends a blocking Take,
        /// and stops a task that has not started yet.
        /// </summary>
        private static CancellationTokenSource _cancellationToken;
        /// <summary>
        /// A Take that times out makes the loop check for cancellation again. Without the timeout,
        /// an idle worker would only notice cancellation through the token.
        /// </summary>
        private const int DequeueItemMaxTimeout = 2000;// 出列最大超时时间

        /// <summary>
        /// 支持保存的图像格式
        /// </summary>
        public static string[] SaveImageFormats = new string[]
        {
            ImageFormat.Bmp.ToString(),
            ImageFormat.Jpeg.ToString(),
            ImageFormat.Png.ToString()
        };

        /// <summary>
        /// Repeated calls do nothing while the worker is running. After UnInit, a call creates a
        /// new token and a new worker.
        /// </summary>
        public static void Init()
        {
            if (_isInitialize)
                return;

            _cancellationToken = new CancellationTokenSource();
            RunSaveTask();

            _isInitialize = true;
        }


        /// <summary>
        /// Cancels the worker, pauses 200 ms, then empties the queue. Items still queued at that
        /// point are not saved.
        /// </summary>
        public static void UnInit()
        {
            if (!_isInitialize)
                return;
            _isInitialize = false;

            _cancellationToken?.Cancel();
            Thread.Sleep(200);
            _saveImageQueue.Clear();
        }

        /// <summary>
        /// Returns false and disposes the item when the worker is not running. The bitmap is then
        /// released only if AutoDispose is true. Otherwise the result of the queue's Add is
        /// returned.
        /// </summary>
        public static bool Enqueue(ImageSaveParam item)
        {
            if (!_isInitialize)
            {
                LoggerHelper.Error("图像保存消耗任务尚未启动！");
                item.Dispose();
                return false;
            }
            return _saveImageQueue.Add(item);
        }

        /// <summary>
        /// 保存图片队列取出任务
        /// </summary>
        private static Task RunSaveTask()
        {
            // LongRunning asks the default scheduler for a dedicated thread rather than a pool
            // thread. This loop can block for long periods.
            return Task.Factory.StartNew(() =>
            {
                Thread.CurrentThread.Priority = ThreadPriority.AboveNormal;
                LoggerHelper.Info($"Detect Source Image Save Task Begin");
                // Each pass handles at most one item. A timeout, an invalid item, or a failed save
                // moves on to the next pass.
                while (!_cancellationToken.IsCancellationRequested)
                {
                    // Declared inside the loop so the catch block can dispose whichever item was
                    // taken before the failure.
                    ImageSaveParam saveParam = null;
                    try
                    {
                        //获取数据，超时重试
                        if (!_saveImageQueue.Take(out saveParam, _cancellationToken.Token,DequeueItemMaxTimeout))
                        {
                            continue;
                        }

                        // Items with no param, or whose bitmap fails IsValidImage, are logged and
                        // skipped.
                        if (saveParam == null || !saveParam.Image.IsValidImage())
                        {
                            LoggerHelper.Error($"无效的图像格式，保存操作异常！{saveParam?.FileName}");
                            continue;
                        }

                        // The elapsed time measured from here covers creating the directory and
                        // writing the file, and is logged below.
                        int tickCount = Environment.TickCount;
                        Bitmap saveBitmap = saveParam.Image;
                        if (saveParam.ZoomFactor > 0)
                        {
                        }
                        // The target folder is created on demand, so callers may pass paths to
                        // folders that do not exist yet.
                        var dir = System.IO.Path.GetDirectoryName(saveParam.FileName);
                        if(!Directory.Exists(dir)) Directory.CreateDirectory(dir);
                        saveBitmap.Save(saveParam.FileName, saveParam.SaveFormat);
                        //保存完要释放临时缓冲bitmap
                        if (saveBitmap != saveParam.Image)
                        {
                            saveBitmap.Dispose();
                        }
                        // This releases the bitmap only when AutoDispose is true. FileName stays
                        // readable, so the log line below can still use it.
                        saveParam.Dispose();
                        LoggerHelper.Debug($"Detect Source Image Save Ok,FileName:{saveParam.FileName},{Environment.TickCount - tickCount}ms");
                    }
                    catch (Exception ex)
                    {
                        // A failed save is logged, the item is disposed and the loop continues.
                        LoggerHelper.Error("Detect Source Image Save Error::" + ex.Message,ex);
                        saveParam?.Dispose();
                    }

                }

                LoggerHelper.Info($"Detect Source Image Save Task End");
            }, _cancellationToken.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Works on the static queue and token, so the first call on any instance stops saving for
        /// the whole process. Later calls return at once.
        /// </summary>
        public void Dispose()
        {
            if (_isDisposed)
                return;
            _isDisposed = true;

            _cancellationToken?.Cancel();
            _saveImageQueue.Dispose();
        }

    }

    /// <summary>
    /// 保存图片信息
    /// </summary>
    public class ImageSaveParam:IDisposable
    {
        /// <summary>
        /// 保存文件名称
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 图像格式信息
        /// </summary>
        public ImageFormat SaveFormat { get; set; } = ImageFormat.Bmp;

        /// <summary>
        /// 图片对象
        /// </summary>
        public Bitmap Image { get; set; }

        /// <summary>
        /// 是否自动销毁消息资源在保存图像结束之后
        /// </summary>
        public bool AutoDispose { get; set; } = true;

        /// <summary>
        /// 保存图像缩放倍数，为0表示不缩放
        /// </summary>
        public int ZoomFactor { get; set; }

        /// <summary>
        /// FTP上传的参数对象信息
        /// </summary>
        public object FtpInfo { get; set; }

        /// <summary>
        /// When AutoDispose is false, the caller keeps ownership of Image, and Dispose leaves it
        /// alone.
        /// </summary>
        public void Dispose()
        {
            if(AutoDispose) Image?.Dispose();
        }
    }
}
