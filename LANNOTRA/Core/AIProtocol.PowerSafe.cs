// AIProtocol: the DO power-on and safe values of analog modules with DO (DOCtrl); brought in from AIProtocol.5.2.cs.
using System;
using System.Threading;
using System.IO.Ports;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {



// for 7042, 7045
public static short SetPower_Safe_AI(CIO io, ref CmdDebug p, ushort PO, ushort SA)
{
    // Writes the DO power-on value PO and the safe value SA. The ASCII path sends both in one
    // command; the Modbus path writes the safe value, then the power-on value, as separate coil
    // blocks and returns the power-on step's code.
    short    dummy = 0;
    short    total_rt = 0;
    short    ret = 0;

    p.cmdType = CmdDebug.CT_SET;
    p.cmdName = "DO_POWER_ON_SAFE_VALUE";
    // -1 and 0 use the ASCII command, 1 to 3 use Modbus, and any other value returns 15.
    switch (io.useProtocol)
    {
        case -1:
        case 0: //i7000
            if (io.module.moduleType == (short)Var.ModuleType.XN)//7000
            {
                string cmd_get = string.Empty;
                string  response =  string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)//7000
                {
                    // With netAddress 1, PO 0x0F and SA 0x03 this is "~0150F03"; X2 pads each
                    // value to at least two hex digits.
                    cmd_get = string.Format("~{0:X2}5{1:X2}{2:X2}", io.netAddress, PO, SA);

                }
                p.cmd = cmd_get;
                // The command is recorded under DO_POWER_ON_SAFE_VALUE with "7E", the hex code of
                // '~', and the text after the address, "50F03" in the example.
                if ((io.hasOfflineCmdList) && (!io.module.remote8K))
                {
                    int nCmdIdx = -1;
                    string  hexAddr = cmd_get.Substring(3);
                    io.SetCmd(ref nCmdIdx, string.Format("{0:X2}", Convert.ToByte(cmd_get[0])), "DO_POWER_ON_SAFE_VALUE", hexAddr, ref response);
                    if (nCmdIdx < 0)
                        ret = 15;
                    else
                        ret = 0;
                }

                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref dummy, p.cmd, ref response, ref total_rt);
                }

                // As in the PIR setters, a reply must start with '!', otherwise 12 is returned.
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
                return ret;
            }
            break;
        case 1:
        case 2:
        case 3://8000 module
            // funCode and addr are shared by both lookups below, so the power-on lookup starts
            // from whatever the safe-value step left.
            ushort  funCode = 0x0F;
            ushort  addr = 0;
            string strTmp =  string.Empty;

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "MF_DO_SAFE_VALUE";
            // Module IDs containing "XV" skip the safe-value step, so SA is not written on this
            // path.
            if (io.module.ID.IndexOf("XV") < 0)//x521 module
            {
                strTmp =  string.Empty;
                // Without a table entry, function 15 is sent as a hand-built frame at 0x80 for the
                // listed module IDs and at 0x60 for the rest.
                if (!ModbusTable.GetModbus(io, p, ref funCode, ref addr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    funCode = (ushort)0x0F;
                    if (io.module.ID == "Z2026" || io.module.ID == "2002" || io.module.ID == "7002" || io.module.ID.IndexOf("DL30") >= 0 || io.module.ID == "XV308" || io.module.ID == "XV310" || io.module.ID.IndexOf("CL203") >= 0) //xp module
                        addr = 0x80; //128
                    else
                        addr = 0x60; //96
                    // Frame: address, function, start address high and low byte, coil count doCh
                    // as two bytes, byte count 1, then SA. For netAddress 1, addr 0x60, doCh 4 and
                    // SA 3 it reads "01 0F 00 60 00 04 01 03"; one data byte covers at most 8
                    // coils.
                    p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 {4:X2} 01 {5:X2}", io.netAddress, funCode, addr / 256, addr % 256, io.module.doCh, SA);
                    byte[] b_cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rec = new byte[1024];
                    // dummy comes back from doModbusCmd and serves as the byte count when the
                    // reply is turned into text for p.rec, on success and on failure alike.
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
                    // With a table entry the same write goes through modWriteCoils: doCh coils,
                    // one data byte.
                    short  qty = io.module.doCh;
                    byte[] v = { (byte)SA };
                    ret = ModFun.modWriteCoils(io, ref p, addr, qty, 1, v);
                }
            }

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "MF_DO_POWER_ON";
            // The power-on value uses the same fallback at 0xA0 for the listed IDs and 0xC0
            // otherwise; its result replaces the safe-value step's ret.
            if (!ModbusTable.GetModbus(io, p, ref funCode, ref addr))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
                funCode = (ushort)0x0F;
                if (io.module.ID == "Z2026" || io.module.ID.IndexOf("DL30") >= 0 || io.module.ID.IndexOf("CL203") >= 0) //xp module
                    addr = 0xA0; //160
                else
                    addr = 0xC0; //192
                // For netAddress 1, doCh 4 and PO 0x0F at 0xC0 the frame is "01 0F 00 C0 00 04 01
                // 0F".
                p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 {4:X2} 01 {5:X2}", io.netAddress, funCode, addr / 256, addr % 256, io.module.doCh, PO);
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
                short  qty = io.module.doCh;
                byte[] v = { (byte)PO };
                ret = ModFun.modWriteCoils(io, ref p, addr, qty, 1, v);
            }

            break;
        default:
            ret = 15;
            break;
    }
    return ret;
}//SetPower_Safe_AI

