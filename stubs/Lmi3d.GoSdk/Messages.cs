// Stand-in for the LMI 3D sensor SDK's data messages (Lmi3d.GoSdk.Messages): only the members the program reads.
using System;
using Lmi3d.Zen;

namespace Lmi3d.GoSdk.Messages
{
    public enum GoDataMessageType
    {
        UniformSurface,
        SurfacePointCloud,
        SurfaceIntensity
    }

    public abstract class GoDataMsg : KObject
    {
        public abstract GoDataMessageType MessageType { get; }
    }

    /// <summary>A height grid: raw value (row, column) means ZOffset (um) + raw * ZResolution (nm); short.MinValue is no data.</summary>
    public class GoUniformSurfaceMsg : GoDataMsg
    {
        private short[] _values;

        public GoUniformSurfaceMsg(short[] values, long width, long length, long zResolution, long zOffset)
        {
            _values = values;
            Width = width;
            Length = length;
            ZResolution = zResolution;
            ZOffset = zOffset;
        }

        public override GoDataMessageType MessageType => GoDataMessageType.UniformSurface;
        public long Width { get; }
        public long Length { get; }
        public long ZResolution { get; }
        public long ZOffset { get; }

        public short Get(long row, long column) => _values[row * Width + column];

        public override void Dispose() => _values = null;
    }

    public class GoSurfacePointCloudMsg : GoDataMsg
    {
        public override GoDataMessageType MessageType => GoDataMessageType.SurfacePointCloud;
        public long Width { get; set; }
        public long Length { get; set; }
        public IntPtr Data { get; set; }
    }

    public class GoSurfaceIntensityMsg : GoDataMsg
    {
        public override GoDataMessageType MessageType => GoDataMessageType.SurfaceIntensity;
        public long Width { get; set; }
        public long Length { get; set; }
        public IntPtr Data { get; set; }
    }
}
