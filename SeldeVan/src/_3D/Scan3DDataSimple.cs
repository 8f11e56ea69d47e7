/*
 * Lightweight MessagePack-serializable copy of a Base3DScanData. It carries the z values,
 * dimensions, resolution, orientation flags and name. The integer Key attributes set the
 * serialized field order, so changing a key breaks data written with the old layout. Data takes
 * the ZData array returned by the source, and Dispose only drops that reference.
 */
using MessagePack;
using System;
using SeldeVan.Scan3D;

namespace SeldeVan._3D
{
    /// <summary>
    /// 轻量级的3D数据
    /// </summary>
    [MessagePackObject(false)]
    public class Scan3DDataSimple:IDisposable
    {
        /// <summary>
        /// MessagePackObject(false) means members are written by these integer keys, not by
        /// property names.
        /// </summary>
        [Key(0)]
        public float[] Data { get; set; }
        [Key(1)]
        public int Width { get; set; }

        [Key(2)]
        public int Height { get; set; }
        [Key(3)]
        public float Resolution { get; set; }

        [Key(4)]
        public int Rotate90 { get; set; }

        [Key(5)]
        public bool H_Flip { get; set; }

        [Key(6)]
        public bool V_Flip { get; set; }
        [Key(7)]
        public string Name { get; set; }

        public Scan3DDataSimple()
        { }
        public Scan3DDataSimple(Base3DScanData data)
        {
            Name = data.Name;
            Data = data.ZData;
            Width = data.Width;
            Height = data.Height;
            Resolution = data.ZResolution;
            Rotate90 = data.Rotate90;
            H_Flip = data.H_Flip;
            V_Flip = data.V_Flip;
        }

        /// <summary>
        /// Replaces Data only when the source returns a different array reference. All other fields
        /// are overwritten every time.
        /// </summary>
        public void Set(Base3DScanData data)
        {
            if (!ReferenceEquals(Data,data.ZData))
            {
                Data = null;
                Data = data.ZData;
            }
            Name = data.Name;
            Width = data.Width;
            Height = data.Height;
            Resolution = data.ZResolution;
            Rotate90 = data.Rotate90;
            H_Flip = data.H_Flip;
            V_Flip = data.V_Flip;
        }
        /// <summary>
        /// Drops the reference to the z array and nothing else. The array is still available to any
        /// other holder.
        /// </summary>
        public void Dispose()
        {
            Data = null;
        }
    }
}
