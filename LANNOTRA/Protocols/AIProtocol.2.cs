using System;
using System.Threading;
using System.Reflection;

namespace LANNOTRA
{
    /// <summary>
    /// Status codes returned here: 0 for success; 12 when an ASCII reply does not start with the
    /// expected lead character; 13 for a protocol value outside the switch cases, in methods that
    /// have a default case; 15 when the offline list has no usable entry, or in SetAI_DOOutput when
    /// a failed exchange left an empty reply. Other values come straight from doDCONCmd,
    /// doModbusCmd or the ModFun helpers.
    /// </summary>
    public static class AIProtocol
    {
        /// <summary>
        /// Reads the cold-junction offset, module-wide when chIndex is -1 or for one channel
        /// otherwise, and hands the scaled value back through CJCOffset; on failure CJCOffset keeps
        /// its incoming value.
        /// </summary>
        public static Int16 GetCJCOffset(CIO io, ref CmdDebug p, Int16 chIndex, ref float CJCOffset)
        {
            Int16 recLen = 0;
            Int16 responseTime = 0;
            Int16 err = 0;
            int CmdIndex = -1;
            string regPara = string.Empty;
            string db_cmd = string.Empty;

            // p is replaced by a new CmdDebug rather than filled in place, so anything the caller
            // set on it before the call is not carried over.
            p = new CmdDebug("");
            p.cmdType = 10;

            if (chIndex == -1)
                p.cmdName = "MODULE_CJC_OFFSET";
            else
                p.cmdName = Var.CHStr(chIndex) + "CJC_OFFSET";

            // Any useProtocol below 1 takes the ASCII path; every other value goes to the Modbus
            // branch.
            if (io.useProtocol < 1)
            {
                string cmdStr = string.Empty;
                string recStr = string.Empty;
                // moduleType -1 uses the plain address form; any other value inserts 'S' and the
                // slot digit after the address. For example, address 1 and channel 3 give
                // '$019C3', while slot 2 gives '$01S2C39'.
                if (io.module.moduleType == -1)
                {
                    if (chIndex == -1)
                    {
                        cmdStr = string.Format("${0:X2}9", io.netAddress);
                    }
                    else
                    {
                        cmdStr = string.Format("${0:X2}9C{1:X1}", io.netAddress, chIndex);
                    }
                }
                else
                {
                    if (chIndex == -1)
                    {
                        cmdStr = string.Format("${0:X2}S{1:X1}9", io.netAddress, io.slotLocate);
                    }
                    else
                    {
                        cmdStr = string.Format("${0:X2}S{1:X1}C{2:X1}9", io.netAddress, io.slotLocate, chIndex);
                    }
                }
                p.cmd = cmdStr;


                // Builds the reply an offline read will use from the stored entry, so the parsing
                // below works the same either way; an empty entry or a negative index sets 15.
                if (io.hasOfflineCmdList && io.module.remote8K == false) //** 遠端IO離線時無法讀取固定離線命令集
                {
                    CmdIndex = -1;
                    string CJCStr = string.Empty;
                    if (chIndex == -1)
                        CJCStr = "MODULE_CJC_OFFSET";
                    else
                        CJCStr = "CH" + chIndex + "_CJC_OFFSET";

                    db_cmd = io.GetCmd(CJCStr, ref CmdIndex);

                    if ((db_cmd == string.Empty) || (CmdIndex < 0))
                    {
                        err = 15;
                    }
                    else
                    {
                        // Takes the two characters before the last one as a hex byte. Entries
                        // written below end in '21F', so '21' gives 0x21, the '!' that the reply
                        // check expects.
                        string sendStr = Convert.ToChar(Convert.ToByte(db_cmd.Substring(db_cmd.Length - 3, 2), 16)).ToString();//Function Code = $
                        // Entries written below are '249', the five-character sign-and-digits
                        // field, an optional 'C' and channel digit, then '21F', so characters 3 to
                        // 7 are that field: '249+003221F' gives '+0032'.
                        string recStrfmt = db_cmd.Substring(3, 5); //21F or sss21F

                        // Rebuilds a reply in the live layout, the lead character, two address
                        // digits and the field, e.g. '!01+0032'.
                        recStr = string.Format("{0}{1:X2}{2}", sendStr, io.netAddress, recStrfmt);
                        err = 0;
                    }
                }

                // Online, the live exchange replaces both recStr and err, so a 15 from the offline
                // lookup only survives in offline mode.
                if (io.isOffline == false)
                {
                    err = io.doDCONCmd(p, ref recLen, p.cmd, ref recStr, ref responseTime);
                }

                if (err == 0)
                {
                    p.responseTime = responseTime;

                    p.rec = recStr;

                    if (recStr[0] == '!')
                    {

                        // The reply is '!', two address digits, a sign at index 3 and four hex
                        // digits at 4 to 7, read as an unsigned magnitude.
                        ushort tmp = Convert.ToUInt16(recStr.Substring(4, 4), 16);
						// A sign character other than '+' or '-' leaves CJCOffset as passed in,
						// while err still ends as 0.
						if (recStr.Substring(3, 1) == "+")
                        {
                            // Module-wide offsets are in hundredths; per-channel ones are in
                            // hundredths only for module IDs containing 7019 or 8019, and in
                            // tenths otherwise. For example, '+0032' is 50, giving 0.5 or 5.0.
                            if (chIndex == -1)
                            {
                                CJCOffset = tmp / 100F;
                            }
                            else
                            {
                                if (io.module.ID.IndexOf("7019") >= 0 || io.module.ID.IndexOf("8019") >= 0)
                                    CJCOffset = tmp / 100F;
                                else
                                    CJCOffset = tmp / 10F;
                            }
                        }
                        else if (recStr.Substring(3, 1) == "-")
                        {
                            if (chIndex == -1)
                            {
                                CJCOffset = -tmp / 100F;
                            }
                            else
                            {
                                if (io.module.ID.IndexOf("7019") >= 0 || io.module.ID.IndexOf("8019") >= 0)
                                    CJCOffset = -tmp / 100F;
                                else
                                    CJCOffset = -tmp / 10F;
                            }
                        }
						#region ***Add Offline Command List***
						// After a good read, stores the reply field back as the offline entry, so
						// a later offline call rebuilds the same reply, and records the scaled
						// value as the entry's description.
						if (io.hasOfflineCmdList && io.module.remote8K == false) //***遠端IO離線時無法讀取固定離線命令集
                        {
                            CmdIndex = -1;
                            string chNameId = string.Empty;
                            if (chIndex == -1)
                                chNameId = "MODULE_CJC_OFFSET";
                            else
                                chNameId = "CH" + chIndex + "_CJC_OFFSET";
                            // This lookup is kept only for the CmdIndex it sets for UpdateCmd; the
                            // returned string is replaced on the next lines.
                            db_cmd = io.GetCmd(chNameId, ref CmdIndex);
                            // From '!01+0032' this keeps '+0032', the same five characters that
                            // Substring(3, 5) above reads back.
                            string LocalCJCOffsetStr = recStr.Substring(3);
                            if (chIndex == -1)
                                db_cmd = "249" + LocalCJCOffsetStr + "21F";
                            else
                                db_cmd = "249" + LocalCJCOffsetStr + "C" + chIndex.ToString("X") + "21F";


                            string old_data = io.UpdateCmd(ref CmdIndex, chNameId, db_cmd);
                            string data = CJCOffset.ToString();

                            io.UpdateDescr(ref io, chNameId, data);

                        }
                        #endregion


                        err = 0;
                    }
                    else
                        err = 12;
                }


            }
            else
            {
                // Modbus request: address, function 0x46, 0x2B, then 0x00 for the module or 0x80
                // plus the channel. Channel 2 at address 1 gives '01 46 2B 82'.
                Int16 func = 0x46;

                if (chIndex == -1)
                    p.cmd = string.Format("{0:X2} {1:X2} 2B 00", io.netAddress, func);
                else
                    p.cmd = string.Format("{0:X2} {1:X2} 2B {2:X2}", io.netAddress, func, 0x80 + chIndex);

                byte[] ModCmd = Protocol.ModbusStrToByte(p.cmd);

                // Buffer filled by doModbusCmd, which reports the received length through recLen.
                byte[] ModReplyStr = new byte[1024];

                err = io.doModbusCmd(p, (Int16)ModCmd.Length, ModCmd, ref recLen, ModReplyStr, ref responseTime);


                if (err == 0)
                {
					Int16 cntdata = 0;
                    if (chIndex == -1)
                    {
                        // Bytes 3 and 4 form a big-endian word cast to signed: 0xFF, 0xCE is -50,
                        // giving -0.5.
                        cntdata = (Int16)(ModReplyStr[3] * 256 + ModReplyStr[4]);
                        CJCOffset = cntdata / 100F;
                    }
                    else
                    {
                        if ((io.module.ID.IndexOf("7019") >= 0) || (io.module.ID.IndexOf("8019") >= 0))//***3|19_or_8|19機種***
                        {
                            cntdata = (Int16)(ModReplyStr[3] * 256 + ModReplyStr[4]);
                            CJCOffset = cntdata / 100F;
                        }
                        else //***其他機種***
                        {
                            // Other modules use only byte 4, as a signed byte in tenths: 0xCE is
                            // -50, giving -5.0.
                            cntdata = (Int16)(ModReplyStr[4]);
                            CJCOffset = ((sbyte)cntdata) / 10F;
                        }
                    }

                    string data = CJCOffset.ToString();
                    // On this path the description is updated under p.cmdName whether or not an
                    // offline list exists.
                    io.UpdateDescr(ref io, p.cmdName, data);
                    p.responseTime = responseTime;

                    p.rec = Protocol.ModbusByteToStr(ModReplyStr, recLen);

                    err = 0;
                }
                else
                {
                    // A failed exchange still shows whatever arrived in p.rec.
                    p.responseTime = responseTime;

                    p.rec = Protocol.ModbusByteToStr(ModReplyStr, recLen);
                }

            }


            return err;
        }
        /// <summary>
        /// Reads the module's cold-junction temperature; on the ASCII path in offline mode it
        /// returns 0 with status 0 and sends nothing.
        /// </summary>
        public static Int16 GetCJCTemp(CIO io, ref CmdDebug p, ref float CJCTemp)
        {
            Int16 recLen = 0;
            Int16 responseTime = 0;
            Int16 err = 0;
            int CmdIndex = -1;
            string regPara = string.Empty;
            string db_cmd = string.Empty;

            p.cmdType = -1;
            p.cmdName = "CJC_TEMPERATURE";

            if (io.useProtocol < 1)
            {

                string cmdStr = string.Empty;
                string recStr = string.Empty;

                if (io.module.moduleType == -1)
                {
                    // '$AA3' for a plain module; slot modules get 'S' and the slot digit after the
                    // address.
                    cmdStr = string.Format("${0:X2}3", io.netAddress);

                }
                else
                {
                    cmdStr = string.Format("${0:X2}S{1:X1}3", io.netAddress, io.slotLocate);
                }
                p.cmd = cmdStr;

                if (io.isOffline == true)    //***offline mode can't get temperature
                {
                    CJCTemp = 0;
                    err = 0;
                }
                else
                {
                    err = io.doDCONCmd(p, ref recLen, cmdStr, ref recStr, ref responseTime);
                    if (err == 0)
                    {

                        p.responseTime = responseTime;

                        p.rec = recStr;

                        // A good reply starts with '>' and carries seven characters of decimal
                        // text from index 1, parsed with Var.provider: '>+025.30' gives 25.3.
                        if (recStr[0] == '>')
                        {
                            CJCTemp = Convert.ToSingle((recStr.Substring(1, 7)), Var.provider);

                            err = 0;
                        }
                        else
                            err = 12;
                    }
                }


            }
            else
            {
                // Defaults handed to GetModbusCmd, which may replace them by ref; if it reports no
                // entry, the read still goes ahead after logging.
                ushort RegAdd = 0x04;
                ushort func = 0x80;

                string itemDataStr = string.Empty;

                bool getModbus = ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref RegAdd, ref func);

                if (!getModbus)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }

