// Stand-in for the LMI Zen library (Lmi3d.Zen, Lmi3d.Zen.Io) that the 3D sensor SDK builds on:
// only the members the program calls. It loads nothing native and opens no connection.
using System;
using System.Net;

namespace Lmi3d.Zen
{
    public static class KApiLib
    {
        public static void Construct() { }
    }

    /// <summary>Base of the SDK's objects; Dispose releases what the object holds.</summary>
    public class KObject : IDisposable
    {
        public virtual void Dispose() { }
    }
}

namespace Lmi3d.Zen.Io
{
    public class KIpAddress
    {
        public IPAddress Address { get; private set; }

        public static KIpAddress Parse(string text) => new KIpAddress { Address = IPAddress.Parse(text) };

        public override string ToString() => Address.ToString();
    }
}
