/*
 * Builds command strings and frames for the ASCII command set (the DCON and FREE formats) or for
 * Modbus, and uses them to read or write a module's cold-junction settings: an enable flag, a
 * module-wide or per-channel offset, the cold-junction temperature, a per-channel temperature
 * offset and an open-detection flag. Every method takes a CIO for addressing, protocol and cached
 * state, and a CmdDebug that receives the command name, sent text, reply and response time. Each
 * method returns an ERROR_CODE value as Int16. With an offline command list, getters build a reply
 * from the stored command, and a real reply overwrites it when the device is online. Successful
 * reads write back the stored command and description. On Modbus, before the device's first update
 * finishes, the matching setter is called once.
 */
namespace LANNOTRA {
    using System;

    public static partial class AIProtocol {

        /// <summary>
        /// Reads the enable flag into CJCStatus. On the ASCII path the value is one decimal digit
        /// in the reply. On Modbus it is either byte 3 of a raw reply or one coil. The CJCStatus
        /// caller's value is left unchanged when the read fails.
        /// </summary>
        public static Int16 GetCJCStatus(CIO io, ref CmdDebug p, ref Int16 CJCStatus) {
            Int16 sendLen = 0;
            Int16 responseTimeX = 0;
            Int16 rc = 0;
            Int32 Index = -1;
            String tmp = String.Empty;
            String onlineCmd = String.Empty;
            // This getter tags itself with the literal 0xA rather than CMD_TYPE.GET_CMD, as
            // Get_Thermocouple_EnDetection does on its ASCII path.
            p.cmdType = 0xA;
            p.cmdName = "CJC_ENABLE_STATUS";

            // Any protocol value that sorts below UART_FORMAT.MODBUS takes the ASCII branch; all
            // others are handled as Modbus.
            if (io.useProtocol < (short)UART_FORMAT.MODBUS) {

                // DCON protocol

                String tmpStr = String.Empty;
                String response = String.Empty;

                // Stand-alone UART modules are addressed by two hex address digits, so address 1
                // gives "~01C". Slot modules add S and one hex slot digit, so address 1, slot 2
                // gives "~01S2C".
                if (io.module.moduleType == (short)DEVICE_TYPE.UART) {

                    //// For address 0-255.

                    tmpStr = String.Format("~{0:X2}C", io.netAddress);


                } else {

                    //// For slot 0-9 & address 0-15.

                    tmpStr = String.Format("~{0:X2}S{1:X1}C", io.netAddress, io.slotLocate);

                }


                p.cmd = tmpStr;
                // With a stored command list, a reply is built offline from the stored command so
                // the parse below still has input. A missing entry (empty string or negative
                // Index) gives UNDEFINED_CMD, and the later online call replaces that rc.
                if (io.hasOfflineCmdList && !io.module.remote8K) {
                    Index = -1;
                    onlineCmd = io.GetCmd("CJC_ENABLE_STATUS", ref Index);
                    if (onlineCmd == String.Empty || Index < 0)
                        rc = (Int16)ERROR_CODE.UNDEFINED_CMD;
                    else {
                        // The two characters just before the last one in the stored command are
                        // read as a hex byte, and that byte becomes the reply's first character.
                        // The address and the stored character at index 3 follow it.
                        string tmpA = Convert.ToChar(Convert.ToByte(onlineCmd.Substring(onlineCmd.Length - 3, 2), 16)).ToString();
                        string tmpX = onlineCmd.Substring(3, 1);
                        response = String.Format("{0}{1:X2}{2}", tmpA, io.netAddress, tmpX);
                        rc = (Int16)ERROR_CODE.NO_ERROR;
                    }
                }

                // When online, the device reply and its rc replace anything built offline, so
                // offline data only survives while isOffline is true.
                if (false == io.isOffline) {
                    rc = io.doDCONCmd(p, ref sendLen, p.cmd, ref response, ref responseTimeX);
                }

                if (rc == (Int16)ERROR_CODE.NO_ERROR) {
                    p.responseTime = responseTimeX;
                    p.rec = response;
                    // A good reply is '!', two address digits, then the status digit at index 3.
                    // For example "!011" gives CJCStatus 1. Convert.ToInt16 parses that digit as
                    // decimal and throws FormatException if it is not a digit.
                    if (response[0] == '!') {
                        CJCStatus = Convert.ToInt16(response.Substring(3, 1));
                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                            Index = -1;
                            onlineCmd = io.GetCmd("CJC_ENABLE_STATUS", ref Index);

                            string tmpX = response.Substring(3);
                            // The stored command is rebuilt from the fixed prefix, everything
                            // after the address, and the fixed suffix. That lets a later offline
                            // read reproduce this value through the Substring calls above.
                            onlineCmd = "7EC" + tmpX + "21F";
                            string sRc = io.UpdateCmd(ref Index, "CJC_ENABLE_STATUS", onlineCmd);
                            // The status is used as an index into Var.checksumStr to pick the
                            // description text stored for this command.
                            string sV = Var.checksumStr[CJCStatus];
                            io.UpdateDescr(ref io, "CJC_ENABLE_STATUS", sV);


                        }
                        rc = (Int16)ERROR_CODE.NO_ERROR;
                    } else
                        rc = (Int16)ERROR_CODE.ERROR_RESPONSE;
                }
            } else {

                // Modbus protocol

                UInt16 addr = 70;
                UInt16 rw = 0;
                String sModel = String.Empty;

                // When the table has no entry, the miss is only logged. addr and rw keep their
                // defaults of 70 and 0, so execution continues on the raw-frame path below.
                if (false == ModbusTable.GetModbus(io, p, ref addr, ref rw))
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                // An addr still at 70 means a hand-built frame with the address byte formatted as
                // hex (70 prints as 46). Any other addr means the table supplied a coil address.
                if (addr == 70) {
                    p.cmd = String.Format("{0:X2} {1:X2} 2D 00",
                            io.netAddress,
                            addr);
                    byte[] cmdByte = Protocol.ModbusStrToByte(p.cmd);
                    byte[] responseByte = new byte[1024];
                    rc = (Int16)io.doModbusCmd(p, (Int16)cmdByte.Length, cmdByte, ref sendLen,
                                                responseByte, ref responseTimeX);

                    if (rc == (Int16)ERROR_CODE.NO_ERROR) {
                        // The flag is taken from byte 3 of the raw reply buffer. The buffer is
                        // 1024 bytes, so this index is always within it.
                        CJCStatus = (Int16)responseByte[3];
                        p.responseTime = responseTimeX;
                        p.rec = Protocol.ModbusByteToStr(responseByte, sendLen);
                        rc = (Int16)ERROR_CODE.NO_ERROR;

                        string tmpStr = Var.checksumStr[CJCStatus];
                        io.UpdateDescr(ref io, p.cmdName, tmpStr);
                    } else {
                        p.responseTime = responseTimeX;
                        p.rec = Protocol.ModbusByteToStr(responseByte, sendLen);
                    }
                } else {
                    byte[] ReadByte = new byte[1];
                    // The table path reads a single coil at addr with rw, and the first byte of
                    // ReadByte becomes the flag.
                    rc = ModFun.modReadCoils(io, ref p, addr, rw, 1, 1, ReadByte);
                    if (rc == (Int16)ERROR_CODE.NO_ERROR) {
                        CJCStatus = ReadByte[0];

                        string tmpStr = Var.checksumStr[CJCStatus];
                        io.UpdateDescr(ref io, p.cmdName, tmpStr);
                    }
                }

                // update SETCmd once after start up
                if (!io.hasFinishFirstUpdate) {
                    // This runs only until the first update finishes, and even after a failed
                    // read, passing whatever CJCStatus holds. needUpdateSetCmd is raised on p, not
                    // on the fresh "SET" CmdDebug given to SetCJCStatus, and is cleared
                    // afterwards.
                    p.needUpdateSetCmd = true;
                    CmdDebug initP = new CmdDebug("SET");
                    AIProtocol.SetCJCStatus(io, ref initP, CJCStatus);
                    p.needUpdateSetCmd = false;
                }
            }


