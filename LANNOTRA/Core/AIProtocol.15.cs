/*
 * Builds and sends LED, software watchdog, moving-average and AI calibration commands for a
 * module, picking per call between a DCON ASCII path (None and Ascii) and a Modbus path (Rtu,
 * Rtu2, Ascii2). Each method stamps the CmdDebug record with a command type and name, formats the
 * request into p.cmd, and sends it through CIO (doDCONCmd or doModbusCmd) or the ModFun helpers.
 * Response time and reply text are then copied back into p. Modbus paths first ask ModbusTable for
 * a function code and address; when it has no entry some log it and fall back to a hand-built
 * frame. Some DCON paths take their reply from a canned string or the offline command list instead
 * of the device. Until io.hasFinishFirstUpdate is set, several Get methods replay the value they
 * read into the matching Set method with a needUpdateSetCmd flag raised around the call.
 */
using System;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {
        /// <summary>
        /// Reads the LED display value into ledStr and returns an ErrCode value. On DCON, only a
        /// controller whose module ID is exactly "7088D" is asked. Any other controller gets
        /// NOT_SUPPORT, and a non-controller sends nothing and returns 0 with ledStr untouched. On
        /// Modbus one holding register is read and returned as a five-digit string.
        /// </summary>
        public static short GetLEDData(CIO io, ref CmdDebug p, ref string ledStr)
        {
            short returnValue = 0;
            short responseTime = 0;
            short ret = 0;

            p.cmdType = (short)CmdDebug.CmdType.Get;
            p.cmdName = "LED_DATA";
            
            // The protocol value selects the wire format; a value not listed in any case returns
            // NOT_SUPPORT.
            switch (io.useProtocol)
            {   
                case (short)ModbusType.None:
                case (short)ModbusType.Ascii:
                    {
                        // Non-controller modules skip this whole branch, so nothing is sent, ret
                        // stays 0 and ledStr is unchanged.
                        if (io.module.moduleType == (short)ModuleInfo.ModuleType.Controller)
                        {
                            string cmd = string.Empty;
                            string res = string.Empty;

                            // $AA9
                            if (io.module.moduleType == (short)ModuleInfo.ModuleType.Controller)
                            {
                                if (io.module.ID == "7088D")
                                {
                                    // The net address is written as two hex digits, so address
                                    // 0x1A gives "$1A9" and address 1 gives "$019".
                                    cmd = String.Format("${0:X2}9", io.netAddress);
                                }
                                else
                                {
                                    return (short)ErrCode.NOT_SUPPORT;
                                }
                            }
                            else
                            {
                                return (short)ErrCode.NOT_SUPPORT;
                            }
                            p.cmd = cmd;
                            // Offline mode substitutes a minimal positive reply; its Substring(3)
                            // below is empty, so ledStr becomes "".
                            if (io.isOffline)
                            {
                                res = "!01";
                                ret = (short)ErrCode.SUCCESS;
                            }
                            else
                            {
                                ret = io.doDCONCmd(p, ref returnValue, cmd, ref res, ref responseTime);
                            }

                            if (ret == (short)ErrCode.SUCCESS)
                            {
                                p.responseTime = responseTime;
                                p.rec = res;

                                // A transport success still counts as a failed response unless the
                                // reply begins with '!'.
                                if (res[0] != '!')
                                {
                                    ret = (short)ErrCode.RESPONSE_FAIL;
                                }
                                else
                                {
                                    // Drops the leading character and the two-digit address, so a
                                    // reply "!0112345" yields "12345".
                                    ledStr = res.Substring(3);
                                }
                            }
                        }
                    }
                    break;
                case (short)ModbusType.Rtu:
                case (short)ModbusType.Rtu2:
                case (short)ModbusType.Ascii2:
                    {
                        #region Call Modbus cmd
                        // Read LED Data
                        // Modbus : {01 03 01 EF 00 01}
                        ushort funcCode = 0x06;
                        ushort addr = 0x01ef;// 495;
                        string tmp;
                        string[] values;

                        tmp = String.Empty;
                        // Removes only the first decimal point from the caller's text: "12.34"
                        // becomes "1234", but "1.2.3" becomes "12" because segments after the
                        // second are dropped. This result only survives when the table lookup
                        // below fails, since a read overwrites ledStr.
                        values = ledStr.Split('.');
                        if (values.Length > 1)
                            ledStr = values[0] + values[1];

                        ushort val = 0;
                        // ModbusTable may replace funcCode and addr. With no entry the read is
                        // skipped, ret stays 0, and ledStr keeps the caller's dot-stripped text.
                        if (!ModbusTable.GetModbus(io, ref p, ref funcCode, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }
                        else
                        {
                            // The read always uses function 0x03 at the table's address, whatever
                            // funcCode the table returned.
                            ret = ModFun.modReadInt(io, ref p, 0x03, addr, ref val);
                            // Pads to five digits: a register value of 42 gives "00042". This runs
                            // even if the read failed, in which case val is still 0 and the string
                            // is "00000".
                            ledStr = val.ToString("00000");
                        }
                        #endregion

                        string txt = ledStr;
                        // The value is recorded against the SET_LED_DATA description, not under
                        // this method's GET name.
                        io.UpdateDescr(ref io, "SET_LED_DATA", txt);
                        // Before the first update pass completes, the value is pushed into
                        // SetLEDData using a fresh CmdDebug. p.needUpdateSetCmd is raised only for
                        // the duration of that call.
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
                    ret = (short)ErrCode.NOT_SUPPORT;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Writes the LED mode. On DCON it sends $AA8M, where M is ledMode in hex, so address 2 and
        /// mode 1 give "$0281". On Modbus it sends either a 0x46 frame carrying both mode and
        /// format, or a single register write of the mode; ledFormat is used only on the 0x46
        /// frames.
        /// </summary>
        public static short SetLEDMode(CIO io, ref CmdDebug p, short ledMode, short ledFormat)
        {
            short returnValue = 0;
            short responseTime = 0;
            short ret = 0;
            string cmd = string.Empty;
            string rec = string.Empty;

            p.cmdType = (short)CmdDebug.CmdType.Set;
            p.cmdName = "LED_MODE";

            switch (io.useProtocol)
            {
                case (short)ModbusType.None:
                case (short)ModbusType.Ascii:
                    {
                        if (io.module.moduleType == (short)ModuleInfo.ModuleType.Controller)
                        {
                            int pos;

                            // $0081 (CA)
                            // From offline List Module ID + SET_LED_MODE + @10
                            if (io.module.moduleType == (short)ModuleInfo.ModuleType.Controller)
                            {
                                cmd = String.Format("${0:X2}8{1:X1}", io.netAddress, ledMode);
                            }
                            p.cmd = cmd;

                            // With an offline command list (and not remote8K), the parameters are
                            // stored under SET_LED_MODE, and ret reports whether that entry
                            // exists. When io.isOffline also holds, that is the final result and
                            // rec is whatever SetCmd returned.
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                pos = (int)(-1);
                                string para = cmd.Substring(3);
                                // cmd[0] is always '$' here, so its character code goes in as the
                                // hex text "24". The parameter is everything after "$AA", e.g.
                                // "$0281" passes "81".
                                io.SetCmd(ref pos, String.Format("{0:X2}", Convert.ToByte(cmd[0])), "SET_LED_MODE", para, ref rec);
                                if (pos < 0)
                                {
                                    ret = (short)ErrCode.CMD_IS_NOT_FOUND;
                                }
                                else
                                {
                                    ret = (short)ErrCode.SUCCESS;
                                }
                            }
                            // Online, the device reply and its result replace anything the offline
                            // list produced.
                            if (!io.isOffline)
                            {
                                ret = io.doDCONCmd(p, ref returnValue, p.cmd, ref rec, ref responseTime);
                            }

                            if (ret == (short)ErrCode.SUCCESS)
                            {
                                p.responseTime = responseTime;
                                p.rec = rec;
                                // The first reply character must equal ResponseType.OK; offline
                                // this checks the rec that SetCmd filled in.
                                if (rec[0] != (char)(ResponseType.OK))
                                {
                                    ret = (short)ErrCode.RESPONSE_FAIL;
                                }
                            }
                        }
                    }
                    break;
                case (short)ModbusType.Rtu:
                case (short)ModbusType.Rtu2:
                case (short)ModbusType.Ascii2:
                    {
                        #region Call Modbus cmd
                        // Set LED Mode (Write Value)
                        // Modbus : {01 06 01 EE 00 ?}
                        ushort funcCode = 0x06;     //Holding register
                        ushort addr = 0x1ee; // 494;
                        string val;

                        val = String.Empty;
                        // With no table entry the frame is built by hand. Modules whose ID
                        // contains "7033" anywhere get function 0x46 with sub-code 32 followed by
                        // mode and format bytes. Other modules get function 06 writing the mode to
                        // register 01EE, e.g. address 1 and mode 3 give "01 06 01 EE 00 03".
                        if (!ModbusTable.GetModbus(io, ref p, ref funcCode, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");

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

                            // bCmd is replaced by the converted frame. bResp receives the reply,
                            // and returnValue is passed as its byte count when the reply is turned
                            // back into text.
                            byte[] bCmd = new byte[1024];
                            byte[] bResp = new byte[1024];

                            bCmd = Protocol.ModbusStrToByte(p.cmd);
                            // The full length of the converted array is passed as the frame size.
                            ret = io.doModbusCmd(p, (short)bCmd.Length, bCmd, ref returnValue, bResp, ref responseTime);

                            // Both outcomes store the response time and reply text, so p shows the
                            // exchange even on failure.
                            if (ret == (short)ErrCode.SUCCESS)
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(bResp, returnValue);
                                ret = (short)ErrCode.SUCCESS;
                            }
                            else
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(bResp, returnValue);
                            }
                        }
                        else
                        {
                            // The table can map this command to function 0x46; in that case the
                            // same 7033-style frame is sent. Otherwise the mode alone is written
                            // as one integer at the table address, and ledFormat is ignored.
                            if (funcCode == 0x46)
                            {
                                p.cmd = String.Format("{0:X2} {1:X2} 32 {2:X2} {3:X2}", io.netAddress, funcCode, ledMode, ledFormat);
                                byte[] bCmd = new byte[1024];
                                byte[] bResp = new byte[1024];

                                bCmd = Protocol.ModbusStrToByte(p.cmd);
                                ret = io.doModbusCmd(p, (short)bCmd.Length, bCmd, ref returnValue, bResp, ref responseTime);

                                if (ret == (short)ErrCode.SUCCESS)
                                {
                                    p.responseTime = responseTime;
                                    p.rec = Protocol.ModbusByteToStr(bResp, returnValue);
                                    ret = (short)ErrCode.SUCCESS;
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
                    ret = (short)ErrCode.NOT_SUPPORT;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Reads the LED mode, and on 0x46 paths also the format, into the ref arguments. Each
        /// argument keeps the caller's value when its read fails. On DCON the mode is a single hex
        /// digit of the reply, and with an offline list that reply can be synthesised from the
        /// stored SET_LED_MODE entry, which is then refreshed.
        /// </summary>
        public static short GetLEDMode(CIO io, ref CmdDebug p, ref short ledMode, ref short ledFormat)
        {
            short returnValue = 0;
            short responseTime = 0;
            short ret = 0;
            int pos = (int)(-1);
            string para = String.Empty;
            string outCmd = String.Empty;

            p.cmdType = (short)CmdDebug.CmdType.Get;
            p.cmdName = "LED_MODE";
            // This is a numeric comparison rather than a switch: every protocol value at or above
            // Rtu takes the Modbus path, and everything below it, including None and Ascii, takes
            // DCON.
            if (io.useProtocol >= (short)ModbusType.Rtu)// Modbus
            {
                #region Call Modbus cmd
                // Get LED Mode (Read Config Value))

                ushort funcCode = 0x03;     //Holding register
                ushort addr = 0x1ee;// 494;
                string val;

                val = String.Empty;
                if (!ModbusTable.GetModbus(io, ref p, ref funcCode, ref addr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // Fallback frames: a 7033 module gets the 0x46 read with sub-code 31. Other
                    // modules read one holding register at 01EE, e.g. address 1 gives "01 03 01 EE
                    // 00 01".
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

                    if (ret == (short)ErrCode.SUCCESS)
                    {
                        // For a 7033 the mode and format are taken from reply bytes 3 and 4. In a
                        // function 03 reply byte 2 is the byte count, so byte 4 is the low byte of
                        // the register, which holds the mode.
                        if (io.module.ID.IndexOf("7033") >= 0)
                        {
                            ledMode = bResp[3];
                            ledFormat = bResp[4];
                        }
                        else
                            ledMode = bResp[4];

                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(bResp, returnValue);
                        ret = (short)ErrCode.SUCCESS;
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(bResp, returnValue);
                    }
                }
                else
                {
                    // A table entry with function 0x46 sends the same sub-code 31 frame as the
                    // 7033 fallback.
                    if (funcCode == 0x46)
                    {
                        p.cmd = String.Format("{0:X2} {1:X2} 31", io.netAddress, funcCode);
                        byte[] bCmd = new byte[1024];
                        byte[] bResp = new byte[1024];

                        bCmd = Protocol.ModbusStrToByte(p.cmd);
                        ret = io.doModbusCmd(p, (short)bCmd.Length, bCmd, ref returnValue, bResp, ref responseTime);

                        if (ret == (short)ErrCode.SUCCESS)
                        {
                            ledMode = bResp[3];
                            ledFormat = bResp[4];

                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(bResp, returnValue);
                            ret = (short)ErrCode.SUCCESS;
                        }
                        else
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(bResp, returnValue);
                        }

                        // Produces text such as "Mode 1, Format 0". It is written even if the read
                        // failed, in which case it shows the values the caller passed in.
                        val = "Mode " + ledMode.ToString() + ", Format " + ledFormat.ToString();
                        io.UpdateDescr(ref io, p.cmdName, val);

                    }
                    else
                    {
                        ushort wVal = 0;
                        ret = ModFun.modReadInt(io, ref p, funcCode, addr, ref wVal);
                        // On failure ledMode keeps the caller's value, and that value is still
                        // shown in the description.
                        if (ret == (short)ErrCode.SUCCESS) { ledMode = (short)wVal; ret = (short)ErrCode.SUCCESS; }
                        val = ledMode.ToString();
                        io.UpdateDescr(ref io, p.cmdName, val);
                    }

                    // Only table-backed reads reach this replay into SetLEDMode; the hand-built
                    // fallback above returns without it.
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
                if (io.module.moduleType == (short)ModuleInfo.ModuleType.Controller)
                {
                    // Asks for the mode with "$AA8", e.g. "$018" for address 1; a non-controller
                    // leaves outCmd empty.
                    outCmd = String.Format("${0:X2}8", io.netAddress);
                }
                p.cmd = outCmd;

                // With an offline command list, a reply is synthesised from the stored
                // SET_LED_MODE parameter before any device call.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    pos = (int)(-1);
                    // An empty parameter or a negative position both mean no stored entry.
                    para = io.GetCmd("SET_LED_MODE", ref pos);
                    if (para == String.Empty || pos < 0)
                    {
                        ret = (short)ErrCode.CMD_IS_NOT_FOUND;
                    }
                    else
                    {
                        // The head character is the byte given by the two hex digits just before
                        // para's last character, and the mode digit is para's character at index
                        // 3. For para "248121F" the slice is "21" and the digit is "1", so rec
                        // becomes that character, the two-digit address, then "1".
                        String head = Convert.ToChar(Convert.ToByte(para.Substring(para.Length - 3, 2), 16)).ToString();
                        String rear = String.Empty;
                        rear = para.Substring(3, 1);
                        rec = String.Format("{0}{1:X2}{2}", head, io.netAddress, rear);
                        ret = (short)ErrCode.SUCCESS;
                    }

                }
                // Online, the device reply overwrites the synthesised one.
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref returnValue, p.cmd, ref rec, ref responseTime);
                }


                if (ret == (short)ErrCode.SUCCESS)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;

                    // The mode is the single hex digit after the leading character and the
                    // two-digit address; a reply whose fourth character is "A" gives mode 10.
                    if (rec[0] == (char)(ResponseType.OK))
                    {
                        ledMode = Convert.ToInt16(rec.Substring(3, 1), 16);

                        // After a successful read, the offline list entry is rewritten as "248" +
                        // the reply tail + "21F", the same shape the synthesis above parses. The
                        // description then shows the mode in decimal.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            pos = (int)(-1);
                            para = io.GetCmd("SET_LED_MODE", ref pos);

                            string str = rec.Substring(3);
                            para = "248" + str + "21F";
                            io.UpdateCmd(ref pos, "SET_LED_MODE", para);
                            string txt = ledMode.ToString();
                            io.UpdateDescr(ref io, "SET_LED_MODE", txt);
                        }
                        ret = (short)ErrCode.SUCCESS;
                    }
                    else
                    {
                        ret = (short)ErrCode.RESPONSE_FAIL;
                    }
                }
                #endregion
            }
            return ret;
        }

        /// <summary>
        /// Turns the software watchdog on or off. On DCON nothing is sent and 0 is returned. On
        /// Modbus it writes coil 0x115 by hand (FF00 for on, 0000 for off) when the table has no
        /// entry, or writes the table's coil through ModFun.
        /// </summary>
        public static short SetSoftWDT(CIO io, ref CmdDebug p, short EnStatus)
        {
            short returnValue = 0;
            short responseTime = 0;
            short ret = 0;

            p.cmdType = (short)CmdDebug.CmdType.Set;
            p.cmdName = "SOFTWARE_WDT_ENABLE_STATUS";

            switch (io.useProtocol)
            {
                case (short)ModbusType.None:
                case (short)ModbusType.Ascii:
                    {
                        if (io.module.moduleType == (short)ModuleInfo.ModuleType.Controller)
                        {
                            return ret;
                        }
                    }
                    break;
                case (short)ModbusType.Rtu:
                case (short)ModbusType.Rtu2:
                case (short)ModbusType.Ascii2:
                    {
                        #region Call Modbus cmd
                        // Init My Watchdog Timer
                        // Modbus : {01 05 01 15 {FF:CloseEn(Disable) 00 or FF:Open(Enable) 00}}
                        // Slave : {01 05 01 15 {FF:CloseEn(Disable) 00 or FF:Open(Enable) 00}}
                        ushort funcCode = 0x05;     //Coil register
                        ushort addr = 0;

                        if (!ModbusTable.GetModbus(io, ref p, ref funcCode, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");

                            // Any positive EnStatus means enable; zero or negative sends 0000. For
                            // example, address 3 with enable gives "03 05 01 15 FF 00".
                            if (EnStatus > 0)
                            {
                                p.cmd = String.Format("{0:X2} {1:X2} 01 15 FF 00", io.netAddress, funcCode);
                            }
                            else
                            {
                                p.cmd = String.Format("{0:X2} {1:X2} 01 15 00 00", io.netAddress, funcCode);
                            }

                            byte[] bCmd = new byte[1024];
                            byte[] bResp = new byte[1024];

                            bCmd = Protocol.ModbusStrToByte(p.cmd);
                            ret = io.doModbusCmd(p, (short)bCmd.Length, bCmd, ref returnValue, bResp, ref responseTime);

                            if (ret == (short)ErrCode.SUCCESS)
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(bResp, returnValue);
                                ret = (short)ErrCode.SUCCESS;
                            }
                            else
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(bResp, returnValue);
                            }
                        }
                        else
                        {
                            // The same positive-means-on rule applies when writing the table's
                            // coil.
                            if (EnStatus > 0)
                            {
                                ret = ModFun.modWriteSingleCoil(io, ref p, addr, true);
                            }
                            else
                            {
                                ret = ModFun.modWriteSingleCoil(io, ref p, addr, false);
                            }
                        }
                        #endregion
                    }
                    break;
                default:
                    ret = (short)ErrCode.NOT_SUPPORT;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Reads the software watchdog state into EnStatus. On DCON a controller sends "~AARD" and
        /// parses the reply. On Modbus one coil is read, its state is shown through
        /// Var.checksumStr, and before the first update completes the state is replayed into
        /// SetSoftWDT.
        /// </summary>
        public static short GetSoftWDT(CIO io, ref CmdDebug p, ref short EnStatus)
        {
            short returnValue = 0;
            short responseTime = 0;
            short ret = 0;
            string cmd = string.Empty;
            string outCmd = string.Empty;
            string str = string.Empty;

            p.cmdType = (short)CmdDebug.CmdType.Get;
            p.cmdName = "SOFTWARE_WDT_ENABLE_STATUS";

            switch (io.useProtocol)
            {
                case (short)ModbusType.None:
                case (short)ModbusType.Ascii:
                    {
                        if (io.module.moduleType == (short)ModuleInfo.ModuleType.Controller)
                        {
                            outCmd = String.Empty;
                            if (io.module.moduleType == (short)ModuleInfo.ModuleType.Controller)
                            {
                                // ~**RD
                                // Response to "!**Enable_Status"
                                cmd = String.Format("~{0:X2}RD", io.netAddress);
                            }
                            else
                            {
                                return (short)ErrCode.NOT_SUPPORT;
                            }

                            p.cmd = cmd;
                            // This DCON path has no offline branch, so the command is sent
                            // whenever the module is a controller.
                            ret = io.doDCONCmd(p, ref returnValue, cmd, ref outCmd, ref responseTime);

                            if (ret == (short)ErrCode.SUCCESS)
                            {
                                // Reply characters 3 and 4 are parsed as decimal, so a reply
                                // ending in "01" gives 1. This happens before the first-character
                                // check below, so EnStatus is set even when the reply is then
                                // judged a failure.
                                EnStatus = Convert.ToInt16(outCmd.Substring(3, 2));

                                p.responseTime = responseTime;
                                p.rec = outCmd;

                                if (outCmd[0] != (char)(ResponseType.OK))
                                {
                                    ret = (short)ErrCode.RESPONSE_FAIL;
                                }
                            }

                            return ret;
                        }
                    }
                    break;
                case (short)ModbusType.Rtu:
                case (short)ModbusType.Rtu2:
                case (short)ModbusType.Ascii2:
                    {
                        #region Call Modbus cmd
                        // Get My Watchdog Timer
                        // Modbus : {01 01 01 15 00 01}
                        // Slave : {01 01 01 {00 or 01}}
                        ushort funcCode = 0x01;     //Coil register
                        ushort addr = 0;
                        str = String.Empty;

                        if (!ModbusTable.GetModbus(io, ref p, ref funcCode, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");

                            p.cmd = String.Format("{0:X2} {1:X2} 01 15 00 01", io.netAddress, funcCode);

                            byte[] bCmd = new byte[1024];
                            byte[] bResp = new byte[1024];

                            bCmd = Protocol.ModbusStrToByte(p.cmd);
                            ret = io.doModbusCmd(p, (short)bCmd.Length, bCmd, ref returnValue, bResp, ref responseTime);

                            if (ret == (short)ErrCode.SUCCESS)
                            {
                                // In a function 01 reply byte 2 is the byte count, so byte 3
                                // carries the coil bits. With one coil requested, the state sits
                                // in bit 0.
                                EnStatus = bResp[3];

                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(bResp, returnValue);
                                ret = (short)ErrCode.SUCCESS;
                            }
                            else
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(bResp, returnValue);
                            }
                        }
                        else
                        {
                            byte[] byVal = new byte[1];
                            // Requests one coil into a one-byte buffer; EnStatus keeps the
                            // caller's value if the read fails.
                            ret = ModFun.modReadCoils(io, ref p, funcCode, addr, 1, 1, byVal);
                            if (ret == (short)ErrCode.SUCCESS) { EnStatus = byVal[0]; ret = (short)ErrCode.SUCCESS; }
                        }
                        // EnStatus indexes Var.checksumStr directly, so it must lie within that
                        // array. A single-coil read gives 0 or 1.
                        str = Var.checksumStr[(int)EnStatus];
                        io.UpdateDescr(ref io, p.cmdName, str);

                        // Here needUpdateSetCmd is raised on the new record, whereas the LED
                        // methods raise it on p.
                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug cmd = new CmdDebug("SET");
                            cmd.needUpdateSetCmd = true;
                            SetSoftWDT(io, ref cmd, EnStatus);
                            cmd.needUpdateSetCmd = false;
                        }
                        #endregion
                    }
                    break;
                default:
                    ret = (short)ErrCode.NOT_SUPPORT;
                    break;
            }

            return ret;
        }
        
        /// <summary>
        /// Writes the moving-average count as one integer. DCON returns 0 without sending anything.
        /// On Modbus a missing table entry is only logged, and the write then goes to address 0.
        /// </summary>
        public static short SetMoveAvg(CIO io, ref CmdDebug p, short avg)
        {
            short ret = 0;

            p.cmdType = (short)CmdDebug.CmdType.Set;
            p.cmdName = "MOVING_AVG";

            switch (io.useProtocol)
            {
                case (short)ModbusType.None:
                case (short)ModbusType.Ascii:
                    {
                        if (io.module.moduleType == (short)ModuleInfo.ModuleType.Controller)
                        {
                            return ret;
                        }
                    }
                    break;
                case (short)ModbusType.Rtu:
                case (short)ModbusType.Rtu2:
                case (short)ModbusType.Ascii2:
                    {
                        #region Call Modbus cmd
                        // Set Moving Average
                        // Modbus : {01 06 00 00 ?}
                        // ?(Value) : 0~64
                        ushort funcCode = 0x05;
                        ushort addr = 0;

                        if (!ModbusTable.GetModbus(io, ref p, ref funcCode, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }

                        // The write runs whether or not the lookup succeeded, and funcCode is not
                        // passed to it.
                        ret = ModFun.modWriteInt(io, ref p, addr, avg);
                        #endregion
                    }
                    break;
                default:
                    ret = (short)ErrCode.NOT_SUPPORT;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Reads the moving-average count into avg and shows it as "Moving averaging N". Before the
        /// first update it replays the count into SetMoveAvg. DCON returns 0 and leaves avg
        /// unchanged.
        /// </summary>
        public static short GetMoveAvg(CIO io, ref CmdDebug p, ref ushort avg)
        {
            short ret = 0;
            string val = string.Empty;
            string outCmd = string.Empty;
            string str = string.Empty;

            p.cmdType = (short)CmdDebug.CmdType.Get;
            p.cmdName = "MOVING_AVG";

            switch (io.useProtocol)
            {
                case (short)ModbusType.None:
                case (short)ModbusType.Ascii:
                    {
                        if (io.module.moduleType == (short)ModuleInfo.ModuleType.Controller)
                        {
                            outCmd = String.Empty;
                            str = String.Empty;
                            return ret;
                        }
                    }
                    break;
                case (short)ModbusType.Rtu:
                case (short)ModbusType.Rtu2:
                case (short)ModbusType.Ascii2:
                    {
                        #region Call Modbus cmd
                        // Get Moving Average
                        // Slave : {01 03 02 00 ? (Value: 0~64)}
                        ushort funcCode = 0x01;
                        ushort addr = 0;

                        val = String.Empty;
                        if (!ModbusTable.GetModbus(io, ref p, ref funcCode, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }

                        ushort wVal = 0;
                        // Uses the table's function code and address, or 0x01 at address 0 when
                        // the table has no entry.
                        ret = ModFun.modReadInt(io, ref p, funcCode, addr, ref wVal);
                        // avg keeps the caller's value on failure, and that value is what the
                        // description and replay below use.
                        if (ret == (short)ErrCode.SUCCESS) { avg = wVal; ret = (short)ErrCode.SUCCESS; }

                        str = "Moving averaging " + avg.ToString();
                        io.UpdateDescr(ref io, p.cmdName, str);

                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug cmd = new CmdDebug("SET");
                            cmd.needUpdateSetCmd = true;
                            // avg is cast to short; values above 32767 would become negative,
                            // while the documented range is 0 to 64.
                            SetMoveAvg(io, ref cmd, (short)avg);
                            cmd.needUpdateSetCmd = false;
                        }
                        #endregion
                    }
                    break;
                default:
                    ret = (short)ErrCode.NOT_SUPPORT;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Sends "$AAS1", e.g. "$01S1" for address 1; success only needs a leading '!'. Rtu and
        /// Ascii2 return NOT_SUPPORT, and any protocol value with no case returns 0 without
        /// sending.
        /// </summary>
        public static short ReloadCalibration(CIO io, ref CmdDebug p)
        {
            short returnValue = 0;
            short responseTime = 0;
            short ret = 0;

            p.cmdType = (short)CmdDebug.CmdType.Set;
            p.cmdName = "RELOAD_AI_CALIBRATION";

            switch (io.useProtocol)
            {

                case (short)ModbusType.None:
                case (short)ModbusType.Ascii:
                    {
                        string cmd = string.Empty;
                        string res = string.Empty;
                        // A non-controller leaves cmd empty and still passes it to doDCONCmd.
                        if (io.module.moduleType == (short)ModuleInfo.ModuleType.Controller)
                        {
                            cmd = String.Format("${0:X2}S1", io.netAddress);
                        }

                        p.cmd = cmd;
                        ret = io.doDCONCmd(p, ref returnValue, cmd, ref res, ref responseTime);

                        if (ret == (short)ErrCode.SUCCESS)
                        {
                            // Unlike the LED methods, the reply text is not copied into p.rec;
                            // only the response time is stored.
                            p.responseTime = responseTime;

                            if (res[0] != '!')
                            {
                                ret = (short)ErrCode.RESPONSE_FAIL;
                            }
                        }
                    }
                    break;
                case (short)ModbusType.Rtu:
                case (short)ModbusType.Ascii2:
                    ret = (short)ErrCode.NOT_SUPPORT;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Sends "~AAEV", where V is status as one hex digit, so address 1 and status 1 give
        /// "~01E1". Success only needs a leading '!'. Rtu and Ascii2 return NOT_SUPPORT, and any
        /// protocol value with no case returns 0.
        /// </summary>
        public static short SetCalibrationStatus(CIO io, ref CmdDebug p, short status)
        {
            short returnValue = 0;
            short responseTime = 0;
            short ret = 0;

            p.cmdType = (short)CmdDebug.CmdType.Set;
            p.cmdName = "AI_ENABLE_CALIBRATION";

            switch (io.useProtocol)
            {

                case (short)ModbusType.None:
                case (short)ModbusType.Ascii:
                    {
                        // ~AAEV
                        string cmd = string.Empty;
                        string res = string.Empty;
                        if (io.module.moduleType == (short)ModuleInfo.ModuleType.Controller)
                        {
                            cmd = String.Format("~{0:X2}E{1:X1}", io.netAddress, status);
                        }

                        p.cmd = cmd;
                        ret = io.doDCONCmd(p, ref returnValue, cmd, ref res, ref responseTime);

                        if (ret == (short)ErrCode.SUCCESS)
                        {
                            p.responseTime = responseTime;

                            if (res[0] != '!')
                            {
                                ret = (short)ErrCode.RESPONSE_FAIL;
                            }
                        }
                    }
                    break;
                case (short)ModbusType.Rtu:
                case (short)ModbusType.Ascii2:
                    ret = (short)ErrCode.NOT_SUPPORT;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Runs a zero calibration. A chIndex of -1 targets all channels with "$AA1". Any other
        /// value builds a per-channel command, and for some module IDs its command digit is
        /// swapped. Modbus types listed below return NOT_SUPPORT.
        /// </summary>
        public static short SetAIZeroCalibration(CIO io, ref CmdDebug p, short chIndex)
        {
            short returnValue = 0;
            short responseTime = 0;
            short ret = 0;

            p.cmdType = (short)CmdDebug.CmdType.Set;
            p.cmdName = "AI_ZERO_CALIBRATION";

            switch (io.useProtocol)
            {

                case (short)ModbusType.None:
                case (short)ModbusType.Ascii:
                    {
                        // $AA1 (All channel) or $AA1C0, $AA1C1,,..
                        string cmd = string.Empty;
                        string res = string.Empty;
                        if (io.module.moduleType == (short)ModuleInfo.ModuleType.Controller)
                        {
                            if (chIndex == (short)(-1))
                            {
                                cmd = String.Format("${0:X2}1", io.netAddress);
                            }
                            else
                            {
                                // IDs containing 7019, 7005 or 7015 anywhere use digit 0 where
                                // other modules use 1. For example, address 2 and channel 3 give
                                // "$020C3" on those modules and "$021C3" elsewhere.
                                if (io.module.ID.IndexOf("7019") >= 0 || io.module.ID.IndexOf("7005") >= 0 || io.module.ID.IndexOf("7015") >= 0)
                                    cmd = String.Format("${0:X2}0C{1:X1}", io.netAddress, chIndex);
                                else
                                    cmd = String.Format("${0:X2}1C{1:X1}", io.netAddress, chIndex);
                            }
                        }

                        p.cmd = cmd;
                        ret = io.doDCONCmd(p, ref returnValue, cmd, ref res, ref responseTime);

                        if (ret == (short)ErrCode.SUCCESS)
                        {
                            p.responseTime = responseTime;

                            if (res[0] != '!')
                            {
                                ret = (short)ErrCode.RESPONSE_FAIL;
                            }
                        }
                    }
                    break;
                case (short)ModbusType.Rtu:
                case (short)ModbusType.Ascii2:
                    ret = (short)ErrCode.NOT_SUPPORT;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Runs a span calibration and mirrors SetAIZeroCalibration with the digits exchanged:
        /// "$AA0" for all channels, and a per-channel command for any chIndex other than -1.
        /// </summary>
        public static short SetAISpanCalibration(CIO io, ref CmdDebug p, short chIndex)
        {
            short returnValue = 0;
            short responseTime = 0;
            short ret = 0;

            p.cmdType = (short)CmdDebug.CmdType.Set;
            p.cmdName = "AI_SPAN_CALIBRATION";

            switch (io.useProtocol)
            {

                case (short)ModbusType.None:
                case (short)ModbusType.Ascii:
                    {
                        // $AA0 (All channel) or $AA0C0, $AA0C1,,..
                        string cmd = string.Empty;
                        string res = string.Empty;

                        if (io.module.moduleType == (short)ModuleInfo.ModuleType.Controller)
                        {
                            if (chIndex == (short)(-1))
                            {
                                cmd = String.Format("${0:X2}0", io.netAddress);
                            }
                            else
                            {
                                // The same three IDs use digit 1 where others use 0. For example,
                                // address 2 and channel 3 give "$021C3" on those modules and
                                // "$020C3" elsewhere.
                                if (io.module.ID.IndexOf("7019") >= 0 || io.module.ID.IndexOf("7005") >= 0 || io.module.ID.IndexOf("7015") >= 0)
                                    cmd = String.Format("${0:X2}1C{1:X1}", io.netAddress, chIndex);
                                else
                                    cmd = String.Format("${0:X2}0C{1:X1}", io.netAddress, chIndex);
                            }
                        }

                        p.cmd = cmd;
                        ret = io.doDCONCmd(p, ref returnValue, cmd, ref res, ref responseTime);

                        if (ret == (short)ErrCode.SUCCESS)
                        {
                            p.responseTime = responseTime;

                            if (res[0] != '!')
                            {
                                ret = (short)ErrCode.RESPONSE_FAIL;
                            }
                        }
                    }
                    break;
                case (short)ModbusType.Rtu:
                case (short)ModbusType.Ascii2:
                    ret = (short)ErrCode.NOT_SUPPORT;
                    break;
            }

            return ret;
        }
    }
}
