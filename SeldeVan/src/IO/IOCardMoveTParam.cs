/*
 * Models a motion card move with speeds in pulses per second and ramp times in seconds. It gets
 * each ramp distance as the area under a linear ramp from MinSpeed to MaxSpeed. The derived class
 * splits a total pulse distance into the two ramps plus a constant-speed part to estimate the
 * move's duration. All derived values are recomputed on every read.
 */
using System;

namespace SeldeVan.IO
{
    /// <summary>
    /// 运动参数
    /// </summary>
    public class IOCardMoveParam
    {
        /// <summary>
        /// 最小速度（Plus）
        /// </summary>
        public double MinSpeed { get; set; }

        /// <summary>
        /// 最大速度（Plus）
        /// </summary>
        public double MaxSpeed { get; set; }

        /// <summary>
        /// 加速时间（Sec）
        /// </summary>
        public double Tacc { get; set; }

        /// <summary>
        /// 减速时间（Sec）
        /// </summary>
        public double Tdec { get; set; }

        public IOCardMoveParam(double min, double max, double tacc, double tdec)
        {
            MinSpeed = min;
            MaxSpeed = max;
            Tacc = tacc;
            Tdec = tdec;
        }

        /// <summary>
        /// 加速距离
        /// </summary>
        public virtual int Dacc
            => Convert.ToInt32(Math.Round((MinSpeed + MaxSpeed) * Tacc * 0.5));

        /// <summary>
        /// 减速距离
        /// </summary>
        public virtual int Ddec
            => Convert.ToInt32(Math.Round((MinSpeed + MaxSpeed) * Tdec * 0.5));

        /// <summary>
        /// Example: MinSpeed 100, MaxSpeed 1000, Tacc 0.2 gives (100+1000)*0.2*0.5 = 110 pulses;
        /// Math.Round rounds exact halves to the even integer.
        /// </summary>
        public override string ToString()
        {
            return string.Format("加速距离(脉冲)：{0}，减速距离(脉冲)：{1}。", Dacc, Ddec);
        }
    }




    /// <summary>
    /// 运动计时参数
    /// </summary>
    public class IOCardMoveTParam : IOCardMoveParam
    {
        /// <summary>
        /// 总移动距离
        /// </summary>
        public int Distance { get; set; }

        /// <summary>
        /// 定位模式
        /// </summary>
        public ushort PositionMode { get; set; } = 0;

        public IOCardMoveTParam(int dist, double min, double max, double tacc, double tdec, ushort mode = 0)
            : base(min, max, tacc, tdec)
        {
            Distance = dist;
            PositionMode = mode;
        }

        /// <summary>
        /// Copies the four values once, so later edits to moveParam do not reach this object; a
        /// null moveParam throws before the base constructor runs.
        /// </summary>
        public IOCardMoveTParam(int dist, IOCardMoveParam moveParam, ushort mode = 0)
            : base(moveParam.MinSpeed, moveParam.MaxSpeed, moveParam.Tacc, moveParam.Tdec)
        {
            Distance = dist;
            PositionMode = mode;
        }

        /// <summary>
        /// 匀速运行的距离(脉冲)
        /// </summary>
        public virtual int AvergMoveDistance
            => Distance - Dacc - Ddec;

        /// <summary>
        /// 匀速运行的秒数
        /// </summary>
        public virtual double AvergMoveSeconds
            => AvergMoveDistance / MaxSpeed;

        /// <summary>
        /// 运行的总耗时
        /// </summary>
        public virtual double TotalMoveSeconds
            => AvergMoveSeconds + Tacc + Tdec;

        /// <summary>
        /// If Distance is less than Dacc + Ddec, the constant-speed distance and seconds go
        /// negative and the total drops below Tacc + Tdec; a zero MaxSpeed makes the seconds
        /// infinite or NaN.
        /// </summary>
        public override string ToString()
        {
            return string.Format("加速距离：{0}，减速距离：{1}，匀速运行距离：{2}，匀速运行耗时：{3}，总耗时：{4}。",
                Dacc, Ddec, AvergMoveDistance, AvergMoveSeconds, TotalMoveSeconds);
        }
    }
}
