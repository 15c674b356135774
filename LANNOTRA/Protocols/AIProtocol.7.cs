using System;
namespace LANNOTRA
{
    public static partial class AIProtocol
    {
        /// <summary>
        /// Returns the protocol error code and passes the settings back through the ref parameters;
        /// a setting keeps the caller's value when its read fails or is skipped. HiLo picks the low
        /// or high alarm and also indexes Var.HiLoStr, and on return p holds the debug record of
        /// the last command built.
        /// </summary>
        public static Int16 GetMultiAI_ChAlarmSetting_HiLo(CIO io, ref CmdDebug p, Int16 HiLo, Int16 chIndex, ref float limit, ref Int16 alarmMode, ref Int16 alarmDOCh)
        {
            Int16 lenrec = 0, responseTime = 0, outErrCode = 0;
            int cmdLSB = -1;
            string descr = string.Empty;
            string cmd = string.Empty;
            // Both branches index this with alarmMode to build descriptions, so alarmMode must be
            // 0, 1 or 2 when those lines run or the lookup throws.
            string[] arrAlarm = new string[3] { "Disable", "Momentary", "Latch" };
            p.cmdType = (int)CmdDebug.CmdDebugCmdType.DCON_AIGroup;
            p.cmdName = "CH" + chIndex + "_" + Var.HiLoStr[HiLo] + "ALARM_CONFIG";

            // Protocol 0 or the Default value use DCON, and 1 to 3 use Modbus; any other value
            // leaves the outputs untouched and returns the initial zero code.
            switch (io.useProtocol)
            {
                case (int)Var.P_DCON_Fun.Default:
                case 0:
                    string strPcmd32 = string.Empty, strCmd = string.Empty;
                    // Only the default remote-input module type gets a query; netAddress 1 and
                    // chIndex 3 give @01RLC3 for the low alarm. For any other type p.cmd stays
                    // empty.
                    if (io.module.moduleType == (int)Var.P_RemoteI.Default)
                    {

                        if (HiLo == (int)Var.HiLo.Lo)
                        {
                            strPcmd32 = string.Format("@{0:X2}RLC{1:X1}", io.netAddress, chIndex);
                        }
                        else
                        {
                            strPcmd32 = string.Format("@{0:X2}RHC{1:X1}", io.netAddress, chIndex);
                        }
                    }
                    else
                    {
                    }
                    p.cmd = strPcmd32;

                    // 8K without remote Iniput. Read Alarm setting from OfflineCmdList
                    if (io.hasOfflineCmdList && !io.module.remote8K) 
                    {
                        cmdLSB = -1;
                        cmd = string.Empty;
                        if (HiLo == (Int16)Var.HiLo.Lo) cmd = string.Format("CH{0}_LOW_ALARM", chIndex);
                        else cmd = string.Format("CH{0}_HIGH_ALARM", chIndex);
                        // GetCmd returns the stored text and sets cmdLSB; an empty string or a
                        // negative cmdLSB means the entry is absent, reported as
                        // COMMAND_Not_Supported.
                        string cmdStrRedirect = io.GetCmd(cmd, ref cmdLSB);
                        if (cmdStrRedirect == string.Empty || cmdLSB<0) outErrCode = (Int16)Var.ERROR_CODE.COMMAND_Not_Supported;
                        else
                        {
                            // A stored entry ends with three characters, and the first two are hex
                            // digits. They become the single leading character of the built reply,
                            // and the reply is parsed below only if that character is '!'.
                            string c = System.Convert.ToChar(System.Convert.ToByte(cmdStrRedirect.Substring(cmdStrRedirect.Length - 3, 2), 16)).ToString();

                            string strArgv = string.Empty;
                            // Characters 2-3 name the entry kind: DL/DH is a disabled alarm and
                            // LO/HI an enabled one. A disabled entry gets a fixed argument whose
                            // eighth character '0' lands at reply index 10, so the parser reads
                            // mode 0 and DO channel 0.
                            if (cmdStrRedirect.Substring(2, 2) == "DL" || cmdStrRedirect.Substring(2, 2) == "DH")
                            {
                                if (cmdStrRedirect.Substring(2, 2) == "DL") strArgv = "-010.000O0";
                                else strArgv = "+010.000O0";
                            }
                            else if (cmdStrRedirect.Substring(2, 2) == "LO" || cmdStrRedirect.Substring(2, 2) == "HI")
                            {
                                // An enabled entry holds a 7-char limit at 4-10, "C" and one
                                // channel digit at 11-12, 'M' or 'L' at 13, and the DO channel
                                // digit at 15. M becomes mode 1 and L mode 2. These offsets hold
                                // only for a single-digit chIndex.
                                if (cmdStrRedirect.Substring(13, 1) == "M") strArgv = cmdStrRedirect.Substring(4, 7) + "1O" + cmdStrRedirect.Substring(15, 1);
                                else if (cmdStrRedirect.Substring(13, 1) == "L") strArgv = cmdStrRedirect.Substring(4, 7) + "2O" + cmdStrRedirect.Substring(15, 1);
                            }
                            // The lead character, two hex address digits and the argument put the
                            // limit at index 3, as in a device reply. With address 1, the stored
                            // "40LO+012.50C2MO121F" yields the argument "+012.501O1": limit 12.5,
                            // mode 1, DO channel 1.
                            strCmd = string.Format("{0}{1:X2}{2}", c, io.netAddress, strArgv);
                            outErrCode = (Int16)Var.ERROR_CODE.DCON_No_Error;
                        }
                    }
                    // Online, doDCONCmd sends p.cmd and replaces strCmd and outErrCode with the
                    // real reply and result. Offline, the built reply and the code set above are
                    // used as they stand.
                    if (!io.isOffline)
                    {
                        outErrCode = io.doDCONCmd(p, ref lenrec, p.cmd, ref strCmd, ref responseTime);
                    }
                    if (outErrCode == (Int16)Var.ERROR_CODE.DCON_No_Error)
                    {
                        p.responseTime = responseTime;
                        p.rec = strCmd;
                        // Reply layout: '!', two address digits, a 7-char limit at 3-9, the mode
                        // digit at 10, one separator at 11, and the DO channel digit at 12. An
                        // empty reply or any other first character becomes RESPONSE_ERROR.
                        if (strCmd.Length > 0 && strCmd[0] == '!')
                        {
                            // The limit is parsed with Var.provider rather than the current
                            // culture.
                            limit = System.Convert.ToSingle(strCmd.Substring(3, 7), Var.provider);
                            alarmMode = System.Convert.ToInt16(strCmd.Substring(10, 1));
                            alarmDOCh = System.Convert.ToInt16(strCmd.Substring(12, 1));
                            if (io.hasOfflineCmdList && !io.module.remote8K) 
                            {
                                // 8K without remote Input. Update Alarm setting from OfflineCmdList
                                cmdLSB = -1;
                                cmd = string.Empty;
                                string cmdBin = string.Empty;
                                string strUpdate = string.Empty;
                                // The stored entry is rebuilt from the values just read, in the
                                // layout the code above parses back. Off gives a DL/DH entry with
                                // no limit; Momentary sets the marker "MO" and any other mode "LO"
                                // (latch). Both keep the reply's limit and DO channel digit and
                                // the same three-char tail.
                                if (HiLo == (int)Var.HiLo.Lo) 
                                {
                                    cmd = string.Format("CH{0}_LOW_ALARM", chIndex);
                                    if (alarmMode == (int)Var.Alarm_Mode_Index.Off)
                                    {
                                        cmdBin = "40DL" + "C" + chIndex.ToString() + "21F";
                                    }
                                    else if (alarmMode == (int)Var.Alarm_Mode_Index.Momentary)
                                    {
                                        cmdBin = "40LO" + strCmd.Substring(3, 7) + "C" + chIndex.ToString() + "MO" + strCmd.Substring(12, 1) + "21F";
                                    }
                                    else
                                    {
                                        cmdBin = "40LO" + strCmd.Substring(3, 7) + "C" + chIndex.ToString() + "LO" + strCmd.Substring(12, 1) + "21F";
                                    }
                                    // UpdateCmd stores cmdBin under the entry name; its returned
                                    // string is not used here.
                                    strUpdate = io.UpdateCmd(ref cmdLSB, cmd, cmdBin);
                                }
                                else
                                {
                                    cmd = string.Format("CH{0}_HIGH_ALARM", chIndex);
                                    if (alarmMode == (int)Var.Alarm_Mode_Index.Off)
                                    {
                                        cmdBin = "40DH" + "C" + chIndex.ToString() + "21F";
                                    }
                                    else if (alarmMode == (int)Var.Alarm_Mode_Index.Momentary)
                                    {
                                        cmdBin = "40HI" + strCmd.Substring(3, 7) + "C" + chIndex.ToString() + "MO" + strCmd.Substring(12, 1) + "21F";
                                    }
                                    else
                                    {
                                        cmdBin = "40HI" + strCmd.Substring(3, 7) + "C" + chIndex.ToString() + "LO" + strCmd.Substring(12, 1) + "21F";
                                    }
                                    strUpdate = io.UpdateCmd(ref cmdLSB, cmd, cmdBin);
                                }
                                // The limit is shown in the float's default formatting and the
                                // mode by its arrAlarm name.
                                descr = string.Format("Alarm limit {0}, Alarm Mode {1}, DO Ch {2}", limit, arrAlarm[alarmMode], alarmDOCh);
                                io.UpdateDescr(ref io, cmd, descr);
                            }
                            outErrCode = (Int16)Var.ERROR_CODE.DCON_No_Error;
                        }
                        else outErrCode = (Int16)Var.ERROR_CODE.RESPONSE_ERROR;
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    // The reads run in a fixed order: enable coil, mode coil (only when enabled),
                    // limit register, DO channel register. Each one starts a fresh CmdDebug, so
                    // the caller's p is replaced.
                    Int16 enable = 0;
                    ushort funAddr = 0;
                    ushort funSource = (ushort)Var.Modbus_Function.iRead_Coils;
                    p = new CmdDebug("");
                    p.cmdType = (int)CmdDebug.CmdDebugCmdType.DCON_AIGroup;
                    p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_ENABLE_STATUS";
                    string strNotSupported = string.Empty;
                    
                    // GetModbusCmd looks up the function and address for p.cmdName. When it
                    // returns false, the gap is logged and a raw frame is built from default
                    // addresses; otherwise ModFun issues the read with the address it found.
                    if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref funSource, ref funAddr))
                    {
                        // 找不到替代字串, 使用預設字串
                        strNotSupported = p.cmdName + " not supported";
                        Document.TLog(io.module.ID, strNotSupported);

                        funSource = (ushort)Var.Modbus_Function.iRead_Coils;
                        if (io.module.ID == "Z2026" || io.module.ID == "ZT-2026")
                        {
                            if (HiLo == (int)Var.HiLo.Lo) funAddr = (ushort)(0x0260);
                            else funAddr = (ushort)(0x0240);
                        }
                        else
                        {
                            // For other modules the enable-coil defaults are 0x0148 (low) and
                            // 0x0140 (high); Z2026 and ZT-2026 use 0x0260 and 0x0240.
                            if (HiLo == (int)Var.HiLo.Lo) funAddr = (ushort)(0x0100 * 1 + 0x0040 + 0x0008);
                            else funAddr = (ushort)(0x0100 * 1 + 0x0040 + 0x0000);
                        }

                        // The frame is slave, function, address high, address low and count 1. The
                        // channel is added to the low address byte only in this text, not to
                        // funAddr: 0x0148 with chIndex 3 gives address bytes 01 4B.
                        p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 01", io.netAddress, funSource, (funAddr / 0x100), ((byte)funAddr % 0x100 + (byte)chIndex));
                        byte[] CMD0 = Protocol.ModbusStrToByte(p.cmd);
                        byte[] REC0 = new byte[1024];
                        outErrCode = io.doModbusCmd(p, (Int16)CMD0.Length, CMD0, ref lenrec, REC0, ref responseTime);

                        if (outErrCode == (Int16)Var.ERROR_CODE.MODBUS_No_Error)
                        {
                            // A read-coils reply is slave, function, byte count, then data, so
                            // REC0[3] holds the single coil. enable then indexes Var.checksumStr
                            // below.
                            enable = REC0[3];
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(REC0, lenrec);
                            outErrCode = (Int16)Var.ERROR_CODE.MODBUS_No_Error;
                        }
                        else
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(REC0, lenrec);
                        }
                    }
                    else
                    {
                        byte[] R0 = new byte[1];
                        // One coil is read into R0, and a returned 0 is taken as success.
                        outErrCode = ModFun.modReadCoils(io, ref p, funSource, funAddr, 0x01, 0x01, R0);
                        if (outErrCode == 0)
                        {
                            enable = R0[0];
                            outErrCode = (Int16)Var.ERROR_CODE.MODBUS_No_Error;
                        }
                    }
                    descr = string.Format("{0}", Var.checksumStr[enable]);
                    io.UpdateDescr(ref io, p.cmdName, descr);

