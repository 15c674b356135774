namespace LANNOTRA {
    using System;

    /// <summary>
    /// Protocol.DIOProtocol:  PWM and DI specific functions 
    /// </summary>
    public static partial class DIOProtocol {
 
    /// <summary>
    /// Fills pwmBitArr with the PWM on/off state of each channel. For the 7088, 7088D, 7088B and
    /// 7088BD modules it also fills diBitArr with the DI state. The caller's arrays must already be
    /// large enough for pwmCh and diCh entries.
    /// </summary>
    public static short GetPWMDIOStatus(CIO io, ref CmdDebug p, byte[] pwmBitArr, byte[] diBitArr) {
            short i = 0;
            short j = 0;
            short tempError = 0;
            p.cmdType = -1;             p.cmdName = "PWM_DIO_STATUS";
           
            // [0-6] independent modules        
            if (io.useProtocol < 1) {  // DCON Mode
                string tempStr3 = string.Empty;
                string sTemp = string.Empty;
                // Independent modules are addressed by network address alone, and slot modules
                // also by slot. For example, netAddress 1 gives "@01DI", and with slot 3 it gives
                // "@01S3DI".
                if (io.module.moduleType == (short) ModuleType.Independent) {
                    tempStr3 = string.Format("@{0:X2}DI", io.netAddress);
                } else   {          // [9-31] series  modules
                    tempStr3 = string.Format("@{0:X2}S{1}DI", io.netAddress, io.slotLocate);
                }
                p.cmd = tempStr3;

                // An offline module returns a canned all-zero reply without I/O. Above 16 PWM
                // channels the reply carries 8 hex digits after the header, otherwise 4, matching
                // the substring lengths parsed below.
                if (io.isOffline) {
                    if (io.module.pwmCh > 16) sTemp = "!0100000000";
                    else sTemp = "!010000";
                    tempError = 0;
                } else
                    tempError = io.doDCONCmd(p, ref i, tempStr3, ref sTemp, ref j);

                if (tempError == 0) {
                    p.responseTime = j; p.rec = sTemp;
                    UInt32 status = 0;
                    // The parse positions assume a three-character header such as "!01", so the
                    // data starts at index 3.
                    if (sTemp[0] == '!') {
                        // In these four modules the reply carries the PWM byte in characters 3-4
                        // and the DI byte in characters 5-6. For example, "!010305" gives PWM
                        // status 0x03 and DI status 0x05.
                        if (io.module.ID == "7088" || io.module.ID == "7088D" ||
                            io.module.ID == "7088B" || io.module.ID == "7088BD") {
                            //7088 PWM ON/OFF status is hi-byte.  DI ON/OFF status is lo-byte.  
                            status =Convert.ToUInt16( sTemp.Substring(3, 2), 16);
                            Protocol.toBinary(status, io.module.pwmCh, pwmBitArr);
                            //DI
                            status = Convert.ToUInt16(sTemp.Substring(5, 2), 16);
                            Protocol.toBinary(status, io.module.diCh, diBitArr);
                        } else {
                            // Other modules carry only PWM state: 8 hex digits for more than 16
                            // channels, otherwise 4. For example, "!010012" gives a status of
                            // 0x0012.
                            if (io.module.pwmCh > 16)
                                status = Convert.ToUInt32(sTemp.Substring(3, 8), 16);
                            else
                                status = Convert.ToUInt16(sTemp.Substring(3, 4), 16);
                            Protocol.toBinary(status, io.module.pwmCh, pwmBitArr);
                        }
                        tempError = 0;
                    } else tempError = (short)ErrMessage.ERR_RESPONSE;

                } //if
            } else {                    // Modbus Mode
                // Because p is passed by ref, this replaces the caller's record with a fresh one.
                // The DCON-style fields set at entry are dropped, and the record is renamed
                // PWM_ON_STATUS for the Modbus lookup.
                p = new CmdDebug("");   // Clear empty
                p.cmdType = -1;             p.cmdName = "PWM_ON_STATUS";
                UInt16 addr = 0; UInt16 func = 0;
                String cmd = string.Empty;

                // GetModbusCmd looks up the address and function for cmdName. When it reports no
                // entry, a raw request is built by hand instead.
                if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref addr, ref func)) {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // In the hand-built string, addr sits in the function-code position. For
                    // netAddress 1 and 8 channels the string is "01 01 00 00 00 08": function 1
                    // (Read Coils), starting at coil 0, for pwmCh coils.
                    addr = 0x0001;
                    p.cmd = string.Format("{0:X2} {1:X2} 00 00 00 {2:X2}", io.netAddress, addr, io.module.pwmCh);
                        //NIO 88X7 modbus TCP (XX XX(Tx. ID)  00 00 00 06  00(PROTOCOLID) 
                        //NetAddress FCCODE  00 00 00 3F(trAddr & num. of Tr)
                        //IO.module.pwmCh(NUMOFBYTE)
                    byte[] c = Protocol.ModbusStrToByte(p.cmd);
                    // The reply is read as an RTU-style frame (address, function, byte count,
                    // data), so response[3] is the first data byte. Only that one byte is expanded
                    // into pwmBitArr.
                    byte[] response = new byte[1024];
                        //NIO 88X7 modbus TCP (XX XX(Tx. ID)  00 00 00 06 00 NetAddress
                        //FCCODE  00 00 00 3F(trAddr & num. of Tr) IO.module.pwmCh(NUMOFBYTE)
                        //XX(32BIT = 4 BYTE)  #bit)
                    tempError = io.doModbusCmd(p, (short)c.Length, (byte[])c, ref i, response, ref j);
                    if (tempError == 0) {
                        Protocol.toBinary(response[3], io.module.pwmCh, pwmBitArr);
                        p.responseTime = j; p.rec = Protocol.ModbusByteToStr(response, i);
                        tempError = 0;
                    } else {
                        // On failure the raw reply and timing are still recorded, and the
                        // transport's error code is returned.
                        p.responseTime = j; p.rec = Protocol.ModbusByteToStr(response, i);
                    }
                } else {                    // Modbus supported
                    byte numOfByte = 0;
                    // numOfByte, taken from toByte(pwmCh), sizes both the coil buffer and the
                    // merge loop below.
                    numOfByte = (byte)toByte(io.module.pwmCh);
                    byte[] coilStatus = new byte[numOfByte];
                    Int16 numOfCh = io.module.pwmCh;
                    tempError = ModFun.modReadCoils(io, ref p, addr, func, numOfCh, numOfByte, coilStatus);
                    // Integration
                    UInt32 hex = 0;
                    // Merges the coil bytes little-endian, so coilStatus[0] supplies bits 0-7 and
                    // coilStatus[1] bits 8-15. For example, {0x05, 0x01} gives 0x0105. The merge
                    // runs even on failure, but its result is used only when tempError is 0.
                    for (int it = 0; it < numOfByte; it++)
                        hex = hex + (UInt32)(coilStatus[it] << (it * 8));
                    if (tempError == 0) {
                        Protocol.toBinary(hex, io.module.pwmCh, pwmBitArr);
                    }
                }  //else
                // The 7088 family needs a second Modbus read for DI state. p is replaced again, so
                // afterwards the caller sees only this exchange, and the returned code is that of
                // the DI read.
                if (io.module.ID == "7088" || io.module.ID == "7088D" ||
                    io.module.ID == "7088B" || io.module.ID == "7088BD") {
                    p = new CmdDebug("");   // Clear empty
                    p.cmdType = -1;             p.cmdName = "PWM_DI_STATUS";
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref addr, ref func)) {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // The fallback request reads diCh coils with function 1, starting at coil
                        // 0x0020 (32).
                        addr = 0x0001;  p.cmd = string.Format("{0:X2} {1:X2} 00 20 00 {2:X2}", io.netAddress, addr, io.module.diCh);
                        //Modbus TCP (XX XX(Tx. ID)  00 00 00 06 00 NetAddress FCCODE
                        //00 00 00 3F(trAddr & num. of Tr)IO.module.pwmCh(NUMOFBYTE)
                        //XX(32BIT = 4 BYTE)  #bit)
                        byte[] c = Protocol.ModbusStrToByte(p.cmd);
                            //NIO 88X7 modbus TCP (XX XX(Tx. ID)  00 00 00 06 00 NetAddress FCCODE  00 00 00 3F(trAddr & num. of Tr) IO.module.pwmCh(NUMOFBYTE)
                            //XX(32BIT = 4 BYTE)  #bit)
                        byte[] response = new byte[1024];
                            // Modbus TCP (XX XX(Tx. ID)  00 00 00 06 00 NetAddress FCCODE  00 00 00 3F(trAddr & num. of Tr) IO.module.pwmCh(NUMOFBYTE) XX(32BIT = 4 BYTE) #bit)
                        tempError = io.doModbusCmd(p, (short)c.Length, (byte[])c, ref i, response, ref j);
                        if (tempError == 0) {
                            Protocol.toBinary(response[3], io.module.diCh, diBitArr);
                            p.responseTime = j; p.rec = Protocol.ModbusByteToStr(response, i);
                            tempError = 0;
                        } else {
                            p.responseTime = j; p.rec = Protocol.ModbusByteToStr(response, i);
                        }
                    } else {                    // Modbus supported
                        // A one-byte buffer holds the DI coils, so diCh is expected to fit in 8
                        // bits.
                        byte[] coilStatus = new byte[1];
                        Int16 numOfCh = io.module.diCh;
                        tempError = ModFun.modReadCoils(io, ref p, addr, func, numOfCh, 1, coilStatus);
                        if (tempError == 0) {
                            Protocol.toBinary(coilStatus[0], io.module.diCh, diBitArr);
                        }
                    }  //else
                }//if
            }//if
            return tempError;
        }


        /// <summary>
        /// Writes the PWM power-on pattern, with one bit per channel packed into poweron. In DCON
        /// mode this is the "~AA6P" command followed by 8 hex digits. For example, netAddress 2 and
        /// poweron 0x0F give "~026P0000000F".
        /// </summary>
        public static short SetPWMPowerOnValue(CIO io, ref CmdDebug p, UInt32 poweron) {
            short i = 0;    short j = 0;
            short tempError = 0, numOfByte= 0;
            numOfByte = toByte(io.module.pwmCh);

            p.cmdType = (short) CmdCategory.SETTING_CMD;
            p.cmdName = "PWM_POWERON_STATUS";

            if (io.useProtocol < 1) {   // DCON Mode
                String cmd6P = string.Empty;
                string response = string.Empty;
                // Only independent modules get a command string; for other module types cmd6P
                // stays empty.
                if (io.module.moduleType == (short) ModuleType.Independent) {
                    cmd6P = string.Format("~{0:X2}6P{1:X8}", io.netAddress, poweron);
                }
                p.cmd = cmd6P;

                // The command is registered in the offline list, keyed by the hex code of its
                // first character ("7E" for '~'), with the text after the address as its body. A
                // negative index returned by SetCmd means no matching entry was found.
                if (io.hasOfflineCmdList && !io.module.remote8K) {  // use offlinecmd.ini; 8K don't support ~AA6P
                    int offlineCmdIdx = -1;
                    string cmdRight = string.Empty;
                    cmdRight = cmd6P.Substring(3);
                    String cmdFn = "PWM_POWERON_STATUS";
                    io.SetCmd(ref offlineCmdIdx, string.Format("{0:X2}", Convert.ToByte(cmd6P[0])), cmdFn, cmdRight, ref response);
                    if (offlineCmdIdx < 0)
                        tempError = (short)ErrMessage.ERR_OFFLINE_NOTFOUND; 
                    else    tempError = 0;
                }
                // When the module is online, the live exchange's result replaces the offline
                // lookup's error code.
                if (!io.isOffline) {
                        tempError = io.doDCONCmd(p, ref i, p.cmd, ref response, ref j);
                }
                if (tempError == 0) {
                    p.responseTime = j;     p.rec = response;
                    // Only the first character of the reply is checked, and the DCON path returns
                    // here, so it never reaches the Modbus code.
                    if (response.Substring(0, 1) == "!")    tempError = 0;  
                    else            tempError = (short)ErrMessage.ERR_RESPONSE;
                } 

                return tempError;
            } else {                //  Modbus Mode
                // The return value of the Modbus lookup is ignored, and only func, not addr, is
                // passed to modWriteCoils.
                UInt16 addr = 0; UInt16 func = 0;
                String cmd = string.Empty;
                ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref addr, ref func); 
                byte[] poweronByte = new byte[numOfByte];
                // Splits poweron into numOfByte little-endian bytes. For example, 0x0102 with 2
                // bytes gives {0x02, 0x01}.
                for (int idx = 0; idx < numOfByte; idx++)
                    poweronByte[idx] = (byte) ((poweron >> (8 * idx)) & 0xFF);
                return ModFun.modWriteCoils(io, ref p, func, io.module.pwmCh, numOfByte, poweronByte);
            } //else
            }//SetPWMPowerOnValue

        /// <summary>
        /// Reads the PWM power-on pattern into poweron and expands it per channel into bitArr.
        /// poweron is reset to 0 first, so a failed read leaves it at zero.
        /// </summary>
        public static short GetPWMPowerOnValue(CIO io, ref CmdDebug p, ref UInt32 poweron, byte[] bitArr) {
            short i = 0; short j = 0;
            short tempError = 0, numOfByte =0;
            Int32 offlineCmdIdx = -1;
            string r = string.Empty;
            string offlineCmd = string.Empty, nameofflineCmd = string.Empty;
            String tStr2 = string.Empty;
            numOfByte = toByte(io.module.pwmCh);
            poweron = 0;
            p.cmdType = (short) CmdCategory.GET_CMD;     
            p.cmdName = "PWM_POWERON_STATUS"; 
            
            if (io.useProtocol < 1) {   // DCON Mode
                string cmd4P = string.Empty, sTemp = string.Empty;
                if (io.module.moduleType == (short) ModuleType.Independent) {
                    cmd4P = string.Format("~{0:X2}4P", io.netAddress);
                    }
                p.cmd = cmd4P;
                offlineCmdIdx = -1;
                // Builds the reply an offline module would give from its stored entry. The stored
                // form written below is "7E6P" plus the value digits plus "21F". The two hex
                // digits before the last character ("21") become the header character '!', and the
                // 8 characters from index 4 become the value. For netAddress 2 this gives "!02"
                // followed by those digits.
                if (io.hasOfflineCmdList && !io.module.remote8K) {  
                    nameofflineCmd = "PWM_POWERON_STATUS";
                    offlineCmd = io.GetCmd(nameofflineCmd, ref offlineCmdIdx);
                    if (offlineCmd == String.Empty || offlineCmdIdx < 0)
                        tempError = (short)ErrMessage.ERR_OFFLINE_NOTFOUND;
                    else {
                        string addressTemp = Convert.ToChar(Convert.ToByte(offlineCmd.Substring(offlineCmd.Length - 3, 2), 16)).ToString();
                        tStr2 = offlineCmd.Substring(4, 8);
                        sTemp = string.Format("{0}{1:X2}{2}", addressTemp, io.netAddress, tStr2);
                    tempError = 0;
                    }
                }

                // When online, the live reply overwrites the one built from the offline list.
                if (!io.isOffline) {
                    tempError = io.doDCONCmd(p, ref i, p.cmd, ref sTemp, ref j);
                }

                if (tempError == 0) {
                    p.responseTime = j;
                    p.rec = sTemp;
                    if (sTemp.Substring(0, 1) == "!") {
                            // Update the default value in the offlinecmd.ini
                        if (io.hasOfflineCmdList && !io.module.remote8K) {  
                            offlineCmdIdx = -1;
                            nameofflineCmd = "PWM_POWERON_STATUS";
                            offlineCmd = io.GetCmd(nameofflineCmd, ref offlineCmdIdx);
                            tStr2 = sTemp.Substring(3);
                            offlineCmd = string.Concat("7E6P", tStr2, "21F");
                            string updateResult = io.UpdateCmd(ref offlineCmdIdx, nameofflineCmd, offlineCmd);
                        }
                        // Only numOfByte*2 hex digits after the header are parsed. For example,
                        // with numOfByte 1, the reply "!020F" gives 0x0F.
                        poweron = Convert.ToUInt32(sTemp.Substring(3, numOfByte * 2), 16);
                        // The description text is the value as 8 hex digits plus "h"; for example,
                        // 0x0F gives "0000000Fh".
                        r = string.Concat(poweron.ToString("X8"), "h");
                        io.UpdateDescr(ref io, "PWM_POWERON_STATUS", r);
                        Protocol.toBinary(poweron, io.module.pwmCh, bitArr);
                            // The DCON path returns here on success, and on failure in the
                            // branches below, so the description update at the end of the method
                            // runs only in Modbus mode.
                            return 0;  
                        } else
                        return (short)ErrMessage.ERR_RESPONSE;
                } else { return tempError; }
            } else {                //  Modbus Mode
                UInt16 addr = 0; UInt16 func = 0;
                String cmd = string.Empty;
                ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref addr, ref func);
                // The buffer is fixed at 4 bytes while numOfByte is passed as the byte count, so
                // the pattern is expected to fit in 32 channels.
                byte[] poweronByte = new byte[4];
                tempError = ModFun.modReadCoils(io, ref p, addr, func, io.module.pwmCh, numOfByte, poweronByte);
                if (tempError == 0) {
                    // Integration
                    for (int idx = 0; idx < numOfByte; idx++)
                        poweron = poweron + (UInt32)(poweronByte[idx] << (idx * 8));
                    Protocol.toBinary(poweron, io.module.pwmCh, bitArr);
                    tempError = 0;
                }
            } //else
            // Runs in Modbus mode whether or not the read succeeded. A failed read therefore
            // writes "00000000h" as the description.
            r = string.Concat(poweron.ToString("X8"), "h");
            io.UpdateDescr(ref io, p.cmdName, r);
            return tempError;
        }//GetPWMPowerOnValue

        /// <summary>
        /// Writes the PWM safe pattern with the "~AA6S" command followed by 8 hex digits, or as
        /// coils in Modbus mode. It otherwise follows the same steps and offline-list handling as
        /// SetPWMPowerOnValue.
        /// </summary>
        public static short SetPWMSafeValue(CIO io, ref CmdDebug p, UInt32 safe) {
            short i = 0;    short j = 0;
            short tempError = 0, numOfByte = 0;
            numOfByte = toByte(io.module.pwmCh);

            p.cmdType = (short) CmdCategory.SETTING_CMD;
            p.cmdName = "PWM_SAFE_STATUS";

            if (io.useProtocol < 1) {   // DCON Mode
                String cmd6S = string.Empty;
                string response = string.Empty;
                if (io.module.moduleType == (short) ModuleType.Independent) {
                    cmd6S = string.Format("~{0:X2}6S{1:X8}", io.netAddress, safe);
                }
                p.cmd = cmd6S;

                // The command is registered under PWM_SAFE_STATUS, with key "7E" and the text
                // after the address as its body. A negative index sets ERR_OFFLINE_NOTFOUND until
                // a live exchange replaces the code.
                if (io.hasOfflineCmdList && !io.module.remote8K) {  // use offlinecmd.ini; 8K don't support ~AA6P
                    int offlineCmdIdx = -1;
                    string cmdRight = string.Empty;
                    cmdRight = cmd6S.Substring(3);
                    String cmdFn = "PWM_SAFE_STATUS";
                    io.SetCmd(ref offlineCmdIdx, string.Format("{0:X2}", Convert.ToByte(cmd6S[0])), cmdFn, cmdRight, ref response);
                    if (offlineCmdIdx < 0)
                        tempError = (short)ErrMessage.ERR_OFFLINE_NOTFOUND; 
                    else    tempError = 0;
                }
                if (!io.isOffline) {
                        tempError = io.doDCONCmd(p, ref i, p.cmd, ref response, ref j);
                }
                if (tempError == 0) {
                    p.responseTime = j;     p.rec = response;
                    if (response.Substring(0, 1) == "!")    tempError = 0;
                    else            tempError = (short)ErrMessage.ERR_RESPONSE;
                } 

                return tempError;
            } else {                //  Modbus Mode
                UInt16 addr = 0; UInt16 func = 0;
                String cmd = string.Empty;
                // As in the power-on setter, the lookup result is ignored, and the value is split
                // little-endian into numOfByte bytes for modWriteCoils.
                ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref addr, ref func); 
                byte[] poweronByte = new byte[numOfByte];
                for (int idx = 0; idx < numOfByte; idx++)
                    poweronByte[idx] = (byte) ((safe >> (8 * idx)) & 0xFF);
                return ModFun.modWriteCoils(io, ref p, func, io.module.pwmCh, numOfByte, poweronByte);
            } //else

        }//SetPWMSafeValue

        /// <summary>
        /// Reads the PWM safe pattern with "~AA4S" or as coils, mirroring GetPWMPowerOnValue.
        /// safeValue is zeroed first, and in DCON mode the offline entry is kept in sync in the
        /// form "7E6S" plus value plus "21F".
        /// </summary>
        public static short GetPWMSafeValue(CIO io, ref CmdDebug p, ref UInt32 safeValue, byte[] bitArr) {
            short i = 0;    short j = 0;
            short tempError = 0, numOfByte= 0;
            Int32 offlineCmdIdx = -1;
            string r = string.Empty;
            string offlineCmd = string.Empty, nameofflineCmd = string.Empty;
            String tStr2 = string.Empty;
            numOfByte = toByte(io.module.pwmCh);
            safeValue = 0;
            p.cmdType = (short) CmdCategory.GET_CMD;     
            p.cmdName = "PWM_SAFE_STATUS"; 
            
            if (io.useProtocol < 1) {   // DCON Mode
                string cmd4S = string.Empty, sTemp = string.Empty;
                if (io.module.moduleType == (short) ModuleType.Independent) {
                    cmd4S = string.Format("~{0:X2}4S", io.netAddress);
                    }
                p.cmd = cmd4S;
                offlineCmdIdx = -1;
                if (io.hasOfflineCmdList && !io.module.remote8K) {  
                    nameofflineCmd = "PWM_SAFE_STATUS";
                    offlineCmd = io.GetCmd(nameofflineCmd, ref offlineCmdIdx);
                    if (offlineCmd == String.Empty || offlineCmdIdx < 0)
                        tempError = (short)ErrMessage.ERR_OFFLINE_NOTFOUND;
                    else {
                        // From a stored entry "7E6S…21F", this takes '!' from the "21" pair and
                        // the 8 value characters from index 4, giving a reply of the form "!AA…".
                        string addressTemp = Convert.ToChar(Convert.ToByte(offlineCmd.Substring(offlineCmd.Length - 3, 2), 16)).ToString();
                        tStr2 = offlineCmd.Substring(4, 8);
                        sTemp = string.Format("{0}{1:X2}{2}", addressTemp, io.netAddress, tStr2);
                    tempError = 0;
                    }
                }

                if (!io.isOffline) {
                    tempError = io.doDCONCmd(p, ref i, p.cmd, ref sTemp, ref j);
                }

                if (tempError == 0) {
                    p.responseTime = j;
                    p.rec = sTemp;
                    if (sTemp.Substring(0, 1) == "!") {
                            // Update the default value in the offlinecmd.ini
                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                            offlineCmdIdx = -1;
                            nameofflineCmd = "PWM_SAFE_STATUS";  
                            offlineCmd = io.GetCmd(nameofflineCmd, ref offlineCmdIdx);
                            tStr2 = sTemp.Substring(3);
                            // The rewritten entry uses the same layout that the GetCmd branch
                            // above parses, so the next offline read returns this value.
                            offlineCmd = string.Concat("7E6S", tStr2, "21F");
                            string updateResult = io.UpdateCmd(ref offlineCmdIdx, nameofflineCmd, offlineCmd);
                        }
                        // Parses numOfByte*2 hex digits after the three-character header.
                        safeValue = Convert.ToUInt32(sTemp.Substring(3, numOfByte * 2), 16);
                        r = string.Concat(safeValue.ToString("X8"), "h");
                        io.UpdateDescr(ref io, "PWM_SAFE_STATUS", r);
                        Protocol.toBinary(safeValue, io.module.pwmCh, bitArr);
                            return 0;  
                        } else
                        return (short)ErrMessage.ERR_RESPONSE;
                } else { return tempError; }
            } else {                //  Modbus Mode
                UInt16 addr = 0; UInt16 func = 0;
                String cmd = string.Empty;
                ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref addr, ref func);
                byte[] safeByte = new byte[4];
                tempError = ModFun.modReadCoils(io, ref p, addr, func, io.module.pwmCh, numOfByte, safeByte);
                if (tempError == 0) {
                    // Integration
                    for (int idx = 0; idx < numOfByte; idx++)
                        safeValue = safeValue + (UInt32)(safeByte[idx] << (idx * 8));
                    Protocol.toBinary(safeValue, io.module.pwmCh, bitArr);
                    tempError = 0;
                }
            } //else
            // Reached only in Modbus mode; the description is written even when the read failed.
            r = string.Concat(safeValue.ToString("X8"), "h");
            io.UpdateDescr(ref io, p.cmdName, r);
            return tempError;
        }


        /// <summary>
        /// Sets the PWM inversion of output level and sequence. The two flags are stored in
        /// io.module.dioConfig entries 1 and 2, and the first eight dioConfig entries are packed
        /// into one value, with entry k as bit k. For example, all zeros except entries 1 and 2 set
        /// to 1 gives 6, so the DCON command for netAddress 1 is "~01D06".
        /// </summary>
        public static short SetPWMReverseOption(CIO io, ref CmdDebug p, byte hilo_level, byte hilo_squence) {
            short i = 0;
            short j = 0;
            short tempError = 0;
            Int32 offlineCmdIdx = -1;
            short configValue = 0;
            p.cmdType = (short) CmdCategory.SETTING_CMD;
            p.cmdName = "PWM_INVERSE_OPTION";
            // [0-6] independent modules   
            String cmd6DHexStr = string.Empty;
            string r = string.Empty;
            // dioConfig is updated before anything is sent, so the module state changes even if
            // the command later fails.
            io.module.dioConfig[1] = hilo_level;
            io.module.dioConfig[2] = hilo_squence;
            // Each entry is shifted by its own index, so entries are expected to be 0 or 1; a
            // larger value would spill into the neighbouring bits.
            for (int k = 0; k < 8; k++)
                configValue = (short)(configValue + (short)(io.module.dioConfig[k] << k));

            if (io.useProtocol < 1) {  // DCON Mode
                if (io.module.moduleType == (short) ModuleType.Independent) {
                    cmd6DHexStr = string.Format("~{0:X2}D{1:X2}", io.netAddress, configValue);
                } 
                p.cmd = cmd6DHexStr;

                // The command is registered under PWM_INVERSE_OPTION, keyed "7E", with body "D"
                // plus the two hex digits.
                if (io.hasOfflineCmdList && !io.module.remote8K) {  // use offlinecmd.ini; 8K don't support $AA6P
                    offlineCmdIdx = -1;
                    String tStr2 = cmd6DHexStr.Substring(3);
                    io.SetCmd(ref offlineCmdIdx, string.Format("{0:X2}", Convert.ToByte(cmd6DHexStr[0])), "PWM_INVERSE_OPTION", tStr2, ref r);
                    if (offlineCmdIdx < 0) 
                        tempError = (short)ErrMessage.ERR_OFFLINE_NOTFOUND; 
                    else    tempError = 0;
                }
                if (!io.isOffline) {
                        tempError = io.doDCONCmd(p, ref i, p.cmd, ref r, ref j);
                }
        
                if (tempError == 0) {
                    p.responseTime = j;
                    p.rec = r;
                    // Checks only the first character of the reply. The DCON path does not parse
                    // the reply any further.
                    if (r[0] != '!') {
                        tempError = (short)ErrMessage.ERR_RESPONSE;
                    }
                }
            } else {                //  Modbus Mode
                // In Modbus mode the caller's record is replaced and its name and category are set
                // again.
                p = new CmdDebug("");   // Clear empty
                p.cmdType = (short) CmdCategory.SETTING_CMD; p.cmdName = "PWM_INVERSE_OPTION";
                UInt16 addr = 0; UInt16 func = 0;
                String cmd = string.Empty;
                ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref addr, ref func); 
                byte[] cmd6DByte = new byte[1];
                // Packs sequence into bit 1 and level into bit 0; for example, level 1 and
                // sequence 0 give 1. The byte is written as two coils, and the addr from the
                // lookup is not passed.
                cmd6DByte[0] = (byte)(hilo_squence * 2 + hilo_level);
                tempError = ModFun.modWriteCoils(io, ref p, func, 2, 1, cmd6DByte);
            } //else
            return tempError;
        }

        /// <summary>
        /// Reads the PWM inversion of level and sequence into hilo_level and hilo_squence. In DCON
        /// mode it also refreshes io.module.dioConfig from the reply. Both outputs are expected to
        /// come back as 0 or 1.
        /// </summary>
        public static short GetPWMReverseOption(CIO io, ref CmdDebug p, ref byte hilo_level, ref byte hilo_squence) {
            short i = 0;
            short j = 0;
            short tempError = 0;
            Int32 offlineCmdIdx = -1;
            // The two labels are indexed directly by the level and sequence values, so only 0 and
            // 1 are in range.
            string[] twoReverseSelect = new string[] {"No Inversesd","Inversesd"};
            string offlineCmd = string.Empty, nameofflineCmd = string.Empty;
            p.cmdType = (short) CmdCategory.GET_CMD;
            p.cmdName = "PWM_INVERSE_OPTION";

            if (io.useProtocol < 1) {   // DCON Mode
                String cmd7DHexStr = string.Empty, sTemp = string.Empty;
                // [0-6] independent modules   
                if (io.module.moduleType == (short) ModuleType.Independent) {//Not 87x5,87x6 modules
                    cmd7DHexStr = string.Format("~{0:X2}D", io.netAddress);
                }
            
               
                p.cmd = cmd7DHexStr;

                if (io.hasOfflineCmdList && !io.module.remote8K) {  // use offlinecmd.ini; 8K don't support $AA6P
                    offlineCmdIdx = -1;
                    nameofflineCmd = "PWM_INVERSE_OPTION";
                    offlineCmd = io.GetCmd(nameofflineCmd, ref offlineCmdIdx);
                    if (offlineCmd == String.Empty || offlineCmdIdx < 0)
                        tempError = (short)ErrMessage.ERR_OFFLINE_NOTFOUND;
                    else {
                        // The stored entry is "7ED" plus two hex digits plus "21F", as written
                        // below. Substring(3, 2) therefore takes the two configuration digits, and
                        // '!' is rebuilt from the "21" pair.
                        string addressTemp = Convert.ToChar(Convert.ToByte(offlineCmd.Substring(offlineCmd.Length - 3, 2), 16)).ToString();
                        string tStr2 = offlineCmd.Substring(3, 2);
                        sTemp = string.Format("{0}{1:X2}{2}", addressTemp, io.netAddress, tStr2);
                    
                    tempError = 0;       
                 }// else
                }
            
                if (!io.isOffline) {
                        tempError = io.doDCONCmd(p, ref i, p.cmd, ref sTemp, ref j);
                }
        
                if (tempError == 0) {                    
                    p.responseTime = j;
                    p.rec = sTemp;
                    if (sTemp[0] == '!') {
                        // Parses two hex digits into 8 entries of dioConfig. The level and
                        // sequence flags are then read from entries 1 and 2, the same entries that
                        // SetPWMReverseOption packs into bits 1 and 2.
                        UInt16 hexValue = Convert.ToUInt16(sTemp.Substring(3, 2), 16);
                        Protocol.toBinary(hexValue, 8, io.module.dioConfig);
                        hilo_level = io.module.dioConfig[1];hilo_squence = io.module.dioConfig[2];
                    // Update the default value in the offlinecmd.ini
                        if (io.hasOfflineCmdList && !io.module.remote8K) { // use offlinecmd.ini; 8K don't support $AA6P
                            offlineCmdIdx = -1;
                            nameofflineCmd = "PWM_INVERSE_OPTION";  
                            offlineCmd = io.GetCmd(nameofflineCmd, ref offlineCmdIdx);
                            string tStr = sTemp.Substring(3);
                            offlineCmd = string.Concat("7ED",tStr,"21F");  //for store the most updated value when the module is set to offline mode later on
                            string updateResult = io.UpdateCmd(ref offlineCmdIdx, nameofflineCmd, offlineCmd);
                            // In DCON mode the description is updated only when the offline list
                            // is in use, and only after a successful read.
                            string r = string.Concat("Level ",twoReverseSelect[hilo_level]," Sequence ", twoReverseSelect[hilo_squence]);
                            io.UpdateDescr(ref io, "PWM_INVERSE_OPTION", r);
                        }
                        tempError = 0;    
                    } 
                    else tempError = (short)ErrMessage.ERR_RESPONSE;
                }
            } else {                //  Modbus Mode
                UInt16 addr = 0; UInt16 func = 0;
                String cmd = string.Empty;
                ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref addr, ref func); 
                byte[] cmd7DByte = new byte[1];
                // Reads two coils into one byte. Bit 0 is the level and bit 1 the sequence,
                // mirroring the packing in SetPWMReverseOption.
                tempError = ModFun.modReadCoils(io, ref p, addr, func, 0x02, 1, cmd7DByte);
                if (tempError == 0) {
                    hilo_level = (byte)(cmd7DByte[0] & 0x01);
                    hilo_squence = (byte)((cmd7DByte[0] >> 1) & 0x01);
                 tempError = 0;
                }
            // Runs even when the Modbus read failed. It then labels whatever values hilo_level and
            // hilo_squence held on entry.
            string r = string.Concat("Level ",twoReverseSelect[hilo_level]," Sequence ", twoReverseSelect[hilo_squence]);
            io.UpdateDescr(ref io, p.cmdName, r); 
            } //else 
            return tempError;
        }

       
        
 
        /// <summary>
        /// Sends the DCON "$AAD" command with ChStatus as two hex digits; for example, netAddress 1
        /// and 0x0F give "$01D0F". There is no offline-list step, and doDCONCmd is called even when
        /// isOffline is set. For a module that is not independent, nothing is sent and 0 is
        /// returned.
        /// </summary>
        public static short EnableDICh(CIO io, ref CmdDebug p, UInt32 ChStatus) {
            short i = 0;
            short j = 0;
            short tempError = 0;

            // [0-6] independent modules        
            switch (io.useProtocol) {
                case (short) ProtocolType.DCON:                 // DCON Mode
                case (short) ProtocolType.DCON_ASCII:           // DCON ASCII only Mode
                if (io.module.moduleType == (short) ModuleType.Independent) {
                    string tempStr3 = string.Empty;
                    string sTemp = string.Empty;
                    if (io.module.moduleType == (short) ModuleType.Independent) {
                        tempStr3 = string.Format("${0:X2}D{1:X2}", io.netAddress, ChStatus);
                    }
                    p.cmd = tempStr3;

                    tempError = io.doDCONCmd(p, ref i, tempStr3, ref sTemp, ref j);

                    if (tempError == 0) {
                        p.responseTime = j; p.rec = sTemp;
                        if (sTemp[0] == '!') {
                            tempError = 0;
                        } else tempError = (short)ErrMessage.ERR_RESPONSE;

                    } //if
                } //if
                return tempError;
            // All Modbus variants report that the function is not supported.
            case (short) ProtocolType.MODBUS_ASCII:         // MODBUS ASCII only Mode
            case (short) ProtocolType.MODBUS_RTU:          // MODBUS RTU only Mode
            case (short) (short) ProtocolType.MODBUS_TCP:        // MODBUS TCP   3
                return (short)ErrMessage.ERR_FUNCTION_NOTSUP;
            default:                    // Other Mode
                    return (short)ErrMessage.ERR_FUNCTION_NOTSUP;

        }//if

        }

        /// <summary>
        /// Get to read the DI  Enable/Disable status in the OFF Delay Counter function module.
        /// </summary>
        /// <param name="io">IO interface</param>
        public static short GetEnableDICh(CIO io, ref CmdDebug p, ref UInt32 ChStatus, byte[] ChBitArr) {
            // Reads the DI enable mask with "$AAD", stores it in ChStatus and expands it into
            // ChBitArr over diCh channels. p.cmdName is not set here, so it keeps whatever name
            // the caller's record already had.
            short i = 0;
            short j = 0;
            short tempError = 0;
            p.cmdType = (short) CmdCategory.GET_CMD; 
            // [0-6] independent modules        
            if (io.useProtocol < 1) {  // DCON Mode
                string tempStr3 = string.Empty;
                string sTemp = string.Empty;
                if (io.module.moduleType == (short) ModuleType.Independent) {
                    tempStr3 = string.Format("${0:X2}D", io.netAddress);
                } 
                p.cmd = tempStr3;

                tempError = io.doDCONCmd(p, ref i, tempStr3, ref sTemp, ref j);

                if (tempError == 0) {
                    p.responseTime = j; p.rec = sTemp;
                    if (sTemp[0] == '!') {
                        // The two characters after the header are parsed as hex.
                        ChStatus = Convert.ToUInt32(sTemp.Substring(3, 2), 16);
                        Protocol.toBinary(ChStatus, io.module.diCh, ChBitArr);
                        tempError = 0;
                    } else tempError = (short)ErrMessage.ERR_RESPONSE;

                } //if
            } else {                    // Modbus Mode
            }//else

            // The DCON result is returned only in DCON mode; any other protocol gets
            // ERR_FUNCTION_NOTSUP without any I/O.
            return (io.useProtocol < 1) ? tempError : (short)ErrMessage.ERR_FUNCTION_NOTSUP;
        }

        /// <summary>
        /// Set the DI  Logical Connection status. (DI Initial ON/OFF status)
        /// </summary>
        /// <param name="io">IO interface</param>
        public static short SetDIConnection(CIO io, ref CmdDebug p, short enableFlag) {
            // Sets the DI connection flag. In DCON mode this is "$AALC0" followed by the flag as
            // one hex digit; for example, netAddress 1 and flag 1 give "$01LC01". In Modbus mode
            // it is a register or coil write, depending on the module ID.
            short i = 0;
            short j = 0;
            short tempError = 0;
            p.cmdType = (short) CmdCategory.SETTING_CMD;
            p.cmdName = "DI_CONNECTION";
            switch (io.useProtocol) {
                case (short) ProtocolType.DCON:                 // DCON Mode
                case (short) ProtocolType.DCON_ASCII:           // DCON ASCII only Mode
                    string respTemp = string.Empty, sTemp = string.Empty;

                    // Send the $AALC0 command to the module
                    if (io.module.moduleType == (short) ModuleType.Independent) {
                        respTemp = string.Format("${0:X2}LC0{1:X1}", io.netAddress, enableFlag);
                    }
                    p.cmd = respTemp;

                    // The offline list keys this command as ENABLE_DI_CONNECTION, while p.cmdName
                    // is DI_CONNECTION. GetDIConnection looks up the same ENABLE_DI_CONNECTION
                    // entry.
                    if (io.hasOfflineCmdList && !io.module.remote8K) {   // use offlinecmd.ini
                        int offlineCmdIdx = -1;
                        string cmdRight = respTemp.Substring(3);         // Remove the address    
                        // The key is the hex code of the first character, which for '$' is "24".
                        string address = string.Format("{0:X2}", Convert.ToByte(respTemp[0]));
                        String cmdFn = "ENABLE_DI_CONNECTION";
                        io.SetCmd(ref offlineCmdIdx, address, cmdFn, cmdRight, ref sTemp);
                        if (offlineCmdIdx < 0)
                            tempError = (short)ErrMessage.ERR_OFFLINE_NOTFOUND; 
                        else    tempError = 0;
                    }
                    if (!io.isOffline) {
                        tempError = io.doDCONCmd(p, ref i, respTemp, ref sTemp, ref j);
                    }
                    // The reply fields are recorded when the transport or offline lookup succeeded.
                    // Otherwise tempError stays as the transport or offline lookup set it.
                    if (tempError == 0) {
                        p.responseTime = j;
                        p.rec = sTemp;
                        if (sTemp[0] == '!') {
                            tempError = 0;
                        }
                        else
                            tempError = (short)ErrMessage.ERR_RESPONSE;
                    }
                return tempError;
            case (short) ProtocolType.MODBUS_ASCII:         // MODBUS ASCII only Mode
            case (short) ProtocolType.MODBUS_RTU:           // MODBUS RTU only Mode
            case (short) ProtocolType.MODBUS_TCP:           // MODBUS TCP   3
                // addr defaults to 273 and is restored to 273 whenever the lookup reports no
                // entry.
                UInt16 addr = 273;  UInt16[] buf = new UInt16[14];
                UInt16 func = 0;    byte[] coilStatus = new byte[1];

                string cmd = string.Empty;
                if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref func, ref addr)) {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    addr = 273;
                }

                // These three module IDs store the flag as a single integer value; all other
                // modules store it as coils.
                if (io.module.ID == "LC104" || io.module.ID == "SC4104" || io.module.ID == "SC6104")
                       tempError = ModFun.modWriteInt(io, ref p, addr, enableFlag);
                        else {
                    // The flag is written as one byte covering diCh coils.
                    coilStatus[0] = (byte)enableFlag;
                    tempError = ModFun.modWriteCoils(io, ref p, addr, io.module.diCh, 1, coilStatus);
                        }
                    break;
                default:                    // Other Mode
                    tempError = (short)ErrMessage.ERR_FUNCTION_NOTSUP;
                    break;
        }//if
        return tempError;
        }

        /// <summary>
        /// Get to read the DI  Logical Connection status  (DI Initial ON/OFF status)
        /// </summary>
        /// <param name="io">IO interface</param>
        public static short GetDIConnection(CIO io, ref CmdDebug p, ref short enableFlag) {
            // Reads the DI connection flag into enableFlag. In DCON mode it uses "$AALC1", and the
            // offline entry is kept in the form "24LC0" plus value plus "21F". In Modbus mode it
            // uses a register read for LC104, SC4104 and SC6104 and a coil read for all others.
            short i = 0; short j = 0;        short tempError = 0;
            Int32 offlineCmdIdx = -1;
            String tStr = string.Empty;
            string offlineCmd = string.Empty, nameofflineCmd = string.Empty;
            p.cmdType = (short) CmdCategory.GET_CMD;
            p.cmdName = "DI_CONNECTION";
            switch (io.useProtocol) {
                case (short) ProtocolType.DCON:                 // DCON Mode
                case (short) ProtocolType.DCON_ASCII:           // DCON ASCII only Mode
                string reqTemp = string.Empty, respTemp = string.Empty;
                    // Send the $AALC1 command to the module
                if (io.module.moduleType == (short) ModuleType.Independent) {
                        reqTemp = string.Format("${0:X2}LC1", io.netAddress);
                }
                p.cmd = reqTemp;
                    offlineCmdIdx = -1;
                if (io.hasOfflineCmdList && !io.module.remote8K) {  
                        nameofflineCmd = "ENABLE_DI_CONNECTION";
                        offlineCmd = io.GetCmd(nameofflineCmd, ref offlineCmdIdx);
                        if (offlineCmd == string.Empty || offlineCmdIdx < 0)
                            tempError = (short)ErrMessage.ERR_OFFLINE_NOTFOUND;
                        else{
                            // Rebuilds an offline reply from the stored entry: '!' comes from the
                            // "21" pair, and the two characters after the "24LC0" prefix are taken
                            // from index 5.
                            string addressTemp = Convert.ToChar(Convert.ToByte(offlineCmd.Substring(offlineCmd.Length - 3, 2), 16)).ToString();
                            tStr = offlineCmd.Substring(5, 2);
                            respTemp = string.Format("{0}{1:X2}{2}", addressTemp, io.netAddress, tStr);
                        tempError = 0;
                        }
                    }
                if (!io.isOffline) {
                        tempError = io.doDCONCmd(p, ref i, reqTemp, ref respTemp, ref j);
                }

                // A reply without '!' is recorded and turned into ERR_RESPONSE. The non-zero code
                // then keeps the success block below from running.
                if (tempError == 0 && respTemp[0] != '!') {
                    p.responseTime = j;
                    p.rec = respTemp;
                    tempError = (short)ErrMessage.ERR_RESPONSE;
                }
                if (tempError == 0 && respTemp[0] == '!') {
                    p.responseTime = j;
                    p.rec = respTemp;
                    // Everything after the three-character header is parsed as hex, so a longer
                    // reply gives a larger value.
                    enableFlag = Convert.ToInt16(respTemp.Substring(3), 16);
                        // Update the default value in the offlinecmd.ini
                    if (io.hasOfflineCmdList && !io.module.remote8K) {  
                            offlineCmdIdx = -1;
                            nameofflineCmd = "ENABLE_DI_CONNECTION";
                            offlineCmd = io.GetCmd(nameofflineCmd, ref offlineCmdIdx);
                        tStr = respTemp.Substring(3);
                            // Writes the value back in the form of the set command, so a later
                            // offline read returns it.
                            offlineCmd = string.Concat("24LC0", tStr, "21F");  
                            string updateResult = io.UpdateCmd(ref offlineCmdIdx, nameofflineCmd, offlineCmd);
                            // The description is the value in hex plus "h"; for example, 1 gives
                            // "1h".
                            string target = string.Concat(enableFlag.ToString("X"), "h");
                            io.UpdateDescr(ref io, nameofflineCmd, target);
                    }
                    if (respTemp[0] == '!') {
                        tempError = 0;
                    }
                    else
                        tempError = (short)ErrMessage.ERR_RESPONSE;
                }
                break;
            case (short) ProtocolType.MODBUS_ASCII:         // MODBUS ASCII only Mode
            case (short) ProtocolType.MODBUS_RTU:           // MODBUS RTU only Mode
            case (short) ProtocolType.MODBUS_TCP:           // MODBUS TCP   3
                // tai and addr default to 3 and 273, and are restored to those values when the
                // lookup reports no entry. For the coil read below, tai is then set to 1.
                UInt16 tai = 3;     UInt16 addr = 273;
                    string str = string.Empty;
                if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref tai, ref addr)) {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    tai = 3;  addr = 273;
                }
                UInt16 val1 = 0;    Int16 type = 1, demo = 1;
                    byte[] coilStatus = new byte[1];
                if (io.module.ID == "LC104" || io.module.ID == "SC4104" || io.module.ID == "SC6104")
                            tempError = ModFun.modReadInt(io, ref p, tai, addr, ref val1);
                        else {
                            tai = 1;
                    // demo (1) is the byte count, so diCh coils are read into a single byte.
                    tempError = ModFun.modReadCoils(io, ref p, tai, addr, io.module.diCh, demo, coilStatus);
                        }
                        
                if (tempError == 0) {
                            if (io.module.ID == "LC104" || io.module.ID == "SC4104" || io.module.ID == "SC6104") 
                                enableFlag = (Int16)val1;
                            else
                                enableFlag = coilStatus[0];
                }
                    // Runs even when the read failed, in which case it describes the enableFlag
                    // value that was passed in.
                    string targetDes = string.Concat(enableFlag.ToString("X"), "h");
                    io.UpdateDescr(ref io, p.cmdName, targetDes);
                    break;
                default:                    // Other Mode
                    tempError = (short)ErrMessage.ERR_FUNCTION_NOTSUP;
                    break;
            }//if
        return tempError;
        }

        
            /// <summary>
        /// Convert hex to ascii
        /// </summary>
        private static byte hex2ascii(int hex) {
       
                // Maps 0-9 to the ASCII digits '0'-'9' (48 + value) and 10-15 to 'A'-'F' (value -
                // 10 + 65); for example, 11 gives 66, 'B'. The input is not range-checked.
                byte returnByte = 0;
                
                if(hex < 10) return (byte) (48 + hex);
    
                returnByte = (byte) (hex - 10);
                returnByte = (byte) (returnByte + 65);  //'A'
            return returnByte;
        }

        /// <summary>
        /// Set the OFF Delay Time for countering on/off delay time(ON Delay Counter/3Ch module and OFF Delay Counter/3 module) or timing interval duration
        /// </summary>
        /// <param name="io">IO Interface</param>
        /// <param name="delayTime">3 positions 0~3000</param>
        public static short SetONDelayTime(CIO io, ref CmdDebug p, short delayTime) {
            // Sets the power-on delay time. In DCON mode this is "$AALC2" followed by the time as
            // 4 hex digits; for example, netAddress 1 and 1000 give "$01LC203E8". In Modbus mode
            // the time is written as one integer.
            short i = 0; short j = 0;
            short tempError = 0;
            byte[] out_bytes = new byte[13];
            byte d0 = 0; byte d1 = 0; byte d2 = 0; byte d3 = 0;
            p.cmdType = (short) CmdCategory.SETTING_CMD;
            p.cmdName = "POWERON_DELAY_TIME";
            // Only the upper bound is clamped: anything from 3000 up becomes 3000, and negative
            // values pass through unchanged.
            if (delayTime >= 3000) delayTime = 3000;	
            d0 = (byte) ((int) delayTime & 0x000F); //The Low byte
            d1 = (byte) (((int) delayTime >> 4) & 0x000F);
            d2 = (byte) (((int) delayTime >> 8) & 0x000F);
            d3 = (byte) (((int) delayTime >> 12) & 0x000F);//High byte

            switch (io.useProtocol) {
                case (short) ProtocolType.DCON:                     // DCON Mode
                case (short) ProtocolType.DCON_ASCII:               // DCON ASCII only Mode
                string respTemp = string.Empty;
                string response = string.Empty;
                    if (io.module.moduleType == (short) ModuleType.Independent) {
                    // A PIR130 gets the command only when Utility.ToFirmware reports firmware
                    // above 305; otherwise respTemp stays empty.
                    if (io.module.ID == "PIR130") {
                        if (Utility.ToFirmware( io.module.Firmware) > 305) {
                            respTemp = string.Format("${0:X2}LC2{1:X4}", io.netAddress, delayTime);
                        }
                    } else
                            respTemp = string.Format("${0:X2}LC2{1:X4}", io.netAddress, delayTime);
                        // if module is series modules, do nothing
                }
                    p.cmd = respTemp;

                // The command is registered under POWERON_DELAY_TIME, keyed by the hex code of '$'
                // ("24"), with the text after the address as its body.
                if (io.hasOfflineCmdList && !io.module.remote8K) { 
                    int offlineCmdIdx = -1;
                    string cmdRight = respTemp.Substring(3);       
                    string address = string.Format("{0:X2}", Convert.ToByte(respTemp[0]));
                    string cmdFn = "POWERON_DELAY_TIME";
                    io.SetCmd(ref offlineCmdIdx, address, cmdFn, cmdRight, ref response);
                    if (offlineCmdIdx < 0)
                        tempError = (short)ErrMessage.ERR_OFFLINE_NOTFOUND; 
                    else    tempError = 0;
                }
                // When online, the live exchange's result replaces the offline lookup's error
                // code.
                if (!io.isOffline) {
                        tempError = io.doDCONCmd(p, ref i, p.cmd, ref response, ref j);
                }
            
                if (tempError == 0) {
                    p.responseTime = j;
                    p.rec = response;
                    if (response[0] == '!') {
                        tempError = 0;
                    } else
                        tempError = (short)ErrMessage.ERR_RESPONSE;
                }
                break;
            case (short) ProtocolType.MODBUS_ASCII:     // MODBUS ASCII only Mode
            case (short) ProtocolType.MODBUS_RTU:       // MODBUS RTU only Mode
            case (short) ProtocolType.MODBUS_TCP:       // MODBUS TCP   3
                // addr defaults to 515 and is restored to 515 when the lookup reports no entry.
                UInt16 addr = 515; 
                UInt16[] buf = new UInt16[14];
                UInt16 func = 0; string c = string.Empty;
                if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref func, ref addr)) {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    addr = 515; 
                }
                // The clamped delay is written as one integer value at addr.
                tempError = ModFun.modWriteInt(io, ref p, addr, delayTime); 
                    break;
                default:                        // Other Mode
                    tempError = (short)ErrMessage.ERR_FUNCTION_NOTSUP;
                break;
            }//if
        return tempError;
        }

          
    } //class DIOProtocol
} //namespace LANNOTRA
