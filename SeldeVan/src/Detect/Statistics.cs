/*
 * Keeps production counters: a total and an NG count, with the OK count and yield derived from
 * them. It also estimates pieces per hour from the last 10 recorded items. Enqueue raises Total
 * and feeds the rolling window, while Increment only counts NG pieces, so each piece needs both
 * calls for OkCount to be right. A single static lock shared by all instances guards the window
 * and the counters.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SeldeVan.Detect
{
    /// <summary>
    /// 统计信息
    /// </summary>
    public class Statistics : ICloneable
    {
        /// <summary>
        /// 最近10个子弹
        /// </summary>
        public const int PcsForHourMaxCount = 10;

        /// <summary>
        /// Static, so separate Statistics instances also wait on each other.
        /// </summary>
        private static readonly object Locker = new object();

        private Queue<StatisticsItem> PcsForHourQueue { get; set; } = new Queue<StatisticsItem>(PcsForHourMaxCount);

        private double _hourTotalMilliseconds = TimeSpan.FromHours(1).TotalMilliseconds;

        public Statistics()
        {
            DateTime4Begin = DateTime.Now;
            DateTime4Update = DateTime.Now;
        }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime DateTime4Begin { get; private set; }

        /// <summary>
        /// 最后更新时间
        /// </summary>
        public DateTime DateTime4Update { get; private set; }

        /// <summary>
        /// 总数
        /// </summary>
        public long Total
        {
            get;
            set;
        }

        /// <summary>
        /// 检测良品个数
        /// </summary>
        public long OkCount => Total - NgCount;

        /// <summary>
        /// 检测不良个数
        /// </summary>
        public long NgCount { get; private set; }

        /// <summary>
        /// 直通率
        /// </summary>
        public double Yield => Total == 0 ? 0 : OkCount * 1.0 / Total;


        /// <summary>
        /// Total is not changed here; it rises only in Enqueue.
        /// </summary>
        public void Increment(bool isNg)
        {
            lock (Locker)
            {
                if (isNg)
                {
                    NgCount++;
                }
                DateTime4Update = DateTime.Now;
            }
        }

        /// <summary>
        /// Returns a snapshot taken after counting, so the caller can hold it without seeing later
        /// changes.
        /// </summary>
        public Statistics Count(bool isNg)
        {
            Increment(isNg);
            return this.Clone() as Statistics;
        }

        public void Reset()
        {
            Total = 0;
            NgCount = 0;
            DateTime4Begin = DateTime.Now;
            DateTime4Update = DateTime.Now;
            PcsForHourQueue.Clear();
        }

        /// <summary>
        /// The rolling window is not copied, so a clone's PcsForHour is always 0.
        /// </summary>
        public object Clone()
        {
            return new Statistics
            {
                DateTime4Begin = DateTime4Begin,
                DateTime4Update = DateTime4Update,
                Total = Total,
                NgCount = NgCount
            };
        }


        public void Enqueue(StatisticsItem item)
        {
            lock (Locker)
            {
                // Sliding window: when the window is full, the oldest item is dropped before the
                // new one is added, which keeps at most 10 items.
                if (PcsForHourQueue.Count >= PcsForHourMaxCount)
                {
                    PcsForHourQueue.Dequeue();
                }
                PcsForHourQueue.Enqueue(item);
                Total++;
            }
        }

        /// <summary>
        /// 子弹1小时
        /// </summary>
        public double PcsForHour
        {
            get
            {
                lock (Locker)
                {
                    if (PcsForHourQueue.Count == 0) return 0;
                    // One sample gives no interval, so 1 is returned instead of a rate.
                    if (PcsForHourQueue.Count == 1) return 1; //可能存在异常

                    // Items are ordered by their Sequence text rather than by arrival order, and
                    // then reduced to tick counts.
                    var list = PcsForHourQueue.OrderBy(o => o.Sequence).Select(x => x.TickCount).ToList();
                    var listMill = new List<int>();

                    for (int i = 0; i < list.Count - 1; i++)
                    {
                        //当前与前一个的差值
                        var item = list[i + 1] - list[i];
                        // Example: tick counts of 0, 3600 and 7200 give gaps of 3600 each, an
                        // average of 3600 ms and a result of 3600000 / 3600 = 1000 pieces per
                        // hour.
                        listMill.Add(item);
                    }

                    //平均毫秒数
                    var average = listMill.Average();

                    //求出1小时能产出的Pcs数量
                    return Math.Round(_hourTotalMilliseconds / average);
                }
            }
        }
    }

    /// <summary>
    /// TickCount is captured when the item is built, even when an explicit DateTime is passed, and
    /// that tick count is what PcsForHour uses.
    /// </summary>
    public struct StatisticsItem
    {

        public StatisticsItem(string sequence) : this(sequence, DateTime.Now)
        {
        }

        public StatisticsItem(string sequence, DateTime dateTime)
        {
            Sequence = sequence;
            DateTime = dateTime;
            TickCount = Environment.TickCount;
        }

        public string Sequence { get; set; }

        public DateTime DateTime { get; }

        public int TickCount { get; }
    }

}
