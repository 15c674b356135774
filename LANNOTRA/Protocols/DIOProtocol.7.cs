/*
 * Reads and writes digital-input alarm settings, DO PWM mode, DI filter width and DI period
 * timeout on a module through io. io.useProtocol picks either an ASCII command path or a Modbus
 * path, and any other protocol value returns Enum.Err.NspProtocolFormat. ASCII paths build a
 * request only for MicroDIO modules, send it with io.doDCONCmd, and accept a reply only if it
 * starts with '!'. When io.hasOfflineCmdList is set and the module is not remote8K, setters save
 * the command text under a key and getters rebuild a reply from that saved entry, so an offline io
 * answers from the list; a good live read writes its value back under the same key. Modbus paths
 * look up address and function per command name with ModbusTool.GetModbusCmd, fall back to
 * built-in defaults when the lookup fails, and then call the ModFun read or write helpers.
 */
using System;

namespace LANNOTRA
{
    public static partial class DIOProtocol
    {
        #region "DI通道警報設定狀態" DI_CHANNELS_ALARM_CONFIG
		public static short GetDIChAlarmConig(CIO io, ref CmdDebug p, ref uint val, byte[] bitArr) {
            short r = 0, rl = 0, rs = 0;
            int iIndex = -1;
            string sDescr = string.Empty, strRead = string.Empty, strCmdName = string.Empty;

            // p is stamped before the switch, so the call carries its type and name even when the
            // protocol is rejected.
            p.cmdType = (int)Enum.Protocol.GetConfig;
            p.cmdName = "DI_CHANNELS_ALARM_CONFIG";

            switch (io.useProtocol) {
                // A protocol value of -1 takes the same path as ASCII.
                case (-1):
                case (int)Enum.Protocol.Ascii: {
						string request = string.Empty, rec = string.Empty;
						if (io.module.moduleType == (int)Enum.Module.MicroDIO) {
                            request = string.Format("@{0:X2}AD", io.netAddress);
                        }
                        p.cmd = request;
						iIndex = -1;
						// With an offline list, the saved "DI_CHALARM" entry is turned into a
						// reply shaped like the device's. The parsing below then runs unchanged
						// whether the value came from the list or from the wire.
						if (io.hasOfflineCmdList && !io.module.remote8K) {
                            strCmdName = "DI_CHALARM";
                            strRead = io.GetCmd(strCmdName, ref iIndex);
                            // A missing entry or a negative index gives WriteFil. In that case the
                            // parse below is skipped unless a live reply replaces r.
                            if (strRead == string.Empty || iIndex < 0)
                                r = (short)Enum.Err.WriteFil;
                            else {
                                // Entries written by this class end with "21F". The two hex digits
                                // starting three characters from the end are read as a character
                                // code, and "21" gives '!', the success mark a reply must start
                                // with.
                                string szChar = Convert.ToChar(Convert.ToByte(strRead.Substring(strRead.Length - 3, 2), 16)).ToString();
                                // Skips the four leading characters, which are the hex code of the
                                // prefix character plus the command letters ("40AD" in entries
                                // this method writes), and takes the two value digits. For address
                                // 1 and value A5 the rebuilt reply is "!01A5".
                                string strVal = strRead.Substring(4, 2);
                                rec = string.Format("{0}{1:X2}{2}", szChar, io.netAddress, strVal);
                                r = (short)Enum.Err.NoErr;
                            }
                        }
						// When io is online, the live reply replaces both r and rec, so the saved
						// list only feeds the result while io.isOffline is set.
						if (!io.isOffline) {
                            r = io.doDCONCmd(p, ref rl, request, ref rec, ref rs);
                        }
                        // Reply layout is the '!' mark, two address digits, then the value, so the
                        // hex at indexes 3–4 is the channel mask; "!01A5" yields val 0xA5 = 165.
                        if ((r == (int)Enum.Err.NoErr) && (rec[0] == '!')) {
                            p.responseTime = rs;
                            p.rec = rec;
                            val = Convert.ToUInt32(rec.Substring(3, 2), 16);
                            Protocol.toBinary(val, io.module.diCh, bitArr);
                            // After a good read, the saved entry is refreshed so that later
                            // offline reads return this value, and the description shows it, for
                            // 165 as "A5h".
                            if (io.hasOfflineCmdList && !io.module.remote8K) {
                                iIndex = -1;
                                strCmdName = "DI_CHALARM";
                                // GetCmd is called here only to find iIndex for the key. Its
                                // returned text is replaced on the next lines before UpdateCmd
                                // writes at that index.
                                strRead = io.GetCmd(strCmdName, ref iIndex);
                                string strVal = rec.Substring(3);
                                // Rewrites the entry in the layout the offline branch above
                                // parses: "40" is the hex code of '@', followed by "AD", the value
                                // digits and the "21F" tail, e.g. "40ADA521F".
                                strRead = "40AD" + strVal + "21F";
                                string strWrite = io.UpdateCmd(ref iIndex, strCmdName, strRead);
                                sDescr = val.ToString("X2") + "h";
                                io.UpdateDescr(ref io, strCmdName, sDescr);
                            }
                            r = (int)Enum.Err.NoErr;
                        }
                        else if (!string.IsNullOrEmpty(rec) && !(rec[0] == '!')) {
                            r = (int)Enum.Err.ErrRec;
                        }
                        break;
                    }
                case (int)Enum.Protocol.ModbusRTU:
                case (int)Enum.Protocol.ModbusRTUProtel:
                case (int)Enum.Protocol.ModbusTcp: {
						byte[] cmdRead = new byte[1];
						string modbusCmd = string.Empty;
						// These are fallback values. GetModbusCmd receives address and function by
						// ref and may replace both from its table entry for p.cmdName; when it
						// returns false, both are reset to these values and the miss is logged.
						ushort address = 0x0002, function = 0x220;
						if (!ModbusTool.GetModbusCmd(io, ref p, (int)io.useProtocol, 1, ref address,
						ref function)) {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            address = 0x0002;
                            function = 0x220;
                        }
						// cmdRead holds one byte, so val takes at most eight bits of the coil
						// data, whatever io.module.diCh is.
						r =  ModFun.modReadCoils(io, ref p, address, function, io.module.diCh,
						1, cmdRead);
						if (r == (int)Enum.Err.NoErr) {
                            val = (uint)cmdRead[0];
                            Protocol.toBinary(val, io.module.diCh, bitArr);
                            r = (int)Enum.Err.NoErr;
                            sDescr = val.ToString("X2") + "h";
                            // The Modbus path saves no list entry, and its description is keyed by
                            // p.cmdName, whereas the ASCII path keys it by "DI_CHALARM".
                            io.UpdateDescr(ref io, p.cmdName, sDescr);

                        }
                        break;
                    }
                default:
                    // Any protocol value other than -1, ASCII and the three Modbus variants is
                    // rejected without any I/O.
                    r = (short)Enum.Err.NspProtocolFormat;
                    break;
            }
            return r;
        }

