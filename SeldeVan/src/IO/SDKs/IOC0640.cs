using System.Runtime.InteropServices;

namespace SeldeVan.IO.SDKs
{
    /// <summary>
    /// The LeadShine IOC0640 card library's calls used by LeadShineIOCardController. Cards are
    /// numbered from 0, bits from 1; a port word holds 32 bits, bit 1 in its lowest bit.
    /// </summary>
    public static class IOC0640
    {
        private const string DllName = "IOC0640";

        /// <summary>
        /// Returns the number of cards found; zero or less when there is none.
        /// </summary>
        [DllImport(DllName)]
        public static extern int ioc_board_init();

        [DllImport(DllName)]
        public static extern int ioc_board_close();

        [DllImport(DllName)]
        public static extern int ioc_read_inbit(ushort cardno, ushort bitno);

        [DllImport(DllName)]
        public static extern uint ioc_read_inport(ushort cardno, ushort portno);

        [DllImport(DllName)]
        public static extern int ioc_read_outbit(ushort cardno, ushort bitno);

        [DllImport(DllName)]
        public static extern uint ioc_read_outport(ushort cardno, ushort portno);

        [DllImport(DllName)]
        public static extern uint ioc_write_outbit(ushort cardno, ushort bitno, int on_off);

        [DllImport(DllName)]
        public static extern uint ioc_write_outport(ushort cardno, ushort portno, uint port_value);
    }
}
