/*
 * One entry of a recipe's DetectItems step list. It holds an index, a name, prepare/start/OK/NG IO
 * ports, rotation and flip settings, and enable and NG-ROI flags.
 */
namespace SeldeVan.Material
{
    public class SeldeVanStepItem
    {
        public int Index { get; set; }

        public string Name { get; set; }

        public int Rotate90 { get; set; } = -1;

        public int PreparePort { get; set; }
        public int StartPort { get; set; }

        public int OKPort { get; set; }
        public int NGPort { get; set; }

        public bool H_Flip { get; set; }
        public bool V_Flip { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool IsEnable { get; set; } = true;

        public bool IsOnlyNGRoi { get; set; } = true;
    }
}