        #endregion
        #region "設定DI通道警報狀態" DI_CHANNEL_ALARM_CONFIG
		public static short SetDIChAlarmConig(CIO io, ref CmdDebug p, short status) {
            short r = 0, rl = 0, rs = 0;

            p.cmdType = (int)Enum.Protocol.SetConfig;
            p.cmdName = "DI_CHANNELS_ALARM_CONFIG";
			switch (io.useProtocol) {
                case (-1):
                case (int)Enum.Protocol.Ascii: {
						string rec = string.Empty, request = string.Empty;
						if (io.module.moduleType == (int)Enum.Module.MicroDIO) {
                            request = string.Format("@{0:X2}AD{1:X2}", io.netAddress, status);
                        }
                        p.cmd = request;
						// Saves the command under "DI_CHALARM". strChar is the prefix character as
						// hex ("40" for '@'), and strVal drops the prefix and address ("AD0F" in
						// the example), which matches the "40AD…" layout GetDIChAlarmConig reads
						// back.
						if (io.hasOfflineCmdList && !io.module.remote8K) {
                            int iIndex = -1;
                            string strVal = request.Substring(3);
                            string strChar = string.Format("{0:X2}", Convert.ToByte(request[0]));
                            string strCmdName = "DI_CHALARM";
                            io.SetCmd(ref iIndex, strChar, strCmdName, strVal, ref rec);
                            if (iIndex < 0)
                                r = (short)Enum.Err.WriteFil;
                            else
                                r = (short)Enum.Err.NoErr;
                        }
						// Offline, r keeps the SetCmd outcome and nothing is sent; online, the
						// device reply decides r.
						if (!io.isOffline) {
                            r = io.doDCONCmd(p, ref rl, request, ref rec, ref rs);
                        }
						// A good write only records the response time and reply on p; there is no
						// value to parse.
						if ((r == (int)Enum.Err.NoErr) && (rec[0] == '!')) {
                            p.responseTime = rs;
                            p.rec = rec;
                        }
                        else if (!string.IsNullOrEmpty(rec) && !(rec[0] == '!')) {
                            r = (int)Enum.Err.ErrRec;
                        }
                        break;
                    }
                case (int)Enum.Protocol.ModbusRTU:
                case (int)Enum.Protocol.ModbusRTUProtel:
                case (int)Enum.Protocol.ModbusTcp: {
						ushort function = 0x220;
						// status is cut to its low byte for the one-byte coil buffer, so 0x10F
						// would write 0x0F.
						byte[] set = new byte[1]; set[0] = (byte)status;
						ushort address = 0x00;
						string modbusCmd = string.Empty;
						if (!ModbusTool.GetModbusCmd(io, ref p, (int)io.useProtocol, 1, ref address,
						ref function)) {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            function = 0x220;
                        }
						r = ModFun.modWriteCoils(io, ref p, function, 0x03, 1, set);
                        break;
                    }
                default:
                    r = (short)Enum.Err.NspProtocolFormat;
                    break;
            }
            return r;
        }

        #endregion

