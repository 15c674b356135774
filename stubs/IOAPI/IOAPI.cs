// Stand-in for the controller's UART and client API (its own serial ports and the list of the
// clients that are open on them), which the program calls when it runs on an I/O controller.
// On a PC there is no controller UART: opening one fails and the client list stays empty.
using System.Collections.Generic;

namespace LANNOTRA
{
    public static class IOAPI
    {
        public static List<ClientInterface> ActivedClientList = new List<ClientInterface>();

        public static void LoadPacPortList()
        {
        }

        /// <summary>-1: the controller port cannot be opened here.</summary>
        public static int uart_Open(int port)
        {
            return -1;
        }

        public static void uart_Close(int port)
        {
        }

        public static void uart_Create(short port, int baudrate, byte dataBits, byte parity, byte stopBits)
        {
        }

        /// <summary>A DCON command through the module's own port.</summary>
        public static short doDCONCmd(CIO io, CmdDebug p, ref short readCnt, string cmd, ref string rec, ref short wT)
        {
            return io.doDCONCmd(p, ref readCnt, cmd, ref rec, ref wT);
        }
    }
}
