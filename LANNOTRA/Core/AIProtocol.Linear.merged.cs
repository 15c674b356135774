// AIProtocol: the linear mapping members (part 020's Linear Mapping page) that only the files left
// out of the build held; GetLinearModeStatus and SetLinearAI_AlarmLimit from AIProtocol.5.2.cs,
// SetLinearModeStatus from AIProtocol.4.2.cs. The bare codes here: -1 DCON module, 0 no error,
// 4 bad parameter, 12 bad reply, 13 unknown protocol, 15 no offline entry, 1 read coils.
using System;

namespace LANNOTRA
{

public static partial class AIProtocol
{
// For 7117, 7016, 7012
public static short GetLinearModeStatus(CIO io, ref CmdDebug p, ref short LinearMode)
{
    // dummy is filled by doDCONCmd and doModbusCmd. On the Modbus path it is then passed to
    // ModbusByteToStr with the reply buffer, and total_rt receives the response time.
    short    dummy = 0;
    short    total_rt = 0;
    short    ret = 0;
    int  nCmdIdx = -1;
    string  descr =  string.Empty;
    string  strTmp =  string.Empty;

    p.cmdType = CmdDebug.CT_GET;
    p.cmdName = "LINEAR_MODE_ENABLE_STATUS";


    // Protocols -1 and 0 use DCON text commands. Every other value, unknown ones included, takes
    // the Modbus path.
    if (io.useProtocol < 1)
    {
        string cmd_get = string.Empty;
        string response = string.Empty;
        if (io.module.moduleType == (short)Var.ModuleType.XN)
        {
            // A module ID beginning with 7014 is queried with $AAA and others with @AAA. For
            // address 0x01 that is $01A or @01A.
            if (io.module.ID.Substring(0, 4) == "7014")
                cmd_get = string.Format("${0:X2}A", io.netAddress);
            else
                cmd_get = string.Format("@{0:X2}A", io.netAddress);
        }

        p.cmd = cmd_get;
        if ((io.hasOfflineCmdList) && (!io.module.remote8K))
        {
            nCmdIdx = -1;
            strTmp = string.Empty;
            // The offline entry is named 7014_LINEAR_MAPPING_STATUS when 7014 occurs anywhere in
            // the ID, and LINEAR_MAPPING_STATUS otherwise.
            if (io.module.ID.IndexOf("7014") >= 0)
                strTmp = io.GetCmd("7014_LINEAR_MAPPING_STATUS", ref nCmdIdx);
            else
                strTmp = io.GetCmd("LINEAR_MAPPING_STATUS", ref nCmdIdx);
            // No entry or a negative index gives 15.
            if ((strTmp == string.Empty) || (nCmdIdx < 0))
                ret = 15;
            else
            {

                // A reply is rebuilt from the stored text written below, e.g. 40A121F. The two hex
                // digits before the last character become the first character, then come the
                // two-digit address and the character at index 3, which is the stored mode digit.
                // So 40A121F at address 0x01 yields a four-character reply ending in 1.
                string  strDelim = Convert.ToChar(Convert.ToByte(strTmp.Substring(strTmp.Length - 3, 2), 16)).ToString();
                string  strAddr = strTmp.Substring(3, 1); // get @ or !
                response = string.Format("{0}{1:X2}{2}", strDelim, io.netAddress, strAddr);
                ret = 0;
            }
        }

        if (!io.isOffline)
        {
            // Online, the device reply replaces the rebuilt one and sets ret.
            ret = io.doDCONCmd(p, ref dummy, p.cmd, ref response, ref total_rt);
        }

        if (ret == 0)
        {
            p.responseTime = total_rt;
            p.rec = response;
            if (response[0] == '!')
            {
                // The mode is the hex digit at index 3, so !011 gives LinearMode 1.
                LinearMode = Convert.ToInt16(response.Substring(3, 1), 16);
                if ((io.hasOfflineCmdList) && (!io.module.remote8K))
                {
                    nCmdIdx = -1;
                    strTmp = string.Empty;
                    string  name = string.Empty;
                    if (io.module.ID.IndexOf("7014") >= 0)
                        name = "7014_LINEAR_MAPPING_STATUS";
                    else
                        name = "LINEAR_MAPPING_STATUS";

                    strTmp = io.GetCmd(name, ref nCmdIdx);
                    // Everything after the third reply character is stored between 24A or 40A and
                    // 21F, so !011 is kept as 40A121F. The prefixes 24 and 40 are the hex forms of
                    // the $ and @ that SetLinearModeStatus stores for its commands.
                    string  hexAddr = response.Substring(3);
                    if (io.module.ID.IndexOf("7014") >= 0)
                        strTmp = "24A" + hexAddr + "21F";
                    else
                        strTmp = "40A" + hexAddr + "21F";
                    string  newCommand = io.UpdateCmd(ref nCmdIdx, name, strTmp);
                    // Var.checksumStr indexed by the mode gives the description stored with the
                    // entry.
                    string  strMode = Var.checksumStr[LinearMode];
                    io.UpdateDescr(ref io, name, strMode);
                }
                ret = 0;
            }
            else
                ret = 12;
        }
    }
    else
    {
        // The Modbus defaults are function 1 (read coils) and coil 264 (0x0108); the table lookup
        // may replace both.
        ushort  funCode = 1;
        ushort  addr = 264;
        if (!ModbusTable.GetModbus(io, p, ref funCode, ref addr))
        {
            Document.TLog(io.module.ID, p.cmdName + " not supported");
            // Without a table entry a raw frame is built from address, function, coil 01 08 and
            // count 00 01. Address 0x01 gives 01 01 01 08 00 01.
            p.cmd = string.Format("{0:X2} {1:X2} 01 08 00 01", io.netAddress, funCode);//1 byte
            byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
            byte[] rec = new byte[1024];
            ret = io.doModbusCmd(p, (short)(cmd.Length), cmd, ref dummy, rec, ref total_rt);
            if (ret == 0)
            {
                // rec[3] is the first data byte after address, function and byte count in a
                // read-coils reply. With one coil requested, the other bits are zero padding, so
                // the byte is 0 or 1.
                LinearMode = rec[3]; //1 byte value 
                p.responseTime = total_rt;
                p.rec = Protocol.ModbusByteToStr(rec, dummy);
                ret = 0;
            }
            else
            {
                // On failure LinearMode is left as passed in, but the reply text and time are
                // still recorded.
                p.responseTime = total_rt;
                p.rec = Protocol.ModbusByteToStr(rec, dummy);
            }

        }
        else//8000 config read
        {
            byte[] v = new byte[1];
            // With a table entry the read goes through ModFun.modReadCoils into a one-byte buffer.
            ret = ModFun.modReadCoils(io, ref p, funCode, addr, 1, 1, v);
            if (ret == 0)
            {
                LinearMode = v[0];
            }
        }
        // The description is updated after either Modbus path, using LinearMode as it stands after
        // the read.
        io.UpdateDescr(ref io, p.cmdName, Var.checksumStr[LinearMode]);
        // Before the first full update, the mode just read is passed to SetLinearModeStatus on a
        // new SET CmdDebug, and needUpdateSetCmd is raised on p for the length of that call.
        if (!io.hasFinishFirstUpdate)
        {
            p.needUpdateSetCmd = true;
            CmdDebug p_upd = new CmdDebug("SET");
            SetLinearModeStatus(io, ref p_upd, (byte)LinearMode);
            p.needUpdateSetCmd = false;
        }

    }

    return ret;
}//GetLinearModeStatus

// For 7117, 7016
public static short SetLinearAI_AlarmLimit(CIO io, ref CmdDebug p, short HiLo, float limit)
{
    short    dummy = 0;
    short    total_rt = 0;
    short    ret = 0;
    string  descr =  string.Empty;
    float absLimit = 0.0f;
    // Only the magnitude picks the number format; the sign is added back when the text is built.
    if (limit >= 0.0)
        absLimit = limit;
    else
        absLimit = limit * -1.0f;
    short  exponent = 0;
    // exponent picks how many decimals fit in five digits: below 10 gives 4, below 100 gives 3,
    // below 1000 gives 2, below 10000 gives 1. From 10000 up, and for NaN, exponent stays 0.
    if ((absLimit >= 0.0f) && (absLimit < 10.0f))
        exponent = 4;
    else if ((absLimit >= 10.0f) && (absLimit < 100.0f))
        exponent = 3;
    else if ((absLimit >= 100.0f) && (absLimit < 1000.0f))
        exponent = 2;
    else if ((absLimit >= 1000.0f) && (absLimit < 10000.0f))
        exponent = 1;
    else if ((absLimit >= 10000.0f) && (absLimit < 20000.0f))
        exponent = 0;

    string cmd_get = string.Empty; // write to txt(display)
    string  response =  string.Empty;

    p.cmdType = CmdDebug.CT_SET;
    p.cmdName = "AI_LINEAR_" + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
    switch (io.useProtocol)
    {
        case -1:
        case 0: //i7000
            if (io.module.moduleType == (short)Var.ModuleType.XN)//7000
            {
                // Each case passes Float2Str two counts that sum to five: (4,1), (3,2), (2,3) or
                // (1,4). Positive limits get an explicit + sign, and 12.5, for example, takes case
                // 3.
                switch (exponent)
                {
                    case 1:
                        if (limit >= 0.0f)
                            descr = string.Format("+{0}", Utility.Float2Str(limit, 4, 1));
                        else
                            descr = string.Format("{0}", Utility.Float2Str(limit, 4, 1));
                        break;
                    case 2:
                        if (limit >= 0.0f)
                            descr = string.Format("+{0}", Utility.Float2Str(limit, 3, 2));
                        else
                            descr = string.Format("{0}", Utility.Float2Str(limit, 3, 2));
                        break;
                    case 3:
                        if (limit >= 0.0f)
                            descr = string.Format("+{0}", Utility.Float2Str(limit, 2, 3));
                        else
                            descr = string.Format("{0}", Utility.Float2Str(limit, 2, 3));
                        break;
                    case 4:
                        if (limit >= 0.0f)
                            descr = string.Format("+{0}", Utility.Float2Str(limit, 1, 4));
                        else
                            descr = string.Format("{0}", Utility.Float2Str(limit, 1, 4));
                        break;
                    // exponent 0 (a magnitude of 10000 or more) returns 4 on the XN DCON path
                    // before anything is sent or stored.
                    default:
                        return 4;
                }

                // HiLo 0 builds @AALO followed by the limit text, and any other value builds
                // @AAHI; HiLo also picks the HiLoStr part of cmdName.
                if (HiLo == 0)
                {
                    cmd_get = string.Format("@{0:X2}LO{1}", io.netAddress, descr);

                }
                else
                {
                    cmd_get = string.Format("@{0:X2}HI{1}", io.netAddress, descr);

                }

            }//7000
            p.cmd = cmd_get;
            if ((io.hasOfflineCmdList) && (!io.module.remote8K))
            {
                int nCmdIdx = -1;
                // The offline entry keeps the text after @ and the address under
                // SET_LOW_ALARM_LIMIT or SET_HIGH_ALARM_LIMIT, with the first character as two hex
                // digits. A negative index yields 15.
                string  hexAddr = cmd_get.Substring(3);
                string  name = string.Empty;
                if (HiLo == 0)
                    name = "SET_LOW_ALARM_LIMIT";
                else
                    name = "SET_HIGH_ALARM_LIMIT";
                io.SetCmd(ref nCmdIdx, string.Format("{0:X2}", Convert.ToByte(cmd_get[0])), name, hexAddr, ref response);
                if (nCmdIdx < 0)
                    ret = 15;
                else
                    ret = 0;
            }

            // Online, the device reply overwrites ret and response, and a reply that does not
            // start with ! becomes 12.
            if (!io.isOffline)
            {
                ret = io.doDCONCmd(p, ref dummy, p.cmd, ref response, ref total_rt);
            }

            if (ret == 0)
            {
                p.responseTime = total_rt;
                p.rec = response;
                if (response[0] == '!')
                {
                    ret = 0;
                }
                else
                    ret = 12;
            }
            break;
        case 1:
        case 2:
        case 3:  //x521
            // Function 6 writes one holding register, and the table lookup may replace function
            // and address. The exponent range check above does not apply on this path.
            ushort  funCode = 6;//write single register
            ushort  addr = 0;
            string cmd = string.Empty;
            if (!ModbusTable.GetModbus(io, p, ref funCode, ref addr))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
                if (HiLo == 0)//write signal register
                {
                    // Without a table entry, the low limit goes to register 0x00E0 and the high
                    // limit to 0x00E1. The whole part of the limit is split into high and low
                    // bytes, so 300.7 becomes 300 and is sent as 01 2C.
                    p.cmd = string.Format("{0:X2} {1:X2} 00 E0 {2:X2} {3:X2}", io.netAddress, funCode, (ushort)limit / 256, (ushort)limit % 256);
                }
                else
                {
                    p.cmd = string.Format("{0:X2} {1:X2} 00 E1 {2:X2} {3:X2}", io.netAddress, funCode, (ushort)limit / 256, (ushort)limit % 256);
                }

                byte[] b_cmd = Protocol.ModbusStrToByte(p.cmd);
                byte[] rec = new byte[1024];
                ret = io.doModbusCmd(p, (short)(b_cmd.Length), b_cmd, ref dummy, rec, ref total_rt);
                if (ret == 0)
                {
                    p.responseTime = total_rt;
                    p.rec = Protocol.ModbusByteToStr(rec, dummy);
                    ret = 0;
                }
                else
                {
                    p.responseTime = total_rt;
                    p.rec = Protocol.ModbusByteToStr(rec, dummy);
                }
            }
            else
            {
                // With a table entry the value goes through modWriteInt as a short, so the
                // fraction is dropped.
                ret = ModFun.modWriteInt(io, ref p, addr, (short)limit);
            }
            break;
        default:
            // Protocols outside -1 to 3 return 13.
            ret = 13;
            break;
    }
    return ret;
}//SetLinearAI_AlarmLimit