        #region "DI警報狀態" DI_ALARM_STATUS
		/// <summary>
		/// Reads whether DI alarms are disabled, momentary or latched into alarmStatus (0, 1 or 2,
		/// matching datas), plus the short-circuit alarm mask and the DI alarm mask, each also
		/// expanded into its bit array. The ASCII path sends "@&lt;addr&gt;DI" and parses a single
		/// reply; the Modbus path makes up to four separate coil reads.
		/// </summary>
		public static short ReadDIAlarmStatus(CIO io, ref CmdDebug p,
		ref short alarmStatus, ref uint shortCircuitAlarm, ref uint diAlarm,
		byte[] shortBitArr, byte[] diBitArr) {
            short r = 0, rl = 0, rs = 0;
            int iIndex = -1;
            string sDescr = string.Empty, strRead = string.Empty, strCmdName = string.Empty;

            // p is stamped "DI_ALARM_STATUS" here, but the Modbus path below replaces p with new
            // objects that carry their own names.
            p.cmdType = (int)Enum.Protocol.GetConfig;
            p.cmdName = "DI_ALARM_STATUS";

            // Descriptions are indexed by alarmStatus, so alarmStatus must be 0, 1 or 2 wherever
            // datas is indexed.
            string[] datas = { "Disable", "Momentary", "Latch" };

            switch (io.useProtocol) {
                case (-1):
                case (int)Enum.Protocol.Ascii: {
						string request = string.Empty, rec = string.Empty;
						if (io.module.moduleType == (int)Enum.Module.MicroDIO) {
                            request = string.Format("@{0:X2}DI", io.netAddress);
                        }
                        p.cmd = request;

                        // Offline, the saved "SET_ALARM_STATUS" entry written by SetDIAlarmMode
                        // decides which fixed reply is rebuilt. The short-circuit and DI alarm
                        // masks in a rebuilt reply are always zero, because the entry holds only
                        // the mode.
                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                            iIndex = -1;
                            strCmdName = "SET_ALARM_STATUS";
                            strRead = io.GetCmd(strCmdName, ref iIndex);
                            if (strRead == string.Empty || iIndex < 0)
                                r = (short)Enum.Err.WriteFil;
                            else {
                                string szChar = Convert.ToChar(Convert.ToByte(strRead.Substring(strRead.Length - 3, 2), 16)).ToString();


                                // Entries look like "40DA21F", "40EAM21F" or "40EAL21F". A 'D' at
                                // index 2 means disabled; otherwise an 'M' anywhere means
                                // momentary and an 'L' means latch. This gives mode digit 0, 1 or
                                // 2 at index 3 of the rebuilt reply.
                                if (strRead.Substring(2, 1) == "D")
                                    rec = "!0100000";
                                else if (strRead.IndexOf("M") >= 0)
                                    rec = "!0110000";
                                else if (strRead.IndexOf("L") >= 0)
                                    rec = "!0120000";
                                r = (short)Enum.Err.NoErr;
                            }
                        }
                        if (!io.isOffline) {
                            r = io.doDCONCmd(p, ref rl, request, ref rec, ref rs);
                        }
                        // Reply layout is '!', two address digits, one mode digit, two hex digits
                        // of short-circuit mask and two of DI alarm mask. For example, "!0112103"
                        // gives alarmStatus 1, shortCircuitAlarm 0x21 = 33 and diAlarm 0x03 = 3.
                        if ((r == (int)Enum.Err.NoErr) && (rec[0] == '!')) {
                            p.responseTime = rs;
                            p.rec = rec;
                            // The mode is one hex digit, so only a single character is read for
                            // it.
                            alarmStatus = Convert.ToInt16(rec.Substring(3, 1), 16);
                            shortCircuitAlarm = Convert.ToUInt32(rec.Substring(4, 2), 16);
                            diAlarm = Convert.ToUInt32(rec.Substring(6, 2), 16);
                            Protocol.toBinary(shortCircuitAlarm, io.module.diCh, shortBitArr);
                            Protocol.toBinary(diAlarm, io.module.diCh, diBitArr);
                            // Refreshes the saved mode entry in SetDIAlarmMode's layout, so a
                            // later offline read rebuilds the same mode; the two masks are not
                            // saved. GetCmd is called only to get iIndex.
                            if (io.hasOfflineCmdList && !io.module.remote8K) {
                                iIndex = -1;
                                strCmdName = string.Empty;
                                strCmdName = "SET_ALARM_STATUS";
                                strRead = io.GetCmd(strCmdName, ref iIndex);
                                // Mode 0 maps to the disable form, 1 to the momentary form, and
                                // any other value to the latch form.
                                if (alarmStatus == (int)Enum.Config.Disable)
                                    strRead = "40DA21F";
                                else if (alarmStatus == 1)
                                    strRead = "40EAM21F";
                                else
                                    strRead = "40EAL21F";
                                string strWrite = io.UpdateCmd(ref iIndex, strCmdName, strRead);
                                // The description is "Disable", "Momentary" or "Latch" for modes
                                // 0, 1 and 2.
                                sDescr = datas[alarmStatus];
                                io.UpdateDescr(ref io, strCmdName, sDescr);
                                r = (short)Enum.Err.NoErr;
                            }
                            r = (short)Enum.Err.NoErr;
                        }
                        else if (!string.IsNullOrEmpty(rec) && !(rec[0] == '!')) {
                            r = (int)Enum.Err.ErrRec;
                        }
                        break;
                    }
                case (int)Enum.Protocol.ModbusRTU:
                case (int)Enum.Protocol.ModbusRTUProtel:
                case (int)Enum.Protocol.ModbusTcp: {
						ushort address = 0x0001;
						ushort function = 0x105;
						byte[] cmdRead = new byte[1];
						short alarm_Enable_Status = 0;
						// Each Modbus sub-read gets a fresh CmdDebug with its own command name, so
						// GetModbusCmd looks up a separate table entry for each read. Because p is
						// passed by ref, the caller's p ends up as the last one, named "DI_ALARM".
						p = new CmdDebug("");
						p.cmdType = (int)Enum.Protocol.GetConfig;
						p.cmdName = "DI_ALARM_ENABLE_STATUS";
						string modbusCmd = string.Empty;
						if (!ModbusTool.GetModbusCmd(io, ref p, (int)io.useProtocol, 1, ref address,
						ref function)) {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            address = 0x0001;
                            function = 0x105;
                        }
                        // Reads the alarm enable coil first; a zero byte means disabled and skips
                        // the mode read.
                        r = ModFun.modReadCoils(io, ref p, address, function, 1, 1, cmdRead);
                        if (r == (int)Enum.Err.NoErr) {
                            p = new CmdDebug("");
                            p.cmdType = (int)Enum.Protocol.GetConfig;
                            p.cmdName = "DI_ALARM_MODE";
							alarm_Enable_Status = (short)cmdRead[0];
							if (alarm_Enable_Status == 0)
                                alarmStatus = 0;
                            else {
                                short err = -1;
                                // address and function still hold the values from the previous
                                // lookup when passed here. The "DI_ALARM_MODE" lookup may replace
                                // them, and on a miss the fallback is address 1 with function
                                // 0x106.
                                if (!ModbusTool.GetModbusCmd(io, ref p, (int)io.useProtocol, 1, ref address,
                                ref function)) {
                                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                                    address = 0x0001;
                                    function = 0x106;
                                }
                                err = ModFun.modReadCoils(io, ref p, address, function, 1, 1, cmdRead);
                                // The mode coil is offset by one, so coil 0 maps to 1 (Momentary)
                                // and coil 1 maps to 2 (Latch). This is the inverse of
                                // SetDIAlarmMode, which writes false for Momentary and true
                                // otherwise. The result of this read is held in err and does not
                                // change r.
                                alarmStatus = (short)(cmdRead[0] + 1);
                            }
							// The description is stored under "DI_ALARM_MODE" in both branches,
							// because p was renamed before the enable check.
							sDescr = datas[alarmStatus];
                            io.UpdateDescr(ref io, p.cmdName, sDescr);
                            r = (int)Enum.Err.NoErr;
                        }

                        // The short-circuit and DI alarm reads run even when the enable read
                        // failed. Each one overwrites r, so the returned code is that of the final
                        // DI alarm read.
                        p = new CmdDebug("");
                        p.cmdType = (int)Enum.Protocol.GetConfig;
                        p.cmdName = "DI_SHORT_CIRCUIT_ALARM";
                        if (!ModbusTool.GetModbusCmd(io, ref p, (int)io.useProtocol, 1, ref address,
                        ref function)) {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            address = 0x0001;
                            function = 0x248;
                        }
                        r = ModFun.modReadCoils(io, ref p, address, function, 3, 1, cmdRead);
                        if (r == (int)Enum.Err.NoErr) {
                            // Only the first byte returned is kept, so each mask holds at most
                            // eight bits before toBinary expands it with io.module.diCh.
                            shortCircuitAlarm = Convert.ToUInt32(cmdRead[0]);
                            Protocol.toBinary(shortCircuitAlarm, io.module.diCh, shortBitArr);
                        }
                        p = new CmdDebug("");
                        p.cmdType = (int)Enum.Protocol.GetConfig;
                        p.cmdName = "DI_ALARM";
                        if (!ModbusTool.GetModbusCmd(io, ref p, (int)io.useProtocol, 1, ref address,
                        ref function)) {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            function = 0x240;
                            address = 0x0001;
                        }
                        r = ModFun.modReadCoils(io, ref p, address, function, 3, 1, cmdRead);
                        if (r == (int)Enum.Err.NoErr) {
                            diAlarm = Convert.ToUInt32(cmdRead[0]);
                            Protocol.toBinary(diAlarm, io.module.diCh, diBitArr);
                        }
                        break;
                    }
                default:
                    r = (short)Enum.Err.NspProtocolFormat;
                    break;
            }
            return r;
        }

