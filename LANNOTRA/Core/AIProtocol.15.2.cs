/*
 * Reads and writes per-port sensor assignments and several SC and data-log settings on a module
 * reached through a CIO object. Each method first stamps the CmdDebug record p with a command type
 * and name. It then takes one of two paths chosen by io.useProtocol: an ASCII command of "@" plus
 * two hex address digits plus a mnemonic, sent through io.doDCONCmd, or a Modbus register or coil
 * access through ModFun. ASCII replies are accepted only when they begin with '!', and values are
 * cut from fixed offsets after that three-character prefix. When the module keeps an offline
 * command list, set methods record the command body through io.SetCmd, and get methods can answer
 * from that list, then refresh it and the readable description after a live read.
 */
using System;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {
        #region Sensor and Channel
        public static short AssignedCH_SensorIndex(CIO io, ref CmdDebug p, int port, int tempIndex, int sensorIndex)
        {
            short responitemLength = 0;
            short responseTime = 0;
            short result = Var.RT_D2C_SUCCESS;

            // p is handed to doDCONCmd and to ModFun, so its type and readable name, such as
            // "PORT_2_ASSIGNED_NEW_SENSORINDEX_10", are set before either call.
            p.cmdType = Var.PT_WriteCoil;
            p.cmdName = "PORT_" + port.ToString() + "_ASSIGNED_NEW_SENSORINDEX_" + sensorIndex.ToString();

            // Any protocol value below PRO_MODBUS485 takes the ASCII command path; every other
            // value goes to the Modbus write in the else branch.
            if (io.useProtocol < Var.PRO_MODBUS485)
            {
                string outputData = String.Empty;
                string inputData = String.Empty;

                if (io.module.moduleType == Var.AIC)
                {
                    // X1 prints port as a single hex digit for ports 0 to 15, while both indexes
                    // take at least two hex digits each.
                    outputData = String.Format("@{0:X2}AS{1:X1}{2:X2}{3:X2}", io.netAddress, port, tempIndex, sensorIndex);
                }
                else if (io.module.moduleType == Var.AE7000)
                {

                }

                p.cmd = outputData;

                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                }

                // The command goes out only while the module is online; otherwise result keeps its
                // initial success value.
                if (!io.isOffline)
                    result = io.doDCONCmd(p, ref responitemLength, p.cmd, ref inputData, ref responseTime);

                // Response time and raw reply are stored in p before the reply is judged, so a
                // reply that fails the check below is still recorded for inspection.
                if (result == Var.RT_D2C_SUCCESS)
                {
                    p.responseTime = responseTime;
                    p.rec = inputData;

                    // A leading '!' marks an accepted reply; any other first character turns a
                    // transport success into RT_D2C_RECEIVE_DATA_ERROR.
                    if (inputData[0] == '!')
                    {
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                        }

                        result = Var.RT_D2C_SUCCESS;
                    }
                    else
                        result = Var.RT_D2C_RECEIVE_DATA_ERROR;
                }
            }
            else
            {
                // Each port owns a block of 20 consecutive addresses starting at 0x200, indexed by
                // slot: port 0 slot 0 is 512, port 1 slot 0 is 532.
                UInt16 address = (UInt16)(0x200 + (port * 20) + tempIndex);
                result = ModFun.modWriteInt(io, ref p, address, (short)sensorIndex);
            }
            return result;
        }

        public static short GetCH_RemoveSensorCount(CIO io, ref CmdDebug p, int port, ref UInt16 cnt)
        {
            short responitemLength = 0;
            short responseTime = 0;
            short result = Var.RT_D2C_SUCCESS;
            int i = Var.NOT_FOUND;
            string cmdOffline = string.Empty;
            string tmp = string.Empty;


            p.cmdType = Var.PT_ReadInputStatus;
            p.cmdName = "PORT_" + port.ToString() + "_REMOVED_SENSOR_COUNT";

            if (io.useProtocol < Var.PRO_MODBUS485)
            {
                string outputData = String.Empty;
                string inputData = String.Empty;

                if (io.module.moduleType == Var.AIC)
                {
                    // The port is a single hex digit, so the command is always "@AA" plus "NSR"
                    // plus one or more hex digits.
                    outputData = String.Format("@{0:X2}NSR{1:X1}", io.netAddress, port);
                }
                else if (io.module.moduleType == Var.AE7000)
                {

                }

                p.cmd = outputData;

                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                }

                if (!io.isOffline)
                    result = io.doDCONCmd(p, ref responitemLength, p.cmd, ref inputData, ref responseTime);

                if (result == Var.RT_D2C_SUCCESS)
                {
                    p.responseTime = responseTime;
                    p.rec = inputData;

                    if (inputData[0] == '!')
                    {
                        // Substring(3, 2) skips '!' and the two address characters and parses
                        // exactly two hex digits, limiting the count to 0 to 255 on this path.
                        cnt = Convert.ToUInt16(inputData.Substring(3, 2), 16);

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                        }
                        result = Var.RT_D2C_SUCCESS;
                    }
                    else
                        result = Var.RT_D2C_RECEIVE_DATA_ERROR;
                }
            }
            else
            {
                UInt16 readResult = 0;
                // Modbus function code 4 reads an input register; port 2 reads address 114.
                UInt16 cmdType = 4;
                UInt16 address = (UInt16)(port + 112);

                result = ModFun.modReadInt(io, ref p, cmdType, address, ref readResult);
                if (result == Var.RT_D2C_SUCCESS)
                {
                    cnt = readResult;

                    // The count is written into the module's description table keyed by p.cmdName
                    // on the Modbus branch, not on the ASCII branch.
                    io.UpdateDescr(ref io, p.cmdName, cnt.ToString());
                }
            }
            return result;
        }

        public static short GetCH_RemovedSensorSerialNo(CIO io, ref CmdDebug p, int port, int sensorIndex, ref string serialNo)
        {
            short responitemLength = 0;
            short responseTime = 0;
            short result = Var.RT_D2C_SUCCESS;
            int i = Var.NOT_FOUND;
            string cmdOffline = string.Empty;
            string tmp = string.Empty;


            p.cmdType = Var.PT_ReadInputStatus;
            p.cmdName = "PORT_" + port.ToString() + "_REMOVED_SENSOR_SERIALNUMBER_INDEX_" + sensorIndex.ToString();

            if (io.useProtocol < Var.PRO_MODBUS485)
            {
                string outputData = String.Empty;
                string inputData = String.Empty;

                if (io.module.moduleType == Var.AIC)
                {
                    outputData = String.Format("@{0:X2}SNR{1:X1}{2:X2}", io.netAddress, port, sensorIndex);
                }
                else if (io.module.moduleType == Var.AE7000)
                {

                }

                p.cmd = outputData;

                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                }

                if (!io.isOffline)
                    result = io.doDCONCmd(p, ref responitemLength, p.cmd, ref inputData, ref responseTime);

                if (result == Var.RT_D2C_SUCCESS)
                {
                    p.responseTime = responseTime;
                    p.rec = inputData;

                    if (inputData[0] == '!')
                    {
                        // Exactly 16 characters are taken, so the reply must be at least 19
                        // characters long for Substring to succeed.
                        serialNo = inputData.Substring(3, 16);

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                        }

                        result = Var.RT_D2C_SUCCESS;
                    }
                    else
                        result = Var.RT_D2C_RECEIVE_DATA_ERROR;
                }
            }
            else
            {
                UInt16[] readBuffer = new UInt16[4];
                UInt16 cmdType = 4;
                UInt16 address = (UInt16)(port * 80 + sensorIndex * 4 + 1072);

                result = ModFun.modReadRegisters(io, ref p, cmdType, address, 4, readBuffer);
                if (result == Var.RT_D2C_SUCCESS)
                {
                    // Registers are printed highest index first as four hex digits each, so
                    // readBuffer {0x1111, 0x2222, 0x3333, 0x4444} yields "4444333322221111", the
                    // same 16-character shape as the ASCII serial.
                    serialNo = String.Format("{0:X4}{1:X4}{2:X4}{3:X4}", readBuffer[3], readBuffer[2], readBuffer[1], readBuffer[0]);

                }
            }
            return result;
        }

        public static short RemoveCH_SensorIndex(CIO io, ref CmdDebug p, int port, int sensorIndex)
        {
            short response_len = 0;
            short responseTime = 0;
            short result = Var.RT_D2C_SUCCESS;

            p.cmdType = Var.PT_WriteCoil;
            p.cmdName = "PORT_" + port.ToString() + "_REMOVE_SENSOR_INDEX_" + sensorIndex.ToString();

            if (io.useProtocol < Var.PRO_MODBUS485)
            {
                string outputData = String.Empty;
                string inputData = String.Empty;

                if (io.module.moduleType == Var.AIC)
                {
                    outputData = String.Format("@{0:X2}RM{1:X1}{2:X2}", io.netAddress, port, sensorIndex);
                }
                else if (io.module.moduleType == Var.AE7000)
                {

                }

                p.cmd = outputData;

                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                }

                if (!io.isOffline)
                    result = io.doDCONCmd(p, ref response_len, p.cmd, ref inputData, ref responseTime);

                if (result == Var.RT_D2C_SUCCESS)
                {
                    p.responseTime = responseTime;
                    p.rec = inputData;

                    if (inputData[0] == '!')
                    {
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                        }

                        result = Var.RT_D2C_SUCCESS;
                    }
                    else
                        result = Var.RT_D2C_RECEIVE_DATA_ERROR;
                }
            }
            else
            {
                UInt16 address = (UInt16)(32 + (port * 20) + sensorIndex);
                // The coil is always written true; this method has no path that writes false.
                result = ModFun.modWriteSingleCoil(io, ref p, address, true);
            }
            return result;
        }

        public static short Set_SC_Relay_DelayProtect(CIO io, ref CmdDebug p, short time)
        {
            short response_len = 0;
            short responseTime = 0;
            short result = Var.RT_D2C_SUCCESS;
            short i = 0;
            string buf = string.Empty;
            float value = 0.0F;
            string cmd = String.Empty;
            string strOnLine = String.Empty;

            p.cmdType = Var.PT_WriteCoil;
            p.cmdName = "SC_RELAY_PROTECT_TIME";

            switch (io.useProtocol)
            {
                case Var.PRO_NORMAL:
                case Var.PRO_MODBUS232:
                    {
                        if (io.module.moduleType == Var.AIC)
                        {
                            // X2 pads time to at least two hex digits, so 100 becomes "@01PT64"
                            // and 300 becomes "@01PT12C".
                            cmd = String.Format("@{0:X2}PT{1:X2}", io.netAddress, time);
                        }
                        else if (io.module.moduleType == Var.AE7000)
                        {

                        }

                        p.cmd = cmd;

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int IndexInCmdStrList = Var.NOT_FOUND;
                            string CommandWithoutHeader = string.Empty;

                            // Substring(3) drops "@" and the two address digits, so the stored
                            // body does not depend on the address, e.g. "PT64".
                            CommandWithoutHeader = cmd.Substring(3);

                            string commandName = "SC_RELAY_PROTECT_TIME";
                            // The header argument is the first command character as two hex
                            // digits; '@' gives "40", the same prefix the matching get method
                            // expects at the start of a stored entry such as "40PT64...".
                            io.SetCmd(ref IndexInCmdStrList, String.Format("{0:X2}", Convert.ToByte(cmd[0])), commandName, CommandWithoutHeader, ref strOnLine);
                            // A negative index from SetCmd means the command was not placed in the
                            // list and is reported as RT_D2C_EXCLUDING; when the module is online
                            // the live send below replaces this result.
                            if (IndexInCmdStrList < 0)
                                result = Var.RT_D2C_EXCLUDING;
                            else
                                result = Var.RT_D2C_SUCCESS;
                        }

                        // strOnLine is passed both to SetCmd and here; when offline, the '!' check
                        // below runs on whatever SetCmd left in it.
                        if (!io.isOffline)
                            result = io.doDCONCmd(p, ref response_len, p.cmd, ref strOnLine, ref responseTime);

                        if (result == Var.RT_D2C_SUCCESS)
                        {
                            p.responseTime = responseTime;
                            p.rec = strOnLine;

                            if (strOnLine[0] != '!')
                            {
                                result = Var.RT_D2C_RECEIVE_DATA_ERROR;
                            }
                        }
                    }
                    break;
                case Var.PRO_MODBUS485:
                case Var.PRO_MODBUS_TCP:
                case Var.PRO_MODBUS_UDP:
                    {
                        // 6 is the Modbus write-single-register function code; GetModbus can
                        // replace it and the address from its table.
                        UInt16 cmdType = 6;
                        UInt16 address = 0;
                        string s = string.Empty;

                        // Without a table entry the name is logged as not supported and no write
                        // is made, leaving result at its initial value.
                        if (!ModbusTable.GetModbus(io, p, ref cmdType, ref address))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }
                        else
                        {
                            result = ModFun.modWriteInt(io, ref p, address, time);
                        }
                    }
                    break;
                default:
                    {
                        result = Var.RT_D2C_NOT_SUPPORT_COMMAND;
                    }
                    break;
            }
            return result;

        }

        public static short Get_SC_Relay_DelayProtect(CIO io, ref CmdDebug p, ref short time)
        {
            short response_len = 0;
            short responseTime = 0;
            short result = Var.RT_D2C_SUCCESS;
            int i = Var.NOT_FOUND;
            string cmdOffline = string.Empty;
            string strOnLine = string.Empty;
            string strOffline = string.Empty;

            p.cmdType = Var.PT_ReadInputStatus;
            p.cmdName = "SC_RELAY_PROTECT_TIME";

            string cmd = String.Empty;
            string response;
            string checkAddrNew;
            string addressAndValue;
            UInt16 address = 0;
            UInt16 cmdType = 0;
            string aos;
            UInt16 readResult;
            if (io.useProtocol < Var.PRO_MODBUS485)
            {
                cmd = String.Empty;
                response = String.Empty;
                if (io.module.moduleType == Var.AIC)
                {
                    // The read command is the set command without its value digits.
                    cmd = String.Format("@{0:X2}PT", io.netAddress);
                }
                else if (io.module.moduleType == Var.AE7000)
                {

                }

                p.cmd = cmd;


                // i is reset so GetCmd reports the list position afresh for this lookup.
                i = Var.NOT_FOUND;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    cmdOffline = "SC_RELAY_PROTECT_TIME";
                    strOffline = io.GetCmd(cmdOffline, ref i);
                    // An empty entry or a negative index means the command is not in the offline
                    // list, reported as RT_D2C_EXCLUDING unless a live read follows.
                    if (strOffline == String.Empty || i < 0)
                        result = Var.RT_D2C_EXCLUDING;
                    else
                    {
                        // Builds a reply from the stored entry: the two characters before its last
                        // one are parsed as a hex byte and turned into the reply's first
                        // character, followed by the module address and the two value characters
                        // at offset 4. For a stored "40PT6421F" the value is "64" and the hex pair
                        // is "21", giving that character + "01" + "64", which parses to time 100.
                        checkAddrNew = Convert.ToChar(Convert.ToByte(strOffline.Substring(strOffline.Length - 3, 2), 16)).ToString();
                        addressAndValue = strOffline.Substring(4, 2);
                        response = String.Format("{0}{1:X2}{2}", checkAddrNew, io.netAddress, addressAndValue);
                        result = Var.RT_D2C_SUCCESS;
                    }
                }

                // Online, the live reply overwrites the one built from the list, so the list is
                // the answer source only while offline.
                if (!io.isOffline)
                    result = io.doDCONCmd(p, ref response_len, p.cmd, ref response, ref responseTime);

                if (result == Var.RT_D2C_SUCCESS)
                {
                    p.responseTime = responseTime;
                    p.rec = response;

                    if (response[0] == '!')
                    {
                        // Substring(3) parses every remaining character as hex, so "!0164" gives
                        // 100 and "!0112C" gives 300.
                        time = Convert.ToInt16(response.Substring(3), 16);

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            // After a good reply the stored entry is rebuilt as "40PT" + value +
                            // "21F" and written back through UpdateCmd at the index GetCmd
                            // returns, keeping the offline copy in step with the device; the
                            // description becomes e.g. "100ms".
                            i = Var.NOT_FOUND;
                            cmdOffline = "SC_RELAY_PROTECT_TIME";
                            strOffline = io.GetCmd(cmdOffline, ref i);
                            addressAndValue = response.Substring(3);
                            strOffline = "40PT" + addressAndValue + "21F";
                            aos = io.UpdateCmd(ref i, cmdOffline, strOffline);

                            strOnLine = time.ToString() + "ms";
                            io.UpdateDescr(ref io, cmdOffline, strOnLine);
                        }
                        result = Var.RT_D2C_SUCCESS;
                    }
                    else
                        result = Var.RT_D2C_RECEIVE_DATA_ERROR;
                }
            }
            else
            {
                // Repeats the stamp made at the top of the method; the default read type is
                // holding registers unless the table supplies another.
                p.cmdType = Var.PT_ReadInputStatus;
                p.cmdName = "SC_RELAY_PROTECT_TIME";

                address = 0;
                cmdType = Var.PT_ReadHoldingRegisters;
                aos = string.Empty;
                // A missing table entry is logged but does not stop the read, which proceeds with
                // cmdType and address as they stand.
                if (!ModbusTable.GetModbus(io, p, ref cmdType, ref address))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }
                readResult = 0;

                result = ModFun.modReadInt(io, ref p, cmdType, address, ref readResult);

                if (result == Var.RT_D2C_SUCCESS)
                {
                    time = (short)readResult;
                    strOnLine = time.ToString() + "ms";
                    io.UpdateDescr(ref io, p.cmdName, strOnLine);
                    result = Var.RT_D2C_SUCCESS;

                    // Until io.hasFinishFirstUpdate is set, each successful read also runs the
                    // matching set method with a new "SET" CmdDebug whose needUpdateSetCmd is
                    // raised during the call, so the value just read passes through the set path;
                    // p2 is dropped afterwards.
                    if (!io.hasFinishFirstUpdate)
                    {
                        CmdDebug p2 = new CmdDebug("SET");
                        p2.needUpdateSetCmd = true;
                        Set_SC_Relay_DelayProtect(io, ref p2, time);
                        p2.needUpdateSetCmd = false;
                    }
                }
            }
            return result;

        }

        public static short Set_SC_TemperatureAlarmLimit(CIO io, ref CmdDebug p, short HiLo, float limit)
        {
            short response_len = 0;
            short responseTime = 0;
            short result = Var.RT_D2C_SUCCESS;
            short i = 0;
            string buf = string.Empty;
            float value = 0.0F;
            string cmd = String.Empty;
            string strOnLine = String.Empty;

            p.cmdType = 11;
            // HiLo indexes Var.HiLoStr, so it must be a valid index into that array; the same text
            // forms the offline key in the set and get methods.
            p.cmdName = "SC_TEMPERATURE_" + Var.HiLoStr[HiLo] + "ALARM_LIMIT";

            switch (io.useProtocol)
            {
                case Var.PRO_NORMAL:
                case Var.PRO_MODBUS232:
                    {
                        string sym = string.Empty;

                        if (io.module.moduleType == Var.AIC)
                        {
                            // Non-negative limits get an explicit '+'; negative ones use
                            // Float2Str's text as it is.
                            if (limit >= 0)
                                sym = String.Format("+{0}", Utility.Float2Str(limit, 3, 2));
                            else
                                sym = String.Format("{0}", Utility.Float2Str(limit, 3, 2));

                            if (HiLo == Var.SC_LOW)
                            {
                                // Any HiLo other than Var.SC_LOW takes the HI command.
                                cmd = String.Format("@{0:X2}LO{1}", io.netAddress, sym);
                            }
                            else
                            {
                                cmd = String.Format("@{0:X2}HI{1}", io.netAddress, sym);
                            }
                        }
                        else if (io.module.moduleType == Var.AE7000)
                        {

                        }

                        p.cmd = cmd;

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int IndexInCmdStrList = Var.NOT_FOUND;
                            string CommandWithoutHeader = string.Empty;

                            CommandWithoutHeader = cmd.Substring(3);

                            string commandName = "SC_TEMPERATURE_" + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
                            io.SetCmd(ref IndexInCmdStrList, String.Format("{0:X2}", Convert.ToByte(cmd[0])), commandName, CommandWithoutHeader, ref strOnLine);
                            if (IndexInCmdStrList < 0)
                                result = Var.RT_D2C_EXCLUDING;
                            else
                                result = Var.RT_D2C_SUCCESS;
                        }

                        if (!io.isOffline)
                            result = io.doDCONCmd(p, ref response_len, p.cmd, ref strOnLine, ref responseTime);

                        if (result == Var.RT_D2C_SUCCESS)
                        {
                            p.responseTime = responseTime;
                            p.rec = strOnLine;

                            if (strOnLine[0] != '!')
                            {
                                result = Var.RT_D2C_RECEIVE_DATA_ERROR;
                            }
                        }
                    }
                    break;
                case Var.PRO_MODBUS485:
                case Var.PRO_MODBUS_TCP:
                case Var.PRO_MODBUS_UDP:
                    {
                        UInt16 cmdType = 6;
                        UInt16 address = 0;
                        string s = string.Empty;

                        if (!ModbusTable.GetModbus(io, p, ref cmdType, ref address))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");

                            byte[] request;
                            byte[] response;
                            // Builds a raw write frame as spaced hex: address, function code,
                            // register 0x00E0 for the low limit or 0x00E1 for the high one, then
                            // the value's high and low byte. Limit 300.7 truncates to 300 = 0x012C
                            // and prints "01 2C"; unlike the table path, this value is not
                            // multiplied by 100.
                            if (HiLo == Var.SC_LOW)
                            {
                                p.cmd = String.Format("{0:X2} {1:X2} 00 E0 {2:X2} {3:X2}", io.netAddress, cmdType, (ushort)(limit) / 256, (ushort)(limit) % 256);
                            }
                            else
                            {
                                p.cmd = String.Format("{0:X2} {1:X2} 00 E1 {2:X2} {3:X2}", io.netAddress, cmdType, (ushort)(limit) / 256, (ushort)(limit) % 256);
                            }
                            // The text frame is turned into bytes by Protocol.ModbusStrToByte and
                            // sent with a 1024-byte reply buffer; p records the reply time and
                            // text whether or not the send succeeds.
                            request = Protocol.ModbusStrToByte(p.cmd);
                            response = new byte[1024];
                            result = io.doModbusCmd(p, (short)(request.Length), request, ref response_len, response, ref responseTime);
                            if (result == Var.RT_D2C_SUCCESS)
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(response, response_len);
                                result = Var.RT_D2C_SUCCESS;
                            }
                            else
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(response, response_len);
                            }

                        }
                        else
                        {
                            // Scaling by 100 keeps two decimal places in an integer register: 25.5
                            // is written as 2550 and -3.25 as -325, which the get method divides
                            // back.
                            result = ModFun.modWriteInt(io, ref p, address, (short)(limit * 100F));
                        }
                    }
                    break;
                default:
                    {
                        result = Var.RT_D2C_NOT_SUPPORT_COMMAND;
                    }
                    break;
            }
            return result;

        }

        public static short Get_SC_TemperatureAlarmLimit(CIO io, ref CmdDebug p, short HiLo, ref float limit)
        {
            short response_len = 0;
            short responseTime = 0;
            short result = Var.RT_D2C_SUCCESS;
            int i = Var.NOT_FOUND;
            string cmdOffline = string.Empty;
            string strOnLine = String.Empty;
            string strOffline = String.Empty;

            p.cmdType = Var.PT_ReadInputStatus;
            p.cmdName = "SC_TEMPERATURE_" + Var.HiLoStr[HiLo] + "ALARM_LIMIT";

            string cmd = String.Empty;
            string response = String.Empty;

            if (io.useProtocol < Var.PRO_MODBUS485)
            {
                cmd = String.Empty;
                response = String.Empty;
                if (io.module.moduleType == Var.AIC)
                {
                    if (HiLo == Var.SC_LOW)
                    {
                        // Reading uses RL and RH, while the setter writes with LO and HI.
                        cmd = String.Format("@{0:X2}RL", io.netAddress);
                    }
                    else
                    {
                        cmd = String.Format("@{0:X2}RH", io.netAddress);
                    }
                }
                else if (io.module.moduleType == Var.AE7000)
                {

                }

                p.cmd = cmd;


                i = Var.NOT_FOUND;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    cmdOffline = "SC_TEMPERATURE_" + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
                    strOffline = io.GetCmd(cmdOffline, ref i);
                    if (strOffline == String.Empty || i < 0)
                        result = Var.RT_D2C_EXCLUDING;
                    else
                    {
                        string checkAddrNew = Convert.ToChar(Convert.ToByte(strOffline.Substring(strOffline.Length - 3, 2), 16)).ToString();
                        // Takes seven characters after the four-character "40LO" or "40HI" head of
                        // the stored entry as the value text, so the stored limit is expected to
                        // fill exactly that width.
                        string addressAndValue = strOffline.Substring(4, 7);
                        response = String.Format("{0}{1:X2}{2}", checkAddrNew, io.netAddress, addressAndValue);
                        result = Var.RT_D2C_SUCCESS;
                    }
                }

                if (!io.isOffline)
                    result = io.doDCONCmd(p, ref response_len, p.cmd, ref response, ref responseTime);

                if (result == Var.RT_D2C_SUCCESS)
                {
                    p.responseTime = responseTime;
                    p.rec = response;

                    if (response[0] == '!')
                    {
                        // The value is parsed as a decimal number with Var.provider, not as hex
                        // like the relay time.
                        limit = Convert.ToSingle(response.Substring(3), Var.provider);

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            i = Var.NOT_FOUND;
                            cmdOffline = "SC_TEMPERATURE_" + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
                            strOffline = io.GetCmd(cmdOffline, ref i);
                            string addressAndValue = response.Substring(3);
                            // The stored entry is rebuilt with the set mnemonic LO or HI, not the
                            // read mnemonic RL or RH, so it has the same head the offline lookup
                            // above reads.
                            if (HiLo == Var.SC_LOW)
                                strOffline = "40LO" + addressAndValue + "21F";
                            else
                                strOffline = "40HI" + addressAndValue + "21F";

                            string aos = io.UpdateCmd(ref i, cmdOffline, strOffline);

                            strOnLine = limit.ToString();
                            io.UpdateDescr(ref io, cmdOffline, strOnLine);
                        }
                        result = Var.RT_D2C_SUCCESS;
                    }
                    else
                        result = Var.RT_D2C_RECEIVE_DATA_ERROR;
                }
            }
            else
            {
                p.cmdType = Var.PT_ReadInputStatus;
                p.cmdName = "SC_TEMPERATURE_" + Var.HiLoStr[HiLo] + "ALARM_LIMIT";

                UInt16 address = 0;
                UInt16 cmdType = Var.PT_ReadHoldingRegisters;
                string aos = string.Empty;
                if (!ModbusTable.GetModbus(io, p, ref cmdType, ref address))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }
                UInt16 readResult = 0;

                result = ModFun.modReadInt(io, ref p, cmdType, address, ref readResult);

                if (result == Var.RT_D2C_SUCCESS)
                {
                    // The cast to short makes the register signed before scaling: 0xFF38 reads as
                    // -200 and gives -2.0, while 2550 gives 25.5.
                    limit = (short)readResult / 100.0F;
                    strOnLine = limit.ToString();
                    io.UpdateDescr(ref io, p.cmdName, strOnLine);
                    result = Var.RT_D2C_SUCCESS;

                    if (!io.hasFinishFirstUpdate)
                    {
                        CmdDebug p2 = new CmdDebug("SET");
                        p2.needUpdateSetCmd = true;
                        Set_SC_TemperatureAlarmLimit(io, ref p2, HiLo, limit);
                        p2.needUpdateSetCmd = false;
                    }
                }
            }
            return result;

        }

        public static short Set_SC_TemperatureAlarmRange(CIO io, ref CmdDebug p, float range)
        {
            short response_len = 0;
            short responseTime = 0;
            short result = Var.RT_D2C_SUCCESS;

            string sym = string.Empty;
            string cmd = String.Empty;
            string strOnLine = String.Empty;

            p.cmdType = Var.PT_WriteCoil;
            p.cmdName = "SC_TEMPERATURE_ALARM_RANGE";

            switch (io.useProtocol)
            {
                case Var.PRO_NORMAL:
                case Var.PRO_MODBUS232:
                    {
                        if (io.module.moduleType == Var.AIC)
                        {
                            // The '+' is added whatever the sign of range, unlike the limit
                            // setter, which checks it.
                            sym = String.Format("+{0}", Utility.Float2Str(range, 3, 2));

                            cmd = String.Format("@{0:X2}DT{1}", io.netAddress, sym);
                        }
                        else if (io.module.moduleType == Var.AE7000)
                        {

                        }

                        p.cmd = cmd;

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int IndexInCmdStrList = Var.NOT_FOUND;
                            string CommandWithoutHeader = string.Empty;

                            CommandWithoutHeader = cmd.Substring(3);

                            string commandName = "SC_TEMPERATURE_ALARM_RANGE";
                            io.SetCmd(ref IndexInCmdStrList, String.Format("{0:X2}", Convert.ToByte(cmd[0])), commandName, CommandWithoutHeader, ref strOnLine);
                            if (IndexInCmdStrList < 0)
                                result = Var.RT_D2C_EXCLUDING;
                            else
                                result = Var.RT_D2C_SUCCESS;
                        }

                        if (!io.isOffline)
                            result = io.doDCONCmd(p, ref response_len, p.cmd, ref strOnLine, ref responseTime);

                        if (result == Var.RT_D2C_SUCCESS)
                        {
                            p.responseTime = responseTime;
                            p.rec = strOnLine;

                            if (strOnLine[0] != '!')
                            {
                                result = Var.RT_D2C_RECEIVE_DATA_ERROR;
                            }
                        }
                    }
                    break;
                case Var.PRO_MODBUS485:
                case Var.PRO_MODBUS_TCP:
                case Var.PRO_MODBUS_UDP:
                    {
                        UInt16 cmdType = 6;
                        UInt16 address = 0;
                        string s = string.Empty;

                        if (!ModbusTable.GetModbus(io, p, ref cmdType, ref address))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }
                        else
                        {
                            // Same two-decimal scaling as the limit setter, so the get method
                            // divides by 100 to recover the value.
                            result = ModFun.modWriteInt(io, ref p, address, (short)(range * 100F));
                        }
                    }
                    break;
                default:
                    {
                        result = Var.RT_D2C_NOT_SUPPORT_COMMAND;
                    }
                    break;
            }
            return result;

        }

        /// <summary>
        /// Reads the range into range, mirroring Get_SC_TemperatureAlarmLimit with mnemonic DT for
        /// both the read command and the stored entry: seven value characters after "40DT" offline,
        /// a decimal parse online, and a signed register divided by 100 on Modbus, after which the
        /// first update replays the value through Set_SC_TemperatureAlarmRange.
        /// </summary>
        public static short Get_SC_TemperatureAlarmRange(CIO io, ref CmdDebug p, ref float range)
        {
            short response_len = 0;
            short responseTime = 0;
            short result = Var.RT_D2C_SUCCESS;
            int i = Var.NOT_FOUND;
            string cmdOffline = string.Empty;
            string strOnLine = String.Empty;
            string strOffline = String.Empty;

            p.cmdType = Var.PT_ReadInputStatus;
            p.cmdName = "SC_TEMPERATURE_ALARM_RANGE";

            string cmd = String.Empty;
            string response = String.Empty;

            if (io.useProtocol < Var.PRO_MODBUS485)
            {
                cmd = String.Empty;
                response = String.Empty;
                if (io.module.moduleType == Var.AIC)
                {
                    cmd = String.Format("@{0:X2}DT", io.netAddress);
                }
                else if (io.module.moduleType == Var.AE7000)
                {

                }

                p.cmd = cmd;


                i = Var.NOT_FOUND;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    cmdOffline = "SC_TEMPERATURE_ALARM_RANGE";
                    strOffline = io.GetCmd(cmdOffline, ref i);
                    if (strOffline == String.Empty || i < 0)
                        result = Var.RT_D2C_EXCLUDING;
                    else
                    {
                        string checkAddrNew = Convert.ToChar(Convert.ToByte(strOffline.Substring(strOffline.Length - 3, 2), 16)).ToString();
                        // Seven characters after the "40DT" head are the stored value text.
                        string addressAndValue = strOffline.Substring(4, 7);
                        response = String.Format("{0}{1:X2}{2}", checkAddrNew, io.netAddress, addressAndValue);
                        result = Var.RT_D2C_SUCCESS;
                    }
                }

                if (!io.isOffline)
                    result = io.doDCONCmd(p, ref response_len, p.cmd, ref response, ref responseTime);

                if (result == Var.RT_D2C_SUCCESS)
                {
                    p.responseTime = responseTime;
                    p.rec = response;

                    if (response[0] == '!')
                    {
                        range = Convert.ToSingle(response.Substring(3), Var.provider);

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            i = Var.NOT_FOUND;
                            cmdOffline = "SC_TEMPERATURE_ALARM_RANGE";
                            strOffline = io.GetCmd(cmdOffline, ref i);
                            string addressAndValue = response.Substring(3);
                            // The entry is stored back with the same "40DT" head the lookup above
                            // reads, so later offline reads return this value.
                            strOffline = "40DT" + addressAndValue + "21F";
                            string aos = io.UpdateCmd(ref i, cmdOffline, strOffline);

                            strOnLine = range.ToString();
                            io.UpdateDescr(ref io, cmdOffline, strOnLine);
                        }
                        result = Var.RT_D2C_SUCCESS;
                    }
                    else
                        result = Var.RT_D2C_RECEIVE_DATA_ERROR;
                }
            }
            else
            {
                p.cmdType = Var.PT_ReadInputStatus;
                p.cmdName = "SC_TEMPERATURE_ALARM_RANGE";

                UInt16 address = 0;
                UInt16 cmdType = Var.PT_ReadHoldingRegisters;
                string aos = string.Empty;
                if (!ModbusTable.GetModbus(io, p, ref cmdType, ref address))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }
                UInt16 readResult = 0;

                result = ModFun.modReadInt(io, ref p, cmdType, address, ref readResult);

                if (result == Var.RT_D2C_SUCCESS)
                {
                    range = (short)readResult / 100.0F;
                    strOnLine = range.ToString();
                    io.UpdateDescr(ref io, p.cmdName, strOnLine);
                    result = Var.RT_D2C_SUCCESS;

                    if (!io.hasFinishFirstUpdate)
                    {
                        CmdDebug p2 = new CmdDebug("SET");
                        p2.needUpdateSetCmd = true;
                        Set_SC_TemperatureAlarmRange(io, ref p2, range);
                        p2.needUpdateSetCmd = false;
                    }
                }
            }
            return result;

        }

        #endregion

        #region Data Log
        public static short GetDLLogStatus(CIO io, ref CmdDebug p, ref short status)
        {
            short response_len = 0;
            short responseTime = 0;
            short result = Var.RT_D2C_SUCCESS;
            int i = Var.NOT_FOUND;
            string cmdOffline = string.Empty;
            string strOffline = String.Empty;

            p.cmdType = Var.PT_OTHERS;
            p.cmdName = "LOG_STATUS";

            switch (io.useProtocol)
            {
                case Var.PRO_NORMAL:
                case Var.PRO_MODBUS232:
                    {
                        if (io.module.moduleType == Var.AIC)
                        {
                            string cmd = String.Empty;
                            string strOnLine = String.Empty;

                            if (io.module.moduleType == Var.AIC)
                            {
                                //check log status
                                cmd = String.Format("@{0:X2}DLS", io.netAddress);
                            }

                            p.cmd = cmd;

                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                // This method keeps no stored entry; with an offline list it
                                // starts from the fixed reply "!000", which gives status 0 unless
                                // a live read replaces it.
                                strOnLine = "!000";
                                result = Var.RT_D2C_SUCCESS;
                            }
                            if (!io.isOffline)
                                result = io.doDCONCmd(p, ref response_len, p.cmd, ref strOnLine, ref responseTime);

                            if (result == Var.RT_D2C_SUCCESS)
                            {
                                p.responseTime = responseTime;
                                p.rec = strOnLine;

                                // A good reply such as "!012" yields status 2 from the single
                                // digit at index 3; any further characters are ignored.
                                if (strOnLine[0] != '!')
                                {
                                    result = Var.RT_D2C_RECEIVE_DATA_ERROR;
                                }
                                else
                                {
                                    //get status value
                                    status = Convert.ToInt16(strOnLine.Substring(3, 1));
                                }
                            }
                        }
                    }
                    break;
                case Var.PRO_MODBUS485:
                case Var.PRO_MODBUS_TCP:
                case Var.PRO_MODBUS_UDP:

                    {
                        {
                            UInt16 address = 0;
                            UInt16 cmdType = 4;
                            UInt16[] readBuffer = new UInt16[6];
                            string aos = string.Empty;
                            // The table lookup is still made, but address is set to 874 afterwards
                            // in every case, so the fixed register always wins over the table.
                            if (!ModbusTable.GetModbus(io, p, ref cmdType, ref address))
                            {
                                Document.TLog(io.module.ID, p.cmdName + " not supported");
                                address = 874;
                            }

                            address = 874;

                            // One register is read; only readBuffer[0] of the six-element buffer
                            // is used.
                            result = ModFun.modReadRegisters(io, ref p, cmdType, address, 1, readBuffer);
                            if (result == Var.RT_D2C_SUCCESS)
                            {
                                status = (short)readBuffer[0];
                                result = Var.RT_D2C_SUCCESS;
                            }
                        }
                    }
                    break;
                default:
                    {
                        result = Var.RT_D2C_NOT_SUPPORT_COMMAND;
                    }
                    break;
            }
            return result;
        }

        public static short GetDLSampleMode(CIO io, ref CmdDebug p, ref short mode)
        {
            short response_len = 0;
            short responseTime = 0;
            short result = Var.RT_D2C_SUCCESS;
            int i = Var.NOT_FOUND;
            string cmdOffline = string.Empty;
            // ModeStr maps mode numbers to description text and has three entries, so a mode used
            // to index it must be 0, 1 or 2.
            string[] ModeStr = new string[3] { "0: stop", "1: run", "2: run in period" };
            string strOnLine = String.Empty;
            string strOffline = String.Empty;

            p.cmdType = Var.PT_ReadInputStatus;
            p.cmdName = "LOG_SAMPLE_MODE";

            switch (io.useProtocol)
            {
                case Var.PRO_NORMAL:
                case Var.PRO_MODBUS232:
                    {
                        if (io.module.moduleType == Var.AIC)
                        {
                            string cmd = String.Empty;

                            if (io.module.moduleType == Var.AIC)
                            {
                                //Check Data Log sample Mode
                                cmd = String.Format("@{0:X2}DLC", io.netAddress);
                            }

                            p.cmd = cmd;

                            i = Var.NOT_FOUND;
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                cmdOffline = "LOG_SAMPLE_MODE";
                                strOffline = io.GetCmd(cmdOffline, ref i);
                                if (strOffline == String.Empty || i < 0)
                                    result = Var.RT_D2C_EXCLUDING;
                                else
                                {
                                    // Stored entries have the head "40DLC" followed by the digit,
                                    // so Substring(5, 1) takes that digit; the reply is then built
                                    // from the character decoded from the hex pair before the
                                    // entry's last character, the module address and the digit.
                                    string checkAddrNew = Convert.ToChar(Convert.ToByte(strOffline.Substring(strOffline.Length - 3, 2), 16)).ToString();
                                    string addressAndValue = strOffline.Substring(5, 1);
                                    strOnLine = String.Format("{0}{1:X2}{2}", checkAddrNew, io.netAddress, addressAndValue);

                                    result = Var.RT_D2C_SUCCESS;
                                }
                            }
                            if (!io.isOffline)
                                result = io.doDCONCmd(p, ref response_len, p.cmd, ref strOnLine, ref responseTime);

                            if (result == Var.RT_D2C_SUCCESS)
                            {
                                p.responseTime = responseTime;
                                p.rec = strOnLine;

                                // The length check rejects extra or missing digits: "!011" passes,
                                // while "!01" or "!0112" give RT_D2C_RECEIVE_DATA_ERROR.
                                if (strOnLine[0] != '!' || strOnLine.Length != 4)
                                {
                                    result = Var.RT_D2C_RECEIVE_DATA_ERROR;
                                }
                                else
                                {
                                    //Get Data log Sample Mode
                                    mode = Convert.ToInt16(strOnLine.Substring(3, 1));

                                    if (io.hasOfflineCmdList && !io.module.remote8K)
                                    {
                                        i = Var.NOT_FOUND;
                                        cmdOffline = "LOG_SAMPLE_MODE";
                                        strOffline = io.GetCmd(cmdOffline, ref i);
                                        string addressAndValue = strOnLine.Substring(3);
                                        // Stored back as "40DLC" + digit + "21F", the same shape
                                        // the offline lookup above reads.
                                        strOffline = "40DLC" + addressAndValue + "21F";
                                        string aos = io.UpdateCmd(ref i, cmdOffline, strOffline);

                                        strOnLine = ModeStr[mode];
                                        io.UpdateDescr(ref io, cmdOffline, strOnLine);
                                    }
                                    result = Var.RT_D2C_SUCCESS;
                                }
                            }
                        }
                    }
                    break;
                case Var.PRO_MODBUS485:
                case Var.PRO_MODBUS_TCP:
                case Var.PRO_MODBUS_UDP:
                    {
                        // The address is fixed at 875 without consulting ModbusTable.
                        UInt16 address = 875;
                        UInt16 cmdType = Var.PT_ReadHoldingRegisters;
                        UInt16[] readBuffer = new UInt16[6];
                        string aos = string.Empty;

                        address = 875;

                        result = ModFun.modReadRegisters(io, ref p, cmdType, address, 1, readBuffer);
                        if (result == Var.RT_D2C_SUCCESS)
                        {
                            mode = (short)readBuffer[0];
                            strOnLine = ModeStr[mode];
                            io.UpdateDescr(ref io, p.cmdName, strOnLine);
                            result = Var.RT_D2C_SUCCESS;

                            // Before the first update completes, the mode is also passed to
                            // SetDLSampleMode with a new "SET" CmdDebug, while p.needUpdateSetCmd
                            // is held raised for the duration of that call.
                            if (!io.hasFinishFirstUpdate)
                            {
                                p.needUpdateSetCmd = true;
                                CmdDebug p2 = new CmdDebug("SET");
                                SetDLSampleMode(io, ref p2, mode);
                                p.needUpdateSetCmd = false;
                            }
                        }
                    }
                    break;
                default:
                    {
                        result = Var.RT_D2C_NOT_SUPPORT_COMMAND;
                    }
                    break;
            }
            return result;
        }

        public static short SetDLSampleMode(CIO io, ref CmdDebug p, short mode)
        {
            short response_len = 0;
            short responseTime = 0;
            short result = Var.RT_D2C_SUCCESS;

            p.cmdType = Var.PT_WriteCoil;
            p.cmdName = "LOG_SAMPLE_MODE";

            switch (io.useProtocol)
            {
                case Var.PRO_NORMAL:
                case Var.PRO_MODBUS232:
                    {
                        if (io.module.moduleType == Var.AIC)
                        {
                            string cmd = String.Empty;
                            string strOnLine = String.Empty;
                            if (io.module.moduleType == Var.AIC)
                            {
                                // mode is printed in decimal, not hex, so mode 1 gives "@01DLC1"
                                // and the stored body "DLC1".
                                cmd = String.Format("@{0:X2}DLC{1}", io.netAddress, mode);
                            }

                            p.cmd = cmd;

                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                int IndexInCmdStrList = Var.NOT_FOUND;
                                string CommandWithoutHeader = string.Empty;

                                CommandWithoutHeader = cmd.Substring(3);

                                string commandName = "LOG_SAMPLE_MODE";
                                io.SetCmd(ref IndexInCmdStrList, String.Format("{0:X2}", Convert.ToByte(cmd[0])), commandName, CommandWithoutHeader, ref strOnLine);
                                if (IndexInCmdStrList < 0)
                                    result = Var.RT_D2C_EXCLUDING;
                                else
                                    result = Var.RT_D2C_SUCCESS;
                            }
                            if (!io.isOffline)
                                result = io.doDCONCmd(p, ref response_len, p.cmd, ref strOnLine, ref responseTime);

                            if (result == Var.RT_D2C_SUCCESS)
                            {
                                p.responseTime = responseTime;
                                p.rec = strOnLine;

                                if (!(strOnLine[0] == '!'))
                                {
                                    result = Var.RT_D2C_RECEIVE_DATA_ERROR;
                                }
                                else
                                {
                                    result = Var.RT_D2C_SUCCESS;
                                }
                            }
                        }
                    }
                    break;
                case Var.PRO_MODBUS485:
                case Var.PRO_MODBUS_TCP:
                case Var.PRO_MODBUS_UDP:
                    {
                        UInt16 address = 0;
                        UInt16 cmdType = Var.PT_WriteHoldingRegisters;
                        UInt16[] writeBuffer = new UInt16[6];
                        string aos = string.Empty;

                        if (!ModbusTable.GetModbus(io, p, ref cmdType, ref address))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            address = 875;
                        }
                        // Whatever the table lookup returns, the address is forced to 875.
                        address = 875;
                        writeBuffer[0] = (UInt16)mode;
                        // Only writeBuffer[0] is sent, since the register count is 1.
                        result = ModFun.modWriteRegisters(io, ref p, address, 1, writeBuffer);
                        if (result == Var.RT_D2C_SUCCESS)
                        {
                            result = Var.RT_D2C_SUCCESS;
                        }
                    }
                    break;
                default:
                    {
                        result = Var.RT_D2C_NOT_SUPPORT_COMMAND;
                    }
                    break;
            }
            return result;
        }

        public static short GetDLOverwrite(CIO io, ref CmdDebug p, ref short overwrite)
        {
            short response_len = 0;
            short responseTime = 0;
            short result = Var.RT_D2C_SUCCESS;
            int i = Var.NOT_FOUND;
            string cmdOffline = string.Empty;
            string strOnLine = String.Empty;
            string strOffline = String.Empty;

            p.cmdType = Var.PT_ReadInputStatus;
            p.cmdName = "LOG_OVERWRITE";

            switch (io.useProtocol)
            {
                case Var.PRO_NORMAL:
                case Var.PRO_MODBUS232:
                    {
                        if (io.module.moduleType == Var.AIC)
                        {
                            string cmd = String.Empty;
                            string response = String.Empty;

                            if (io.module.moduleType == Var.AIC)
                            {
                                //Check Log Overwrite
                                cmd = String.Format("@{0:X2}DLO", io.netAddress);
                            }

                            p.cmd = cmd;

                            i = Var.NOT_FOUND;
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                cmdOffline = "LOG_OVERWRITE";
                                strOffline = io.GetCmd(cmdOffline, ref i);
                                if (strOffline == String.Empty || i < 0)
                                    result = Var.RT_D2C_EXCLUDING;
                                else
                                {
                                    string checkAddrNew = Convert.ToChar(Convert.ToByte(strOffline.Substring(strOffline.Length - 3, 2), 16)).ToString();
                                    // The digit sits after the five-character "40DLO" head, as in
                                    // the sample-mode entry.
                                    string addressAndValue = strOffline.Substring(5, 1);
                                    response = String.Format("{0}{1:X2}{2}", checkAddrNew, io.netAddress, addressAndValue);

                                    result = Var.RT_D2C_SUCCESS;
                                }
                            }
                            if (!io.isOffline)
                                result = io.doDCONCmd(p, ref response_len, p.cmd, ref response, ref responseTime);

                            if (result == Var.RT_D2C_SUCCESS)
                            {
                                p.responseTime = responseTime;
                                p.rec = response;
                                // A reply "!011" gives overwrite 1; unlike GetDLSampleMode the
                                // length is not checked, so only the digit at index 3 is read.
                                if (!(response[0] == '!'))
                                {
                                    result = Var.RT_D2C_RECEIVE_DATA_ERROR;
                                }
                                else
                                {
                                    //Get Data Log Overwrite
                                    overwrite = Convert.ToInt16(response.Substring(3, 1));

                                    if (io.hasOfflineCmdList && !io.module.remote8K)
                                    {
                                        i = Var.NOT_FOUND;
                                        cmdOffline = "LOG_OVERWRITE";
                                        strOffline = io.GetCmd(cmdOffline, ref i);
                                        string addressAndValue = response.Substring(3);
                                        // Refreshes the offline entry as "40DLO" + reply digits +
                                        // "21F" and stores the numeric text as the description.
                                        strOffline = "40DLO" + addressAndValue + "21F";
                                        string aos = io.UpdateCmd(ref i, cmdOffline, strOffline);

                                        strOnLine = overwrite.ToString();
                                        io.UpdateDescr(ref io, cmdOffline, strOnLine);
                                    }

                                    result = Var.RT_D2C_SUCCESS;
                                }
                            }
                        }
                    }
                    break;
                case Var.PRO_MODBUS485:
                case Var.PRO_MODBUS_TCP:
                case Var.PRO_MODBUS_UDP:
                    {
                        // Register 876 sits next to the sample-mode register 875 and the
                        // log-status register 874, and is used without a table lookup.
                        UInt16 address = 876;
                        UInt16 cmdType = Var.PT_ReadHoldingRegisters;
                        UInt16[] readBuffer = new UInt16[6];
                        string aos = string.Empty;

                        result = ModFun.modReadRegisters(io, ref p, cmdType, address, 1, readBuffer);
                        if (result == Var.RT_D2C_SUCCESS)
                        {
                            overwrite = (short)readBuffer[0];
                            strOnLine = overwrite.ToString();
                            io.UpdateDescr(ref io, p.cmdName, strOnLine);
                            result = Var.RT_D2C_SUCCESS;

                            if (!io.hasFinishFirstUpdate)
                            {
                                p.needUpdateSetCmd = true;
                                CmdDebug p2 = new CmdDebug("SET");
                                SetDLOverwrite(io, ref p2, overwrite);
                                p.needUpdateSetCmd = false;
                            }
                        }
                    }
                    break;
                default:
                    {
                        result = Var.RT_D2C_NOT_SUPPORT_COMMAND;
                    }
                    break;
            }
            return result;
        }

        #endregion
    }
}
