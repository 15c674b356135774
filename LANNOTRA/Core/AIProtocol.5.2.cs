/*
 * Reads and writes module settings (linear mapping mode, AI alarm limits, DO power-on and safe
 * values, PIR sensor enable and output triggers) over DCON ASCII when io.useProtocol is below 1,
 * and over Modbus when it is 1 to 3. Each method records the command name and type, and where
 * available the exchange, in the CmdDebug it is given, and returns an ERR code. DCON reads with an
 * offline command list build a reply from the stored entry, and doDCONCmd replaces that reply when
 * the module is online. A DCON exchange succeeds only if the reply starts with '!'. Modbus
 * function codes and addresses come from ModbusTable.GetModbus, with a log line and sometimes a
 * hand-built fallback frame. Modbus reads publish their value through UpdateDescr and, until
 * io.hasFinishFirstUpdate is set, replay it through the matching Set method.
 */
using System;

namespace LANNOTRA
{

public static partial class AIProtocol
{


//==========================================================================
// AI Protocol
//
// DCON Command(ASCII) and  Modbus Protocol function for AI Module.
//==========================================================================

// For 7117, 7016, 7012
public static short GetLinearModeStatus(CIO io, ref CmdDebug p, ref short LinearMode)
{
    short    dummy = 0;
    short    total_rt = 0;
    short    ret = 0;
    int  nCmdIdx = -1;
    string  descr =  string.Empty;
    string  strTmp =  string.Empty;

    // Reads the linear mapping mode into LinearMode. On DCON the request is '$AAA' for 7014
    // modules and '@AAA' otherwise, where AA is the net address as two hex digits. The mode is the
    // single hex digit after the address in the reply, so address 3 sends '@03A' and the reply
    // '!031' gives mode 1. On Modbus the mode is one coil, at 264 unless the table says otherwise.
    p.cmdType = 10;
    p.cmdName = "LINEAR_MODE_ENABLE_STATUS";


    if (io.useProtocol < 1)
    {
        string cmd_get = string.Empty;
        string response = string.Empty;
        if (io.module.moduleType == -1)
        {
            // This test looks only at the first four characters of the ID, while the offline-list
            // steps below match "7014" anywhere in it.
            if (io.module.ID.Substring(0, 4) == "7014")
                cmd_get = string.Format("${0:X2}A", io.netAddress);
            else
                cmd_get = string.Format("@{0:X2}A", io.netAddress);
        }

        p.cmd = cmd_get;
        // With an offline list on a module that is not remote8K, a reply is built from the stored
        // entry before any I/O. Online, doDCONCmd overwrites it; offline, it is parsed below as if
        // the module had sent it. A missing entry sets CMD_NOT_ASSIGN, which also skips parsing
        // when offline.
        if ((io.hasOfflineCmdList) && (!io.module.remote8K))
        {
            nCmdIdx = -1;
            strTmp = string.Empty;
            if (io.module.ID.IndexOf("7014") >= 0)
                strTmp = io.GetCmd("7014_LINEAR_MAPPING_STATUS", ref nCmdIdx);
            else
                strTmp = io.GetCmd("LINEAR_MAPPING_STATUS", ref nCmdIdx);
            if ((strTmp == string.Empty) || (nCmdIdx < 0))
                ret = (short)ERR.CMD_NOT_ASSIGN;
            else
            {

                // Stored entries end with two hex digits giving the reply's leading character,
                // then one more character, so Length - 3 picks those digits. The value '21'
                // converts to '!', the success marker tested below.
                string  strDelim = Convert.ToChar(Convert.ToByte(strTmp.Substring(strTmp.Length - 3, 2), 16)).ToString();
                // In an entry written by this method, position 3 is the first payload character,
                // which is the mode digit. The entry is the hex code of '@' or '$' ('40' or '24'),
                // then 'A', then the payload. The rebuilt reply is therefore the delimiter, the
                // address and that digit, and it parses like a live reply.
                string  strAddr = strTmp.Substring(3, 1); // get @ or !
                response = string.Format("{0}{1:X2}{2}", strDelim, io.netAddress, strAddr);
                ret = (short)ERR.NO_ERROR;
            }
        }

        // Offline, ret and response keep what the offline-list step produced; online, both come
        // from the device exchange.
        if (!io.isOffline)
        {
            ret = io.doDCONCmd(p, ref dummy, p.cmd, ref response, ref total_rt);
        }

        if (ret == (short)ERR.NO_ERROR)
        {
            p.responseTime = total_rt;
            p.rec = response;
            // A reply not starting with '!' becomes CHECKSUM_DIFF even though doDCONCmd returned
            // NO_ERROR.
            if (response[0] == '!')
            {
                // Substring(3, 1) skips the delimiter and the two address digits; the remaining
                // digit is parsed as hex.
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

                    // The lookup only fills nCmdIdx so that UpdateCmd replaces that entry; strTmp
                    // is rebuilt from the live reply on the next lines.
                    strTmp = io.GetCmd(name, ref nCmdIdx);
                    // The new entry is the request's leading-character code, 'A', the reply
                    // payload and '21F'. For a non-7014 module answering '!031', hexAddr is '1'
                    // and the entry becomes '40A121F', which the offline branch above turns back
                    // into mode 1.
                    string  hexAddr = response.Substring(3);
                    if (io.module.ID.IndexOf("7014") >= 0)
                        strTmp = "24A" + hexAddr + "21F";
                    else
                        strTmp = "40A" + hexAddr + "21F";
                    string  newCommand = io.UpdateCmd(ref nCmdIdx, name, strTmp);
                    // The display text is Var.checksumStr indexed by the mode, so the mode has to
                    // be a valid index into that array.
                    string  strMode = Var.checksumStr[LinearMode];
                    io.UpdateDescr(ref io, name, strMode);
                }
                ret = (short)ERR.NO_ERROR;
            }
            else
                ret = (short)ERR.CHECKSUM_DIFF;
        }
    }
    else
    {
        // The Modbus defaults are the read-coil function and coil 264; GetModbus may replace both
        // from the module's table.
        ushort  s = (ushort)ModbusTable.MODTCP_READ_COIL_STATUS;
        ushort  addr = 264;
        // With no table entry, the request is hand-built as text: unit address, function, start 01
        // 08 (264) and quantity 00 01. ModbusStrToByte then turns that text into bytes.
        if (!ModbusTable.GetModbus(io, p, ref s, ref addr))
        {
            Document.TLog(io.module.ID, p.cmdName + " not supported");
            p.cmd = string.Format("{0:X2} {1:X2} 01 08 00 01", io.netAddress, s);//1 byte
            byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
            byte[] rec = new byte[1024];
            // dummy comes back from doModbusCmd and is passed with rec to ModbusByteToStr to build
            // the logged reply text.
            ret = io.doModbusCmd(p, (short)(cmd.Length), cmd, ref dummy, rec, ref total_rt);
            if (ret == (short)ERR.NO_ERROR)
            {
                // rec[3] is the first data byte, after the unit, function and byte-count bytes; it
                // holds the single requested coil.
                LinearMode = rec[3]; //1 byte value 
                p.responseTime = total_rt;
                p.rec = Protocol.ModbusByteToStr(rec, dummy);
                ret = (short)ERR.NO_ERROR;
            }
            else
            {
                p.responseTime = total_rt;
                p.rec = Protocol.ModbusByteToStr(rec, dummy);
            }

        }
        else//8000 config read
        {
            byte[] v = new byte[1];
            // This is the table path: one coil is read at the table's function and address into v.
            ret = ModFun.modReadCoils(io, ref p, s, addr, 1, 1, v);
            if (ret == (short)ERR.NO_ERROR)
            {
                LinearMode = v[0];
            }
        }
        // This runs whether or not the read succeeded, so on failure the caller's incoming
        // LinearMode is displayed and, on a first update, written back.
        string  strMode = Var.checksumStr[LinearMode];
        io.UpdateDescr(ref io, p.cmdName, strMode);
        // Until the first full update has finished, the value just read is passed to
        // SetLinearModeStatus with a fresh CmdDebug. p.needUpdateSetCmd is raised only around that
        // call.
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
    // absLimit is the magnitude of limit and chooses the number of decimals: below 10 gives 4,
    // below 100 gives 3, below 1000 gives 2 and below 10000 gives 1. From 10000 up the exponent is
    // 0, which has no case in the DCON switch, so that path returns CMD_FORMAT_INVALID before
    // sending anything.
    float absLimit = 0.0f;
    if (limit >= 0.0)
        absLimit = limit;
    else
        absLimit = limit * -1.0f;
    short  exponent = 0;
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

    // The name built here is in p, which is what GetModbus receives in the Modbus branch; HiLo has
    // to index Var.HiLoStr.
    p.cmdType = 11;
    p.cmdName = "AI_LINEAR_" + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
    switch (io.useProtocol)
    {
        case -1:
        case 0: //i7000
            if (io.module.moduleType == -1)//7000
            {
                // Take limit -25.5: absLimit is 25.5, so exponent is 3 and descr is
                // Float2Str(-25.5, 2, 3) with no sign added; for +25.5 a '+' is put in front. HiLo
                // 0 then sends '@AALO' plus descr, and any other HiLo sends '@AAHI' plus descr.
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
                    default:
                        return (short)ERR.CMD_FORMAT_INVALID;
                }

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
            // With an offline list, the command is stored under SET_LOW_ALARM_LIMIT or
            // SET_HIGH_ALARM_LIMIT as the hex code of the leading character plus everything after
            // '@AA'. Offline, success then depends on SetCmd leaving a response that starts with
            // '!'.
            if ((io.hasOfflineCmdList) && (!io.module.remote8K))
            {
                int nCmdIdx = -1;
                string  hexAddr = cmd_get.Substring(3);
                string  name = string.Empty;
                if (HiLo == 0)
                    name = "SET_LOW_ALARM_LIMIT";
                else
                    name = "SET_HIGH_ALARM_LIMIT";
                io.SetCmd(ref nCmdIdx, string.Format("{0:X2}", Convert.ToByte(cmd_get[0])), name, hexAddr, ref response);
                if (nCmdIdx < 0)
                    ret = (short)ERR.CMD_NOT_ASSIGN;
                else
                    ret = (short)ERR.NO_ERROR;
            }

            if (!io.isOffline)
            {
                // Online, the device exchange replaces both ret and the response from the
                // offline-list step.
                ret = io.doDCONCmd(p, ref dummy, p.cmd, ref response, ref total_rt);
            }

            if (ret == (short)ERR.NO_ERROR)
            {
                p.responseTime = total_rt;
                p.rec = response;
                if (response[0] == '!')
                {
                    ret = (short)ERR.NO_ERROR;
                }
                else
                    ret = (short)ERR.CHECKSUM_DIFF;
            }
            break;
        case 1:
        case 2:
        case 3:  //x521
            // The Modbus defaults are function 6 (write single register) at address 0; GetModbus
            // may supply both.
            ushort  s = 6;//write single register
            ushort  addr = 0;
            string cmd = string.Empty;
            if (!ModbusTable.GetModbus(io, p, ref s, ref addr))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
                // Fallback frames write register 00 E0 for the low limit and 00 E1 for the high
                // limit. The value is limit truncated to ushort and split into high and low bytes,
                // so 300 becomes '01 2C'.
                if (HiLo == 0)//write signal register
                {
                    p.cmd = string.Format("{0:X2} {1:X2} 00 E0 {2:X2} {3:X2}", io.netAddress, s, (ushort)limit / 256, (ushort)limit % 256);
                }
                else
                {
                    p.cmd = string.Format("{0:X2} {1:X2} 00 E1 {2:X2} {3:X2}", io.netAddress, s, (ushort)limit / 256, (ushort)limit % 256);
                }

                byte[] b_cmd = Protocol.ModbusStrToByte(p.cmd);
                byte[] rec = new byte[1024];
                ret = io.doModbusCmd(p, (short)(b_cmd.Length), b_cmd, ref dummy, rec, ref total_rt);
                if (ret == (short)ERR.NO_ERROR)
                {
                    p.responseTime = total_rt;
                    p.rec = Protocol.ModbusByteToStr(rec, dummy);
                    ret = (short)ERR.NO_ERROR;
                }
                else
                {
                    p.responseTime = total_rt;
                    p.rec = Protocol.ModbusByteToStr(rec, dummy);
                }
            }
            else
            {
                // The table path writes (short)limit, so any fractional part is dropped here as
                // well.
                ret = ModFun.modWriteInt(io, ref p, addr, (short)limit);
            }
            break;
        default:
            ret = (short)ERR.PARAMETER_INVALID;
            break;
    }
    return ret;
}//SetLinearAI_AlarmLimit



// for 7042, 7045
public static short SetPower_Safe_AI(CIO io, ref CmdDebug p, ushort PO, ushort SA)
{
    short    dummy = 0;
    short    total_rt = 0;
    short    ret = 0;

    // Writes the DO power-on value PO and the safe value SA. DCON sends '~AA5' followed by PO and
    // SA as two hex digits each, so address 1, PO 0x0F and SA 0 give '~0150F00'. On Modbus the two
    // values go to separate coil blocks.
    p.cmdType = 11;
    p.cmdName = "DO_POWER_ON_SAFE_VALUE";
    switch (io.useProtocol)
    {
        case -1:
        case 0: //i7000
            if (io.module.moduleType == -1)//7000
            {
                string cmd_get = string.Empty;
                string  response =  string.Empty;
                if (io.module.moduleType == -1)//7000
                {
                    cmd_get = string.Format("~{0:X2}5{1:X2}{2:X2}", io.netAddress, PO, SA);

                }
                p.cmd = cmd_get;
                // The offline list stores this command under DO_POWER_ON_SAFE_VALUE, led by the
                // hex code of '~' and followed by the text after '~AA'.
                if ((io.hasOfflineCmdList) && (!io.module.remote8K))
                {
                    int nCmdIdx = -1;
                    string  hexAddr = cmd_get.Substring(3);
                    io.SetCmd(ref nCmdIdx, string.Format("{0:X2}", Convert.ToByte(cmd_get[0])), "DO_POWER_ON_SAFE_VALUE", hexAddr, ref response);
                    if (nCmdIdx < 0)
                        ret = (short)ERR.CMD_NOT_ASSIGN;
                    else
                        ret = (short)ERR.NO_ERROR;
                }

                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref dummy, p.cmd, ref response, ref total_rt);
                }

                if (ret == (short)ERR.NO_ERROR)
                {
                    p.responseTime = total_rt;
                    p.rec = response;
                    if (response[0] == '!')
                    {
                        ret = (short)ERR.NO_ERROR;
                    }
                    else
                        ret = (short)ERR.CHECKSUM_DIFF;
                }
                // The DCON path returns here, so the Modbus block below runs only for useProtocol
                // 1 to 3.
                return ret;
            }
            break;
        case 1:
        case 2:
        case 3://8000 module
            ushort  s = ModbusTable.MODTCP_WRITE_MULTL_COIL;
            ushort  addr = 0;
            string strTmp =  string.Empty;

