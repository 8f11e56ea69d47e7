/*
 * A named key point with an Id, a location type, a tolerance and a sequence number. Lines refer to
 * it by Id through KeyLinePointItem.StartPointId and EndPointId.
 */
using Keyboard.Material.Component;
using Keyboard.Material.Data;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace SeldeVan.Material
{
    public class KeyPointItem : PointObjectData
    {
        /// <summary>
        /// 关联的键ID
        /// </summary>
        [Browsable(false)]
        public string KeyId { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Each new instance gets a fresh 32-hex-digit GUID without hyphens. Deserialization
        /// replaces it with the stored Id, which keeps saved lines linkable.
        /// </summary>
        [Browsable(false)]
        public string Id { get; set; } = Guid.NewGuid().ToString("N");


        /// <summary>
        /// 定位Pad的点类型
        /// </summary>
        public Keyboard.Material.Component.PointLocation LocationType { get; set; }


        [Description("公差设置")]
        [TypeConverter(typeof(Keyboard.Material.PropertyConverter.SorterObjectConverter))]
        public ToleranceRange Tolerance { get; set; }

        public int Sequence { get; set; }

    }
}
