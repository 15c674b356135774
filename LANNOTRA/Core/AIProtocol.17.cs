/*
 * Builds and sends analog-input module commands for LED data and LED mode, the software watchdog
 * enable flag, moving averaging and calibration. Each call picks between a DCON ASCII path and a
 * Modbus path from io.useProtocol. Every method first stamps p with a command type (10 for the
 * getters, 11 for the setters) and a command name, and p is then handed to ModbusTable.GetModbus
 * and the send helpers. DCON commands go through io.doDCONCmd and are accepted only when the reply
 * starts with '!'. Modbus work goes through ModFun helpers or, for some modules, through
 * hand-built hex frames sent by io.doModbusCmd. Several getters write what they read into the
 * module description and, until io.hasFinishFirstUpdate is set, replay it through the matching
 * setter with a fresh "SET" CmdDebug.
 */
using System;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {        
        /// <summary>
        /// Reads the LED display data. Over DCON only module ID "7088D" is served; over Modbus one
        /// register is read and formatted as five digits. ledStr is both input and output, and on
        /// the Modbus path its incoming value is cleaned and kept whenever the read does not
        /// replace it.
        /// </summary>
        public static short GetLEDData(CIO io, ref CmdDebug p, ref string ledStr)
        {
            // ret starts at 0 and stays 0 if no branch assigns it, for example on DCON with a
            // module that is not an AI module.
            short ret = 0;
            short len = 0;            
            short status = 0;

            p.cmdType = 10;
            p.cmdName = "LED_DATA";

            switch (io.useProtocol)
            {
                case AsciiProtocol.Auto:
                case AsciiProtocol.DCON:
                    if (io.module.moduleType == Module.AIModule)
                    {
                        string cmd = string.Empty;
                        string rec = string.Empty;

                        if (io.module.moduleType == Module.AIModule)
                        {
                            // This is an exact ID match. The address is written as two upper-case
                            // hex digits, so netAddress 1 gives "$019".
                            if (io.module.ID == "7088D")
                                cmd = string.Format("${0:X2}9", io.netAddress);
                            else
                                return 13;
                        }
                        else
                        {
                            return 13;
                        }

                        p.cmd = cmd;

                        // Offline, nothing is sent and rec is set to "!01" with success, so ledStr
                        // becomes the empty text after its first three characters.
                        if (io.isOffline)
                        {
                            rec = "!01";
                            ret = ComStatus.Success;
                        }
                        else
                        {                               
                            // status receives the response time from doDCONCmd; it is copied to
                            // p.responseTime only when the exchange succeeds.
                            ret = io.doDCONCmd(p, ref len, cmd, ref rec, ref status);
                        }

                        if (ret == ComStatus.Success)
                        {
                            p.responseTime = status;
                            p.rec = rec;

                            // A valid reply starts with '!' and the two-digit address, and
                            // everything after those three characters is returned: "!01123" gives
                            // "123".
                            if (rec[0] != '!')
                            {
                                ret = ComStatus.SyntaxError;
                            }
                            else
                                ledStr = rec.Substring(3);
                        } //end ret == ComStatus.Success
                    } //end io.module.moduleType == Module.AIModule
                    break;
                case AsciiProtocol.ModRTU:
                case AsciiProtocol.ModASCII:
                case AsciiProtocol.Modbus:
                    {
                        // These defaults are used only when ModbusTable.GetModbus finds no entry;
                        // on a hit both are overwritten through ref.
                        ushort startAddr = 6;
                        ushort regCount = 495;
                        string mfunCode = string.Empty;
                        // A dotted input keeps only its first two pieces, joined: "12.34" becomes
                        // "1234" and "1.2.3" becomes "12". Without a dot the string is unchanged,
                        // and a null ledStr throws here.
                        string[] lstr = ledStr.Split(new char[]{'.'});

                        if (lstr.Length > 1)
                            ledStr = lstr[0] + lstr[1];

                        ushort intValue = 0;

                        // When the lookup fails nothing is read, and ledStr keeps its cleaned
                        // input value.
                        if (!ModbusTable.GetModbus(io, p, ref startAddr, ref regCount))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }
                        else
                        {
                            // FunParam.F3_ReadHolding is passed in the start-address position and
                            // regCount as the count. A value of 42 comes back as "00042".
                            ret = ModFun.modReadInt(io, ref p, (int)FunParam.F3_ReadHolding, regCount, ref intValue);

                            if (ret == ComStatus.Success)
                                ledStr = intValue.ToString("00000");
                        }
                    }

                    // This runs after both lookup outcomes, so the description receives either the
                    // register value or the cleaned input.
                    string id = ledStr;
                    io.UpdateDescr(ref io, "SET_LED_DATA", id);

                    // Until the first full update finishes, the value just read is pushed through
                    // SetLEDData with a fresh "SET" record. needUpdateSetCmd is raised on p, not
                    // on that record, and only for the duration of the call.
                    if (!io.hasFinishFirstUpdate)
                    {
                        p.needUpdateSetCmd = true;
                        CmdDebug setCmd = new CmdDebug("SET");
                        SetLEDData(io, ref setCmd, ledStr);                        
                        p.needUpdateSetCmd = false;
                    }
                    break; //end io.useProtocol Modbus
                case AsciiProtocol.APCON:
                case AsciiProtocol.BACnetMstp:
                case AsciiProtocol.CANOpen:
                    ret = 13;
                    break;
                default:
                    ret = 13;
                    break;
            } //end switch io.useProtocol

            return ret;
        }

        /// <summary>
        /// Writes the LED mode. ledFormat is sent only in the 0x46 frame on the Modbus path; DCON
        /// and the standard register write ignore it.
        /// </summary>
        public static short SetLEDMode(CIO io, ref CmdDebug p, short ledMode, short ledFormat)
        {
            short ret = 0;
            short len = 0;
            short status = 0;
            string cmd = string.Empty;
            string rec = string.Empty;

            p.cmdType = 11;
            p.cmdName = "LED_MODE";

            switch (io.useProtocol)
            {
                case AsciiProtocol.Auto:
                case AsciiProtocol.DCON:
                    if (io.module.moduleType == Module.AIModule)
                    {
                        if (io.module.moduleType == Module.AIModule)
                        {
                            // ledMode uses format X1, so modes 0 to 15 add one hex digit: address
                            // 1 with mode 2 gives "$0182". Other module types leave cmd empty.
                            cmd = string.Format("${0:X2}8{1:X1}", io.netAddress, ledMode);

                        }

                        p.cmd = cmd;

                        // With an offline command list, SetCmd receives the hex code of the first
                        // character ('$' is 0x24, giving "24"), "SET_LED_MODE" and the text after
                        // "$AA" ("82" in the example above). A negative index afterwards sets
                        // NotExisteOfflineCmd.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int index = -1;
                            string tempCmd = cmd.Substring(3);
                            io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(cmd[0])), "SET_LED_MODE", tempCmd, ref rec);

                            if (index < 0)
                                ret = ComStatus.NotExisteOfflineCmd;
                            else
                                ret = ComStatus.Success;
                        }

                        // Online, the real exchange runs and its result replaces the offline-list
                        // status. Offline, that status stands and rec holds whatever SetCmd left
                        // in it.
                        if (!io.isOffline)
                        {
                            ret = io.doDCONCmd(p, ref len, p.cmd, ref rec, ref status);
                        }

                        if (ret == ComStatus.Success)
                        {
                            p.responseTime = status;
                            p.rec = rec;

                            // A reply that does not begin with '!' is reported as SyntaxError even
                            // though the transport succeeded.
                            if (rec[0] != '!')
                            {
                                ret = ComStatus.SyntaxError;
                            }
                        }
                    } //end io.module.moduleType == Module.AIModule
                    break;
                case AsciiProtocol.ModRTU:
                case AsciiProtocol.ModASCII:
                case AsciiProtocol.Modbus:
                    {
                        // Address 6 and count 494 are passed to the lookup and may be replaced.
                        // 494 is 0x01EE, the register used in the fallback frame below.
                        ushort startAddr = 6;
                        ushort regCount = 494;
                        string mfunCode = string.Empty;

                        byte[] buf;
                        byte[] recBuf;

                        // With no table entry a raw frame is built by hand. Its second byte is the
                        // Modbus function code, so startAddr here selects the function rather than
                        // a register.
                        if (!ModbusTable.GetModbus(io, p, ref startAddr, ref regCount))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");

                            // Module IDs containing "7033" use function 0x46 followed by 0x32, the
                            // mode and the format. Address 1, mode 2 and format 0 give "01 46 32
                            // 02 00".
                            if (io.module.ID.IndexOf("7033") >= 0)
                            {
                                startAddr = 0x46;
                                p.cmd = string.Format("{0:X2} {1:X2} 32 {2:X2} {3:X2}",
                                    io.netAddress, startAddr, ledMode, ledFormat);
                            }
                            else
                            {
                                // Other modules get a standard write-single-register frame
                                // (function 06) for register 0x01EE, carrying ledMode as the
                                // value: "01 06 01 EE 00 02" for address 1 and mode 2.
                                startAddr = 6;
                                p.cmd = string.Format("{0:X2} {1:X2} 01 EE 00 {2:X2}",
                                    io.netAddress, startAddr, ledMode);
                            }
                            
                            // The hex text is converted to the bytes that are sent, and its length
                            // becomes the send size; recBuf leaves 1024 bytes for the reply.
                            buf = Protocol.ModbusStrToByte(p.cmd);
                            recBuf = new byte[1024];
                            ret = io.doModbusCmd(p, (short)buf.Length, buf, ref len, recBuf, ref status);

                            // The response time and the reply as hex text are recorded on both
                            // outcomes; only ret differs.
                            if (ret == ComStatus.Success)
                            {
                                p.responseTime = status;
                                p.rec = Protocol.ModbusByteToStr(recBuf, len);
                                ret = ComStatus.Success;
                            }
                            else
                            {
                                p.responseTime = status;
                                p.rec = Protocol.ModbusByteToStr(recBuf, len);
                            }
                        } //end ModbusTable.GetModbus
                        else
                        {
                            // A table entry at 0x46 selects the same frame as the 7033 fallback.
                            // Any other entry is written through modWriteInt with regCount as the
                            // target; startAddr is used only for this check.
                            if (startAddr == 0x46)
                            {
                                p.cmd = string.Format("{0:X2} {1:X2} 32 {2:X2} {3:X2}",
                                    io.netAddress, startAddr, ledMode, ledFormat);

                                buf = Protocol.ModbusStrToByte(p.cmd);
                                recBuf = new byte[1024];
                                ret = io.doModbusCmd(p, (short)buf.Length, buf, ref len, recBuf, ref status);

                                if (ret == ComStatus.Success)
                                {
                                    p.responseTime = status;
                                    p.rec = Protocol.ModbusByteToStr(recBuf, len);
                                    ret = ComStatus.Success;
                                }
                                else
                                {
                                    p.responseTime = status;
                                    p.rec = Protocol.ModbusByteToStr(recBuf, len);
                                }
                            }
                            else
                                ret = ModFun.modWriteInt(io, ref p, regCount, ledMode);
                        }
                    }
                    break;
                case AsciiProtocol.APCON:
                case AsciiProtocol.BACnetMstp:
                case AsciiProtocol.CANOpen:
                    ret = 13;
                    break;
                default:
                    ret = 13;
                    break;
            } //end switch io.useProtocol

            return ret;
        }

        /// <summary>
        /// Reads the LED mode, and on modules using the 0x46 frame also the display format. Over
        /// DCON with an offline command list, the reply can be rebuilt from the stored SET_LED_MODE
        /// command, and that stored command is rewritten after each good reply.
        /// </summary>
        public static short GetLEDMode(CIO io, ref CmdDebug p, ref short ledMode, ref short ledFormat)
        {
            short ret = 0;
            short len = 0;
            short status = 0;
            int index = -1;
            string cmd = string.Empty;
            string rec = string.Empty;
            string s = string.Empty;

            p.cmdType = 10;
            p.cmdName = "LED_MODE";

            // This relies on enum order: every protocol value below ModRTU, including Auto and
            // DCON, takes the DCON path.
            if (io.useProtocol < AsciiProtocol.ModRTU)       //DCON
            {
                string offlineCmd = string.Empty;
                string recV = string.Empty;
                if (io.module.moduleType == Module.AIModule)
                {
                    // Address 1 gives "$018"; other module types leave cmd empty.
                    cmd = string.Format("${0:X2}8", io.netAddress);
                }

                p.cmd = cmd;

                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    index = -1;
                    offlineCmd = io.GetCmd("SET_LED_MODE", ref index);
                    // An empty stored command or a negative index counts as NotExisteOfflineCmd.
                    if (offlineCmd == string.Empty || index < 0)
                        ret = ComStatus.NotExisteOfflineCmd;
                    else
                    {
                        // The reply is rebuilt from the stored command. The two hex digits before
                        // its last character become the first reply character, and the fourth
                        // character becomes the mode. For "248221F" at address 1, "21" gives '!',
                        // the mode is "2", and rec becomes "!012".
                        recV = Convert.ToChar(Convert.ToByte(offlineCmd.Substring(offlineCmd.Length - 3, 2), 16)).ToString();
                        string tempCmd = string.Empty;
                        tempCmd = offlineCmd.Substring(3, 1);
                        rec = string.Format("{0}{1:X2}{2}"
                            , recV
                            , io.netAddress
                            , tempCmd);
                        ret = ComStatus.Success;
                    }
                }

                // Online, the live reply overwrites rec and ret. Offline, the rebuilt reply is
                // parsed instead.
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref len, p.cmd, ref rec, ref status);
                }

                if (ret == ComStatus.Success)
                {
                    p.responseTime = status;
                    p.rec = rec;
                    // The fourth character is read as one hex digit of mode, so "!012" gives 2.
                    if (rec[0] == '!')
                    {
                        ledMode = Convert.ToInt16(rec.Substring(3, 1), 16);

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            index = -1;
                            // GetCmd is called again to find the index that UpdateCmd overwrites.
                            // The new command is "248" + the reply after the address + "21F", so
                            // "2" becomes "248221F", which is the form the offline rebuild above
                            // expects.
                            offlineCmd = io.GetCmd("SET_LED_MODE", ref index);
                            string temp = rec.Substring(3);
                            offlineCmd = "248" + temp + "21F";
                            string d = io.UpdateCmd(ref index, "SET_LED_MODE", offlineCmd);
                            string id = ledMode.ToString();
                            io.UpdateDescr(ref io, "SET_LED_MODE", id);
                        }
                        ret = ComStatus.Success;
                    }
                    else ret = ComStatus.SyntaxError;
                }
            }
            else        //Modbus
            {
                ushort startAddr = 3;
                ushort regCount = 494;
                string mfunCode = string.Empty;

                // The defaults are address 3 and count 494. On a lookup failure a raw read frame
                // is sent, and neither the description update nor the first-update replay runs on
                // that branch.
                if (!ModbusTable.GetModbus(io, p, ref startAddr, ref regCount))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // 7033 modules are read with function 0x46 and byte 0x31. Other modules use a
                    // standard read-holding-registers frame (function 03) for one register at
                    // 0x01EE.
                    if (io.module.ID.IndexOf("7033") >= 0)
                    {
                        startAddr = 0x46;
                        p.cmd = string.Format("{0:X2} {1:X2} 31",
                            io.netAddress, startAddr);
                    }
                    else
                    {
                        startAddr = 3;
                        p.cmd = string.Format("{0:X2} {1:X2} 01 EE 00 01",
                            io.netAddress, startAddr);
                    }

                    byte[] buf = Protocol.ModbusStrToByte(p.cmd);
                    byte[] recBuf = new byte[1024];
                    ret = io.doModbusCmd(p, (short)buf.Length, buf, ref len, recBuf, ref status);

                    if (ret == ComStatus.Success)
                    {
                        // For 7033 the mode and format come from bytes 3 and 4. A function 03
                        // reply is laid out as address, function, byte count, value high, value
                        // low, so the mode is the low value byte at index 4.
                        if (io.module.ID.IndexOf("7033") >= 0)
                        {
                            ledMode = recBuf[3];
                            ledFormat = recBuf[4];
                        }
                        else
                            ledMode = recBuf[4];
                        p.responseTime = status;
                        p.rec = Protocol.ModbusByteToStr(recBuf, len);
                        ret = ComStatus.Success;
                    }
                    else
                    {
                        p.responseTime = status;
                        p.rec = Protocol.ModbusByteToStr(recBuf, len);
                    }
                }
                else
                {
                    // A table entry at 0x46 uses the 0x46 read frame with format; any other entry
                    // is read as one integer through modReadInt.
                    if (startAddr == 0x46)
                    {
                        p.cmd = string.Format("{0:X2} {1:X2} 31",
                            io.netAddress, startAddr);

                        byte[] buf = Protocol.ModbusStrToByte(p.cmd);
                        byte[] recBuf = new byte[1024];
                        ret = io.doModbusCmd(p, (short)buf.Length, buf, ref len, recBuf, ref status);

                        if (ret == ComStatus.Success)
                        {
                            ledMode = recBuf[3];
                            ledFormat = recBuf[4];
                            p.responseTime = status;
                            p.rec = Protocol.ModbusByteToStr(recBuf, len);
                            ret = ComStatus.Success;
                        }
                        else
                        {
                            p.responseTime = status;
                            p.rec = Protocol.ModbusByteToStr(recBuf, len);
                        }

                        // The description is updated even when the exchange failed; it then shows
                        // the values that were passed in.
                        s = "Mode " + ledMode.ToString() + ", Format " + ledFormat.ToString();
                        io.UpdateDescr(ref io, p.cmdName, s);
                    }
                    else
                    {
                        ushort TempInteger = 0;
                        // On a failed read ledMode keeps its incoming value, and that value still
                        // goes into the description.
                        ret = ModFun.modReadInt(io, ref p, startAddr, regCount, ref TempInteger);

                        if (ret == ComStatus.Success)
                        {
                            ledMode = (short)TempInteger;
                            ret = ComStatus.Success;
                        }

                        s = ledMode.ToString();
                        io.UpdateDescr(ref io, p.cmdName, s );
                    }

                    // Before the first full update completes, the mode and format just read are
                    // replayed through SetLEDMode, which writes them back to the module on the
                    // Modbus path.
                    if (!io.hasFinishFirstUpdate)
                    {
                        p.needUpdateSetCmd = true;
                        CmdDebug setCmd = new CmdDebug("SET");                        
                        SetLEDMode(io, ref setCmd, ledMode, ledFormat);                        
                        p.needUpdateSetCmd = false;
                    }
                }
            } //end io.useProtocol Modbus

            return ret;
        }

        /// <summary>
        /// Sets the software watchdog enable flag. Only the Modbus path sends anything; DCON
        /// returns 0 without a command. Any EnStatus above 0 means enable, and zero or negative
        /// means disable.
        /// </summary>
        public static short SetSoftWDT(CIO io, ref CmdDebug p, short EnStatus)
        {
            short ret = 0;
            short len = 0;
            short status = 0;

            p.cmdType = 11;
            p.cmdName = "SOFTWARE_WDT_ENABLE_STATUS";

            switch (io.useProtocol)
            {
                case AsciiProtocol.Auto:
                case AsciiProtocol.DCON:
                    if (io.module.moduleType == Module.AIModule)
                    {
                        return ret;     //DCON no command for this function.
                    }
                    break;              //end io.module.moduleType
                case AsciiProtocol.ModRTU:
                case AsciiProtocol.ModASCII:
                case AsciiProtocol.Modbus:
                    {
                        // The defaults are address 5 and count 0. On a hit, regCount becomes the
                        // coil that is written.
                        ushort startAddr = 5;
                        ushort regCount = 0;
                        string mfunCode = string.Empty;

                        if (!ModbusTable.GetModbus(io, p, ref startAddr, ref regCount))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");

                            // The fallback is a standard write-single-coil frame (function 05) for
                            // coil 0x0115, with value FF00 for on and 0000 for off: "01 05 01 15
                            // FF 00" enables at address 1.
                            if(EnStatus > 0)
                                p.cmd = string.Format("{0:X2} {1:X2} 01 15 FF 00", io.netAddress, startAddr);
                            else
                                p.cmd = string.Format("{0:X2} {1:X2} 01 15 00 00", io.netAddress, startAddr);

                            byte[] buf = Protocol.ModbusStrToByte(p.cmd);
                            byte[] recBuf = new byte[1024];
                            ret = io.doModbusCmd(p, (short)buf.Length, buf, ref len, recBuf, ref status);

                            if (ret == ComStatus.Success)
                            {
                                p.responseTime = status;
                                p.rec = Protocol.ModbusByteToStr(recBuf, len);
                                ret = ComStatus.Success;
                            }
                            else
                            {
                                p.responseTime = status;
                                p.rec = Protocol.ModbusByteToStr(recBuf, len);
                            }
                        }
                        else
                        {
                            // With a table entry, regCount is passed to modWriteSingleCoil as the
                            // coil to write.
                            if(EnStatus > 0)
                                ret = ModFun.modWriteSingleCoil(io, ref p, regCount, true);
                            else
                                ret = ModFun.modWriteSingleCoil(io, ref p, regCount, false);
                        }
                    }
                    break;
                case AsciiProtocol.APCON:
                case AsciiProtocol.BACnetMstp:
                case AsciiProtocol.CANOpen:
                    ret = 13;
                    break;
                default:
                    ret = 13;
                    break;
            } //end switch io.useProtocol

            return ret;
        }

        /// <summary>
        /// Reads the software watchdog enable flag, over DCON with "~AARD" and over Modbus as a
        /// coil. The Modbus path also writes a text description and, before the first update
        /// finishes, replays the value through SetSoftWDT.
        /// </summary>
        public static short GetSoftWDT(CIO io, ref CmdDebug p, ref short EnStatus)
        {
            short ret = 0;
            short len = 0;
            short status = 0;
            int index = -1;
            string rec = string.Empty;
            string offlineCmd = string.Empty;
            string s = string.Empty;

            p.cmdType = 10;
            p.cmdName = "SOFTWARE_WDT_ENABLE_STATUS";

            switch (io.useProtocol)
            {
                case AsciiProtocol.Auto:
                case AsciiProtocol.DCON:
                    if (io.module.moduleType == Module.AIModule)
                    {
                        string d = string.Empty; 
                        string recVal = string.Empty;
                        

                        if (io.module.moduleType == Module.AIModule)
                        {
                            // Address 1 gives "~01RD".
                            d = string.Format("~{0:X2}RD", io.netAddress);
                        }
                        else
                        {
                            return 13;
                        }

                        p.cmd = d;
                        // No offline list is consulted here, and the command is sent even when
                        // io.isOffline is set.
                        ret = io.doDCONCmd(p, ref len, d, ref recVal, ref status);

                        if (ret == ComStatus.Success)
                        {
                            // Two decimal digits are parsed after the '!' check. A non-numeric
                            // reply still throws here instead of returning SyntaxError.
                            p.responseTime = status;
                            p.rec = recVal;

                            // A reply such as "!0101" yields 1, taken from the two characters
                            // after "!AA".
                            if (recVal[0] != '!')
                            {
                                ret = ComStatus.SyntaxError;
                            }
                            else
                                EnStatus = Convert.ToInt16(recVal.Substring(3, 2));
                        }
                        // Returning here keeps the DCON path away from the shared code below.
                        // Non-AI modules reach the break with ret 0.
                        return ret;
                    }
                    break;      //end io.module.moduleType
                case AsciiProtocol.ModRTU:
                case AsciiProtocol.ModASCII:
                case AsciiProtocol.Modbus:
                    {
                        ushort startAddr = 1;
                        ushort regCount = 0;
                        string mfunCode = string.Empty;

                        if (!ModbusTable.GetModbus(io, p, ref startAddr, ref regCount))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            // The fallback is a standard read-coils frame (function 01) for one
                            // coil at 0x0115, for example "01 01 01 15 00 01".
                            p.cmd = string.Format("{0:X2} {1:X2} 01 15 00 01",
                                io.netAddress, startAddr);

                            byte[] buf = Protocol.ModbusStrToByte(p.cmd);
                            byte[] recBuf = new byte[1024];
                            ret = io.doModbusCmd(p, (short)buf.Length, buf, ref len, recBuf, ref status);

                            if (ret == ComStatus.Success)
                            {
                                // The reply is address, function, byte count, then data, so index
                                // 3 is the first data byte and it becomes EnStatus.
                                EnStatus = (byte)recBuf[3];
                                p.responseTime = status;
                                p.rec = Protocol.ModbusByteToStr(recBuf, len);
                                ret = ComStatus.Success;
                            }
                            else
                            {
                                p.responseTime = status;
                                p.rec = Protocol.ModbusByteToStr(recBuf, len);
                            }
                        }
                        else
                        {
                            byte[] EnableState = new byte[1] { 0 };

                            // Reads one coil into the one-byte EnableState. On failure EnStatus
                            // keeps its incoming value.
                            ret = ModFun.modReadCoils(io, ref p, startAddr, regCount, 1, 1, EnableState);

                            if (ret == ComStatus.Success)
                            {
                                EnStatus = (short)EnableState[0];
                                ret = ComStatus.Success;
                            }
                        }

                        // EnStatus is used directly as an index into Var.checksumStr, so it must
                        // be a valid index there or this line throws. It runs after both lookup
                        // outcomes and after failed reads.
                        s = Var.checksumStr[EnStatus];
                        io.UpdateDescr(ref io, p.cmdName, s);

                        // Unlike the LED getters, this sets needUpdateSetCmd on the new setCmd
                        // record that SetSoftWDT receives.
                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug setCmd = new CmdDebug("SET");
                            setCmd.needUpdateSetCmd = true;                            
                            SetSoftWDT(io, ref setCmd, EnStatus);
                            setCmd.needUpdateSetCmd = false;
                        }
                    }
                    break;
                case AsciiProtocol.APCON:
                case AsciiProtocol.BACnetMstp:
                case AsciiProtocol.CANOpen:
                    ret = 13;
                    break;
                default:
                    ret = 13;
                    break;
            } //end switch io.useProtocol

            return ret;
        }

        /// <summary>
        /// Writes the moving-average setting as one integer over Modbus; DCON returns 0 with no
        /// command.
        /// </summary>
        public static short SetMoveAvg(CIO io, ref CmdDebug p, short avg)
        {
            short ret = 0;
            short len = 0;
            short status = 0;            
            p.cmdType = 11;
            p.cmdName = "MOVING_AVG";

            switch (io.useProtocol)
            {
                case AsciiProtocol.Auto:
                case AsciiProtocol.DCON:
                    if (io.module.moduleType == Module.AIModule)
                    {
                        return ret;     //DCON no command for this function.
                    }
                    break;              //end io.module.moduleType
                case AsciiProtocol.ModRTU:
                case AsciiProtocol.ModASCII:
                case AsciiProtocol.Modbus:
                    {
                        // The defaults are address 5 and count 0. regCount from the lookup is the
                        // register that modWriteInt writes.
                        ushort startAddr = 5;
                        ushort regCount = 0;
                        string mfunCode = string.Empty;

                        // If the lookup fails, nothing is written.
                        if (!ModbusTable.GetModbus(io, p, ref startAddr, ref regCount))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }
                        else
                            ret = ModFun.modWriteInt(io, ref p, regCount, avg);
                    }
                    break;  //end io.useProtocol Modbus
                case AsciiProtocol.APCON:
                case AsciiProtocol.BACnetMstp:
                case AsciiProtocol.CANOpen:
                    ret = 13;
                    break;
                default:
                    ret = 13;
                    break;
            } //end switch io.useProtocol

            return ret;
        }

        /// <summary>
        /// Reads the moving-average setting over Modbus. The read happens even when the table
        /// lookup fails, in which case the defaults startAddr 1 and regCount 0 are used.
        /// </summary>
        public static short GetMoveAvg(CIO io, ref CmdDebug p, ref ushort avg)
        {
            short ret = 0;
            short len = 0;
            short status = 0;
            int index = -1;
            string rec = string.Empty;
            string offlineCmd = string.Empty;
            string s = string.Empty;

            p.cmdType = 10;
            p.cmdName = "MOVING_AVG";

            switch (io.useProtocol)
            {
                case AsciiProtocol.Auto:
                case AsciiProtocol.DCON:
                    if (io.module.moduleType == Module.AIModule)
                    {
                        return ret;     //DCON no command for this function.
                    }
                    break;      //end io.module.moduleType
                case AsciiProtocol.ModRTU:
                case AsciiProtocol.ModASCII:
                case AsciiProtocol.Modbus:
                    {
                        ushort startAddr = 1;
                        ushort regCount = 0;
                        string mfunCode = string.Empty;

                        if (!ModbusTable.GetModbus(io, p, ref startAddr, ref regCount))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }

                        ushort TempInteger = 0;
                        ret = ModFun.modReadInt(io, ref p, startAddr, regCount, ref TempInteger);

                        // On a failed read avg keeps the caller's value, which is still written to
                        // the description and replayed below.
                        if (ret == ComStatus.Success)
                        {
                            avg = TempInteger;
                            ret = ComStatus.Success;
                        }

                        // The description reads "Moving averaging " plus the decimal value, for
                        // example "Moving averaging 4".
                        s = "Moving averaging " + avg.ToString();
                        io.UpdateDescr(ref io, p.cmdName, s);

                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug setCmd = new CmdDebug("SET");
                            setCmd.needUpdateSetCmd = true;
                            // avg is cast to short for the setter, so values above 32767 become
                            // negative while keeping their bits.
                            SetMoveAvg(io, ref setCmd, (short)avg);
                            setCmd.needUpdateSetCmd = false;
                        }
                    }
                    break;
                case AsciiProtocol.APCON:
                case AsciiProtocol.BACnetMstp:
                case AsciiProtocol.CANOpen:
                    ret = 13;
                    break;
                default:
                    ret = 13;
                    break;
            } //end switch io.useProtocol

            return ret;
        }

        /// <summary>
        /// Sends "$AAS1" to an AI module, for example "$01S1". The reply is checked for a leading
        /// '!' but is not stored in p.rec. ModRTU and Modbus return 13, while protocols with no
        /// case, such as ModASCII, leave ret at 0.
        /// </summary>
        public static short ReloadCalibration(CIO io, ref CmdDebug p)
        {
            short ret = 0;
            short len = 0;
            short status = 0;

            p.cmdType = 11;
            p.cmdName = "RELOAD_AI_CALIBRATION";

            switch (io.useProtocol)
            {
                case AsciiProtocol.Auto:
                case AsciiProtocol.DCON:
                    string c = string.Empty;
                    string resp = string.Empty;

                    if (io.module.moduleType == Module.AIModule)
                    {
                        c = string.Format("${0:X2}S1", io.netAddress);
                    }

                    // Non-AI modules leave c empty, and it is still passed to doDCONCmd.
                    p.cmd = c;
                    ret = io.doDCONCmd(p, ref len, c, ref resp, ref status);

                    if (ret == ComStatus.Success)
                    {
                        p.responseTime = status;

                        if (resp[0] != '!')
                        {
                            ret = ComStatus.SyntaxError;
                        }
                    }
                    break; //end io.useProtocol DCON
                case AsciiProtocol.ModRTU:
                case AsciiProtocol.Modbus:
                    ret = 13;
                    break;
            } //end io.useProtocol

            return ret;
        }

        /// <summary>
        /// Sends "~AAEs" with status as one hex digit: address 1 and status 1 give "~01E1". Because
        /// the parameter is named status, the response time is collected in s.
        /// </summary>
        public static short SetCalibrationStatus(CIO io, ref CmdDebug p, short status)
        {
            short ret = 0;
            short len = 0;
            short s = 0;

            p.cmdType = 11;
            p.cmdName = "AI_ENABLE_CALIBRATION";

            switch (io.useProtocol)
            {
                case AsciiProtocol.Auto:
                case AsciiProtocol.DCON:
                    string c = string.Empty;
                    string resp = string.Empty;

                    if (io.module.moduleType == Module.AIModule)
                    {
                        c = string.Format("~{0:X2}E{1:X1}", io.netAddress, status);
                    }

                    p.cmd = c;
                    ret = io.doDCONCmd(p, ref len, c, ref resp, ref s);

                    if (ret == ComStatus.Success)
                    {
                        p.responseTime = s;

                        if (resp[0] != '!')
                        {
                            ret = ComStatus.SyntaxError;
                        }
                    }
                    break; //end io.useProtocol DCON
                case AsciiProtocol.ModRTU:
                case AsciiProtocol.Modbus:
                    ret = 13;
                    break;
            } //end io.useProtocol

            return ret;
        }

        /// <summary>
        /// Zero calibration. chIndex -1 sends "$AA1" for the whole module; any other value sends a
        /// per-channel command whose digit after the address depends on the model.
        /// </summary>
        public static short SetAIZeroCalibration(CIO io, ref CmdDebug p, short chIndex)
        {
            short ret = 0;
            short len = 0;
            short s = 0;

            p.cmdType = 11;
            p.cmdName = "AI_ZERO_CALIBRATION";

            switch (io.useProtocol)
            {
                case AsciiProtocol.Auto:
                case AsciiProtocol.DCON:
                    string c = string.Empty;
                    string resp = string.Empty;

                    if (io.module.moduleType == Module.AIModule)
                    {
                        if (chIndex == -1)
                        {
                            c = string.Format("${0:X2}1", io.netAddress);
                        }
                        else
                        {
                            // IDs containing 7019, 7005 or 7015 use '0' here and '1' for span, and
                            // all others the reverse. Address 2 with channel 3 gives "$020C3" on a
                            // 7019 and "$021C3" elsewhere. Channels 0 to 15 take one hex digit.
                            if (io.module.ID.IndexOf("7019") >= 0
                                || io.module.ID.IndexOf("7005") >= 0
                                || io.module.ID.IndexOf("7015") >= 0)
                                c = string.Format("${0:X2}0C{1:X1}", io.netAddress, chIndex);
                            else
                                c = string.Format("${0:X2}1C{1:X1}", io.netAddress, chIndex);
                        }
                    }

                    p.cmd = c;
                    ret = io.doDCONCmd(p, ref len, c, ref resp, ref s);

                    if (ret == ComStatus.Success)
                    {
                        p.responseTime = s;

                        if (resp[0] != '!')
                        {
                            ret = ComStatus.SyntaxError;
                        }
                    }
                    break; //end io.useProtocol DCON
                case AsciiProtocol.ModRTU:
                case AsciiProtocol.Modbus:
                    ret = 13;
                    break;
            } //end io.useProtocol

            return ret;
        }

        /// <summary>
        /// Span calibration, mirroring SetAIZeroCalibration. chIndex -1 sends "$AA0", and the
        /// per-channel digit is the opposite of the zero command for the same model: "$021C3" on a
        /// 7019 for address 2, channel 3.
        /// </summary>
        public static short SetAISpanCalibration(CIO io, ref CmdDebug p, short chIndex)
        {
            short ret = 0;
            short len = 0;
            short s = 0;

            p.cmdType = 11;
            p.cmdName = "AI_SPAN_CALIBRATION";

            switch (io.useProtocol)
            {
                case AsciiProtocol.Auto:
                case AsciiProtocol.DCON:
                    string c = string.Empty;
                    string resp = string.Empty;

                    if (io.module.moduleType == Module.AIModule)
                    {
                        if (chIndex == -1)
                        {
                            c = string.Format("${0:X2}0", io.netAddress);
                        }
                        else
                        {
                            if (io.module.ID.IndexOf("7019") >= 0
                                || io.module.ID.IndexOf("7005") >= 0
                                || io.module.ID.IndexOf("7015") >= 0)
                                c = string.Format("${0:X2}1C{1:X1}", io.netAddress, chIndex);
                            else
                                c = string.Format("${0:X2}0C{1:X1}", io.netAddress, chIndex);
                        }
                    }

                    p.cmd = c;
                    ret = io.doDCONCmd(p, ref len, c, ref resp, ref s);

                    if (ret == ComStatus.Success)
                    {
                        p.responseTime = s;

                        if (resp[0] != '!')
                        {
                            ret = ComStatus.SyntaxError;
                        }
                    }
                    break; //end io.useProtocol DCON
                case AsciiProtocol.ModRTU:
                case AsciiProtocol.Modbus:
                    ret = 13;
                    break;
            } //end io.useProtocol

            return ret;
        }
    } //end class AIProtocol
} //end namespace LANNOTRA
