/*
 * Gives IO controllers a shared base. Init and UnInit store the outcome of the subclass's DoInit
 * and DoUnInit in Initialized. The extension-card calls pass node 0 through to the plain reads and
 * writes, reject any other node with -1 and record the reason in LastError. Signal pulses a port
 * by writing a level, waiting, then writing the opposite level.
 */
using System.Threading;
using System.Threading.Tasks;

namespace SeldeVan.IO
{
    /// <summary>
    /// Shared part of the IO controllers: Init/UnInit around the subclass's DoInit/DoUnInit, the
    /// extension-card (*Ex) calls and the timed signal outputs.
    /// </summary>
    public abstract class AbstractIOController : IIOController
    {
        public bool Initialized { get; private set; }

        public virtual int PortNoStartedFrom { get; set; }

        public abstract int CardNum { get; }

        public string LastError { get; set; }

        public int SignalDurationInMs { get; set; } = 100;

        /// <summary>
        /// Idle level of the signals; the default ports are active low, so they idle high.
        /// </summary>
        public bool DefaultVoltIsHighVolt { get; set; } = true;

        public abstract bool DoInit();

        public abstract bool DoUnInit();

        public bool Init()
        {
            Initialized = DoInit();
            return Initialized;
        }

        public bool UnInit()
        {
            // Initialized is cleared only when DoUnInit succeeds. The result is true whenever the
            // controller ends up uninitialized, so a failed DoUnInit on a never-initialized
            // controller still returns true.
            if (DoUnInit()) Initialized = false;
            return !Initialized;
        }

        public abstract int ReadInput(int port);

        public abstract uint ReadInputBatch(int portNo);

        public abstract int ReadOutput(int port);

        public abstract uint ReadOutputBatch(int portNo);

        public abstract int Write(int port, int val);

        public abstract int WriteBatch(int portNo, uint val);

        public abstract bool IsHighVolt(int port);

        // These controllers drive a single card: node 0 is that card, other nodes are refused.
        public virtual int ReadInputEx(int port, int node) => node == 0 ? ReadInput(port) : NoNode(node);

        /// <summary>
        /// Here the -1 from NoNode is cast to uint.MaxValue (4294967295), so LastError is the way
        /// to tell a refused node from all bits set.
        /// </summary>
        public virtual uint ReadInputBatchEx(int portNo, int node) => node == 0 ? ReadInputBatch(portNo) : (uint)NoNode(node);

        public virtual int ReadOutputEx(int port, int node) => node == 0 ? ReadOutput(port) : NoNode(node);

        public virtual uint ReadOutputBatchEx(int portNo, int node) => node == 0 ? ReadOutputBatch(portNo) : (uint)NoNode(node);

        public virtual int WriteEx(int port, int node, int val) => node == 0 ? Write(port, val) : NoNode(node);

        public virtual int WriteBatchEx(int portNo, int node, uint val) => node == 0 ? WriteBatch(portNo, val) : NoNode(node);

        private int NoNode(int node)
        {
            LastError = $"{GetType().Name}不支持扩展卡节点:{node}";
            return -1;
        }

        public bool Signal(int port, int durationInMs, bool defaultHighVolt = true)
        {
            // A non-zero Write result stops the pulse before the sleep. With defaultHighVolt true
            // the port gets 1, then 0 after durationInMs, and the caller's thread blocks for that
            // time.
            int level = defaultHighVolt ? 1 : 0;
            if (Write(port, level) != 0) return false;
            Thread.Sleep(durationInMs);
            return Write(port, 1 - level) == 0;
        }

        public bool SignalAsync(int port, int durationInMs, bool defaultHighVolt = true)
        {
            // The result of Signal is discarded, so true only means the pulse task was started.
            Task.Run(() => Signal(port, durationInMs, defaultHighVolt));
            return true;
        }
    }
}