        #endregion
        #region "讀DI Short Circuit Alarm Status" DI_SHORT_CIRCUIT
		/// <summary>
		/// Reads the DI short-circuit status into val and bitArr and returns an Enum.Err code. The
		/// ASCII path has no offline list handling and always calls io.doDCONCmd, whatever
		/// io.isOffline is.
		/// </summary>
		public static short ReadDIShortCircuit(CIO io, ref CmdDebug p, ref uint val, byte[] bitArr) {
            short r = 0, rl = 0, rs = 0;

            p.cmdType = (int)Enum.Protocol.GetConfig;
            p.cmdName = "DI_SHORT_CIRCUIT";
			switch (io.useProtocol) {
                case (-1):
                case (int)Enum.Protocol.Ascii: {
						string request = string.Empty, rec = string.Empty;
						if (io.module.moduleType == (int)Enum.Module.MicroDIO) {
                            // For address 1 the request is "$01B"; other module types leave
                            // request empty.
                            request = string.Format("${0:X2}B", io.netAddress);
                        }
                        else {
                        }
						p.cmd = request;
						r = io.doDCONCmd(p, ref rl, request, ref rec, ref rs);
						if ((r == (int)Enum.Err.NoErr) && (rec[0] == '!')) {
                            p.responseTime = rs;
                            p.rec = rec;
                            // Only one hex digit is taken from the reply, at index 3, so "!01C"
                            // gives val 12. This path therefore carries four bits, while the
                            // Modbus path keeps a full byte.
                            val = Convert.ToUInt32(rec.Substring(3, 1), 16);
                            Protocol.toBinary(val, io.module.diCh, bitArr);
                            if (!(rec[0] == '!')) {
                                r = (int)Enum.Err.ErrRec;
                            }
                        }
                        break;
                    }
                case (int)Enum.Protocol.ModbusRTU:
                case (int)Enum.Protocol.ModbusRTUProtel:
                case (int)Enum.Protocol.ModbusTcp: {
						// The fallback address 2 and function 0x00E0 are restored if the
						// "DI_SHORT_CIRCUIT" lookup fails.
						ushort address = 0x0002, function = 0x00E0;
						byte[] cmdRead = new byte[1];
						string strData = string.Empty;
						if (!ModbusTool.GetModbusCmd(io, ref p, (int)io.useProtocol, 1, ref address,
						ref function)) {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            address = 0x0002;
                            function = 0x00E0;
                        }
                        r = ModFun.modReadCoils(io, ref p, address, function, 3, 1, cmdRead);
                        if (r == (int)Enum.Err.NoErr) {
                            val = (uint)cmdRead[0];
                            Protocol.toBinary(val, io.module.diCh, bitArr);
                            r = (int)Enum.Err.NoErr;
                        }
                        break;
                    }
                default:
                    r = (short)Enum.Err.NspProtocolFormat;
                    break;
            }
            return r;
        }

        #endregion
        #region "清除DI Latch警報狀態" DI_ALARM_LACTH

        /// <summary>
        /// Clears latched DI alarms on the module and returns an Enum.Err code. The ASCII path
        /// sends "@&lt;addr&gt;CA"; the Modbus path writes true to a single coil.
        /// </summary>
        public static short ClearDIAlarmLatch(CIO io, ref CmdDebug p) {
            short r = 0, rl = 0, rs = 0;

            p.cmdType = (int)Enum.Protocol.SetConfig;
            p.cmdName = "DI_ALARM_LATCH";
            switch (io.useProtocol) {
                case (-1):
                case (int)Enum.Protocol.Ascii: {
						string request = string.Empty, rec = string.Empty;
						if (io.module.moduleType == (int)Enum.Module.MicroDIO) {
                            request = string.Format("@{0:X2}CA", io.netAddress);
                        }

                        else {
                        }
						p.cmd = request;
						// Offline, the clear is reported as done: r is 0 and rec is "!01", the
						// device is not contacted, and p.rec and the response time are left
						// unchanged. No offline list entry is read or written.
						if (io.isOffline) {
							r = 0x00;
							rec = "!01";
						}
						else {
							r = io.doDCONCmd(p, ref rl, request, ref rec, ref rs);
							// Online, the device reply is kept on p, and a reply not starting with
							// '!' becomes ErrRec.
							if (r == (int)Enum.Err.NoErr) {
                                p.responseTime = rs;
                                p.rec = rec;
                                if (!(rec[0] == '!')) {
                                    r = (int)Enum.Err.ErrRec;
                                }
                            }
                        }
                        break;
                    }
                case (int)Enum.Protocol.ModbusRTU:
                case (int)Enum.Protocol.ModbusRTUProtel:
                case (int)Enum.Protocol.ModbusTcp: {
						ushort function = 0x119;
						byte[] cmdRead = new byte[1];
						ushort address = 0x00;
						string modbusCmd = string.Empty;
						if (!ModbusTool.GetModbusCmd(io, ref p, (int)io.useProtocol, 1, ref address,
						ref function)) {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            function = 0x119;
                        }
                        // A single coil is set to true through the looked-up function or the 0x119
                        // fallback; no address is passed to this write.
                        r = ModFun.modWriteSingleCoil(io, ref p, function, true);
                        break;
                    }
                default:
                    r = (short)Enum.Err.NspProtocolFormat;
                    break;
            }
            return r;
        }

