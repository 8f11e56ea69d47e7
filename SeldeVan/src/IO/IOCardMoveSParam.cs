namespace SeldeVan.IO
{
    /// <summary>
    /// S-curve move settings: the T-profile values plus separate jerk rates.
    /// </summary>
    public class IOCardMoveSParam: IOCardMoveTParam
    {
        /// <summary>
        /// 获取或设置加速度变化率
        /// </summary>
        public int Sacc { get; set; }

        /// <summary>
        /// 获取或设置减速度变化率
        /// </summary>
        public int Sdec { get; set; }

        /// <summary>
        /// 初始化S形运动参数
        /// </summary>
        /// <param name="dist">待运动的距离</param>
        /// <param name="min">最小速度</param>
        /// <param name="max">最大速度</param>
        /// <param name="tacc">加速时间</param>
        /// <param name="tdec">减速时间</param>
        /// <param name="sdis">S形加减速变化率</param>
        /// <param name="mode">运动模式</param>
        public IOCardMoveSParam(int dist, double min, double max, double tacc, double tdec, int sdis, ushort mode= 0)
            : base(dist, min, max,tacc,tdec, mode) {
            // One jerk rate serves both phases, so acceleration and deceleration always start
            // equal.
            Sacc = Sdec = sdis;
        }

        /// <summary>
        /// The long jerk rate is narrowed to int with an unchecked cast, so a value above
        /// int.MaxValue wraps instead of failing; speeds and times come from moveParam.
        /// </summary>
        public IOCardMoveSParam(int dist, long sdis, IOCardMoveParam moveParam, ushort mode = 0) :
            this(dist, moveParam.MinSpeed, moveParam.MaxSpeed, moveParam.Tacc, moveParam.Tdec, (int)sdis, mode) { }
    }
}
