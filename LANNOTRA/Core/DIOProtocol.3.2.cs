/*
 * Sends digital-input latch, watchdog timer, WDT03 and DIO configuration commands to a module,
 * choosing between the DCON ASCII protocol and Modbus by comparing io.useProtocol with
 * UseProtocol.Modbus. Each method fills the CmdDebug p with a command name and type, the command
 * text, the reply and the response time, and returns a short error code where 0 means success. On
 * Modbus, most methods first look up an entry keyed by p.cmdName through ModbusTable.GetModbus, so
 * p.cmdName must be set before that call. When the lookup fails they log it and send a fixed raw
 * frame through io.doModbusCmd; otherwise they call a ModFun helper. Several DCON setters store
 * their command in an offline list through io.SetCmd, which GetWDTTimer reads back with io.GetCmd,
 * and two Modbus getters replay their values through the matching setter until
 * io.hasFinishFirstUpdate is set.
 */
namespace LANNOTRA
{
    using System;

    public static partial class DIOProtocol
    {
        /// <summary>
        /// Get DI Latch Value
        /// </summary>
        public static short ReadDILatch(CIO io, ref CmdDebug p, int HiLo, ref uint latchValue, byte[] latchBitArr)
        {
            short retCode = 0, responseTime = 0, byteLen = 0;
            short recLen = 0;
            short doChar = 0;

            p.cmdType = -1;
            
            // Var.HiLoStr is indexed by HiLo, so HiLo must be a valid index into it. The resulting
            // name is also the key that GetModbus uses on the Modbus path.
            p.cmdName = "DI_" + Var.HiLoStr[HiLo] + "LATCH";

            //-------------------------------------------------------------
            doChar = toByte(io.module.doCh);
            byteLen = toByte(io.module.diCh);

            //-------------------------------------------------------------
            latchValue = 0;

            // Any protocol value below UseProtocol.Modbus is handled as DCON.
            if (io.useProtocol < (int)UseProtocol.Modbus)//DCON
            {
                string strCMD = string.Empty;
                string strRec = string.Empty;

                // Server modules get "$AAL<HiLo>" and other modules add a slot field. With
                // netAddress 1 and HiLo 0 this gives "$01L0", or "$01S2L0" for slot 2.
                if (io.module.moduleType == (int)CONST_Term_Module.mtSERVER_MODULE)
                {
                    strCMD = string.Format("${0:X2}L{1}", io.netAddress, HiLo);
                }
                else
                {
                    strCMD = string.Format("${0:X2}S{1}L{2}", 
                        io.netAddress, io.slotLocate, HiLo);
                }

                // The command text is stored before the cmdJob check, so a caller with cmdJob 0
                // gets only the text back. Nothing is sent, and latchValue stays 0 with
                // latchBitArr untouched.
                p.cmd = strCMD;

                if (p.cmdJob == 0)
                    return ErrorCode.ERR_No_Error;

                // Offline, nothing is sent: retCode and latchValue stay 0, so latchBitArr is
                // filled with zeros below.
                if(io.isOffline)
                {
                    retCode = 0;
                    latchValue = 0;
                }

                if(!io.isOffline)
                {
                    // When cmdJob is 1, the reply already held in p.rec is parsed instead of
                    // sending a command. Any other nonzero value sends the command through
                    // doDCONCmd.
                    if (p.cmdJob == 1)
                    {
                        retCode = 0;
                        strRec = p.rec;
                    }
                    else
                        retCode = io.doDCONCmd(p, ref recLen, strCMD, ref strRec, ref responseTime);

                    if (retCode == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = strRec;
                        // The latch is read from the hex text after the DO bytes. With doChar 1
                        // and byteLen 1, the reply "!0F3A" gives Substring(3, 2) = "3A", so
                        // latchValue is 58.
                        if (strRec[0] == '!')
                        {
                            latchValue = Convert.ToUInt32(strRec.Substring(1 + doChar * 2, byteLen * 2), 16);
                            retCode = ErrorCode.ERR_No_Error;
                        }
                        else return ErrorCode.ERR_DIO_Transfer;
                    }
                }

                // Reached both offline and after a good reply, so latchBitArr always matches
                // latchValue on this path.
                Protocol.toBinary(latchValue, io.module.diCh, latchBitArr);
                return retCode;
            }
            else // use Modbus
            {
                ushort regCoil = 0, regCount = 0;
                string tmpStr = string.Empty;

                // With no table entry, a raw read-coils frame (function 01) is built instead. It
                // asks for diCh coils starting at 0x0060 for the rising latch, or at 0x0040 for
                // the other latch.
                bool ret = ModbusTable.GetModbus(io, p, ref regCoil, ref regCount);
                if (!ret)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // Only LATCH_RISING selects the 0x0060 start; every other HiLo value uses
                    // 0x0040.
                    if (HiLo == (int)LATCH_STATUS.LATCH_RISING)//DILatch
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 01 00 60 00 " + string.Format("{0:X2}", io.module.diCh);
                    else
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 01 00 40 00 " + string.Format("{0:X2}", io.module.diCh);

                    // ModbusStrToByte turns the spaced hex text into frame bytes. The 1024-byte
                    // buffer receives the reply, whose length comes back in recLen.
                    byte[] buf = Protocol.ModbusStrToByte(p.cmd);
                    byte[] retBuf = new byte[1024];

                    retCode = io.doModbusCmd(p, (short)buf.Length, buf, ref recLen, retBuf, ref responseTime);
                    if (retCode == 0)
                    {                    
                        // Coil data starts at retBuf[3], after the address, function and
                        // byte-count bytes, and is combined low byte first. With byteLen 2, bytes
                        // 0x05 and 0x01 give 0x0105 = 261. The count is byteLen from the module,
                        // not the reply's own byte count.
                        for (int j = 0; j < byteLen; j++)
                            latchValue += ((uint)retBuf[3 + j] << (8 * j));

                        Protocol.toBinary(latchValue, io.module.diCh, latchBitArr);
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(retBuf, recLen);
                    }
                    else
                    {
                        // The raw reply and time are recorded even when the call fails, so the
                        // failing frame can be inspected in p.rec.
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(retBuf, recLen);
                    }
                }
                else
                {
                    // CoilsBit holds byteLen bytes filled by modReadCoils, and they are combined
                    // low byte first as in the fallback path.
                    byte[] CoilsBit = new byte[byteLen];
                    short Coilstart = io.module.diCh;
                    retCode = ModFun.modReadCoils(io, ref p, regCoil, regCount, Coilstart, byteLen, CoilsBit);
                    if (retCode == 0)
                    {
                        for (int j = 0; j < byteLen; j++)
                            latchValue += ((uint)CoilsBit[j] << (8 * j));

                        Protocol.toBinary(latchValue, io.module.diCh, latchBitArr);
                    }
                }
                // A nonzero code from either Modbus route is returned as is, with latchBitArr not
                // updated.
                return retCode;
            }
        }

