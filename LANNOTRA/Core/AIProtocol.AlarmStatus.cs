// AIProtocol: the simple alarm status of the DI/DO lines (DICtrl, AIAlarmCtrl); brought in from AIProtocol.7.2.cs.
using System;
using System.Threading;
using System.IO.Ports;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {
        /// <summary>
        /// Reads the module-wide alarm mode (0 Disable, 1 Momentary, 2 Latch) and the DO and DI
        /// states into the ref arguments. On DCON all three come from one reply. On Modbus they
        /// come from separate reads, and an argument keeps its caller value when its read is
        /// skipped or fails. The Modbus result is that of the last read performed. DCON returns 12
        /// for a reply not starting with '!' and 15 when offline data is missing.
        /// </summary>
        public static short GetSimpleAI_AlarmStatus_DIO(CIO io, ref CmdDebug p, ref short AlarmStatus, ref short doVal, ref short diVal)
        {
            short readCount = 0;
            short returnCode = 0;
            short responseTime = 0;
            int index = -1;
            string cmd = string.Empty;
            string storedCmd = string.Empty;
            string modeName = string.Empty;
            // Indexed by AlarmStatus, so its order must match the codes 0, 1 and 2.
            string[] modeNames = new string[] { "Disable", "Momentary", "Latch" };
            p.cmdType = -1;
            p.cmdName = "SIMPLE_AI_ALARM_DIO_STATUS";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    {
                        string command = string.Empty;
                        string reply = string.Empty;
                        // Only XN modules get the "@<address>DI" command, for example "@01DI"; for
                        // other module types the command is empty.
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            command = string.Format("@{0:X2}DI", io.netAddress);
                        }
                        p.cmd = command;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            index = -1;
                            cmd = string.Empty;
                            // The listed modules always get a fixed offline reply that parses as
                            // status 0 with DO and DI at 0, without reading the command list.
                            if (((io.module.ID == "87002") || (io.module.ID == "tAD4P2C2")) || (io.module.ID == "iSN101"))
                            {
                                reply = "!0100000";
                                returnCode = 0;
                            }
                            else
                            {
                                cmd = "SET_ALARM_STATUS";
                                // The command stored by EnableSimpleAI_Alarm or by the update
                                // below is mapped back to a reply. A 'D' at index 2, as in
                                // "40DA21F", gives status 0, an 'M' gives 1 and an 'L' gives 2,
                                // with DO and DI bytes of 00.
                                storedCmd = io.GetCmd(cmd, ref index);
                                if ((storedCmd == string.Empty) || (index < 0))
                                {
                                    returnCode = 15;
                                }
                                else
                                {
                                    char ch = Convert.ToChar(Convert.ToByte(storedCmd.Substring(storedCmd.Length - 3, 2), 0x10));
                                    if (storedCmd.Substring(2, 1) == "D")
                                    {
                                        reply = "!0100000";
                                    }
                                    else if (storedCmd.IndexOf("M") >= 0)
                                    {
                                        reply = "!0110000";
                                    }
                                    else if (storedCmd.IndexOf("L") >= 0)
                                    {
                                        reply = "!0120000";
                                    }
                                    // If the stored command holds none of the three letters, reply
                                    // stays empty and is reported as 12 below when offline.
                                    returnCode = 0;
                                }
                            }
                        }
                        if (!io.isOffline)
                        {
                            // Online, the module's reply replaces the offline guess.
                            // Offline, the guess is parsed as if the module had sent it.
                            returnCode = io.doDCONCmd(p, ref readCount, command, ref reply, ref responseTime);
                        }
                        if (returnCode == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = reply;
                            // The reply is read by position: index 3 is the alarm status as one
                            // hex digit, 4 and 5 the DO byte, and 6 and 7 the DI byte. Example:
                            // "!0120F03" gives AlarmStatus 2, doVal 15 and diVal 3.
                            if (reply.Length > 0 && reply[0] == '!')
                            {
                                AlarmStatus = Convert.ToInt16(reply.Substring(3, 1), 0x10);
                                doVal = Convert.ToInt16(reply.Substring(4, 2), 0x10);
                                diVal = Convert.ToInt16(reply.Substring(6, 2), 0x10);
                                // The stored command is rewritten to match the status just read,
                                // so the next offline call rebuilds the same reply.
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    index = -1;
                                    cmd = string.Empty;
                                    // These modules skip the update, and break leaves the switch
                                    // with returnCode still 0. This list adds one ID and matches
                                    // one entry by substring, so it covers more modules than the
                                    // list above.
                                    if ((((io.module.ID == "87002") || (io.module.ID == "tAD4P2C2")) || (io.module.ID.IndexOf("iSN10") >= 0)) || (io.module.ID == "7026"))
                                    {
                                        break;
                                    }
                                    p.cmdType = -1;
                                    cmd = "SET_ALARM_STATUS";
                                    storedCmd = io.GetCmd(cmd, ref index);
                                    if (AlarmStatus == 0)
                                    {
                                        storedCmd = "40DA21F";
                                    }
                                    else if (AlarmStatus == 1)
                                    {
                                        storedCmd = "40EAM21F";
                                    }
                                    else
                                    {
                                        storedCmd = "40EAL21F";
                                    }
                                    string updatedCmd = io.UpdateCmd(ref index, cmd, storedCmd);
                                    // The status text goes to the description entry under the same
                                    // "SET_ALARM_STATUS" key.
                                    modeName = modeNames[AlarmStatus];
                                    io.UpdateDescr(ref io, cmd, modeName);
                                }
                                returnCode = 0;
                            }
                            else
                            {
                                returnCode = 12;
                            }
                        }
                        break;
                    }
                case 1:
                case 2:
                case 3:
                    {
                        p.cmdType = -1;
                        p.cmdName = "SIMPLE_AI_DI_STATUS";
                        // Function 2 and mapping address 160 are the DI defaults for the table
                        // lookup. The fallback below builds its own request and takes only funCode
                        // from them.
                        ushort funCode = 2;
                        ushort modbusMappingAddr = 160;
                        string descr = string.Empty;
                        if (io.module.diCh > 0)
                        {
                            // Modules whose ID contains the tested substring skip the DI read and
                            // leave diVal as passed in.
                            if (io.module.ID.IndexOf("DL30") < 0)
                            {
                                if (!ModbusTable.GetModbus(io, p, ref funCode, ref modbusMappingAddr))
                                {
                                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                                    // Without a table entry a raw Modbus request is built. These
                                    // modules start the inputs at 0x0020 and the rest at 0.
                                    // Example: address 1, function 2 and 8 inputs give "01 02 00
                                    // 20 00 08": slave, function, start address and input count.
                                    if (((io.module.ID == "7002") || (io.module.ID == "2002") || (io.module.ID.IndexOf("026") >= 0)) || ((io.module.ID == "tAD4P2C2") || (io.module.ID == "XV308") || (io.module.ID == "XV310")))
                                    {
                                        p.cmd = string.Format("{0:X2} {1:X2} 00 20 00 {2:X2}", io.netAddress, funCode, io.module.diCh);
                                    }
                                    else
                                    {
                                        p.cmd = string.Format("{0:X2} {1:X2} 00 00 00 {2:X2}", io.netAddress, funCode, io.module.diCh);
                                    }
                                    byte[] request = Protocol.ModbusStrToByte(p.cmd);
                                    byte[] response = new byte[0x400];
                                    returnCode = io.doModbusCmd(p, (short) request.Length, request, ref readCount, response, ref responseTime);
                                    if (returnCode == 0)
                                    {
                                        // response[3] is the first data byte of the reply after
                                        // address, function and byte count. Only the first 8
                                        // inputs come back.
                                        diVal = response[3];
                                        p.responseTime = responseTime;
                                        p.rec = Protocol.ModbusByteToStr(response, readCount);
                                        returnCode = 0;
                                    }
                                    else
                                    {
                                        // On failure diVal is kept, but the raw reply still goes
                                        // into the debug record.
                                        p.responseTime = responseTime;
                                        p.rec = Protocol.ModbusByteToStr(response, readCount);
                                    }
                                }
                                else
                                {
                                    // With a table entry, modReadCoils reads diCh points into a
                                    // one-byte buffer, and diVal takes that byte.
                                    byte[] modData = new byte[1];
                                    returnCode = ModFun.modReadCoils(io, ref p, funCode, modbusMappingAddr, io.module.diCh, 1, modData);
                                    if (returnCode == 0)
                                    {
                                        diVal = modData[0];
                                        returnCode = 0;
                                    }
                                }
                            }
                        }
                        // funCode and modbusMappingAddr still hold the DI values here unless
                        // GetModbus overrides them. The fallback resets the function to 1 (read
                        // coils) explicitly.
                        if (io.module.doCh > 0)
                        {
                            p.cmdType = -1;
                            p.cmdName = "SIMPLE_AI_DO_STATUS";
                            if (!ModbusTable.GetModbus(io, p, ref funCode, ref modbusMappingAddr))
                            {
                                Document.TLog(io.module.ID, p.cmdName + " not supported");
                                funCode = 1;
                                // The start addresses are the reverse of the DI fallback: these
                                // modules read coils from 0 and the rest from 0x0020. Example:
                                // address 1 with 4 outputs on a module outside the list gives "01
                                // 01 00 20 00 04".
                                if (((io.module.ID == "7002") || (io.module.ID == "2002") || (io.module.ID.IndexOf("026") >= 0)) || ((io.module.ID.IndexOf("DL30") >= 0) || (io.module.ID == "tAD4P2C2")) || ((io.module.ID == "XV308") || (io.module.ID == "XV310")) || ((io.module.ID.IndexOf("CL21") >= 0) || (io.module.ID.IndexOf("CL203") >= 0)))
                                {
                                    p.cmd = string.Format("{0:X2} {1:X2} 00 00 00 {2:X2}", io.netAddress, funCode, io.module.doCh);
                                }
                                else
                                {
                                    p.cmd = string.Format("{0:X2} {1:X2} 00 20 00 {2:X2}", io.netAddress, funCode, io.module.doCh);
                                }
                                byte[] request = Protocol.ModbusStrToByte(p.cmd);
                                byte[] response = new byte[0x400];
                                returnCode = io.doModbusCmd(p, (short) request.Length, request, ref readCount, response, ref responseTime);
                                if (returnCode == 0)
                                {
                                    doVal = response[3];
                                    p.responseTime = responseTime;
                                    p.rec = Protocol.ModbusByteToStr(response, readCount);
                                    returnCode = 0;
                                }
                                else
                                {
                                    p.responseTime = responseTime;
                                    p.rec = Protocol.ModbusByteToStr(response, readCount);
                                }
                            }
                            else
                            {
                                byte[] coilData = new byte[1];
                                returnCode = ModFun.modReadCoils(io, ref p, funCode, modbusMappingAddr, io.module.doCh, 1, coilData);
                                if (returnCode == 0)
                                {
                                    doVal = coilData[0];
                                    returnCode = 0;
                                }
                            }
                        }
                        // The alarm mode read runs only for IDs containing none of the three
                        // tested substrings; for the others, AlarmStatus keeps its caller value.
                        if ((io.module.ID.IndexOf("DL") < 0) && (io.module.ID.IndexOf("CL") < 0) && (io.module.ID.IndexOf("XV") < 0))
                        {
                            p.cmdType = -1;
                            p.cmdName = "SIMPLE_AI_ALARM_MODE";
                            // This lookup starts from funCode and modbusMappingAddr as left by the
                            // DO or DI step. Without a table entry nothing is read, and returnCode
                            // keeps the last read's result.
                            if (!ModbusTable.GetModbus(io, p, ref funCode, ref modbusMappingAddr))
                            {
                                Document.TLog(io.module.ID, p.cmdName + " not supported");
                            }
                            else
                            {
                                byte[] modData = new byte[1];
                                byte[] destArray = new byte[2];
                                // Two points are read and split with Utility.toBinary. A zero
                                // first point means disabled (0), otherwise a zero second point
                                // means momentary (1), otherwise the mode is latch (2).
                                returnCode = ModFun.modReadCoils(io, ref p, funCode, modbusMappingAddr, 2, 1, modData);
                                if (returnCode == 0)
                                {
                                    Utility.toBinary(modData[0], 2, destArray);
                                    if (destArray[0] == 0)
                                    {
                                        AlarmStatus = 0;
                                    }
                                    else if (destArray[1] == 0)
                                    {
                                        AlarmStatus = 1;
                                    }
                                    else
                                    {
                                        AlarmStatus = 2;
                                    }
                                    returnCode = 0;
                                }
                            }
                            // These modules skip the description update. For other modules the
                            // update runs even when the lookup failed, using AlarmStatus as passed
                            // in.
                            if ((((io.module.ID == "87002") || (io.module.ID == "tAD4P2C2")) || (io.module.ID == "iSN101")) || (io.module.ID == "7026"))
                            {
                                break;
                            }
                            p.cmdType = CmdDebug.CT_GET;
                            modeName = modeNames[AlarmStatus];
                            io.UpdateDescr(ref io, "GET_SIMPLE_AI_ALARM_MODE", modeName);
                        }
                        break;
                    }
            }
            return returnCode;
        }
    }
}
