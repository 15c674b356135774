// AIProtocol: the PIR sensor members (enabled sensors, buzzer/relay trigger options) that only
// AIProtocol.5.2.cs and AIProtocol.6.2.cs held (part 058's frmPIR234 calls them); those files
// stay out of the build. The error names of 5.2.cs are the codes the built members return.
using System;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {
/// <summary>
/// Writes the PIR-enabled option to the module over the path io.useProtocol selects and returns 0
/// on success or a numeric error code; p collects the command, reply and response time.
/// </summary>
public static short SetPIR_SensorEnabled(CIO io, ref CmdDebug p, short option)
{
    short    dummy = 0;
    short    total_rt = 0;
    short    ret = 0;
    p.cmdType = CmdDebug.CT_SET;
    int    nCmdIdx = -1;
    string strTmp = string.Empty;
    string  descr =  string.Empty;

    p.cmdType = CmdDebug.CT_SET;
    p.cmdName = "PIR_SENSOR_ENABLED";

    // Values -1 and 0 use the ASCII command path, 1 to 3 use Modbus, and any other value returns
    // 13 without contacting the module.
    switch (io.useProtocol)
    {
        case -1:
        case 0: //i7000
            // Only ModuleType.XN builds and sends a command; for other module types on this path
            // the switch reaches break and 0 is returned.
            if (io.module.moduleType == (short)Var.ModuleType.XN)//7000
            {
                string cmd_get = string.Empty;
                string  response =  string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)//7000
                {
                    // With netAddress 1 and option 3 this yields "$01503": '$', two hex address
                    // digits, command digit 5, then the option as two hex digits.
                    cmd_get = string.Format("${0:X2}5{1:X2}", io.netAddress, option);
                }
                p.cmd = cmd_get;
                // With an offline command list the command is recorded there. The first argument
                // is the hex code of the leading character ('$' gives "24"), and Substring(3)
                // drops '$' and the address, so "$01503" is stored as "24" plus "503".
                if ((io.hasOfflineCmdList) && (!io.module.remote8K))
                {
                    nCmdIdx = -1;
                    string  hexAddr = cmd_get.Substring(3);
                    descr = string.Format("PIR_SENSOR_ENABLED");
                    io.SetCmd(ref nCmdIdx, string.Format("{0:X2}", Convert.ToByte(cmd_get[0])), descr, hexAddr, ref response);
                    // A negative index means SetCmd did not record the command; 15 survives only
                    // when offline, because an online send below overwrites ret.
                    if (nCmdIdx < 0)
                        ret = 15;
                    else
                        ret = 0;
                }

                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref dummy, cmd_get, ref response, ref total_rt);
                }

                // A reply counts as success only if it starts with '!'; any other reply returns
                // 12. When offline, response is whatever SetCmd left in it. On a nonzero code the
                // thread pauses 300 ms before returning.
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
                else
                    System.Threading.Thread.Sleep(300);
                return ret;
            }
            break;
        case 1:
        case 2:
        case 3:  //8000 modue
            // These defaults are used when the Modbus table has no entry for PIR_SENSOR_ENABLED;
            // GetModbus may replace both through its ref parameters.
            ushort  funCode = 5;
            ushort  addr = 276;
            ushort[] buf = new ushort[14];
            string cmd = string.Empty;
            // A failed lookup is only logged, and the write still goes to the default addr 276.
            if (!ModbusTable.GetModbus(io, p, ref funCode, ref addr))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
            }
            // The option is written as one integer at addr; funCode is not passed, so the table's
            // function code plays no part in this write.
            ret = ModFun.modWriteInt(io, ref p, addr, option);
            if (ret == 0)
            {
                ret = 0;
            }
            break;
        default:
            ret = 13;
            break;
    }//switch
    return ret;
}//SetPIR_SensorEnabled

