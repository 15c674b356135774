/*
 * Builds, sends and decodes device commands for digital-input latches, the WDT03 module, the
 * watchdog timer, the watchdog overwrite flag and the 32-bit DI counter setting. Each method
 * returns a short status in which 0 means success. Most methods first stamp p with a command type
 * and name, then branch on io.useProtocol. Values below 1 take an ASCII DCON path: it formats a
 * command, runs it through io.doDCONCmd and requires a reply that starts with '!'. Higher values
 * take a Modbus path: ModbusTable.GetModbus is asked for the address and function, a hand-built
 * frame goes through io.doModbusCmd when it fails, and a ModFun helper does the transfer
 * otherwise. Some getters push the value they read back through the matching setter while
 * io.hasFinishFirstUpdate is false.
 */
using System;



namespace LANNOTRA
{
    public static partial class DIOProtocol
    {
        //--------------------------------------------------------- for DCON and Modbus     -------------- CH05.5              
        public static short ReadDILatch(
            CIO io, 
            ref CmdDebug p,
            int HiLo, 
            ref uint latchValue, 
            byte[] latchBitArr)
        {
            // retryCount and responseTime are ref outputs of the transport calls. responseTime is
            // copied into p.responseTime, and on Modbus retryCount is also handed to
            // ModbusByteToStr when the reply is turned into text.
            short retryCount = 0;
            short responseTime = 0;
            // The DO and DI channel counts go through toByte. The DCON parser uses both values to
            // find the DI field in the reply, and the Modbus paths use diChByte as the number of
            // data bytes to combine.
            short doChByte = 0;
            short diChByte = 0;
            short errCode = 0;

            // HiLo does two jobs: it indexes Var.HiLoStr for the command name and is written as a
            // digit into the DCON command. It must therefore be a valid index into that array.
            p.cmdType = -1;
            p.cmdName = "DI_" + Var.HiLoStr[HiLo] + "LATCH";

            doChByte = toByte(io.module.doCh);
            diChByte = toByte(io.module.diCh);
            // latchValue is cleared first because the Modbus paths add bytes into it instead of
            // assigning. Offline, early-return and failed calls therefore report 0.
            latchValue = 0;

            if (io.useProtocol < 1)
            {
                // dcon
                string recStr, cmdStr;

                recStr = String.Empty;
                cmdStr = String.Empty;

                // With moduleType -1 the command has no slot, so netAddress 1 and HiLo 1 give
                // "$01L1". Any other type inserts the slot, so slot 2 gives "$01S2L1".
                if (io.module.moduleType == -1)
                {
                    // case NORMAL_MODULE:                     
                    cmdStr = String.Format("${0:X2}L{1}", io.netAddress, HiLo);
                }
                else
                {
                    // case EB8_7BA:                           
                    cmdStr = String.Format("${0:X2}S{1}L{2}", io.netAddress, io.slotLocate, HiLo);
                }
                // The command text is stored in p before the cmdJob test, so a caller can get the
                // command without anything being sent.
                p.cmd = cmdStr;

                // cmdJob 0 stops here with latchValue 0 and latchBitArr unchanged.
                if (p.cmdJob == 0)
                {
                    return 0;
                }

                // Offline there is no exchange; errCode and latchValue stay 0 and the bit array is
                // filled from that zero further down.
                if (io.isOffline)
                {
                    errCode = 0;
                    latchValue = 0;
                }

                if (!io.isOffline)
                {
                    // fill in each protocol
                    if (p.cmdJob == 1)
                    {
                        // cmdJob 1 parses the reply already held in p.rec instead of sending
                        // again. Any other non-zero cmdJob sends the command through doDCONCmd.
                        errCode = 0;
                        recStr = p.rec;  // using saved rec                        
                    }
                    else
                    {
                        errCode = io.doDCONCmd(p, ref retryCount, cmdStr, ref recStr, ref responseTime);
                    }

                    // A transport error skips parsing and is returned unchanged, after latchBitArr
                    // has been filled from latchValue 0.
                    if (errCode == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = recStr;

                        // The parser skips '!' and the DO field of doChByte*2 hex digits, then
                        // reads diChByte*2 hex digits. With doChByte 1 and diChByte 1, the reply
                        // "!003C" yields Substring(3,2) = "3C", which is 60. A reply without a
                        // leading '!' returns 12 before the bit array is touched.
                        if (recStr[0] == '!')
                        {
                            // response OK									                        
                            latchValue = Convert.ToUInt32(recStr.Substring(1 + (int)doChByte * 2, diChByte * 2), 16);
                            errCode = 0;
                        }
                        else
                        {
                            return 12;
                        }
                    }
                }
                // Protocol.toBinary receives latchValue and the DI channel count to fill
                // latchBitArr. It runs for the offline, parsed and transport-error cases but not
                // for the 12 return.
                Protocol.toBinary(latchValue, io.module.diCh, latchBitArr);
                return errCode;
            }
            // modbus
            ushort protocolAddr = 0, modbusFunction = 0;            

            // Modbus offline reports zero latches and fills the bit array without building a
            // command. cmdJob plays no part on the Modbus side.
            if (io.isOffline)
            {
                latchValue = 0;
                Protocol.toBinary(latchValue, io.module.diCh, latchBitArr);
                errCode = 0;
                return errCode;
            }
            // online     
            if (!ModbusTable.GetModbus(io, ref p, ref protocolAddr, ref modbusFunction))  // latch di value
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
                // With no table entry the fallback is a raw Modbus function 01 (read coils)
                // request. It starts at address 0x0060 for HiLo 0 and 0x0040 otherwise, and the
                // quantity is the DI channel count in two hex digits.
                if (HiLo == 0)
                {
                    p.cmd = String.Format("{0:X2}", io.netAddress) + " 01 00 60 00 " + String.Format("{0:X2}", io.module.diCh);
                }
                else
                {
                    p.cmd = String.Format("{0:X2}", io.netAddress) + " 01 00 40 00 " + String.Format("{0:X2}", io.module.diCh);
                }
                // The hex text is turned into bytes for sending. recBuf is a fixed 1024-byte
                // buffer that doModbusCmd fills with the reply.
                byte[] sendBuf = Protocol.ModbusStrToByte(p.cmd);
                byte[] recBuf = new byte[1024];                

                errCode = io.doModbusCmd(p, (short)sendBuf.Length, sendBuf, ref retryCount, recBuf, ref responseTime);
                
                if (errCode == 0)
                {
                    // Data starts at recBuf[3], after the address, function and byte-count bytes
                    // of a standard read reply. Bytes are combined low byte first, so 0x05
                    // followed by 0x01 gives 0x0105, which is 261.
                    for (short i = 0; i < diChByte; i++)
                    {
                        latchValue += (uint)(recBuf[3 + i] << (i * 8));
                    }
                    Protocol.toBinary(latchValue, io.module.diCh, latchBitArr);
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(recBuf, retryCount);
                }
                else
                {
                    // The failure branch records the same response time and reply text as the
                    // success branch. latchValue stays 0 and latchBitArr keeps its previous
                    // contents.
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(recBuf, retryCount);
                }
            }
            else
            {
                // hex
                byte[] bTemp = new byte[diChByte];
                // With a table entry, modReadCoils fills bTemp with diChByte bytes. The DI channel
                // count goes in the argument that this code holds in slaveAddr.
                short slaveAddr = io.module.diCh;
                errCode = ModFun.modReadCoils(io, ref p, protocolAddr, modbusFunction, slaveAddr, diChByte, bTemp);
                if (errCode == 0)
                {
                    // As in the fallback, bytes are combined low byte first, and the bit array is
                    // filled only when the read returns 0.
                    for (short j = 0; j < diChByte; j++)
                    {
                        latchValue += (uint)(bTemp[j] << (j * 8));
                    }
                    Protocol.toBinary(latchValue, io.module.diCh, latchBitArr);
                }
            }
            return errCode;
        }

