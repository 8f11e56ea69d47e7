namespace SeldeVan.Material
{
    /// <summary>
    /// 3D扫描配置
    /// </summary>
    public class Scan3DSetting
    {
        public float ZMinValue { get; set; }
        public float ZMaxValue { set; get; }
        public float ZResolution { set; get; }

        /// <summary>
        /// 板长
        /// </summary>
        public int Width { set; get; } = 3500;
        /// <summary>
        /// 轴行走距离
        /// </summary>
        public int Height { set; get; } = 8000;
        /// <summary>
        /// 光栅触发端口
        /// </summary>
        public int ScanPort { get; set; }

        /// <summary>
        /// 最大触发时间
        /// </summary>
        public int MaxScanMilliseconds { set; get; } = 6000;

    }

}