/// <summary>
/// Reads PO and SA into the ref arguments, updating descriptions and io.module.doPattern. The
/// Modbus path also pushes both through SetPower_Safe_AI until the first update has finished.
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

    p.cmdType = CmdDebug.CT_GET;
    p.cmdName = "DO_POWER_ON_SAFE_VALUE";


    if (io.useProtocol < 1)
    {

        string cmd_get = string.Empty;
        response =  string.Empty;
        if (io.module.moduleType == (short)Var.ModuleType.XN)//7000
        {
            // For netAddress 1 the command is "~014"; for other module types it stays empty.
            cmd_get = string.Format("~{0:X2}4", io.netAddress);
        }

        p.cmd = cmd_get;
        if ((io.hasOfflineCmdList) && (!io.module.remote8K))
        {
            nCmdIdx = -1;
            descr = io.GetCmd("DO_POWER_ON_SAFE_VALUE", ref nCmdIdx);
            if ((descr == string.Empty) || (nCmdIdx < 0))
                ret = 15;
            else
            {

                // With a stored string "7E50F0321F" of the form saved below, "21" gives '!' and
                // Substring(3, 4) gives "0F03", so the rebuilt reply for netAddress 1 is
                // "!010F03".
                string  strDelim = Convert.ToChar(Convert.ToByte(descr.Substring(descr.Length - 3, 2), 16)).ToString();
                string  strAddr = descr.Substring(3, 4); //get 2 byte
                response = string.Format("{0}{1:X2}{2}", strDelim, io.netAddress, strAddr);
                ret = 0;
            }
        }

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
                // "!010F03" gives PO 0x0F from characters 3-4 and SA 0x03 from characters 5-6.
                PO = Convert.ToUInt16(response.Substring(3, 2), 16);
                SA = Convert.ToUInt16(response.Substring(5, 2), 16);
                // The saved command, the description and doPattern change only when an offline
                // command list exists; otherwise only the ref values change.
                if ((io.hasOfflineCmdList) && (!io.module.remote8K))
                {
                    nCmdIdx = -1;
                    descr = io.GetCmd("DO_POWER_ON_SAFE_VALUE", ref nCmdIdx);

                    string  hexAddr = response.Substring(3);
                    descr = "7E5" + hexAddr + "21F";
                    string  newCommand = io.UpdateCmd(ref nCmdIdx, "DO_POWER_ON_SAFE_VALUE", descr);
                    // The description reads e.g. "Power on value 0Fh, Safe value 03h".
                    descr = "Power on value " + PO.ToString("X2") + "h, Safe value " + SA.ToString("X2") + "h";
                    io.UpdateDescr(ref io, "DO_POWER_ON_SAFE_VALUE", descr);
                    io.module.doPattern.SafeValue = SA;
                    io.module.doPattern.PowerOnValue = PO;
                }
                ret = 0;
            }
            else
                ret = 12;
        }
    }
    else
    {

        // Mirrors SetPower_Safe_AI: the safe value is skipped for IDs containing "XV", and both
        // reads fall back to hand-built function-1 frames at the same addresses when the table has
        // no entry.
        ushort  funCode = 0x01;
        ushort  addr = 0;
        strTmp =  string.Empty;

        p.cmdType = CmdDebug.CT_GET;
        p.cmdName = "MF_DO_SAFE_VALUE";
        if (io.module.ID.IndexOf("XV") < 0)//x521 module
        {
            if (!ModbusTable.GetModbus(io, p, ref funCode, ref addr))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
                funCode = (ushort)0x01;
                if (io.module.ID == "Z2026" || io.module.ID == "2002" || io.module.ID == "7002" || io.module.ID.IndexOf("DL30") >= 0 || io.module.ID == "XV308" || io.module.ID == "XV310" || io.module.ID.IndexOf("CL203") >= 0) //xp module
                    addr = 0x80; //128
                else
                    addr = 0x60; //96
                // Request: address, function 01, start address high and low byte, coil count doCh;
                // for netAddress 1, addr 0x60 and doCh 4 it is "01 01 00 60 00 04".
                p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 {4:X2}", io.netAddress, funCode, addr / 256, addr % 256, io.module.doCh);
                byte[] b_cmd = Protocol.ModbusStrToByte(p.cmd);
                byte[] rec = new byte[1024];
                ret = io.doModbusCmd(p, (short)(b_cmd.Length), b_cmd, ref dummy, rec, ref total_rt);
                if (ret == 0)
                {
                    // In a Modbus read-coils reply, bytes 0-2 are address, function and byte
                    // count, so rec[3] is the first data byte, holding up to 8 coils.
                    SA = rec[3]; //1 byte value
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
                byte[] v = new byte[1];
                short  nTmp = io.module.doCh;
                ret = ModFun.modReadCoils(io, ref p, funCode, addr, nTmp, 1, v);
                if (ret == 0)
                {
                    SA = v[0];
                    ret = 0;
                }
            }
            // SafeValue and the description are set even when the read failed; SA then still holds
            // the caller's value.
            io.module.doPattern.SafeValue = SA;
            descr = SA.ToString("X2") + "h";
            io.UpdateDescr(ref io, p.cmdName, descr);
        }

        p.cmdType = CmdDebug.CT_GET;
        p.cmdName = "MF_DO_POWER_ON";
        if (!ModbusTable.GetModbus(io, p, ref funCode, ref addr))
        {
            Document.TLog(io.module.ID, p.cmdName + " not supported");
            funCode = (ushort)0x01;
            if (io.module.ID == "Z2026" || io.module.ID.IndexOf("DL30") >= 0 || io.module.ID.IndexOf("CL203") >= 0) //xp module
                addr = 0xA0; //160
            else
                addr = 0xC0; //192
            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 {4:X2}", io.netAddress, funCode, addr / 256, addr % 256, io.module.doCh);
            byte[] b_cmd = Protocol.ModbusStrToByte(p.cmd);
            byte[] rec = new byte[1024];
            ret = io.doModbusCmd(p, (short)(b_cmd.Length), b_cmd, ref dummy, rec, ref total_rt);
            if (ret == 0)
            {
                PO = rec[3]; //1 byte value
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
            byte[] v = new byte[1];
            ret = ModFun.modReadCoils(io, ref p, funCode, addr, io.module.doCh, 1, v);
            if (ret == 0)
            {
                PO = (ushort)v[0];
                ret = 0;
            }
        }
        // PowerOnValue is likewise set from PO whether or not the read succeeded, and ret reflects
        // only this power-on read.
        io.module.doPattern.PowerOnValue = PO;
        descr = PO.ToString("X2") + "h";
        io.UpdateDescr(ref io, p.cmdName, descr);

        // Until the first update has finished, both values go through SetPower_Safe_AI on a new
        // SET CmdDebug, while needUpdateSetCmd is raised on p around the call; the setter's return
        // code is not used.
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
    }
}