                ushort regReadData = 0;

                err = ModFun.modReadInt(io, ref p, RegAdd, func, ref regReadData);
                if (err == 0)
                {
                    // The register holds signed hundredths: 0x09C4 gives 25.00, 0xFF38 gives
                    // -2.00.
                    CJCTemp = (Int16)regReadData / 100.0F;
                }

            }

            return err;

        }
        /// <summary>
        /// Writes one channel's temperature offset as a raw signed count that the getter divides by
        /// 10. Only the low byte survives the ASCII and lookup paths, and it is read back as a
        /// signed byte, so only -128..127 round-trips.
        /// </summary>
        public static Int16 SetTemperatureOffset(CIO io, ref CmdDebug p, Int16 chIndex, Int16 Offset)
        {
            Int16 recLen = 0;
            Int16 responseTime = 0;
            Int16 err = 0;

            p.cmdType = 11;
            p.cmdName = Var.CHStr(chIndex) + "TEMPERATURE_OFFSET";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)
                    {
                        // The offset goes out as two hex digits of its low byte. With -5 that is
                        // 'FB', so address 1, channel 2 gives '@01A2C2TFB'.
                        cmdStr = string.Format("@{0:X2}A2C{1:X1}T{2:X2}", io.netAddress, chIndex, Offset & 0xFF);
                    }
                    else
                    {
                        cmdStr = string.Format("@{0:X2}S{1:X1}C{2:X1}A2T{3:X2}", io.netAddress, io.slotLocate, chIndex, Offset & 0xFF);
                    }
                    p.cmd = cmdStr;


                    // Stores the command's lead character as hex ('@' gives '40') plus the text
                    // after the address, e.g. 'A2C2TFB', under CH{n}_TEMPERATURE_OFFSET. SetCmd
                    // also fills recStr, which stands as the reply when offline.
                    if ((io.hasOfflineCmdList)&& (!io.module.remote8K))
                    {

                        int CmdIndex = -1;
                        string chnIDStr = p.cmd.Substring(3); //m_idx & t_off
                        string regPara = "CH" +chIndex+ "_TEMPERATURE_OFFSET";
                        io.SetCmd(ref CmdIndex, string.Format("{0:X2}", Convert.ToByte(p.cmd[0])), regPara, chnIDStr, ref recStr);

                        if (CmdIndex < 0)
                        {
                            err = 15;
                        }
                        else
                        {
                            err = 0;
                        }

                    }
                    if (io.isOffline == false)
                    {
                        err = io.doDCONCmd(p, ref recLen, p.cmd, ref recStr, ref responseTime);
                    }
                    // Offline, recStr is what SetCmd produced; online, it is the live reply.
                    // Either way, only a leading '!' counts as success.
                    if (err == 0)
                    {
                        p.responseTime = responseTime;

                        p.rec = recStr;
                        if (recStr[0] == '!')
                        {
                            err = 0;
                        }
                        else
                            err = 12;

                    }

                    break;
                case 1:
                case 2:
                case 3:
                    // Defaults for the lookup; when it succeeds, func names the register given to
                    // modWriteInt.
                    ushort AI_BASE_ADDRESS = 0x06;
                    ushort func = 0x0000;
                    string itemDataStr = string.Empty;


                    bool getModbus = ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref AI_BASE_ADDRESS, ref func);

                    if (!getModbus)
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");


                        // Fallback register low byte: 0xC0 for tTH8 or 0x20 otherwise, plus the
                        // channel, behind a 0x01 high byte. This is the same register
                        // GetTemperatureOffset reads.
                        if (io.module.ID == "tTH8")
                            func = 0xC0;
                        else
                            func = 0x20;

                        // The value word has FF as its high byte for negatives. Channel 1 with
                        // offset -5 on a non-tTH8 module at address 1 gives '01 06 01 21 FF FB'
                        // with the default function byte.
                        if (Offset < 0)
                            p.cmd = string.Format("{0:X2} {1:X2} 01 {2:X2} FF {3:X2}", io.netAddress, AI_BASE_ADDRESS, func + chIndex, Offset & 0xFF);
                        else
                            p.cmd = string.Format("{0:X2} {1:X2} 01 {2:X2} 00 {3:X2}", io.netAddress, AI_BASE_ADDRESS, func + chIndex, Offset);

                        byte[] ModCmd = Protocol.ModbusStrToByte(p.cmd);

                        byte[] ModReplyStr = new byte[1024];
                        err = io.doModbusCmd(p, (Int16)ModCmd.Length, ModCmd, ref recLen, ModReplyStr, ref responseTime);


                        if (err == 0)
                        {
                            p.responseTime = responseTime;

                            p.rec = Protocol.ModbusByteToStr(ModReplyStr, recLen);

                            err = 0;
                        }
                        else
                        {
                            p.responseTime = responseTime;

                            p.rec = Protocol.ModbusByteToStr(ModReplyStr, recLen);
                        }
                    }
                    else
                    {
                        // OR-ing 0xFF00 with the low byte sign-extends a negative offset: -5
                        // becomes 0xFFFB, which is -5 again as Int16.
                        if (Offset < 0)
                            err = ModFun.modWriteInt(io, ref p, func, (Int16)(0xFF00 | (Offset & 0xff)));
                        else
                            err = ModFun.modWriteInt(io, ref p, func, (Int16)(Offset & 0xff));
                    }

                    break;

                // Protocol values other than -1 to 3 send nothing and return 13.
                default:
                    err = 13;
                    break;
            }

            return err;
        }
        /// <summary>
        /// Reads one channel's temperature offset as a signed byte divided by 10, so 0xFB gives
        /// -0.5.
        /// </summary>
        public static Int16 GetTemperatureOffset(CIO io, ref CmdDebug p, Int16 chIndex, ref float Offset)
        {

            Int16 recLen = 0;
            Int16 responseTime = 0;
            Int16 err = 0;
            int CmdIndex = -1;
            string regPara = string.Empty;
            string db_cmd = string.Empty;

            p.cmdType = 10;

            p.cmdName = Var.CHStr(chIndex) + "TEMPERATURE_OFFSET";

            if (io.useProtocol < 1)
            {

                string cmdStr = string.Empty;
                string recStr = string.Empty;
                if (io.module.moduleType == -1)
                {
                    // '@AAA3Cc', or with 'S' and the slot digit after the address for slot
                    // modules.
                    cmdStr = string.Format("@{0:X2}A3C{1:X1}", io.netAddress, chIndex);
                }
                else
                {
                    cmdStr = string.Format("@{0:X2}S{1:X1}C{2:X1}A3", io.netAddress, io.slotLocate, chIndex);
                }
                p.cmd = cmdStr;


                if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                {
                    CmdIndex = -1;
                    string CJCStr = string.Empty;

                    CJCStr = "CH" + chIndex + "_TEMPERATURE_OFFSET";

                    db_cmd = io.GetCmd(CJCStr, ref CmdIndex);

                    if ((db_cmd == string.Empty) || (CmdIndex < 0))
                    {
                        err = 15;
                    }
                    else
                    {
                        // As in GetCJCOffset, the '21' before the final character of an entry
                        // written below parses to '!'.
                        string sendStr = Convert.ToChar(Convert.ToByte(db_cmd.Substring(db_cmd.Length - 3, 2), 16)).ToString();//Function Code = @
                        // Entries written below look like '40A2C2TFB21F', so characters 7 and 8
                        // are the offset byte, here 'FB'; this position holds for a one-digit
                        // channel.
                        string recStrfmt = db_cmd.Substring(7, 2); //-06

                        recStr = string.Format("{0}{1:X2}{2}", sendStr, io.netAddress, recStrfmt);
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

                    if (recStr[0] == '!')
                    {
                        // Convert.ToSByte with base 16 reads 'FB' as -5, giving -0.5.
                        Offset = Convert.ToSByte(recStr.Substring(3, 2), 16) / 10.0F;

                        if (io.hasOfflineCmdList == true&& io.module.remote8K==false) //add to offline
                        {
                            CmdIndex = -1;

                            string chNameId = "CH" + chIndex + "_TEMPERATURE_OFFSET";

                            db_cmd = io.GetCmd(chNameId, ref CmdIndex);

                            // Keeps the two offset digits from a reply '!AAvv' for the stored
                            // entry.
                            string data = recStr.Substring(3);

                            // The channel number here is written in hex, matching the live
                            // command.
                            db_cmd = "40A2C" + chIndex.ToString("X") + "T" + data + "21F";

                            string old_data = io.UpdateCmd(ref CmdIndex, chNameId, db_cmd);
                            io.UpdateDescr(ref io, chNameId, Offset.ToString());
                        }
                        err = 0;
                    }
                    else
                        err = 12;
                }


            }
            else
            {
                // Defaults for the lookup: function byte 0x03 and register offset 0x20.
                ushort AI_BASE_ADDRESS = 0x03;
                ushort func = 0x20;
                string itemDataStr = string.Empty;

                bool getModbus = ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref AI_BASE_ADDRESS, ref func);

                if (!getModbus)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");


                    // Reads one register at 0x01 high byte and 0xC0 (tTH8) or 0x20 plus the
                    // channel as the low byte, matching what SetTemperatureOffset writes.
                    if (io.module.ID == "tTH8")
                        p.cmd = string.Format("{0:X2} {1:X2} 01 {2:X2} 00 01", io.netAddress, AI_BASE_ADDRESS, 192 + chIndex); //***AI_Type|TH设置误差值(RTD)
                    else
                        p.cmd = string.Format("{0:X2} {1:X2} 01 {2:X2} 00 01", io.netAddress, AI_BASE_ADDRESS, 32 + chIndex); //***AI_Type|TH设置误差值(RTD)

                    byte[] ModCmd = Protocol.ModbusStrToByte(p.cmd);

                    byte[] ModReplyStr = new byte[1024];
                    err = io.doModbusCmd(p, (Int16)ModCmd.Length, ModCmd, ref recLen, ModReplyStr, ref responseTime);


                    if (err == 0)
                    {
                        // Byte 4, the low byte of the returned register, holds the signed offset.
                        Offset = (sbyte)ModReplyStr[4] / 10F;
                        p.responseTime = responseTime;

                        p.rec = Protocol.ModbusByteToStr(ModReplyStr, recLen);

                        err = 0;
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(ModReplyStr, recLen);
                    }

                }
                else
                {

                    ushort ItemDataValue = 0;

                    err = ModFun.modReadInt(io, ref p, AI_BASE_ADDRESS, func, ref ItemDataValue);


                    if (err == 0)
                    {
                        // Only the low byte counts, read as signed: 0x00FB gives -0.5.
                        Offset = (sbyte)(ItemDataValue & 0xFF) / 10F;

                        err = 0;
                    }

                }
                // Runs on every Modbus call, even when the read failed and Offset still holds the
                // caller's value.
                string data = string.Empty;
                data = Offset.ToString();
                io.UpdateDescr(ref io, p.cmdName, data);

            }

            return err;
        }
        /// <summary>
        /// Reads whether thermocouple open detection is enabled, returning the status through
        /// enStatus and storing Var.checksumStr[enStatus] as the description.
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

            p.cmdType = 10;

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;

                    // Only plain modules get '~AAEO'; for slot modules the command stays empty.
                    if (io.module.moduleType == -1)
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
                            // Entries written below are '7EEO', the status digit, then '21F', so
                            // index 4 is the status: '7EEO121F' gives '1'.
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

                        if (recStr[0] == '!')
                        {
                            // The status is the single hex digit after the address: '!011' gives
                            // 1.
                            enStatus = Convert.ToInt16(recStr.Substring(3, 1), 16);

                            if (io.hasOfflineCmdList == true && io.module.remote8K == false) //add to offline
                            {
                                CmdIndex = -1;

                                regPara = "ENABLE_THERMOCOUPLE_OPEN_DETECTION";

                                db_cmd = io.GetCmd(regPara, ref CmdIndex);

                                string data = recStr.Substring(3);
                                db_cmd = "7EEO" + data + "21F";

                                string old_data = io.UpdateCmd(ref CmdIndex, regPara, db_cmd);

                                // The status value is used directly as an index into
                                // Var.checksumStr for the description text.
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
                    p.cmdType = 10;
                    p.cmdName = "ENABLE_THERMOCOUPLE_OPEN_DETECTION";

                    // Default coil 0x0113 and function 0x01, which the lookup may replace; one
                    // coil is then read into the one-byte buffer.
                    ushort regAdd = 0x0113;
                    ushort func = 0x01;
                    string itemDataStr = string.Empty;

                    bool getModbus = ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref func, ref regAdd);
                    if (!getModbus)
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }

                    byte[] rdata = new byte[1];

                    err = ModFun.modReadCoils(io, ref p, func, regAdd, 1, 1, rdata);


                    if (err == 0)
                    {
                        // The buffer's first byte becomes the status unchanged.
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
        /// Enables or disables thermocouple open detection. On Modbus only an enStatus of exactly 1
        /// switches the coil on; any other value switches it off.
        /// </summary>
        public static Int16 Set_Thermocouple_EnDetection(CIO io, ref CmdDebug p, Int16 enStatus)
        {
            Int16 recLen = 0;
            Int16 responseTime = 0;
            Int16 err = 0;
            int CmdIndex = -1;
            string regPara = string.Empty;
            string db_cmd = string.Empty;

            p.cmdType = 11;
            p.cmdName = "ENABLE_THERMOCOUPLE_OPEN_DETECTION";


            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;


                    // Only plain modules are handled; for slot modules nothing is sent and 0 is
                    // returned.
                    if (io.module.moduleType == -1)
                    {
                        if (io.module.moduleType == -1)
                        {
                            // '~AAEOs' with the status as one hex digit, e.g. '~01EO1'.
                            cmdStr = string.Format("~{0:X2}EO{1:X1}", io.netAddress, enStatus);
                        }

                        p.cmd = cmdStr;
                        // Stores lead '7E' and the tail, e.g. 'EO1', under the key that
                        // Get_Thermocouple_EnDetection looks up.
                        if (io.hasOfflineCmdList && io.module.remote8K == false)
                        {
                            CmdIndex = -1;
                            string chnIDStr = p.cmd.Substring(3);
                            regPara = "ENABLE_THERMOCOUPLE_OPEN_DETECTION";
                            io.SetCmd(ref CmdIndex, string.Format("{0:X2}", Convert.ToByte(p.cmd[0])), regPara, chnIDStr, ref recStr);

                            if (CmdIndex < 0)
                            {
                                err = 15;
                            }
                            else
                            {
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

                            if (recStr[0] == '!')
                                err = 0;
                            else
                                err = 12;
                            // Leaves the case early after a completed exchange; the outer break is
                            // reached when the exchange failed.
                            break;
                        }
                    }
                    break;

                case 1:
                case 2:
                case 3:
                    // Defaults for the lookup; func is then the coil number written, 0x0113 by
                    // default, the coil the getter reads.
                    ushort ADDRESS = 0x0005;
                    ushort func = 0x0113;
                    ushort[] ItemData = new ushort[14];
                    string itemDataStr = string.Empty;


                    bool getModbus = ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref ADDRESS, ref func);
                    if (!getModbus)
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }

                    if (enStatus == 1)
                        err = ModFun.modWriteSingleCoil(io, ref p, func, true);
                    else
                        err = ModFun.modWriteSingleCoil(io, ref p, func, false);

                    if (err == 0)
                    {
                        err = 0;
                    }
                    break;
            }

            return err;
        }
        /// <summary>
        /// Drives a digital output. chIndex picks the channel, and a negative value gives the plain
        /// name MFDO. On ASCII, DOut is sent as a two-digit hex value; on Modbus, any positive DOut
        /// means on.
        /// </summary>
        public static Int16 SetAI_DOOutput(CIO io, ref CmdDebug p, Int16 chIndex, Int16 DOut)
        {

            Int16 recLen = 0;
            Int16 responseTime = 0;
            Int16 err = 0;

            p.cmdType = 2;

            if (chIndex >= 0)
                p.cmdName = Var.CHStr(chIndex) + "MFDO";
            else
                p.cmdName = "MFDO";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    // Only plain modules are handled on ASCII; others return 0 without sending.
                    if (io.module.moduleType == -1)
                    {
                        string cmdStr = string.Empty;
                        string recStr = string.Empty;

                        if (io.module.moduleType == -1)
                        {
                            // '@AADOvv' with DOut as two hex digits: address 1, DOut 5 gives
                            // '@01DO05'.
                            cmdStr = string.Format("@{0:X2}DO{1:X2}", io.netAddress, DOut);
                        }
                        else
                        {
                            cmdStr = string.Format("@{0:X2}S{1}DO{2:X2}", io.netAddress, io.slotLocate, DOut);
                        }

                        p.cmd = cmdStr;

                        if (io.isOffline == false)
                        {
                            err = io.doDCONCmd(p, ref recLen, cmdStr, ref recStr, ref responseTime);
                        }
                        else
                        {
                            // Outputs have no offline-list entry, so offline a fixed '!01' reply
                            // is recorded and the call counts as a success.
                            err = 0;
                            recStr = "!01";
                        }
                        if (err == 0)
                        {
                            p.responseTime = responseTime;

                            p.rec = recStr;

                            if (recStr[0] == '!')
                                err = 0;
                            else
                                err = 12;
                        }
                        else
                        {
                            //if recv empty then return error
                            if (recStr.Length == 0)
                                return 15; //HexToAsciiError = 15

                            // A '?' reply returns the transport error, after the watchdog event
                            // check; other non-empty replies fall through and return the same
                            // error.
                            if (recStr[0] == '?')
                            {
                                // If the module is at hw wdt timeout condition, show a message box to notify it when closing.
                                if (io.quit == false)
                                {
                                    if (io.wdtTimeout == true)
                                        EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                                }
                                return err;
                            }
                        }
                    }
                    break;

                case 1:
                case 2:
                case 3:
                    ushort ADDRESS = 0x0005;
                    ushort func = 0x00;
                    string itemDataStr = string.Empty;


                    bool getModbus = ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref ADDRESS, ref func);

                    if (!getModbus)
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");


                        // Fallback coil number: for the listed module IDs the coil is the channel
                        // itself, for all others 0x20 plus the channel, so channel 2 gives 0x22.
                        if (io.module.ID == "7005" || io.module.ID.IndexOf("026") >= 0 ||
                            io.module.ID == "7002" || io.module.ID == "2002" ||
                            io.module.ID.IndexOf("DL30") >= 0 || io.module.ID == "tAD4P2C2"
                             || io.module.ID == "XV308" || io.module.ID == "XV310" || io.module.ID.IndexOf("CL21") >= 0 || io.module.ID.IndexOf("CL203") >= 0)
                            func = (ushort)chIndex;
                        else
                            func = (ushort)(0x20 + chIndex);


                        // The coil is split into high and low bytes; positive DOut sends FF 00
                        // (on), zero or negative sends 00 00. Channel 2 at address 1 gives '01 05
                        // 00 22 FF 00' with the default function byte.
                        if (DOut > 0)
                            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} FF 00", io.netAddress, ADDRESS, func / 256, func % 256);
                        else
                            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 00", io.netAddress, ADDRESS, func / 256, func % 256);

                        byte[] ModCmd = Protocol.ModbusStrToByte(p.cmd);

                        byte[] ModReplyStr = new byte[1024];
                        err = io.doModbusCmd(p, (Int16)ModCmd.Length, ModCmd, ref recLen, ModReplyStr, ref responseTime);


                        if (err == 0)
                        {
                            p.responseTime = responseTime;

                            p.rec = Protocol.ModbusByteToStr(ModReplyStr, recLen);

                            // If the module is at hw wdt timeout condition, show a message box to notify it when closing.
                            if (io.quit == false)
                            {
                                if (io.wdtTimeout == true)
                                    EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                            }

                            err = 0;
                        }
                        else
                        {
                            // A failed write still records what arrived and raises the same
                            // watchdog event as a success.
                            p.responseTime = responseTime;

                            p.rec = Protocol.ModbusByteToStr(ModReplyStr, recLen);

                            // If the module is at hw wdt timeout condition, show a message box to notify it when closing.
                            if (io.quit == false)
                            {
                                if (io.wdtTimeout == true)
                                    EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                            }
                        }
                    }
                    else
                    {
                        // With a lookup entry, func is the coil number written.
                        if (DOut > 0)
                            err = ModFun.modWriteSingleCoil(io, ref p, func, true);
                        else
                            err = ModFun.modWriteSingleCoil(io, ref p, func, false);

                        if (err == 0)
                        {
                            err = 0;
                        }
                    }
                    break;
                default:
                    err = 13;
                    break;
            }

            return err;
        }
        /// <summary>
        /// Selects a module channel, through '$AA3s' on ASCII or a single-register write to 0x01E9
        /// on the Modbus fallback.
        /// </summary>
        public static Int16 Set7016ChannelSelect(CIO io, ref CmdDebug p, Int16 SelCh)
        {
            Int16 recLen = 0;
            Int16 responseTime = 0;
            Int16 err = 0;

            p.cmdType = 11;

            p.cmdName = "7016_CHANNEL_SELECT";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == -1)
                    {
                        string cmdStr = string.Empty;
                        string recStr = string.Empty;

                        if (io.module.moduleType == -1)
                        {
                            // Address 1 and channel 2 give '$0132'.
                            cmdStr = string.Format("${0:X2}3{1:X1}", io.netAddress, SelCh);
                        }

                        p.cmd = cmdStr;

                        // Stored as lead '24' and tail '32' under CHANNEL_SELECTED, the key
                        // Get7016ChannelSelect reads.
                        if (io.hasOfflineCmdList && io.module.remote8K == false)
                        {
                            int CmdIndex = -1;
                            string chnIDStr = p.cmd.Substring(3);
                            string regPara = "CHANNEL_SELECTED";

                            io.SetCmd(ref CmdIndex, string.Format("{0:X2}", Convert.ToByte(p.cmd[0])), regPara, chnIDStr, ref recStr);

                            if (CmdIndex < 0)
                            {
                                err = 15;
                            }
                            else
                            {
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

                            if (recStr[0] == '!')
                                err = 0;
                            else
                                err = 12;
                        }
                        else
                            System.Threading.Thread.Sleep(300); //*** avoid port not found error (timeout)
                    }
                    break;

                case 1:
                case 2:
                case 3:
                    ushort ADDRESS = 0x0006;
                    ushort func = 0x01e9;
                    string itemDataStr = string.Empty;

                    // SelCh is passed to the lookup as its channel argument.
                    bool getModbus = ModbusTool.GetModbusCmd(io, ref p, SelCh, 1, ref ADDRESS, ref func);

                    if (!getModbus)
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // Sends the channel as the low data byte for register 0x01E9: '01 06 01 E9
                        // 00 02' for channel 2 at address 1 with the default function byte.
                        p.cmd = string.Format("{0:X2} {1:X2} 01 E9 00 {2:X2}", io.netAddress, ADDRESS, SelCh);

                        byte[] ModCmd = Protocol.ModbusStrToByte(p.cmd);

                        byte[] ModReplyStr = new byte[1024];
                        err = io.doModbusCmd(p, (Int16)ModCmd.Length, ModCmd, ref recLen, ModReplyStr, ref responseTime);

                        if (err == 0)
                        {
                            p.responseTime = responseTime;

                            p.rec = Protocol.ModbusByteToStr(ModReplyStr, recLen);

                            err = 0;
                        }
                        else
                        {
                            p.responseTime = responseTime;

                            p.rec = Protocol.ModbusByteToStr(ModReplyStr, recLen);
                        }
                    }
                    else
                    {
                        // With a lookup entry, func names the register written.
                        err = ModFun.modWriteInt(io, ref p, func, (Int16)SelCh);

                        if (err == 0)
                        {
                            err = 0;
                        }
                    }

                    break;
                default:
                    err = 13;
                    break;
            }

            return err;
        }
        /// <summary>
        /// Reads the selected channel back, from '$AA3' on ASCII or register 0x01E9 on Modbus; the
        /// incoming SelCh is passed to GetModbusCmd as its channel argument.
        /// </summary>
        public static Int16 Get7016ChannelSelect(CIO io, ref CmdDebug p, ref Int16 SelCh)
        {

            Int16 recLen = 0;
            Int16 responseTime = 0;
            Int16 err = 0;
            int CmdIndex = -1;
            string regPara = string.Empty;
            string db_cmd = string.Empty;

            p.cmdType = 10;

            p.cmdName = "7016_CHANNEL_SELECT";

            if (io.useProtocol < 1)
            {
                string cmdStr = string.Empty;
                string recStr = string.Empty;
                if (io.module.moduleType == -1)
                {
                    // The command text matches GetCJCTemp's plain command, but here the reply is
                    // expected to start with '!' and carry one hex digit.
                    cmdStr = string.Format("${0:X2}3", io.netAddress);
                }

                p.cmd = cmdStr;
                CmdIndex = -1;

                if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                {
                    regPara = "CHANNEL_SELECTED";
                    db_cmd = io.GetCmd(regPara, ref CmdIndex);
                    if ((db_cmd == string.Empty) || (CmdIndex < 0))
                    {
                        err = 15;
                    }
                    else
                    {
                        string sendStr = Convert.ToChar(Convert.ToByte(db_cmd.Substring(db_cmd.Length - 3, 2), 16)).ToString();

                        // An entry written below is '243', the digit and '21F', seven characters
                        // with the digit at index 3; any other length takes the digit from index
                        // 4.
                        if (db_cmd.Length == 7)
                        {
                            string recStrfmt = db_cmd.Substring(3, 1); //3

                            recStr = string.Format("{0}{1:X2}{2}", sendStr, io.netAddress, recStrfmt); //***GET OFFLINE DATA
                            err = 0;
                        }
                        else
                        {
                            string recStrfmt = db_cmd.Substring(4, 1); //3

                            recStr = string.Format("{0}{1:X2}{2}", sendStr, io.netAddress, recStrfmt); //***GET OFFLINE DATA

                            err = 0;
                        }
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

                    if (recStr[0] == '!')
                    {
                        // '!012' gives channel 2.
                        SelCh = Convert.ToInt16(recStr.Substring(3, 1), 16);
                        err = 0;
                    }
                    else
                        err = 12;

                    // Rewrites the entry from the reply tail: '!012' stores '243221F', which the
                    // length-7 branch above reads back as '2'.
                    if (io.hasOfflineCmdList && io.module.remote8K == false) //add to offline
                    {
                        CmdIndex = -1;
                        regPara = "CHANNEL_SELECTED";
                        db_cmd = io.GetCmd(regPara, ref CmdIndex);

                        string data = recStr.Substring(3);
                        db_cmd = "243" + data + "21F";

                        string old_data = io.UpdateCmd(ref CmdIndex, regPara, db_cmd);
                        string data_1 = SelCh.ToString();
                        io.UpdateDescr(ref io, regPara, data_1);
                    }

                }

            }
            else
            {
                ushort ADDRESS = 0x0003;
                ushort func = 0x01e9;
                string itemDataStr = string.Empty;


                bool getModbus = ModbusTool.GetModbusCmd(io, ref p, SelCh, 1, ref ADDRESS, ref func);

                if (!getModbus)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // Reads one register at 0x01E9; byte 4 of the reply, the register's low byte,
                    // becomes the channel.
                    p.cmd = string.Format("{0:X2} {1:X2} 01 E9 00 01", io.netAddress, ADDRESS);

                    byte[] ModCmd = Protocol.ModbusStrToByte(p.cmd);

                    byte[] ModReplyStr = new byte[1024];
                    err = io.doModbusCmd(p, (Int16)ModCmd.Length, ModCmd, ref recLen, ModReplyStr, ref responseTime);

                    if (err == 0)
                    {
                        SelCh = ModReplyStr[4];
                        p.responseTime = responseTime;

                        p.rec = Protocol.ModbusByteToStr(ModReplyStr, recLen);

                        err = 0;
                    }
                    else
                    {
                        p.responseTime = responseTime;

                        p.rec = Protocol.ModbusByteToStr(ModReplyStr, recLen);
                    }
                }
                else
                {
                    ushort data = 0;

                    // With a lookup entry, reads the register named by func and, on success,
                    // stores the channel as the description.
                    err = ModFun.modReadInt(io, ref p, ADDRESS, func, ref data);

                    if (err == 0)
                    {
                        SelCh = (Int16)data;

                        string data_1 = SelCh.ToString();
                        io.UpdateDescr(ref io, p.cmdName, data_1);
                    }
                }
            }

            return err;
        }

    }
}