            // The command name becomes MF_DO_SAFE_VALUE here and MF_DO_POWER_ON later, before each
            // GetModbus lookup.
            p.cmdType = 11;
            p.cmdName = "MF_DO_SAFE_VALUE";
            // The safe value is written only when the module ID contains no "XV"; the power-on
            // value below is written for every module.
            if (io.module.ID.IndexOf("XV") < 0)//x521 module
            {
                strTmp =  string.Empty;
                if (!ModbusTable.GetModbus(io, p, ref s, ref addr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    s = (ushort)ModbusTable.MODTCP_WRITE_MULTL_COIL;
                    // The fallback safe-value coil base is 0x80 for the listed IDs and 0x60 for
                    // all others.
                    if (io.module.ID == "Z2026" || io.module.ID == "2002" || io.module.ID == "7002" || io.module.ID.IndexOf("DL30") >= 0 || io.module.ID == "XV308" || io.module.ID == "XV310" || io.module.ID.IndexOf("CL203") >= 0) //xp module
                        addr = 0x80; //128
                    else
                        addr = 0x60; //96
                    // The frame is unit, function, start address high and low, quantity 00 and
                    // doCh, byte count 01, then the value byte with one bit per coil. For base
                    // 0x60, 8 channels and SA 0x05 the tail reads '00 60 00 08 01 05'.
                    p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 {4:X2} 01 {5:X2}", io.netAddress, s, addr / 256, addr % 256, io.module.doCh, SA);
                    byte[] b_cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rec = new byte[1024];
                    ret = io.doModbusCmd(p, (short)(b_cmd.Length), b_cmd, ref dummy, rec, ref total_rt);
                    if (ret == (short)ERR.NO_ERROR)
                    {
                        p.responseTime = total_rt;
                        p.rec = Protocol.ModbusByteToStr(rec, dummy);
                        ret = (short)ERR.NO_ERROR;
                    }
                    else
                    {
                        p.responseTime = total_rt;
                        p.rec = Protocol.ModbusByteToStr(rec, dummy);
                    }

                }
                else
                {
                    // The table path writes doCh coils from the single value byte.
                    short  qty = io.module.doCh;
                    byte[] v = { (byte)SA };
                    ret = ModFun.modWriteCoils(io, ref p, addr, qty, 1, v);
                }
            }

            p.cmdType = 11;
            p.cmdName = "MF_DO_POWER_ON";
            // ret is overwritten by this step, so the returned code reports only the power-on
            // write.
            if (!ModbusTable.GetModbus(io, p, ref s, ref addr))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
                s = (ushort)ModbusTable.MODTCP_WRITE_MULTL_COIL;
                // The power-on fallback base is 0xA0 for Z2026, DL30 and CL203 IDs and 0xC0
                // otherwise. This list is shorter than the safe-value one, so 2002, 7002, XV308
                // and XV310 use 0x80 for the safe value but 0xC0 for power-on.
                if (io.module.ID == "Z2026" || io.module.ID.IndexOf("DL30") >= 0 || io.module.ID.IndexOf("CL203") >= 0) //xp module
                    addr = 0xA0; //160
                else
                    addr = 0xC0; //192
                p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 {4:X2} 01 {5:X2}", io.netAddress, s, addr / 256, addr % 256, io.module.doCh, PO);
                byte[] b_cmd = Protocol.ModbusStrToByte(p.cmd);
                byte[] rec = new byte[1024];
                ret = io.doModbusCmd(p, (short)(b_cmd.Length), b_cmd, ref dummy, rec, ref total_rt);
                if (ret == (short)ERR.NO_ERROR)
                {
                    p.responseTime = total_rt;
                    p.rec = Protocol.ModbusByteToStr(rec, dummy);
                    ret = (short)ERR.NO_ERROR;
                }
                else
                {
                    p.responseTime = total_rt;
                    p.rec = Protocol.ModbusByteToStr(rec, dummy);
                }

            }
            else
            {
                short  qty = io.module.doCh;
                byte[] v = { (byte)PO };
                ret = ModFun.modWriteCoils(io, ref p, addr, qty, 1, v);
            }

