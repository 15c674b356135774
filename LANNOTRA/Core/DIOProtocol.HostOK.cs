// DIOProtocol: the host-OK signal of the module watchdog (WDTCtrl); brought in from DioProtocol.3.cs (070).
using System;
using System.Threading;
using System.IO.Ports;

namespace LANNOTRA
{
    public static partial class DIOProtocol
    {

        /// <summary>
        /// Send command of HostOK for DIO.
        /// </summary>
        /// <param name="io">CIO instance.</param>
        /// <param name="p">CmdDebug instance.</param>
        /// <returns>The processing result returns an error code, and 0 is processed normally.</returns>
        public static short HostOK(CIO io, ref CmdDebug p)
        {
            short errorCode = 0;
            short getSize = 0;
            short status = 0;

            // 255 is set as the command type for the watchdog signal, apart from the DISC/DINAF
            // types used elsewhere.
            p.cmdType = 255;
            p.cmdName = "HOST_OK";
            if (io.useProtocol < 1) //DCON
            {
                string sZip = string.Empty;
                string temp = string.Empty;
                // "~**" is sent to all modules rather than to one address, and the delay is set to
                // 20 before sending, which changes io.delayTime for later commands too.
                sZip = "~**";
                p.cmd = sZip;
                io.delayTime = 20;
                errorCode = io.doDCONCmd(p, ref getSize, sZip, ref temp, ref status);
            }
            else
            {
                // Over Modbus no dedicated host-OK frame is sent; reading the module name is used
                // as the activity signal.
                errorCode = Protocol.GetModuleName(io, ref p.rec);
            }
            return errorCode;
        }
    }
}