        /// <summary>
        /// Clear Latch Value
        /// </summary>
        public static short ClearDILatch(CIO io, ref CmdDebug p)
        {
            short retCode = 0, responseTime = 0, byteLen = 0;

            // The name "DI_LATCH" is the table key for clearing, and unlike ReadDILatch it has no
            // HiLo part.
            p.cmdType = (short)CmdType.GET_COMMAND_STATUS;
            p.cmdName = "DI_LATCH";
            
            if (io.useProtocol < (int)UseProtocol.Modbus)//DCON
            {
                string strCMD = string.Empty;
                string strRec = string.Empty;

                // "$AAC" for server modules and "$AASnC" otherwise. For example, address 1 gives
                // "$01C". Unlike ReadDILatch there is no cmdJob check, so the command is sent
                // whenever the module is online.
                if (io.module.moduleType == (int)CONST_Term_Module.mtSERVER_MODULE)
                    strCMD = string.Format("${0:X2}C", io.netAddress);
                else
                    strCMD = string.Format("${0:X2}S{1}C", io.netAddress, io.slotLocate);

                p.cmd = strCMD;

                // Offline, the clear counts as successful without anything being sent.
                if(io.isOffline)
                {
                    retCode = ErrorCode.ERR_No_Error;
                }

                if(!io.isOffline)
                {
                    retCode = io.doDCONCmd(p, ref byteLen, strCMD, ref strRec, ref responseTime);
                    if (retCode == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = strRec;
                        // Only the first character of the reply is checked; any reply not starting
                        // with '!' gives ERR_DIO_Transfer.
                        if (strRec[0] != '!' )
                            return ErrorCode.ERR_DIO_Transfer;
                    }
                }
                return retCode;
            }
            else // use Modbus
            { 
                ushort regCoil = 0, regCount = 0;
                string tmpStr = string.Empty;

                bool ret = ModbusTable.GetModbus(io, p, ref regCoil, ref regCount);
                if (!ret)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // The fallback writes coil 0x0107 for modules whose ID starts with "XV",
                    // equals "7065", contains "LC" or "SC", or that have any analog channel. It
                    // writes coil 0x0100 for all others. Both use function 05 with FF 00, the
                    // Modbus value for switching a coil on. The Substring call needs an ID of at
                    // least two characters.
                    if (io.module.ID.Substring(0, 2) == "XV" || io.module.ID == "7065" || io.module.ID.IndexOf("LC") >= 0 || io.module.ID.IndexOf("SC") >= 0 || io.module.aiCh > 0 || io.module.aoCh > 0)
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 05 01 07 FF 00";
                    else
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 05 01 00 FF 00";
                    byte[] buf = Protocol.ModbusStrToByte(p.cmd);
                    byte[] retBuf = new byte[1024];

                    // byteLen is reused here to receive the reply length, which ModbusByteToStr
                    // then uses.
                    retCode = io.doModbusCmd(p, (short)buf.Length, buf, ref byteLen, retBuf, ref responseTime);
                    if (retCode == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(retBuf, byteLen);
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(retBuf, byteLen);
                    }
                }
                else
                {
                    // The table path switches on the coil whose address comes back in regCount.
                    retCode = ModFun.modWriteSingleCoil(io, ref p, regCount, true);//CLS_LATCH
                }
                return retCode;
            }
        }

        /// <summary>
        /// Used only for the WDT03 module and always sends DCON "~AA8", whatever io.useProtocol and
        /// io.isOffline say.
        /// </summary>
        public static short GetWDT03Data(CIO io, ref CmdDebug p, ref float[] fArray)
        {
            short retCode = 0, responseTime = 0;
            short byteLen = 0;
            float B;
            string strCMD = string.Empty;
            string strRec = string.Empty;

            p.cmdType = -1;

            strCMD = string.Format("~{0:X2}8", io.netAddress);
            
            p.cmd = strCMD;

            retCode = io.doDCONCmd(p, ref byteLen, p.cmd, ref strRec, ref responseTime);
            if (retCode == 0)
            {
                p.responseTime = responseTime;
                p.rec = strRec;
                // The reply holds fourteen two-digit hex fields, one every three characters from
                // index 3 to index 42, so it must be at least 44 characters long.
                if (strRec[0] == '!')
                {
                    // Each field parses to 0–255 and is then scaled as noted. For example, "80"
                    // gives 128, and 128 * 0.0161 = 2.0608 for port 0.
                    B = Convert.ToInt16(strRec.Substring(3 , 2), 16);
                    fArray[0] = (float)(B * 0.0161);	//Port 0(Input voltage)
                    B = Convert.ToInt16(strRec.Substring(6, 2), 16);
                    fArray[1] = (float)(B * 0.0268);	//Port 1(Input voltage)
                    B = Convert.ToInt16(strRec.Substring(9, 2), 16);
                    fArray[2] = (float)(B * 0.072);		//Port 2(Input voltage)
                    B = Convert.ToInt16(strRec.Substring(12, 2), 16);
                    // The temperature has an offset: a raw 0xC8 (200) gives 200 * 0.1199 - 23.266
                    // = 0.714.
                    fArray[3] = (float)(B * 0.1199 - 23.266);	//Temperature sensor
                    B = Convert.ToInt16(strRec.Substring(15, 2), 16);
                    fArray[4] = (float)(B * 0.0466 - 6.853);		//V+
                    B = Convert.ToInt16(strRec.Substring(18, 2), 16);
                    // The status fields are stored unscaled, so their bits can be tested by the
                    // caller after casting back.
                    fArray[5] = (float)B;		//DI/Do status
                    B = Convert.ToInt16(strRec.Substring(21, 2), 16);
                    fArray[6] = (float)B;		//Relay status
                    B = Convert.ToInt16(strRec.Substring(24, 2), 16);
                    fArray[7] = (float)B;		//Switch status

                    //-----------------------------------
                    //RPM
                    //-----------------------------------
                    B = Convert.ToInt16(strRec.Substring(27, 2), 16);
                    if (B ==255.0 )
                        fArray[8] = 0;
                    else
                        fArray[8] = (float)(67550.0 / B);	//period of Port 0

                    B = Convert.ToInt16(strRec.Substring(30, 2), 16);
                    if ( B ==255 )
                        fArray[9] = 0;
                    else
                        fArray[9] = (float)(67550.0 / B);	//period of Port 1

                    B = Convert.ToInt16(strRec.Substring(33, 2), 16);
                    if ( B == 255)
                        fArray[10] = 0;
                    else
                        fArray[10] = (float)(67550.0 / B);	//period of Port 2
                    //-----------------------------------

                    //-----------------------------------
                    //Q
                    //-----------------------------------
                    B = Convert.ToInt16(strRec.Substring(36, 2), 16);
                    // The pulse counters are stored as raw byte values 0–255.
                    fArray[11] = (float)B;		//pulse counter of Port 0
                    B = Convert.ToInt16(strRec.Substring(39, 2), 16);
                    fArray[12] = (float)B;		//pulse counter of Port 1
                    B = Convert.ToInt16(strRec.Substring(42, 2), 16);
                    fArray[13] = (float)B;		//pulse counter of Port 2
                    //-----------------------------------

                    retCode = ErrorCode.ERR_No_Error;
                }
                else return ErrorCode.ERR_DIO_Transfer;
            }

            return retCode;
        }

        public static short SetWDT03PWMCycle(CIO io, ref CmdDebug p, short chIndex, short cycle)
        {
            short retCode = 0, responseTime = 0;
            short byteLen = 0;
            float B;
            string strCMD = string.Empty;
            string strRec = string.Empty;

            p.cmdType = (short)CmdType.SET_COMMAND_STATUS;

            // chIndex is zero-based and is sent as chIndex + 1 in hex, so one digit covers chIndex
            // 0–14. cycle is cut to its low byte: address 2, chIndex 0 and cycle 300 give 300 &
            // 0xFF = 0x2C, so "~02P12C".
            strCMD = string.Format("~{0:X2}P{1:X1}{2:X2}", io.netAddress, chIndex + 1, cycle & 0xFF);

            p.cmd = strCMD;

            retCode = io.doDCONCmd(p, ref byteLen, p.cmd, ref strRec, ref responseTime);
            if (retCode == 0)
            {
                p.responseTime = responseTime;
                p.rec = strRec;
                // As in every DCON setter here, success needs a reply starting with '!'; nothing
                // else in the reply is read.
                if (strRec[0] == '!')
                {
                    retCode = ErrorCode.ERR_No_Error;
                }
                else return ErrorCode.ERR_DIO_Transfer;
            }

            return retCode;

        }

        public static short SetWDT03EEP(CIO io, ref CmdDebug p, short addr, short data)
        {
            short retCode = 0, responseTime = 0;
            short byteLen = 0;
            float B;
            string strCMD = string.Empty;
            string strRec = string.Empty;

            p.cmdType = (short)CmdType.SET_COMMAND_STATUS;

            // For a nonnegative addr, addr % 32 keeps the address in 0–31, and data is cut to one
            // byte. For example, addr 40 and data 0x1FF at address 1 give "~01E108FF".
            strCMD = string.Format("~{0:X2}E1{1:X2}{2:X2}", io.netAddress, addr % 32, data & 0xFF);

            p.cmd = strCMD;

            retCode = io.doDCONCmd(p, ref byteLen, p.cmd, ref strRec, ref responseTime);
            if (retCode == 0)
            {
                p.responseTime = responseTime;
                p.rec = strRec;
                if (strRec[0] == '!')
                {
                    retCode = ErrorCode.ERR_No_Error;
                }
                else return ErrorCode.ERR_DIO_Transfer;
            }

            return retCode;

        }

        public static short EnableWDT03EEP(CIO io, ref CmdDebug p, bool status)
        {
            short retCode = 0, responseTime = 0;
            short byteLen = 0;
            float B;
            string strCMD = string.Empty;
            string strRec = string.Empty;

            // "E2" is sent for true and "E3" for false. p.cmdType is not set here, so it keeps the
            // caller's value.
            if(status)
                strCMD = string.Format("~{0:X2}E2", io.netAddress);
            else 
                strCMD = string.Format("~{0:X2}E3", io.netAddress);

            p.cmd = strCMD;

            retCode = io.doDCONCmd(p, ref byteLen, p.cmd, ref strRec, ref responseTime);
            if (retCode == 0)
            {
                p.responseTime = responseTime;
                p.rec = strRec;
                if (strRec[0] == '!')
                {
                    retCode = ErrorCode.ERR_No_Error;
                }
                else return ErrorCode.ERR_DIO_Transfer;
            }

            return retCode;

        }

        public static short GetWDT03EEP(CIO io, ref CmdDebug p, short addr, ref short data)
        {
            short retCode = 0, responseTime = 0;
            short byteLen = 0;
            string strCMD = string.Empty;
            string strRec = string.Empty;

            p.cmdType = (short)CmdType.GET_COMMAND;

            // The address wraps into 0–31 in the same way as in SetWDT03EEP, so the read hits the
            // same cell that the setter wrote.
            strCMD = string.Format("~{0:X2}E0{1:X2}", io.netAddress, addr % 32);

            p.cmd = strCMD;

            retCode = io.doDCONCmd(p, ref byteLen, p.cmd, ref strRec, ref responseTime);
            if (retCode == 0)
            {
                p.responseTime = responseTime;
                p.rec = strRec;
                if (strRec[0] == '!')
                {
                    // The value is the two hex characters after '!', so data is always 0–255 on
                    // success.
                    data = Convert.ToInt16(strRec.Substring(1, 2), 16);
                    retCode = ErrorCode.ERR_No_Error;
                }
                else return ErrorCode.ERR_DIO_Transfer;
            }

            return retCode;

        }


        public static short SetWDTTimer(CIO io, ref CmdDebug p, short wdtTime, short wdtEnable)
        {
            short retCode = 0, responseTime = 0;
            short byteLen = 0;
            string strCMD = string.Empty;
            string strRec = string.Empty;

            // Setting cmdName per branch matters because the Modbus branch looks up two separate
            // table entries.
            p.cmdType = (short)CmdType.SET_COMMAND_STATUS;
            //-----------------------------------------------------
            //DCON
            //-----------------------------------------------------
            if ( io.useProtocol < (int)UseProtocol.Modbus)
            {
                p.cmdName = "WDT_TIMER_ENABLE";

                // Only server modules get a command. For others strCMD stays empty and is not
                // stored in the offline list.
                if (io.module.moduleType == (int)CONST_Term_Module.mtSERVER_MODULE)
                {
                    // The enable flag is written in decimal, and the timer in 4, 3 or 2 hex digits
                    // by module. At address 1 with enable 1 and time 100, WDT03 gets "~01310064",
                    // a dconMCU module gets "~0131064" and others get "~013164".
                    if (io.module.ID == "WDT03")
                        strCMD = string.Format("~{0:X2}3{1}{2:X4}", io.netAddress, wdtEnable, wdtTime);
                    else if (io.module.dconMCU)
                        strCMD = string.Format("~{0:X2}3{1}{2:X3}", io.netAddress, wdtEnable, wdtTime);
                    else
                        strCMD = string.Format("~{0:X2}3{1}{2:X2}", io.netAddress, wdtEnable, wdtTime);
                }

                p.cmd = strCMD;

                // The value stored is the text after "~AA", such as "3164". The first argument is
                // the hex code of '~', which is "7E". A negative index from SetCmd marks the
                // command as unsupported.
                if (io.hasOfflineCmdList && strCMD.Length > 3 && !io.module.remote8K)
                {
                    int index = -1;
                    string strValue = strCMD.Substring(3);
                    io.SetCmd(ref index, string.Format("{0:X2}", System.Convert.ToByte(strCMD[0])), 
                        "SET_WDT_STATUS_TIMER",
                        strValue, ref strRec);
                    if (index < 0)
                        retCode = ErrorCode.ERR_Command_Not_Support;
                    else
                        retCode = ErrorCode.ERR_No_Error;
                }

                // When the module is online, the result from the device replaces any result from
                // the offline list.
                if(!io.isOffline)
                {
                    retCode = io.doDCONCmd(p, ref byteLen, p.cmd, ref strRec, ref responseTime);
                }
                // Offline with no list, strRec is still empty here, which is reported as a transfer error.
                if (retCode == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = strRec;
                    // On success the empty block falls through to return retCode, which is 0.
                    if (!string.IsNullOrEmpty(strRec) && strRec[0] == '!')
                    {
                    }
                    else return ErrorCode.ERR_DIO_Transfer;
                }
                return retCode;

            }
            //-----------------------------------------------------
            //Modbus
            //-----------------------------------------------------
            else
            {
                //---------------------------------------------
                //WDT TIMER
                //---------------------------------------------
                p.cmdType = (short)CmdType.SET_COMMAND_STATUS;
                p.cmdName = "WDT_TIMER";
                ushort regCoil = 0, regCount = 0;
                string tmpStr = string.Empty;

                // DL204 writes only the timer, to register 0x22D, and returns without any enable
                // write.
                if (io.useProtocol == (int)UseProtocol.DL204)
                {
                    regCount = 0x22D;
                    retCode = ModFun.modWriteInt(io, ref p, regCount, wdtTime);
                }
                else
                {
                    bool ret = ModbusTable.GetModbus(io, p, ref regCoil, ref regCount);
                    if (!ret)
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // The fallback writes register 0x01E8. wdtTime is sent as a high byte
                        // and a low byte.
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 06 01 E8 " + string.Format("{0:X2} {1:X2}", (wdtTime >> 8) & 0xFF, wdtTime & 0xFF);

                        // With address 1 and wdtTime 300 (0x012C), the fallback frame is "01 06 01
                        // E8 01 2C".
                        byte[] buf = Protocol.ModbusStrToByte(p.cmd);
                        byte[] retBuf = new byte[1024];

                        retCode = io.doModbusCmd(p, (short)buf.Length, buf, ref byteLen, retBuf, ref responseTime);
                        if (retCode == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(retBuf, byteLen);
                        }
                        else
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(retBuf, byteLen);
                        }
                    }
                    else
                    {
                        retCode = ModFun.modWriteInt(io, ref p, regCount, wdtTime);
                    }
                    //---------------------------------------------
                    //WDT Enable
                    //---------------------------------------------
                    p.cmdType = (short)CmdType.SET_COMMAND_STATUS;
                    p.cmdName = "WDT_ENABLE";
                    // The second lookup uses "WDT_ENABLE" and overwrites regCoil and regCount from
                    // the timer lookup.
                    ret = ModbusTable.GetModbus(io, p, ref regCoil, ref regCount);
                    if (!ret)
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // The fallback writes a single coil at 0x0103 with function 0x0F. Enable
                        // sends data byte 01, disable sends 00.
                        if (wdtEnable > 0)
                            p.cmd = string.Format("{0:X2}", io.netAddress) + " 0F 01 03 00 01 01 01";
                        else
                            p.cmd = string.Format("{0:X2}", io.netAddress) + " 0F 01 03 00 01 01 00";

                        byte[] buf = Protocol.ModbusStrToByte(p.cmd);
                        byte[] retBuf = new byte[1024];

                        retCode = io.doModbusCmd(p, (short)buf.Length, buf, ref byteLen, retBuf, ref responseTime);
                        if (retCode == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(retBuf, byteLen);
                            // The fallback returns straight away, reporting 0 for any successful
                            // send.
                            return 0;
                        }
                        else
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(retBuf, byteLen);
                            return retCode;
                        }
                    }                     
                    
                    byte[] values = new byte[1];
                    // Any positive wdtEnable switches the coil on; zero or a negative value
                    // switches it off.
                    if (wdtEnable > 0)
                        retCode = ModFun.modWriteSingleCoil(io, ref p, regCount, true);
                    else
                        retCode = ModFun.modWriteSingleCoil(io, ref p, regCount, false);
                }
                return retCode;
            }
        }


        public static short GetWDTTimer(CIO io, ref CmdDebug p, ref short wdtTime, ref short wdtEnable)
        {
            short retCode = 0, responseTime = 0;
            short byteLen = 0;
            int index = -1;
            byte[] buf;
            byte[] retBuf;
            string recVal = string.Empty;
            string strValue = string.Empty;
            string tmpStr = string.Empty;
            string cmdStr = string.Empty;
            string strFirstChar = string.Empty;
            string strRemainChar = string.Empty;

            p.cmdType = (short)CmdType.GET_COMMAND;
            p.cmdName = "WDT_TIMER_ENABLE";

            string strCMD, strRec;

            if (io.useProtocol < (int)UseProtocol.Modbus)//DCON
            {
                strCMD = string.Empty;
                strRec = string.Empty;

                // "~AA2" asks the module for its watchdog enable flag and timer.
                strCMD = string.Format("~{0:X2}2", io.netAddress);

                p.cmd = strCMD;
                //---------------------------------------
                index = -1;
                // Offline, a reply is rebuilt from the stored set command. If a value "7E316421F"
                // was saved by this method, the last three characters minus one give "21", which
                // is '!', and Substring(3, 3) gives "164". That yields "!01164" at address 1, or
                // four characters for dconMCU.
                if (io.hasOfflineCmdList  && !io.module.remote8K)
                {
                    cmdStr = "SET_WDT_STATUS_TIMER";
                    recVal = io.GetCmd(cmdStr, ref index);
                    if (recVal == string.Empty || index < 0)
                        retCode = ErrorCode.ERR_Command_Not_Support;
                    else
                    {
                        strFirstChar = System.Convert.ToChar(System.Convert.ToByte(recVal.Substring(recVal.Length - 3, 2),16)).ToString();
                        strRemainChar = recVal.Substring(3, 3);
                        if (io.module.dconMCU)
                            strRemainChar = recVal.Substring(3, 4);

                        strRec = string.Format("{0}{1:X2}{2}", strFirstChar, io.netAddress, strRemainChar);
                        retCode = ErrorCode.ERR_No_Error;
                    }
                }
                // When the module is online, a live reply replaces the one rebuilt from the list.
                if(!io.isOffline)
                {
                    retCode = io.doDCONCmd(p, ref byteLen, p.cmd, ref strRec, ref responseTime);
                }
                if (retCode == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = strRec;
                    // Character 3 is the enable flag in decimal, and the timer follows in hex: 4
                    // digits for WDT03, 3 for dconMCU, 2 otherwise. For "!01164", wdtEnable is 1
                    // and wdtTime is 0x64 = 100. wdtTime is only parsed for server modules.
                    if (!string.IsNullOrEmpty(strRec) && strRec[0] == '!')
                    {
                        wdtEnable = Convert.ToInt16(strRec.Substring(3, 1));
                        if (io.module.moduleType == (int)CONST_Term_Module.mtSERVER_MODULE)
                        {
                            if (io.module.ID == "WDT03")
                            {
                                wdtTime = System.Convert.ToInt16(strRec.Substring(4, 4), 16);
                            }
                            else
                            {
                                if (io.module.dconMCU)
                                {
                                    wdtTime = Convert.ToInt16(strRec.Substring(4, 3), 16);
                                    // This branch updates the list even for remote8K modules, and
                                    // describes the timer in whole seconds. The other branch skips
                                    // remote8K modules.
                                    if (io.hasOfflineCmdList)
                                    {
                                        index = -1;
                                        cmdStr = "SET_WDT_STATUS_TIMER";
                                        // The returned value is overwritten at once; the call is
                                        // used here for the index it sets, which UpdateCmd then
                                        // uses.
                                        recVal = io.GetCmd(cmdStr, ref index);
                                        strValue = strRec.Substring(3);
                                        // The stored value is "7E3", the reply after "!AA", and
                                        // "21F". This is the layout that the offline branch above
                                        // takes apart again.
                                        recVal = "7E3" + strValue + "21F";
                                        tmpStr = io.UpdateCmd(ref index, cmdStr, recVal);
                                        tmpStr = "WDT " + Var.checksumStr[wdtEnable] + ", Timer " + wdtTime + "sec";
                                        io.UpdateDescr(ref io, cmdStr, tmpStr);
                                    }
                                }
                                else
                                {
                                    wdtTime = Convert.ToInt16(strRec.Substring(4, 2), 16);
                                    if (io.hasOfflineCmdList && !io.module.remote8K)
                                    {
                                        index = -1;
                                        cmdStr = "SET_WDT_STATUS_TIMER";
                                        recVal = io.GetCmd(cmdStr, ref index);
                                        strValue = strRec.Substring(3);
                                        recVal = "7E3" + strValue + "21F";
                                        tmpStr = io.UpdateCmd(ref index, cmdStr, recVal);
                                        // This timer is described in tenths of a second, so 100 is
                                        // shown as "Timer 10sec". wdtEnable must be a valid index
                                        // into Var.checksumStr.
                                        tmpStr = "WDT " + Var.checksumStr[wdtEnable] + ", Timer " + (float)wdtTime / 10 + "sec";
                                        io.UpdateDescr(ref io, cmdStr, tmpStr);
                                    }
                                }
                            }
                        }

                        retCode = ErrorCode.ERR_No_Error;
                    }
                    else return ErrorCode.ERR_DIO_Transfer;
                }
                return retCode;
            }
            //-----------------------------------------------------
            //ModBus
            //-----------------------------------------------------
            else
            {
                p.cmdType = (short)CmdType.GET_COMMAND;
                p.cmdName = "WDT_TIMER";
                //---------------------------------------------
                //WDT Timer
                //---------------------------------------------
                ushort regCoil = 3, regCount = 0;

                // DL204 reads register 0x22D, the same register SetWDTTimer writes, passing
                // regCoil 3. It forces wdtEnable to 0 and does no enable read.
                if (io.useProtocol == (int)UseProtocol.DL204)
                {
                    ushort timerValue = 0;
                    regCount = 0x22D;
                    retCode = ModFun.modReadInt(io, ref p, regCoil, regCount, ref timerValue);
                    if (retCode == 0)
                    {
                        wdtTime = (short)timerValue;
                    }
                    // The description divides by 10, so 25 is shown as "2.5sec". On a failed read
                    // it uses the wdtTime the caller passed in.
                    tmpStr = (float)wdtTime /10 + "sec";
                    io.UpdateDescr(ref io, p.cmdName, tmpStr);
                    wdtEnable = 0;
                }
                else
                {
                    bool ret = ModbusTable.GetModbus(io, p, ref regCoil, ref regCount);
                    if (!ret)
                    {
                        // Without a table entry, one holding register at 0x01E8 is read with
                        // function 03. This is the register the SetWDTTimer fallback writes, and
                        // no log line is written here.
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 03 01 E8 00 01";

                        buf = Protocol.ModbusStrToByte(p.cmd);
                        retBuf = new byte[1024];

                        retCode = io.doModbusCmd(p, (short)buf.Length, buf, ref byteLen, retBuf, ref responseTime);
                        if (retCode == 0)
                        {
                            // The register is big-endian in retBuf[3..4], so bytes 01 2C give 300.
                            wdtTime = (short)((retBuf[3] << 8) + retBuf[4]);
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(retBuf, byteLen);
                        }
                        else
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(retBuf, byteLen);
                        }
                    }
                    else
                    {
                        ushort timerValue = 0;
                        retCode = ModFun.modReadInt(io, ref p, regCoil, regCount, ref timerValue);
                        if (retCode == 0)
                        {
                            wdtTime = (short)timerValue;
                        }
                        tmpStr = (float)wdtTime / 10 + "sec";
                        io.UpdateDescr(ref io, p.cmdName, tmpStr);
                    }

                    //---------------------------------------------
                    //WDT Enable
                    //---------------------------------------------
                    p.cmdType = (short)CmdType.GET_COMMAND;
                    p.cmdName = "WDT_ENABLE";
                    // The enable lookup overwrites the regCoil and regCount found for the timer.
                    ret = ModbusTable.GetModbus(io, p, ref regCoil, ref regCount);
                    if (!ret)
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // The fallback reads one coil at 0x0104 with function 01.
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 01 01 04 00 01";

                        buf = Protocol.ModbusStrToByte(p.cmd);
                        retBuf = new byte[1024];

                        retCode = io.doModbusCmd(p, (short)buf.Length, buf, ref byteLen, retBuf, ref responseTime);
                        if (retCode == 0)
                        {
                            // The whole first data byte becomes wdtEnable, so only bit 0 should be
                            // set for the index into Var.checksumStr to stay valid.
                            wdtEnable = retBuf[3];
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(retBuf, byteLen);
                        }
                        else
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(retBuf, byteLen);
                        }
                    }
                    else
                    {
                        byte[] values = new byte[1];

                        short Quantity = 1;
                        retCode = ModFun.modReadCoils(io, ref p, regCoil, regCount, Quantity, 1, values);
                        if (retCode == 0)
                        {
                            wdtEnable = values[0];
                        }
                    }
                    // This runs even after a failed read, so it then uses the caller's wdtEnable
                    // as the index.
                    tmpStr = Var.checksumStr[wdtEnable];
                    io.UpdateDescr(ref io, p.cmdName, tmpStr);
                    // Until the first full update finishes, the values read are passed to
                    // SetWDTTimer with a fresh "SET" CmdDebug flagged needUpdateSetCmd. This
                    // happens even if the reads failed, in which case the caller's values are
                    // used.
                    if (!io.hasFinishFirstUpdate)
                    {
                        CmdDebug q = new CmdDebug("SET");
                        q.needUpdateSetCmd = true;
                        SetWDTTimer(io, ref q, wdtTime, wdtEnable);
                        q.needUpdateSetCmd = false;
                    }
                }
                return retCode;                
            }
        }

        public static short GetWDTCount(CIO io, ref CmdDebug p, ref ushort timeoutCount)
        {
            short retCode = 0, responseTime = 0;
            p.cmdType = (short)CmdType.GET_COMMAND;

            string strRec = string.Empty;

            // The final cmdType is -1; the GET_COMMAND set just above does not last.
            p.cmdType = -1;
            p.cmdName = "WDT_COUNT";
            //---------------------------------------------
            //WDT Count
            //---------------------------------------------
            ushort regCoil = 3, regCount = 0x22e;
            string tmpStr = string.Empty;

            // Only DL204 reads the count from register 0x22E. Every other protocol returns 0 with
            // timeoutCount unchanged.
            if (io.useProtocol == (int)UseProtocol.DL204)
            {
                ushort timeValue = 0;
                regCount = 0x22e;
                retCode = ModFun.modReadInt(io, ref p, regCoil, regCount, ref timeValue);
                if (retCode == 0)
                {
                    timeoutCount = timeValue;
                }
            }

            return retCode;
        }

        public static short SetWDTOverWrite(CIO io, ref CmdDebug p, short wdtOverwrite)
        {
            short retCode = 0, responseTime = 0;
            p.cmdType = (short)CmdType.SET_COMMAND_STATUS;

            // DCON has no overwrite command here; it returns 13 without setting cmdName or sending
            // anything.
            if (io.useProtocol < (int)UseProtocol.Modbus)//DCON
            {
                retCode = 13;
                return retCode;
            }
            else
            {
                p.cmdType = (short)CmdType.SET_COMMAND_STATUS;
                p.cmdName = "WDT_OVERWRITE";
                //---------------------------------------------
                //WDT Overwrite
                //---------------------------------------------
                ushort regCoil = 0, regCount = 0;
                string tmpStr = string.Empty;
                byte[] values = new byte[1];
                // Any positive value writes 1, and zero or negative writes 0.
                if (wdtOverwrite > 0)
                    values[0] = 1;
                else
                    values[0] = 0;

                // A missing table entry is logged and no write is sent.
                bool ret = ModbusTable.GetModbus(io, p, ref regCoil, ref regCount);
                if (!ret)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    return ErrorCode.ERR_Command_Not_Support;
                }
                // One coil holding one data byte is written at the address from regCount.
                retCode = ModFun.modWriteCoils(io, ref p, regCount, 1, 1, values);

                return retCode;                
            }
        }

        public static short GetWDTOverwrite(CIO io, ref CmdDebug p, ref short wdtOverwrite)
        {
            short retCode = 0, responseTime = 0;
            p.cmdType = (short)CmdType.GET_COMMAND;

            string strRec = string.Empty;
            if (io.useProtocol < (int)UseProtocol.Modbus)//DCON
            {
                // As in the setter, DCON returns 13 and p.cmdName is left as the caller set it.
                return 13;
            }
            else
            {
                p.cmdType = (short)CmdType.GET_COMMAND;
                p.cmdName = "WDT_OVERWRITE";
                //---------------------------------------------
                //WDT Overwrite
                //---------------------------------------------
                ushort regCoil = 0, regCount = 0;
                string tmpStr = string.Empty;
                byte[] values = new byte[1];
                short Quantity = 1;
                // A failed lookup is only logged: the read below still runs with regCoil and
                // regCount as GetModbus left them.
                bool ret = ModbusTable.GetModbus(io, p, ref regCoil, ref regCount);
                if (!ret)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }
                retCode = ModFun.modReadCoils(io, ref p, regCoil, regCount, Quantity, 1, values);
                if (retCode == 0)
                {
                    // The whole first data byte is taken, and it is then used as an index into
                    // Var.checksumStr below.
                    wdtOverwrite = values[0];
                }
                strRec = Var.checksumStr[wdtOverwrite];
                io.UpdateDescr(ref io, p.cmdName, strRec);
                // Before the first full update, the value read (or the caller's value after a
                // failed read) is replayed through SetWDTOverWrite, as GetWDTTimer does.
                if (!io.hasFinishFirstUpdate)
                {
                    CmdDebug q = new CmdDebug("SET");
                    q.needUpdateSetCmd = true;
                    SetWDTOverWrite(io, ref q, wdtOverwrite);
                    q.needUpdateSetCmd = false;
                }
                return retCode;                
            }
        }

        /// <summary>
        /// Get WDT Status
        /// </summary>
        public static short GetWDTStatus(CIO io, ref CmdDebug p, ref bool wdtStatus)
        {
            short retCode = 0, responseTime = 0;
            short byteLen = 0;
            string strCMD = string.Empty;
            string strRec = string.Empty;

            p.cmdType = -1;
            p.cmdName = "WDT_STATUS";
            //-----------------------------------------------------
            //DCON
            //-----------------------------------------------------
            if (io.useProtocol < (int)UseProtocol.Modbus)
            {
                strCMD = string.Empty;
                strRec = string.Empty;

                // "~AA0" reads the module status, and the watchdog flag is one bit of it.
                strCMD = string.Format("~{0:X2}0", io.netAddress);

                p.cmd = strCMD;
                if (io.isOffline)
                {
                    retCode = ErrorCode.ERR_No_Error;
                    // Offline, the fixed reply "!0100" is parsed, so its status byte "00" reports
                    // the watchdog as not tripped.
                    strRec = "!0100";
                }

                if (!io.isOffline)
                {
                    retCode = io.doDCONCmd(p, ref byteLen, strCMD, ref strRec, ref responseTime);
                }

                if (retCode == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = strRec;
                    if (strRec[0] == '!')
                    {
                        // Bit 0x04 of the status byte after "!AA" marks the watchdog state:
                        // "!0104" gives true, "!0100" gives false.
                        if( ( (System.Convert.ToInt16(strRec.Substring(3 , 2), 16) ) & 0x04 ) == 0x04 ) 
                            wdtStatus = true;
                        else
                            wdtStatus = false;
                        retCode = ErrorCode.ERR_No_Error;
                    }
                    else return ErrorCode.ERR_DIO_Transfer;
                }

                return retCode;

            }
            //-----------------------------------------------------
            //Modbus
            //-----------------------------------------------------
            else
            {
                // regCoil starts at 1 because the fallback frame writes it into the function-code
                // position.
                ushort regCoil = 1, regCount = 0;
                string tmpStr = string.Empty;
                bool ret = ModbusTable.GetModbus(io, p, ref regCoil, ref regCount);
                if (!ret)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // With regCoil still 1, this is a read-coils request for one coil at 0x010D,
                    // the coil that ResetWDT's fallback switches on.
                    p.cmd = string.Format("{0:X2} {1:X2} 01 0D 00 01", io.netAddress, regCoil);

                    byte[] buf = Protocol.ModbusStrToByte(p.cmd);
                    byte[] retBuf = new byte[1024];

                    retCode = io.doModbusCmd(p, (short)buf.Length, buf, ref byteLen, retBuf, ref responseTime);
                    if (retCode == 0)
                    {
                        // Any nonzero first data byte counts as set.
                        if (retBuf[3] > 0)
                            wdtStatus = true;
                        else
                            wdtStatus = false;

                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(retBuf, byteLen);
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(retBuf, byteLen);
                    }
                }
                else
                {
                    byte[] values = new byte[1];
                    short Quantity = 1;
                    retCode = ModFun.modReadCoils(io, ref p, regCoil, regCount, Quantity,1, values);
                    if (retCode == 0)
                    {
                        // As in the fallback, any nonzero coil byte means true.
                        if (values[0] > 0)
                            wdtStatus = true;
                        else
                            wdtStatus = false;
                    }                
                }
                return retCode;
            }
        }

        /// <summary>
        /// Reset WDT
        /// </summary>
        public static short ResetWDT(CIO io, ref CmdDebug p)
        {
            short retCode = 0, responseTime = 0;
            short byteLen = 0;
            string strCMD = string.Empty;
            string strRec = string.Empty;

            p.cmdType = (short)CmdType.GET_COMMAND_STATUS;
            p.cmdName = "WDT_ALARM";
            //-----------------------------------------------------
            //DCON
            //-----------------------------------------------------
            if (io.useProtocol < (int)UseProtocol.Modbus)
            {
                strCMD = string.Empty;
                strRec = string.Empty;

                // "~AA1" resets the watchdog alarm. Only the '!' at the start of the reply is
                // checked.
                strCMD = string.Format("~{0:X2}1", io.netAddress);

                p.cmd = strCMD;
                if (io.isOffline)
                {
                    retCode = ErrorCode.ERR_No_Error;
                    // Offline, the fixed reply "!01" lets the reset count as successful.
                    strRec = "!01";
                }

                if (!io.isOffline)
                {
                    retCode = io.doDCONCmd(p, ref byteLen, strCMD, ref strRec, ref responseTime);
                }

                if (retCode == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = strRec;
                    if (strRec[0] == '!')
                    {
                    }
                    else return ErrorCode.ERR_DIO_Transfer;
                }

                return retCode;
            }
            //-----------------------------------------------------
            //Modbus
            //-----------------------------------------------------
            else
            {
                // These starting values are passed to GetModbus, which may replace them.
                ushort regCoil = 5, regCount = 270;
                string tmpStr = string.Empty;

                bool ret = ModbusTable.GetModbus(io, p, ref regCoil, ref regCount);
                if (!ret)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // The fallback switches coil 0x010D on with function 05 and FF 00.
                    p.cmd = string.Format("{0:X2}", io.netAddress) + " 05 01 0D FF 00";

                    byte[] buf = Protocol.ModbusStrToByte(p.cmd);
                    byte[] retBuf = new byte[1024];

                    retCode = io.doModbusCmd(p, (short)buf.Length, buf, ref byteLen, retBuf, ref responseTime);
                    if (retCode == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(retBuf, byteLen);
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(retBuf, byteLen);
                    }
                }
                else
                {
                    // Offline, the table path writes false instead of true to the same coil.
                    if(io.isOffline)
                        retCode = ModFun.modWriteSingleCoil(io, ref p, regCount, false);
                    else
                        retCode = ModFun.modWriteSingleCoil(io, ref p, regCount, true);//Reset Alarm status bit
                }
                return retCode;
            }
        }


        /// <summary>
        /// Set DIO config
        /// </summary>
        private static short SetDIOConfig(CIO io, ref CmdDebug p)
        {
            short retCode = 0, responseTime = 0;
            short byteLen = 0;
            short config = 0;
            string strCMD = string.Empty;
            string strRec = string.Empty;

            // dconMCU modules mark this as a status command and all others as a setup command.
            if(io.module.dconMCU)
                p.cmdType = (short)CmdType.SET_COMMAND_STATUS;
            else
                p.cmdType = (short)CmdType.SET_COMMAND_SETUP;     

            // Each of the eight dioConfig entries is shifted into its own bit, so entries must be
            // 0 or 1. {1,0,1,0,0,0,0,0} gives 1 + 4 = 5, which becomes "~01D05" at address 1.
            for (int i = 0; i < 8; i++)
                config += (short)(io.module.dioConfig[i] << i);

            if (io.module.moduleType == (int)CONST_Term_Module.mtSERVER_MODULE)
            {
                // Only server modules build "~AADxx". For others strCMD stays empty and is not
                // stored in the offline list.
                strCMD = string.Format("~{0:X2}D{1:X2}", io.netAddress, config);
            }

            p.cmd = strCMD;
            // Stored under "DI_REVERSE" the same way SetWDTTimer stores its command: the list key
            // is "7E" and the value is the text after "~AA".
            if (io.hasOfflineCmdList && strCMD.Length > 3 && !io.module.remote8K)
            {
                int index = -1;
                string strValue = strCMD.Substring(3);
                io.SetCmd(ref index, string.Format("{0:X2}", System.Convert.ToByte(strCMD[0])), "DI_REVERSE", strValue, ref strRec);
                if (index < 0)
                    retCode = ErrorCode.ERR_Command_Not_Support;
                else
                    retCode = ErrorCode.ERR_No_Error;
            }
            // There is no protocol check, so this DCON command is sent whenever the module is
            // online, and the device's result replaces the list result.
            if (!io.isOffline)
            {
                retCode = io.doDCONCmd(p, ref byteLen, p.cmd, ref strRec, ref responseTime);
            }

            if (retCode == 0)
            {
                p.responseTime = responseTime;
                p.rec = strRec;
                // An empty reply also ends as ERR_DIO_Transfer. This happens offline with no list,
                // or for non-server modules, because strCMD stays empty for them.
                if (!string.IsNullOrEmpty(strRec) && strRec[0] == '!')
                {
                }
                else return ErrorCode.ERR_DIO_Transfer;
            }

            return retCode;
        }
    }
}