            break;
        default:
            ret = (short)ERR.PARAMETER_INVALID;
            break;
    }
    return ret;
}//SetPower_Safe_AI

/// <summary>
/// Reads the power-on value into PO and the safe value into SA. On DCON the request is '~AA4' and
/// the reply is '!AA' followed by PO and SA as two hex digits each, so '!01FF00' gives PO 0xFF and
/// SA 0. On Modbus each value is read as a block of doCh coils.
/// </summary>
public static short GetPower_Safe_AI(CIO io, ref CmdDebug p, ref ushort PO, ref ushort SA)
{
    short    dummy = 0;
    short    total_rt = 0;
    short    ret = 0;
    int  nCmdIdx = -1;
    string strTmp = string.Empty;
    string  descr =  string.Empty;
    string  response =  string.Empty;

    p.cmdType = 10;
    p.cmdName = "DO_POWER_ON_SAFE_VALUE";


    if (io.useProtocol < 1)
    {

        string cmd_get = string.Empty;
        response =  string.Empty;
        if (io.module.moduleType == -1)//7000
        {
            cmd_get = string.Format("~{0:X2}4", io.netAddress);
        }

        p.cmd = cmd_get;
        // Offline, the four digits after '7E5' in the stored entry are taken as the payload of the
        // simulated reply. Those are the PO and SA digits that the live branch below writes as
        // '7E5' plus payload plus '21F'.
        if ((io.hasOfflineCmdList) && (!io.module.remote8K))
        {
            nCmdIdx = -1;
            descr = io.GetCmd("DO_POWER_ON_SAFE_VALUE", ref nCmdIdx);
            if ((descr == string.Empty) || (nCmdIdx < 0))
                ret = (short)ERR.CMD_NOT_ASSIGN;
            else
            {

                string  strDelim = Convert.ToChar(Convert.ToByte(descr.Substring(descr.Length - 3, 2), 16)).ToString();
                string  strAddr = descr.Substring(3, 4); //get 2 byte
                response = string.Format("{0}{1:X2}{2}", strDelim, io.netAddress, strAddr);
                ret = (short)ERR.NO_ERROR;
            }
        }

        if (!io.isOffline)
        {
            ret = io.doDCONCmd(p, ref dummy, p.cmd, ref response, ref total_rt);
        }

        if (ret == (short)ERR.NO_ERROR)
        {
            p.responseTime = total_rt;
            p.rec = response;
            if (response[0] == '!')
            {
                PO = (ushort)(Convert.ToUInt16(response.Substring(3, 2), 16));
                SA = (ushort)(Convert.ToUInt16(response.Substring(5, 2), 16));
                // Only with an offline list are the entry, the description (for example 'Power on
                // value FFh, Safe value 00h') and io.module.doPattern updated. Without one, PO and
                // SA are returned but doPattern is left unchanged.
                if ((io.hasOfflineCmdList) && (!io.module.remote8K))
                {
                    nCmdIdx = -1;
                    descr = io.GetCmd("DO_POWER_ON_SAFE_VALUE", ref nCmdIdx);

                    string  hexAddr = response.Substring(3);
                    descr = "7E5" + hexAddr + "21F";
                    string  newCommand = io.UpdateCmd(ref nCmdIdx, "DO_POWER_ON_SAFE_VALUE", descr);
                    descr = "Power on value " + PO.ToString("X2") + "h, Safe value " + SA.ToString("X2") + "h";
                    io.UpdateDescr(ref io, "DO_POWER_ON_SAFE_VALUE", descr);
                    io.module.doPattern.SafeValue = (ushort)(SA);
                    io.module.doPattern.PowerOnValue = (ushort)(PO);
                }
                ret = (short)ERR.NO_ERROR;
            }
            else
                ret = (short)ERR.CHECKSUM_DIFF;
        }
    }
    else
    {

        // The Modbus default is the read-coil function at address 0. For XV modules the safe-value
        // read is skipped, so SA keeps the caller's value.
        ushort  s = ModbusTable.MODTCP_READ_COIL_STATUS;
        ushort  addr = 0;
        strTmp =  string.Empty;

        p.cmdType = 10;
        p.cmdName = "MF_DO_SAFE_VALUE";
        if (io.module.ID.IndexOf("XV") < 0)//x521 module
        {
            if (!ModbusTable.GetModbus(io, p, ref s, ref addr))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
                s = (ushort)ModbusTable.MODTCP_READ_COIL_STATUS;
                if (io.module.ID == "Z2026" || io.module.ID == "2002" || io.module.ID == "7002" || io.module.ID.IndexOf("DL30") >= 0 || io.module.ID == "XV308" || io.module.ID == "XV310" || io.module.ID.IndexOf("CL203") >= 0) //xp module
                    addr = 0x80; //128
                else
                    addr = 0x60; //96
                // The fallback request is unit, function, start address high and low, then
                // quantity 00 and doCh.
                p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 {4:X2}", io.netAddress, s, addr / 256, addr % 256, io.module.doCh);
                byte[] b_cmd = Protocol.ModbusStrToByte(p.cmd);
                byte[] rec = new byte[1024];
                ret = io.doModbusCmd(p, (short)(b_cmd.Length), b_cmd, ref dummy, rec, ref total_rt);
                if (ret == (short)ERR.NO_ERROR)
                {
                    // rec[3] is the first data byte, holding one bit per coil for up to eight
                    // coils.
                    SA = rec[3]; //1 byte value
                    p.responseTime = total_rt;
                    p.rec = Protocol.ModbusByteToStr(rec, dummy);
                    ret = (short)ERR.NO_ERROR;
                }
                else
                {
                    p.responseTime = total_rt;
                    p.rec = Protocol.ModbusByteToStr(rec, dummy);
                }

            }
            else
            {
                byte[] v = new byte[1];
                short  nTmp = io.module.doCh;
                ret = ModFun.modReadCoils(io, ref p, s, addr, nTmp, 1, v);
                if (ret == (short)ERR.NO_ERROR)
                {
                    SA = v[0];
                    ret = (short)ERR.NO_ERROR;
                }
            }
            // doPattern.SafeValue and the description are set even after a failed read; in that
            // case they come from SA's incoming value.
            io.module.doPattern.SafeValue = SA;
            descr = SA.ToString("X2") + "h";
            io.UpdateDescr(ref io, p.cmdName, descr);
        }

        p.cmdType = 10;
        p.cmdName = "MF_DO_POWER_ON";
        // s and addr enter this lookup as the safe-value step left them, or at their defaults for
        // XV modules; the fallback resets both.
        if (!ModbusTable.GetModbus(io, p, ref s, ref addr))
        {
            Document.TLog(io.module.ID, p.cmdName + " not supported");
            s = (ushort)ModbusTable.MODTCP_READ_COIL_STATUS;
            if (io.module.ID == "Z2026" || io.module.ID.IndexOf("DL30") >= 0 || io.module.ID.IndexOf("CL203") >= 0) //xp module
                addr = 0xA0; //160
            else
                addr = 0xC0; //192
            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 {4:X2}", io.netAddress, s, addr / 256, addr % 256, io.module.doCh);
            byte[] b_cmd = Protocol.ModbusStrToByte(p.cmd);
            byte[] rec = new byte[1024];
            ret = io.doModbusCmd(p, (short)(b_cmd.Length), b_cmd, ref dummy, rec, ref total_rt);
            if (ret == (short)ERR.NO_ERROR)
            {
                PO = rec[3]; //1 byte value
                p.responseTime = total_rt;
                p.rec = Protocol.ModbusByteToStr(rec, dummy);
                ret = (short)ERR.NO_ERROR;
            }
            else
            {
                p.responseTime = total_rt;
                p.rec = Protocol.ModbusByteToStr(rec, dummy);
            }


        }
        else
        {
            byte[] v = new byte[1];
            short  nTmp = io.module.doCh;
            ret = ModFun.modReadCoils(io, ref p, s, addr, nTmp, 1, v);
            if (ret == (short)ERR.NO_ERROR)
            {
                PO = (ushort)v[0];
                ret = (short)ERR.NO_ERROR;
            }
        }
        // As with SA, this is set from PO whether or not the read above succeeded.
        io.module.doPattern.PowerOnValue = PO;
        descr = PO.ToString("X2") + "h";
        io.UpdateDescr(ref io, p.cmdName, descr);

        // Before the first full update, both values are replayed through SetPower_Safe_AI. For XV
        // modules that SA is the caller's value, because it was not read.
        if (!io.hasFinishFirstUpdate)
        {
            p.needUpdateSetCmd = true;
            CmdDebug p_upd = new CmdDebug("SET");
            SetPower_Safe_AI(io, ref p_upd, PO, SA);
            p.needUpdateSetCmd = false;
        }

    }

    return ret;
}//GetPower_Safe_AI