        #endregion
        #region "設定DI警報模式" SET_DI_ALAM_MODE
        /// <summary>
        /// Sets the DI alarm mode from mode: Enum.Config.Disable, Enum.Config.Momentary, or any
        /// other value for latch. The ASCII path sends "@&lt;addr&gt;DA", "@&lt;addr&gt;EAM" or
        /// "@&lt;addr&gt;EAL". The Modbus path writes an enable coil and then a mode coil.
        /// </summary>
        public static short SetDIAlarmMode(CIO io, ref CmdDebug p, byte mode) {
            short r = 0, rl = 0, rs = 0;

            p.cmdType = (int)Enum.Protocol.SetConfig;
            switch (io.useProtocol) {
                case (-1):
                case (int)Enum.Protocol.Ascii: {
						string request = string.Empty, rec = string.Empty;
						string szChar = string.Empty, strCmd = string.Empty;

						// Only MicroDIO modules get an ASCII command; for other types nothing is
						// sent and r stays at its initial 0.
						if (io.module.moduleType == (int)Enum.Module.MicroDIO) {
							if (mode == (int)Enum.Config.Disable) {
								request = string.Format("@{0:X2}DA", io.netAddress);
							}
							else {
								if (mode == (int)Enum.Config.Momentary) {
									request = string.Format("@{0:X2}EAM", io.netAddress);
								}
								else {
									request = string.Format("@{0:X2}EAL", io.netAddress);
								}
							}
							p.cmd = request;
							// Saves the mode under "SET_ALARM_STATUS" as "40" plus "DA", "EAM" or
							// "EAL". This is the layout ReadDIAlarmStatus inspects to rebuild an
							// offline reply.
							if (io.hasOfflineCmdList && !io.module.remote8K) {
                                int iIndex = -1;
                                string strVal = request.Substring(3);
                                string strChar = string.Format("{0:X2}", Convert.ToByte(request[0]));
                                string strCmdName = "SET_ALARM_STATUS";
                                io.SetCmd(ref iIndex, strChar, strCmdName, strVal, ref rec);
                                if (iIndex < 0)
                                    r = (short)Enum.Err.WriteFil;
                                else
                                    r = (short)Enum.Err.NoErr;
                            }
                            // Online, the device reply replaces the SetCmd result in r.
                            if (!io.isOffline) {
                                r = io.doDCONCmd(p, ref rl, p.cmd, ref rec, ref rs);
                            }
							if (r == (int)Enum.Err.NoErr) {
								p.responseTime = rs; p.rec = rec;
								if (!(rec[0] == '!')) r = (int)Enum.Err.ErrRec;
							}

						}

                        break;
                    }
                case (int)Enum.Protocol.ModbusRTU:
                case (int)Enum.Protocol.ModbusRTUProtel:
                case (int)Enum.Protocol.ModbusTcp: {
						ushort function = 0x105;
						ushort address = 0x00;
						byte[] cmdWrite = new byte[1];
						// A fresh CmdDebug named "DI_ALARM_ENABLE_STATUS" replaces the caller's p,
						// so the Modbus lookup uses the same name as the first read in
						// ReadDIAlarmStatus.
						p = new CmdDebug("");
						p.cmdType = (int)Enum.Protocol.SetConfig;
						p.cmdName = "DI_ALARM_ENABLE_STATUS";
						string modbusCmd = string.Empty;
						if (!ModbusTool.GetModbusCmd(io, ref p, (int)io.useProtocol, 1, ref address,
						ref function)) {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            function = 0x105;
                        }
                        // The enable coil is false for Disable and true for momentary or latch.
                        if (mode == (int)Enum.Config.Disable) r = ModFun.modWriteSingleCoil(io, ref p, function, false); else r = ModFun.modWriteSingleCoil(io, ref p, function, true);
						// The mode coil is written only after the enable write succeeds. It is
						// also written when mode is Disable, in which case it receives true.
						if (r == (int)Enum.Err.NoErr) {
							p = new CmdDebug("");
							p.cmdType = (int)Enum.Protocol.SetConfig;
							p.cmdName = "DI_ALARM_MODE";
							if (!ModbusTool.GetModbusCmd(io, ref p, (int)io.useProtocol, 1, ref address,
							ref function)) {
								Document.TLog(io.module.ID, p.cmdName + " not supported");
								function = 0x106;
							}
							short err = 0;
							// The mode coil is false for Momentary and true otherwise;
							// ReadDIAlarmStatus adds one to this coil to get 1 or 2. Its result
							// stays in err, so the method returns the code of the enable write.
							if (mode == (int)Enum.Config.Momentary) err = ModFun.modWriteSingleCoil(io, ref p, function, false); else err = ModFun.modWriteSingleCoil(io, ref p, function, true);
                        }
                        break;
                    }
                default:
                    r = (short)Enum.Err.NspProtocolFormat;
                    break;
            }
            return r;
        }
        #endregion
		#region "設定DO PWM模式" DO_PWM_MODE
		/// <summary>
		/// Sets the DO PWM mode bytes g1 and g0 and returns an Enum.Err code. For address 1, g1 =
		/// 0x12 and g0 = 0x34, the ASCII path sends "$01PM1234" and the Modbus path writes the word
		/// 0x1234 = 4660.
		/// </summary>
		public static short SetDOPWMMode(CIO io, ref CmdDebug p, byte g0, byte g1) {
			short r = 0, rl = 0, rs = 0;

			p.cmdType = (int)Enum.Protocol.SetConfig;
			p.cmdName = "DO_PWM_MODE";
			switch (io.useProtocol) {
				case (-1):
				case (int)Enum.Protocol.Ascii: {
                        string request = string.Empty, rec = string.Empty;
                        string szChar = string.Empty, strCmd = string.Empty;

                        // Only MicroDIO modules get an ASCII command; for other types nothing is
                        // sent and r stays 0.
                        if (io.module.moduleType == (int)Enum.Module.MicroDIO) {
                            request = string.Format("${0:X2}PM{1:X2}{2:X2}", io.netAddress, g1, g0);
                            p.cmd = request;
                            // Saves under "DOPWM_MODE" as "24" (hex code of '$') plus "PM1234",
                            // the layout GetDOPWMMode reads after skipping four characters.
                            if (io.hasOfflineCmdList && !io.module.remote8K) {
                                int iIndex = -1;
                                string strVal = request.Substring(3);
                                string strChar = string.Format("{0:X2}", Convert.ToByte(request[0]));
                                string strCmdName = "DOPWM_MODE";
                                io.SetCmd(ref iIndex, strChar, strCmdName, strVal, ref rec);
                                if (iIndex < 0)
                                    r = (short)Enum.Err.WriteFil;
                                else
                                    r = (short)Enum.Err.NoErr;
                            }
                            if (!io.isOffline) {
                                r = io.doDCONCmd(p, ref rl, p.cmd, ref rec, ref rs);
                            }
                            if (r == (int)Enum.Err.NoErr) {
                                p.responseTime = rs; p.rec = rec;
                                if (!(rec[0] == '!')) r = (int)Enum.Err.ErrRec;

                            }
                        }
                        break;
                    }
				case (int)Enum.Protocol.ModbusRTU:
				case (int)Enum.Protocol.ModbusRTUProtel:
				case (int)Enum.Protocol.ModbusTcp: {
						ushort function = 0x01EC;
						byte[] cmdWrite = new byte[1];
						// g1 is the high byte and g0 the low byte. The cast to short keeps the
						// same 16 bits, so a g1 of 0x80 or more gives a negative short with the
						// same bit pattern.
						short data = (short)(((int)g1 << 8) | (int)g0);
						ushort address = 0x00;
						string modbusCmd = string.Empty;
						if (!ModbusTool.GetModbusCmd(io, ref p, (int)io.useProtocol, 1, ref address,
						ref function)) {
							Document.TLog(io.module.ID, p.cmdName + " not supported");
							function = 0x01EC;
						}
						// The word is written through the looked-up function or the 0x01EC
						// fallback; address is not passed to this write.
						r = ModFun.modWriteInt(io, ref p, function, data);
                        break;
                    }
                default:
                    r = (short)Enum.Err.NspProtocolFormat;
                    break;
            }
            return r;
        }

