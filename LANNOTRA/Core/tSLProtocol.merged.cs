// tSLProtocol: the members that only ClientPort.3.cs, tSLProtocol.cs held,
// merged here because those files repeat the rest of the class and stay out of the build.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.IO;

namespace LANNOTRA
{
    public static partial class tSLProtocol
    {
        /// <summary>
        /// Reads the DI filter from register 0x00c9, passing 3 as nID to ModFun.modReadInt, and
        /// returns that call's result. On success the value goes into filter. On failure filter
        /// keeps the caller's value. The description is updated either way. Until the module's
        /// first update has finished, the value is also written back through
        /// SetStackLightDI_Filter. For example, a register holding 50 gives filter 50 and the
        /// description "50ms".
        /// </summary>
        public static short GetStackLightDI_Filter(CIO io, ref CmdDebug p, ref short filter)
        {
            short result = 0;
            p.cmdType = CmdDebug.CT_GET; p.cmdName = "DI_FILTER";
            ushort nID = 3;
            ushort nRegAdr = 0x00c9;
            string cmdStr = string.Empty;
            ushort tempInt = 0;
            result = ModFun.modReadInt(io, ref p, nID, nRegAdr, ref tempInt);
            if (result == 0) {
                // Casting ushort to short keeps the 16 bits, so register values above 32767 turn
                // negative: 40000 becomes -25536.
                filter = (short)tempInt;
            }
            // This also runs after a failed read, so the description then shows whatever filter
            // the caller passed in.
            string value = filter.ToString() + "ms";
            io.UpdateDescr(ref io, p.cmdName, value);
            //----------------------------------------------------------------------------
            // read first time, and enter SET mode
            //----------------------------------------------------------------------------
            if (io.hasFinishFirstUpdate) {   // enter "SET" mode
                // do nothing
            } else {
                // The flag is raised on the GET command only for the duration of the write-back.
                // The write itself uses a separate CmdDebug, so p keeps its GET type and name.
                p.needUpdateSetCmd = true;
                CmdDebug sp = new CmdDebug("SET");
                SetStackLightDI_Filter(io, ref sp, filter);
                // do not update Describe for only "SET" mode quit
                p.needUpdateSetCmd = false;
            }
            return result;
        }

        /// <summary>
        /// Writes filter to register 0x00c9 through ModFun.modWriteInt and returns that call's
        /// result.
        /// </summary>
        public static short SetStackLightDI_Filter(CIO io, ref CmdDebug p, short filter)
        {
            short result = 0;
            p.cmdType = CmdDebug.CT_SET; p.cmdName = "DI_FILTER";
            ushort nID = 6;
            ushort nRegAdr = 0x00c9;
            string cmdStr = string.Empty;
            result = ModFun.modWriteInt(io, ref p, nRegAdr, filter);
            return result;
        }

        /// <summary>
        /// Reads register 0x00c9's neighbour 0x0120 into interval. Unlike the DI filter, the
        /// description and the first-update write-back happen only when the read returns 0.
        /// </summary>
        public static short GetStackLightDI_ChangeInterval(CIO io, ref CmdDebug p, ref short interval)
        {
            short result = 0;
            short tempInt = 0;
            short temp = 0;
            p.cmdType = CmdDebug.CT_GET; p.cmdName = "CHANGE_INTERVAL";
            ushort nID = 3;
            ushort nRegAdr = 0x0120;
            string cmdStr = string.Empty;
            ushort tempInt1 = 0;
            temp = ModFun.modReadInt(io, ref p, nID, nRegAdr, ref tempInt1);
            // On a failed read, interval, the description and the device are all left untouched,
            // and the read's error code is returned.
            if (temp == 0) {
                interval = (short)tempInt1;
                string value = interval.ToString() + "ms";
                io.UpdateDescr(ref io, p.cmdName, value);
                if (io.hasFinishFirstUpdate) {   // enter "SET" mode
                    // do nothing
                } else {
                    p.needUpdateSetCmd = true;
                    CmdDebug sp = new CmdDebug("SET");
                    SetStackLightDI_ChangeInterval(io, ref sp, interval);
                    // do not update Describe for only "SET" mode quit 
                    p.needUpdateSetCmd = false;
                }
            }
            return temp;
        }

        /// <summary>
        /// Writes interval to register 0x0120. GetStackLightDI_ChangeInterval calls this for its
        /// first-update write-back.
        /// </summary>
        public static short SetStackLightDI_ChangeInterval(CIO io, ref CmdDebug p, short interval)
        {
            short result = 0;
            p.cmdType = CmdDebug.CT_SET; p.cmdName = "CHANGE_INTERVAL";
            ushort nID = 6;
            ushort nRegAdr = 0x0120;
            string cmdStr = string.Empty;
            result = ModFun.modWriteInt(io, ref p, nRegAdr, interval);
            return result;
        }

