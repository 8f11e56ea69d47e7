/*
 * A line between two key points of one detect mode. Only the point Ids are serialized. StartPoint
 * and EndPoint are JsonIgnore and are filled in again by SeldeVanMaterial.LinkAdjacentPoints after
 * load or clone. That method drops a line when either Id has no matching point.
 */
using Keyboard.Material.Component;
using Keyboard.Material.Data;
using Newtonsoft.Json;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Keyboard.Material.PropertyConverter;

namespace SeldeVan.Material
{
    public class KeyLinePointItem : LinePointObjectData
    {

        /// <summary>
        /// 线段名称
        /// </summary>
        public string Name { get; set; }


        /// <summary>
        /// 关联的键ID
        /// </summary>
        [Browsable(false)]
        public string KeyId { get; set; }

        /// <summary>
        /// 起点Id
        /// </summary>
        [Browsable(false)]
        public string StartPointId { get; set; }

        /// <summary>
        /// 连接终点Id
        /// </summary>
        [Browsable(false)]
        public string EndPointId { get; set; }


        /// <summary>
        /// 起点
        /// </summary>
        [JsonIgnore]
        [Browsable(false)]
        public KeyPointItem StartPoint { get; set; }

        /// <summary>
        /// 连接终点
        /// </summary>
        [JsonIgnore]
        [Browsable(false)]
        public KeyPointItem EndPoint { get; set; }



        /// <summary>
        /// The tolerance allowed for this pair of adjacent points. It is edited in the property
        /// grid through SorterObjectConverter.
        /// </summary>
        [Description("相邻点公差")]
        [TypeConverter(typeof(SorterObjectConverter))]
        public ToleranceRange Tolerance { get; set; }



        public override string ToString()
        {
            // Formats the base Start and End values, not the linked StartPoint and EndPoint
            // objects.
            return $"{Start}#{End}";
        }
    }
}