        #endregion
        #region "讀 DO PWM 模式" DO_PWM_MODE
        /// <summary>
        /// Reads DO PWM mode back as g1 (high byte) and g0 (low byte), the inverse of SetDOPWMMode.
        /// The offline list key is "DOPWM_MODE", the same key SetDOPWMMode stores under.
        /// </summary>
        public static short GetDOPWMMode(CIO io, ref CmdDebug p, ref byte g0, ref byte g1) {
            short r = 0, rl = 0, rs = 0;
            int iIndex = -1;
            string sDescr = string.Empty, strRead = string.Empty, strCmdName = string.Empty;
            p.cmdType = (int)Enum.Protocol.GetConfig;
            p.cmdName = "DO_PWM_MODE";
            switch (io.useProtocol) {
                case (-1):
                case (int)Enum.Protocol.Ascii: {
						string request = string.Empty, rec = string.Empty, szChar = string.Empty, strVal = string.Empty;
						if (io.module.moduleType == (int)Enum.Module.MicroDIO) {
                            // The request is "$<addr>PM". The offline branch rebuilds a reply from
                            // the four value digits saved after "24PM".
                            request = string.Format("${0:X2}PM", io.netAddress);
                            p.cmd = request;
                            if (io.hasOfflineCmdList && !io.module.remote8K) {
                                iIndex = -1; strRead = string.Empty;
                                strCmdName = string.Format("DOPWM_MODE");
                                strRead = io.GetCmd(strCmdName, ref iIndex);
                                if (strRead == string.Empty || iIndex < 0)
                                    r = (short)Enum.Err.WriteFil;
                                else {
                                    szChar = Convert.ToChar(Convert.ToByte(strRead.Substring(strRead.Length - 3, 2), 16)).ToString();


                                    // Takes four hex digits, g1 then g0; from "24PM123421F" the
                                    // rebuilt reply for address 1 is "!011234".
                                    strVal = strRead.Substring(4, 4);
                                    rec = string.Format("{0}{1:X2}{2}", szChar, io.netAddress, strVal);
                                    r = (short)Enum.Err.NoErr;
                                }

                            }
                            if (!io.isOffline) {
                                r = io.doDCONCmd(p, ref rl, p.cmd, ref rec, ref rs);
                            }
                            // Only replies starting with '!' are parsed; any other reply becomes
                            // ErrRec and leaves g0 and g1 unchanged.
                            if (r == (int)Enum.Err.NoErr) {
                                p.responseTime = rs;
                                p.rec = rec;
                                if (!(rec[0] == '!')) {
                                    r = (int)Enum.Err.ErrRec;
                                }
                                else {
                                    // g1 comes from reply digits 3–4 and g0 from digits 5–6, so
                                    // "!011234" yields g1 = 0x12 and g0 = 0x34.
                                    g1 = Convert.ToByte(rec.Substring(3, 2), 16);
                                    g0 = Convert.ToByte(rec.Substring(5, 2), 16);
                                    if (io.hasOfflineCmdList && !io.module.remote8K) {
                                        iIndex = -1;
                                        strCmdName = string.Format("DOPWM_MODE");
                                        // GetCmd is called only to set iIndex for UpdateCmd.
                                        strRead = io.GetCmd(strCmdName, ref iIndex);
                                        strVal = rec.Substring(3);
                                        // Rewrites the entry as "24PM1234" plus the "21F" tail so
                                        // that offline reads return these bytes. The description
                                        // lists g0 first, e.g. "34h, 12h".
                                        strRead = "24PM" + strVal + "21F";
                                        string strWrite = io.UpdateCmd(ref iIndex, strCmdName, strRead);
                                        sDescr = g0.ToString("X2") + "h, " + g1.ToString("X2") + "h";
                                        io.UpdateDescr(ref io, strCmdName, sDescr);
                                        r = (short)Enum.Err.NoErr;
                                    }
                                }
                            }
                        }

                        break;
                    }
                case (int)Enum.Protocol.ModbusRTU:
                case (int)Enum.Protocol.ModbusRTUProtel:
                case (int)Enum.Protocol.ModbusTcp: {
						ushort address = 0x04;
						ushort function = 0x01EC;
						string strData = string.Empty;
						if (!ModbusTool.GetModbusCmd(io, ref p, (int)io.useProtocol, 1, ref address,
						ref function)) {
							Document.TLog(io.module.ID, p.cmdName + " not supported");
							address = 0x04;
							function = 0x01EC;
						}
						r = 0;
						ushort data = 0;
						// modReadInt returns one 16-bit word; its high byte becomes g1 and its low
						// byte g0, the inverse of the packing in SetDOPWMMode.
						r = ModFun.modReadInt(io, ref p, address, function, ref data);
						if (r == (int)Enum.Err.NoErr) {
							g1 = (byte)(data >> 8);
                            g0 = (byte)(data & 0xFF);
                            sDescr = g0.ToString("X2") + "h, " + g1.ToString("X2") + "h";
                            io.UpdateDescr(ref io, p.cmdName, sDescr);
                            r = (int)Enum.Err.NoErr;
                        }
                        break;
                    }
                default:
                    r = (short)Enum.Err.NspProtocolFormat;
                    break;
            }
            return r;
        }

        #endregion
		#region "設定DI Filter濾波器常數" SET_DI_FILTER_WIDTH
		/// <summary>
		/// Sets the DI filter width and returns an Enum.Err code. The ASCII path sends
		/// "~&lt;addr&gt;SF" followed by the value: four hex digits for module ID "608532", and at
		/// least two for other modules.
		/// </summary>
		public static short SetDIFIlterTime(CIO io, ref CmdDebug p, ushort filterTime) {
			short r = 0, rl = 0, rs = 0;

			p.cmdType = (int)Enum.Protocol.SetConfig;
			p.cmdName = "FILTER_WIDTH";
			switch (io.useProtocol) {
				case (-1):
				case (int)Enum.Protocol.Ascii: {
						string request = string.Empty, rec = string.Empty;
						if (io.module.moduleType == (int)Enum.Module.MicroDIO) {
                            // X2 pads but does not truncate, so for other modules 300 (0x12C)
                            // formats as "12C". The "608532" form gives at least four digits, e.g.
                            // 200 as "00C8".
                            if (io.module.ID == "608532")
                                request = string.Format("~{0:X2}SF{1:X4}", io.netAddress, filterTime);
                            else
                                request = string.Format("~{0:X2}SF{1:X2}", io.netAddress, filterTime);
                        }
                        else {
                        }
						p.cmd = request;
						// Saves under "FILTER_WIDTH" as "7E" (hex code of '~') plus "SF" and the
						// digits, the layout GetDIFIlterTime reads.
						if (io.hasOfflineCmdList && !io.module.remote8K) {
                            int iIndex = -1;
                            string strVal = request.Substring(3);
                            string strChar = string.Format("{0:X2}", Convert.ToByte(request[0]));
                            string strCmdName = "FILTER_WIDTH";
                            io.SetCmd(ref iIndex, strChar, strCmdName, strVal, ref rec);
                            if (iIndex < 0)
                                r = (short)Enum.Err.WriteFil;
                            else
                                r = (short)Enum.Err.NoErr;
                        }
						if (!io.isOffline) {
                            r = io.doDCONCmd(p, ref rl, request, ref rec, ref rs);
                        }
                        // Only a reply starting with '!' keeps NoErr; any other reply becomes
                        // ErrRec.
                        if (r == (int)Enum.Err.NoErr) {
                            p.responseTime = rs;
                            p.rec = rec;
                            if (!(rec[0] == '!')) {
                                r = (int)Enum.Err.ErrRec;
                            }
                        }
                        break;
                    }
                case (int)Enum.Protocol.ModbusRTU:
                case (int)Enum.Protocol.ModbusRTUProtel:
                case (int)Enum.Protocol.ModbusTcp: {
						ushort address = 0x01;
						ushort function = 0x1F1;
						ushort[] cmdWrite = new ushort[14];
						string modbusCmd = string.Empty;
						if (!ModbusTool.GetModbusCmd(io, ref p, (int)io.useProtocol, 1, ref address,
						ref function)) {
							Document.TLog(io.module.ID, p.cmdName + " not supported");
							address = 0x01;
							function = 0x1F1;
						}
						// The ushort is cast to short and keeps its 16 bits, so values above 32767
						// are sent as negative shorts with the same bit pattern.
						r = ModFun.modWriteInt(io, ref p, function, (short)filterTime);
						break;
                    }
				default:
					r = (short)Enum.Err.NspProtocolFormat;
					break;
			}
			return r;
		}

