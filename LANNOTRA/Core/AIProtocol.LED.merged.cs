// AIProtocol: the LED display members (mode, data) that only the files left out of the build held;
// GetLEDData, SetLEDMode and GetLEDMode from AIProtocol.15.cs, SetLEDData from AIProtocol.16.cs.
using System;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {
        /// <summary>
        /// Reads the module's LED data into ledStr and returns an error code. On the DCON path only
        /// an XN module whose ID is exactly "7088D" gets a request, and any other ID returns
        /// CmdError. A module of another type falls through with ret still 0 and ledStr untouched.
        /// On the Modbus path ledStr is also an input: its dot is removed before the read, and that
        /// value is kept if the register cannot be read. Unsupported protocols return CmdError.
        /// </summary>
        public static short GetLEDData(CIO io, ref CmdDebug p, ref string ledStr)
        {
            short returnValue = 0;
            short responseTime = 0;
            short ret = 0;

            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "LED_DATA";
            
            switch (io.useProtocol)
            {   
                case CIO.UNKNOWN:
                case CIO.DCON:
                    {
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            string cmd = string.Empty;
                            string res = string.Empty;

                            // $AA9
                            if (io.module.moduleType == (short)Var.ModuleType.XN)
                            {
                                if (io.module.ID == "7088D")
                                {
                                    // The address is written as two uppercase hex digits, so
                                    // netAddress 1 gives "$019" and netAddress 26 gives "$1A9".
                                    cmd = String.Format("${0:X2}9", io.netAddress);
                                }
                                else
                                {
                                    return (short)ErrorCode.CmdError;
                                }
                            }
                            else
                            {
                                return (short)ErrorCode.CmdError;
                            }
                            p.cmd = cmd;
                            // Offline there is no exchange. The canned reply "!01" passes the '!'
                            // check below and leaves ledStr empty, since nothing follows its first
                            // three characters.
                            if (io.isOffline)
                            {
                                res = "!01";
                                ret = (short)ErrorCode.NoError;
                            }
                            else
                            {
                                // doDCONCmd fills res and responseTime by ref, and its return
                                // value replaces ret.
                                ret = io.doDCONCmd(p, ref returnValue, cmd, ref res, ref responseTime);
                            }

                            if (ret == (short)ErrorCode.NoError)
                            {
                                p.responseTime = responseTime;
                                p.rec = res;

                                // A reply is accepted only when it starts with '!'. Otherwise
                                // ResultStrCheckError is returned and ledStr keeps its old value,
                                // while p.rec still records the raw reply.
                                if (res[0] != '!')
                                {
                                    ret = (short)ErrorCode.ResultStrCheckError;
                                }
                                else
                                {
                                    // The first three characters, '!' and the two address digits,
                                    // are dropped, so "!0112345" yields "12345".
                                    ledStr = res.Substring(3);
                                }
                            }
                        }
                    }
                    break;
                case CIO.MODBUSRTUCRC:
                case CIO.MODBUSRTU:
                case CIO.MODBUSASCII:
                    {
                        #region Call Modbus cmd
                        // Read LED Data
                        // Modbus : {01 03 01 EF 00 01}
                        ushort funcCode = 0x06;
                        // funcCode and addr are defaults that GetModbus may replace by ref from
                        // the module's table. Only addr is used afterwards, because the read below
                        // always uses function 0x03.
                        ushort addr = 0x01ef;// 495;
                        string tmp;
                        string[] values;

                        tmp = String.Empty;
                        // Only the first two pieces are joined, so "12.34" becomes "1234" and
                        // "1.2.3" becomes "12". A string without a dot is unchanged.
                        values = ledStr.Split('.');
                        if (values.Length > 1)
                            ledStr = values[0] + values[1];

                        ushort val = 0;
                        // A missing table entry is only logged. ret stays 0 and ledStr keeps the
                        // dot-stripped input, which still reaches the description update and the
                        // first-update write below.
                        if (!ModbusTable.GetModbus(io, ref p, ref funcCode, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }
                        else
                        {
                            // 0x03 is the standard Modbus read-holding-registers function, so one
                            // 16-bit register at addr is read into val.
                            ret = ModFun.modReadInt(io, ref p, 0x03, addr, ref val);
                            // Pads to five digits: 42 becomes "00042", and every 16-bit value
                            // fits. A failed read leaves ledStr as it was.
                            if (ret == (short)ErrorCode.NoError)
                                ledStr = val.ToString("00000");
                        }
                        #endregion

                        // The description is stored under the SET_LED_DATA key, not LED_DATA,
                        // whatever the outcome of the read.
                        io.UpdateDescr(ref io, "SET_LED_DATA", ledStr);
                        // Until the first update has finished, the value just read is written back
                        // through SetLEDData. The nested call gets its own CmdDebug, so p keeps
                        // this read's command and reply. p.needUpdateSetCmd is true only for the
                        // length of that call.
                        if (!io.hasFinishFirstUpdate)
                        {
                            p.needUpdateSetCmd = true;
                            CmdDebug cmd = new CmdDebug("SET");
                            SetLEDData(io, ref cmd, ledStr);
                            p.needUpdateSetCmd = false;
                        }

                    }
                    break;
                default:
                    ret = (short)ErrorCode.CmdError;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Sets the LED display mode. The DCON path sends one "$AA8" command with the mode in hex
        /// and ignores ledFormat. The Modbus path uses ledFormat only when function 0x46 is chosen,
        /// either by the table or, when there is no table entry, by an ID containing "7033".
        /// </summary>
        public static short SetLEDMode(CIO io, ref CmdDebug p, short ledMode, short ledFormat)
        {
            short returnValue = 0;
            short responseTime = 0;
            short ret = 0;
            string cmd = string.Empty;
            string rec = string.Empty;

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "LED_MODE";

            switch (io.useProtocol)
            {
                case CIO.UNKNOWN:
                case CIO.DCON:
                    {
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            int pos;

                            // $0081 (CA)
                            // From offline List Module ID + SET_LED_MODE + @10
                            if (io.module.moduleType == (short)Var.ModuleType.XN)
                            {
                                // {1:X1} writes the mode as hex with at least one digit, so
                                // netAddress 1 and ledMode 10 give "$018A".
                                cmd = String.Format("${0:X2}8{1:X1}", io.netAddress, ledMode);
                            }
                            p.cmd = cmd;

                            // With an offline command list the command is also stored. para is
                            // everything after "$AA", so "$018A" stores "8A", and the "24" passed
                            // alongside is '$' written as two hex digits. SetCmd fills rec by ref,
                            // and a negative pos yields 15.
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                pos = -1;
                                string para = cmd.Substring(3);
                                io.SetCmd(ref pos, String.Format("{0:X2}", Convert.ToByte(cmd[0])), "SET_LED_MODE", para, ref rec);
                                if (pos < 0)
                                {
                                    ret = 15;
                                }
                                else
                                {
                                    ret = (short)ErrorCode.NoError;
                                }
                            }
                            // When online, the real exchange runs even after a stored entry, and
                            // its result replaces ret, so a failed store does not decide the
                            // outcome for a live module.
                            if (!io.isOffline)
                            {
                                ret = io.doDCONCmd(p, ref returnValue, p.cmd, ref rec, ref responseTime);
                            }

                            if (ret == (short)ErrorCode.NoError)
                            {
                                p.responseTime = responseTime;
                                p.rec = rec;
                                // The reply is checked only for a leading '!'; the mode is not
                                // read back from it.
                                if (rec[0] != '!')
                                {
                                    ret = (short)ErrorCode.ResultStrCheckError;
                                }
                            }
                        }
                    }
                    break;
                case CIO.MODBUSRTUCRC:
                case CIO.MODBUSRTU:
                case CIO.MODBUSASCII:
                    {
                        #region Call Modbus cmd
                        // Set LED Mode (Write Value)
                        // Modbus : {01 06 01 EE 00 ?}
                        ushort funcCode = 0x06;     //Holding register
                        // Register 0x01EE holds the mode, one below the LED data register 0x01EF
                        // that the data methods use.
                        ushort addr = 0x1ee; // 494;
                        string val;

                        val = String.Empty;
                        if (!ModbusTable.GetModbus(io, ref p, ref funcCode, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");

                            // Without a table entry the frame is built by hand. For netAddress 1
                            // and mode 2 the plain write is "01 06 01 EE 00 02", with the mode as
                            // the low byte. An ID containing "7033" with mode 2 and format 3 gets
                            // "01 46 32 02 03" instead.
                            if (io.module.ID.IndexOf("7033") >= 0)
                            {
                                funcCode = 0x46;
                                p.cmd = String.Format("{0:X2} {1:X2} 32 {2:X2} {3:X2}", io.netAddress, funcCode, ledMode, ledFormat);
                            }
                            else
                            {
                                funcCode = 0x06;
                                p.cmd = String.Format("{0:X2} {1:X2} 01 EE 00 {2:X2}", io.netAddress, funcCode, ledMode);
                            }

                            byte[] bCmd = new byte[1024];
                            byte[] bResp = new byte[1024];

                            // The 1024-byte array allocated above is replaced by the converted
                            // frame, so bCmd.Length is the exact frame size. bResp keeps its 1024
                            // bytes, and returnValue reports how many were received.
                            bCmd = Protocol.ModbusStrToByte(p.cmd);
                            ret = io.doModbusCmd(p, (short)bCmd.Length, bCmd, ref returnValue, bResp, ref responseTime);

                            // Both branches record the timing and the received bytes as text; only
                            // ret differs, holding the transfer's error code on failure.
                            if (ret == (short)ErrorCode.NoError)
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(bResp, returnValue);
                                ret = (short)ErrorCode.NoError;
                            }
                            else
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(bResp, returnValue);
                            }
                        }
                        else
                        {
                            // A table entry that selects 0x46 gets the same hand-built frame as
                            // the fallback. Any other table function code is not used, since
                            // modWriteInt only receives the table's addr and ledMode.
                            if (funcCode == 0x46)
                            {
                                p.cmd = String.Format("{0:X2} {1:X2} 32 {2:X2} {3:X2}", io.netAddress, funcCode, ledMode, ledFormat);
                                byte[] bCmd = new byte[1024];
                                byte[] bResp = new byte[1024];

                                bCmd = Protocol.ModbusStrToByte(p.cmd);
                                ret = io.doModbusCmd(p, (short)bCmd.Length, bCmd, ref returnValue, bResp, ref responseTime);

                                if (ret == (short)ErrorCode.NoError)
                                {
                                    p.responseTime = responseTime;
                                    p.rec = Protocol.ModbusByteToStr(bResp, returnValue);
                                    ret = (short)ErrorCode.NoError;
                                }
                                else
                                {
                                    p.responseTime = responseTime;
                                    p.rec = Protocol.ModbusByteToStr(bResp, returnValue);
                                }

                            }
                            else
                            {
                                ret = ModFun.modWriteInt(io, ref p, addr, ledMode);
                            }
                        }
                        #endregion
                    }
                    break;
                default:
                    ret = (short)ErrorCode.CmdError;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Reads the LED mode, and on the 0x46 route also the format, into the ref arguments; on
        /// failure they keep the caller's values. The Modbus path is taken for any useProtocol at
        /// or above MODBUSRTUCRC, and every other value goes the DCON way.
        /// </summary>
        public static short GetLEDMode(CIO io, ref CmdDebug p, ref short ledMode, ref short ledFormat)
        {
            short returnValue = 0;
            short responseTime = 0;
            short ret = 0;
            int pos = -1;
            string para = String.Empty;
            string outCmd = String.Empty;

            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "LED_MODE";
            if (io.useProtocol >= CIO.MODBUSRTUCRC)// Modbus
            {
                #region Call Modbus cmd
                // Get LED Mode (Read Config Value))

                ushort funcCode = 0x03;     //Holding register
                ushort addr = 0x1ee;// 494;
                string val;

                val = String.Empty;
                // Without a table entry only the raw exchange happens. The description update and
                // the first-update write-back below run only when the table has an entry.
                if (!ModbusTable.GetModbus(io, ref p, ref funcCode, ref addr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    if (io.module.ID.IndexOf("7033") >= 0)
                    {
                        funcCode = 0x46;
                        p.cmd = String.Format("{0:X2} {1:X2} 31", io.netAddress, funcCode);
                    }
                    else
                    {
                        funcCode = 0x03;
                        p.cmd = String.Format("{0:X2} {1:X2} 01 EE 00 01", io.netAddress, funcCode);
                    }
                    byte[] bCmd = new byte[1024];
                    byte[] bResp = new byte[1024];

                    bCmd = Protocol.ModbusStrToByte(p.cmd);
                    ret = io.doModbusCmd(p, (short)bCmd.Length, bCmd, ref returnValue, bResp, ref responseTime);

                    if (ret == (short)ErrorCode.NoError)
                    {
                        // The 0x46 reply carries the mode and format in bytes 3 and 4. A plain
                        // 0x03 reply is address, function, byte count, then the register's high
                        // and low bytes, so bResp[4] is the low byte and the high byte is ignored.
                        if (io.module.ID.IndexOf("7033") >= 0)
                        {
                            ledMode = bResp[3];
                            ledFormat = bResp[4];
                        }
                        else
                            ledMode = bResp[4];

                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(bResp, returnValue);
                        ret = (short)ErrorCode.NoError;
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(bResp, returnValue);
                    }
                }
                else
                {
                    if (funcCode == 0x46)
                    {
                        p.cmd = String.Format("{0:X2} {1:X2} 31", io.netAddress, funcCode);
                        byte[] bCmd = new byte[1024];
                        byte[] bResp = new byte[1024];

                        bCmd = Protocol.ModbusStrToByte(p.cmd);
                        ret = io.doModbusCmd(p, (short)bCmd.Length, bCmd, ref returnValue, bResp, ref responseTime);

                        if (ret == (short)ErrorCode.NoError)
                        {
                            ledMode = bResp[3];
                            ledFormat = bResp[4];

                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(bResp, returnValue);
                            ret = (short)ErrorCode.NoError;
                        }
                        else
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(bResp, returnValue);
                        }

                        // After a failed exchange this still describes the mode and format the
                        // caller passed in.
                        val = "Mode " + ledMode.ToString() + ", Format " + ledFormat.ToString();
                        io.UpdateDescr(ref io, p.cmdName, val);

                    }
                    else
                    {
                        ushort wVal = 0;
                        // Here the table's function code is used for the read. Cast to short, a
                        // register value above 32767 becomes negative.
                        ret = ModFun.modReadInt(io, ref p, funcCode, addr, ref wVal);
                        if (ret == (short)ErrorCode.NoError) { ledMode = (short)wVal; ret = (short)ErrorCode.NoError; }
                        val = ledMode.ToString();
                        io.UpdateDescr(ref io, p.cmdName, val);
                    }

                    // As in GetLEDData, the value read is written back once before the first
                    // update finishes, using a separate CmdDebug so p keeps this read's data.
                    if (!io.hasFinishFirstUpdate)
                    {
                        p.needUpdateSetCmd = true;
                        CmdDebug cmd = new CmdDebug("SET");
                        SetLEDMode(io, ref cmd, ledMode, ledFormat);
                        p.needUpdateSetCmd = false;
                    }
                }
                #endregion
            }
            else
            {
                #region Call DCON cmd
                // $008
                outCmd = String.Empty;
                string rec = String.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // For modules other than XN the command stays empty and is still sent as it
                    // is.
                    outCmd = String.Format("${0:X2}8", io.netAddress);
                }
                p.cmd = outCmd;

                // The offline list can stand in for the module: the stored SET_LED_MODE entry is
                // turned back into a reply. A missing entry or a negative pos gives 15.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    pos = -1;
                    para = io.GetCmd("SET_LED_MODE", ref pos);
                    if (para == String.Empty || pos < 0)
                    {
                        ret = 15;
                    }
                    else
                    {
                        // Stored entries have the form written below, "248" + tail + "21F". The
                        // two hex digits before the last character, "21", give '!' as head, and
                        // index 3 gives the mode. With the current address between them, "248121F"
                        // and netAddress 1 rebuild "!011".
                        String head = Convert.ToChar(Convert.ToByte(para.Substring(para.Length - 3, 2), 16)).ToString();
                        String rear = String.Empty;
                        rear = para.Substring(3, 1);
                        rec = String.Format("{0}{1:X2}{2}", head, io.netAddress, rear);
                        ret = (short)ErrorCode.NoError;
                    }

                }
                // When online, the live reply overrides whatever the offline list produced.
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref returnValue, p.cmd, ref rec, ref responseTime);
                }


                if (ret == (short)ErrorCode.NoError)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;

                    if (rec[0] == '!')
                    {
                        // The mode is the single hex digit after '!' and the address, so "!011"
                        // gives 1 and "!01A" gives 10. Any further characters are ignored.
                        ledMode = Convert.ToInt16(rec.Substring(3, 1), 16);

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            pos = -1;
                            para = io.GetCmd("SET_LED_MODE", ref pos);

                            // str keeps everything after the address, so "!011" stores "248121F",
                            // which the reconstruction above reads back as the same reply.
                            string str = rec.Substring(3);
                            para = "248" + str + "21F";
                            io.UpdateCmd(ref pos, "SET_LED_MODE", para);
                            io.UpdateDescr(ref io, "SET_LED_MODE", ledMode.ToString());
                        }
                        ret = (short)ErrorCode.NoError;
                    }
                    else
                    {
                        ret = (short)ErrorCode.ResultStrCheckError;
                    }
                }
                #endregion
            }
            return ret;
        }

        /// <summary>
        /// Writes the LED data string. Protocols are matched by the numbers 0 and -1 for the DCON
        /// command and 1 to 3 for Modbus; any other value returns 13.
        /// </summary>
        public static short SetLEDData(CIO io, ref CmdDebug p, string ledStr)
        {
            short retVal = 0;
            short responseTime = 0;
            short ret = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "LED_DATA";

            switch (io.useProtocol)
            {
                case 0:
                case -1:

                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        string strTx, strRx;
                        strTx = strRx = string.Empty;
                        
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            // Only the ID "7011" uses the letter Z, and other XN modules use 9. So
                            // netAddress 1 and "12345" give "$01912345", with the string appended
                            // unchanged, dots included.
                            if (io.module.ID == "7011")
                                strTx = string.Format("${0:X2}Z{1}", io.netAddress, ledStr);
                            else
                                strTx = string.Format("${0:X2}9{1}", io.netAddress, ledStr);
                        }

                        p.cmd = strTx;

                        // Offline, the canned reply "!01" stands in and always passes the '!'
                        // check.
                        if (io.isOffline == true)
                        {
                            strRx = "!01";
                            ret = 0;
                        }
                        else
                        {
                            ret = io.doDCONCmd(p, ref retVal, strTx, ref strRx, ref responseTime);                            
                        }
                        // A failed transfer leaves p.rec and p.responseTime as they were and
                        // returns the transfer's code.
                        if (ret == 0)
                        {
                            p.responseTime = responseTime;

                            p.rec = strRx;

                            if (strRx[0] != '!')
                            {
                                ret = (short)ErrorCode.ResultStrCheckError;
                            }
                        }
                        else
                        {

                        }
                    }
                    break;
                case 1://for modbus slave
                case 2://for modbus slave
                case 3://for modbus slave

                    ushort fCmd_SetLEDData = 0x06;
                    ushort wAddrOffset = 0x1ef;
                    string strMsg = string.Empty;

                    // The dot is dropped before conversion, so "123.4" becomes "1234"; only the
                    // first two pieces are kept.
                    string[] strRes = ledStr.Split(new char[] { '.' });
                    if (strRes.Length > 1)
                        ledStr = strRes[0] + strRes[1];
                    // The digits are parsed as a float with Var.provider and then cast to ushort,
                    // so "1234" becomes 1234.
                    ushort fData_LEDData = (ushort)Convert.ToSingle(ledStr,Var.provider);

                    // Without a table entry the frame is built by hand, with the value split into
                    // high and low bytes. 1234 is 0x04D2, so netAddress 1 gives "01 06 01 EF 04
                    // D2". With a table entry, modWriteInt receives the value cast to short, so
                    // anything above 32767 is passed as a negative number with the same 16 bits.
                    if (!ModbusTable.GetModbus(io, p, ref fCmd_SetLEDData, ref wAddrOffset))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, fCmd_SetLEDData, 0x01, 0xEF, fData_LEDData/256, fData_LEDData%256);
                        byte[] bChkMsg = Protocol.ModbusStrToByte(p.cmd);                        
                        byte[] fStr_RxBuf = new byte[1024];
                        ret = io.doModbusCmd(p, (short)bChkMsg.Length, bChkMsg, ref retVal, fStr_RxBuf, ref responseTime);
                        if (ret == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(fStr_RxBuf, retVal);
                            ret = 0;
                        }
                        else
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(fStr_RxBuf, retVal);
                        }
                    }
                    else
                        ret = ModFun.modWriteInt(io, ref p, wAddrOffset, (short)fData_LEDData);

                    break;

                default:
                    ret = 13;
                    break;
            }
            return ret;
        }
    }
}
