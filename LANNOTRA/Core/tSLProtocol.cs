/*
 * Reads and writes StackLight settings held in device registers through ModFun, filling the
 * caller's CmdDebug with a command type and name first. Most Get methods also pass a readable form
 * of the value to io through UpdateDescr. While io.hasFinishFirstUpdate is false, those Get
 * methods immediately write the value back with a fresh SET record, raising p.needUpdateSetCmd
 * around that write. Set methods pass no slot and return the ModFun status.
 * GetStackLight_CombinatorialTime does neither extra step: it only reads into a 32-bit output at
 * an address chosen by the module's channel count.
 */
using System;


namespace LANNOTRA
{
    public static class tSLProtocol
    {
        /// <summary>
        /// Stored in p.cmdType to tell reads from writes.
        /// </summary>
        private const int GET_COMMAND = 10;
        private const int SET_COMMAND = 11;

        /** \brief 讀取 StackLight 的数字量输入信号滤波参数 */
        public static short GetStackLightDI_Filter(CIO io, ref CmdDebug p, ref Int16 filter)
        {
            short ret = 0;
            //// set up the cmdRecord Object
            p.cmdType = GET_COMMAND; p.cmdName = "DI_FILTER";
            ushort slotID = 3, modAddr = 201;
            string str;
            ushort tempVal = 0;
            ret = ModFun.modReadInt(io, ref p, slotID, modAddr, ref tempVal);
            if (ret == 0)
            {
                filter = (Int16)tempVal;
            }
            // This runs even when the read failed, in which case it shows the value the caller
            // passed in; 20 becomes "20ms".
            str = filter.ToString() + "ms";
            io.UpdateDescr(ref io, p.cmdName, str);

            // The write-back also runs after a failed read, using the caller's value. It uses the
            // separate record q, so p keeps its GET type and name.
            if (!io.hasFinishFirstUpdate)
            {
                p.needUpdateSetCmd = true;
                CmdDebug q = new CmdDebug("SET");
                SetStackLightDI_Filter(io, ref q, filter);
                p.needUpdateSetCmd = false;
            }
            return ret;
        }

        /** \brief 設定 StackLight 的数字量输入信号滤波参数 */
        public static short SetStackLightDI_Filter(CIO io, ref CmdDebug p, Int16 filter)
        {
            short ret = 0;
            //// set up the cmdRecord Object
            p.cmdType = SET_COMMAND; p.cmdName = "DI_FILTER";
            ushort modAddr = 201;
            ret = ModFun.modWriteInt(io, ref p, modAddr, filter);
            return ret;
        }

        /** \brief 讀取 StackLight 的数字量变化间隔 */
        public static short GetStackLightDI_ChangeInterval(CIO io, ref CmdDebug p, ref Int16 interval)
        {
            short ret = 0;
            //// set up the cmdRecord Object
            p.cmdType = GET_COMMAND; p.cmdName = "CHANGE_INTERVAL";
            ushort slotID = 3, modAddr = 288;
            string str;
            ushort tempVal = 0;
            ret = ModFun.modReadInt(io, ref p, slotID, modAddr, ref tempVal);
            // Unlike the filter read, this method updates the description and writes back only
            // after a successful read.
            if (ret == 0)
            {
                interval = (Int16)tempVal;
                str = interval.ToString() + "ms";
                io.UpdateDescr(ref io, p.cmdName, str);

                if (!io.hasFinishFirstUpdate)
                {
                    p.needUpdateSetCmd = true;
                    CmdDebug q = new CmdDebug("SET");
                    SetStackLightDI_ChangeInterval(io, ref q, interval);
                    p.needUpdateSetCmd = false;
                }
            }
            return ret;
        }

        /** \brief 設定 StackLight 的数字量变化间隔 */
        public static short SetStackLightDI_ChangeInterval(CIO io, ref CmdDebug p, Int16 interval)
        {
            short ret = 0;
            //// set up the cmdRecord Object
            p.cmdType = SET_COMMAND; p.cmdName = "CHANGE_INTERVAL";
            ushort modAddr = 288;

            ret = ModFun.modWriteInt(io, ref p, modAddr, interval);
            return ret;
        }

