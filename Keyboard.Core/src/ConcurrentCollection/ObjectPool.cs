/*
 * Keeps reusable objects in a BlockingCollection over a producer-consumer collection, which is
 * first-in first-out by default through ConcurrentQueue. A taker gets a pooled object when one is
 * there, and otherwise a freshly generated one. With a positive bounded capacity and the pool task
 * enabled, a long-running background loop keeps topping the pool up to that capacity. Successful
 * adds and takes raise CollectionChanged through the synchronization context captured at
 * construction. Dispose stops the loop and disposes whatever is left in the pool.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Threading;
using System.Threading.Tasks;

namespace Keyboard.Core.ConcurrentCollection
{
    public class ObjectPool<T> : INotifyCollectionChanged, IDisposable
    {
        #region id
        public event NotifyCollectionChangedEventHandler CollectionChanged;
        private readonly SynchronizationContext _context;
        #endregion

        private readonly Func<T> _generator;

        private CancellationTokenSource _monitorTokenSource;

        private BlockingCollection<T> _objectCollection;
        private bool _isEnablePoolTask;
        public ObjectPool(Func<T> generator) : this(generator, new ConcurrentQueue<T>())
        {
            _isEnablePoolTask = false;
        }

        public ObjectPool(Func<T> generator, int boundedCapacity, bool isEnablePoolTask) : this(generator, new ConcurrentQueue<T>(), boundedCapacity, isEnablePoolTask)
        {
            
        }
        public ObjectPool(Func<T> generator, IProducerConsumerCollection<T> collection, int boundedCapacity = -1, bool isEnablePoolTask = false)
        {
            _generator = generator ?? throw new ArgumentNullException(nameof(generator));
            // Captures the creating thread's context, or a default one that posts to the thread
            // pool, so a pool built on a UI thread raises its events there.
            _context = AsyncOperationManager.SynchronizationContext;
            // A capacity of zero or less, including the default -1, leaves the pool unbounded, and
            // an unbounded pool never starts the refill loop.
            _objectCollection = boundedCapacity > 0 ? new BlockingCollection<T>(collection, boundedCapacity) : new BlockingCollection<T>(collection);
            _monitorTokenSource = new CancellationTokenSource();
            _isEnablePoolTask = isEnablePoolTask;
            if(isEnablePoolTask)
                StartMonitorColloctionCapacityTask();
        }

        /// <summary>
        /// With the default 0 ms timeout, a full bounded pool rejects the item at once. Only items
        /// that are accepted raise an Add event.
        /// </summary>
        public bool TryAdd(T item, int millisecondsTimeout = 0)
        {
            var r = _objectCollection.TryAdd(item, millisecondsTimeout);
            if (r) NotifyObserversOfChange(NotifyCollectionChangedAction.Add, item);
            return r;
        }

        /// <summary>
        /// An empty pool alone never makes this return false. After the timeout it calls the
        /// generator on the caller's thread, and only a null result gives false. Generated items
        /// raise no Remove event.
        /// </summary>
        public bool TryTake(out T item, int millisecondsTimeout = 0)
        {
            if (_objectCollection.TryTake(out item, millisecondsTimeout))
            {
                NotifyObserversOfChange(NotifyCollectionChangedAction.Remove, item);
                return true;
            }
            else
            {
                item = _generator.Invoke();
                LoggerHelper.Debug($"获取对象池对象时为空，自动创建{item?.ToString()},OK：{item != null}");
                if (item == null)
                    return false;

                return true;
            }
        }

        public T[] ToArrayAndClear()
        {
            var list = new List<T>();
            while (_objectCollection.TryTake(out T item))
            {
                list.Add(item);
            }
            return list.ToArray();
        }

        public int Count => _objectCollection.Count;

        public T[] ToArray() => _objectCollection.ToArray();

        public void CopyTo(T[] array, int index)
        {
            _objectCollection.CopyTo(array, index);
        }

        /// <summary>
        /// Each yielded item is removed from the pool. When the pool is empty, the enumeration
        /// waits for the next add instead of ending.
        /// </summary>
        public IEnumerable<T> GetEnumerable() => _objectCollection.GetConsumingEnumerable();

        public void Dispose()
        {
            _monitorTokenSource?.Cancel();
            if (_objectCollection != null)
            {
                while (_objectCollection.TryTake(out T obj))
                {
                    (obj as IDisposable)?.Dispose();
                }
            }
            
        }

        /// <summary>
        /// The handler is copied to a local so an unsubscribe on another thread cannot null it
        /// between the check and the call. Post is asynchronous, so handlers may run after the pool
        /// has changed again.
        /// </summary>
        private void NotifyObserversOfChange(NotifyCollectionChangedAction action, T item)
        {
            var collectionHandler = CollectionChanged;
            if (collectionHandler != null)
            {
                _context?.Post(s =>
                {
                    collectionHandler(this, new NotifyCollectionChangedEventArgs(action, item));
                }, null);
            }
        }

        /// <summary>
        /// Returns at once for an unbounded pool or when the task is not enabled. Example: with
        /// capacity 5 and 3 pooled items, the loop generates and adds one item per pass until Count
        /// reaches 5, then rechecks every 200 ms until Dispose cancels it.
        /// </summary>
        public void StartMonitorColloctionCapacityTask()
        {
            if (_objectCollection.BoundedCapacity <= 0 || !_isEnablePoolTask) return;
            Action action = () =>
            {
                var count = _objectCollection.BoundedCapacity;
                while (!_monitorTokenSource.Token.IsCancellationRequested)
                {
                    if (_objectCollection.Count >= count)
                    {
                        Thread.Sleep(200);
                        continue;
                    }
                    long nowTimeLong = Environment.TickCount;
                    byte mode = 0; //0默认对象池自动创建
                    var item = _generator.Invoke();
                    if (item != null)
                    {
                        // Waits at most 20 ms for room. Once the token is cancelled the wait
                        // throws, which ends the task.
                        _objectCollection.TryAdd(item, 20, _monitorTokenSource.Token);
                        var costTimeMs = Environment.TickCount - nowTimeLong;
                        LoggerHelper.Debug($"☆☆☆对象池自动创建对象 {item.ToString()},模式:{mode},耗时:{costTimeMs}ms");
                    }
                }
            };
            Task.Factory.StartNew(action, _monitorTokenSource.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }
    }

}
