// AIProtocol: sample rate, channel select, thermocouple open detection and open-wire status (AICtrl); brought in from AIProtocol.8.cs and AIProtocol.2.cs (070), AIProtocol.3.2.cs and AIProtocol.12.cs.
using System;
using System.Threading;
using System.IO.Ports;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {

        #region  Get NET-AIO50 Sample Rate Setting
        /// <summary>
        /// Reads the module's sample-rate setting into hz: 1 when the reply's data byte is 0x10, 0
        /// otherwise. Returns 0 on success, 15 when the offline list has no MODULE_SAMPLERATE
        /// entry, 12 when the reply does not start with "!", or the code from doDCONCmd. With an
        /// offline command list it first rebuilds a reply from the stored command, and a live send
        /// replaces that reply. After a good read it writes the reply back into the stored command,
        /// so the next offline read reproduces it.
        /// </summary>
        public static short GetSampleConfig_AI(CIO io, ref CmdDebug p, ref byte hz)
        {
            short returnCode;
            // Both are passed by reference to doDCONCmd; responseTime_ms is copied into
            // p.responseTime on success.
            short TimeOut_ms = 0, responseTime_ms = 0;

            int cmdIndex = -1;
            string originalCmd = string.Empty;
            string updatedCmd = string.Empty;
            string cmd, rec;

            returnCode = 0;
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "AI_SAMPLE_RATE";

            cmd = string.Empty;
            rec = string.Empty;
            // The address goes in as two upper-case hex digits, so netAddress 1 gives "~01D".
            cmd = string.Format("~{0:X2}D", io.netAddress);
            p.cmd = cmd;

            #region Log offline command
            if (io.hasOfflineCmdList && !io.module.remote8K)
            {
                cmdIndex = -1;
                originalCmd = io.GetCmd("MODULE_SAMPLERATE", ref cmdIndex);
                // An empty stored command or a negative index means the item is missing;
                // returnCode 15 stands unless a live send below replaces it.
                if (originalCmd == string.Empty || cmdIndex < 0)
                    returnCode = 15;
                else
                {//轉Hex碼
                    // Rebuilds the reply the module would give. The stored form is "7ED" + data +
                    // "21F", so for "7ED1021F" the two characters before the last one, "21",
                    // parsed as hex give '!', and the data at index 3 is "10". With netAddress 1
                    // the result is "!0110".
                    string preStr = Convert.ToChar(Convert.ToByte(originalCmd.Substring(originalCmd.Length - 3, 2), 16)).ToString();
                    string suffix = originalCmd.Substring(3, 2);
                    rec = string.Format("{0}{1:X2}{2}", preStr, io.netAddress, suffix);
                    returnCode = 0;
                }
            }
            #endregion
            // When online, doDCONCmd overwrites both returnCode and rec, so the rebuilt reply
            // counts only while the module is offline.
            if (!io.isOffline)//Connect to real device
            {
                returnCode = io.doDCONCmd(p, ref TimeOut_ms, p.cmd, ref rec, ref responseTime_ms);
            }

            if (returnCode == 0)
            {
                p.responseTime = responseTime_ms;
                p.rec = rec;

                // A reply is "!" + two address digits + data, so the data byte starts at index 3.
                if (rec.Substring(0, 1) == "!")
                {
                    // Only data byte 0x10 maps to hz 1; every other value maps to 0.
                    if (Convert.ToByte(rec.Substring(3, 2), 16) == 0x10)//60Hz
                        hz = 1;
                    else
                        hz = 0;
                    #region Update command descript for 11
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        cmdIndex = -1;
                        originalCmd = io.GetCmd("MODULE_SAMPLERATE", ref cmdIndex);
                        string tmpStr = rec.Substring(3);
                        // Stores the reply data in the "7ED...21F" form that the offline read
                        // above parses, e.g. reply "!0110" is stored as "7ED1021F".
                        originalCmd = string.Format("7ED{0}21F", tmpStr);
                        updatedCmd = io.UpdateCmd(ref cmdIndex, "MODULE_SAMPLERATE", originalCmd);
                        // The description is hz followed by "Hz", so it reads "1Hz" or "0Hz".
                        tmpStr = string.Format("{0}Hz", hz);
                        io.UpdateDescr(ref io, "MODULE_SAMPLERATE", tmpStr);
                    }
                    #endregion
                    return 0;
                }
                else
                {
                    // 12 marks a reply that does not begin with "!".
                    return 12;
                }
            }
            else
                return returnCode;
        }

        #endregion

        #region  Set NET-AIO50 Sample Rate Setting
        /// <summary>
        /// Writes the sample-rate setting. hz 1 sends data byte 0x10 and any other value sends
        /// 0x00, the same mapping GetSampleConfig_AI reads back. With an offline command list the
        /// command is first stored under MODULE_SAMPLERATE; it is sent only when online. Returns 0,
        /// 15 when storing fails, 12 when the reply is empty or does not start with "!", or the
        /// code from doDCONCmd.
        /// </summary>
        public static short SetSampleConfig_AI(CIO io, ref CmdDebug p, byte hz)
        {
            short returnCode;
            short TimeOut_ms = 0, responseTime_ms = 0;

            string cmd = string.Empty, rec = string.Empty;

            returnCode = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "AI_SAMPLE_RATE";

            // On modules whose moduleType is not -1, cmd stays empty; it is not logged, yet it is
            // still sent below.
            if (io.module.moduleType == (short)Var.ModuleType.XN)
            {
                // With netAddress 1 this gives "~01D10" for hz 1 and "~01D00" otherwise.
                if (hz == 1)
                    cmd = string.Format("~{0:X2}D{1:X2}", io.netAddress, 0x10);//轉成Hex碼
                else
                    cmd = string.Format("~{0:X2}D{1:X2}", io.netAddress, 0x00);
            }
            p.cmd = cmd;

            #region Log offline command
            // The length test skips logging when cmd was left empty, since Substring(3) needs at
            // least three characters.
            if (io.hasOfflineCmdList && cmd.Length > 3 && !io.module.remote8K)
            {
                int cmdIndex = -1;
                // Drops "~" and the two address digits, so "~01D10" leaves "D10"; the address is
                // not stored.
                string tmpCmd = cmd.Substring(3);
                // The first argument is cmd[0] as two hex digits, "7E" for '~'. SetCmd gets rec by
                // reference and reports the stored entry's index through cmdIndex.
                io.SetCmd(ref cmdIndex, string.Format("{0:X2}", Convert.ToByte(cmd[0])), "MODULE_SAMPLERATE", tmpCmd, ref rec);

                if (cmdIndex < 0)
                    returnCode = 15;
                else
                    returnCode = 0;
            }
            #endregion
            
            // Offline, the result of SetCmd stands, and the reply check below applies to whatever
            // rec holds after SetCmd.
            if (!io.isOffline)
            {// Real device on line
                returnCode = io.doDCONCmd(p, ref TimeOut_ms, p.cmd, ref rec, ref responseTime_ms);
            }            
            if (returnCode == 0)
            {
                p.responseTime = responseTime_ms;
                p.rec = rec;

                // The length test comes first, so an empty reply yields 12 instead of failing in
                // Substring.
                if (rec.Length == 0 || rec.Substring(0, 1) != "!")
                {
                    returnCode = 12;
                }
            }
            return returnCode;
        }
        #endregion


        /// <summary>
        /// Reads which channel the module has selected into SelCh. DCON uses "$AA3" with the same
        /// offline-replay and write-back scheme as the sample-rate read, under CHANNEL_SELECTED;
        /// Modbus reads one register. Returns 0, 15 for a missing offline entry, 12 for a reply not
        /// starting with "!", or the code from the send.
        /// </summary>
        public static short Get7016ChannelSelect(CIO io, ref CmdDebug p,ref short  SelCh)
        {
            short e = 0;
            short i = 0;
            short j = 0;
            short nTime = 0;
            int nCmdIndex = -1;
            string strCmdOut = string.Empty;
            string strItem = string.Empty;
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "7016_CHANNEL_SELECT";
            // useProtocol below 1 takes the DCON ASCII path; 1 and above take the Modbus path.
            if (io.useProtocol < 1)
            {

                        string strCMD = string.Empty;

                        string strMask = string.Empty;

                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            // Only XN modules get a command; for other module types strCMD stays
                            // empty.
                            strCMD = string.Format("${0:X2}3", io.netAddress);
                        }
                        p.cmd = strCMD;
                        nCmdIndex = -1;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {

                            strItem = "CHANNEL_SELECTED";
                            strCmdOut = io.GetCmd(strItem, ref nCmdIndex);
                            if (strCmdOut == string.Empty || nCmdIndex < 0)
                                e = 15;
                            else
                            {
                                // Two stored layouts are accepted: a 7-character entry holds the
                                // data digit at index 3, a longer one at index 4. For "243121F",
                                // the form written below, index 3 gives "1" and the "21" before
                                // the last character gives '!', so netAddress 1 yields "!011".
                                if (strCmdOut.Length == 7)

                                {
                                    string addr = Convert.ToChar(Convert.ToByte(strCmdOut.Substring(strCmdOut.Length - 3, 2), 16)).ToString();
                                    string offline = strCmdOut.Substring(3, 1);
                                    strMask = string.Format("{0}{1:X2}{2}", addr, io.netAddress, offline);
                                    e = 0;
                                }
                                else
                                {
                                    string addr = Convert.ToChar(Convert.ToByte(strCmdOut.Substring(strCmdOut.Length - 3, 2), 16)).ToString();
                                    string offline = strCmdOut.Substring(4, 1);
                                    strMask = string.Format("{0}{1:X2}{2}", addr, io.netAddress, offline);
                                    e = 0;
                                }
                            }
                        }

                        if (!io.isOffline)
                        {

                            e = io.doDCONCmd(p, ref i, p.cmd, ref strMask, ref j);

                        }

                        if (e == 0)
                        {
                            p.responseTime = j;
                            p.rec = strMask;

                            if (strMask[0] == '!')
                            {
                                // The single hex digit after the address is the channel, so "!01A"
                                // gives SelCh 10.
                                SelCh = Convert.ToInt16(strMask.Substring(3, 1), 16);


                                e = 0;
                            }
                            else
                                e = 12;

                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {

                                nCmdIndex = -1;
                                string strTempCmd = string.Empty;
                                string strTempCmdOut = string.Empty;

                                strItem = "CHANNEL_SELECTED";
                                strCmdOut = io.GetCmd(strItem, ref nCmdIndex);
                                strTempCmd = strMask.Substring(3);//2013-7-8

                                // Stored as "243" + reply data + "21F", the 7-character layout
                                // parsed above; reply "!011" becomes "243121F".
                                strCmdOut = "243" + strTempCmd + "21F";

                                strTempCmdOut = io.UpdateCmd(ref nCmdIndex, strItem, strCmdOut);
                                io.UpdateDescr(ref io, strItem, SelCh.ToString());
                            }
                        }

            }
            else
            {
                    // moduleAddress fills the second byte of the raw frame below, the Modbus
                    // function-code position, and 489 is register 0x01E9. GetModbus may replace
                    // both from the module's table.
                    ushort moduleAddress = 3;
                    ushort regAddr = 489;
                    string sReadVal = string.Empty;
                    if (!ModbusTable.GetModbus(io, p, ref moduleAddress, ref regAddr))
                    {

                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // With no table entry a raw frame still goes out: unit netAddress,
                        // function 03, register 0x01E9 and a count of one register.
                        p.cmd = string.Format("{0:X2} {1:X2} 01 E9 00 01", io.netAddress, moduleAddress);
                        byte[] sendbuf = Protocol.ModbusStrToByte(p.cmd);
                        byte[] recbuf = new byte[1024];
                        e = io.doModbusCmd(p, (short)sendbuf.Length, sendbuf, ref j, recbuf, ref nTime);

                        if (e == 0)
                        {
                            // In a read-registers reply, bytes 0 to 2 are unit, function and byte
                            // count, so recbuf[4] is the register's low byte; the high byte at
                            // recbuf[3] is not used.
                            SelCh = recbuf[4];
                            p.responseTime = nTime;
                            p.rec = Protocol.ModbusByteToStr(recbuf, j);
                            e = 0;

                        }
                        else
                        {
                            p.responseTime = nTime;
                            p.rec = Protocol.ModbusByteToStr(recbuf, j);
                        }
                    }    
                    else
                    {
                        ushort uint16Readval = 0;
                        e = ModFun.modReadInt(io, ref p, moduleAddress, regAddr, ref uint16Readval);
                        if (e == 0)
                        {
                            SelCh = (short)uint16Readval;
                            sReadVal = SelCh.ToString();
                            io.UpdateDescr(ref io, p.cmdName, sReadVal);

                        }

                    }
                    //当第一次读时，需要把所有值写入新的模块的寄存器，否则，不一致
                    if (!io.hasFinishFirstUpdate)
                    {
                       
                        
                        // Modbus path only: before the module's first full update, the value just
                        // read is written back through Set7016ChannelSelect, with needUpdateSetCmd
                        // raised on p for the length of the call. The SET's return value is
                        // ignored, so e still reports the read.
                        p.needUpdateSetCmd = true;
                        CmdDebug cmdSet = new CmdDebug("SET");

                        Set7016ChannelSelect(io, ref cmdSet, SelCh);
                        p.needUpdateSetCmd = false;
                        
                    }
            }
            return e;            
        }

        /// <summary>
        /// Reads whether thermocouple open detection is enabled into enStatus. Protocols -1 and 0
        /// send the DCON command "~AAEO" with the offline-replay and write-back scheme under
        /// ENABLE_THERMOCOUPLE_OPEN_DETECTION; protocols 1 to 3 read one coil. Any other protocol
        /// returns 0 and leaves enStatus unchanged. The stored description is Var.checksumStr
        /// indexed by enStatus, so enStatus must be a valid index into that array.
        /// </summary>
        public static Int16 Get_Thermocouple_EnDetection(CIO io, ref CmdDebug p, ref Int16 enStatus)
        {
            Int16 recLen = 0;
            Int16 responseTime = 0;
            Int16 err = 0;
            int CmdIndex = -1;
            string regPara = string.Empty;
            string db_cmd = string.Empty;
            string checksumStr = string.Empty;

            p.cmdName = "ENABLE_THERMOCOUPLE_OPEN_DETECTION";

            p.cmdType = CmdDebug.CT_GET;

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;

                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        cmdStr = string.Format("~{0:X2}EO", io.netAddress);
                    }

                    p.cmd = cmdStr;
                    CmdIndex = -1;
                    if (io.hasOfflineCmdList && (!io.module.remote8K))
                    {
                        regPara = "ENABLE_THERMOCOUPLE_OPEN_DETECTION";
                        db_cmd = io.GetCmd(regPara, ref CmdIndex);
                        if ((db_cmd == string.Empty) || (CmdIndex < 0))
                        {
                            err = 15;
                        }
                        else
                        {
                            // The stored form is "7EEO" + data + "21F", so the data digit sits at
                            // index 4; "7EEO121F" with netAddress 1 rebuilds "!011".
                            string recStrfmt = db_cmd.Substring(4, 1);
                            string sendStr = Convert.ToChar(Convert.ToByte(db_cmd.Substring(db_cmd.Length - 3, 2), 16)).ToString();//Function Code = O

                            recStr = string.Format("{0}{1:X2}{2}", sendStr, io.netAddress, recStrfmt); //***Enable Open Detection
                            err = 0;
                        }
                    }

                    if (io.isOffline == false)
                    {
                        err = io.doDCONCmd(p, ref recLen, p.cmd, ref recStr, ref responseTime);
                    }

                    if (err == 0)
                    {
                        p.responseTime = responseTime;

                        p.rec = recStr;

                        // The length is checked first, so an empty reply gives 12 instead of an
                        // index failure.
                        if (recStr.Length > 0 && recStr[0] == '!')
                        {
                            // The hex digit after the address is the status, so one character
                            // gives a value from 0 to 15.
                            enStatus = Convert.ToInt16(recStr.Substring(3, 1), 16);

                            if (io.hasOfflineCmdList == true && io.module.remote8K == false) //add to offline
                            {
                                CmdIndex = -1;

                                regPara = "ENABLE_THERMOCOUPLE_OPEN_DETECTION";

                                db_cmd = io.GetCmd(regPara, ref CmdIndex);

                                string data = recStr.Substring(3);
                                db_cmd = "7EEO" + data + "21F";

                                string old_data = io.UpdateCmd(ref CmdIndex, regPara, db_cmd);

                                checksumStr = Var.checksumStr[enStatus];
                                io.UpdateDescr(ref io, regPara, checksumStr);
                            }
                            err = 0;
                        }
                        else
                            err = 12;
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    p.cmdType = CmdDebug.CT_GET;
                    p.cmdName = "ENABLE_THERMOCOUPLE_OPEN_DETECTION";

                    // Defaults are coil function 0x01 at address 0x0113. GetModbus may replace
                    // them from the module's table; when it finds no entry, the read still goes
                    // ahead with the values as they stand.
                    ushort regAdd = 0x0113;
                    ushort func = 0x01;
                    string itemDataStr = string.Empty;

                    if (!ModbusTable.GetModbus(io, p, ref func, ref regAdd))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }

                    byte[] rdata = new byte[1];

                    // Reads one coil into the one-byte rdata, and enStatus takes that byte
                    // directly.
                    err = ModFun.modReadCoils(io, ref p, func, regAdd, 1, 1, rdata);


                    if (err == 0)
                    {
                        enStatus = rdata[0];

                        checksumStr = Var.checksumStr[enStatus];

                        io.UpdateDescr(ref io, p.cmdName, checksumStr);
                        err = 0;
                    }
                    break;

            }

            return err;
        }




                /// <summary>
                /// Reads the open-wire bits of all AI channels into wiringBits. Only Modbus
                /// protocols 1 to 3 do anything; other protocols return 0 and leave wiringBits
                /// unchanged.
                /// </summary>
                public static short ReadOpenWiring(CIO io, ref CmdDebug p, byte[] wiringBits)
                {
                        short nReturn = 0;

                        p.cmdType = -1;
                        p.cmdName = "WIRING";

                        switch (io.useProtocol)
                        {
                                case 1:
                                case 2:
                                case 3:
                                        {
                                                ushort Address = 0;
                                                ushort Slave = 0;
                                                uint adc = 0;

                                                p.cmdType = -1;

                                                byte ch = 0;

                                                // ch is Var.toByte of the AI channel count and goes
                                                // to modReadCoils right after the count.
                                                ch = (byte)Var.toByte(io.module.aiCh);

                                                byte[] bValues = new byte[2];

                                                // Offline nothing is sent; toBinary receives adc 0
                                                // and the channel count.
                                                if (io.isOffline)
                                                {
                                                        adc = 0;
                                                        Var.toBinary(adc, io.module.aiCh, wiringBits);
                                                        nReturn = 0;
                                                }
                                                else
                                                {
                                                        // A missing table entry is only logged; the coil
                                                        // read goes ahead with Slave and Address as
                                                        // GetModbus left them.
                                                        if (!ModbusTable.GetModbus(io, ref p, ref Slave, ref Address))
                                                        {
                                                                Document.TLog(io.module.ID, p.cmdName + " not supported");
                                                        }

                                                        // One coil per AI channel is read into the two-byte
                                                        // bValues, so this layout covers at most 16
                                                        // channels. A failed read returns at once and leaves
                                                        // wiringBits untouched.
                                                        nReturn = ModFun.modReadCoils(io, ref p, Slave, Address, io.module.aiCh, ch, bValues);
                                                        if (nReturn != 0)
                                                        {
                                                                return nReturn;
                                                        }
                                                        // Up to 8 channels fit in the first byte. With more,
                                                        // the second byte is the high half, e.g. bValues
                                                        // {0x05, 0x01} gives 5 + 256 = 261, with bits 0, 2
                                                        // and 8 set.
                                                        if (io.module.aiCh <= 8)
                                                        {
                                                                adc = bValues[0];
                                                        }
                                                        else
                                                        {
                                                                adc = bValues[0] + (uint)(bValues[1] * 256.0);
                                                        }
                                                        // adc and the channel count are handed to toBinary
                                                        // to fill wiringBits.
                                                        Var.toBinary(adc, io.module.aiCh, wiringBits);
                                                        nReturn = 0;
                                                }
                                        }
                                        break;
                        }

                        return nReturn;
                }
    }
}