        /// <summary>
        /// Reads register 0x0121 into cnt. Because cnt is an int, the ushort is taken without a
        /// sign change, so 40000 stays 40000. As with the DI filter, the description and write-back
        /// also run after a failed read.
        /// </summary>
        public static short GetStackLightDI_ChangeCount(CIO io, ref CmdDebug p, ref int cnt)
        {
            short result = 0;
            p.cmdType = CmdDebug.CT_GET; p.cmdName = "CHANGE_COUNT";
            ushort nID = 3;
            ushort nRegAdr = 0x0121;
            string cmdStr = string.Empty;
            ushort tempInt = 0;
            result = ModFun.modReadInt(io, ref p, nID, nRegAdr, ref tempInt);
            if (result == 0) {
                cnt = tempInt;
            }
            string value = cnt.ToString();
            io.UpdateDescr(ref io, p.cmdName, value);
            if (io.hasFinishFirstUpdate) {   // enter "SET" mode
                // do nothing
            } else {
                p.needUpdateSetCmd = true;
                CmdDebug sp = new CmdDebug("SET");
                SetStackLightDI_ChangeCount(io, ref sp, cnt);
                // do not update Describe for only "SET" mode quit 
                p.needUpdateSetCmd = false;
            }
            return result;
        }

        public static short SetStackLightDI_ChangeCount(CIO io, ref CmdDebug p, int cnt)
        {
            short result = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "CHANGE_COUNT";
            ushort nID = 6;
            ushort nRegAdr = 0x0121;
            string cmdStr = string.Empty;
            // The cast back to short keeps the same 16 bits, so a cnt of 40000 is sent as -25536
            // and the register again holds 40000.
            result = ModFun.modWriteInt(io, ref p, nRegAdr, (short)cnt);
            return result;
        }

        /// <summary>
        /// Reads one combinatorial code, passing 4 as nID. The description is updated even when the
        /// read fails, and is shown as four hex digits plus "h", e.g. 0x1A2B gives "1A2Bh".
        /// </summary>
        public static short GetStackLight_CombinatorialCode(CIO io, ref CmdDebug p, short itemIndex, ref ushort code)
        {
            short result = 0;
            short tempInt = 0;
            short temp = 0;
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "COMBINATORIAL";
            ushort nID = 4;
            // Each item has its own register after 0x0122, so itemIndex 2 reads 0x0124.
            ushort nRegAdr = (ushort)(itemIndex + 0x0122);
            string cmdStr = string.Empty;
            ushort tempInt1 = 0;
            temp = ModFun.modReadInt(io, ref p, nID, nRegAdr, ref tempInt1);
            if (temp == 0) {
                code = tempInt1;
            }
            //-------------------
            string value = code.ToString("X4") + "h";
            io.UpdateDescr(ref io, p.cmdName, value);
            if (io.hasFinishFirstUpdate) {   // enter "SET" mode
                // do nothing
            } else {
                p.needUpdateSetCmd = true;
                CmdDebug sp = new CmdDebug("SET");
                SetStackLight_CombinatorialCode(io, ref sp, itemIndex, code);
                // do not update Describe for only "SET" mode quit 
                p.needUpdateSetCmd = false;
            }
            return temp;
        }

        /// <summary>
        /// Reads a two-register value into time through ModFun.modReadLong and returns only that
        /// call's result, with no description update and no write-back.
        /// </summary>
        public static short GetStackLight_CombinatorialTime(CIO io, ref CmdDebug p, short itemIndex, ref uint time)
        {
            short result = 0;
            short tempInt = 0;
            short temp = 0;
            p.cmdType = -1;
            p.cmdName = "COMBINATORIALTIME";
            ushort nID = 4;
            ushort rRegAdr = (ushort)(itemIndex * 2 + 6);
            string cmdStr = string.Empty;
            ushort[] values = new ushort[2];
            // The start address depends on the DI channel count. With itemIndex 3, a 4-channel
            // module reads from 12, while any other module reads from 14.
            if (io.module.diCh == 4) {
                rRegAdr = (ushort)(itemIndex * 2 + 0x0006);
            }
            else {
                rRegAdr = (ushort)(itemIndex * 2 + 0x0008);
            }
            temp = ModFun.modReadLong(io, ref p, nID, rRegAdr, ref time, false);
            return temp;
        }


        /// <summary>
        /// Writes code to the same per-item register that GetStackLight_CombinatorialCode reads, so
        /// itemIndex 2 writes 0x0124. The cast to short keeps the code's bits unchanged.
        /// </summary>
        public static short SetStackLight_CombinatorialCode(CIO io, ref CmdDebug p, short itemIndex, ushort code)
        {
            short result = 0;
            short tempInt = 0;
            short temp = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "CHANGE_COUNT";
            ushort nID = 6;
            ushort nRegAdr = (ushort)(itemIndex + 0x0122);
            string cmdStr = string.Empty;
            temp = ModFun.modWriteInt(io, ref p, nRegAdr, (short)code);
            return temp;
        }

        private const int GET_COMMAND = 10;

        private const int SET_COMMAND = 11;

    }
}
