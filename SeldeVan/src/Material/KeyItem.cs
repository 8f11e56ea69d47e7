/*
 * A key region that adds an Id, a sort order and a detect mode to KeyObjectData. IsSpace decides
 * whether the key is a space bar, using AppConfig.
 */
using Keyboard.Material.Data;
using System;
using System.ComponentModel;
using System.Linq;

namespace SeldeVan.Material
{
    public class KeyItem : KeyObjectData
    {
        [Browsable(false)]
        public string Id { get; set; } = Guid.NewGuid().ToString("N");

        /// <summary>
        /// 排序
        /// </summary>
        [Description("排序")]
        public int Sort { get; set; }


        /// <summary>
        /// 检测模式
        /// </summary> 
        [Description("检测模式")]
        public DetectKeyMode Mode { get; set; }

        public bool IsSpace()
        {
            // A key at least as wide as the configured pixel threshold is a space, and then its
            // name is not checked.
            if (Width >= AppConfig.Instance.KeySpaceMinLength4Pixel) return true;
            string[] flagNames = AppConfig.Instance.KeySpaceMatchName.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // Names are split on commas with empties dropped and compared case-insensitively, so a
            // null Name never matches.
            if (flagNames.Any(x => x.ToLower() == Name?.ToLower())) return true;
            return false;
        }
    }
}