                    // A disabled alarm is reported as Off and no mode read is sent.
                    if (enable == (Int16)Var.checksumIndex.Disable) 
                    {
                        alarmMode = (Int16)Var.Alarm_Mode_Index.Off;
                    } 
                    else 
                    {
                        p = new CmdDebug("");
                        p.cmdType = (int)CmdDebug.CmdDebugCmdType.DCON_AIGroup;
                        p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_MODE";
                        if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref funSource, ref funAddr))
                        {
                            // 找不到替代字串, 使用預設字串
                            strNotSupported = p.cmdName + " not supported";
                            Document.TLog(io.module.ID, strNotSupported);

                            // The mode-coil defaults include the channel in funAddr: Z2026/ZT-2026
                            // use 0x02A0/0x0280 plus the channel, other modules 0x0158/0x0150 plus
                            // the channel, so the high alarm of channel 2 reads 0x0152.
                            funSource = (ushort)Var.Modbus_Function.iRead_Coils;
                            if (io.module.ID == "Z2026" || io.module.ID == "ZT-2026")
                            {
                                if (HiLo == (int)Var.HiLo.Lo) funAddr = (ushort)(0x02A0 + chIndex);
                                else funAddr = (ushort)(0x0280 + chIndex);
                            }
                            else
                            {
                                if (HiLo == (int)Var.HiLo.Lo) funAddr = (ushort)(0x0100 * 1 + 0x0058 + chIndex);
                                else funAddr = (ushort)(0x0100 * 1 + 0x0050 + chIndex);
                            }

                            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 01", io.netAddress, funSource, (funAddr / 0x100), (byte)funAddr % 0x100);
                            byte[] CMD0 = Protocol.ModbusStrToByte(p.cmd);
                            byte[] REC0 = new byte[1024];
                            outErrCode = io.doModbusCmd(p, (Int16)CMD0.Length, CMD0, ref lenrec, REC0, ref responseTime);

                            if (outErrCode == (Int16)Var.ERROR_CODE.MODBUS_No_Error)
                            {
                                // Coil 0 maps to mode 1 (Momentary) and coil 1 to mode 2 (Latch),
                                // which matches the arrAlarm indexes.
                                alarmMode = (Int16)(REC0[3] + 1);
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(REC0, lenrec);
                                outErrCode = (Int16)Var.ERROR_CODE.MODBUS_No_Error;
                            }
                            else
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(REC0, lenrec);
                            }
                        }
                        else
                        {
                            byte[] R0 = new byte[1];
                            outErrCode = ModFun.modReadCoils(io, ref p, funSource, funAddr, 0x01, 0x01, R0);

                            if (outErrCode == 0)
                            {
                                alarmMode = (Int16)(R0[0] + 1);
                                outErrCode = (Int16)Var.ERROR_CODE.MODBUS_No_Error;
                            }
                        }
                    }
                    descr = string.Format("{0}", arrAlarm[alarmMode]);
                    io.UpdateDescr(ref io, p.cmdName, descr);

                    p = new CmdDebug("");
                    p.cmdType = (int)CmdDebug.CmdDebugCmdType.DCON_AIGroup;
                    p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
                    if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref funSource, ref funAddr))
                    {
                        // 找不到替代字串, 使用預設字串
                        strNotSupported = p.cmdName + " not supported";
                        Document.TLog(io.module.ID, strNotSupported);

                        // The limit defaults are holding registers: 0x0260/0x0240 plus the channel
                        // for Z2026/ZT-2026, otherwise 0x00E8/0x00E0 plus the channel.
                        funSource = (ushort)Var.Modbus_Function.iRead_Holding_Registers;
                        if (io.module.ID == "Z2026" || io.module.ID == "ZT-2026")
                        {
                            if (HiLo == (int)Var.HiLo.Lo) funAddr = (ushort)(0x0260 + chIndex);
                            else funAddr = (ushort)(0x0240 + chIndex);
                        }
                        else
                        {
                            if (HiLo == (int)Var.HiLo.Lo) funAddr = (ushort)(0x00E8 + chIndex);
                            else funAddr = (ushort)(0x00E0 + chIndex);
                        }
                        p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 01", io.netAddress, funSource, funAddr / 0x100, funAddr % 0x100);
                        byte[] CMD0 = Protocol.ModbusStrToByte(p.cmd);
                        byte[] REC0 = new byte[1024];
                        outErrCode = io.doModbusCmd(p, (Int16)CMD0.Length, CMD0, ref lenrec, REC0, ref responseTime);
                        if (outErrCode == (Int16)Var.ERROR_CODE.MODBUS_No_Error)
                        {
                            // The register bytes follow slave, function and byte count, high byte
                            // first. The cast to short makes the raw value signed with no scaling,
                            // so 0xFF 0x9C gives -100.
                            limit = (short)(REC0[3] * 0x100 + REC0[4]);
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(REC0, lenrec);
                            outErrCode = (Int16)Var.ERROR_CODE.MODBUS_No_Error;
                        }
                        else
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(REC0, lenrec);
                        }
                    }
                    else
                    {
                        ushort regValue = 0;
                        outErrCode = ModFun.modReadInt(io, ref p, funSource, funAddr, ref regValue);
                        if (outErrCode == 0)
                        {
                            // This cast reinterprets the register as signed in the same way: a
                            // regValue of 65436 gives -100.
                            limit = (Int16)regValue;
                        }
                    }
                    descr = string.Format("{0}", limit);
                    io.UpdateDescr(ref io, p.cmdName, descr);

                    p = new CmdDebug("");
                    p.cmdType = (int)CmdDebug.CmdDebugCmdType.DCON_AIGroup;
                    p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_DOCH";
                    if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref funSource, ref funAddr))
                    {
                        // 找不到替代字串, 使用預設字串
                        strNotSupported = p.cmdName + " not supported";
                        Document.TLog(io.module.ID, strNotSupported);

                        funSource = (ushort)Var.Modbus_Function.iRead_Holding_Registers;
                        // The DO-channel defaults do not depend on module ID: 0x0148/0x0140 plus
                        // the channel.
                        if (HiLo == (int)Var.HiLo.Lo) funAddr = (ushort)(0x0148 + chIndex); 
                        else funAddr = (ushort)(0x0140 + chIndex); 

                        p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 01", io.netAddress, funSource, funAddr / 0x100, funAddr % 0x100);
                        byte[] CMD0 = Protocol.ModbusStrToByte(p.cmd);
                        byte[] REC0 = new byte[1024];
                        outErrCode = io.doModbusCmd(p, (Int16)CMD0.Length, CMD0, ref lenrec, REC0, ref responseTime);
                        if (outErrCode == (Int16)Var.ERROR_CODE.MODBUS_No_Error)
                        {
                            // Only the low register byte is kept here, so a register above 255
                            // loses its high byte; the ModFun path keeps all 16 bits through the
                            // cast.
                            alarmDOCh = REC0[4];
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(REC0, lenrec);
                            outErrCode = (Int16)Var.ERROR_CODE.MODBUS_No_Error;
                        }
                        else
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(REC0, lenrec);
                        }
                    }
                    else
                    {
                        ushort regValue = 0;
                        outErrCode = ModFun.modReadInt(io, ref p, funSource, funAddr, ref regValue);
                        if (outErrCode == 0)
                        {
                            alarmDOCh = (Int16)regValue;
                        }
                    }
                    descr = string.Format("{0}", alarmDOCh);
                    io.UpdateDescr(ref io, p.cmdName, descr);
                    break;
                default:
                    break;
            }
            // In the Modbus branch this is the code of the last read only; an earlier failed read
            // shows only as an unchanged output.
            return outErrCode;
        }
    }
}