public static short SetPIR_SensorEnabled(CIO io, ref CmdDebug p, short option)
{
    short    dummy = 0;
    short    total_rt = 0;
    short    ret = 0;
    p.cmdType = 11;
    int    nCmdIdx = -1;
    string strTmp = string.Empty;
    string  descr =  string.Empty;

    p.cmdType = 11;
    // Sets the PIR sensor option. DCON sends '$AA5' followed by option as two hex digits, so
    // address 2 and option 1 give '$02501'.
    p.cmdName = "PIR_SENSOR_ENABLED";

    switch (io.useProtocol)
    {
        case -1:
        case 0: //i7000
            if (io.module.moduleType == -1)//7000
            {
                string cmd_get = string.Empty;
                string  response =  string.Empty;
                if (io.module.moduleType == -1)//7000
                {
                    cmd_get = string.Format("${0:X2}5{1:X2}", io.netAddress, option);
                }
                p.cmd = cmd_get;
                // The offline list stores this command under PIR_SENSOR_ENABLED, led by the hex
                // code of '$'.
                if ((io.hasOfflineCmdList) && (!io.module.remote8K))
                {
                    nCmdIdx = -1;
                    string  hexAddr = cmd_get.Substring(3);
                    descr = string.Format("PIR_SENSOR_ENABLED");
                    io.SetCmd(ref nCmdIdx, string.Format("{0:X2}", Convert.ToByte(cmd_get[0])), descr, hexAddr, ref response);
                    if (nCmdIdx < 0)
                        ret = (short)ERR.CMD_NOT_ASSIGN;
                    else
                        ret = (short)ERR.NO_ERROR;
                }

                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref dummy, cmd_get, ref response, ref total_rt);
                }

                // A failed exchange waits 300 ms before returning, while a reply without '!'
                // returns at once with CHECKSUM_DIFF.
                if (ret == (short)ERR.NO_ERROR)
                {
                    p.responseTime = total_rt;
                    p.rec = response;
                    if (response[0] == '!')
                    {
                        ret = (short)ERR.NO_ERROR;
                    }
                    else
                        ret = (short)ERR.CHECKSUM_DIFF;
                }
                else
                    System.Threading.Thread.Sleep(300);
                return ret;
            }
            break;
        case 1:
        case 2:
        case 3:  //8000 modue
            // The Modbus defaults are 5 and 276. Without a table entry the write still goes ahead
            // through modWriteInt at addr (276 by default), and s is not passed on.
            ushort  s = 5;
            ushort  addr = 276;
            ushort[] buf = new ushort[14];
            string cmd = string.Empty;
            if (!ModbusTable.GetModbus(io, p, ref s, ref addr))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
            }
            ret = ModFun.modWriteInt(io, ref p, addr, (short)option);
            if (ret == (short)ERR.NO_ERROR)
            {
                ret = (short)ERR.NO_ERROR;
            }
            break;
        default:
            ret = (short)ERR.PARAMETER_INVALID;
            break;
    }//switch
    return ret;
}//SetPIR_SensorEnabled