        /** \brief 讀取 StackLight 的数字量变化信号计数 */
        public static short GetStackLightDI_ChangeCount(CIO io, ref CmdDebug p, ref Int32 cnt)
        {
            short ret = 0;
            //// set up the cmdRecord Object
            p.cmdType = GET_COMMAND; p.cmdName = "CHANGE_COUNT";
            ushort slotID = 3, modAddr = 289;
            string str;
            ushort tempVal = 0;
            ret = ModFun.modReadInt(io, ref p, slotID, modAddr, ref tempVal);
            if (ret == 0)
            {
                // A 16-bit register value always fits in cnt, in the range 0 to 65535.
                cnt = tempVal;
            }
            str = cnt.ToString();
            io.UpdateDescr(ref io, p.cmdName, str);

            if (!io.hasFinishFirstUpdate)
            {
                p.needUpdateSetCmd = true;
                CmdDebug q = new CmdDebug("SET");
                SetStackLightDI_ChangeCount(io, ref q, cnt);
                p.needUpdateSetCmd = false;
            }
            return ret;
        }

        /** \brief 設定 StackLight 的数字量变化信号计数 */
        public static short SetStackLightDI_ChangeCount(CIO io, ref CmdDebug p, Int32 cnt)
        {
            short ret = 0;
            //// set up the cmdRecord Object
            p.cmdType = SET_COMMAND; p.cmdName = "CHANGE_COUNT";
            ushort modAddr = 289;

            // The cast keeps the low 16 bits, so 40000 is sent as -25536, which has the same bit
            // pattern 0x9C40; counts above 65535 lose their high bits.
            ret = ModFun.modWriteInt(io, ref p, modAddr, (short)cnt);
            return ret;
        }

        /** \brief 讀數位量化碼 */
        public static short GetStackLight_CombinatorialCode(CIO io, ref CmdDebug p, short itemIndex, ref UInt16 code)
        {
            short ret = 0;
            //// set up the cmdRecord Object
            p.cmdType = GET_COMMAND; p.cmdName = "COMBINATORIAL";
            ushort slotID = 4;
            // One register per item, starting at 290, so itemIndex 3 reads register 293.
            ushort modAddr = (ushort)(290 + itemIndex);

            string str;
            UInt16 tempVal = 0;
            ret = ModFun.modReadInt(io, ref p, slotID, modAddr, ref tempVal);
            if (ret == 0)
            {
                code = tempVal;
            }
            // Shown as four hex digits with an h suffix, so 165 gives "00A5h"; this also runs
            // after a failed read.
            str = code.ToString("X4") + "h";
            io.UpdateDescr(ref io, p.cmdName, str);
            if (!io.hasFinishFirstUpdate)
            {
                p.needUpdateSetCmd = true;
                CmdDebug q = new CmdDebug("SET");
                SetStackLight_CombinatorialCode(io, ref q, itemIndex, code);
                p.needUpdateSetCmd = false;

            }
            return ret;
        }

        /** \brief 讀數位量化時間 */
        public static short GetStackLight_CombinatorialTime(CIO io, ref CmdDebug p, short itemIndex, ref UInt32 time)
        {
            short ret = 0;
            //// set up the cmdRecord Object
            p.cmdType = -1; p.cmdName = "COMBINATORIALTIME";
            ushort slotID = 4;
            ushort modAddr = 0;
            // Each item spans two registers. The block starts at 6 when the module has four input
            // channels and at 8 otherwise, so itemIndex 2 reads at 10 or at 12.
            if (io.module.diCh == 4)
                modAddr = (ushort)(itemIndex * 2 + 6);
            else
                modAddr = (ushort)(itemIndex * 2 + 8);

            ret = ModFun.modReadLong(io, ref p, slotID, modAddr, ref time, false);
            return ret;
        }

        /** \brief 設定數位量化碼 */
        public static short SetStackLight_CombinatorialCode(CIO io, ref CmdDebug p, short itemIndex, UInt16 code)
        {
            short ret = 0;
            //// set up the cmdRecord Object
            p.cmdType = SET_COMMAND; p.cmdName = "CHANGE_COUNT";
            // This must match the address formula in GetStackLight_CombinatorialCode so that the
            // write-back lands on the register that was read.
            ushort modAddr = (ushort)(290 + itemIndex);

            ret = ModFun.modWriteInt(io, ref p, modAddr, (short)code);
            return ret;
        }


    }
}