		#endregion
		#region "讀DI Filter濾波器常數" GET_DI_FILTER_WIDTH
		/// <summary>
		/// Reads the DI filter width in ms into filterTime and returns an Enum.Err code. The digit
		/// count follows the same module-ID rule as SetDIFIlterTime.
		/// </summary>
		public static short GetDIFIlterTime(CIO io, ref CmdDebug p, ref ushort filterTime) {
			short r = 0, rl = 0, rs = 0;
			int iIndex = -1;
			string sDescr = string.Empty, strRead = string.Empty, strCmdName = string.Empty;

			p.cmdType = (int)Enum.Protocol.GetConfig;
			p.cmdName = "FILTER_WIDTH";
			switch (io.useProtocol) {
				case (-1):
				case (int)Enum.Protocol.Ascii: {
						string request = string.Empty, rec = string.Empty;
						if (io.module.moduleType == (int)Enum.Module.MicroDIO) {
                            request = string.Format("~{0:X2}SF", io.netAddress);
                        }
                        else {
                        }
						p.cmd = request;
						iIndex = -1;
						if (io.hasOfflineCmdList && !io.module.remote8K) {
                            strCmdName = "FILTER_WIDTH";
                            strRead = io.GetCmd(strCmdName, ref iIndex);
                            if (strRead == string.Empty || iIndex < 0) {
                                r = (short)Enum.Err.WriteFil;
                            }
                            else {
                                string szChar = Convert.ToChar(Convert.ToByte(strRead.Substring(strRead.Length - 3, 2), 16)).ToString();
                                string strVal = string.Empty;
                                // Takes four digits after "7ESF" for module "608532" and two for
                                // other modules, matching the number of digits the reply parse
                                // below reads.
                                if (io.module.ID == "608532")
                                    strVal = strRead.Substring(4, 4);
                                else
                                    strVal = strRead.Substring(4, 2);
                                rec = string.Format("{0}{1:X2}{2}", szChar, io.netAddress, strVal);
                                r = (short)Enum.Err.NoErr;
                            }
                        }
						if (!io.isOffline) {
                            r = io.doDCONCmd(p, ref rl, request, ref rec, ref rs);
                        }
                        // filterTime is changed only when the reply starts with '!'; any other
                        // reply leaves it as the caller passed it.
                        if ((r == (int)Enum.Err.NoErr) && (rec[0] == '!')) {
                            p.responseTime = rs;
                            p.rec = rec;
                            // For "608532", "!0100C8" gives 0x00C8 = 200; for other modules
                            // "!01C8" also gives 200, and the description becomes "200ms".
                            if (io.module.ID == "608532")
                                filterTime = Convert.ToUInt16(rec.Substring(3, 4), 16);
                            else
                                filterTime = Convert.ToUInt16(rec.Substring(3, 2), 16);
                            if (io.hasOfflineCmdList && !io.module.remote8K) {
                                iIndex = -1;
                                strCmdName = "FILTER_WIDTH";
                                strRead = io.GetCmd(strCmdName, ref iIndex);


                                // Saves the whole value part of the reply, so later offline reads
                                // rebuild the same digits; the GetCmd call above only supplied
                                // iIndex.
                                string strVal = rec.Substring(3);
                                strRead = "7ESF" + strVal + "21F";

                                string strWrite = io.UpdateCmd(ref iIndex, strCmdName, strRead);
                                sDescr = Convert.ToString(filterTime).ToString() + "ms";
                                io.UpdateDescr(ref io, strCmdName, sDescr);
                            }
                            if (!(rec[0] == '!')) {
                                r = (int)Enum.Err.ErrRec;
                            }
                        }
                        break;
                    }
                case (int)Enum.Protocol.ModbusRTU:
                case (int)Enum.Protocol.ModbusRTUProtel:
                case (int)Enum.Protocol.ModbusTcp: {
						// The fallback address 3 and function 0x01F1 are used when the
						// "FILTER_WIDTH" lookup fails.
						ushort address = 0x0003;
						ushort function = 0x01F1;
						string strData = string.Empty;
						if (!ModbusTool.GetModbusCmd(io, ref p, (int)io.useProtocol, 1, ref address,
						ref function)) {
							Document.TLog(io.module.ID, p.cmdName + " not supported");
							address = 0x0003;
							function = 0x01F1;
						}
						ushort data = 0;
						r = ModFun.modReadInt(io, ref p, address, function, ref data);
						if (r == (int)Enum.Err.NoErr) {
							filterTime = (ushort)data;
							sDescr = Convert.ToString(filterTime).ToString() + "ms";
							io.UpdateDescr(ref io, p.cmdName, sDescr);
						}
						break;
					}
				default:
					r = (short)Enum.Err.NspProtocolFormat;
					break;
			}
			return r;
		}