public static short GetPIR_SensorEnabled(CIO io, ref CmdDebug p, ref short option)
{
    short    dummy = 0;
    short    total_rt = 0;
    short    ret = 0;
    int  nCmdIdx = -1;
    string strTmp = string.Empty;
    string  descr =  string.Empty;

    p.cmdType = 10;
    // Reads the PIR option. DCON sends '$AA6', and the two hex digits after the address become
    // option, so '!0201' gives 1. On Modbus the option is one holding register, by default at 489.
    p.cmdName = "PIR_SENSOR_ENABLED";


    if (io.useProtocol < 1)
    {
        string cmd_get = string.Empty;
        string  response =  string.Empty;
        if (io.module.moduleType == -1)//7000
        {
            cmd_get = string.Format("${0:X2}6", io.netAddress);
        }

        p.cmd = cmd_get;
        if ((io.hasOfflineCmdList) && (!io.module.remote8K))
        {
            nCmdIdx = -1;
            descr = io.GetCmd("PIR_SENSOR_ENABLED", ref nCmdIdx);
            if ((descr == string.Empty) || (nCmdIdx < 0))
                ret = (short)ERR.CMD_NOT_ASSIGN;
            else
            {

                string  strDelim = Convert.ToChar(Convert.ToByte(descr.Substring(descr.Length - 3, 2), 16)).ToString();
                string  strAddr = descr.Substring(3, 2); //get 1 byte
                response = string.Format("{0}{1:X2}{2}", strDelim, io.netAddress, strAddr);
                ret = (short)ERR.NO_ERROR;
            }
        }

        // Offline nothing is sent, so the reply built from the offline list is parsed as if the
        // module had sent it.
        if (io.isOffline)
        {
        }
        else
        {
            ret = io.doDCONCmd(p, ref dummy, cmd_get, ref response, ref total_rt);
        }

        if (ret == (short)ERR.NO_ERROR)
        {
            p.responseTime = total_rt;
            p.rec = response;
            if (response[0] == '!')
            {
                option = Convert.ToByte(response.Substring(3, 2), 16);
                // Unlike the other reads, this one updates the entry and description after every
                // successful DCON read, with or without an offline list. The entry is '245' plus
                // payload plus '21F', and the description is the payload plus '[h]'.
                nCmdIdx = -1;
                string  hexAddr = response.Substring(3);
                descr = "245" + hexAddr + "21F";

                string  newCommand = io.UpdateCmd(ref nCmdIdx, "PIR_SENSOR_ENABLED", descr);
                descr = hexAddr + "[h]";
                io.UpdateDescr(ref io, "PIR_SENSOR_ENABLED", descr);
                ret = (short)ERR.NO_ERROR;
            }
            else
                ret = (short)ERR.CHECKSUM_DIFF;

        }
    }
    else
    {
        ushort  s = (ushort)ModbusTable.MODTCP_READ_HOLD_REGISTER;
        ushort  addr = 489;
        strTmp =  string.Empty;
        // Without a table entry, nothing is read and an error is returned, so the caller's value
        // is neither shown nor pushed.
        if (!ModbusTable.GetModbus(io, p, ref s, ref addr))
        {
            Document.TLog(io.module.ID, p.cmdName + " not supported");
            return (short)ERR.CMD_NOT_ASSIGN;
        }
        else
        {
            ushort nTmp = 0;
            ret = ModFun.modReadInt(io, ref p, s, addr, ref nTmp);
            if (ret == (short)ERR.NO_ERROR)
            {
                option = (short)(nTmp);
                ret = (short)ERR.NO_ERROR;
            }
        }
        // X2 formatting shows option 1 as '01[h]'; after a failed read the caller's incoming
        // option is shown.
        descr = option.ToString("X2") + "[h]";
        io.UpdateDescr(ref io, p.cmdName, descr);
        // Here needUpdateSetCmd is raised on p_upd, the CmdDebug handed to SetPIR_SensorEnabled,
        // rather than on p.
        if (!io.hasFinishFirstUpdate)
        {
            CmdDebug p_upd = new CmdDebug("SET");
            p_upd.needUpdateSetCmd = true;
            SetPIR_SensorEnabled(io, ref p_upd, option);
            p_upd.needUpdateSetCmd = false;
        }

    }

    return ret;
}//GetPIR_SensorEnabled


