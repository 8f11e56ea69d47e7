/*
 * Empty base type shared by all per-region detection result classes.
 */
namespace SeldeVan.Detect
{
    /// <summary>
    /// ROI检测结果类
    /// </summary>
    public class BaseRoiResult
    {
        public BaseRoiResult()
        {

        }
    }
}
