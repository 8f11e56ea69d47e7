/*
 * Drives an IOC0640 digital IO card through the static SDK calls, behind the AbstractIOController
 * interface. DoInit opens the boards and keeps the number found, and DoUnInit closes them.
 * Single-bit reads and writes add PortNoStartedFrom to the caller's port before passing it on.
 * Batch calls pass the port number through unchanged. Dispose runs UnInit once, and only when
 * Initialized reports true.
 */
using System;

namespace SeldeVan.IO
{
    public class LeadShineIOCardController : AbstractIOController, IDisposable
    {
        public override int CardNum { get; } = 0;

        public override int PortNoStartedFrom { get; set; } = 1;
        private int _cardCount = 0;
        private bool _isDisposed = false;
        public override bool DoInit()
        {
            // ioc_board_init returns the number of cards found. Zero or a negative status counts
            // as failure, and that value is written into LastError.
            _cardCount = SDKs.IOC0640.ioc_board_init();
            if (_cardCount > 0) return true;
            LastError = string.Format("雷塞IO卡初始化出错,状态:{0},未找到控制卡。", _cardCount);
            return false;
        }

        public override bool DoUnInit()
        {
            SeldeVan.IO.SDKs.IOC0640.ioc_board_close();
            return true;
        }

        public override int ReadInput(int port)
        {
            // With the default PortNoStartedFrom of 1, caller port 3 reads SDK bit 4. Both card
            // and bit are cast to ushort.
            return SeldeVan.IO.SDKs.IOC0640.ioc_read_inbit((ushort)CardNum, (ushort)(port + PortNoStartedFrom));
        }

        public override uint ReadInputBatch(int portNo)
        {
            // Unlike the single-bit calls, no PortNoStartedFrom offset is added to portNo here.
            return SeldeVan.IO.SDKs.IOC0640.ioc_read_inport((ushort)this.CardNum, (ushort)portNo);
        }

        public override int ReadOutput(int port)
        {
            return SDKs.IOC0640.ioc_read_outbit((ushort)CardNum, (ushort)(port + PortNoStartedFrom));
        }

        public override uint ReadOutputBatch(int portNo)
        {
            return SeldeVan.IO.SDKs.IOC0640.ioc_read_outport((ushort)CardNum, (ushort)portNo);
        }

        public override int Write(int port, int val)
        {
            // The offset is added the same way as in ReadInput, so port 0 writes SDK bit 1 by
            // default.
            return (int)SeldeVan.IO.SDKs.IOC0640.ioc_write_outbit((ushort)CardNum, (ushort)(PortNoStartedFrom + port), val);
        }

        public override int WriteBatch(int portNo, uint val)
        {
            return (int)SDKs.IOC0640.ioc_write_outport((ushort)CardNum, (ushort)portNo, val);
        }
        public override bool IsHighVolt(int port)
        {
            var val = ReadInput(port);
            // Any positive reading counts as high. Zero and negative SDK results count as low.
            return val > 0;
        }

        public void Dispose()
        {
            // A second Dispose returns at once.
            if (_isDisposed) return;
            if (Initialized)
            {
                UnInit();
            }
            _isDisposed = true;
        }
    }
}