        /// <summary>
        /// Any nonzero LinearMode enables the mapping on both protocols. DCON carries it as one hex
        /// digit, and Modbus as a coil on or off.
        /// </summary>
        public static short SetLinearModeStatus(CIO io, ref CmdDebug p
                      , byte LinearMode)// Mode 0->Disable, 1->Enable)
        {
            short HardwareErr = 0;
            short ResponseTime = 0;
            short e = 0;

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "LINEAR_MODE_ENABLE_STATUS";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        string sCmd_DCON040A = string.Empty;
                        string rec_DCON040A = string.Empty;
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            // 7014 modules take $AAAn and others @AAAn, e.g. @01A1 to enable at
                            // address 0x01. GetLinearModeStatus picks its query prefix by the same
                            // first-four-characters test.
                            if (io.module.ID.Substring(0, 4) == "7014")
                            {
                                sCmd_DCON040A = string.Format("${0:X2}A{1:X1}", io.netAddress, LinearMode);
                            }
                            else
                            {
                                sCmd_DCON040A = string.Format("@{0:X2}A{1:X1}", io.netAddress, LinearMode);
                            }
                        }

                        p.cmd = sCmd_DCON040A;
                        // The text after the first three characters is stored under the names
                        // GetLinearModeStatus reads back, and a negative index gives 15.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int CmdIndex = -1;
                            string cs = sCmd_DCON040A.Substring(3);
                            if (io.module.ID.Substring(0, 4) == "7014")
                                io.SetCmd(ref  CmdIndex,
                                         string.Format("{0:X2}", Convert.ToByte(sCmd_DCON040A[0])),
                                         "7014_LINEAR_MAPPING_STATUS",
                                         cs,
                                         ref rec_DCON040A);
                            else
                            io.SetCmd(ref  CmdIndex,
                                         string.Format("{0:X2}", Convert.ToByte(sCmd_DCON040A[0])),
                                         "LINEAR_MAPPING_STATUS",
                                         cs,
                                         ref rec_DCON040A);
                            if (CmdIndex < 0)
                                e = 15;
                            else e = 0;
                        }
                        // Online, the device reply overwrites e and the stored reply; a reply that
                        // does not start with ! becomes 12.
                        if (!io.isOffline)
                        {
                            e = io.doDCONCmd(p, ref HardwareErr, p.cmd, ref rec_DCON040A, ref ResponseTime);
                        }

                        if (e == 0)
                        {
                            p.responseTime = ResponseTime;
                            p.rec = rec_DCON040A;
                            if (rec_DCON040A[0] != '!')
                            {
                                e = 12;
                            }
                        }
                    }                    
                    break;
                case 1:
                case 2:
                case 3:
                    // addr holds the function code (5, write single coil) and BaseAddr holds the
                    // coil (0x20); both go to the table lookup.
                    ushort addr = 0x05;
                    ushort BaseAddr = 0x20;
                    string str = string.Empty;
                    if (!ModbusTable.GetModbus(io, p, ref addr, ref BaseAddr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // Without a table entry the raw frame writes coil 0x0108, the coil
                        // GetLinearModeStatus reads by default. It sends FF 00 for on and 00 00
                        // for off, so enabling at address 0x01 sends 01 05 01 08 FF 00; BaseAddr
                        // is not used here.
                        if (LinearMode > 0) p.cmd = string.Format("{0:X2} {1:X2} 01 08 FF 00", io.netAddress, addr);
                        else                p.cmd = string.Format("{0:X2} {1:X2} 01 08 00 00", io.netAddress, addr);

                        byte[] senddata = Protocol.ModbusStrToByte(p.cmd);
                        byte[] recdata = new byte[1024];
                        e = io.doModbusCmd(p, (short)senddata.Length, senddata, ref HardwareErr, recdata, ref ResponseTime);
                        if (e == 0)
                        {
                            p.responseTime = ResponseTime;
                            p.rec = Protocol.ModbusByteToStr(recdata, HardwareErr);
                            e = 0;
                        }
                        else
                        {
                            p.responseTime = ResponseTime;
                            p.rec = Protocol.ModbusByteToStr(recdata, HardwareErr);
                        }
                    }
                    else
                    {
                        // With a table entry the coil at BaseAddr is set for any nonzero mode and
                        // cleared for 0.
                        if (LinearMode > 0) e = ModFun.modWriteSingleCoil(io, ref p, BaseAddr, true);
                        else               e = ModFun.modWriteSingleCoil(io, ref p, BaseAddr, false);
                    }
                    break;
                default:
                    // Other protocols return 13.
                    e = 13;
                    break;
            }
            return e;
        }
}
}
