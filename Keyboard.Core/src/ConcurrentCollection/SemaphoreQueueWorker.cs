/*
 * A producer-consumer queue in which a Semaphore counts the queued items. Add stores an item and
 * then releases one count. Take waits for a count before removing an item, so consumers block
 * while the queue is empty. Subclasses can override BeforeAdd to alter or replace an item before
 * it is queued.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Keyboard.Core.ConcurrentCollection
{
    public class SemaphoreQueueWorker<T> : IDisposable
    {
        public const int MaxSemaphoreCount = int.MaxValue;

        /// <summary>
        /// 并发队列
        /// </summary>
        protected IProducerConsumerCollection<T> WorkerQueue;

        /// <summary>
        /// 信号量
        /// </summary>
        protected Semaphore WorkerSemaphore;

        public SemaphoreQueueWorker() : this(new ConcurrentQueue<T>())
        {
        }

        public SemaphoreQueueWorker(IProducerConsumerCollection<T> workCollection)
        {
            this.WorkerQueue = workCollection;
            this.WorkerSemaphore = new Semaphore(0, MaxSemaphoreCount);
        }

        /// <summary>
        /// Runs inside Add's try block, so an exception thrown here is logged and Add returns false
        /// without queuing the item.
        /// </summary>
        protected virtual void BeforeAdd(ref T item)
        {
        }

        /// <summary>
        /// 添加一个对象
        /// </summary>
        /// <param name="item"></param>
        public virtual bool Add(T item)
        {
            try
            {
                //可以在这里处理item

                BeforeAdd(ref item);

                if (!this.WorkerQueue.TryAdd(item))
                    return false;
                // Release comes only after the item is queued, so Add never lets the count run
                // ahead of the items.
                this.WorkerSemaphore.Release();
                return true;
            }
            catch (Exception e)
            {
                LoggerHelper.Error($"并发队列(添加对象 {typeof(T)})出错:{e.Message}！");
                return false;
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
            // A timeout of -1 waits forever and 0 only polls. On a timeout or failure, item stays
            // default.
            item = default(T);
            try
            {
                if (this.WorkerSemaphore.WaitOne(millisecondsTimeout))
                {
                    if (!this.WorkerQueue.TryTake(out item))
                    {
                        return false;
                    }
                    return true;
                }
                else
                    return false;
            }
            catch (Exception e)
            {
                LoggerHelper.Error($"并发队列(获取对象 {typeof(T)})出错:{e}！");
                return false;
            }
        }

        /// <summary>
        /// The semaphore is disposed before the queue is drained, and each removed item that is
        /// IDisposable is disposed. A later Take fails inside its try block and returns false.
        /// </summary>
        public virtual void Dispose()
        {
            this.WorkerSemaphore?.Dispose();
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
    }
}
