/*
 * The same item-counting queue built on SemaphoreSlim instead of Semaphore, adding a cancellable
 * Take, a Clear method, and disposal of items that fail to be queued. The non-generic subclass
 * fixes the item type to byte.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Keyboard.Core.ConcurrentCollection
{
    public class SemaphoreSlimQueueWorker : SemaphoreSlimQueueWorker<byte>
    {
    }
    public class SemaphoreSlimQueueWorker<T> : IDisposable
    {
        public const int MaxSemaphoreCount = int.MaxValue;

        /// <summary>
        /// 并发队列
        /// </summary>
        protected IProducerConsumerCollection<T> WorkerQueue;

        /// <summary>
        /// 信号量
        /// </summary>
        protected SemaphoreSlim WorkerSemaphore;

        public SemaphoreSlimQueueWorker() : this(new ConcurrentQueue<T>())
        {
        }

        public SemaphoreSlimQueueWorker(IProducerConsumerCollection<T> workCollection)
        {
            this.WorkerQueue = workCollection;
            this.WorkerSemaphore = new SemaphoreSlim(0, MaxSemaphoreCount);
        }

        /// <summary>
        /// 添加一个对象
        /// </summary>
        /// <param name="item"></param>
        public virtual bool Add(T item)
        {
            // The item is disposed only when keepItem is false, that is when the add failed or
            // threw.
            bool keepItem = true;
            try
            {
                // Null items are rejected without logging. For a value-type T this check never
                // matches.
                if (item == null)
                    return false;
                if (!this.WorkerQueue.TryAdd(item))
                {
                    keepItem = false;
                    LoggerHelper.Error($"并发队列(添加对象 {typeof(T)})失败！");
                    return false;
                }
                // The count is released only after the item is in the queue, so a Take woken by it
                // finds the item already there.
                this.WorkerSemaphore.Release();
                return true;
            }
            catch (Exception e)
            {
                LoggerHelper.Error($"并发队列(添加对象 {typeof(T)})出错！", e);
                keepItem = false;
                return false;
            }
            finally
            {
                if (!keepItem && item is IDisposable d)
                    d.Dispose();
            }

        }

        /// <summary>
        /// 取出一个对象
        /// </summary>
        /// <param name="item"></param>
        /// <param name="millisecondsTimeout">超时时间（毫秒）</param>
        /// <returns></returns>
        public virtual bool Take(out T item, int millisecondsTimeout = -1)
        {
            // Uses the default token, which is never cancelled.
            return Take(out item, default, millisecondsTimeout);
        }
        public virtual bool Take(out T item, CancellationToken cancellationToken, int millisecondsTimeout = -1)
        {
            try
            {
                // Wait returns false on timeout and throws OperationCanceledException once the
                // token is cancelled. The catch turns that into false, and logs only failures not
                // caused by cancellation.
                if (this.WorkerSemaphore.Wait(millisecondsTimeout,cancellationToken))
                {
                    return this.WorkerQueue.TryTake(out item);
                }
                item = default;
            }
            catch (Exception e)
            {
                item = default;
                if(!cancellationToken.IsCancellationRequested)
                    LoggerHelper.Error($"并发队列(获取对象 {typeof(T)})出错！", e);
            }
            return false;
        }

        /// <summary>
        /// Drains the queue and disposes each IDisposable item, taking items until Count reaches
        /// zero.
        /// </summary>
        public virtual void Clear()
        {
            if (this.WorkerQueue != null)
            {
                while (this.WorkerQueue.Count > 0)
                {
                    if (this.WorkerQueue.TryTake(out T item) && item is IDisposable d)
                    {
                        d.Dispose();
                    }
                }
            }
        }

        public virtual void Dispose()
        {
            // The items are cleared before the semaphore is disposed.
            this.Clear();
            this.WorkerSemaphore?.Dispose();
        }
    }
}