            return rc;
        }

        /// <summary>
        /// Writes a cold-junction offset in raw integer units. chIndex -1 targets the whole module
        /// and any other value targets one channel. Only the DCON, FREE and three Modbus formats
        /// are accepted; anything else returns NOT_SUPPORT without sending.
        /// </summary>
        public static Int16 SetCJCOffset(CIO io, ref CmdDebug p, Int16 chIndex, Int16 CJCOffset) {

            Int16 sendLen = 0;
            Int16 responseTimeX = 0;
            Int16 rc = 0;
            Int32 Index = -1;

            p.cmdType = (Int16)CMD_TYPE.SET_CMD;

            // The same -1 convention picks the name used for logging, table lookup and description
            // updates.
            if (chIndex == -1)
                p.cmdName = "MODULE_CJC_OFFSET";
            else
                p.cmdName = Var.CHStr(chIndex) + "CJC_OFFSET";

            // DCON protocol.
            switch (io.useProtocol) {

                case (int)UART_FORMAT.DCON:
                case (int)UART_FORMAT.FREE:
                    String tmpStr = String.Empty;
                    string onlineCmd = String.Empty;
                    // Four command shapes come from two choices: UART address versus address plus
                    // slot, and module versus channel. On UART the channel suffix C plus a hex
                    // digit follows the value; on slot modules it comes before the 9.
                    if (io.module.moduleType == (short)DEVICE_TYPE.UART) {

                        //// For address 0-255.
                        if (chIndex == -1) {
                            // The sign is written as + or - followed by four hex digits of the
                            // magnitude. For example, -25 at address 1 gives "$019-0019". Math.Abs
                            // throws OverflowException for Int16.MinValue.
                            if (CJCOffset >= 0)
                                tmpStr = String.Format("${0:X2}9+{1:X4}", io.netAddress, CJCOffset & 0xFFFF);
                            else
                                tmpStr = String.Format("${0:X2}9-{1:X4}", io.netAddress, Math.Abs(CJCOffset) & 0xFFFF);

                        } else {

                            if (CJCOffset >= 0)
                                tmpStr = String.Format("${0:X2}9+{1:X4}C{2:X1}", io.netAddress, CJCOffset & 0xFFFF, chIndex);
                            else
                                tmpStr = String.Format("${0:X2}9-{1:X4}C{2:X1}", io.netAddress, Math.Abs(CJCOffset) & 0xFFFF, chIndex);
                        }
                    } else {

                        //// For slot 0-9 & address 0-15.

                        if (chIndex == -1) {
                            if (CJCOffset >= 0)
                                tmpStr = String.Format("${0:X2}S{1:X1}9+{2:X4}", io.netAddress, io.slotLocate, CJCOffset & 0xFFFF);
                            else
                                tmpStr = String.Format("${0:X2}S{1:X1}9-{2:X4}", io.netAddress, io.slotLocate, Math.Abs(CJCOffset) & 0xFFFF);
                        } else {
                            if (CJCOffset >= 0)
                                tmpStr = String.Format("${0:X2}S{1:X1}C{2:X1}9+{3:X4}", io.netAddress, io.slotLocate, chIndex, CJCOffset & 0xFFFF);
                            else
                                tmpStr = String.Format("${0:X2}S{1:X1}C{2:X1}9-{3:X4}", io.netAddress, io.slotLocate, chIndex, Math.Abs(CJCOffset) & 0xFFFF);
                        }
                    }

                    p.cmd = tmpStr;
                    // Offline, SetCmd is passed the hex code of the first character, the entry
                    // name, and the text after the first character and two address digits. Index
                    // below 0 after the call yields UNDEFINED_CMD.
                    if (io.hasOfflineCmdList && !io.module.remote8K) {
                        Index = -1;
                        string tmpStrr = tmpStr.Substring(3);
                        string tmpV = String.Empty;
                        if (chIndex == -1)
                            tmpV = "MODULE_CJC_OFFSET";
                        else
                            tmpV = String.Format("CH{0}_CJC_OFFSET", chIndex);
                        io.SetCmd(ref Index, String.Format("{0:X2}", Convert.ToByte(tmpStr[0])), tmpV, tmpStrr, ref onlineCmd);
                        if (Index < 0)
                            rc = (Int16)ERROR_CODE.UNDEFINED_CMD;
                        else
                            rc = (Int16)ERROR_CODE.NO_ERROR;
                    }

                    // When online, onlineCmd is overwritten by the device reply, and rc from the
                    // transfer replaces the offline result.
                    if (false == io.isOffline) {
                        rc = io.doDCONCmd(p, ref sendLen, p.cmd, ref onlineCmd, ref responseTimeX);
                    }

                    if (rc == (Int16)ERROR_CODE.NO_ERROR) {
                        p.responseTime = responseTimeX;
                        p.rec = onlineCmd;
                        // Only a reply starting with '!' counts as accepted; any other first
                        // character gives ERROR_RESPONSE.
                        if (onlineCmd[0] != '!') {
                            rc = (Int16)ERROR_CODE.ERROR_RESPONSE;
                        }
                    }
                    break;
                    
                //// Modbus protocol

                case (int)UART_FORMAT.MODBUS:
                case (int)UART_FORMAT.MODBUSHEX:
                case (int)UART_FORMAT.MODBUSASCII:
                    Int16 CJCOffsetX = 0;
                    UInt16 addr = 70;
                    UInt16 rw = 0;
                    String sModel = String.Empty;

                    if (false == ModbusTable.GetModbus(io, p, ref addr, ref rw))
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                    CJCOffsetX = CJCOffset;
                    
                    // addr still at the default 70 means a raw frame is built by hand. A
                    // table-supplied addr writes through modWriteInt with rw instead.
                    if (addr == 70) {
                        if (chIndex == -1) {
                            // The module-wide value is also cached in io.rtuAO at index 490 before
                            // sending, so the cache changes even if the send fails.
                            io.rtuAO[490] = CJCOffsetX;
                            p.cmd = String.Format("{0:X2} {1:X2} 2C 00 {2:X2} {3:X2}",
                                        io.netAddress, 
                                        addr,
                                        ((CJCOffsetX >> 8) & 0xFF),
                                        CJCOffsetX & 0xFF);
                        } else {
                            // Per-channel values are cached at rtuAO index 352 plus the channel,
                            // so channel 3 lands at 355.
                            io.rtuAO[352 + chIndex] = CJCOffsetX;
                            // On modules whose ID contains "7019" or "8019" the full 16-bit value is sent.
                            // Other modules get a zero high byte and only the low byte, so their
                            // range is the values a signed byte can hold. Channels are addressed
                            // as 0x80 plus the index.
                            if (io.module.ID.IndexOf("7019") >= 0 || io.module.ID.IndexOf("8019") >= 0) {
                                p.cmd = String.Format("{0:X2} {1:X2} 2C {2:X2} {3:X2} {4:X2}",
                                            io.netAddress, 
                                            addr,
                                            (0x80 + chIndex),
                                            ((CJCOffsetX >> 8) & 0xFF),
                                            CJCOffsetX & 0xFF);
                            } else {
                                 p.cmd = String.Format("{0:X2} {1:X2} 2C {2:X2} 00 {3:X2}",
                                            io.netAddress, 
                                            addr,
                                            (0x80 + chIndex),
                                            CJCOffsetX & 0xFF);
                            }
                        }
                        // The text frame is turned into bytes and sent. sendLen comes back as the
                        // reply length, and the reply is recorded on p whether or not rc is
                        // NO_ERROR.
                        byte[] cmdByte = Protocol.ModbusStrToByte(p.cmd);
                        byte[] responseByte = new byte[1024];
                        rc = (Int16)io.doModbusCmd(p, (Int16)cmdByte.Length, cmdByte, ref sendLen,
                                                    responseByte, ref responseTimeX);
                        if (rc == (Int16)ERROR_CODE.NO_ERROR) {
                            p.responseTime = responseTimeX;
                            p.rec = Protocol.ModbusByteToStr(responseByte, sendLen);
                            rc = (Int16)ERROR_CODE.NO_ERROR;
                        } else {
                            p.responseTime = responseTimeX;
                            p.rec = Protocol.ModbusByteToStr(responseByte, sendLen);
                        }
                    } else {
                        // Only the low byte is kept and sign-extended by hand. For example, -5
                        // becomes 0xFFFB, which is -5 as Int16, while 300 becomes 44. The table
                        // path therefore carries values from -128 to 127.
                        if (CJCOffsetX < 0)
                            rc = ModFun.modWriteInt(io, ref p, rw, (Int16)(0xFF00 | (CJCOffsetX & 0xFF)));
                        else
                            rc = ModFun.modWriteInt(io, ref p, rw, (Int16)(CJCOffsetX & 0xFF));
                    }
                    break;

                // UART_FORMAT values outside the five listed cases reach here.
                default:
                    rc = (Int16)ERROR_CODE.NOT_SUPPORT;
                    break;
            }

            return rc;
        }