/// <summary>
/// Reads the PIR-enabled value into option. The ASCII path also refreshes the offline command and
/// the description; the Modbus path updates the description and, until the first update has
/// finished, pushes the value back through SetPIR_SensorEnabled.
/// </summary>
public static short GetPIR_SensorEnabled(CIO io, ref CmdDebug p, ref short option)
{
    short    dummy = 0;
    short    total_rt = 0;
    short    ret = 0;
    int  nCmdIdx = -1;
    string strTmp = string.Empty;
    string  descr =  string.Empty;

    p.cmdType = CmdDebug.CT_GET;
    p.cmdName = "PIR_SENSOR_ENABLED";


    // useProtocol below 1 takes the ASCII path; every other value, including unknown ones, goes to
    // Modbus.
    if (io.useProtocol < 1)
    {
        string cmd_get = string.Empty;
        string  response =  string.Empty;
        if (io.module.moduleType == (short)Var.ModuleType.XN)//7000
        {
            // For netAddress 1 this is "$016"; for module types other than XN the command stays
            // empty.
            cmd_get = string.Format("${0:X2}6", io.netAddress);
        }

        p.cmd = cmd_get;
        // With an offline list, a reply is rebuilt from the stored command so the parsing below
        // works without a device.
        if ((io.hasOfflineCmdList) && (!io.module.remote8K))
        {
            nCmdIdx = -1;
            descr = io.GetCmd("PIR_SENSOR_ENABLED", ref nCmdIdx);
            if ((descr == string.Empty) || (nCmdIdx < 0))
                ret = 15;
            else
            {

                // Worked example with a stored string of the form saved below, "2450321F": the two
                // characters before the last one, "21", parse to 0x21, which is '!'; Substring(3,
                // 2) gives "03"; response becomes "!0103" for netAddress 1.
                string  strDelim = Convert.ToChar(Convert.ToByte(descr.Substring(descr.Length - 3, 2), 16)).ToString();
                string  strAddr = descr.Substring(3, 2); //get 1 byte
                response = string.Format("{0}{1:X2}{2}", strDelim, io.netAddress, strAddr);
                ret = 0;
            }
        }

        // Offline, ret and response stay as the offline list left them; online, the device reply
        // replaces both.
        if (io.isOffline)
        {
        }
        else
        {
            ret = io.doDCONCmd(p, ref dummy, cmd_get, ref response, ref total_rt);
        }

        if (ret == 0)
        {
            p.responseTime = total_rt;
            p.rec = response;
            if (response[0] == '!')
            {
                // The two characters after '!' and the address are the value, so "!0103" gives
                // option 3.
                option = Convert.ToByte(response.Substring(3, 2), 16);
                nCmdIdx = -1;
                string  hexAddr = response.Substring(3);
                // The reply data is saved in set-command form: "245" + "03" + "21F" = "2450321F",
                // the same shape the offline branch above decodes, where "24" is the hex code of
                // '$' and "21" that of '!'.
                descr = "245" + hexAddr + "21F";

                string  newCommand = io.UpdateCmd(ref nCmdIdx, "PIR_SENSOR_ENABLED", descr);
                // The description shows the value followed by "[h]", e.g. "03[h]".
                descr = hexAddr + "[h]";
                io.UpdateDescr(ref io, "PIR_SENSOR_ENABLED", descr);
                ret = 0;
            }
            else
                ret = 12;

        }
    }
    else
    {
        // Defaults for an absent table entry; funCode is handed to modReadInt as its function or
        // table argument.
        ushort  funCode = 0x03;
        ushort  addr = 489;
        strTmp =  string.Empty;
        // Without a table entry, nothing is read and an error is returned, so the caller's value
        // is neither shown nor pushed.
        if (!ModbusTable.GetModbus(io, p, ref funCode, ref addr))
        {
            Document.TLog(io.module.ID, p.cmdName + " not supported");
            return 15;
        }
        else
        {
            ushort nTmp = 0;
            ret = ModFun.modReadInt(io, ref p, funCode, addr, ref nTmp);
            // On a failed read option keeps the caller's value, and that value is still written
            // into the description below.
            if (ret == 0)
            {
                option = (short)(nTmp);
                ret = 0;
            }
        }
        // X2 formats the short in hex, so option 10 shows as "0A[h]".
        descr = option.ToString("X2") + "[h]";
        io.UpdateDescr(ref io, p.cmdName, descr);
        // Until the first update has finished, the value just read goes through
        // SetPIR_SensorEnabled on a new SET CmdDebug with needUpdateSetCmd raised; the setter's
        // return code is not used.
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


/// <summary>
/// Packs the buzzer flag and two relay trigger modes into one option byte on the ASCII path, or
/// writes them as three separate Modbus values.
/// </summary>
public static short SetPIR_OutputTrigOption(CIO io, ref CmdDebug p, short buzzerEn, short relay0, short relay1)
{
    short    dummy = 0;
    short    total_rt = 0;
    short    ret = 0;

    p.cmdType = CmdDebug.CT_SET;
    int    nCmdIdx = -1;
    string strTmp = string.Empty;
    string  descr =  string.Empty;

    p.cmdType = CmdDebug.CT_SET;
    p.cmdName = "PIR_OUTPUT_OPTION";

    short  Opt = (short)(0);
    switch (io.useProtocol)
    {
        case -1:
        case 0: //i7000
            if (io.module.moduleType == (short)Var.ModuleType.XN)//7000
            {
                // Bit layout: entry 0 is the buzzer, entries 1-2 hold relay0 and entries 3-4
                // relay1, each relay mode as two bits with the lower bit first; entries 5-7 stay
                // 0.
                byte[] bits = new byte[8];
                bits[0] = (byte)buzzerEn;
                // relay0 2 sets entries 1=0 and 2=1; a value outside 0..3 matches no branch and
                // leaves both entries 0, the same as mode 0.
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
                // With buzzer 1, relay0 2 and relay1 3 the entries are 1,0,1,1,1, which
                // GetPIR_OutputTrigOption decodes back with bData[1] + bData[2] * 2 and bData[3] +
                // bData[4] * 2.
                Opt = (short) Var.BitToLong(bits, 8);
                string cmd_get = string.Empty;
                string  response =  string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)//7000
                {
                    // For netAddress 1 the command is "$01LC9C0" followed by Opt in two hex
                    // digits.
                    cmd_get = string.Format("${0:X2}LC9C0{1:X2}", io.netAddress, Opt);
                }
                p.cmd = cmd_get;
                // As in SetPIR_SensorEnabled, the command is stored as "24" plus everything from
                // "LC9C0" on.
                if ((io.hasOfflineCmdList) && (!io.module.remote8K))
                {
                    nCmdIdx = -1;
                    string  hexAddr = cmd_get.Substring(3);
                    descr = string.Format("PIR_OUTPUT_OPTION");
                    io.SetCmd(ref nCmdIdx, string.Format("{0:X2}", Convert.ToByte(cmd_get[0])), descr, hexAddr, ref response);
                    if (nCmdIdx < 0)
                        ret = 15;
                    else
                        ret = 0;
                }

                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref dummy, cmd_get, ref response, ref total_rt);
                }

                // Same reply handling as SetPIR_SensorEnabled: '!' means success, other replies
                // give 12, and a nonzero code pauses 300 ms.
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
                else
                    System.Threading.Thread.Sleep(300);
                return ret;
            }
            break;
        case 1:
        case 2:
        case 3: //8000 module
            {
                ushort  funCode = 5;
                ushort  addr = 278;
                string cmd = string.Empty;
                //BUZZER_MODE
                p.cmdName = "PIR_BUZZER_MODE";
                // Each of the three settings has its own table entry, looked up by the cmdName set
                // just before it. If the buzzer lookup fails, the default addr 278 is used; if a
                // relay lookup fails, that relay's write is skipped.
                if (!ModbusTable.GetModbus(io, p, ref funCode, ref addr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }
                // buzzerEn 0 writes the coil off; any other value writes it on.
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
                if (!ModbusTable.GetModbus(io, p, ref funCode, ref addr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }
                else
                    ret = ModFun.modWriteInt(io, ref p, addr, relay0);
                //DO_1_TRIGGER
                p.cmdName = "PIR_DO_1_OPTION";
                if (!ModbusTable.GetModbus(io, p, ref funCode, ref addr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }
                else
                    ret = ModFun.modWriteInt(io, ref p, addr, relay1);

                // ret holds the code of the last write that ran: relay1's if its lookup succeeded,
                // else relay0's, else the buzzer's.
                if (ret == 0)
                {
                    ret = 0;
                }
            }
            break;
        default:
            ret = 13;
            break;
    }//switch
    return ret;
}//SetPIR_OutputTrigOption

        /// <summary>
        /// 分别取得 Buzzer, Relay0, Relay1 的输出选项设定
        /// 输出选项, 有 by Command, by PIR, by Temperature Alarm, by Command or PIR
        /// 2006/7/24
        /// </summary>
        /// <param name="io"> connect type </param>
        /// <param name="p"> for debug used </param>
        /// <param name="buzzerEn">
        /// Disable Buzzer
        /// Enable Buzzer
        ///  </param>
        /// <param name="relay0"> 
        ///    0 By Command
        ///    1 By PIR
        ///    2 By Temperature Alarm
        ///    3 By Command or PIR
        /// </param>
        /// <param name="relay1"> 
        ///    0 By Command
        ///    1 By PIR
        ///    2 By Temperature Alarm
        ///    3 By Command or PIR
        /// </param>
        /// <returns></returns>
        public static short GetPIR_OutputTrigOption(CIO io, ref CmdDebug p, ref short buzzerEn, ref short relay0, ref short relay1)
        {
            short retFltConnection = 0;
            short responseTime = 0;
            short cmdRet = 0;
            int iCmdIndex = -1;

            string rec = string.Empty;
            string offCmd = string.Empty;
            // Description texts indexed by the decoded values, so buzzerEn must be 0 or 1 and each
            // relay mode 0 to 3.
            string[] buzzerMode = new string[] { "Disabled", "Enabled" };
            string[] relayMode = new string[] { "By Command", "By PIR", "By Temperature Alarm", "By Command or PIR" };

            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "PIR_OUTPUT_OPTION";
            short outOption = 0;


            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string sn = string.Empty;

                #region nPIRAC command
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    cmd = String.Format("${0:X2}LCAC0", io.netAddress);

                }
                p.cmd = cmd;
                // When offline nothing is sent, cmdRet stays 0 and rec stays empty, so the
                // reply is not parsed below.
                if (!io.isOffline)
                {
                    cmdRet = io.doDCONCmd(p, ref retFltConnection, p.cmd, ref rec, ref responseTime);
                }

                #endregion

                #region *** nPIRAC response ***
                if (cmdRet == 0 && !io.isOffline)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        // For a reply "!011D", Substring(3, 2) = "1D" gives outOption 29.
                        outOption = System.Convert.ToByte(rec.Substring(3, 2), 16);
                        iCmdIndex = -1;
                        sn = rec.Substring(3);
                        // The reply data is saved as "24LCAC0" + data + "21F" under
                        // PIR_OUTPUT_OPTION.
                        offCmd = "24LCAC0" + sn + "21F";
                        string s = io.UpdateCmd(ref iCmdIndex, "PIR_OUTPUT_OPTION", offCmd);

                        byte[] bData = new byte[8];
                        // If entry 0 is the lowest bit, 29 (binary 11101) gives buzzer 1, relay0 0
                        // + 1 * 2 = 2 and relay1 1 + 1 * 2 = 3.
                        Var.toBinary((ushort)outOption, 8, bData);
                        buzzerEn = bData[0];
                        relay0 = (short)(bData[1] + bData[2] * 2);
                        relay1 = (short)(bData[3] + bData[4] * 2);
                        // As long as toBinary gives 0 or 1 per entry, each decoded value fits
                        // within the two- and four-entry text arrays.
                        string res = string.Format("Buzzer [{0}], Relay0 Output [{1}], Relay1 Output [{2}] ", buzzerMode[buzzerEn], relayMode[relay0], relayMode[relay1]);
                        io.UpdateDescr(ref io, "PIR_OUTPUT_OPTION", res);

                        cmdRet = 0;
                    }
                    else cmdRet = 12;
                }

                #endregion
            }
            else
            {
                // Three reads follow, each looked up by its own cmdName, with 278, 521 and 522 as
                // the addresses used when the table has no entry; mbTable is shared and may be
                // changed by each lookup.
                ushort mbTable = 1;
                byte[] bData = new byte[8];
                ushort wAddr = (ushort)outOption;
                //PIR_BUZZER_MODE
                Var.toBinary(wAddr, 8, bData);

                #region read buzzerEn
                ushort modAddr = 278;

                byte[] bBuf = new byte[1];

                modAddr = 278;
                p.cmdName = "PIR_BUZZER_MODE";
                if (!ModbusTable.GetModbus(io, p, ref mbTable, ref modAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }

                cmdRet = ModFun.modReadCoils(io, ref p, mbTable, modAddr, 1, 1, bBuf);
                // buzzerEn is taken from bBuf[0] even when the read fails.
                buzzerEn = bBuf[0];
                #endregion

                string res = buzzerMode[buzzerEn];
                io.UpdateDescr(ref io, p.cmdName, res);

                #region read PIR_OUTPUT_OPTION
                modAddr = 521;

                ushort bLBuf = 0;

                modAddr = 521;
                p.cmdName = "PIR_DO_0_OPTION";
                if (!ModbusTable.GetModbus(io, p, ref mbTable, ref modAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported"); ;
                }

                cmdRet = ModFun.modReadInt(io, ref p, mbTable, modAddr, ref bLBuf);
                // On failure relay0 keeps the caller's value, and relayMode is still indexed with
                // it just below.
                if (cmdRet == 0) relay0 = (short)bLBuf;// Y            
                    #endregion
                res = relayMode[relay0];
                io.UpdateDescr(ref io, p.cmdName, res);

                #region read PIR_OUTPUT_OPTION
                modAddr = 522;

                bLBuf = 0;

                modAddr = 522;
                p.cmdName = "PIR_DO_1_OPTION";
                if (!ModbusTable.GetModbus(io, p, ref mbTable, ref modAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported"); ;
                }

                // cmdRet is overwritten by each read, so the returned code reflects only the
                // relay1 read.
                cmdRet = ModFun.modReadInt(io, ref p, mbTable, modAddr, ref bLBuf);
                if (cmdRet == 0) relay1 = (short)bLBuf;// Y            
                    #endregion
                res = relayMode[relay1];
                io.UpdateDescr(ref io, p.cmdName, res);

                // As in GetPIR_SensorEnabled, the three values read go through
                // SetPIR_OutputTrigOption on a new SET CmdDebug with needUpdateSetCmd raised.
                if (!io.hasFinishFirstUpdate)
                {
                    CmdDebug cmd = new CmdDebug("SET");
                    cmd.needUpdateSetCmd = true;
                    SetPIR_OutputTrigOption(io, ref cmd, buzzerEn, relay0, relay1);
                    cmd.needUpdateSetCmd = false;
                }

            }

            return cmdRet;

        }
    }
}