public static short SetPIR_OutputTrigOption(CIO io, ref CmdDebug p, short buzzerEn, short relay0, short relay1)
{
    short    dummy = 0;
    short    total_rt = 0;
    short    ret = 0;

    p.cmdType = 11;
    int    nCmdIdx = -1;
    string strTmp = string.Empty;
    string  descr =  string.Empty;

    p.cmdType = 11;
    // Sets the PIR output triggers: whether the buzzer is enabled and a mode from 0 to 3 for each
    // of two relays. DCON packs all three into one byte. Modbus writes them to three separate
    // targets.
    p.cmdName = "PIR_OUTPUT_OPTION";

    short  Opt = (short)(0);
    switch (io.useProtocol)
    {
        case -1:
        case 0: //i7000
            if (io.module.moduleType == -1)//7000
            {
                // bits[0] is buzzerEn. relay0 fills bits 1 and 2 and relay1 fills bits 3 and 4,
                // with the mode's low bit at the lower index, so mode 2 sets only the higher one.
                // A mode outside 0 to 3 leaves both of its bits 0, and bits 5 to 7 are always 0.
                byte[] bits = new byte[8];
                bits[0] = (byte)buzzerEn;
                if (relay0 == 0)
                {
                    bits[1] = 0;
                    bits[2] = 0;
                }
                else if (relay0 == 1)
                {
                    bits[1] = 1;
                    bits[2] = 0;
                }
                else if (relay0 == 2)
                {
                    bits[1] = 0;
                    bits[2] = 1;
                }
                else if (relay0 == 3)
                {
                    bits[1] = 1;
                    bits[2] = 1;
                }

                if (relay1 == 0)
                {
                    bits[3] = 0;
                    bits[4] = 0;
                }
                else if (relay1 == 1)
                {
                    bits[3] = 1;
                    bits[4] = 0;
                }
                else if (relay1 == 2)
                {
                    bits[3] = 0;
                    bits[4] = 1;
                }
                else if (relay1 == 3)
                {
                    bits[3] = 1;
                    bits[4] = 1;
                }
                // Var.BitToLong combines the eight entries into Opt, which is sent as two hex
                // digits after '$AALC9C0'.
                Opt = (short) Var.BitToLong(bits, 8);
                string cmd_get = string.Empty;
                string  response =  string.Empty;
                if (io.module.moduleType == -1)//7000
                {
                    cmd_get = string.Format("${0:X2}LC9C0{1:X2}", io.netAddress, Opt);
                }
                p.cmd = cmd_get;
                if ((io.hasOfflineCmdList) && (!io.module.remote8K))
                {
                    nCmdIdx = -1;
                    string  hexAddr = cmd_get.Substring(3);
                    descr = string.Format("PIR_OUTPUT_OPTION");
                    io.SetCmd(ref nCmdIdx, string.Format("{0:X2}", Convert.ToByte(cmd_get[0])), descr, hexAddr, ref response);
                    if (nCmdIdx < 0)
                        ret = (short)ERR.CMD_NOT_ASSIGN;
                    else
                        ret = (short)ERR.NO_ERROR;
                }

                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref dummy, cmd_get, ref response, ref total_rt);
                }

                if (ret == (short)ERR.NO_ERROR)
                {
                    p.responseTime = total_rt;
                    p.rec = response;
                    if (response[0] == '!')
                    {
                        ret = (short)ERR.NO_ERROR;
                    }
                    else
                        ret = (short)ERR.CHECKSUM_DIFF;
                }
                else
                    System.Threading.Thread.Sleep(300);
                return ret;
            }
            break;
        case 1:
        case 2:
        case 3: //8000 module
            {
                // Modbus makes three writes in order: the buzzer coil (default 278, on when
                // buzzerEn is non-zero), then relay0 and relay1 as registers under PIR_DO_0_OPTION
                // and PIR_DO_1_OPTION. Each write goes ahead even if its lookup fails.
                ushort  s = 5;
                ushort  addr = 278;
                string cmd = string.Empty;
                //BUZZER_MODE
                p.cmdName = "PIR_BUZZER_MODE";
                if (!ModbusTable.GetModbus(io, p, ref s, ref addr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }
                if (buzzerEn == 0)
                {
                    ret = ModFun.modWriteSingleCoil(io, ref p, addr, false);
                }
                else
                {
                    ret = ModFun.modWriteSingleCoil(io, ref p, addr, true);
                }
                //DO_0_TRIGGER
                p.cmdName = "PIR_DO_0_OPTION";
                if (!ModbusTable.GetModbus(io, p, ref s, ref addr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }
                ret = ModFun.modWriteInt(io, ref p, addr, relay0);
                //DO_1_TRIGGER
                p.cmdName = "PIR_DO_1_OPTION";
                if (!ModbusTable.GetModbus(io, p, ref s, ref addr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }
                ret = ModFun.modWriteInt(io, ref p, addr, relay1);

                // Each write overwrites ret, so only the result of the relay1 write is returned.
                if (ret == (short)ERR.NO_ERROR)
                {
                    ret = (short)ERR.NO_ERROR;
                }
            }
            break;
        default:
            ret = (short)ERR.PARAMETER_INVALID;
            break;
    }//switch
    return ret;
}//SetPIR_OutputTrigOption
}

}