        /// <summary>
        /// Reads a cold-junction offset and scales it to a float. The divisor depends on slotComportNumber,
        /// on whether the read is module-wide or per channel, and on the model, so changes must
        /// keep the three branches aligned with SetCJCOffset.
        /// </summary>
        public static Int16 GetCJCOffset(CIO io, ref CmdDebug p, Int16 chIndex, ref float CJCOffset) {

            // chIndex -1 again selects the module-wide value. The float CJCOffset is written only
            // on a parsed reply, so on any failure it keeps the caller's value.
            Int16 sendLen = 0;
            Int16 responseTimeX = 0;
            Int16 rc = 0;
            Int32 Index = -1;
            String tmpStr = String.Empty;
            String onlineCmd = String.Empty;
            p.cmdType = (Int16)CMD_TYPE.GET_CMD;
            if (chIndex == -1)
                p.cmdName = "MODULE_CJC_OFFSET";
            else
                p.cmdName = Var.CHStr(chIndex) + "CJC_OFFSET";


            // DCON protocol
            if (io.useProtocol < (int)UART_FORMAT.MODBUS) {

                String sTmp = String.Empty;
                string response = String.Empty;

                // The read command mirrors SetCJCOffset's addressing. For example, "$019" reads
                // the module at address 1 and "$019C2" reads channel 2; on slot modules the C part
                // comes before the 9.
                if (io.module.moduleType == (short)DEVICE_TYPE.UART) {

                    //// For address 0-255.
                    if (chIndex == -1) {
                        sTmp = String.Format("${0:X2}9", io.netAddress);
                    } else {
                        sTmp = String.Format("${0:X2}9C{1:X1}", io.netAddress, chIndex);
                    }



                } else {

                    //// For slot 0-9 & address 0-15.

                    if (chIndex == -1) {
                        sTmp = String.Format("${0:X2}S{1:X1}9", io.netAddress, io.slotLocate);
                    } else {
                        sTmp = String.Format("${0:X2}S{1:X1}C{2:X1}9", io.netAddress, io.slotLocate, chIndex);
                    }
                }

                p.cmd = sTmp;
                // The offline reply is rebuilt from the stored set command. Characters 3 to 7 of
                // it are the sign and four hex digits that a set command writes there.
                if (io.hasOfflineCmdList && !io.module.remote8K) {
                    Index = -1;
                    string tmpV = String.Empty;
                    if (chIndex == -1)
                        tmpV = "MODULE_CJC_OFFSET";
                    else
                        tmpV = String.Format("CH{0}_CJC_OFFSET", chIndex);

                    onlineCmd = io.GetCmd(tmpV, ref Index);
                    if (onlineCmd == String.Empty || Index < 0)
                        rc = (Int16)ERROR_CODE.UNDEFINED_CMD;
                    else {
                        string tmpA = Convert.ToChar(Convert.ToByte(onlineCmd.Substring(onlineCmd.Length - 3, 2), 16)).ToString();
                        string tmpX = onlineCmd.Substring(3, 5);
                        response = String.Format("{0}{1:X2}{2}", tmpA, io.netAddress, tmpX);
                        rc = (Int16)ERROR_CODE.NO_ERROR;
                    }
                }

                if (false == io.isOffline) {
                    // Online replies replace the offline one, together with rc.
                    rc = io.doDCONCmd(p, ref sendLen, p.cmd, ref response, ref responseTimeX);
                }

                if (rc == (Int16)ERROR_CODE.NO_ERROR) {
                    p.responseTime = responseTimeX;
                    p.rec = response;
                    if (response[0] == '!') {

                        // The reply layout is '!', two address digits, the sign at index 3 and
                        // four hex digits at 4 to 7. For example, "!01+0019" gives tmpN 25.
                        UInt16 tmpN = Convert.ToUInt16(response.Substring(4, 4), 16);

                        if(response.Substring(3,1) == "+"){
                            // A module offset of either sign is divided by 10 when slotComportNumber
                            // is above zero, and by 100 otherwise. The negative module branch uses
                            // the same divisors. On "7019" and
                            // "8019" models a channel value of 25 reads as 0.25; on other models
                            // it reads as 2.5.
                            if (chIndex == -1) {
                                if (io.slotComportNumber > 0 )
                                    CJCOffset = tmpN / 10.0f;
                                else
                                    CJCOffset = tmpN / 100.0f;
                            } else {
                                if (io.module.ID.IndexOf("7019") >= 0 || io.module.ID.IndexOf("8019") >= 0)
                                    CJCOffset = tmpN / 100.0f;
                                else
                                    CJCOffset = tmpN / 10.0f;
                            }
                        }else if(response.Substring(3,1) == "-"){
                            // A sign character other than + or - matches neither branch, so
                            // CJCOffset keeps the caller's value while rc still becomes NO_ERROR.
                            if (chIndex == -1) {
                                if (io.slotComportNumber > 0 )
                                    CJCOffset = tmpN*(-1) / 10.0f;
                                else
                                    CJCOffset = tmpN*(-1) / 100.0f;
                            } else {
                                if (io.module.ID.IndexOf("7019") >= 0 || io.module.ID.IndexOf("8019") >= 0)
                                    CJCOffset = tmpN*(-1) / 100.0f;
                                else
                                    CJCOffset = tmpN*(-1) / 10.0f;
                            }
                        }

                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                            Index = -1;
                            string tmpV = String.Empty;
                            if (chIndex == -1)
                                tmpV = "MODULE_CJC_OFFSET";
                            else
                                tmpV = String.Format("CH{0}_CJC_OFFSET", chIndex);

                            onlineCmd = io.GetCmd(tmpV, ref Index);
                            // The write-back stores the sign and digits after the fixed prefix,
                            // plus C and the hex channel for a channel read, before the fixed
                            // suffix. It refreshes the description with the scaled float.
                            string tmpX = response.Substring(3);
                            if (chIndex == -1)
                                onlineCmd = "249" + tmpX + "21F";
                            else
                                onlineCmd = "249" + tmpX + "C" + chIndex.ToString("X") + "21F";

                            string sRc = io.UpdateCmd(ref Index, tmpV, onlineCmd);
                            string sV = CJCOffset.ToString();
                            io.UpdateDescr(ref io, tmpV, sV);


                        }
                        rc = (Int16)ERROR_CODE.NO_ERROR;
                    } else
                        rc = (Int16)ERROR_CODE.ERROR_RESPONSE;
                }


                // Modbus protocol
            } else {
                // The defaults addr 70 and rw 0x80 survive a table miss, which leads to the raw
                // frame below.
                UInt16 addr = 70;
                UInt16 rw = 0x80;
                Int16 tmpR = 0;
                String sModel = String.Empty;

                if (false == ModbusTable.GetModbus(io, p, ref addr, ref rw))
                    Document.TLog(io.module.ID, p.cmdName + " not supported");


                String sValue = String.Empty;
                if (addr == 70) {
                    // The raw read sends sub-byte 00 for the module and 0x80 plus the channel
                    // otherwise, so channel 1 sends 81.
                    if (chIndex == -1)
                        p.cmd = String.Format("{0:X2} {1:X2} 2B 00", 
                                              io.netAddress, 
                                              addr);
                    else
                        p.cmd = String.Format("{0:X2} {1:X2} 2B {2:X2}",
                                              io.netAddress, 
                                              addr,
                                              0x80 + chIndex);


                    byte[] cmdByte = Protocol.ModbusStrToByte(p.cmd);
                    byte[] responseByte = new byte[1024];
                    rc = (Int16)io.doModbusCmd(p, (Int16)cmdByte.Length, cmdByte, ref sendLen,
                                                responseByte, ref responseTimeX);

                    if (rc == (Int16)ERROR_CODE.NO_ERROR) {
                        if (chIndex == -1) {
                            // The module-wide value is bytes 3 and 4 read as a signed big-endian
                            // 16-bit number over 100. For example, FF E7 gives -25 and then -0.25.
                            tmpR = (Int16)(responseByte[3] * 256 + responseByte[4]);
                            CJCOffset = tmpR / 100.0f;
                        } else {
                            // Models whose ID contains "8018" divide by Var.gMEnginSize indexed
                            // through the channel's io.useAITypeCode entry, so the scale follows
                            // the channel's type code.
                            if (io.module.ID.IndexOf("8018") >= 0) {
                                tmpR = (Int16)(responseByte[3] * 256 + responseByte[4]);
                                CJCOffset = tmpR / (float)(Var.gMEnginSize[io.useAITypeCode[chIndex]]);
                            } else {
                                if (io.module.ID.IndexOf("7019") >= 0 || io.module.ID.IndexOf("8019") >= 0) {
                                    tmpR = (Int16)(responseByte[3] * 256 + responseByte[4]);
                                    CJCOffset = tmpR / 100.0f;
                                } else {
                                    // Other models use only byte 4 as a signed byte over 10. For
                                    // example, 0xFB gives -0.5.
                                    tmpR = responseByte[4];
                                    CJCOffset = (sbyte)tmpR / 10.0f;
                                }
                            }

                        }

                        string tmpStr2 = CJCOffset.ToString();
                        io.UpdateDescr(ref io, p.cmdName, tmpStr2);
                        p.responseTime = responseTimeX;
                        p.rec = Protocol.ModbusByteToStr(responseByte, sendLen);
                        rc = (Int16)ERROR_CODE.NO_ERROR;
                    } else {
                        p.responseTime = responseTimeX;
                        p.rec = Protocol.ModbusByteToStr(responseByte, sendLen);
                    }
                } else {
                    tmpR = 0;
                    UInt16 tmpVal = 0;
                    // The table path reads one integer and keeps only its low byte, read as
                    // signed, over 10.
                    rc = ModFun.modReadInt(io, ref p, addr, rw, ref tmpVal);
                    if (rc == (Int16)ERROR_CODE.NO_ERROR) {
                        tmpR = (Int16)tmpVal;
                        CJCOffset = ((sbyte)tmpR) / 10.0f;

                        string tmpStr2 = CJCOffset.ToString();
                        io.UpdateDescr(ref io, p.cmdName, tmpStr2);
                    }
                }

                // update SETCmd once after start up
                if (!io.hasFinishFirstUpdate) {
                    // Only the Modbus path does this. The raw integer tmpR is passed, not the
                    // scaled float, and it is 0 if the read failed.
                    p.needUpdateSetCmd = true;
                    CmdDebug initP = new CmdDebug("SET");
                    AIProtocol.SetCJCOffset(io, ref initP, chIndex, tmpR);
                    p.needUpdateSetCmd = false;
                }
            }