        //--------------------------------------------------------- for DCON and Modbus
        public static short ClearDILatch(
            CIO io,
            ref CmdDebug p)
        {
            short retryCount = 0;
            short responseTime = 0;
            short errCode = 0;

            // There is no cmdJob test here, so an online call sends a command on both protocols.
            p.cmdType = 20;
            p.cmdName = "DI_LATCH";
            
            if (io.useProtocol < 1)
            {
                // dcon
                string cmdStr, respStr;

                cmdStr = String.Empty;
                respStr = String.Empty;

                // moduleType -1 gives "$01C" for netAddress 1. Other types add the slot, so slot 2
                // gives "$01S2C".
                if (io.module.moduleType == -1)
                {
                    //NORMAL_MODULE:                  
                    cmdStr = String.Format("${0:X2}C", io.netAddress);
                }
                else
                {
                    //EB8/7BA:
                    cmdStr = String.Format("${0:X2}S{1}C", io.netAddress, io.slotLocate);
                }
                p.cmd = cmdStr;

                // Offline returns 0 without a reply being stored in p.
                if (io.isOffline)
                {
                    errCode = 0;
                }

                if (!io.isOffline)
                {
                    errCode = io.doDCONCmd(p, ref retryCount, cmdStr, ref respStr, ref responseTime);
                    if (errCode == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = respStr;

                        // A reply without a leading '!' turns success into 12. A transport error
                        // is returned unchanged.
                        if (respStr[0] != '!')
                        {
                            errCode = 12;
                        }
                    }
                }
                return errCode;
            }
            // modbus
            ushort protocolAddr = 0, modbusFunction = 0;
            
            // Modbus offline skips both the table and the transport and returns 0.
            if (io.isOffline)
            {
                errCode = 0;
            }
            else if (!ModbusTable.GetModbus(io, ref p, ref protocolAddr, ref modbusFunction))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
                // The fallback picks a coil from the module. An ID that starts with "XV", equals
                // "7065" or contains "LC" or "SC", or a module with analog input or output
                // channels, uses coil 0x0107. Other modules use coil 0x0100. Both send function 05
                // with FF 00, the standard value for switching one coil on.
                if (io.module.ID.Substring(0, 2) == "XV" || io.module.ID == "7065" || io.module.ID.IndexOf("LC") >= 0 || io.module.ID.IndexOf("SC") >= 0 || io.module.aiCh > 0 || io.module.aoCh > 0)
                {
                    p.cmd = String.Format("{0:X2}", io.netAddress) + " 05 01 07 FF 00";
                }
                else
                {
                    p.cmd = String.Format("{0:X2}", io.netAddress) + " 05 01 00 FF 00";
                }
                byte[] sendBuf = Protocol.ModbusStrToByte(p.cmd);
                byte[] recBuf = new byte[1024];                
                errCode = io.doModbusCmd(p, (short)sendBuf.Length, sendBuf, ref retryCount, recBuf, ref responseTime);
                if (errCode == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(recBuf, retryCount);
                }
                else
                {
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(recBuf, retryCount);
                }
            }
            else
            {
                // With a table entry the latch is cleared by writing true to the coil that the
                // table supplies.
                errCode = ModFun.modWriteSingleCoil(io, ref p, modbusFunction, true);
            }
            return errCode;
        }

        //------------------------------------------------------------ WDT03100        
        public static short GetWDT03Data(
            CIO io, 
            ref CmdDebug p, 
            ref float[] fArray)
        {
            short responseTime = 0;
            short retryCount = 0, errCode = 0;
            float fval;
            string cmdStr, recStr;

            // No cmdName is set here. The request is "~AA8", so netAddress 1 gives "~018".
            p.cmdType = -1;

            cmdStr = String.Format("~{0:X2}8", io.netAddress);
            p.cmd = cmdStr;
            // Offline fills fArray[0] to fArray[13] with 0, so the array must hold at least 14
            // floats on every path.
            if (io.isOffline)
            {
                // test
                for (int i = 0; i < 14; i++)
                {
                    fArray[i] = 0;
                }
                errCode = 0;
            }
            else
            {
                recStr = string.Empty;
                errCode = (short)io.doDCONCmd(p, ref retryCount, p.cmd, ref recStr, ref responseTime);
                
                if (errCode == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = recStr;

                    // After '!' the reply is read as 14 fixed two-hex-digit fields, one every
                    // three characters from index 3 through index 42, stored in order into fArray.
                    if (recStr[0] == '!')
                    {
                        // response OK
                        // C1~C5
                        fval = Convert.ToInt16(recStr.Substring(3, 2), 16);
                        // The first five fields are scaled linearly with the constants shown.
                        // Field "10" (16) gives fArray[0] = 16 * 0.0161 = 0.2576, and field "C8"
                        // (200) gives fArray[3] = 200 * 0.1199 - 23.266 = 0.714.
                        fArray[0] = (float)(fval * 0.0161);
                        fval = Convert.ToInt16(recStr.Substring(6, 2), 16);
                        fArray[1] = (float)(fval * 0.0268);
                        fval = Convert.ToInt16(recStr.Substring(9, 2), 16);
                        fArray[2] = (float)(fval * 0.072);
                        fval = Convert.ToInt16(recStr.Substring(12, 2), 16);
                        fArray[3] = (float)(fval * 0.1199 - 23.266);
                        fval = Convert.ToInt16(recStr.Substring(15, 2), 16);
                        fArray[4] = (float)(fval * 0.0466 - 6.853);

                        // V1~V3
                        fval = Convert.ToInt16(recStr.Substring(18, 2), 16);
                        // The next three fields are stored as their raw values, with no scaling.
                        fArray[5] = (float)fval;
                        fval = Convert.ToInt16(recStr.Substring(21, 2), 16);
                        fArray[6] = (float)fval;
                        fval = Convert.ToInt16(recStr.Substring(24, 2), 16);
                        fArray[7] = (float)fval;

                        // C1Hz~C3Hz (Watt)
                        fval = Convert.ToInt16(recStr.Substring(27, 2), 16);
                        // For fields 9 to 11, the value 0xFF stores 0. Any other value gives 67550
                        // divided by it as a float, so "32" (50) gives 1351.
                        if (fval == 0xFF)
                        {
                            fArray[8] = 0;
                        }
                        else
                        {
                            fArray[8] = (float)(67550 / fval);
                        }

                        fval = Convert.ToInt16(recStr.Substring(30, 2), 16);
                        if (fval == 0xFF)
                        {
                            fArray[9] = 0;
                        }
                        else
                        {
                            fArray[9] = (float)(67550 / fval);
                        }

                        fval = Convert.ToInt16(recStr.Substring(33, 2), 16);
                        if (fval == 0xFF)
                        {
                            fArray[10] = 0;
                        }
                        else
                        {
                            fArray[10] = (float)(67550 / fval);
                        }


                        // Feqreency 1~3
                        fval = Convert.ToInt16(recStr.Substring(36, 2), 16);
                        // The last three fields are stored raw. The 0 result is set only after all
                        // 14 fields have been parsed.
                        fArray[11] = fval;
                        fval = Convert.ToInt16(recStr.Substring(39, 2), 16);
                        fArray[12] = fval;
                        fval = Convert.ToInt16(recStr.Substring(42, 2), 16);
                        fArray[13] = fval;
                        errCode = 0;
                    }
                    else
                    {
                        //CHECKSUM_FAIL
                        return 12;

                    }
                }
            }
            return errCode;
        }

        /// <summary>
        /// Sends a PWM cycle to a WDT03 module over DCON, with no offline handling. The channel is
        /// chIndex + 1 in hex and the cycle is its low byte in two hex digits. With netAddress 1,
        /// chIndex 0 and cycle 300, the low byte is 0x2C and the command is "~01P12C".
        /// </summary>
        public static short SetWDT03PWMCycle(
            CIO io, 
            ref CmdDebug p, 
            short chIndex, 
            short cycle)
        {
            short retryCount = 0;
            short responseTime = 0;
            short errCode = 0;
            string cmdStr;
            string recStr = string.Empty;

            p.cmdType = 11;
            cmdStr = String.Format("~{0:X2}P{1:X1}{2:X2}", io.netAddress, (chIndex + 1), (cycle & 0xff));
            p.cmd = cmdStr;
            errCode = (short)io.doDCONCmd(p, ref retryCount, p.cmd, ref recStr, ref responseTime);
            // Success needs a transport code of 0 and a reply starting with '!'; a reply without
            // '!' gives 12, and a transport error is returned as is.
            if (errCode == 0)
            {
                p.responseTime = responseTime;
                p.rec = recStr;
                if (recStr[0] == '!')
                {
                    errCode = 0;
                }
                else
                {
                    return 12;
                }
            }
            return errCode;
        }

        /// <summary>
        /// Writes one WDT03 EEPROM byte over DCON. addr is reduced modulo 32 and data is cut to its
        /// low byte, so addr 33 and data 0x1FF with netAddress 1 give "~01E101FF".
        /// </summary>
        public static short SetWDT03EEP(
            CIO io, 
            ref CmdDebug p, 
            short addr, 
            short data)
        {
            short errCode = 0;
            short retryCount = 0;
            short responseTime = 0;
            string cmdStr;
            string recStr = string.Empty;
            
            p.cmdType = 11;
            // only 0~31 can write
            cmdStr = String.Format("~{0:X2}E1{1:X2}{2:X2}", io.netAddress, (addr % 32), (data & 0xff));
            p.cmd = cmdStr;

            // The reply is kept in p only when the exchange itself returns 0.
            errCode = (short)io.doDCONCmd(p, ref retryCount, p.cmd, ref recStr, ref responseTime);
            if (errCode == 0)
            {
                p.responseTime = responseTime;
                p.rec = recStr;

                if (recStr[0] == '!')
                {
                    errCode = 0;
                }
                else
                {
                    return 12;
                }
            }
            return errCode;
        }
        /// <summary>
        /// Sends "~AAE2" when status is true and "~AAE3" when it is false. p.cmdType and p.cmdName
        /// are left as the caller set them.
        /// </summary>
        public static short EnableWDT03EEP(
            CIO io, 
            ref CmdDebug p, 
            bool status)
        {
            short errCode = 0;
            short retryCount = 0;
            short responseTime = 0;
            string cmdStr;
            string recStr = string.Empty;

            // The command carries no data field; only the final digit changes with status.
            if (status == true)
            {
                cmdStr = String.Format("~{0:X2}E2", io.netAddress);
            }
            else
            {
                cmdStr = String.Format("~{0:X2}E3", io.netAddress);
            }
            p.cmd = cmdStr;

            errCode = (short)io.doDCONCmd(p, ref retryCount, p.cmd, ref recStr, ref responseTime);
            if (errCode == 0)
            {
                p.responseTime = responseTime;
                p.rec = recStr;

                if (recStr[0] == '!')
                {
                    errCode = 0;
                }
                else
                {
                    return 12;
                }
            }
            return errCode;
        }
        /// <summary>
        /// Reads one WDT03 EEPROM byte. The request is "~AAE0" followed by addr modulo 32 in two
        /// hex digits, and the value is the two hex digits after '!', so "!7F" sets data to 127.
        /// data is left unchanged on any failure.
        /// </summary>
        public static short GetWDT03EEP(
            CIO io, 
            ref CmdDebug p, 
            short addr,
            ref short data)
        {
            short errCode = 0;
            short retryCount = 0;
            short responseTime = 0;
            string cmdStr;
            string recStr = string.Empty;

            p.cmdType = 10;
            // only 0~31 can be read
            cmdStr = String.Format("~{0:X2}E0{1:X2}", io.netAddress, (addr % 32));
            p.cmd = cmdStr;
            errCode = (short)io.doDCONCmd(p, ref retryCount, p.cmd, ref recStr, ref responseTime);
            if (errCode == 0)
            {
                p.responseTime = responseTime;
                p.rec = recStr;
                if (recStr[0] == '!')
                {
                    // Characters after the first three are ignored, so a longer reply still yields
                    // only the first byte.
                    data = Convert.ToInt16(recStr.Substring(1, 2), 16);
                    errCode = 0;
                }
                else
                {
                    return 12;
                }
            }
            return errCode;
        }

        //------------------------------------------------------------ end of WDT03100

        //------------- WDT 7188x /7186xC /87x4/suitable for 87K5 -------------        
        public static short SetWDTTimer(CIO io, ref CmdDebug p, short wdtTime, short wdtEnable)
        {
            // Watchdog setter: DCON carries the enable flag and timeout in one command, while
            // Modbus writes them as two separate steps.
            short retryCount = 0;
            short responseTime = 0;
            short errCode = 0;
            int k;
            //--- Set WDT Timer            
            p.cmdType = 11;
            if (io.useProtocol < 1)
            {
                //-------------------------------- dcon                
                p.cmdName = "WDT_TIMER_ENABLE";
                string cmdStr1, recStr1, cmdStr2;

                cmdStr1 = String.Empty;
                recStr1 = String.Empty;
                // The timer width depends on the module: "WDT03" uses four hex digits, dconMCU
                // modules three and the others two. With netAddress 1, wdtEnable 1 and wdtTime 30,
                // the two-digit form is "~0131E". For moduleType other than -1 the command stays
                // empty.
                if (io.module.moduleType == -1)
                {
                    //-- case NORMAL_MODULE:                     
                    if (io.module.ID == "WDT03")
                    {
                        cmdStr1 = String.Format("~{0:X2}3{1}{2:X4}", io.netAddress, wdtEnable, wdtTime);
                    }
                    else if (io.module.dconMCU == true)
                    {
                        cmdStr1 = String.Format("~{0:X2}3{1}{2:X3}", io.netAddress, wdtEnable, wdtTime);
                    }
                    else
                    {
                        cmdStr1 = String.Format("~{0:X2}3{1}{2:X2}", io.netAddress, wdtEnable, wdtTime);
                    }
                }
                p.cmd = cmdStr1;

                // With an offline command list and remote8K false, the command is stored under
                // SET_WDT_STATUS_TIMER. The key is the first character '~' as hex "7E" and the
                // body is everything after "~AA", for example "31E". SetCmd also fills recStr1,
                // and a negative k gives 15.
                if (io.hasOfflineCmdList && cmdStr1.Length > 3 && !io.module.remote8K)
                {
                    k = -1;
                    cmdStr2 = cmdStr1.Substring(3);
                    io.SetCmd(ref k, String.Format("{0:X2}", (byte)cmdStr1[0]), "SET_WDT_STATUS_TIMER", cmdStr2, ref recStr1);
                    if (k < 0)
                    {
                        errCode = 15;
                    }
                    else
                    {
                        errCode = 0;
                    }
                }

                // Online, the real exchange replaces both errCode and recStr1 from the offline
                // step. Offline, the SetCmd outcome stands and is checked below.
                if (!io.isOffline)
                {
                    errCode = (short)io.doDCONCmd(p, ref retryCount, p.cmd, ref recStr1, ref responseTime);
                }
                
                if (errCode == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = recStr1;

                    // The length test stops an empty reply from being indexed. An empty reply, or
                    // one that does not start with '!', gives 12.
                    if (recStr1.Length == 0 || recStr1[0] != '!')
                    {
                        //CHECKSUM_FAIL
                        errCode = 12;
                    }
                }
                return errCode;
            }
            //-------------------------------- modbus
            p.cmdType = 11;
            p.cmdName = "WDT_TIMER";
            ushort protocolAddr = 0, modbusFunction = 0;            

            // useProtocol 2 writes wdtTime through ModFun.modWriteInt with the fixed function
            // value 557, and returns without writing the enable flag.
            if (io.useProtocol == 2)
            {
                modbusFunction = 557;
                errCode = ModFun.modWriteInt(io, ref p, modbusFunction, wdtTime);
            }
            else
            {
                // The timer write is looked up under the name WDT_TIMER set just above.
                if (!ModbusTable.GetModbus(io, ref p, ref protocolAddr, ref modbusFunction))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // The fallback uses function 06 to write holding register 0x01E8. The value
                    // field is wdtTime as a high byte and a low byte in hex.
                    p.cmd = String.Format("{0:X2}", io.netAddress) + " 06 01 E8 " + String.Format("{0:X2} {1:X2}", (wdtTime >> 8) & 0xFF, wdtTime & 0xFF);
                    // The fallback frame is converted and sent the same way as in the other Modbus
                    // fallbacks in this file.
                    byte[] sendBuf = Protocol.ModbusStrToByte(p.cmd);
                    byte[] recBuf = new byte[1024];
                    
                    // The timer result is overwritten by the enable write that follows. The
                    // method's return value is therefore the enable step's code, whether the timer
                    // write worked or not.
                    errCode = io.doModbusCmd(p, (short)sendBuf.Length, sendBuf, ref retryCount, recBuf, ref responseTime);
                    if (errCode == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(recBuf, retryCount);
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(recBuf, retryCount);
                    }
                }
                else
                {
                    errCode = ModFun.modWriteInt(io, ref p, modbusFunction, wdtTime);                        
                }
                // p.cmdName is switched to WDT_ENABLE before the second GetModbus call, which
                // receives p by reference.
                p.cmdType = 11;
                p.cmdName = "WDT_ENABLE";
                if (!ModbusTable.GetModbus(io, ref p, ref protocolAddr, ref modbusFunction))
                {
                    // case GCL:  
                    Document.TLog(io.module.ID, p.cmdName + " not supported");                        
                    // The fallback uses function 0F (write multiple coils) at 0x0103 for one coil
                    // with one data byte: 01 when wdtEnable is positive and 00 otherwise.
                    if (wdtEnable > 0)
                    {
                        p.cmd = String.Format("{0:X2}", io.netAddress) + " 0F 01 03 00 01 01 01";
                    }
                    else
                    {
                        p.cmd = String.Format("{0:X2}", io.netAddress) + " 0F 01 03 00 01 01 00";
                    }
                    byte[] sendBuf = Protocol.ModbusStrToByte(p.cmd);
                    byte[] recBuf = new byte[1024];
                    
                    errCode = io.doModbusCmd(p, (short)sendBuf.Length, sendBuf, ref retryCount, recBuf, ref responseTime);
                    if (errCode == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(recBuf, retryCount);
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(recBuf, retryCount);
                        return errCode;
                    }
                }
                else
                {
                    // With a table entry, a positive wdtEnable writes the coil true and zero or
                    // negative writes false.
                    if (wdtEnable > 0)
                    {
                        errCode = ModFun.modWriteSingleCoil(io, ref p, modbusFunction, true);
                    }
                    else
                    {
                        errCode = ModFun.modWriteSingleCoil(io, ref p, modbusFunction, false);
                    }
                }
            }
            return errCode;
        }

        public static short GetWDTTimer(
            CIO io, 
            ref CmdDebug p, 
            ref short wdtTime, 
            ref short wdtEnable)
        {
            // Watchdog getter. On DCON it also rewrites the offline SET_WDT_STATUS_TIMER entry and
            // its description from the parsed reply.
            short retryCount = 0;
            short responseTime = 0;
            short errCode = 0;
            int k = -1;
            string descrStr;
            string stmp = string.Empty;
            string strLines = string.Empty;
            string stmp1, stmp2;
            //--- Get WDT Timer            
            p.cmdType = 10;
            p.cmdName = "WDT_TIMER_ENABLE";
            if (io.useProtocol < 1)
            {
                //-------------------------------- dcon
                string cmdStr, recStr2;
                
                cmdStr = String.Empty;
                recStr2 = String.Empty;

                // The request is "~AA2", so netAddress 1 gives "~012".
                cmdStr = String.Format("~{0:X2}2", io.netAddress);
                p.cmd = cmdStr;

                k = -1;
                // With an offline list, a reply is rebuilt from the stored set command so the
                // parser below can run without a device. The two hex digits before the last
                // character become the reply's first character, followed by the address and the
                // stored body. For the stored "7E311E21F", "21" gives '!', the body is "11E", and
                // netAddress 1 gives "!0111E".
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    strLines = "SET_WDT_STATUS_TIMER";
                    stmp = io.GetCmd(strLines, ref k);
                    // A missing entry or a negative k gives 15. That code stands offline; online
                    // it is replaced by the exchange.
                    if (stmp == String.Empty || k < 0)
                    {
                        errCode = 15;
                    }
                    else
                    {
                        stmp1 = Convert.ToChar(Convert.ToByte(stmp.Substring(stmp.Length - 3, 2), 16)).ToString();
                        stmp2 = stmp.Substring(3, 3);

                        // dconMCU modules take a body of four characters: one enable digit plus a
                        // three-digit timer.
                        if (io.module.dconMCU == true)
                        {
                            // stmp2=3E074E
                            stmp2 = stmp.Substring(3, 4);
                        }

                        recStr2 = String.Format("{0}{1:X2}{2}", stmp1, io.netAddress, stmp2);
                        errCode = 0;
                    }
                }
                // Online, the device reply replaces any reply rebuilt from the list.
                if (!io.isOffline)
                {
                    errCode = (short)io.doDCONCmd(p, ref retryCount, p.cmd, ref recStr2, ref responseTime);
                }
                
                if (errCode == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = recStr2;

                    // The enable digit sits at index 3, after '!' and two address digits, and is
                    // parsed as decimal; the timer follows it in hex. For "!0111E" that gives
                    // wdtEnable 1 and wdtTime 0x1E = 30.
                    if (recStr2.Length > 0 && recStr2[0] == '!')
                    {
                        //-------- for wdt enable/disable status
                        wdtEnable = Convert.ToInt16(recStr2.Substring(3, 1));
                        // Only moduleType -1 reads a timer. Other types leave wdtTime unchanged
                        // and still return 0.
                        if (io.module.moduleType == -1)
                        {
                            if (io.module.ID == "WDT03")
                            {
                                // WDT03 reads four hex digits and does not touch the offline list.
                                wdtTime = Convert.ToInt16(recStr2.Substring(4, 4), 16);
                            }
                            else if (io.module.dconMCU == true)
                            {
                                wdtTime = Convert.ToInt16(recStr2.Substring(4, 3), 16);
                                // GetCmd is called only to locate the entry in k; its text is
                                // replaced by "7E3" + reply body + "21F" before UpdateCmd. The
                                // description shows wdtTime as seconds directly and uses wdtEnable
                                // as an index into Var.checksumStr.
                                if (io.hasOfflineCmdList == true)
                                {
                                    k = -1;
                                    strLines = "SET_WDT_STATUS_TIMER";                                    
                                    stmp = io.GetCmd(strLines, ref k);
                                    
                                    string tmpStr1 = String.Empty;
                                    tmpStr1 = recStr2.Substring(3);
                                    stmp = "7E3" + tmpStr1 + "21F";
                                    io.UpdateCmd(ref k, strLines, stmp);
                                    descrStr = "WDT " + Var.checksumStr[wdtEnable] + ", Timer " + wdtTime + "sec";
                                    io.UpdateDescr(ref io, strLines, descrStr);
                                }
                            }
                            else
                            {
                                // Two-digit timers are shown divided by 10 with integer division,
                                // so 30 and 35 both become "3sec". Unlike the dconMCU branch, this
                                // one also requires remote8K to be false.
                                wdtTime = Convert.ToInt16(recStr2.Substring(4, 2), 16);
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    k = -1;
                                    strLines = "SET_WDT_STATUS_TIMER";                                    
                                    stmp = io.GetCmd(strLines, ref k);
                                    
                                    string tmpStr2 = String.Empty;
                                    tmpStr2 = recStr2.Substring(3);
                                    stmp = "7E3" + tmpStr2 + "21F";
                                    io.UpdateCmd(ref k, strLines, stmp);
                                    descrStr = "WDT " + Var.checksumStr[wdtEnable] + ", Timer " + (wdtTime / 10).ToString() + "sec";
                                    io.UpdateDescr(ref io, strLines, descrStr);
                                }

                            }
                        }
                        errCode = 0;
                    }
                    else
                    {
                        //-- CHECKSUM_FAIL
                        return 12;
                    }
                }
                return errCode;
            }
            //-------------------------------- modbus
            p.cmdType = 10;
            p.cmdName = "WDT_TIMER";
            // protocolAddr starts at 3 and is passed by reference to GetModbus before modReadInt
            // and modReadCoils use it.
            ushort protocolAddr = 3, modbusFunction = 0;

            // useProtocol 2 reads the timer with function value 557, updates the description and
            // forces wdtEnable to 0. It neither reads the enable flag nor runs the first-update
            // write-back.
            if (io.useProtocol == 2)
            {
                ushort uTemp = 0;
                modbusFunction = 557;                    
                errCode = ModFun.modReadInt(io, ref p, protocolAddr, modbusFunction, ref uTemp);                    
                if (errCode == 0)
                {
                    wdtTime = (short)uTemp;
                }
                // The description is written even when the read failed, using the wdtTime the
                // caller passed in.
                descrStr = (wdtTime / 10) + "sec";
                io.UpdateDescr(ref io, p.cmdName, descrStr);
                wdtEnable = 0;
            }
            else
            {
                if (!ModbusTable.GetModbus(io, ref p, ref protocolAddr, ref modbusFunction))
                {
                    // case GCL:  
                    p.cmd = String.Format("{0:X2}", io.netAddress) + " 03 01 E8 00 01";
                    byte[] sendBuf = Protocol.ModbusStrToByte(p.cmd);
                    byte[] recBuf = new byte[1024];
                    
                    errCode = io.doModbusCmd(p, (short)sendBuf.Length, sendBuf, ref retryCount, recBuf, ref responseTime);
                    if (errCode == 0)
                    {
                        // The register comes big-endian, so recBuf[3] = 0x00 and recBuf[4] = 0x96
                        // give 150. This fallback does not update the description.
                        wdtTime = (short)((recBuf[3] << 8) + recBuf[4]);
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(recBuf, retryCount);
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(recBuf, retryCount);
                    }
                }
                else
                {
                    ushort uiTemp1 = 0;
                    errCode = ModFun.modReadInt(io, ref p, protocolAddr, modbusFunction, ref uiTemp1);                        
                    if (errCode == 0)
                    {
                        wdtTime = (short)uiTemp1;
                    }
                    // Integer division turns 150 into "15sec". The description is written even
                    // after a failed read.
                    descrStr = (wdtTime / 10) + "sec";
                    io.UpdateDescr(ref io, p.cmdName, descrStr);
                }
                p.cmdType = 10;
                p.cmdName = "WDT_ENABLE";
                // The enable flag has its own lookup under WDT_ENABLE. The fallback reads one coil
                // at 0x0104 with function 01 and takes the single data byte, whose low bit holds
                // that coil.
                if (!ModbusTable.GetModbus(io, ref p, ref protocolAddr, ref modbusFunction))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    p.cmd = String.Format("{0:X2}", io.netAddress) + " 01 01 04 00 01";
                    byte[] sendBuf = Protocol.ModbusStrToByte(p.cmd);
                    byte[] recBuf = new byte[1024];
                    
                    errCode = io.doModbusCmd(p, (short)sendBuf.Length, sendBuf, ref retryCount, recBuf, ref responseTime);
                    if (errCode == 0)
                    {
                        wdtEnable = recBuf[3];
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(recBuf, retryCount);
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(recBuf, retryCount);
                    }
                }
                else
                {
                    byte[] btemp = new byte[1];
                    short stemp = 1;
                    // With a table entry, one coil is read into btemp and its byte becomes
                    // wdtEnable only on success.
                    errCode = ModFun.modReadCoils(io, ref p, protocolAddr, modbusFunction, stemp, 1, btemp);
                    if (errCode == 0)
                    {
                        wdtEnable = btemp[0];
                    }
                }
                // Var.checksumStr is indexed with wdtEnable whether or not the reads succeeded.
                descrStr = Var.checksumStr[wdtEnable];
                io.UpdateDescr(ref io, p.cmdName, descrStr);

                // Until io.hasFinishFirstUpdate is set, the values just read go back through
                // SetWDTTimer. A separate "SET" CmdDebug with needUpdateSetCmd true is used, so p
                // keeps the state left by the reads.
                if (!io.hasFinishFirstUpdate)
                {
                    CmdDebug pCmd = new CmdDebug("SET");
                    pCmd.needUpdateSetCmd = true;   // this function is allowed to update set cmd
                    SetWDTTimer(io, ref pCmd, wdtTime, wdtEnable);
                    pCmd.needUpdateSetCmd = false;
                }
            }
            return errCode;
        }

        public static short GetWDTCount(CIO io, ref CmdDebug p, ref ushort timeoutCount)
        {
            // Only useProtocol 2 reads anything: modReadInt with address 3 and function value 558,
            // stored into timeoutCount on success. Every other protocol returns 0 with
            // timeoutCount unchanged.
            short errCode = 0;

            // cmdType is assigned twice, and -1 is the value that remains.
            p.cmdType = 10;
            p.cmdType = -1;// no print                      
            p.cmdName = "WDT_COUNT";
            ushort protAddr = 3, modbusFun = 558;

            switch (io.useProtocol)
            {
                case 2:
                    ushort uTemp = 0;
                    modbusFun = 558;                    
                    errCode = ModFun.modReadInt(io, ref p, protAddr, modbusFun, ref uTemp);
                    if (errCode == 0)
                    {
                        timeoutCount = uTemp;
                    }
                    break;                
            }
            return errCode;
        }

        public static short SetWDTOverWrite(CIO io, ref CmdDebug p, short wdtOverwrite)
        {
            short errCode = 0;
            p.cmdType = 11;
            // DCON has no form of this command and returns 13 before p.cmdName is set.
            if (io.useProtocol < 1)
            {
                errCode = 13;
                return errCode;
            }
            p.cmdType = 11;
            p.cmdName = "WDT_OVERWRITE";
            ushort protocolAddr = 0, modbusFunction = 0;            

            // A positive wdtOverwrite becomes coil data 0x01; zero or negative becomes 0x00.
            byte[] data = new byte[1];
            if (wdtOverwrite > 0)
            {
                data[0] = 0x01;
            }
            else
            {
                data[0] = 0x00;
            }

            // A failed lookup is only logged. The write still runs with whatever modbusFunction
            // then holds, and its result is returned.
            if (!ModbusTable.GetModbus(io, ref p, ref protocolAddr, ref modbusFunction))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");                
            }
            // modWriteCoils gets a count of 1 in two arguments and the one-byte data array.
            errCode = ModFun.modWriteCoils(io, ref p, modbusFunction, 1, 1, data);

            return errCode;
        }
        public static short GetWDTOverwrite(CIO io, ref CmdDebug p, ref short wdtOverwrite)
        {
            short errCode = 0;
            p.cmdType = 10;
            string strLines = string.Empty;
            // only modbus protocol support this cmd
            if (io.useProtocol < 1)
            {
                // Returns 13 for DCON before p.cmdName is set.
                return 13;
            }
            p.cmdType = 10;
            p.cmdName = "WDT_OVERWRITE";
            ushort protocolAddr = 0, modbusFunction = 0;
            byte[] recBuf = new byte[1];
            short len = 1;
            if (!ModbusTable.GetModbus(io, ref p, ref protocolAddr, ref modbusFunction))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
            }
            // One coil is read into a one-byte buffer. len fills the same argument position that
            // ReadDILatch fills with slaveAddr.
            errCode = ModFun.modReadCoils(io, ref p, protocolAddr, modbusFunction, len, 1, recBuf);
            if (errCode == 0)
            {
                wdtOverwrite = recBuf[0];
            }
            // The description uses wdtOverwrite even after a failed read, when it still holds the
            // caller's value.
            strLines = Var.checksumStr[wdtOverwrite];
            io.UpdateDescr(ref io, p.cmdName, strLines);

            // During the first update the value is written back through SetWDTOverWrite with a
            // separate "SET" CmdDebug.
            if (!io.hasFinishFirstUpdate)
            {
                CmdDebug pCmd = new CmdDebug("SET");
                pCmd.needUpdateSetCmd = true;   // this function is allowed to update set cmd
                SetWDTOverWrite(io, ref pCmd, wdtOverwrite);
                pCmd.needUpdateSetCmd = false;
            }
            return errCode;
        }

        public static short GetWDTStatus(
            CIO io, 
            ref CmdDebug p, 
            ref bool wdtStatus)
        {
            short retryCount = 0;
            short responseTime = 0;
            short errCode = 0;

            p.cmdType = -1;
            p.cmdName = "WDT_STATUS";
            if (io.useProtocol < 1)
            {
                //-------------------------------- dcon
                string cmdStr, recStr;            
                
                cmdStr = String.Empty;
                recStr = String.Empty;

                // The request is "~AA0", so netAddress 1 gives "~010".
                cmdStr = String.Format("~{0:X2}0", io.netAddress);
                p.cmd = cmdStr;                

                // Offline supplies the fixed reply "!0100" so the parser below still runs. Its
                // status field "00" has bit 0x04 clear, which gives false.
                if (io.isOffline)
                {
                    errCode = 0;
                    recStr = "!0100";
                }
                if (!io.isOffline)
                {
                    errCode = (short)io.doDCONCmd(p, ref retryCount, cmdStr, ref recStr, ref responseTime);
                }
                
                if (errCode == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = recStr;

                    // The two hex digits at index 3 form a status byte, and only bit 0x04 is
                    // tested: "!0104" gives true and "!0103" gives false.
                    if (recStr[0] == '!')
                    {
                        //-------- for wdt status
                        if ((Convert.ToInt16(recStr.Substring(3, 2), 16) & 0x04) == 0x04)
                        {
                            wdtStatus = true;
                        }
                        else
                        {
                            wdtStatus = false;
                        }
                        errCode = 0;
                    }
                    else
                    {
                        //-- CHECKSUM_FAIL
                        return 12;
                    }
                }
                return errCode;
            }
            //-------------------------------- modbus
            ushort protocolAddr = 1, modbusFunction = 0;            

            // Modbus offline reports false and 0 without a lookup.
            if (io.isOffline)
            {
                wdtStatus = false;
                errCode = 0;
            }
            else
            {
                // In the fallback, protocolAddr takes the function-code position. With its initial
                // value of 1 that is function 01 reading one coil at 0x010D, and any non-zero data
                // byte means the status is set.
                if (!ModbusTable.GetModbus(io, ref p, ref protocolAddr, ref modbusFunction))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    p.cmd = String.Format("{0:X2} {1:X2} 01 0D 00 01"
                            , io.netAddress, protocolAddr);
                    byte[] sendBuf = Protocol.ModbusStrToByte(p.cmd);
                    byte[] recBuf = new byte[1024];                    
                    errCode = io.doModbusCmd(p, (short)sendBuf.Length, sendBuf, ref retryCount, recBuf, ref responseTime);
                    if (errCode == 0)
                    {
                        if (recBuf[3] > 0)
                        {
                            wdtStatus = true;
                        }
                        else
                        {
                            wdtStatus = false;
                        }
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(recBuf, retryCount);
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(recBuf, retryCount);
                    }
                }
                else
                {
                    byte[] btemp = new byte[1];
                    short stemp = 1;
                    // With a table entry, one coil is read and any non-zero byte sets wdtStatus;
                    // wdtStatus is left unchanged on failure.
                    errCode = ModFun.modReadCoils(io, ref p, protocolAddr, modbusFunction, stemp, 1, btemp);
                    if (errCode == 0)
                    {
                        if (btemp[0] > 0)
                        {
                            wdtStatus = true;
                        }
                        else
                        {
                            wdtStatus = false;
                        }
                    }
                }
            }
            return errCode;
        }

        public static short ResetWDT(
            CIO io, 
            ref CmdDebug p)
        {
            short retryCount = 0;
            short responseTime = 0;
            short errCode = 0;

            // The DCON request is "~AA1", so netAddress 1 gives "~011".
            p.cmdType = 20;
            p.cmdName = "WDT_ALARM";

            if (io.useProtocol < 1)
            {
                //-------------------------------- dcon
                string cmdStr, recStr;
                
                cmdStr = String.Empty;
                recStr = String.Empty;

                cmdStr = String.Format("~{0:X2}1", io.netAddress);
                p.cmd = cmdStr;
                // Offline uses the fixed reply "!01", so the '!' test passes and 0 is returned.
                if (io.isOffline)
                {
                    errCode = 0;
                    recStr = "!01";
                }
                if (!io.isOffline)
                {
                    errCode = (short)io.doDCONCmd(p, ref retryCount, cmdStr, ref recStr, ref responseTime);
                }
                
                if (errCode == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = recStr;

                    if (recStr[0] != '!')
                    {
                        //-- CHECKSUM_FAIL
                        errCode = 12;
                    }
                }
                return errCode;
            }
            //-------------------------------- modbus
            ushort protocolAddr = 5, modbusFunction = 270;            

            // This fallback runs whether or not io is offline. It sends function 05 with FF 00 to
            // coil 0x010D, the coil that the GetWDTStatus fallback reads.
            if (!ModbusTable.GetModbus(io, ref p, ref protocolAddr, ref modbusFunction))
            {
                // case GCL:  
                Document.TLog(io.module.ID, p.cmdName + " not supported");
                p.cmd = String.Format("{0:X2}", io.netAddress) + " 05 01 0D FF 00";
                byte[] sendBuf = Protocol.ModbusStrToByte(p.cmd);
                byte[] recBuf = new byte[1024];                
                errCode = io.doModbusCmd(p, (short)sendBuf.Length, sendBuf, ref retryCount, recBuf, ref responseTime);
                if (errCode == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(recBuf, retryCount);
                }
                else
                {
                    p.responseTime = responseTime;
                    p.rec = Protocol.ModbusByteToStr(recBuf, retryCount);
                }
            }
            else
            {
                // With a table entry, the coil is written false when offline and true when online.
                if (io.isOffline)
                {
                    errCode = ModFun.modWriteSingleCoil(io, ref p, modbusFunction, false);
                }
                else
                {
                    errCode = ModFun.modWriteSingleCoil(io, ref p, modbusFunction, true);
                }
            }
            return errCode;
        }
        //------------- end of WDT 7188x/7186xC/87x4 /87K5-------------        

        public static short EnableDI32BitCnt(
            CIO io, 
            ref CmdDebug p, 
            short enVal)
        {
            // enVal goes into io.module.dioConfig[2] before any write, and the previous byte is
            // restored on a non-zero result. The new value therefore stays only when the call
            // returns 0.
            short errCode = 0;
            byte bTmp;

            p.cmdName = "32BIT_DICNT";
            // update bit
            bTmp = io.module.dioConfig[2];
            io.module.dioConfig[2] = (byte)enVal;
            switch(io.useProtocol)
            {
                case -1:
                case 0:
                    // DCON writes only for moduleType -1, through SetDIOConfig. That method takes
                    // just io and p, so it runs after dioConfig[2] holds the new value. Other
                    // module types send nothing and return 0 with the new byte kept.
                    if (io.module.moduleType == -1)
                    {
                        // case NORMAL_MODULE:                       
                        p.cmdType = 1;
                        errCode = SetDIOConfig(io, ref p);
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    p.cmdType = 11;
                    ushort protocolAddr = 0, modbusFunction = 0;                    

                    // A missing table entry is only logged and returns 0, so the new dioConfig[2]
                    // is kept.
                    if (!ModbusTable.GetModbus(io, ref p, ref protocolAddr, ref modbusFunction))
                    {
                        // case GCL:                        
                        Document.TLog(io.module.ID, p.cmdName + " not supported");                        
                    }
                    else
                    {
                        // enVal 1 writes the coil true. Any value without bit 0x04 (0, 2, 3)
                        // writes false. A value with bit 0x04, such as 5 (5 & 4 = 4), returns 4
                        // and restores the byte.
                        if (enVal == 1)
                        {
                            errCode = ModFun.modWriteSingleCoil(io, ref p, modbusFunction, true);
                        }
                        else if ((enVal & 0x04) == 0)
                        {
                            errCode = ModFun.modWriteSingleCoil(io, ref p, modbusFunction, false);
                        }
                        else
                        {
                            errCode = 4;
                        }
                    }
                    break;                
                // Protocols outside -1 to 3 return 13 and restore the byte.
                default:                    
                    errCode = 13;
                    break;
            }
            if (errCode != 0)
            {
                io.module.dioConfig[2] = bTmp;
            }
            return errCode;
        }
        public static short Get32BitEnVal(
            CIO io, 
            ref CmdDebug p, 
            ref short enVal)
        {
            short configValue = 0;
            short errCode = 0;

            p.cmdType = 10;
            string strLines = string.Empty;            
            p.cmdName = "32BIT_DICNT";
            // DCON reads through GetDIOConfig. configValue is filled but not used; enVal is taken
            // from dioConfig[2] on success and set to 0 on failure.
            if (io.useProtocol < 1)
            {
                errCode = GetDIOConfig(io, ref p, ref configValue);
                if (errCode == 0)
                {
                    enVal = io.module.dioConfig[2];
                }
                else
                {
                    enVal = 0;
                }
                // enVal indexes Var.checksumStr for the description.
                strLines = Var.checksumStr[enVal];
                io.UpdateDescr(ref io, p.cmdName, strLines);

                // During the first update the value goes back through EnableDI32BitCnt with a
                // separate "SET" CmdDebug, so p is left as the read set it.
                if (!io.hasFinishFirstUpdate)
                {
                    CmdDebug pCmd = new CmdDebug("SET");
                    pCmd.needUpdateSetCmd = true;   // this function is allowed to update set cmd
                    EnableDI32BitCnt(io, ref pCmd, enVal);
                    pCmd.needUpdateSetCmd = false;
                }
            }
            else
        {
                ushort protocolAddr = 0, modbusFunction = 0;                    

                // On Modbus a missing entry is logged and returns 0 with enVal, the description
                // and the write-back all untouched.
                if (!ModbusTable.GetModbus(io, ref p, ref protocolAddr, ref modbusFunction))
                {
                // case GCL:                
                    Document.TLog(io.module.ID, p.cmdName + " not supported");                    
                }
                else
                {
                    byte[] btemp = new byte[1];
                    short stemp = 1;
                    // One coil is read. On success its byte becomes enVal and is copied into
                    // dioConfig[2], so the stored config matches what was read.
                    errCode = ModFun.modReadCoils(io, ref p, protocolAddr, modbusFunction, stemp, 1, btemp);
                    if (errCode == 0)
                    {
                        enVal = btemp[0];
                        io.module.dioConfig[2] = (byte)enVal;
                    }
                    // The description is written even after a failed read, using the enVal the
                    // caller passed in.
                    strLines = Var.checksumStr[enVal];
                    io.UpdateDescr(ref io, p.cmdName, strLines);

                    // As on DCON, the value read is written back through EnableDI32BitCnt with a
                    // separate "SET" CmdDebug until io.hasFinishFirstUpdate is set.
                    if (!io.hasFinishFirstUpdate)
                    {
                        CmdDebug pCmd = new CmdDebug("SET");
                        pCmd.needUpdateSetCmd = true;   // this function is allowed to update set cmd                        
                        EnableDI32BitCnt(io, ref pCmd, enVal);
                        pCmd.needUpdateSetCmd = false;
                    }
                }
            }
            return errCode;
        }

    }


}