		#endregion
		#region "設定DI Filter警報起始時間" SET_DI_PERIOD_TIMEOUT
		/// <summary>
		/// Sets the DI period timeout and returns an Enum.Err code. The ASCII path sends four hex
		/// digits, so 1000 ms at address 1 is "~01PT03E8".
		/// </summary>
		public static short SetDIPeriodTimeout(CIO io, ref CmdDebug p, ushort timeout) {
			short r = 0, rl = 0, rs = 0;

			p.cmdType = (int)Enum.Protocol.SetConfig;
			p.cmdName = "DI_PERIOD_TIMEOUT";
			switch (io.useProtocol) {
				case (-1):
				case (int)Enum.Protocol.Ascii: {
						string request = string.Empty, rec = string.Empty;
						if (io.module.moduleType == (int)Enum.Module.MicroDIO) {
                            request = string.Format("~{0:X2}PT{1:X4}", io.netAddress, timeout);
                        }
						p.cmd = request;
						// Saved under "DI_PERIOD_TIMEOUT" as "7E" plus "PT03E8" in the example;
						// GetDIPeriodTimeout reads it back after skipping four characters.
						if (io.hasOfflineCmdList && !io.module.remote8K) {
                            int iIndex = -1;

                            string strVal = string.Empty;
                            strVal = request.Substring(3);
                            string strChar = string.Format("{0:X2}", Convert.ToByte(request[0]));
                            string strCmdName = "DI_PERIOD_TIMEOUT";
                            io.SetCmd(ref iIndex, strChar, strCmdName, strVal, ref rec);
                            if (iIndex < 0)
                                r = (short)Enum.Err.WriteFil;
                            else
                                r = (short)Enum.Err.NoErr;
                        }
						if (!io.isOffline) {
                            r = io.doDCONCmd(p, ref rl, request, ref rec, ref rs);
                        }
                        // A good reply only records the response time and reply text on p.
                        if (r == (int)Enum.Err.NoErr) {
                            p.responseTime = rs;
                            p.rec = rec;
                            if (!(rec[0] == '!')) {
                                r = (int)Enum.Err.ErrRec;
                            }
                        }
                        break;
                    }
                case (int)Enum.Protocol.ModbusRTU:
                case (int)Enum.Protocol.ModbusRTUProtel:
                case (int)Enum.Protocol.ModbusTcp: {
						ushort address = 0x01;
						ushort function = 0x1F2;
						ushort[] cmdWrite = new ushort[14];
						if (!ModbusTool.GetModbusCmd(io, ref p, (int)io.useProtocol, 1, ref address,
						ref function)) {
							Document.TLog(io.module.ID, p.cmdName + " not supported");
							function = 0x1F2;
						}
						// The cast keeps the 16 bits, so 40000 is sent as the short -25536, which
						// has the same bit pattern 0x9C40.
						short data = (short)timeout;
						r = ModFun.modWriteInt(io, ref p, function, data);
                        break;
                    }
                default:
                    r = (short)Enum.Err.NspProtocolFormat;
                    break;
            }
            return r;
        }

        #endregion
        #region "讀DI Filter警報起始時間" GET_DI_PERIOD_TIMEOUT
        /// <summary>
        /// Reads the DI period timeout in ms into timeout and returns an Enum.Err code.
        /// </summary>
        public static short GetDIPeriodTimeout(CIO io, ref CmdDebug p, ref ushort timeout) {
            short r = 0, rl = 0, rs = 0;
            int iIndex = -1;
            string sDescr = string.Empty, strRead = string.Empty, strCmdName = string.Empty;

            p.cmdType = (int)Enum.Protocol.GetConfig;
            p.cmdName = "DI_PERIOD_TIMEOUT";
            switch (io.useProtocol) {
                case (-1):
                case (int)Enum.Protocol.Ascii: {
						string request = string.Empty;
						string rec = string.Empty, szChar = string.Empty, strVal = string.Empty;
						if (io.module.moduleType == (int)Enum.Module.MicroDIO) {
                            request = string.Format("~{0:X2}PT", io.netAddress);
                        }
                        else {

                        }
                        p.cmd = request;
                        iIndex = -1;
                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                            strCmdName = "DI_PERIOD_TIMEOUT";
                            strRead = io.GetCmd(strCmdName, ref iIndex);
                            if (strRead == string.Empty || iIndex < 0)
                                r = (short)Enum.Err.WriteFil;
                            else {
                                szChar = Convert.ToChar(Convert.ToByte(strRead.Substring(strRead.Length - 3, 2), 16)).ToString();
                                // Four value digits follow "7EPT", so the entry "7EPT03E821F"
                                // rebuilds "!0103E8" for address 1.
                                strVal = strRead.Substring(4, 4);
                                rec = string.Format("{0}{1:X2}{2}", szChar, io.netAddress, strVal);
                                r = (short)Enum.Err.NoErr;
                            }
                        }
						if (!io.isOffline) {
                            r = io.doDCONCmd(p, ref rl, request, ref rec, ref rs);
                        }
                        if ((r == (int)Enum.Err.NoErr) && (rec[0] == '!')) {
                            p.responseTime = rs;
                            p.rec = rec;
                            // Reads four hex digits at index 3, so "!0103E8" gives 1000.
                            timeout = Convert.ToUInt16(rec.Substring(3, 4), 16);
                            if (io.hasOfflineCmdList && !io.module.remote8K) {
                                iIndex = -1;
                                strCmdName = "DI_PERIOD_TIMEOUT";
                                // GetCmd is called only to find iIndex; the entry is rewritten in
                                // the same "7EPT…21F" layout the offline branch parses.
                                strRead = io.GetCmd(strCmdName, ref iIndex);

                                strVal = rec.Substring(3);
                                strRead = "7EPT" + strVal + "21F";
                                string strWrite = io.UpdateCmd(ref iIndex, "DI_PERIOD_TIMEOUT", strRead);
                            }
                            // Unlike the other getters here, the description ("1000ms" in the
                            // example) is updated on every good ASCII read, with or without an
                            // offline list.
                            sDescr = Convert.ToString(timeout).ToString() + "ms";
                            io.UpdateDescr(ref io, p.cmdName, sDescr);
                        }
                        break;
                    }
                case (int)Enum.Protocol.ModbusRTU:
                case (int)Enum.Protocol.ModbusRTUProtel:
                case (int)Enum.Protocol.ModbusTcp: {
						ushort address = 0x0003;
						ushort function = 0x1F2;
						string strData = string.Empty;
						if (!ModbusTool.GetModbusCmd(io, ref p, (int)io.useProtocol, 1, ref address,
						ref function)) {
							Document.TLog(io.module.ID, p.cmdName + " not supported");
							address = 0x0003;
							function = 0x1F2;
						}
						ushort data = 0;
						r = ModFun.modReadInt(io, ref p, address, function, ref data);
						if (r == (int)Enum.Err.NoErr) {
							// The 16-bit word is used as it is, and the description is the value
							// followed by "ms".
							timeout = (ushort)data;
							sDescr = Convert.ToString(timeout).ToString() + "ms";
							io.UpdateDescr(ref io, p.cmdName, sDescr);
						}
						break;
					}
				default:
					r = (short)Enum.Err.NspProtocolFormat;
					break;
			}
			return r;
		}
		#endregion
	}
}