            return rc;
        }

        /// <summary>
        /// Reads every channel's offset in one register block, using Modbus calls whatever
        /// io.useProtocol is. CJCOffset must hold at least io.module.aiCh entries.
        /// </summary>
        public static Int16 GetAllCJCOffset(CIO io, ref CmdDebug p, float[] CJCOffset) {
            Int16 sendLen = 0;
            Int16 responseTimeX = 0;
            Int16 rc = 0;
            Int32 Index = -1;
            String tmpStr = String.Empty;
            String onlineCmd = String.Empty;
            p.cmdType = (Int16)CMD_TYPE.GET_CMD;
            p.cmdName = "ALL_CJC_OFFSET";

            UInt16 addr = 70;
            UInt16 rw = 0x80;
            String sValue = String.Empty;

            // A table miss is only logged; the defaults addr 70 and rw 0x80 are then used for the
            // block read.
            if (false == ModbusTable.GetModbus(io, p, ref addr, ref rw))
                Document.TLog(io.module.ID, p.cmdName + " not supported");

            Int16 tmpR = 0;
            UInt16[] tmpVal = new UInt16[(int)io.module.aiCh];
            rc = ModFun.modReadRegisters(io, ref p, addr, rw, (int)io.module.aiCh, tmpVal);
            if (rc == (Int16)ERROR_CODE.NO_ERROR) {
                for (int i = 0; i < (int)io.module.aiCh; i++) {
                    tmpR = (Int16)tmpVal[i];
                    // Each register keeps only its low byte, read as signed, over 10. For example,
                    // 0x00FB gives -0.5.
                    CJCOffset[i] = ((sbyte)tmpR) / 10.0f;

                    string tmpStr2 = CJCOffset[i].ToString();
                    // cmdName is overwritten per channel to build the description key, so after
                    // the loop p names the last channel rather than "ALL_CJC_OFFSET".
                    p.cmdName = "GET_" + Var.CHStr(i) + "CJC_OFFSET";
                    io.UpdateDescr(ref io, p.cmdName, tmpStr2);

                    // update SETCmd once after start up
                    if (!io.hasFinishFirstUpdate) {
                        // Before the first update finishes, each channel's raw value is also sent
                        // to SetCJCOffset with a fresh "SET" CmdDebug.
                        p.needUpdateSetCmd = true;
                        CmdDebug initP = new CmdDebug("SET");
                        AIProtocol.SetCJCOffset(io, ref initP, (Int16)i, tmpR);
                        p.needUpdateSetCmd = false;
                    }
                }
            }

            return rc;
        }

        /// <summary>
        /// Fills CJCTemp with the cold-junction temperature. Index 0 is always used; the USB-2018H
        /// and USB-4018H Modbus path fills one entry per analog channel, so the array must hold
        /// io.module.aiCh entries there.
        /// </summary>
        public static Int16 GetCJCTemp(CIO io, ref CmdDebug p, float[] CJCTemp) {
            Int16 sendLen = 0;
            Int16 responseTimeX = 0;
            Int16 rc = 0;
            Int32 Index = -1;
            String tmpStr = String.Empty;
            String onlineCmd = String.Empty;
            // The type is -1 here, not one of the CMD_TYPE values the other methods use.
            p.cmdType = -1;
            p.cmdName = "CJC_TEMPERATURE";



            // DCON protocol
            if (io.useProtocol < (short)UART_FORMAT.MODBUS) {
                String sTmp = String.Empty;
                String response = String.Empty;

                if (io.module.moduleType == (short)DEVICE_TYPE.UART) {

                    //// For address 0-255.

                    sTmp = String.Format("${0:X2}3", io.netAddress);


                } else {

                    //// For slot 0-9 & address 0-15.

                    sTmp = String.Format("${0:X2}S{1:X1}3", io.netAddress, io.slotLocate);

                }

                p.cmd = sTmp;


                // Offline there is no stored-command fallback for this read: the result is 0.0
                // with NO_ERROR.
                if (io.isOffline) {
                    CJCTemp[0] = 0.0f;
                    rc = (Int16)ERROR_CODE.NO_ERROR;
                } else {
                    rc = io.doDCONCmd(p, ref sendLen, sTmp, ref response, ref responseTimeX);
                    if (rc == (Int16)ERROR_CODE.NO_ERROR) {
                        p.responseTime = responseTimeX;
                        p.rec = response;
                        // A good reply starts with '>' followed by seven characters parsed with
                        // Var.provider. For example, ">+0025.4" gives 25.4. Any other first
                        // character gives ERROR_RESPONSE.
                        if (response[0] == '>') {
                            CJCTemp[0] = Convert.ToSingle(response.Substring(1, 7), Var.provider);
                            rc = (Int16)ERROR_CODE.NO_ERROR;
                        } else {
                            rc = (Int16)ERROR_CODE.ERROR_RESPONSE;
                        }
                    }
                }



                // Modbus protocol 
            } else {
                // On a table miss the defaults are register 4 and rw 0x80.
                UInt16 addr = 4;
                UInt16 rw = 0x80;
                String sValue = String.Empty;

                if(false == ModbusTable.GetModbus(io, p, ref addr, ref rw))
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                

                UInt16[] tmpVal = new UInt16[io.module.aiCh];

                // The two USB models read one register per channel; every other model reads a
                // single register into a new one-element array.
                if (io.module.ID.IndexOf("USB-2018H") >= 0 || io.module.ID.IndexOf("USB-4018H") >= 0) {
                    rc = ModFun.modReadRegisters(io, ref p, addr, rw, (int)io.module.aiCh, tmpVal);
                }
                else {
                    tmpVal = new UInt16[1];
                    rc = ModFun.modReadRegisters(io, ref p, addr, rw, 1, tmpVal);
                }
                if (rc == (Int16)ERROR_CODE.NO_ERROR) {
                    // Each register is read as signed 16-bit. USB models and "8018" divide by 10;
                    // others divide by 100. For example, 250 gives 25.0 on "8018" and 2.5
                    // elsewhere.
                    if (io.module.ID.IndexOf("USB-2018H") >= 0 || io.module.ID.IndexOf("USB-4018H") >= 0) {
                        for (int i = 0; i < (int)io.module.aiCh; i++)
                            CJCTemp[i] = ((Int16)tmpVal[i]) / 10.0f;
                    } else {
                        if (io.module.ID.IndexOf("8018") >= 0)
                            CJCTemp[0] = ((Int16)tmpVal[0]) / 10.0f;
                        else
                            CJCTemp[0] = ((Int16)tmpVal[0]) / 100.0f;
                    }
                }
            }



            return rc;
        }

        /// <summary>
        /// Writes one channel's temperature offset in raw integer units. Only the low byte of
        /// Offset is ever sent.
        /// </summary>
        public static Int16 SetTemperatureOffset(CIO io, ref CmdDebug p, Int16 chIndex, Int16 Offset) {

            Int16 sendLen = 0;
            Int16 responseTimeX = 0;
            Int16 rc = 0;
            Int32 Index = -1;

            p.cmdType = (Int16)CMD_TYPE.SET_CMD;

            // No module-wide form exists here; chIndex always names a channel.
            p.cmdName = Var.CHStr(chIndex) + "TEMPERATURE_OFFSET";

            // DCON protocol.
            switch (io.useProtocol) {

                case (int)UART_FORMAT.DCON:
                case (int)UART_FORMAT.FREE:
                    String tmpStr = String.Empty;
                    string onlineCmd = String.Empty;
                    // Offset & 0xFF prints as two hex digits, so -5 becomes FB. The UART form puts
                    // A2 before the channel, and the slot form puts it after.
                    if (io.module.moduleType == (int)DEVICE_TYPE.UART) {

                        //// For address 0-255.

                        tmpStr = String.Format("@{0:X2}A2C{1:X1}T{2:X2}", io.netAddress, chIndex, Offset & 0xFF);
                    } else {

                        //// For slot 0-9 & address 0-15.

                        tmpStr = String.Format("@{0:X2}S{1:X1}C{2:X1}A2T{3:X2}", io.netAddress, io.slotLocate, chIndex, Offset & 0xFF);

                    }

                    p.cmd = tmpStr;
                    // Same offline pattern as SetCJCOffset: SetCmd receives the first character's
                    // hex code, the entry name and the text after the address. Index below 0 gives
                    // UNDEFINED_CMD.
                    if (io.hasOfflineCmdList && !io.module.remote8K) {
                        Index = -1;
                        string tmpStrr = tmpStr.Substring(3);
                        string tmpV = String.Format("CH{0}_TEMPERATURE_OFFSET", chIndex);
                        io.SetCmd(ref Index, String.Format("{0:X2}", Convert.ToByte(tmpStr[0])), tmpV, tmpStrr, ref onlineCmd);
                        if (Index < 0)
                            rc = (Int16)ERROR_CODE.UNDEFINED_CMD;
                        else
                            rc = (Int16)ERROR_CODE.NO_ERROR;
                    }

                    if (false == io.isOffline) {
                        rc = io.doDCONCmd(p, ref sendLen, p.cmd, ref onlineCmd, ref responseTimeX);
                    }

                    if (rc == (Int16)ERROR_CODE.NO_ERROR) {
                        p.responseTime = responseTimeX;
                        p.rec = onlineCmd;
                        // A non-'!' reply is rejected with ERROR_RESPONSE.
                        if (onlineCmd[0] != '!') {
                            rc = (Int16)ERROR_CODE.ERROR_RESPONSE;
                        }
                    }
                    break;
                    
                //// Modbus protocol

                case (int)UART_FORMAT.MODBUS:
                case (int)UART_FORMAT.MODBUSHEX:
                case (int)UART_FORMAT.MODBUSASCII:
                    // The defaults addr 6 and rw 0 are replaced on a table hit.
                    UInt16 addr = 6;
                    UInt16 rw = 0x0;
                    String sValue = String.Empty;

                    // Here the raw frame is built only when the table lookup fails. The sub-byte
                    // base is 0xC0 for ID "tTH8" and 0x20 otherwise, plus the channel.
                    if (false == ModbusTable.GetModbus(io, p, ref addr, ref rw)) {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        if (io.module.ID == "tTH8")
                            rw = 0xc0;
                        else
                            rw = 0x20;

                        // A negative offset sends FF then the low byte. For example, -5 gives FF
                        // FB, which is the low byte sign-extended to 16 bits.
                        if (Offset < 0) {
                            p.cmd = 
                                String.Format("{0:X2} {1:X2} 01 {2:X2} FF {3:X2}",
                                                io.netAddress, 
                                                addr,
                                                (rw + chIndex),
                                                (Offset & 0xFF));
                        } else {
                            p.cmd =            
                                String.Format("{0:X2} {1:X2} 01 {2:X2} 00 {3:X2}",
                                                io.netAddress, 
                                                addr,
                                                (rw + chIndex),
                                                Offset);
                        }

                        byte[] cmdByte = Protocol.ModbusStrToByte(p.cmd);
                        byte[] responseByte = new byte[1024];
                        rc = (Int16)io.doModbusCmd(p, (Int16)cmdByte.Length, cmdByte, ref sendLen,
                                                    responseByte, ref responseTimeX);
                        if (rc == (Int16)ERROR_CODE.NO_ERROR) {
                            p.responseTime = responseTimeX;
                            p.rec = Protocol.ModbusByteToStr(responseByte, sendLen);
                            rc = (Int16)ERROR_CODE.NO_ERROR;
                        } else {
                            p.responseTime = responseTimeX;
                            p.rec = Protocol.ModbusByteToStr(responseByte, sendLen);
                        }
                    } else {
                        // The & binds tighter than |, so this equals 0xFF00 | (Offset & 0xFF).
                        // That sign-extends the low byte, as in SetCJCOffset.
                        if (Offset < 0)
                            rc = ModFun.modWriteInt(io, ref p, rw, (Int16)(0xFF00 | Offset & 0xFF));
                        else
                            rc = ModFun.modWriteInt(io, ref p, rw, (Int16)(Offset & 0xFF));
                    }
                    break;

                default:
                    rc = (Int16)ERROR_CODE.NOT_SUPPORT;
                    break;
            }

            return rc;
        }

        /// <summary>
        /// Reads one channel's temperature offset as a signed byte over 10. Offset is written only
        /// when a read succeeds.
        /// </summary>
        public static Int16 GetTemperatureOffset(CIO io, ref CmdDebug p, Int16 chIndex, ref float Offset) {
            Int16 sendLen = 0;
            Int16 responseTimeX = 0;
            Int16 rc = 0;
            Int32 Index = -1;
            String tmpStr = String.Empty;
            String onlineCmd = String.Empty;
            p.cmdType = (Int16)CMD_TYPE.GET_CMD;


            p.cmdName = Var.CHStr(chIndex) + "TEMPERATURE_OFFSET";

            // DCON protocol
            if (io.useProtocol < (int)UART_FORMAT.MODBUS) {

                String sTmp = String.Empty;
                string response = String.Empty;

                if (io.module.moduleType == (int)DEVICE_TYPE.UART) {
                    // For example, channel 2 at address 1 gives "@01A3C2" on UART and "@01S0C2A3"
                    // in slot 0.
                    sTmp = String.Format("@{0:X2}A3C{1:X1}", io.netAddress, chIndex);
                } else {
                    sTmp = String.Format("@{0:X2}S{1:X1}C{2:X1}A3", io.netAddress, io.slotLocate, chIndex);
                }


                p.cmd = sTmp;
                if (io.hasOfflineCmdList && !io.module.remote8K) {
                    Index = -1;


                    string tmpV = String.Format("CH{0}_TEMPERATURE_OFFSET", chIndex);

                    onlineCmd = io.GetCmd(tmpV, ref Index);
                    if (onlineCmd == String.Empty || Index < 0)
                        rc = (Int16)ERROR_CODE.UNDEFINED_CMD;
                    else {
                        string tmpA = Convert.ToChar(Convert.ToByte(onlineCmd.Substring(onlineCmd.Length - 3, 2), 16)).ToString();
                        // The offline reply takes the two value digits stored at index 7 of the
                        // set command, after its address, A2, C, channel digit and T.
                        string tmpX = onlineCmd.Substring(7, 2);
                        response = String.Format("{0}{1:X2}{2}", tmpA, io.netAddress, tmpX);
                        rc = (Int16)ERROR_CODE.NO_ERROR;
                    }
                }

                if (false == io.isOffline) {
                    rc = io.doDCONCmd(p, ref sendLen, p.cmd, ref response, ref responseTimeX);
                }

                if (rc == (Int16)ERROR_CODE.NO_ERROR) {
                    p.responseTime = responseTimeX;
                    p.rec = response;
                    if (response[0] == '!') {
                        // The reply is '!', two address digits, then a hex byte at 3 to 4 read as
                        // signed. For example, "!01FB" gives -0.5.
                        Offset = (sbyte)Convert.ToByte(response.Substring(3, 2), 16) / 10.0f;
                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                            Index = -1;
                            string tmpV = String.Format("CH{0}_TEMPERATURE_OFFSET", chIndex);

                            onlineCmd = io.GetCmd(tmpV, ref Index);
                            string tmpX = response.Substring(3);
                            // The write-back writes the channel in decimal, unlike the hex channel
                            // used for the cold-junction entries.
                            onlineCmd = "40A2C" + chIndex.ToString() + "T" + tmpX + "21F";
                            string sRc = io.UpdateCmd(ref Index, tmpV, onlineCmd);
                            io.UpdateDescr(ref io, tmpV, Offset.ToString());
                        }
                        rc = (Int16)ERROR_CODE.NO_ERROR;
                    } else
                        rc = (Int16)ERROR_CODE.ERROR_RESPONSE;
                }

                // Modbus protocol
            } else {
                // tmpVal is shared by both read paths and is later handed to SetTemperatureOffset,
                // so it stays 0 if neither read succeeds.
                UInt16 tmpVal = 0;
                UInt16 addr = 3;
                UInt16 rw = 0x20;
                String sValue = String.Empty;

                // As in SetTemperatureOffset, a table miss leads to a raw frame with base 0xC0 for
                // "tTH8" and 0x20 otherwise. A hit uses modReadInt.
                if (false == ModbusTable.GetModbus(io, p, ref addr, ref rw)) {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    if (io.module.ID == "tTH8")
                        p.cmd = String.Format("{0:X2} {1:X2} 01 {2:X2} 00 01",
                                                io.netAddress, 
                                                addr,
                                                (0xC0 + chIndex));
                    else
                        p.cmd = String.Format("{0:X2} {1:X2} 01 {2:X2} 00 01",
                                                io.netAddress, 
                                                addr,
                                                (0x20 + chIndex));

                    byte[] cmdByte = Protocol.ModbusStrToByte(p.cmd);
                    byte[] responseByte = new byte[1024];
                    rc = (Int16)io.doModbusCmd(p, (Int16)cmdByte.Length, cmdByte, ref sendLen,
                                                responseByte, ref responseTimeX);

                    if (rc == (Int16)ERROR_CODE.NO_ERROR) {
                        // Only byte 4 of the raw reply is kept, and it is read as signed over 10.
                        tmpVal = responseByte[4];
                        Offset = ((sbyte)responseByte[4]) / 10.0f;
                        p.responseTime = responseTimeX;
                        p.rec = Protocol.ModbusByteToStr(responseByte, sendLen);
                        rc = (Int16)ERROR_CODE.NO_ERROR;
                    } else {
                        p.responseTime = responseTimeX;
                        p.rec = Protocol.ModbusByteToStr(responseByte, sendLen);
                    }
                } else {
                    rc = ModFun.modReadInt(io, ref p, addr, rw, ref tmpVal);
                    if (rc == (Int16)ERROR_CODE.NO_ERROR) {
                        // The table read keeps the low byte of the register, read as signed.
                        Offset = ((sbyte)(tmpVal & 0xFF)) / 10.0f;
                        rc = (Int16)ERROR_CODE.NO_ERROR;
                    }
                }

                // update SETCmd once after start up
                if (!io.hasFinishFirstUpdate) {
                    p.needUpdateSetCmd = true;
                    CmdDebug initP = new CmdDebug("SET");
                    // The raw tmpVal is passed, and on the table path it still carries the
                    // register's high byte.
                    AIProtocol.SetTemperatureOffset(io, ref initP, chIndex, (Int16)tmpVal);
                    p.needUpdateSetCmd = false;
                }

                // The description is refreshed on every Modbus call, even after a failed read,
                // with whatever Offset holds.
                io.UpdateDescr(ref io, p.cmdName, Offset.ToString());

            }

            return rc;
        }

        /// <summary>
        /// Reads the open-detection flag into enStatus. Unlike the other methods, only the listed
        /// protocol values are handled.
        /// </summary>
        public static Int16 Get_Thermocouple_EnDetection(CIO io, ref CmdDebug p, ref Int16 enStatus) {
            Int16 sendLen = 0;
            Int16 responseTimeX = 0;
            Int16 rc = 0;
            Int32 Index = -1;
            String tmpStr = String.Empty;
            String onlineCmd = String.Empty;
            String response = String.Empty;
            p.cmdName = "ENABLE_THERMOCOUPLE_OPEN_DETECTION";
            p.cmdType = 0xA;
            // DCON protocol
            switch (io.useProtocol) {

                case (int)UART_FORMAT.DCON:
                case (int)UART_FORMAT.FREE:
                    String sTmp = String.Empty;
                    string response1 = String.Empty;

                    // Only UART modules get a command; for slot modules sTmp and p.cmd stay empty
                    // and are still sent when online.
                    if (io.module.moduleType == (short)DEVICE_TYPE.UART) {
                        //// For address 0-255.
                        sTmp = String.Format("~{0:X2}EO", io.netAddress);
                    } 
                    p.cmd = sTmp;
                    Index = -1;

                    if (io.hasOfflineCmdList && !io.module.remote8K) {

                        //DCON command : ~**EO
                        String str = "ENABLE_THERMOCOUPLE_OPEN_DETECTION";
                        tmpStr = io.GetCmd(str, ref Index);
                        if (tmpStr == String.Empty || Index < 0)
                            rc = (Int16)ERROR_CODE.UNDEFINED_CMD;
                        else {
                            // The offline reply uses the stored character at index 4, which
                            // follows the two address digits and EO.
                            string tmpA = Convert.ToChar(Convert.ToByte(tmpStr.Substring(tmpStr.Length - 3, 2), 16)).ToString();
                            string tmpX = tmpStr.Substring(4, 1);
                            response1 = String.Format("{0}{1:X2}{2}", tmpA, io.netAddress, tmpX);
                            rc = (Int16)ERROR_CODE.NO_ERROR;
                        }
                    }

                    if (false == io.isOffline) {
                        rc = io.doDCONCmd(p, ref sendLen, p.cmd, ref response1, ref responseTimeX);
                    }

                    if (rc == (Int16)ERROR_CODE.NO_ERROR) {
                        p.responseTime = responseTimeX;
                        p.rec = response1;
                        if (response1[0] == '!') {
                           // The flag is one hex digit at index 3 of the reply. For example,
                           // "!011" gives 1.
                           enStatus = Convert.ToInt16(response1.Substring(3, 1), 16);

                            if (io.hasOfflineCmdList && !io.module.remote8K) {
                                Index = -1;
                                String str = "ENABLE_THERMOCOUPLE_OPEN_DETECTION";
                                tmpStr = io.GetCmd(str, ref Index);

                                string tmpX = response1.Substring(3);
                                // The write-back uses the fixed prefix and suffix with the reply
                                // tail, and picks the description from Var.checksumStr by the
                                // flag.
                                tmpStr = "7EEO" + tmpX + "21F";
                                string sRc = io.UpdateCmd(ref Index, str, tmpStr);
                                tmpStr = Var.checksumStr[enStatus];
                                io.UpdateDescr(ref io, str, tmpStr);
                            }
                            rc = (Int16)ERROR_CODE.NO_ERROR;
                        } else
                            rc = (Int16)ERROR_CODE.ERROR_RESPONSE;
                    }

                    break;

                //// Modbus protocol

                case (int)UART_FORMAT.MODBUS:
                case (int)UART_FORMAT.MODBUSHEX:
                case (int)UART_FORMAT.MODBUSASCII:
                    p.cmdType = (Int16)CMD_TYPE.GET_CMD;
                    p.cmdName = "ENABLE_THERMOCOUPLE_OPEN_DETECTION";
                    UInt16 addr = 275;
                    UInt16 rw = 1;
                    String sValue = String.Empty;

                    // rw and addr are passed to GetModbus and modReadCoils in the reverse order
                    // from the other methods, so the default 275 fills GetModbus's last argument.
                    if (false == ModbusTable.GetModbus(io, p, ref rw, ref addr))
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                    byte[] ReadByte = new byte[1];
                    rc = ModFun.modReadCoils(io, ref p, rw, addr, 1, 1, ReadByte);
                    if (rc == (Int16)ERROR_CODE.NO_ERROR) {
                        enStatus = ReadByte[0];
                        tmpStr = Var.checksumStr[enStatus];
                        io.UpdateDescr(ref io, p.cmdName, tmpStr);
                        rc = (Int16)ERROR_CODE.NO_ERROR;
                    }


                    // update SETCmd once after start up
                    if (!io.hasFinishFirstUpdate) {
                        // The setter is called even after a failed read, with whatever enStatus
                        // holds.
                        p.needUpdateSetCmd = true;
                        CmdDebug initP = new CmdDebug("SET");
                        AIProtocol.Set_Thermocouple_EnDetection(io, ref initP, enStatus);
                        p.needUpdateSetCmd = false;
                    }

                    break;
            }

            // Protocol values outside the listed cases match no case and return rc still at its
            // initial 0 without sending anything.
            return rc;
        }
    }
}
