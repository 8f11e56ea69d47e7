using System;

namespace SeldeVan.Detect
{
    /// <summary>
    /// The Scan3D input that starts a step's scan, and when it came.
    /// </summary>
    public class TriggerScan3DParam
    {
        public int IoPort { get; set; }

        public DateTime Time { get; set; }
    }
}
