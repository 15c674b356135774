/*
 * Reads and writes per-sensor calibration offsets (PM2.5/PM1/PM10, O2, CO2, CO, light, HCHO and
 * H2S) on a device, choosing between an ASCII DCON exchange and a Modbus register access from
 * io.useProtocol. Each Get/Set pair fills the shared CmdDebug record with a command name, a type
 * tag (10 for reads, 11 for writes), the command text, the reply and the response time. On the
 * DCON path, a module with an offline command list also keeps that list in step: writes store the
 * new command through io.SetCmd, and reads either rebuild a reply from the stored entry or refresh
 * that entry after a live reply. When io.isOffline is set, no command goes to the device and the
 * result comes from the list alone. Modbus reads reinterpret the 16-bit register as signed and
 * publish the value through io.UpdateDescr; Modbus writes send a truncated or hundredths-scaled
 * integer.
 */
using System;




namespace LANNOTRA
{
    //Produce command
    public static  partial class  AIProtocol
    {
        #region PM25
        /// <summary>
        /// Writes a particle-sensor offset; type selects PM2.5, PM1 or PM10 and must be one of
        /// those three. For any other type, cmdName keeps whatever the caller left in p, and the
        /// DCON command stays empty. If an offline list is present, the empty command then reaches
        /// retFw.Substring(3), which throws. Returns an ERR_* code, or the Modbus write result.
        /// </summary>
        public static short SetPM25Offset(CIO io, ref CmdDebug p, int type, double offset)
        {
            // tRepeat and tresTime are passed by ref to doDCONCmd; only tresTime is read
            // afterwards, and it is copied into p.responseTime on success.
            short tRepeat = 0;
            short tresTime = 0;
            short retVal = 0;
            // Every setter in this group tags the debug record with 11 and every getter with 10,
            // so a log can tell a write from a read.
            p.cmdType = 11;
            switch (type)
            {
                case (int)eSensor.PM25:
                    p.cmdName = "SENSOR_PM25_OFFSET";
                    break;
                case (int)eSensor.PM1:
                    p.cmdName = "SENSOR_PM1_OFFSET";
                    break;
                case (int)eSensor.PM10:
                    p.cmdName = "SENSOR_PM10_OFFSET";
                    break;
            }
            // Both DCON-style protocols share one branch, and the three Modbus slave variants
            // share another; any other protocol returns ERR_INADEQUATE_KEYS without touching the
            // device.
            switch (io.useProtocol)
            {

                case iEC5K.WET_400_485_2:
                case iEC5K.EC5K:
                    // For a module that is not DCON, nothing is built or sent and retVal keeps its
                    // starting value of 0.
                    if (io.module.moduleType == MODULE_TYPE_DCON)
                    {
                        string retFw = string.Empty;
                        string strRcv = string.Empty;
                        if (io.module.moduleType == MODULE_TYPE_DCON)
                        {
                            // The three sensors differ only in the two- or three-letter mnemonic
                            // after the address. With netAddress 0x01 and offset 12, the PM2.5
                            // case builds "@01PO+" followed by Double2Str(12, 5, 0).
                            switch (type)
                            {
                                case (int)eSensor.PM25:
                                    // A non-negative offset gets an explicit '+'. A negative one
                                    // is appended exactly as Double2Str formats it, with no sign
                                    // character inserted here.
                                    if (offset >= 0) retFw = string.Format("@{0:X2}PO+{1}", io.netAddress, Utility.Double2Str(offset, 5, 0));
                                    else  retFw = string.Format("@{0:X2}PO{1}", io.netAddress, Utility.Double2Str(offset, 5, 0));
                                    break;
                                case (int)eSensor.PM1:
                                    if (offset >= 0) retFw = string.Format("@{0:X2}P1O+{1}", io.netAddress, Utility.Double2Str(offset, 5, 0));
                                    else  retFw = string.Format("@{0:X2}P1O{1}", io.netAddress, Utility.Double2Str(offset, 5, 0));
                                    break;
                                case (int)eSensor.PM10:
                                    if (offset >= 0) retFw = string.Format("@{0:X2}P10O+{1}", io.netAddress, Utility.Double2Str(offset, 5, 0));
                                    else  retFw = string.Format("@{0:X2}P10O{1}", io.netAddress, Utility.Double2Str(offset, 5, 0));
                                    break;
                            }
                        }
                        // p.cmd holds the full wire command, and doDCONCmd is later called with
                        // this same string.
                        p.cmd = retFw;
                        // Only modules that keep an offline command list and are not remote8K
                        // maintain the stored copy of the command.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int index = -1;
                            string newCmd = string.Empty;
                            // Dropping the first three characters removes '@' and the two hex
                            // address digits, so "@01PO+..." is stored as "PO+...". The stored
                            // entry therefore does not depend on the module address.
                            newCmd = retFw.Substring(3);
                            string type1 = string.Empty;
                            switch (type)
                            {
                                case (int)eSensor.PM25:
                                    type1 = "SENSOR_PM25_OFFSET";
                                    break;
                                case (int)eSensor.PM1:
                                    type1 = "SENSOR_PM1_OFFSET";
                                    break;
                                case (int)eSensor.PM10:
                                    type1 = "SENSOR_PM10_OFFSET";
                                    break;
                            }
                            // The prefix is the hex code of the command's first character. For '@'
                            // this is 64, so the prefix is "40", the same prefix the getters write
                            // back when they refresh an entry. strRcv is filled by SetCmd and is
                            // the reply checked below when the device is offline.
                            io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(retFw[0])), type1, newCmd, ref strRcv);
                            // A negative index from SetCmd means the entry could not be stored.
                            // The resulting ERR_COMMAND skips the reply check below, unless an
                            // online exchange overwrites it.
                            if (index < 0)
                                retVal = ERR_COMMAND;
                            else
                                retVal = ERR_NONE;
                        }
                        // When the device is online, the real exchange replaces both retVal and
                        // strRcv, so a list result only decides the outcome while offline.
                        if(!io.isOffline) {
                            retVal = io.doDCONCmd(p, ref tRepeat, p.cmd, ref strRcv, ref tresTime);
                        }
                        // An offline module without a command list reaches here with retVal 0 and
                        // an empty strRcv. If ERR_NONE is 0, the empty-reply test below then turns
                        // that into ERR_INCORRECT_RESPONSE.
                        if (retVal == ERR_NONE)
                        {
                            p.responseTime = tresTime;
                            p.rec = strRcv;
                            // Any reply that is empty or does not start with '!' counts as
                            // incorrect, even when the transport reported success.
                            if (strRcv.Length == 0 || strRcv[0] != '!')
                            {
                                retVal = ERR_INCORRECT_RESPONSE;
                            }
                        }
                    }
                    break; ;
                case iEC5K.ModbusRTU_1_Slave:
                case iEC5K.ModbusRTU_2_Slave:
                case iEC5K.ModbusRTU_3_Slave:
                    ushort modeBus_CH = 0;
                    ushort mode_elmentNum = (ushort)RegisterLen.m_FLAOT;
                    string val_TemperatureC = string.Empty;
                    // GetModbusCmd may overwrite both the register address and the element count.
                    // When it returns false, the failure is logged and the write falls back to
                    // register 449, the only setter in this group that uses 449.
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref mode_elmentNum, ref modeBus_CH))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        modeBus_CH = 449;
                    }
                    // The cast truncates toward zero, so 12.7 is written as 12 and -3.9 as -3. The
                    // offset should lie within -32768..32767 to fit a short.
                    retVal = ModFun.modWriteInt(io, ref p, modeBus_CH, (short)(offset));

                    if (retVal == 0)
                    {
                        retVal = ERR_NONE;
                    }
                    break;
                default:
                    retVal = ERR_INADEQUATE_KEYS;
                    break;
            }
            return retVal;
        }
        #endregion
        #region O2
        /// <summary>
        /// Reads the O2 offset into the offset argument. Over DCON the value comes from the live
        /// reply, or from the offline list when io.isOffline is set; over Modbus it comes from a
        /// signed 16-bit register. offset is assigned only on success.
        /// </summary>
        public static short GetO2Offset(CIO io, ref CmdDebug p, ref double offset)
        {
            short tRepeat = 0;
            short tresTime = 0;
            // retVal starts at ERR_NONE, so an offline module with no command list continues with
            // an empty reply, which the '!' check then rejects.
            short retVal = ERR_NONE;
            int index = -1;
            string retOffset = string.Empty;
            string type = string.Empty;
            string tCmd = string.Empty;
            p.cmdType = 10;
            p.cmdName = "SENSOR_O2_OFFSET";

            switch (io.useProtocol)
            {
                case iEC5K.WET_400_485_2:
                case iEC5K.EC5K:
                    if (io.module.moduleType == MODULE_TYPE_DCON)
                    {
                        string tp1 = string.Empty;
                        string retHR = string.Empty;
                        string tp2 = string.Empty;
                        if (io.module.moduleType == MODULE_TYPE_DCON)
                        {
                            // The read command is just the address and the mnemonic with no value.
                            // For address 0x01 it is "@01OO".
                            tp1= string.Format("@{0:X2}OO", io.netAddress);
                        }

                        p.cmd = tp1;
                        index = -1;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            type = "SENSOR_O2_OFFSET";
                            // GetCmd looks up the stored entry by its type name and reports its
                            // position through index. An empty string or a negative index means no
                            // entry exists.
                            tCmd = io.GetCmd(type, ref index);
                            if (tCmd == string.Empty || index < 0) retVal = ERR_COMMAND;
                            else
                            {
                                // The stored entry has the form "40OO" + value + "21" + one final
                                // character. The two hex digits just before the last character
                                // ("21") decode to '!', the reply's leading character.
                                string d1 = (Convert.ToChar(Convert.ToByte(tCmd.Substring(tCmd.Length - 3, 2), 16))).ToString();
                                // This takes exactly seven value characters after the
                                // four-character "40OO" prefix, so the stored entry must be at
                                // least 11 characters long or Substring throws.
                                string d2 = tCmd.Substring(4, 7);
                                // This rebuilds a reply shaped like a live one: '!' + address in
                                // two hex digits + value, for example "!01+001.50". The parsing
                                // below can then treat offline and online replies the same way.
                                retHR = string.Format("{0}{1:X2}{2}", d1, io.netAddress, d2);
                                retVal = ERR_NONE;
                            }

                        }
                        // When the device is online, the live reply replaces the reconstructed one
                        // and its status replaces any ERR_COMMAND from the lookup.
                        if (!io.isOffline)
                        {
                            retVal = io.doDCONCmd(p, ref tRepeat, p.cmd, ref retHR, ref tresTime);
                        }
                        if (retVal == ERR_NONE)
                        {
                            p.responseTime = tresTime;
                            p.rec = retHR;
                            if (retHR.Length == 0 || retHR[0] != '!')
                            {
                                retVal = ERR_INCORRECT_RESPONSE;
                            }
                            else
                            {
                                offset = Convert.ToDouble(retHR.Substring(3));
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    // The lookup is repeated only to obtain the entry's index; the
                                    // command string it returns is replaced on the next lines.
                                    index = -1;
                                    type = "SENSOR_O2_OFFSET";
                                    tCmd = io.GetCmd(type, ref index);
                                    string tmd1 = retHR.Substring(3);
                                    // This writes the entry back in the same "40OO" + value + "21"
                                    // + final-character layout that the offline branch above
                                    // decodes. A later offline read then returns this value.
                                    tCmd = "40OO" + tmd1 + "21F";
                                    string strReceive = io.UpdateCmd(ref index, type, tCmd);
                                    retOffset = offset.ToString();
                                    // UpdateDescr records the offset as text under the same type
                                    // name, for example "1.5" for a parsed 1.5.
                                    io.UpdateDescr(ref io, type, retOffset);
                                }
                            }
                        }
                    }
                    break; ;
                case iEC5K.ModbusRTU_1_Slave:
                case iEC5K.ModbusRTU_2_Slave:
                case iEC5K.ModbusRTU_3_Slave:
                    ushort modeBus_CH = 0;
                    ushort mode_elmentNum = (ushort)RegisterLen.m_U16;
                    string val_TemperatureC = string.Empty;
                    // The read asks for a 16-bit element. If GetModbusCmd does not supply a
                    // register, register 448 is used, which every O2, CO2, CO, HCHO and H2S Modbus
                    // access here falls back to or uses directly.
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref mode_elmentNum, ref modeBus_CH))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        modeBus_CH = 448;
                    }
                    UInt16 ob = 0;
                    // modReadInt fills ob with the raw unsigned register value. offset is left
                    // unchanged unless the result is 0.
                    retVal = ModFun.modReadInt(io, ref p, mode_elmentNum, modeBus_CH, ref ob);
                    if (retVal == 0)
                    {
                        // The unsigned register is reinterpreted as a signed 16-bit value: 65526
                        // becomes -10 and 25 stays 25. No scaling is applied for O2.
                        offset = (Int16)ob;
                        retOffset = offset.ToString();
                        io.UpdateDescr(ref io, p.cmdName, retOffset);

                    }
                    break;
                default:
                    retVal = ERR_INADEQUATE_KEYS;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Writes the O2 offset. It mirrors the PM setter, but it has a single fixed mnemonic and
        /// uses different formatting arguments for the value.
        /// </summary>
        public static short SetO2Offset(CIO io, ref CmdDebug p, double offset)
        {
            short tRepeat = 0;
            short tresTime = 0;
            short retVal = 0;
            p.cmdType = 11;
            p.cmdName = "SENSOR_O2_OFFSET";
            switch (io.useProtocol)
            {

                case iEC5K.WET_400_485_2:
                case iEC5K.EC5K:
                    if (io.module.moduleType == MODULE_TYPE_DCON)
                    {
                        string retFw = string.Empty;
                        string strRcv = string.Empty;

                        if (io.module.moduleType == MODULE_TYPE_DCON)
                        {
                            // O2 is the only DCON offset in this group formatted with
                            // Double2Str(offset, 3, 2) instead of (5, 0). With address 0x01 and
                            // offset 1.5, the command is "@01OO+" followed by that formatted text.
                            if(offset >=0 ) retFw = string.Format("@{0:X2}OO+{1}", io.netAddress, Utility.Double2Str(offset,3,2));
                            else   retFw = string.Format("@{0:X2}OO{1}", io.netAddress, Utility.Double2Str(offset, 3, 2));
                        }

                        p.cmd = retFw;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int index = -1;
                            string newCmd = string.Empty;
                            // Removing "@" and the address leaves "OO..." as the stored command
                            // body.
                            newCmd = retFw.Substring(3);
                            string type1 = "SENSOR_O2_OFFSET";
                            // The "40" prefix comes from the hex code of '@'. A negative index
                            // returned by SetCmd becomes ERR_COMMAND.
                            io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(retFw[0])), type1, newCmd, ref strRcv);
                            if (index < 0)
                                retVal = ERR_COMMAND;
                            else
                                retVal = ERR_NONE;
                        }
                        // The online exchange overwrites both the list result and the offline
                        // reply.
                        if(!io.isOffline) {
                            retVal = io.doDCONCmd(p, ref tRepeat, p.cmd, ref strRcv, ref tresTime);
                        }
                        if (retVal == ERR_NONE)
                        {
                            p.responseTime = tresTime;
                            p.rec = strRcv;
                            // Only a reply that starts with '!' is accepted as success.
                            if (strRcv.Length == 0 || strRcv[0] != '!')
                            {
                                retVal = ERR_INCORRECT_RESPONSE;
                            }
                        }
                    }
                    break; ;
                case iEC5K.ModbusRTU_1_Slave:
                case iEC5K.ModbusRTU_2_Slave:
                case iEC5K.ModbusRTU_3_Slave:
                    ushort modeBus_CH = 0;
                    ushort mode_elmentNum = (ushort)RegisterLen.m_FLAOT;
                    string val_TemperatureC = string.Empty;
                    // The element count passed in is the float length, but only the register
                    // address is used by the write below. Register 448 is the fallback when the
                    // lookup fails.
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref mode_elmentNum, ref modeBus_CH))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        modeBus_CH = 448;
                    }
                    // The offset is truncated to a whole number, so 2.9 becomes 2. Any fractional
                    // part is lost on Modbus even though DCON sends two decimals.
                    retVal = ModFun.modWriteInt(io, ref p, modeBus_CH, (short)(offset));

                    if (retVal == 0)
                    {
                        retVal = ERR_NONE;
                    }
                    break;
                default:
                    retVal = ERR_INADEQUATE_KEYS;
                    break;
            }
            return retVal;
        }

        #endregion
        #region CO2
        /// <summary>
        /// Reads the CO2 offset. It uses the same DCON reconstruction and refresh steps as the O2
        /// getter, with the mnemonic "C2".
        /// </summary>
        public static short GetCO2Offset(CIO io, ref CmdDebug p, ref double offset)
        {
            short tRepeat = 0;
            short tresTime = 0;
            short retVal = ERR_NONE;
            int index = -1;
            string retOffset = string.Empty;
            string type = string.Empty;
            string tCmd = string.Empty;
            p.cmdType = 10;
            p.cmdName = "SENSOR_CO2_OFFSET";

            switch (io.useProtocol)
            {
                case iEC5K.WET_400_485_2:
                case iEC5K.EC5K:
                    if (io.module.moduleType == MODULE_TYPE_DCON)
                    {
                        string tp1 = string.Empty;
                        string retHR = string.Empty;
                        string tp2 = string.Empty;
                        if (io.module.moduleType == MODULE_TYPE_DCON)
                        {
                            // With address 0x0A the read command is "@0AC2".
                            tp1 = string.Format("@{0:X2}C2", io.netAddress);
                        }

                        p.cmd = tp1;
                        index = -1;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            type = "SENSOR_CO2_OFFSET";
                            // This looks up the stored CO2 entry; a missing entry sets
                            // ERR_COMMAND, which stands only while the device is offline.
                            tCmd = io.GetCmd(type, ref index);
                            if (tCmd == string.Empty || index < 0) retVal = ERR_COMMAND;
                            else
                            {
                                // The character two hex digits before the end of the entry becomes
                                // the reply's first character. Seven characters starting at
                                // position 4 become the value.
                                string d1 = (Convert.ToChar(Convert.ToByte(tCmd.Substring(tCmd.Length - 3, 2), 16))).ToString();
                                string d2 = tCmd.Substring(4, 7);
                                retHR = string.Format("{0}{1:X2}{2}", d1, io.netAddress, d2);
                                retVal = ERR_NONE;
                            }

                        }
                        if (!io.isOffline)
                        {
                            retVal = io.doDCONCmd(p, ref tRepeat, p.cmd, ref retHR, ref tresTime);
                        }
                        if (retVal == ERR_NONE)
                        {
                            p.responseTime = tresTime;
                            p.rec = retHR;
                            // A reply of "!0A+00050" passes this check; a reply that is empty or
                            // starts with any other character fails it.
                            if (retHR.Length == 0 || retHR[0] != '!')
                            {
                                retVal = ERR_INCORRECT_RESPONSE;
                            }
                            else
                            {
                                // For "!0A+00050", Substring(3) is "+00050", which parses to 50.
                                offset = Convert.ToDouble(retHR.Substring(3));
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    index = -1;
                                    type = "SENSOR_CO2_OFFSET";
                                    tCmd = io.GetCmd(type, ref index);

                                    string tmd1 = retHR.Substring(3);
                                    // The refreshed entry for a parsed "+00050" is
                                    // "40C2+0000521F". Its first four characters and the two hex
                                    // digits before the last character are what the offline branch
                                    // expects.
                                    tCmd = "40C2" + tmd1 + "21F";
                                    string strReceive = io.UpdateCmd(ref index, type, tCmd);
                                    retOffset = offset.ToString();
                                    io.UpdateDescr(ref io, type, retOffset);
                                }
                                
                            }
                        }
                    }
                    break; ;
                case iEC5K.ModbusRTU_1_Slave:
                case iEC5K.ModbusRTU_2_Slave:
                case iEC5K.ModbusRTU_3_Slave:
                    ushort modeBus_CH = 0;
                    ushort mode_elmentNum = (ushort)RegisterLen.m_U16;
                    string val_TemperatureC = string.Empty;
                    // If the lookup fails, the read falls back to register 448 with a 16-bit
                    // element count.
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref mode_elmentNum, ref modeBus_CH))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        modeBus_CH = 448;
                    }
                    UInt16 ob = 0;
                    retVal = ModFun.modReadInt(io, ref p, mode_elmentNum, modeBus_CH, ref ob);
                    if (retVal == 0)
                    {
                        // The raw register is reinterpreted as signed: 0xFFCE (65486) gives -50.
                        offset = (Int16)ob;
                        retOffset = offset.ToString();
                        io.UpdateDescr(ref io, p.cmdName, retOffset);

                    }
                    break;
                default:
                    retVal = ERR_INADEQUATE_KEYS;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Writes the CO2 offset over DCON with the mnemonic "C2", or as a truncated integer over
        /// Modbus.
        /// </summary>
        public static short SetCO2Offset(CIO io, ref CmdDebug p, double offset)
        {
            short tRepeat = 0;
            short tresTime = 0;
            short retVal = 0;
            p.cmdType = 11;
            p.cmdName = "SENSOR_CO2_OFFSET";

            switch (io.useProtocol)
            {

                case iEC5K.WET_400_485_2:
                case iEC5K.EC5K:
                    if (io.module.moduleType == MODULE_TYPE_DCON)
                    {
                        string retFw = string.Empty;
                        string strRcv = string.Empty;

                        if (io.module.moduleType == MODULE_TYPE_DCON)
                        {
                            // For address 0x01 and offset -20, no '+' is added and the command is
                            // "@01C2" followed by Double2Str(-20, 5, 0).
                            if (offset >= 0) retFw = string.Format("@{0:X2}C2+{1}", io.netAddress, Utility.Double2Str(offset, 5, 0));
                            else  retFw = string.Format("@{0:X2}C2{1}", io.netAddress, Utility.Double2Str(offset, 5, 0));
                        }

                        p.cmd = retFw;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int index = -1;
                            string newCmd = string.Empty;
                            // The stored body is "C2..." without '@' and the address.
                            newCmd = retFw.Substring(3);
                            string type1 = "SENSOR_CO2_OFFSET";
                            // SetCmd can also fill strRcv, which is the reply examined when the
                            // device is offline.
                            io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(retFw[0])), type1, newCmd, ref strRcv);
                            if (index < 0)
                                retVal = ERR_COMMAND;
                            else
                                retVal = ERR_NONE;
                        }
                        if(!io.isOffline) {
                            retVal = io.doDCONCmd(p, ref tRepeat, p.cmd, ref strRcv, ref tresTime);
                        }
                        if (retVal == ERR_NONE)
                        {
                            p.responseTime = tresTime;
                            p.rec = strRcv;
                            // A non-'!' reply becomes ERR_INCORRECT_RESPONSE only after the
                            // transport itself reported success.
                            if (strRcv.Length == 0 || strRcv[0] != '!')
                            {
                                retVal = ERR_INCORRECT_RESPONSE;
                            }
                        }
                    }
                    break; ;
                case iEC5K.ModbusRTU_1_Slave:
                case iEC5K.ModbusRTU_2_Slave:
                case iEC5K.ModbusRTU_3_Slave:
                    ushort modeBus_CH = 0;
                    ushort mode_elmentNum = (ushort)RegisterLen.m_FLAOT;
                    string val_TemperatureC = string.Empty;
                    // When GetModbusCmd cannot supply a register, the failure is logged under the
                    // module ID and register 448 is written instead.
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref mode_elmentNum, ref modeBus_CH))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        modeBus_CH = 448;
                    }
                    // The double is cast straight to short, so 20.99 is written as 20.
                    retVal = ModFun.modWriteInt(io, ref p, modeBus_CH, (short)(offset));

                    if (retVal == 0)
                    {
                        retVal = ERR_NONE;
                    }
                    break;
                default:
                    retVal = ERR_INADEQUATE_KEYS;
                    break;
            }
            return retVal;
        }
        #endregion
        #region CO
        /// <summary>
        /// Reads the CO offset. It follows the same steps as the other DCON getters, using the
        /// mnemonic "CO".
        /// </summary>
        public static short GetCOOffset(CIO io, ref CmdDebug p, ref double offset)
        {
            short tRepeat = 0;
            short tresTime = 0;
            short retVal = ERR_NONE;
            int index = -1;
            string retOffset = string.Empty;
            string type = string.Empty;
            string tCmd = string.Empty;
            p.cmdType = 10;
            p.cmdName = "SENSOR_CO_OFFSET";

            switch (io.useProtocol)
            {
                case iEC5K.WET_400_485_2:
                case iEC5K.EC5K:
                    if (io.module.moduleType == MODULE_TYPE_DCON)
                    {
                        string tp1 = string.Empty;
                        string retHR = string.Empty;
                        string tp2 = string.Empty;
                        if (io.module.moduleType == MODULE_TYPE_DCON)
                        {
                            // For address 0x02 the read command is "@02CO".
                            tp1 = string.Format("@{0:X2}CO", io.netAddress);
                        }

                        p.cmd = tp1;
                        index = -1;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            type = "SENSOR_CO_OFFSET";
                            tCmd = io.GetCmd(type, ref index);
                            // The offline entry must exist and have a valid index; otherwise
                            // retVal is ERR_COMMAND and, while offline, the method ends without a
                            // value.
                            if (tCmd == string.Empty || index < 0) retVal = ERR_COMMAND;
                            else
                            {
                                // This decodes the leading reply character from the entry's hex
                                // pair and copies seven value characters, matching the layout
                                // written back below.
                                string d1 = (Convert.ToChar(Convert.ToByte(tCmd.Substring(tCmd.Length - 3, 2), 16))).ToString();
                                string d2 = tCmd.Substring(4, 7);
                                retHR = string.Format("{0}{1:X2}{2}", d1, io.netAddress, d2);
                                retVal = ERR_NONE;
                            }

                        }
                        if (!io.isOffline)
                        {
                            retVal = io.doDCONCmd(p, ref tRepeat, p.cmd, ref retHR, ref tresTime);
                        }
                        if (retVal == ERR_NONE)
                        {
                            p.responseTime = tresTime;
                            p.rec = retHR;
                            if (retHR.Length == 0 || retHR[0] != '!')
                            {
                                retVal = ERR_INCORRECT_RESPONSE;
                            }
                            else
                            {
                                // The number after '!' and the two address digits becomes the
                                // offset, for example "!02-00003" gives -3.
                                offset = Convert.ToDouble(retHR.Substring(3));
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    index = -1;
                                    type = "SENSOR_CO_OFFSET";
                                    tCmd = io.GetCmd(type, ref index);

                                    string tmd1 = retHR.Substring(3);
                                    // The entry is rewritten as "40CO" + value + "21" + final
                                    // character, so offline reads return this latest value.
                                    tCmd = "40CO" + tmd1 + "21F";
                                    string strReceive = io.UpdateCmd(ref index, type, tCmd);
                                    retOffset = offset.ToString();
                                    io.UpdateDescr(ref io, type, retOffset);
                                }
                            }
                        }
                    }
                    break; ;
                case iEC5K.ModbusRTU_1_Slave:
                case iEC5K.ModbusRTU_2_Slave:
                case iEC5K.ModbusRTU_3_Slave:
                    ushort modeBus_CH = 0;
                    ushort mode_elmentNum = (ushort)RegisterLen.m_U16;
                    string val_TemperatureC = string.Empty;
                    // The lookup may replace the register; if it fails, register 448 is read.
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref mode_elmentNum, ref modeBus_CH))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        modeBus_CH = 448;
                    }
                    UInt16 ob = 0;
                    retVal = ModFun.modReadInt(io, ref p, mode_elmentNum, modeBus_CH, ref ob);
                    if (retVal == 0)
                    {
                        // A register value of 3 gives 3, and 65533 gives -3.
                        offset = (Int16)ob;
                        retOffset = offset.ToString();
                        io.UpdateDescr(ref io, p.cmdName, retOffset);

                    }
                    break;
                default:
                    retVal = ERR_INADEQUATE_KEYS;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Writes the CO offset; the DCON command is "@" + address + "CO" + signed value.
        /// </summary>
        public static short SetCOOffset(CIO io, ref CmdDebug p, double offset)
        {
            short tRepeat = 0;
            short tresTime = 0;
            short retVal = 0;
            p.cmdType = 11;
            p.cmdName = "SENSOR_CO_OFFSET";

            switch (io.useProtocol)
            {

                case iEC5K.WET_400_485_2:
                case iEC5K.EC5K:
                    if (io.module.moduleType == MODULE_TYPE_DCON)
                    {
                        string retFw = string.Empty;
                        string strRcv = string.Empty;

                        if (io.module.moduleType == MODULE_TYPE_DCON)
                        {
                            // With offset 0, the '+' branch applies, so zero is sent as "+"
                            // followed by the formatted zero.
                            if (offset >= 0) retFw = string.Format("@{0:X2}CO+{1}", io.netAddress, Utility.Double2Str(offset, 5, 0));
                            else  retFw = string.Format("@{0:X2}CO{1}", io.netAddress, Utility.Double2Str(offset, 5, 0));
                        }

                        p.cmd = retFw;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int index = -1;
                            string newCmd = string.Empty;
                            newCmd = retFw.Substring(3);
                            string type1 = "SENSOR_CO_OFFSET";
                            // The stored CO command gets the "40" prefix taken from '@' and the
                            // type name "SENSOR_CO_OFFSET".
                            io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(retFw[0])), type1, newCmd, ref strRcv);
                            if (index < 0)
                                retVal = ERR_COMMAND;
                            else
                                retVal = ERR_NONE;
                        }
                        // While offline, success depends only on SetCmd and the reply it supplied.
                        if(!io.isOffline) {
                            retVal = io.doDCONCmd(p, ref tRepeat, p.cmd, ref strRcv, ref tresTime);
                        }
                        if (retVal == ERR_NONE)
                        {
                            p.responseTime = tresTime;
                            p.rec = strRcv;
                            if (strRcv.Length == 0 || strRcv[0] != '!')
                            {
                                retVal = ERR_INCORRECT_RESPONSE;
                            }
                        }
                    }
                    break; ;
                case iEC5K.ModbusRTU_1_Slave:
                case iEC5K.ModbusRTU_2_Slave:
                case iEC5K.ModbusRTU_3_Slave:
                    ushort modeBus_CH = 0;
                    ushort mode_elmentNum = (ushort)RegisterLen.m_FLAOT;
                    string val_TemperatureC = string.Empty;
                    // The fallback register on lookup failure is 448.
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref mode_elmentNum, ref modeBus_CH))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        modeBus_CH = 448;
                    }
                    // This truncates toward zero, so -7.8 is written as -7.
                    retVal = ModFun.modWriteInt(io, ref p, modeBus_CH, (short)(offset));

                    if (retVal == 0)
                    {
                        retVal = ERR_NONE;
                    }
                    break;
                default:
                    retVal = ERR_INADEQUATE_KEYS;
                    break;
            }
            return retVal;
        }

        #endregion
        #region DL
        /// <summary>
        /// Reads the light-sensor offset. DCON works like the other getters, using the mnemonic
        /// "LO". On Modbus the register is chosen from the module ID instead of GetModbusCmd.
        /// </summary>
        public static short GetDL_LuxOffset(CIO io, ref CmdDebug p, ref double offset)
        {
            short tRepeat = 0;
            short tresTime = 0;
            short retVal = ERR_NONE;
            int index = -1;
            string retOffset = string.Empty;
            string type = string.Empty;
            string tCmd = string.Empty;
            p.cmdType = 10;
            p.cmdName = "SENSOR_LUX_OFFSET";

            switch (io.useProtocol)
            {
                case iEC5K.WET_400_485_2:
                case iEC5K.EC5K:
                    if (io.module.moduleType == MODULE_TYPE_DCON)
                    {
                        string tp1 = string.Empty;
                        string retHR = string.Empty;
                        string tp2 = string.Empty;
                        if (io.module.moduleType == MODULE_TYPE_DCON)
                        {
                            // For address 0x01 the read command is "@01LO".
                            tp1 = string.Format("@{0:X2}LO", io.netAddress);
                        }

                        p.cmd = tp1;
                        index = -1;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            type = "SENSOR_LUX_OFFSET";
                            tCmd = io.GetCmd(type, ref index);
                            // If there is no stored entry, the result is ERR_COMMAND while
                            // offline.
                            if (tCmd == string.Empty || index < 0) retVal = ERR_COMMAND;
                            else
                            {
                                // The entry's hex pair before the final character becomes the
                                // reply's first character; the value is the seven characters after
                                // "40LO".
                                string d1 = (Convert.ToChar(Convert.ToByte(tCmd.Substring(tCmd.Length - 3, 2), 16))).ToString();
                                string d2 = tCmd.Substring(4, 7);
                                retHR = string.Format("{0}{1:X2}{2}", d1, io.netAddress, d2);
                                retVal = ERR_NONE;
                            }

                        }
                        if (!io.isOffline)
                        {
                            retVal = io.doDCONCmd(p, ref tRepeat, p.cmd, ref retHR, ref tresTime);
                        }
                        if (retVal == ERR_NONE)
                        {
                            p.responseTime = tresTime;
                            p.rec = retHR;
                            if (retHR.Length == 0 || retHR[0] != '!')
                            {
                                retVal = ERR_INCORRECT_RESPONSE;
                            }
                            else
                            {
                                // The text after '!' and the address is parsed as the offset. A
                                // reply of "!01+000042" gives 42.
                                offset = Convert.ToDouble(retHR.Substring(3));
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    index = -1;
                                    type = "SENSOR_LUX_OFFSET";
                                    tCmd = io.GetCmd(type, ref index);

                                    string tmd1 = retHR.Substring(3);
                                    // The entry is refreshed as "40LO" + value + "21" + final
                                    // character.
                                    tCmd = "40LO" + tmd1 + "21F";
                                    string strReceive = io.UpdateCmd(ref index, type, tCmd);
                                    retOffset = offset.ToString();
                                    io.UpdateDescr(ref io, type, retOffset);
                                }

                            }
                        }
                    }
                    break; ;
                case iEC5K.ModbusRTU_1_Slave:
                case iEC5K.ModbusRTU_2_Slave:
                case iEC5K.ModbusRTU_3_Slave:
                    // Register 453 is the default for any module ID that matches none of the
                    // checks below.
                    ushort modeBus_CH = 453;
                    ushort mode_elmentNum = (ushort)RegisterLen.m_U16;
                    string val_TemperatureC = string.Empty;
                    // IndexOf finds the text anywhere in the module ID. "DL110" and "iSN201" keep
                    // 453, and "DL120" switches to 448; the first check wins if more than one
                    // matches.
                    if (io.module.ID.IndexOf("DL110") >= 0 || io.module.ID.IndexOf("iSN201") >= 0) modeBus_CH = 453;
                    else if (io.module.ID.IndexOf("DL120") >= 0) modeBus_CH = 448;
                    UInt16 ob = 0;
                    // The read uses the 16-bit element count and the register chosen above.
                    retVal = ModFun.modReadInt(io, ref p, mode_elmentNum, modeBus_CH, ref ob);
                    if (retVal == 0)
                    {
                        // The raw value is reinterpreted as signed with no scaling, so 65535 gives
                        // -1.
                        offset = (Int16)ob;
                        retOffset = offset.ToString();
                        io.UpdateDescr(ref io, p.cmdName, retOffset);
                    }
                    break;
                default:
                    retVal = ERR_INADEQUATE_KEYS;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Writes the light-sensor offset. The DCON value is formatted with a six-digit numeric
        /// pattern instead of Double2Str, and the Modbus register is chosen from the module ID.
        /// </summary>
        public static short SetDL_LuxOffset(CIO io, ref CmdDebug p, double offset)
        {
            short tRepeat = 0;
            short tresTime = 0;
            short retVal = 0;
            p.cmdType = 11;
            p.cmdName = "SENSOR_LUX_OFFSET";

            switch (io.useProtocol)
            {

                case iEC5K.WET_400_485_2:
                case iEC5K.EC5K:
                    if (io.module.moduleType == MODULE_TYPE_DCON)
                    {
                        string retFw = string.Empty;
                        string strRcv = string.Empty;

                        if (io.module.moduleType == MODULE_TYPE_DCON)
                        {
                            // The "000000" pattern rounds the double to a whole number and pads it
                            // to six digits. For address 0x01 and offset 42, the command is
                            // "@01LO+000042".
                            if (offset >= 0) retFw = string.Format("@{0:X2}LO+{1:000000}", io.netAddress, offset);
                            else  retFw = string.Format("@{0:X2}LO{1:000000}", io.netAddress, offset);
                        }

                        p.cmd = retFw;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int index = -1;
                            string newCmd = string.Empty;
                            // The stored body starts at "LO", after '@' and the address.
                            newCmd = retFw.Substring(3);
                            string type1 = "SENSOR_LUX_OFFSET";
                            // The type name "SENSOR_LUX_OFFSET" is what the getter uses to find
                            // and refresh this entry.
                            io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(retFw[0])), type1, newCmd, ref strRcv);
                            if (index < 0)
                                retVal = ERR_COMMAND;
                            else
                                retVal = ERR_NONE;
                        }
                        if(!io.isOffline) {
                            retVal = io.doDCONCmd(p, ref tRepeat, p.cmd, ref strRcv, ref tresTime);
                        }
                        if (retVal == ERR_NONE)
                        {
                            p.responseTime = tresTime;
                            p.rec = strRcv;
                            if (strRcv.Length == 0 || strRcv[0] != '!')
                            {
                                retVal = ERR_INCORRECT_RESPONSE;
                            }
                        }
                    }
                    break; ;
                case iEC5K.ModbusRTU_1_Slave:
                case iEC5K.ModbusRTU_2_Slave:
                case iEC5K.ModbusRTU_3_Slave:
                    ushort modeBus_CH = 453;
                    ushort mode_elmentNum = (ushort)RegisterLen.m_FLAOT;
                    ushort[] value_DataC = new ushort[1];
                    string val_TemperatureC = string.Empty;
                    // This uses the same module-ID rule as the getter: 453 for DL110, iSN201 or an
                    // unmatched ID, and 448 for DL120.
                    if (io.module.ID.IndexOf("DL110") >= 0 || io.module.ID.IndexOf("iSN201") >= 0) modeBus_CH = 453;
                    else if (io.module.ID.IndexOf("DL120") >= 0) modeBus_CH = 448;
                    mode_elmentNum = (ushort)RegisterLen.m_FLAOT;
                    // The Modbus value is truncated rather than rounded, so 42.9 is written as 42,
                    // while DCON would send 43.
                    retVal = ModFun.modWriteInt(io, ref p, modeBus_CH, (short)(offset));

                    if (retVal == 0)
                    {
                        retVal = ERR_NONE;
                    }
                    break;
                default:
                    retVal = ERR_INADEQUATE_KEYS;
                    break;
            }
            return retVal;
        }
        #endregion
        #region HCHO
        /// <summary>
        /// Writes the HCHO offset. DCON uses the mnemonic "H2"; Modbus always writes register 448,
        /// scaled by 100, without consulting GetModbusCmd.
        /// </summary>
        public static short Set_HCHO_Offset(CIO io, ref CmdDebug p, double offset)
        {
            short tRepeat = 0;
            short tresTime = 0;
            short retVal = 0;
            p.cmdType = 11;
            p.cmdName = "SENSOR_HCHO_OFFSET";
            switch (io.useProtocol)
            {

                case iEC5K.WET_400_485_2:
                case iEC5K.EC5K:
                    if (io.module.moduleType == MODULE_TYPE_DCON)
                    {
                        string retFw = string.Empty;
                        string strRcv = string.Empty;

                        if (io.module.moduleType == MODULE_TYPE_DCON)
                        {
                            // For address 0x01 and offset 0.25, the command is "@01H2+" followed
                            // by Double2Str(0.25, 5, 0).
                            if (offset >= 0) retFw = string.Format("@{0:X2}H2+{1}", io.netAddress, Utility.Double2Str(offset, 5, 0));
                            else  retFw = string.Format("@{0:X2}H2{1}", io.netAddress, Utility.Double2Str(offset, 5, 0));
                        }

                        p.cmd = retFw;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int index = -1;
                            string newCmd = string.Empty;
                            newCmd = retFw.Substring(3);
                            string type1 = "SENSOR_HCHO_OFFSET";
                            // The stored command gets the "40" prefix and the type name
                            // "SENSOR_HCHO_OFFSET".
                            io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(retFw[0])), type1, newCmd, ref strRcv);
                            if (index < 0)
                                retVal = ERR_COMMAND;
                            else
                                retVal = ERR_NONE;
                        }
                        // Online, the real reply decides the result; offline, the reply from
                        // SetCmd does.
                        if(!io.isOffline) {
                            retVal = io.doDCONCmd(p, ref tRepeat, p.cmd, ref strRcv, ref tresTime);
                        }
                        if (retVal == ERR_NONE)
                        {
                            p.responseTime = tresTime;
                            p.rec = strRcv;
                            if (strRcv.Length == 0 || strRcv[0] != '!')
                            {
                                retVal = ERR_INCORRECT_RESPONSE;
                            }
                        }
                    }
                    break; ;
                case iEC5K.ModbusRTU_1_Slave:
                case iEC5K.ModbusRTU_2_Slave:
                case iEC5K.ModbusRTU_3_Slave:
                    ushort modeBus_CH = 0;
                    ushort mode_elmentNum = (ushort)RegisterLen.m_FLAOT;
                    string val_TemperatureC = string.Empty;
                    // This register is fixed, with no lookup and no "not supported" log.
                    modeBus_CH = 448;
                    // The product is rounded to the nearest hundredth. For
                    // example, 0.259 is written as 26.
                    retVal = ModFun.modWriteInt(io, ref p, modeBus_CH, (short)Math.Round(offset * 100));

                    // retVal is passed through from modWriteInt unchanged unless it was 0.
                    if (retVal == 0)
                    {
                        retVal = ERR_NONE;
                    }
                    break;
                default:
                    retVal = ERR_INADEQUATE_KEYS;
                    break;
            }
            return retVal;
        }
        /// <summary>
        /// Reads the HCHO offset. DCON returns the value as the device formats it; Modbus divides
        /// the signed register by 100.
        /// </summary>
        public static short Get_HCHO_Offset(CIO io, ref CmdDebug p, ref double offset)
        {
            short tRepeat = 0;
            short tresTime = 0;
            short retVal = ERR_NONE;
            int index = -1;
            string retOffset = string.Empty;
            string type = string.Empty;
            string tCmd = string.Empty;
            p.cmdType = 10;
            p.cmdName = "SENSOR_HCHO_OFFSET";

            switch (io.useProtocol)
            {
                case iEC5K.WET_400_485_2:
                case iEC5K.EC5K:
                    if (io.module.moduleType == MODULE_TYPE_DCON)
                    {
                        string tp1 = string.Empty;
                        string retHR = string.Empty;
                        string tp2 = string.Empty;
                        if (io.module.moduleType == MODULE_TYPE_DCON)
                        {
                            // For address 0x01 the read command is "@01H2".
                            tp1 = string.Format("@{0:X2}H2", io.netAddress);
                        }

                        p.cmd = tp1;
                        index = -1;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            type = "SENSOR_HCHO_OFFSET";
                            tCmd = io.GetCmd(type, ref index);
                            // An absent stored entry yields ERR_COMMAND while offline.
                            if (tCmd == string.Empty || index < 0) retVal = ERR_COMMAND;
                            else
                            {
                                // The offline reply is rebuilt from the entry: the decoded leading
                                // character, the two hex address digits, and seven value
                                // characters.
                                string d1 = (Convert.ToChar(Convert.ToByte(tCmd.Substring(tCmd.Length - 3, 2), 16))).ToString();
                                string d2 = tCmd.Substring(4, 7);
                                retHR = string.Format("{0}{1:X2}{2}", d1, io.netAddress, d2);
                                retVal = ERR_NONE;
                            }

                        }
                        if (!io.isOffline)
                        {
                            retVal = io.doDCONCmd(p, ref tRepeat, p.cmd, ref retHR, ref tresTime);
                        }
                        if (retVal == ERR_NONE)
                        {
                            p.responseTime = tresTime;
                            p.rec = retHR;
                            if (retHR.Length == 0 || retHR[0] != '!')
                            {
                                retVal = ERR_INCORRECT_RESPONSE;
                            }
                            else
                            {
                                // The DCON value is parsed as written, with no division by 100,
                                // unlike the Modbus branch.
                                offset = Convert.ToDouble(retHR.Substring(3));
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    index = -1;
                                    type = "SENSOR_HCHO_OFFSET";
                                    tCmd = io.GetCmd(type, ref index);

                                    string tmd1 = retHR.Substring(3);
                                    // The refreshed entry keeps the "40H2" prefix and the "21" +
                                    // final-character suffix that the offline decoding relies on.
                                    tCmd = "40H2" + tmd1 + "21F";
                                    string strReceive = io.UpdateCmd(ref index, type, tCmd);
                                    retOffset = offset.ToString();
                                    io.UpdateDescr(ref io, type, retOffset);
                                }
                                
                            }
                        }
                    }
                    break; ;
                case iEC5K.ModbusRTU_1_Slave:
                case iEC5K.ModbusRTU_2_Slave:
                case iEC5K.ModbusRTU_3_Slave:
                    ushort modeBus_CH = 0;
                    ushort mode_elmentNum = (ushort)RegisterLen.m_U16;
                    string val_TemperatureC = string.Empty;
                    // This register is fixed, so a module without register 448 fails in modReadInt
                    // rather than being logged as unsupported.
                    modeBus_CH = 448;
                    UInt16 ob = 0;
                    retVal = ModFun.modReadInt(io, ref p, mode_elmentNum, modeBus_CH, ref ob);
                    if (retVal == 0)
                    {
                        // The signed value is scaled by 1/100: 26 gives 0.26, and 65526 gives -10,
                        // which becomes -0.1.
                        offset = (Int16)ob / 100.0;
                        retOffset = offset.ToString();
                        io.UpdateDescr(ref io, p.cmdName, retOffset);

                    }
                    break;
                default:
                    retVal = ERR_INADEQUATE_KEYS;
                    break;
            }
            return retVal;
        }
        #endregion
        #region H2S
        /// <summary>
        /// Writes the H2S offset. DCON uses the mnemonic "SO"; Modbus writes register 448 in
        /// hundredths.
        /// </summary>
        public static short Set_H2S_Offset(CIO io, ref CmdDebug p, double offset)
        {
            short tRepeat = 0;
            short tresTime = 0;
            short retVal = 0;
            p.cmdType = 11;
            p.cmdName = "SENSOR_H2S_OFFSET";
            switch (io.useProtocol)
            {

                case iEC5K.WET_400_485_2:
                case iEC5K.EC5K:
                    if (io.module.moduleType == MODULE_TYPE_DCON)
                    {
                        string retFw = string.Empty;
                        string strRcv = string.Empty;

                        if (io.module.moduleType == MODULE_TYPE_DCON)
                        {
                            // For address 0x01 and offset 1.5, the command is "@01SO+" followed by
                            // Double2Str(1.5, 5, 0).
                            if (offset >= 0) retFw = string.Format("@{0:X2}SO+{1}", io.netAddress, Utility.Double2Str(offset, 5, 0));
                            else  retFw = string.Format("@{0:X2}SO{1}", io.netAddress, Utility.Double2Str(offset, 5, 0));
                        }

                        p.cmd = retFw;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int index = -1;
                            string newCmd = string.Empty;
                            // The stored body begins at "SO".
                            newCmd = retFw.Substring(3);
                            string type1 = "SENSOR_H2S_OFFSET";
                            // A negative index means SetCmd could not store the entry, which gives
                            // ERR_COMMAND.
                            io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(retFw[0])), type1, newCmd, ref strRcv);
                            if (index < 0)
                                retVal = ERR_COMMAND;
                            else
                                retVal = ERR_NONE;
                        }
                        if(!io.isOffline) {
                            retVal = io.doDCONCmd(p, ref tRepeat, p.cmd, ref strRcv, ref tresTime);
                        }
                        if (retVal == ERR_NONE)
                        {
                            p.responseTime = tresTime;
                            p.rec = strRcv;
                            // An empty or non-'!' reply is reported as ERR_INCORRECT_RESPONSE.
                            if (strRcv.Length == 0 || strRcv[0] != '!')
                            {
                                retVal = ERR_INCORRECT_RESPONSE;
                            }
                        }
                    }
                    break; ;
                case iEC5K.ModbusRTU_1_Slave:
                case iEC5K.ModbusRTU_2_Slave:
                case iEC5K.ModbusRTU_3_Slave:
                    ushort modeBus_CH = 0;
                    ushort mode_elmentNum = (ushort)RegisterLen.m_FLAOT;
                    string val_TemperatureC = string.Empty;
                    // The register is fixed with no lookup.
                    modeBus_CH = 448;
                    // This is rounded to hundredths, so 1.239 is written as 124. The value must
                    // stay within about ±327.67.
                    retVal = ModFun.modWriteInt(io, ref p, modeBus_CH, (short)Math.Round(offset * 100));

                    // Only a zero result from modWriteInt is mapped to ERR_NONE; any other code is
                    // returned as is.
                    if (retVal == 0)
                    {
                        retVal = ERR_NONE;
                    }
                    break;
                default:
                    retVal = ERR_INADEQUATE_KEYS;
                    break;
            }
            return retVal;
        }
        /// <summary>
        /// Reads the H2S offset. It mirrors the HCHO getter, with the mnemonic "SO" and the same
        /// hundredths scaling on Modbus.
        /// </summary>
        public static short Get_H2S_Offset(CIO io, ref CmdDebug p, ref double offset)
        {
            short tRepeat = 0;
            short tresTime = 0;
            short retVal = ERR_NONE;
            int index = -1;
            string retOffset = string.Empty;
            string type = string.Empty;
            string tCmd = string.Empty;
            p.cmdType = 10;
            p.cmdName = "SENSOR_H2S_OFFSET";

            switch (io.useProtocol)
            {
                case iEC5K.WET_400_485_2:
                case iEC5K.EC5K:
                    if (io.module.moduleType == MODULE_TYPE_DCON)
                    {
                        string tp1 = string.Empty;
                        string retHR = string.Empty;
                        string tp2 = string.Empty;
                        if (io.module.moduleType == MODULE_TYPE_DCON)
                        {
                            // For address 0x01 the read command is "@01SO".
                            tp1 = string.Format("@{0:X2}SO", io.netAddress);
                        }

                        p.cmd = tp1;
                        index = -1;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            type = "SENSOR_H2S_OFFSET";
                            tCmd = io.GetCmd(type, ref index);
                            // A missing entry gives ERR_COMMAND, and the value is not decoded
                            // while offline.
                            if (tCmd == string.Empty || index < 0) retVal = ERR_COMMAND;
                            else
                            {
                                // The '!' character and the seven value characters are taken from
                                // fixed positions in the stored "40SO..." entry.
                                string d1 = (Convert.ToChar(Convert.ToByte(tCmd.Substring(tCmd.Length - 3, 2), 16))).ToString();
                                string d2 = tCmd.Substring(4, 7);
                                retHR = string.Format("{0}{1:X2}{2}", d1, io.netAddress, d2);
                                retVal = ERR_NONE;
                            }

                        }
                        if (!io.isOffline)
                        {
                            retVal = io.doDCONCmd(p, ref tRepeat, p.cmd, ref retHR, ref tresTime);
                        }
                        if (retVal == ERR_NONE)
                        {
                            p.responseTime = tresTime;
                            p.rec = retHR;
                            if (retHR.Length == 0 || retHR[0] != '!')
                            {
                                retVal = ERR_INCORRECT_RESPONSE;
                            }
                            else
                            {
                                // A reply of "!01+01.24" gives 1.24. The DCON text is not
                                // rescaled.
                                offset = Convert.ToDouble(retHR.Substring(3));
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    index = -1;
                                    type = "SENSOR_H2S_OFFSET";
                                    tCmd = io.GetCmd(type, ref index);

                                    string tmd1 = retHR.Substring(3);
                                    // This rewrites the entry so that the next offline read
                                    // returns this reply's value.
                                    tCmd = "40SO" + tmd1 + "21F";
                                    string strReceive = io.UpdateCmd(ref index, type, tCmd);
                                    retOffset = offset.ToString();
                                    io.UpdateDescr(ref io, type, retOffset);
                                }
                            }
                        }
                    }
                    break; ;
                case iEC5K.ModbusRTU_1_Slave:
                case iEC5K.ModbusRTU_2_Slave:
                case iEC5K.ModbusRTU_3_Slave:
                    ushort modeBus_CH = 0;
                    ushort mode_elmentNum = (ushort)RegisterLen.m_U16;
                    string val_TemperatureC = string.Empty;
                    // This register is fixed for every H2S module on Modbus.
                    modeBus_CH = 448;
                    UInt16 ob = 0;
                    retVal = ModFun.modReadInt(io, ref p, mode_elmentNum, modeBus_CH, ref ob);
                    if (retVal == 0)
                    {
                        // The register is read as signed and divided by 100, so 124 gives 1.24.
                        // This matches the setter, which writes Math.Round(offset * 100).
                        offset = (Int16)ob / 100.0;
                        retOffset = offset.ToString();
                        io.UpdateDescr(ref io, p.cmdName, retOffset);

                    }
                    break;
                default:
                    retVal = ERR_INADEQUATE_KEYS;
                    break;
            }
            return retVal;
        }
        #endregion

    }
}
