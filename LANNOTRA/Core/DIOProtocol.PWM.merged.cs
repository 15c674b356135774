// DIOProtocol: the PWM and DI pulse members that only DIOProtocol.4.2.cs, 5.2.cs, 6.2.cs, 7.2.cs, 9.2.cs and 10.cs held,
// merged here because those files repeat the rest of the class and stay out of the build.
using System;

namespace LANNOTRA
{
    public static partial class DIOProtocol
    {
        public const short ERR_NoError = (short)ErrorCode.NoError;

        public static short GetPWMDuty(CIO io, ref CmdDebug p, short chIndex, ref float duty)
        {
            // rCnt and respTime are filled by the transport calls. rCnt is the byte count that
            // ModbusByteToStr uses to turn the reply into text, and respTime is copied into
            // p.responseTime.
            short rCnt = 0;
            short respTime = 0;
            // result starts at 0. On the DCON path the offline-list step sets it first, and the
            // live exchange then replaces it. A reply that does not start with '!' finally turns
            // it into 12.
            short result = 0;

            int offlineIndex = -1;
            string value = String.Empty;
            string cmdItem = String.Empty;
            string offlineCmd = String.Empty;

            // cmdName is set before the Modbus lookup, which is handed p. The lookup therefore
            // sees the channel prefix from Var.CHStr followed by PWM_DUTY.
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = Var.CHStr(chIndex) + "PWM_DUTY";

            // Only useProtocol below 1 takes the DCON branch. Every other value goes to the Modbus
            // branch, including values past the Modbus range.
            if (io.useProtocol < 1) {
                String dcmd = String.Empty;
                String dresp = String.Empty;

                // On XN modules the channel is written as two hex digits when the module has more
                // than 16 PWM channels, and as one digit otherwise. Address 1, channel 3 gives
                // $01C3D, or $01C03D on a 32-channel module.
                if (io.module.moduleType == (short)Var.ModuleType.XN) {
                    if (io.module.pwmCh > 16) // module max support 32 ch PWM
                        dcmd = String.Format("${0:X2}C{1:X2}D", io.netAddress, chIndex);
                    else
                        dcmd = String.Format("${0:X2}C{1:X1}D", io.netAddress, chIndex);
                }
                else {
                    // Other module types address a slot as well. Address 1, slot 2, channel 3
                    // gives $01S2C3D.
                    dcmd = String.Format("${0:X2}S{1:X1}C{2:X1}D", io.netAddress, io.slotLocate, chIndex);
                }

                // p.cmd must be set here, because doDCONCmd is given both p and p.cmd.
                p.cmd = dcmd;

                // With an offline command list (and not remote8K), a reply is rebuilt from the
                // stored CHn_PWM_DUTY entry. An offline module therefore still yields the last
                // saved duty. The entry has the layout written further down: 24C, the channel
                // digit(s), D, the reply data, then 21F.
                if (io.hasOfflineCmdList && !io.module.remote8K) {
                    offlineIndex = -1;
                    value = String.Empty;
                    cmdItem = String.Empty;
                    cmdItem = String.Format("CH{0}_PWM_DUTY", chIndex);
                    value = io.GetCmd(cmdItem, ref offlineIndex);
                    // A missing entry or slot gives 15. When the module is online, the live
                    // exchange below replaces this code.
                    if (value == String.Empty || offlineIndex < 0) {
                        result = 15;
                    }
                    else {
                        // The two characters before the entry's last one are read as a hex byte
                        // and turned into the reply's first character. An entry ending in 21F
                        // gives '!', so the rebuilt reply passes the '!' test below.
                        string check = Convert.ToChar(Convert.ToByte(value.Substring(value.Length - 3, 2), 16)).ToString();
                        string cmdStr = String.Empty;

                        // The stored prefix is five characters long (24C3D) with a one-digit
                        // channel and six (24C03D) with two. The four data characters therefore
                        // start at 5 or 6, following the same pwmCh > 16 test used when the entry
                        // is written back.
                        if (io.module.pwmCh > 16) // module max support 32 ch PWM
                            cmdStr = value.Substring(6, 4); // after prefix
                        else
                            cmdStr = value.Substring(5, 4); // after prefix

                        // The rebuilt reply is the leading character, the address as two hex
                        // digits, then the four data characters, for example !0150.0. This is the
                        // same layout a live reply is parsed with.
                        dresp = String.Format("{0}{1:X2}{2}", check, io.netAddress, cmdStr);

                        result = 0;
                    }
                }

                // An online module always goes to the wire, so the reply rebuilt from the list
                // survives only when the module is offline. Offline without a list leaves dresp
                // empty and result 0, and the length test below then turns that into 12.
                if (!io.isOffline) {
                    result = io.doDCONCmd(p, ref rCnt, p.cmd, ref dresp, ref respTime);
                }

                if (result == 0) {
                    p.responseTime = respTime;
                    p.rec = dresp;

                    // The duty is the four characters after the '!' and the two address digits,
                    // parsed with Var.provider: !0150.0 gives 50.0. A reply that is empty or
                    // starts with another character yields 12, and duty keeps the caller's value.
                    if (dresp.Length > 0 && dresp[0] == '!') {
                        duty = Convert.ToSingle(dresp.Substring(3, 4), Var.provider);

                        // After a good read, the list entry is rewritten from this reply so that a
                        // later offline read returns the same value. The description is then set
                        // to the duty.
                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                            offlineIndex = -1;
                            cmdItem = String.Empty;

                            cmdItem = String.Format("CH{0}_PWM_DUTY", chIndex);
                            value = io.GetCmd(cmdItem, ref offlineIndex);
                            // response is everything after the address. The stored entry therefore
                            // holds the whole reply data, including any characters past the four
                            // that were parsed.
                            string response = (dresp).Substring(3);

                            // The channel digit count here must follow the same pwmCh > 16 rule as
                            // the offline read above. Otherwise that read would take its four
                            // characters from the wrong offset.
                            if (io.module.pwmCh > 16) // module max support 32 ch PWM
                                value = "24C" + chIndex.ToString("X2") + "D" + response + "21F";
                            else
                                value = "24C" + chIndex.ToString("X") + "D" + response + "21F";

                            // UpdateCmd is given the slot index that GetCmd just found for the
                            // same item name.
                            string ret = io.UpdateCmd(ref offlineIndex, cmdItem, value);

                            String tmp = duty.ToString();
                            io.UpdateDescr(ref io, cmdItem, tmp);
                        }

                        result = 0;
                    }
                    else
                        result = 12;
                }
            }
            else {
                // On the Modbus path, the lookup's first output goes where the DI readers below
                // pass a function code, and its second output goes where they pass the register
                // address. modReadInt receives them in that order.
                ushort address = 0;
                ushort size = 0;
                String unit = String.Empty;
                // When the table has no PWM_DUTY entry for the module, the miss is logged and a
                // fixed request is sent instead.
                if (!ModbusTable.GetModbus(io, p, ref address, ref size)) {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // address now serves as the function code 03, read holding registers: one
                    // register at 0x02C0 plus the channel. Channel 3 on address 1 gives 01 03 02
                    // C3 00 01.
                    address = 3;
                    p.cmd = String.Format("{0:X2} {1:X2} 02 {2:X2} 00 01",
                        io.netAddress, address, 0xC0 + chIndex);

                    // ModbusStrToByte turns the spaced hex text into bytes. The buffer named
                    // request receives the reply, and it has 1024 bytes of room.
                    Byte[] cByte = Protocol.ModbusStrToByte(p.cmd);
                    Byte[] request = new byte[1024];
                    result = io.doModbusCmd(p, (Int16)cByte.Length, cByte, ref rCnt, request, ref respTime);

                    if (result == 0) {
                        // Reply bytes 3 and 4 are the register value, high byte first, in tenths:
                        // 01 F4 is 500, which gives 50.0. This path combines the bytes without a
                        // signed cast.
                        duty = (request[3] * 256 + request[4]) / 10.0f;
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(request, rCnt);

                        result = 0;
                    }
                    else {
                        // On failure the received bytes are still recorded in p.rec, and duty
                        // stays as the caller passed it.
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(request, rCnt);
                    }
                }
                else {
                    // The register is read unsigned and then cast to Int16 before scaling. 0xFFF6
                    // therefore gives -1.0, and 500 gives 50.0.
                    ushort usDuty = 0;
                    result = ModFun.modReadInt(io, ref p, address, size, ref usDuty);
                    if (result == 0) {
                        duty = ((Int16)usDuty) / 10.0f;
                    }

                    // The description is refreshed even when the read failed. In that case it
                    // shows the caller's incoming duty.
                    string tmp = duty.ToString();
                    io.UpdateDescr(ref io, p.cmdName, tmp);

                    // Until the first update pass has finished, the value is written back through
                    // SetPWMDuty. That call uses its own CmdDebug flagged needUpdateSetCmd, so the
                    // caller's p keeps this read's command and reply. The write-back runs whether
                    // or not the read succeeded.
                    if (!io.hasFinishFirstUpdate) {
                        CmdDebug cmdInfo = new CmdDebug("SET");
                        cmdInfo.needUpdateSetCmd = true;
                        SetPWMDuty(io, ref cmdInfo, chIndex, duty);
                        cmdInfo.needUpdateSetCmd = false;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Writes the PWM frequency of channel chIndex. useProtocol -1 and 0 send a DCON command
        /// with the frequency as decimal text. Values 1 to 3 write it over Modbus as a 32-bit value
        /// spread over two registers. Any other value returns 13 without sending anything.
        /// </summary>
        public static short SetPWMFrequency(CIO io, ref CmdDebug p, short chIndex, uint freq)
        {
            short rCnt = 0;
            short respTime = 0;
            short result = 0;

            // cmdName is set before the table lookup, which is given p and so looks up CHn
            // PWM_FREQ.
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = Var.CHStr(chIndex) + "PWM_FREQ";

            switch (io.useProtocol) {
                case -1:
                case 0:
                    String dcmd = String.Empty;

                    string dresp = String.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN) {
                        // The frequency is written with at least six decimal digits: 1000 on
                        // channel 2 of address 1 gives $01C2F001000. The custom format pads but
                        // never cuts, so values above 999999 print more digits. The channel always
                        // uses one hex digit here.
                        dcmd = String.Format("${0:X2}C{1:X1}F{2:000000}", io.netAddress, chIndex, freq);
                    }
                    else {
                        dcmd = String.Format("${0:X2}S{1:X1}C{2:X1}F{3:000000}", io.netAddress, io.slotLocate, chIndex, freq);
                    }

                    p.cmd = dcmd;

                    // With an offline list, the command is saved under CHn_PWM_FREQUENCY. The
                    // first argument is the hex code of the leading character, 24 for '$', and the
                    // value is the text after '$' and the address, for example C2F001000. dresp is
                    // passed by reference, and offline it is what the reply test below reads.
                    if (io.hasOfflineCmdList && !io.module.remote8K) {
                        int offlineIndex = -1;
                        string value = String.Empty;

                        value = dcmd.Substring(3);
                        string itemName = String.Format("CH{0}_PWM_FREQUENCY", chIndex);

                        io.SetCmd(ref offlineIndex, String.Format("{0:X2}", Convert.ToByte(dcmd[0])),
                                        itemName, value, ref dresp);

                        // No slot gives 15. An online module replaces this code with the live
                        // exchange's result.
                        if (offlineIndex < 0)
                            result = 15;
                        else
                            result = 0;
                    }

                    if (!io.isOffline) {
                        result = io.doDCONCmd(p, ref rCnt, p.cmd, ref dresp, ref respTime);
                    }

                    if (result == 0) {
                        p.responseTime = respTime;
                        p.rec = dresp;

                        // A good transport result still becomes 12 when the reply is empty or does
                        // not start with '!'.
                        if (dresp.Length == 0 || dresp[0] != '!') {
                            result = 12;
                        }
                    }

                    break;
                case 1:
                case 2:
                case 3:
                    ushort address = 0;
                    ushort size = 0;
                    String unit = String.Empty;
                    // With no table entry the miss is logged, and a function 16 (write multiple
                    // registers) frame is built by hand.
                    if (!ModbusTable.GetModbus(io, p, ref address, ref size)) {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        address = 16;

                        // The 32-bit frequency is split into 16-bit halves and sent low word
                        // first, each word high byte first. 100000 is 0x000186A0, so the data
                        // bytes are 86 A0 00 01, written to two registers starting at 0x02E0 plus
                        // twice the channel.
                        ushort cfgHi = (ushort)(freq / 65536);
                        ushort cfgLo = (ushort)(freq % 65536);

                        p.cmd = String.Format("{0:X2} {1:X2} 02 {2:X2} 00 02 04 {3:X2} {4:X2} {5:X2} {6:X2}",
                            io.netAddress, address, 0xe0 + chIndex * 2, cfgLo/256, cfgLo%256, cfgHi/256, cfgHi%256);

                        Byte[] cByte = Protocol.ModbusStrToByte(p.cmd);
                        Byte[] request = new byte[1024];
                        result = io.doModbusCmd(p, (Int16)cByte.Length, cByte, ref rCnt, request, ref respTime);

                        if (result == 0) {
                            p.responseTime = respTime;
                            p.rec = Protocol.ModbusByteToStr(request, rCnt);

                            result = 0;
                        }
                        else {
                            p.responseTime = respTime;
                            p.rec = Protocol.ModbusByteToStr(request, rCnt);
                        }
                    }
                    else {
                        // The table path writes the whole uint through modWriteLong, with size
                        // (the lookup's second output) in the address position.
                        result = ModFun.modWriteLong(io, ref p, size, freq, false);
                    }
                    break;
                default:
                    // Any useProtocol outside -1 to 3 returns 13, and nothing is sent.
                    result = 13;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Reads channel chIndex's PWM frequency into freq, mirroring SetPWMFrequency. A DCON reply
        /// carries six decimal digits. Modbus holds the value low word first in two registers. freq
        /// is assigned only after a successful parse or read.
        /// </summary>
        public static short GetPWMFrequency(CIO io, ref CmdDebug p, short chIndex, ref uint freq)
        {
            short rCnt = 0;
            short respTime = 0;
            short result = 0;

            String disp = String.Empty;
            int offlineIndex = -1;

            String value = String.Empty;
            String cmdItem = String.Empty;
            String offlineCmd = String.Empty;

            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = Var.CHStr(chIndex) + "PWM_FREQ";

            if (io.useProtocol < 1) {
                String dcmd = String.Empty;
                String dresp = String.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN) {
                    // $01C2F queries channel 2 of address 1. Here the channel is always one hex
                    // digit, unlike the duty read.
                    dcmd = String.Format("${0:X2}C{1:X1}F", io.netAddress, chIndex);
                }
                else {
                    dcmd = String.Format("${0:X2}S{1:X1}C{2:X1}F", io.netAddress, io.slotLocate, chIndex);
                }

                p.cmd = dcmd;

                offlineIndex = -1;
                // The offline lookup uses CHn_PWM_FREQUENCY, the same item name that
                // SetPWMFrequency stores under and this method rewrites below.
                if (io.hasOfflineCmdList && !io.module.remote8K) {
                    offlineIndex = -1;
                    disp = String.Empty;
                    cmdItem = String.Empty;
                    cmdItem = String.Format("CH{0}_PWM_FREQUENCY", chIndex);
                    value = io.GetCmd(cmdItem, ref offlineIndex);
                    if (value == String.Empty || offlineIndex < 0) {
                        result = 15;
                    }
                    else {
                        // The six digits are taken after the five-character prefix (24C, one
                        // channel digit, F) of the entry written back below.
                        string check = Convert.ToChar(Convert.ToByte(value.Substring(value.Length - 3, 2), 16)).ToString();
                        string cmdStr = value.Substring(5, 6); // after prefix
                        // The rebuilt reply, for example !01001000, has the same layout as a live
                        // reply.
                        dresp = String.Format("{0}{1:X2}{2}", check, io.netAddress, cmdStr);

                        result = 0;
                    }
                }

                // As in the duty read, an online module always replaces the list result with the
                // live exchange.
                if (!io.isOffline) {
                    result = io.doDCONCmd(p, ref rCnt, p.cmd, ref dresp, ref respTime);
                }

                if (result == 0) {
                    p.responseTime = respTime;
                    p.rec = dresp;
                    if (dresp.Length > 0 && dresp[0] == '!') {
                        // The value is the six decimal digits after '!' and the address: !01001000
                        // gives 1000. Convert.ToUInt32 without a base parses decimal text.
                        freq = Convert.ToUInt32(dresp.Substring(3, 6));

                        // The entry is stored back as 24C, channel, F, reply data, 21F, and the
                        // description shows the frequency.
                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                            offlineIndex = -1;
                            disp = String.Empty;
                            cmdItem = String.Empty;

                            cmdItem = String.Format("CH{0}_PWM_FREQUENCY", chIndex);
                            value = io.GetCmd(cmdItem, ref offlineIndex);
                            string response = (dresp).Substring(3);

                            value = "24C" + chIndex.ToString("X") + "F" + response + "21F";

                            string ret = io.UpdateCmd(ref offlineIndex, cmdItem, value);

                            disp = freq.ToString();
                            io.UpdateDescr(ref io, cmdItem, disp);
                        }

                        result = 0;
                    }
                    else
                        result = 12;
                }
            }
            else {
                ushort address = 0;
                ushort size = 0;
                String unit = String.Empty;
                if (!ModbusTable.GetModbus(io, p, ref address, ref size)) {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // address becomes function code 03, reading two registers from 0x02E0 plus
                    // twice the channel. This is the block that SetPWMFrequency's fallback writes.
                    address = 3;
                    p.cmd = String.Format("{0:X2} {1:X2} 02 {2:X2} 00 02",
                        io.netAddress, address, 0xe0 + chIndex * 2);

                    Byte[] cByte = Protocol.ModbusStrToByte(p.cmd);
                    Byte[] request = new byte[1024];
                    result = io.doModbusCmd(p, (Int16)cByte.Length, cByte, ref rCnt, request, ref respTime);

                    if (result == 0) {
                        // Bytes 3–4 are the low word and bytes 5–6 the high word, each high byte
                        // first. For example, 86 A0 00 01 gives 0x86A0 + 1 × 65536 = 100000.
                        freq = (uint)(request[3] * 256) + (uint)request[4] + (uint)(request[5] * 65536 * 256) + (uint)request[6] * 65536;
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(request, rCnt);

                        result = 0;
                    }
                    else {
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(request, rCnt);
                    }
                }
                else {
                    uint udFreq = 0;
                    // modReadLong fills udFreq, and freq takes it only on success. The description
                    // and the write-back below use freq either way, so after a failure they carry
                    // the caller's value.
                    result = ModFun.modReadLong(io, ref p, address, size, ref udFreq, false);
                    if (result == 0) {
                        freq = udFreq;
                    }

                    disp = freq.ToString();
                    io.UpdateDescr(ref io, p.cmdName, disp);

                    // Before the first update pass finishes, the value is echoed to
                    // SetPWMFrequency with a separate CmdDebug, as GetPWMDuty does.
                    if (!io.hasFinishFirstUpdate) {
                        CmdDebug cmdInfo = new CmdDebug("SET");
                        cmdInfo.needUpdateSetCmd = true;
                        SetPWMFrequency(io, ref cmdInfo, chIndex, freq);
                        cmdInfo.needUpdateSetCmd = false;
                    }
                }


            }
            return result;
        }

		/// <summary>
		/// Writes channel chIndex's PWM duty. DCON sends the text from Utility.Float2Str(duty, 2,
		/// 1). Modbus sends duty times ten as one register, truncated toward zero, so 12.34 becomes
		/// 123. Any protocol other than the five constants in the switch returns
		/// Var.E_MODULE_RESERVED_COMMAND.
		/// </summary>
		public static short SetPWMDuty(CIO io, ref CmdDebug p, short chIndex, float duty)
		{
			// chksumEn and chksumDis sit where the other methods pass the reply length and the
			// response time. chksumDis is copied into p.responseTime, and chksumEn sizes the
			// Modbus reply text.
			short chksumEn = 0;
			short chksumDis = 0;
			short err = 0;

			p.cmdType = CmdDebug.CT_SET;
			p.cmdName = Var.CHStr(chIndex) + "PWM_DUTY";

			switch (io.useProtocol)
			{
				case Var.pDCON:
				case Var.pDCONWithChkSum:
					string toHost0 = string.Empty;
					string toHost1 = string.Empty;

					// Var.MOUDLE_TYPE_REMOTE modules write the channel as two hex digits above 16
					// (0x10) PWM channels and one otherwise. Other module types add the slot
					// number.
					if (io.module.moduleType == Var.MOUDLE_TYPE_REMOTE)
					{
						if (io.module.pwmCh > 0x10)
							toHost0 = string.Format("${0:X2}C{1:X2}D{2}", io.netAddress, chIndex, Utility.Float2Str(duty, 2, 1));
						else
							toHost0 = string.Format("${0:X2}C{1:X1}D{2}", io.netAddress, chIndex, Utility.Float2Str(duty, 2, 1));
					}
					else
					{
						toHost0 = string.Format("${0:X2}S{1:X1}C{2:X1}D{3}", io.netAddress, io.slotLocate, chIndex, Utility.Float2Str(duty, 2, 1));
			  		}

					p.cmd = toHost0;

					// The offline list entry is CHn_PWM_DUTY, the item GetPWMDuty reads back. A
					// missing slot gives Var.E_NOTFOUD_CMDDATA unless the live exchange replaces
					// it.
					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						int indexOfCmd = -1;
						string cmdBodyAll = string.Empty;
						cmdBodyAll = toHost0.Substring(3);
						string descr = string.Empty;

						descr = string.Format("CH{0}_PWM_DUTY", chIndex);
						io.SetCmd(ref indexOfCmd, string.Format("{0:X2}", Convert.ToByte(toHost0[0])), descr, cmdBodyAll, ref toHost1);

						if (indexOfCmd < 0) err = Var.E_NOTFOUD_CMDDATA;
						else err = 0;
					}
					// only connected DCON module
					if (!io.isOffline)
					{
						// For an online module the live result replaces the list result.
						err = io.doDCONCmd(p, ref chksumEn, p.cmd, ref toHost1, ref chksumDis);
					}

					if (err == Var.noErrorCode)
					{
						p.responseTime = chksumDis;
						p.rec = toHost1;

						// The reply's first character must be Var.c_CmdSuccess. Otherwise the
						// result becomes Var.E_DEVICE_NO_RESPONSE, even though a reply arrived.
						if (toHost1[0] != Var.c_CmdSuccess)
						{
							err = Var.E_DEVICE_NO_RESPONSE;
						}
					}
					break;
				case Var.pMODBUS_ASCII:
				case Var.pMODBUS_RTU:
				case Var.pMODBUS_TCP:
					ushort addr = 0;
					ushort writeCnt = 0;
					string toText = string.Empty;

					// With no table entry, function 06 (write single register) is sent to 0x020C
					// plus the channel, carrying duty times ten high byte first. 50.0 on channel 3
					// of address 1 gives 01 06 02 0F 01 F4.
					if (!ModbusTable.GetModbus(io, p, ref addr, ref writeCnt))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");

						addr = 6;
						p.cmd = string.Format("{0:X2} {1:X2} 02 {2:X2} {3:X2} {4:X2}", io.netAddress, addr, (12 + chIndex), (int)(duty * 10 / 256), ((int)(duty * 10) % 256));
						byte[] snd = Protocol.ModbusStrToByte(p.cmd);
						byte[] rec = new byte[1024];
						err = io.doModbusCmd(p, (short)snd.Length, snd, ref chksumEn, rec, ref chksumDis);
						if (err == Var.noErrorCode)
						{
							p.responseTime = chksumDis;
							p.rec = Protocol.ModbusByteToStr(rec, chksumEn);
							err = 0;
						}
						else
						{
							p.responseTime = chksumDis;
							p.rec = Protocol.ModbusByteToStr(rec, chksumEn);
						}
					}
					else
					{
						// The table path writes duty times ten as a signed 16-bit value. writeCnt,
						// the lookup's second output, is passed as the register address.
						err = ModFun.modWriteInt(io, ref p, writeCnt, (short)(duty * 10));
					}
					break;
		 		default:
			 		err = Var.E_MODULE_RESERVED_COMMAND;
		        	break;
			}

			return err;
		}

        public static short GetPWMDIOStatus(CIO io, ref CmdDebug p, byte[] pwmBitArr, byte[] diBitArr)
        {
            short returnedLength = 0;
            short responseTime = 0;
            short ret = 0;
            p.cmdType = -1;
            p.cmdName = "PWM_DIO_STATUS";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // @01DI queries an XN module at address 1. Other module types put S and the
                    // slot before DI.
                    cmd = string.Format("@{0:X2}DI", io.netAddress);
                }
                else
                {
                    cmd = string.Format("@{0:X2}S{1}DI", io.netAddress, io.slotLocate);
                }
                p.cmd = cmd;
                // An offline module gets a fixed all-zero reply, so no channel reads as on. The
                // reply has eight hex digits above 16 PWM channels and four otherwise. No offline
                // list is consulted.
                if (io.isOffline)
                {
                    if (io.module.pwmCh > 0x10)
                    {
                        rec = "!0100000000";
                    }
                    else
                    {
                        rec = "!010000";
                    }
                    ret = 0;
                }
                else
                {
                    ret = io.doDCONCmd(p, ref returnedLength, cmd, ref rec, ref responseTime);
                }
                if (ret == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    uint statusBits = 0;
                    if (rec[0] == '!')
                    {
                        // For these IDs the reply holds two hex digits of PWM bits followed by two
                        // of DI bits. !011203 gives PWM 0x12 and DI 0x03.
                        if ((((io.module.ID == "7088") || (io.module.ID == "7088D")) || (io.module.ID == "7088B")) || (io.module.ID == "7088BD"))
                        {
                            statusBits = Convert.ToUInt16(rec.Substring(3, 2), 0x10);
                            Protocol.toBinary(statusBits, io.module.pwmCh, pwmBitArr);
                            statusBits = Convert.ToUInt16(rec.Substring(5, 2), 0x10);
                            Protocol.toBinary(statusBits, io.module.diCh, diBitArr);
                        }
                        else
                        {
                            // Other modules carry only PWM bits: eight hex digits above 16
                            // channels, four otherwise. For example, !01000F marks the lowest four
                            // channels. diBitArr is left untouched.
                            if (io.module.pwmCh > 0x10)
                            {
                                statusBits = Convert.ToUInt32(rec.Substring(3, 8), 0x10);
                            }
                            else
                            {
                                statusBits = Convert.ToUInt16(rec.Substring(3, 4), 0x10);
                            }
                            Protocol.toBinary(statusBits, io.module.pwmCh, pwmBitArr);
                        }
                        ret = 0;
                    }
                    else
                    {
                        // A reply that does not start with '!' gives 12, and the arrays are not
                        // filled.
                        ret = 12;
                    }
                }
            }
            else
            {
                // The Modbus table is searched under PWM_ON_STATUS, not the PWM_DIO_STATUS name
                // set for DCON.
                p.cmdType = -1;
                p.cmdName = "PWM_ON_STATUS";
                ushort modAddr = 0;
                ushort modStartAddr = 0;
                string emsg = string.Empty;
                if (!ModbusTable.GetModbus(io, p, ref modAddr, ref modStartAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // The fallback is a function 01 read of pwmCh coils from 0000. Only reply byte
                    // 3 is passed on, and that byte holds the first eight coils.
                    modAddr = 1;
                    p.cmd = string.Format("{0:X2} {1:X2} 00 00 00 {2:X2}", io.netAddress, modAddr, io.module.pwmCh);
                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rec = new byte[0x400];
                    ret = io.doModbusCmd(p, (short) cmd.Length, cmd, ref returnedLength, rec, ref responseTime);
                    if (ret == 0)
                    {
                        Protocol.toBinary(rec[3], io.module.pwmCh, pwmBitArr);
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, returnedLength);
                        ret = 0;
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, returnedLength);
                    }
                }
                else
                {
                    // count is the coil byte count that toByte gives for pwmCh. The bytes are
                    // joined low byte first, so {0x0F, 0x01} becomes 0x010F. The joined bits are
                    // applied only when the read succeeded.
                    byte count = 0;
                    count = (byte) toByte(io.module.pwmCh);
                    byte[] modData = new byte[count];
                    short modNum = io.module.pwmCh;
                    ret = ModFun.modReadCoils(io, ref p, modAddr, modStartAddr, modNum, count, modData);
                    uint coilBits = 0;
                    for (int i = 0; i < count; i++)
                    {
                        coilBits += (uint) modData[i] << (8 * i);
                    }
                    if (ret == 0)
                    {
                        Protocol.toBinary(coilBits, io.module.pwmCh, pwmBitArr);
                    }
                }
                // For the same four IDs the DI coils are read next. ret then holds this read's
                // result, replacing the PWM read's.
                if ((((io.module.ID == "7088") || (io.module.ID == "7088D")) || (io.module.ID == "7088B")) || (io.module.ID == "7088BD"))
                {
                    p.cmdType = -1;
                    p.cmdName = "PWM_DI_STATUS";
                    if (!ModbusTable.GetModbus(io, p, ref modAddr, ref modStartAddr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // The fallback is a function 01 read of diCh coils starting at 0x0020. As
                        // with the PWM coils, only reply byte 3 is passed on.
                        modAddr = 1;
                        p.cmd = string.Format("{0:X2} {1:X2} 00 20 00 {2:X2}", io.netAddress, modAddr, io.module.diCh);
                        byte[] buffer2 = Protocol.ModbusStrToByte(p.cmd);
                        byte[] buffer3 = new byte[0x400];
                        ret = io.doModbusCmd(p, (short) buffer2.Length, buffer2, ref returnedLength, buffer3, ref responseTime);
                        if (ret == 0)
                        {
                            Protocol.toBinary(buffer3[3], io.module.diCh, diBitArr);
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(buffer3, returnedLength);
                            ret = 0;
                        }
                        else
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(buffer3, returnedLength);
                        }
                    }
                    else
                    {
                        // The table path reads one byte of coils, so at most eight DI bits come
                        // back.
                        byte[] buffer4 = new byte[1];
                        short diCount = io.module.diCh;
                        ret = ModFun.modReadCoils(io, ref p, modAddr, modStartAddr, diCount, 1, buffer4);
                        if (ret == 0)
                        {
                            Protocol.toBinary(buffer4[0], io.module.diCh, diBitArr);
                        }
                    }
                }
            }
            return ret;
        }

        public static short SetPWMStart(CIO io, ref CmdDebug p, uint enStatus)
        {
            short needIdLen = 0;
            short responseTime = 0, err = 0;
            p.cmdType = (short)IOCmdType.START;
            p.cmdName = "PWM";
            switch (io.useProtocol)
            {
                case (int)USEPROTOCOLTYPE.AUTO:
                case (int)USEPROTOCOLTYPE.DCON:
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // The mask's hex width depends on the module ID: four digits for 708816,
                        // eight for 608832, two otherwise. Mask 5 on address 1 gives @01DO05 by
                        // default. X2 is only a minimum, so a larger mask still prints all its
                        // digits.
                        if (io.module.ID == "708816")
                            cmd = string.Format("@{0:X2}DO{1:X4}", io.netAddress, enStatus);
                        else if (io.module.ID == "608832")
                            cmd = string.Format("@{0:X2}DO{1:X8}", io.netAddress, enStatus);
                        else
                            cmd = string.Format("@{0:X2}DO{1:X2}", io.netAddress, enStatus);
                    }
                    else
                    {
                        // With a slot the mask is also at least two hex digits, for example
                        // @01S2DO05.
                        cmd = string.Format("@{0:X2}S{1}DO{2:X2}", io.netAddress, io.slotLocate, enStatus);
                    }
                    p.cmd = cmd;
                    // Offline returns S_OK with a canned reply. p.rec and p.responseTime keep
                    // their old values, and no offline list is used.
                    if (io.isOffline)
                    {
                        err = (short)ErrorCode.S_OK;
                        rec = "!01";
                    }
                    else
                    {
                        err = io.doDCONCmd(p, ref needIdLen, cmd, ref rec, ref responseTime);
                        // Only a good exchange records the reply and the response time in p.
                        if (err == (short)ErrorCode.S_OK)
                        {
                            p.responseTime = responseTime;
                            p.rec = rec;
                        }
                        else
                        {
                            // On failure, a reply starting with '?' is reported as
                            // E_InvalidModuleResponse. If the watchdog timeout flag is set, an
                            // event also says that the module holds its safe values. Other
                            // failures keep doDCONCmd's code.
                            if (rec[0] == '?')
                            {
                                if (io.wdtTimeout)
                                {
                                    if (io.quit == false)
                                        EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                                }
                                err = (short)ErrorCode.E_InvalidModuleResponse;
                            }
                        }
                    }
                    break;
                case (int)USEPROTOCOLTYPE.MODBUS_RTU:
                case (int)USEPROTOCOLTYPE.MODBUS_ASCII:
                case (int)USEPROTOCOLTYPE.AUTO_MODBUS:
                    ushort addr = 0, len = 0;
                    string retStr = string.Empty;
                    if (!ModbusTable.GetModbus(io, p, ref addr, ref len))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        addr = 0xF;
                        short quantity = toByte(io.module.pwmCh);
                        // This is a fallback write-multiple-coils frame (function 0F). It sends
                        // the byte count the channels need and one byte of enStatus per eight
                        // channels, low byte first.
                        p.cmd = string.Format("{0:X2} {1:X2} 00 00 00 {2:X2} {3:X2}", io.netAddress, addr, io.module.pwmCh, quantity);
                        // Each pass appends one byte of the mask, lowest byte first. Mask 0x1234
                        // with quantity 2 appends 34 12.
                        for (int i = 0; i < quantity; i++)
                            p.cmd += string.Format(" {0:X2}", (enStatus >> (8 * i)) & 0xFF);
                        byte[] b = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rcvb = new byte[1024];
                        err = io.doModbusCmd(p, (short)b.Length, b, ref needIdLen, rcvb, ref responseTime);
                        // The watchdog event is raised on success and on failure alike, whenever
                        // wdtTimeout is set and io.quit is not.
                        if (err == (short)ErrorCode.S_OK)
                        {
                            if (io.wdtTimeout)
                            {
                                if (io.quit == false)
                                    EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                            }

                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rcvb, needIdLen);
                            err = (short)ErrorCode.S_OK;
                        }
                        else
                        {
                            if (io.wdtTimeout)
                            {
                                if (io.quit == false)
                                    EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                            }

                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rcvb, needIdLen);
                        }
                    }
                    else
                    {
                        // The table path uses the same low-byte-first packing. len, the lookup's
                        // second output, is the start coil, and pwmCh is the coil count.
                        byte quantity = 0;
                        quantity = (byte)toByte(io.module.pwmCh);
                        byte[] bArray = new byte[quantity];

                        for (int i = 0; i < quantity; i++)
                            bArray[i] = (byte)((enStatus >> (8 * i)) & 0xFF);
                        short tmpBit = io.module.pwmCh;
                        // The braces after this call only wrap the watchdog check. Both branches
                        // raise the same event.
                        err = ModFun.modWriteCoils(io, ref p, len, tmpBit, quantity, bArray);
                        {
                            if (err == (short)ErrorCode.S_OK)
                            {
                                if (io.wdtTimeout)
                                {
                                    if (io.quit == false)
                                        EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                                }
                            }
                            else
                            {
                                if (io.wdtTimeout)
                                {
                                    if (io.quit == false)
                                        EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                                }
                            }
                        }
                    }
                    break;
                default:
                    err = (short)ErrorCode.E_CheckUseProtocol;
                    break;
            }
            return err;
        }

        /// <summary>
        /// Writes channel chIndex's sync start flag, and on two module IDs its sync stop flag too.
        /// DCON sends both flags in one N command. Modbus writes one coil per flag, found under
        /// SYNC_START_PWM and SYNC_STOP_PWM, and sends nothing for a flag that has no table entry.
        /// </summary>
        public static short SetPWMSynChannel(CIO io, ref CmdDebug p, short chIndex, short startEnStatus, short stopEnStatus)
        {
            short needIdLen = 0;
            short responseTime = 0, err = 0;
            p.cmdType = (short)IOCmdType.PWM_CONFIG;
            p.cmdName = Var.CHStr(chIndex) + "_PWM_SYNCSTATE";
            switch (io.useProtocol)
            {
                case (int)USEPROTOCOLTYPE.AUTO:
                case (int)USEPROTOCOLTYPE.DCON:
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // For 708816 and 608832 the command carries bit 0 of startEnStatus and
                        // then stopEnStatus as a hex digit. Channel 2 with start 1 and stop 0
                        // gives $01C2N10; 608832 writes the channel as two digits. Other modules
                        // send only the start bit.
                        if (io.module.ID == "708816")
                            cmd = string.Format("${0:X2}C{1:X1}N{2:X}{3:X}", io.netAddress, chIndex, startEnStatus & 0x1, stopEnStatus);
                        else if (io.module.ID == "608832")
                            cmd = string.Format("${0:X2}C{1:X2}N{2:X}{3:X}", io.netAddress, chIndex, startEnStatus & 0x1, stopEnStatus);
                        else
                            cmd = string.Format("${0:X2}C{1:X1}N{2}", io.netAddress, chIndex, startEnStatus & 0x1);
                    }
                    else
                    {
                        cmd = string.Format("${0:X2}S{1:X1}C{2:X1}N{3}", io.netAddress, io.slotLocate, chIndex, startEnStatus & 0x1);
                    }
                    p.cmd = cmd;
                    // The command is also stored under CHn_PWM_SYNCSTATE, which GetPWMSynChannel
                    // rebuilds its reply from when offline.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int cmdIndex = -1;
                        string cc_value = cmd.Substring(3);
                        string chCmdName = string.Empty;
                        chCmdName = string.Format("CH{0}_PWM_SYNCSTATE", chIndex);
                        io.SetCmd(ref cmdIndex, (string.Format("{0:X2}", System.Convert.ToByte(cmd[0]))), chCmdName, cc_value, ref rec);

                        if (cmdIndex < 0)
                            err = (short)ErrorCode.E_BadCommandSet;
                        else
                            err = (short)ErrorCode.S_OK;
                    }
                    if (!io.isOffline)
                    {
                        err = io.doDCONCmd(p, ref needIdLen, p.cmd, ref rec, ref responseTime);
                    }

                    if (err == (short)ErrorCode.S_OK)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        // A reply not starting with '!' becomes E_InvalidModuleResponse.
                        if (rec[0] != '!')
                        {
                            err = (short)ErrorCode.E_InvalidModuleResponse;
                        }
                    }
                    break;
                case (int)USEPROTOCOLTYPE.MODBUS_RTU:
                case (int)USEPROTOCOLTYPE.MODBUS_ASCII:
                case (int)USEPROTOCOLTYPE.AUTO_MODBUS:
                    ushort addr = 0, len = 0;
                    string retStr = string.Empty;
                    // For Modbus, cmdName switches to the per-flag names the table is searched
                    // with, first the start flag's.
                    p.cmdType = (short)IOCmdType.PWM_CONFIG;
                    p.cmdName = Var.CHStr(chIndex) + "SYNC_START_PWM";
                    /**************  Set commands   **************/
                    if (!ModbusTable.GetModbus(io, p, ref addr, ref len))
                    {
                        // With no entry only a log line is written. No fallback frame is sent, and
                        // err keeps its earlier value of 0.
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        // The coil goes on only when startEnStatus equals 1. The DCON path sends
                        // startEnStatus & 1 instead, so 3 means on there and off here.
                        if (startEnStatus == 1)
                            err = ModFun.modWriteSingleCoil(io, ref p, len, true);
                        else
                            err = ModFun.modWriteSingleCoil(io, ref p, len, false);
                    }
                    // The stop flag is written only for IDs containing 708816 or equal to 608832;
                    // for other modules it is logged as not supported. err ends as the result of
                    // the last write made.
                    p.cmdName = Var.CHStr(chIndex) + "SYNC_STOP_PWM";
                    /**************  Set commands   **************/
                    if (io.module.ID.IndexOf("708816") >= 0)
                    {
                        if (ModbusTable.GetModbus(io, p, ref addr, ref len))
                        {
                            if (stopEnStatus == 1)
                                err = ModFun.modWriteSingleCoil(io, ref p, len, true);
                            else
                                err = ModFun.modWriteSingleCoil(io, ref p, len, false);
                        }
                    }
                    else if(io.module.ID == "608832")
                    {
                        if (ModbusTable.GetModbus(io, p, ref addr, ref len))
                        {
                            if (stopEnStatus == 1)
                                err = ModFun.modWriteSingleCoil(io, ref p, len, true);
                            else
                                err = ModFun.modWriteSingleCoil(io, ref p, len, false);
                        }
                    }
                    else
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    break;
                default:
                    err = (short)ErrorCode.E_CheckUseProtocol;
                    break;
            }
            return err;
        }

        /// <summary>
        /// Reads channel chIndex's sync start flag, and its sync stop flag on modules with 16 or
        /// more PWM channels. DCON returns both flags as digits in one reply; Modbus reads one coil
        /// for each. Outputs keep the caller's values when a read fails.
        /// </summary>
        public static short GetPWMSynChannel(CIO io, ref CmdDebug p, short chIndex, ref short startEnStatus, ref short stopEnStatus)
        {
            short needIdLen = 0;
            short responseTime = 0, err = 0;
            int cmdIndex = -1;
            string valStr = string.Empty;
            string cmdStr = string.Empty;
            string tmpStr = string.Empty;
            p.cmdType = (short)IOCmdType.PWM_CONFIG_GET;
            p.cmdName = Var.CHStr(chIndex) + "PWM_SYNCSTATE";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // Above 16 PWM channels the channel is two hex digits ($01C03N); otherwise it
                    // is one ($01C3N).
                    if (io.module.pwmCh > 16)
                        cmd = string.Format("${0:X2}C{1:X2}N", io.netAddress, chIndex);
                    else
                        cmd = string.Format("${0:X2}C{1:X1}N", io.netAddress, chIndex);
                }
                else
                {
                    cmd = string.Format("${0:X2}S{1:X1}C{2:X1}N", io.netAddress, io.slotLocate, chIndex);
                }

                p.cmd = cmd;
                // Offline, the reply is rebuilt from the stored entry. The data starts five
                // characters in for 708816 and for other modules, and six in for 608832. Two
                // digits are taken for those two IDs and one digit otherwise.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    cmdIndex = -1;
                    tmpStr = string.Empty;
                    tmpStr = string.Format("CH{0}_PWM_SYNCSTATE", chIndex);
                    cmdStr = io.GetCmd(tmpStr, ref cmdIndex);
                    if (cmdStr == string.Empty || cmdIndex < 0)
                        err = (short)ErrorCode.E_BadCommandSet;
                    else
                    {
						string ad = System.Convert.ToChar(System.Convert.ToByte(cmdStr.Substring(cmdStr.Length - 3, 2), 16)).ToString();
                        string cc_value = string.Empty;
                        if (io.module.ID.IndexOf("708816") >= 0)
                        {
                            cc_value = cmdStr.Substring(5, 2);
                        }
                        else if (io.module.ID.IndexOf("608832") >= 0)
                        {
                            cc_value = cmdStr.Substring(6, 2);
                        }
                        else
                        {
                            cc_value = cmdStr.Substring(5, 1);
                        }

                        rec = string.Format("{0}{1:X2}{2}", ad, io.netAddress, cc_value);
                        err = (short)ErrorCode.S_OK;
                    }
                }
                if (!io.isOffline)
                {
                    err = io.doDCONCmd(p, ref needIdLen, p.cmd, ref rec, ref responseTime);
                }

                if (err == (short)ErrorCode.S_OK)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec.Length > 0 && rec[0] == '!')
                    {
                        // With 16 or more PWM channels the reply holds two decimal digits, start
                        // then stop: !0110 gives start 1 and stop 0. Fewer channels give only the
                        // start digit.
                        if (io.module.pwmCh >= 16)
                        {
                            startEnStatus = System.Convert.ToInt16(rec.Substring(3, 1));
                            stopEnStatus = System.Convert.ToInt16(rec.Substring(4, 1));
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                cmdIndex = -1;
                                tmpStr = string.Empty;
                                tmpStr = string.Format("CH{0}_PWM_SYNCSTATE", chIndex);
                                cmdStr = io.GetCmd(tmpStr, ref cmdIndex);
                                string ecc_value = rec.Substring(3);
                                // The written-back entry uses two channel digits above 16 PWM
                                // channels, the same rule the query uses.
                                if (io.module.pwmCh > 16)
                                    cmdStr = "24C" + chIndex.ToString("X2") + "N" + ecc_value + "21F";
                                else
                                    cmdStr = "24C" + chIndex.ToString("X") + "N" + ecc_value + "21F";
                                string ss_output = io.UpdateCmd(ref cmdIndex, tmpStr, cmdStr);
                            }
                            // The description reads, for example, Start Enable 1, Stop Enable 0.
                            // With fewer channels it is the start flag as two hex digits, such as
                            // 01.
                            valStr = "Start Enable " + startEnStatus.ToString("X") + ", Stop Enable " + stopEnStatus.ToString("X");
                            // tmpStr holds the CHn_PWM_SYNCSTATE name only after the offline-list
                            // code above has set it.
                            io.UpdateDescr(ref io, tmpStr, valStr);
                        }
                        else
                        {
                            startEnStatus = System.Convert.ToInt16(rec.Substring(3, 1));
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                cmdIndex = -1;
                                tmpStr = string.Empty;
                                tmpStr = string.Format("CH{0}_PWM_SYNCSTATE", chIndex);
                                cmdStr = io.GetCmd(tmpStr, ref cmdIndex);
                                string ecc_value = rec.Substring(3);
                                cmdStr = "24C" + chIndex.ToString("X") + "N" + ecc_value + "21F";
                                string ss_output = io.UpdateCmd(ref cmdIndex, tmpStr, cmdStr);
                            }
                            valStr = startEnStatus.ToString("X2");
                            io.UpdateDescr(ref io, tmpStr, valStr);
                        }
                        err = (short)ErrorCode.S_OK;
                    }
                    else
                        err = (short)ErrorCode.E_InvalidModuleResponse;
                }
            }
            else
            {
                ushort addr = 0, len = 0;
                string retStr = string.Empty;
                // The Modbus start coil is found under SYNC_START_PWM. A missing entry is only
                // logged, and the method still goes on to the stop flag.
                p.cmdName = Var.CHStr(chIndex) + "SYNC_START_PWM";
                /**************  Get commands   **************/
                if (!ModbusTable.GetModbus(io, p, ref addr, ref len))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }
                else
                {
                    byte[] sData = new byte[1];
                    short id = 1;
                    short s;
                    // One coil is read into a one-byte buffer. Under Modbus rules that coil is bit
                    // 0 and the rest is zero padding, so the byte becomes startEnStatus as 0 or 1.
                    err = ModFun.modReadCoils(io, ref p, addr, len, id, 1, sData);
                    if (err == (short)ErrorCode.S_OK)
                    {
                        s = (short)sData[0];
                        startEnStatus = s;
                    }
                }
                {
                    // The description is refreshed even if the read failed, then showing the
                    // caller's value.
                    valStr = startEnStatus.ToString("X2");
                    io.UpdateDescr(ref io, p.cmdName, valStr);
                }
                p.cmdName = Var.CHStr(chIndex) + "SYNC_STOP_PWM";
                // The stop coil is read only for 16 or more PWM channels, matching the DCON parse.
                // The first-update write-back sits inside this branch too, so smaller modules
                // never echo a set.
                if (io.module.pwmCh >= 16)
                {
                    if (!ModbusTable.GetModbus(io, p, ref addr, ref len))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        byte[] sData = new byte[1];
                        short id = 1;
                        short s;
                        err = ModFun.modReadCoils(io, ref p, addr, len, id, 1, sData);
                        if (err == (short)ErrorCode.S_OK)
                        {
                            s = (short)sData[0];
                            stopEnStatus = s;
                        }
                    }
                    {
                        valStr = stopEnStatus.ToString("X2");
                        io.UpdateDescr(ref io, p.cmdName, valStr);
                        /*
                         * Only do config will send set command
                         */
                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug xt = new CmdDebug("SET");
                            xt.needUpdateSetCmd = true;
                            // Before the first update pass finishes, both flags are echoed to
                            // SetPWMSynChannel with their own CmdDebug.
                            SetPWMSynChannel(io, ref xt, chIndex, startEnStatus, stopEnStatus);
                            xt.needUpdateSetCmd = false;
                        }
                    }
                }
            }
            return err;
        }

        /// <summary>
        /// Sends the sync PWM command with enStatus. DCON writes enStatus as one hex digit, for
        /// example $01Y1. Modbus writes a single coil, on only when enStatus is 1. The watchdog
        /// event follows the same rules as in SetPWMStart.
        /// </summary>
        public static short SyncPWMStart(CIO io, ref CmdDebug p, short enStatus)
        {
            short needIdLen = 0;
            short responseTime = 0, err = 0;
            p.cmdType = (short)IOCmdType.START;
            p.cmdName = "SYNC_PWM";
            switch (io.useProtocol)
            {
                case (int)USEPROTOCOLTYPE.AUTO:
                case (int)USEPROTOCOLTYPE.DCON:
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // $01Y1 on an XN module at address 1; with a slot it is $01S2Y1.
                        cmd = string.Format("${0:X2}Y{1:X1}", io.netAddress, enStatus);
                    }
                    else
                    {
                        cmd = string.Format("${0:X2}S{1:X1}Y{2}", io.netAddress, io.slotLocate, enStatus);
                    }
                    p.cmd = cmd;
                    // Offline returns S_OK with a canned reply and leaves p.rec and p.responseTime
                    // unchanged.
                    if (io.isOffline)
                    {
                        err = (short)ErrorCode.S_OK;
                        rec = "!01";
                    }
                    else
                    {
                        err = io.doDCONCmd(p, ref needIdLen, cmd, ref rec, ref responseTime);
                        if (err == (short)ErrorCode.S_OK)
                        {
                            p.responseTime = responseTime;
                            p.rec = rec;
                        }
                        else
                        {
                            if (rec[0] == '?')
                            {
                                if (io.wdtTimeout)
                                {
                                    if (io.quit == false)
                                        EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                                }
                                err = (short)ErrorCode.E_InvalidModuleResponse;
                            }
                        }
                    }
                    break;
                case (int)USEPROTOCOLTYPE.MODBUS_RTU:
                case (int)USEPROTOCOLTYPE.MODBUS_ASCII:
                case (int)USEPROTOCOLTYPE.AUTO_MODBUS:
                    ushort addr = 0, len = 0;
                    string retStr = string.Empty;
                    if (!ModbusTable.GetModbus(io, p, ref addr, ref len))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // The fallback is function 05 (write single coil) to coil 0x0121, with FF
                        // 00 for on and 00 00 for off, the standard Modbus coil values.
                        addr = 0x5;
                        if (enStatus == 1)
                            p.cmd = string.Format("{0:X2} {1:X2} 01 21 ff 00", io.netAddress, addr);
                        else
                            p.cmd = string.Format("{0:X2} {1:X2} 01 21 00 00", io.netAddress, addr);
                        byte[] b = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rcvb = new byte[1024];
                        err = io.doModbusCmd(p, (short)b.Length, b, ref needIdLen, rcvb, ref responseTime);
                        if (err == (short)ErrorCode.S_OK)
                        {
                            if (io.wdtTimeout)
                            {
                                if (io.quit == false)
                                    EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                            }

                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rcvb, needIdLen);
                            err = (short)ErrorCode.S_OK;
                        }
                        else
                        {
                            if (io.wdtTimeout)
                            {
                                if (io.quit == false)
                                    EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                            }
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rcvb, needIdLen);
                        }
                    }
                    else
                    {
                        if (enStatus == 1)
                            err = ModFun.modWriteSingleCoil(io, ref p, len, true);
                        else
                            err = ModFun.modWriteSingleCoil(io, ref p, len, false);
                    }
                    break;
                default:
                    err = (short)ErrorCode.E_CheckUseProtocol;
                    break;
            }
            return err;
        }

        /// <summary>
        /// Tells the module to save its PWM configuration. The transport timeout is raised to 2500
        /// for the exchange and then restored. Only XN modules get a DCON command ($AAW); for other
        /// module types cmd stays empty.
        /// </summary>
        public static short SavePWMConfig(CIO io, ref CmdDebug p)
        {
            short needIdLen = 0;
            short responseTime = 0, err = 0;
            p.cmdType = (short)IOCmdType.PWM_CONFIG;
            p.cmdName = "SAVE_PWM_CONFIG";
            //
            //  timeout is to match that PWM Save config not response in 500ms
            //
            short t = io.useTimeout;
            // t keeps the caller's timeout. It is restored right after the exchange and again
            // before returning, so no path leaves 2500 in place.
            io.useTimeout = 2500;
            switch (io.useProtocol)
            {
                case (int)USEPROTOCOLTYPE.AUTO:
                case (int)USEPROTOCOLTYPE.DCON:
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        cmd = string.Format("${0:X2}W", io.netAddress);
                    }
                    p.cmd = cmd;
                    // The cmd.Length > 3 test keeps an empty command from a non-XN module out of
                    // the list. $01W is stored as W under SAVE_PWM.
                    if (io.hasOfflineCmdList && cmd.Length > 3 && !io.module.remote8K)
                    {
                        int cmdIndex = -1;
                        string cc_value = cmd.Substring(3);
                        string chCmdName = string.Empty;
                        chCmdName = "SAVE_PWM";
                        io.SetCmd(ref cmdIndex, (string.Format("{0:X2}", System.Convert.ToByte(cmd[0]))), chCmdName, cc_value, ref rec);

                        if (cmdIndex < 0)
                            err = (short)ErrorCode.E_BadCommandSet;
                        else
                            err = (short)ErrorCode.S_OK;
                    }
                    if (!io.isOffline)
                    {
                        err = io.doDCONCmd(p, ref needIdLen, p.cmd, ref rec, ref responseTime);
                        io.useTimeout = t;
                    }

                    if (err == (short)ErrorCode.S_OK)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        // Offline without a list leaves rec empty, and this test then fails.
                        if (rec.Length == 0 || rec[0] != '!')
                        {
                            err = (short)ErrorCode.E_InvalidModuleResponse;
                        }
                    }
                    break;
                case (int)USEPROTOCOLTYPE.MODBUS_RTU:
                case (int)USEPROTOCOLTYPE.MODBUS_ASCII:
                case (int)USEPROTOCOLTYPE.AUTO_MODBUS:
                    ushort addr = 0, len = 0;
                    string retStr = string.Empty;
                    if (!ModbusTable.GetModbus(io, p, ref addr, ref len))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        addr = 0x5;
                        // The fallback is function 05, setting coil 0x0120 on (FF 00).
                        p.cmd = string.Format("{0:X2} {1:X2} 01 20 ff 00", io.netAddress, addr);
                        byte[] b = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rcvb = new byte[1024];
                        err = io.doModbusCmd(p, (short)b.Length, b, ref needIdLen, rcvb, ref responseTime);
                        io.useTimeout = t;
                        if (err == (short)ErrorCode.S_OK)
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rcvb, needIdLen);
                            err = (short)ErrorCode.S_OK;
                        }
                        else
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rcvb, needIdLen);
                        }

                    }
                    else
                    {
                        // The table path always writes the coil on.
                        err = ModFun.modWriteSingleCoil(io, ref p, len, true);
                    }
                    break;
                default:
                    err = (short)ErrorCode.E_CheckUseProtocol;
                    break;
            }
            io.useTimeout = t;
            return err;
        }

        /// <summary>
        /// Writes the power-on PWM mask, one bit per channel. DCON sends all 32 bits as eight hex
        /// digits; Modbus writes byteCount bytes of the mask as pwmCh coils, low byte first. Only
        /// XN modules get a DCON command.
        /// </summary>
        public static short SetPWMPowerOnValue(CIO io, ref CmdDebug p, uint poweron)
        {
            short returnedLength = 0;
            short responseTime = 0;
            short byteCount = 0;
            short ret = 0;
            // byteCount holds the number of coil bytes for pwmCh. The Modbus path below uses it as the
            // write length.
            byteCount = toByte(io.module.pwmCh);
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "PWM_POWERON_STATUS";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // Mask 0x0F on address 1 gives ~016P0000000F. All 32 bits are sent whatever
                    // the channel count.
                    cmd = string.Format("~{0:X2}6P{1:X8}", io.netAddress, poweron);
                }
                p.cmd = cmd;
                // The command is stored under PWM_POWERON_STATUS as the text after '~' and the
                // address, for example 6P0000000F.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    int ind = -1;
                    string strCmd = string.Empty;
                    strCmd = cmd.Substring(3);
                    string cmdName = "PWM_POWERON_STATUS";
                    io.SetCmd(ref ind, string.Format("{0:X2}", Convert.ToByte(cmd[0])), cmdName, strCmd, ref rec);
                    if (ind >= 0)
                    {
                        ret = 0;
                    }
                    else
                    {
                        ret = 15;
                    }
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                }
                if (ret == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    // A reply whose first character is not '!' returns 12.
                    if (rec.Substring(0, 1) == "!")
                    {
                        return 0;
                    }
                    return 12;
                }
                return ret;
            }
            ushort modAddr = 0;
            ushort modStartAddr = 0;
            string emsg = string.Empty;
            // The lookup's result is not checked. With no entry, modStartAddr stays 0 and the
            // write is still sent.
            if (!ModbusTable.GetModbus(io, p, ref modAddr, ref modStartAddr))
            {
            }
            // byteCount bytes of poweron are packed low byte first. With byteCount 2, 0x0103 gives
            // {0x03, 0x01}, and bits above byteCount × 8 are not sent.
            byte[] modData = new byte[byteCount];
            for (int i = 0; i < byteCount; i++)
            {
                modData[i] = (byte) ((poweron >> (8 * i)) & 0xff);
            }
            ret = ModFun.modWriteCoils(io, ref p, modStartAddr, io.module.pwmCh, byteCount, modData);
            return ret;
        }

        /// <summary>
        /// Reads the power-on mask into poweron and hands its bits to Protocol.toBinary for bitArr.
        /// poweron is zeroed first, so a failed read leaves 0. DCON parses byteCount*2 hex digits
        /// of the reply; Modbus joins up to four coil bytes, low byte first.
        /// </summary>
        public static short GetPWMPowerOnValue(CIO io, ref CmdDebug p, ref uint poweron, byte[] bitArr)
        {
            short returnedLength = 0;
            short responseTime = 0;
            short byteCount = 0;
            short ret = 0;
            int index = -1;
            string parN = string.Empty;
            string rec = string.Empty;
            string entry = string.Empty;
            string strCmd = string.Empty;
            short num5 = 0;
            byteCount = toByte(io.module.pwmCh);
            poweron = 0;
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "PWM_POWERON_STATUS";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // ~014P queries address 1. Only XN modules get a command.
                    cmd = string.Format("~{0:X2}4P", io.netAddress);
                }
                p.cmd = cmd;
                index = -1;
                // Offline, the entry is 7E6P, eight hex digits, then 21F. Substring(4, 8) takes
                // the digits, and the rebuilt reply is '!', the address, then those digits.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    parN = "PWM_POWERON_STATUS";
                    entry = io.GetCmd(parN, ref index);
                    if ((entry == string.Empty) || (index < 0))
                    {
                        ret = 15;
                    }
                    else
                    {
                        string leadChar = Convert.ToChar(Convert.ToByte(entry.Substring(entry.Length - 3, 2), 0x10)).ToString();
                        string entryValue = entry.Substring(4, 8);
                        rec = string.Format("{0}{1:X2}{2}", leadChar, io.netAddress, entryValue);
                        ret = 0;
                    }
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                }
                if (ret == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec.Length > 0 && rec[0] == '!')
                    {
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            index = -1;
                            parN = "PWM_POWERON_STATUS";
                            entry = io.GetCmd(parN, ref index);
                            string replyData = rec.Substring(3);
                            // The stored entry is rebuilt around the reply data after the address,
                            // in the layout the offline read above expects.
                            entry = "7E6P" + replyData + "21F";
                            string parV = io.UpdateCmd(ref index, parN, entry);
                        }
                        // Only byteCount*2 hex digits are parsed. With 8 channels, for example, just
                        // "12" of "12345678" is parsed, giving 0x12.
                        poweron = Convert.ToUInt32(rec.Substring(3, byteCount * 2), 0x10);
                        // The description is eight hex digits followed by h, for example
                        // 0000000Fh.
                        parN = poweron.ToString("X8") + "h";
                        io.UpdateDescr(ref io, "PWM_POWERON_STATUS", parN);
                        Protocol.toBinary(poweron, io.module.pwmCh, bitArr);
                        return 0;
                    }
                    return 12;
                }
                return ret;
            }
            ushort modAddr = 0;
            ushort modStartAddr = 0;
            string emsg = string.Empty;
            // As in SetPWMPowerOnValue, a missing entry leaves both addresses at 0, and the read
            // is still sent.
            if (!ModbusTable.GetModbus(io, p, ref modAddr, ref modStartAddr))
            {
            }
            // The buffer holds four bytes, enough for 32 coils. byteCount is passed as the number
            // of bytes to read.
            byte[] modData = new byte[4];
            ret = ModFun.modReadCoils(io, ref p, modAddr, modStartAddr, io.module.pwmCh, byteCount, modData);
            if (ret == 0)
            {
                // The bytes are joined low byte first: {0x0F, 0x01} gives 0x010F.
                for (int i = 0; i < byteCount; i++)
                {
                    poweron += (uint) modData[i] << (i * 8);
                }
                Protocol.toBinary(poweron, io.module.pwmCh, bitArr);
                ret = 0;
            }
            // The description and the first-update echo run whether or not the read succeeded.
            // After a failure they carry 0.
            parN = poweron.ToString("X8") + "h";
            io.UpdateDescr(ref io, p.cmdName, parN);
            if (!io.hasFinishFirstUpdate)
            {
                CmdDebug debug = new CmdDebug("SET");
                debug.needUpdateSetCmd = true;
                SetPWMPowerOnValue(io, ref debug, poweron);
                debug.needUpdateSetCmd = false;
            }
            return ret;
        }

        /// <summary>
        /// Writes the PWM safe-value mask the same way SetPWMPowerOnValue writes the power-on mask.
        /// DCON sends ~AA6S with eight hex digits, Modbus sends byteCount coil bytes low byte
        /// first, and the offline copy is stored as PWM_SAFE_STATUS.
        /// </summary>
        public static short SetPWMSafeValue(CIO io, ref CmdDebug p, uint safe)
        {
            short returnedLength = 0;
            short responseTime = 0;
            short byteCount = 0;
            short ret = 0;
            byteCount = toByte(io.module.pwmCh);
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "PWM_SAFE_STATUS";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // Mask 0x0F on address 1 gives ~016S0000000F.
                    cmd = string.Format("~{0:X2}6S{1:X8}", io.netAddress, safe);
                }
                p.cmd = cmd;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    int ind = -1;
                    string strCmd = string.Empty;
                    strCmd = cmd.Substring(3);
                    string cmdName = "PWM_SAFE_STATUS";
                    io.SetCmd(ref ind, string.Format("{0:X2}", Convert.ToByte(cmd[0])), cmdName, strCmd, ref rec);
                    if (ind >= 0)
                    {
                        ret = 0;
                    }
                    else
                    {
                        ret = 15;
                    }
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                }
                if (ret == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec.Substring(0, 1) == "!")
                    {
                        return 0;
                    }
                    return 12;
                }
                return ret;
            }
            ushort modAddr = 0;
            ushort modStartAddr = 0;
            string emsg = string.Empty;
            // The lookup result is not checked; with no entry, modStartAddr stays 0 and the write
            // is still sent.
            if (!ModbusTable.GetModbus(io, p, ref modAddr, ref modStartAddr))
            {
            }
            byte[] modData = new byte[byteCount];
            for (int i = 0; i < byteCount; i++)
            {
                modData[i] = (byte) ((safe >> (8 * i)) & 0xff);
            }
            ret = ModFun.modWriteCoils(io, ref p, modStartAddr, io.module.pwmCh, byteCount, modData);
            return ret;
        }

        /// <summary>
        /// Reads the safe-value mask, mirroring GetPWMPowerOnValue with ~AA4S and the
        /// PWM_SAFE_STATUS entry. safeValue is zeroed first.
        /// </summary>
        public static short GetPWMSafeValue(CIO io, ref CmdDebug p, ref uint safeValue, byte[] bitArr)
        {
            short returnedLength = 0;
            short responseTime = 0;
            short byteCount = 0;
            short ret = 0;
            int index = -1;
            string parN = string.Empty;
            string rec = string.Empty;
            string entry = string.Empty;
            string strCmd = string.Empty;
            short num5 = 0;
            byteCount = toByte(io.module.pwmCh);
            safeValue = 0;
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "PWM_SAFE_STATUS";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    cmd = string.Format("~{0:X2}4S", io.netAddress);
                }
                p.cmd = cmd;
                index = -1;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    parN = "PWM_SAFE_STATUS";
                    entry = io.GetCmd(parN, ref index);
                    if ((entry == string.Empty) || (index < 0))
                    {
                        ret = 15;
                    }
                    else
                    {
                        string leadChar = Convert.ToChar(Convert.ToByte(entry.Substring(entry.Length - 3, 2), 0x10)).ToString();
                        // The entry is 7E6S, eight digits, then 21F, so the digits start at index
                        // 4.
                        string entryValue = entry.Substring(4, 8);
                        rec = string.Format("{0}{1:X2}{2}", leadChar, io.netAddress, entryValue);
                        ret = 0;
                    }
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                }
                if (ret == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec.Substring(0, 1) == "!")
                    {
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            index = -1;
                            parN = "PWM_SAFE_STATUS";
                            entry = io.GetCmd(parN, ref index);
                            string replyData = rec.Substring(3);
                            entry = "7E6S" + replyData + "21F";
                            string parV = io.UpdateCmd(ref index, parN, entry);
                        }
                        // As in the power-on read, only the first byteCount*2 hex digits after the
                        // address are parsed.
                        safeValue = Convert.ToUInt32(rec.Substring(3, byteCount * 2), 0x10);
                        parN = safeValue.ToString("X8") + "h";
                        io.UpdateDescr(ref io, "PWM_SAFE_STATUS", parN);
                        Protocol.toBinary(safeValue, io.module.pwmCh, bitArr);
                        return 0;
                    }
                    return 12;
                }
                return ret;
            }
            ushort modAddr = 0;
            ushort modStartAddr = 0;
            string emsg = string.Empty;
            if (!ModbusTable.GetModbus(io, p, ref modAddr, ref modStartAddr))
            {
            }
            byte[] modData = new byte[4];
            ret = ModFun.modReadCoils(io, ref p, modAddr, modStartAddr, io.module.pwmCh, byteCount, modData);
            if (ret == 0)
            {
                for (int i = 0; i < byteCount; i++)
                {
                    // The coil bytes are joined low byte first, as in GetPWMPowerOnValue.
                    safeValue += (uint) (modData[i] << (i * 8));
                }
                Protocol.toBinary(safeValue, io.module.pwmCh, bitArr);
                ret = 0;
            }
            parN = safeValue.ToString("X8") + "h";
            io.UpdateDescr(ref io, p.cmdName, parN);
            if (!io.hasFinishFirstUpdate)
            {
                CmdDebug debug = new CmdDebug("SET");
                debug.needUpdateSetCmd = true;
                SetPWMSafeValue(io, ref debug, safeValue);
                debug.needUpdateSetCmd = false;
            }
            return ret;
        }

        /// <summary>
        /// Writes the PWM level and sequence inversion options. Both values are stored into
        /// io.module.dioConfig[1] and [2] before anything is sent, so the module's config changes
        /// even if the write fails. DCON sends all eight dioConfig entries as one bit mask; Modbus
        /// writes only the two options, as two coils.
        /// </summary>
        public static short SetPWMReverseOption(CIO io, ref CmdDebug p, byte hilo_level, byte hilo_squence)
        {
            short returnedLength = 0;
            short responseTime = 0;
            short ret = 0;
            short reverseBits = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "PWM_INVERSE_OPTION";
            string cmd = string.Empty;
            string rec = string.Empty;
            io.module.dioConfig[1] = hilo_level;
            io.module.dioConfig[2] = hilo_squence;
            // Entry i becomes bit i, which forms a bit mask only when every entry is 0 or 1.
            // {0,1,1,0,0,0,0,0} gives 2 + 4 = 6.
            for (int i = 0; i < 8; i++)
            {
                reverseBits = (short) (reverseBits + ((short) (io.module.dioConfig[i] << i)));
            }
            if (io.useProtocol < 1)
            {
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // Mask 6 on address 1 gives ~01D06. Only XN modules get a command.
                    cmd = string.Format("~{0:X2}D{1:X2}", io.netAddress, reverseBits);
                }
                p.cmd = cmd;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    int ind = -1;
                    string strCmd = cmd.Substring(3);
                    io.SetCmd(ref ind, string.Format("{0:X2}", Convert.ToByte(cmd[0])), "PWM_INVERSE_OPTION", strCmd, ref rec);
                    if (ind >= 0)
                    {
                        ret = 0;
                    }
                    else
                    {
                        ret = 15;
                    }
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                }
                if (ret == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] != '!')
                    {
                        ret = 12;
                    }
                }
                return ret;
            }
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "PWM_INVERSE_OPTION";
            ushort modAddr = 0;
            ushort modStartAddr = 0;
            string emsg = string.Empty;
            byte[] modData = new byte[1];
            // Modbus packs the level into bit 0 and the sequence into bit 1, not bits 1 and 2 as
            // in the DCON mask. Level 1 with sequence 1 gives 3.
            modData[0] = (byte) ((hilo_squence * 2) + hilo_level);
            if (!ModbusTable.GetModbus(io, p, ref modAddr, ref modStartAddr))
            {
            }
            // Two coils are written from one byte, starting at modStartAddr. The lookup result is
            // not checked, so with no entry the start is 0.
            ret = ModFun.modWriteCoils(io, ref p, modStartAddr, 2, 1, modData);
            return ret;
        }

        /// <summary>
        /// Reads the inversion options. DCON reads the eight-bit mask, hands it to
        /// Protocol.toBinary with dioConfig, and takes the level from entry 1 and the sequence from
        /// entry 2. Modbus reads two coils, bit 0 the level and bit 1 the sequence, and leaves
        /// dioConfig untouched.
        /// </summary>
        public static short GetPWMReverseOption(CIO io, ref CmdDebug p, ref byte hilo_level, ref byte hilo_squence)
        {
            short returnedLength = 0;
            short responseTime = 0;
            short ret = 0;
            int ind = -1;
            string parN = string.Empty;
            // The level and the sequence are used as indices into this array for the description,
            // so each must be 0 or 1.
            string[] inversionNames = new string[] { "No Inversesd", "Inversesd" };
            string rec = string.Empty;
            string strCmd = string.Empty;
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "PWM_INVERSE_OPTION";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    cmd = string.Format("~{0:X2}D", io.netAddress);
                }
                p.cmd = cmd;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    ind = -1;
                    strCmd = io.GetCmd("PWM_INVERSE_OPTION", ref ind);
                    if ((strCmd == string.Empty) || (ind < 0))
                    {
                        ret = 15;
                    }
                    else
                    {
                        string leadChar = Convert.ToChar(Convert.ToByte(strCmd.Substring(strCmd.Length - 3, 2), 0x10)).ToString();
                        // The entry is 7ED, two hex digits, then 21F, so the mask starts at index
                        // 3.
                        string entryValue = strCmd.Substring(3, 2);
                        rec = string.Format("{0}{1:X2}{2}", leadChar, io.netAddress, entryValue);
                        ret = 0;
                    }
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                }
                if (ret == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        // The mask is the two hex digits after '!' and the address; !0106 gives 6.
                        // It is spread over eight dioConfig entries, the array SetPWMReverseOption
                        // builds the mask from.
                        ushort reverseBits = Convert.ToUInt16(rec.Substring(3, 2), 0x10);
                        Protocol.toBinary(reverseBits, 8, io.module.dioConfig);
                        hilo_level = io.module.dioConfig[1];
                        hilo_squence = io.module.dioConfig[2];
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            ind = -1;
                            strCmd = io.GetCmd("PWM_INVERSE_OPTION", ref ind);
                            string replyData = rec.Substring(3);
                            strCmd = "7ED" + replyData + "21F";
                            string parV = io.UpdateCmd(ref ind, "PWM_INVERSE_OPTION", strCmd);
                            // On the DCON path the description is set only when an offline list
                            // exists.
                            parN = "Level " + inversionNames[hilo_level] + " Sequence " + inversionNames[hilo_squence];
                            io.UpdateDescr(ref io, "PWM_INVERSE_OPTION", parN);
                        }
                        ret = 0;
                    }
                    else
                    {
                        ret = 12;
                    }
                }
                return ret;
            }
            ushort modAddr = 0;
            ushort modStartAddr = 0;
            string emsg = string.Empty;
            if (!ModbusTable.GetModbus(io, p, ref modAddr, ref modStartAddr))
            {
            }
            byte[] modData = new byte[1];
            ret = ModFun.modReadCoils(io, ref p, modAddr, modStartAddr, 2, 1, modData);
            if (ret == 0)
            {
                // The level is bit 0 and the sequence bit 1 of the coil byte, the packing
                // SetPWMReverseOption uses for Modbus.
                hilo_level = (byte) (modData[0] & 1);
                hilo_squence = (byte) ((modData[0] >> 1) & 1);
                ret = 0;
            }
            // The description and the first-update echo run even after a failed read. Then they
            // use the caller's incoming values as indices.
            parN = "Level " + inversionNames[hilo_level] + " Sequence " + inversionNames[hilo_squence];
            io.UpdateDescr(ref io, p.cmdName, parN);
            if (!io.hasFinishFirstUpdate)
            {
                CmdDebug debug = new CmdDebug("SET");
                debug.needUpdateSetCmd = true;
                SetPWMReverseOption(io, ref debug, hilo_level, hilo_squence);
                debug.needUpdateSetCmd = false;
            }
            return ret;
        }

        /// <summary>
        /// Reads the measured pulse duty of DI channel chIndex into duty. An offline module returns
        /// 0 with duty 0 on either path, without using an offline list. DCON parses four characters
        /// as a float; Modbus reads one signed register in tenths.
        /// </summary>
        public static short Read_DI_Pulse_Duty(CIO io, ref CmdDebug p, short chIndex, ref float duty)
        {
            short retNetCode = 0;
            short retNetCode1 = 0;
            short elapseTime = 0;
            string cmd = string.Empty, rec = string.Empty, errStr = string.Empty;
            p.cmdType = -1;
            p.cmdName = Var.CHStr(chIndex) + "DI_PULSE_DUTY";
            if (io.useProtocol < 1)
            {
                // source 1
                string getDutycycle = string.Empty, readDutycycle = string.Empty;
                // On XN modules this gives $01C03D, with the channel always two hex digits. Other
                // module types leave the command empty.
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                    getDutycycle = string.Format("${0:X2}C{1:X2}D", io.netAddress, chIndex);
                p.cmd = getDutycycle;
                #region C# traffice interaction
                if (io.isOffline == true)
                {
                    duty = 0;
                    retNetCode = 0;
                    return retNetCode;
                }
                #endregion
                if (io.isOffline == false)
                    retNetCode = io.doDCONCmd(p, ref retNetCode1, p.cmd, ref readDutycycle, ref elapseTime);
                if (retNetCode == 0)
                {
                    p.responseTime = elapseTime;
                    p.rec = readDutycycle;
                    // A first character other than Var.cmdOKChar returns
                    // RetNetErrCode.Error_Response_Format at once.
                    if (readDutycycle[0] == Var.cmdOKChar)
                    {
                        // The reply has the same layout as the PWM duty read: !0150.0 gives 50.0.
                        duty = Convert.ToSingle(readDutycycle.Substring(3, 4), Var.provider);
                        retNetCode = 0;
                    }
                    else return (short)RetNetErrCode.Error_Response_Format;
                }
            }
            #region Modbus
            else
            {
                ushort funCode = 0, address = 0;
                #region C# traffice interaction
                if (io.isOffline == true)
                {
                    duty = 0;
                    retNetCode = 0;
                    return retNetCode;
                }
                #endregion
                // The lookup's result is not checked. With no entry, funCode and address stay 0
                // for the read.
                ModbusTable.GetModbus(io, ref p, ref funCode, ref address);
                ushort data = 0;
                retNetCode = ModFun.modReadInt(io, ref p, funCode, address, ref data);
                // The register is cast to short before scaling, so 0xFFF6 gives -1.0. duty keeps
                // the caller's value when the read fails.
                if (retNetCode == 0) duty = (short)data / 10.0f;
            }
            #endregion
            return retNetCode;
        }

        /// <summary>
        /// Reads the pulse period of DI channel chIndex into periodTime, which is zeroed first.
        /// DCON reads eight hex digits; Modbus reads a 32-bit value through modReadLong. An offline
        /// module returns 0 with a period of 0.
        /// </summary>
        public static short ReadDIPulsePeriod(CIO io, ref CmdDebug p, int chIndex, ref UInt32 periodTime)
        {
            short retNetCode = 0;
            short retNetCode1 = 0;
            short elapseTime = 0;
            p.cmdType = -1;
            p.cmdName = Var.CHStr(chIndex) + "DI_PULSE_PERIOD";
            periodTime = 0;
            if (io.useProtocol < 1)
            {
                // source 1
                string getCounter = string.Empty, readCounter = string.Empty;
                // #01P03 queries channel 3 of address 1. Only XN modules get a command.
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                    getCounter = string.Format("#{0:X2}P{1:X2}", io.netAddress, chIndex);
                p.cmd = getCounter;
                #region C# traffice interaction
                if (io.isOffline == true)
                {
                    periodTime = 0;
                    retNetCode = 0;    //離線時不報錯
                    return retNetCode;
                }
                #endregion
                if (io.isOffline == false)
                    retNetCode = io.doDCONCmd(p, ref retNetCode1, getCounter, ref readCounter, ref elapseTime);
                if (retNetCode == 0)
                {
                    p.responseTime = elapseTime;
                    p.rec = readCounter;
                    if (readCounter[0] == Var.cmdOKChar)
                    {
                        // The period is the eight hex digits after '!' and the address:
                        // !01000003E8 gives 1000.
                        periodTime = Convert.ToUInt32(readCounter.Substring(3, 8), 16);
                        retNetCode = 0;
                    }
                    else
                    {
                        return (short)RetNetErrCode.Error_Response_Format;
                    }
                }
            }
            #region Modbus
            else
            {
                ushort funCode = 0, address = 0;
                string errStr = string.Empty;
                #region C# traffice interaction
                if (io.isOffline == true)
                {
                    periodTime = 0;
                    retNetCode = 0;    //離線時不報錯
                    return retNetCode;
                }
                #endregion
                // The lookup's result is not checked; with no entry, funCode and address stay 0.
                ModbusTable.GetModbus(io, ref p, ref funCode, ref address);
                UInt32 data = 0;
                retNetCode = ModFun.modReadLong(io, ref p, funCode, address, ref data, false);
                // periodTime takes data even when the read fails, and data is still 0 then.
                periodTime = data;
            }
            #endregion
            return retNetCode;
        }

        /// <summary>
        /// Reads the high- or low-level period of DI channel chIndex into levelTime, which is
        /// zeroed first. hilo also indexes Var.HiLoStr for the command name, so it must be a valid
        /// index there. Parsing and offline behaviour match ReadDIPulsePeriod.
        /// </summary>
        public static short ReadDIPulseLevelPeriod(CIO io, ref CmdDebug p, int chIndex, int hilo, ref UInt32 levelTime)
        {
            short retNetCode = 0;
            short retNetCode1 = 0;
            short elapseTime = 0;
            p.cmdType = -1;
            p.cmdName = Var.CHStr(chIndex) + "DI_PULSE_" + Var.HiLoStr[hilo] + "LEVEL_PERIOD";
            levelTime = 0;
            if (io.useProtocol < 1)
            {
                // source 1
                string getCounter = string.Empty, readCounter = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // hilo 1 gives #01H03 for channel 3; any other value gives #01L03.
                    if (hilo == 1) //High Level
                        getCounter = string.Format("#{0:X2}H{1:X2}", io.netAddress, chIndex);
                    else //Low Level
                        getCounter = string.Format("#{0:X2}L{1:X2}", io.netAddress, chIndex);
                }
                p.cmd = getCounter;
                #region C# traffice interaction
                if (io.isOffline == true)
                {
                    levelTime = 0;
                    retNetCode = 0;
                    return retNetCode;
                }
                #endregion
                if (io.isOffline == false)
                    retNetCode = io.doDCONCmd(p, ref retNetCode1, getCounter, ref readCounter, ref elapseTime);
                if (retNetCode == 0)
                {
                    p.responseTime = elapseTime;
                    p.rec = readCounter;
                    if (readCounter[0] == Var.cmdOKChar)
                    {
                        // The value is eight hex digits, as in the period read.
                        levelTime = Convert.ToUInt32(readCounter.Substring(3, 8), 16);
                        retNetCode = 0;
                    }
                    else
                    {
                        return (short)RetNetErrCode.Error_Response_Format;
                    }
                }
            }
            #region Modbus
            else
            {
                ushort funCode = 0, address = 0;
                string errStr = string.Empty;
                #region C# traffice interaction
                if (io.isOffline == true)
                {
                    levelTime = 0;
                    retNetCode = 0;
                    return retNetCode;
                }
                #endregion
                ModbusTable.GetModbus(io, ref p, ref funCode, ref address);
                UInt32 data = 0;
                retNetCode = ModFun.modReadLong(io, ref p, funCode, address, ref data, false);
                // levelTime takes data even when the read fails, and data is still 0 then.
                levelTime = data;
            }
            #endregion
            return retNetCode;
        }

        /// <summary>
        /// Writes the DI period timeout. useProtocol -1 and 0 send ~AAPT with four hex digits.
        /// Values 1 to 3 write one register, 498 unless the table gives another. Any other value
        /// returns Not_Support.
        /// </summary>
        public static short SetDIPeriodTimeout(CIO io, ref CmdDebug p, UInt16 timeout)
        {
            short retNetCode = 0;
            short elapseTime = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "DI_PERIOD_TIMEOUT";
            if (io.useProtocol == -1 || io.useProtocol == 0)
            {
                short retNetCode1 = 0;
                string cmdReceive = string.Empty;
                p.cmd = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // 500 on address 1 gives ~01PT01F4. Only XN modules get a command.
                    p.cmd = string.Format("~{0:X2}PT{1:X4}", io.netAddress, timeout);
                }
                // The offline entry DI_PERIOD_TIMEOUT holds PT and the four digits.
                // GetDIPeriodTimeout rebuilds its offline reply from this entry.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    #region traffice interaction
                    int fortestIndex = -1;
                    string fortestCmdHexStr = string.Empty;
                    fortestCmdHexStr = p.cmd.Substring(3);
                    string fortestName = "DI_PERIOD_TIMEOUT";
                    io.SetCmd(ref fortestIndex, string.Format("{0:X2}", Convert.ToByte(p.cmd[0])), fortestName,
                              fortestCmdHexStr, ref cmdReceive);
                    if (fortestIndex < 0) retNetCode = (short)RetNetErrCode.Offline_cmd_not_exist;
                    else retNetCode = 0;
                    #endregion
                }
                if (io.isOffline == false)
                    retNetCode = io.doDCONCmd(p, ref retNetCode1, p.cmd, ref cmdReceive, ref elapseTime);
                // An empty reply with code 0 leaves the code at 0 and p.rec unchanged.
                if (retNetCode == 0 && cmdReceive.Length > 0)
                {
                    // Response time and raw reply are kept only when the reply starts with the OK
                    // character; any other reply is a format error.
                    if (cmdReceive[0] == Var.cmdOKChar)
                    {
                        p.responseTime = elapseTime;
                        p.rec = cmdReceive;
                    }
                    else
                        retNetCode = (short)RetNetErrCode.Error_Response_Format;
                }
            }
            else if (io.useProtocol >= 1 && io.useProtocol <= 3)
            {
                #region Modbus
                // address starts at 498 and is set to 498 again when the table has no entry. The
                // table is the only way to choose another register.
                ushort funCode = 0, address = 498;
                string errStr = string.Empty;
                if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref address))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    address = 498;
                }
                // timeout is cast to short; values above 32767 keep their 16 bits, so 40000 is
                // sent as 0x9C40.
                retNetCode = ModFun.modWriteInt(io, ref p, address, (short)timeout);
                #endregion
            }
            else
                retNetCode = (short)RetNetErrCode.Not_Support;
            return retNetCode;
        }

        /// <summary>
        /// Reads the DI period timeout. DCON parses four hex digits and keeps the offline entry in
        /// step with the reply. Modbus reads one register, function 3 at 498 unless the table names
        /// others. timeout is assigned only after a good read.
        /// </summary>
        public static short GetDIPeriodTimeout(CIO io, ref CmdDebug p, ref UInt16 timeout)
        {
            short retNetCode = 0;
            short retNetCode1 = 0;
            short elapseTime = 0;
            int index = -1;
            string descr = string.Empty, cmd = string.Empty;
            string readStr = string.Empty;
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "DI_PERIOD_TIMEOUT";
            if (io.useProtocol == -1 || io.useProtocol == 0)
            {
                // source 1
                string getTimeout = string.Empty, readTimeout = string.Empty;
                // ~01PT queries address 1. Only XN modules get a command.
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                    getTimeout = string.Format("~{0:X2}PT", io.netAddress);
                p.cmd = getTimeout;
                index = -1;
                #region TPC7000
                // The entry is 7EPT, four hex digits, then 21F, so the digits start at index 4.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    descr = "DI_PERIOD_TIMEOUT";
                    cmd = io.GetCmd(descr, ref index);
                    if (cmd == string.Empty || index < 0) retNetCode = (short)RetNetErrCode.Offline_cmd_not_exist;
                    else
                    {
                        string cmdType = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
                        string cmdData = cmd.Substring(4, 4);
                        readTimeout = string.Format("{0}{1:X2}{2}", cmdType, io.netAddress, cmdData);
                        retNetCode = 0;
                    }
                }
                #endregion
                if (io.isOffline == false)
                    retNetCode = io.doDCONCmd(p, ref retNetCode1, getTimeout, ref readTimeout, ref elapseTime);
                if (retNetCode == 0)
                {
                    // If the first character is not Var.cmdOKChar, the code stays 0, timeout is
                    // unchanged and p.rec is not set.
                    if (readTimeout[0] == Var.cmdOKChar)
                    {
                        p.responseTime = elapseTime;
                        p.rec = readTimeout;
                        // !0101F4 gives 500, which the description shows as 500ms.
                        timeout = Convert.ToUInt16(readTimeout.Substring(3, 4), 16);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            #region traffic interaction
                            index = -1;
                            descr = "DI_PERIOD_TIMEOUT";
                            cmd = io.GetCmd(descr, ref index);
                            string cmdType = readTimeout.Substring(3);
                            // The entry is rebuilt around the reply data after the address, in the
                            // layout the offline read expects.
                            cmd = "7E" + "PT" + cmdType + "21F"; // endStr;
                            io.UpdateCmd(ref index, "DI_PERIOD_TIMEOUT", cmd);
                            #endregion
                        }
                        readStr = string.Format("{0}ms", timeout);
                        io.UpdateDescr(ref io, p.cmdName, readStr);
                    }
                }
            }
            else if (io.useProtocol >= 1 && io.useProtocol <= 3)
            {
                #region Modbus
                ushort funCode = 3, address = 498;
                string errStr = string.Empty;
                if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref address))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // The defaults are set again after a failed lookup, so the read uses function
                    // 3 and register 498.
                    funCode = 3; address = 498;
                }
                ushort data = 0;
                retNetCode = ModFun.modReadInt(io, ref p, funCode, address, ref data);
                if (retNetCode == 0)
                {
                    timeout = data;
                    readStr = string.Format("{0}ms", timeout);
                    io.UpdateDescr(ref io, p.cmdName, readStr);
                    // Here the write-back before the first update pass happens only after a
                    // successful read.
                    if (io.hasFinishFirstUpdate == false)
                    {
                        CmdDebug p1 = new CmdDebug("SET");
                        p1.needUpdateSetCmd = true;
                        SetDIPeriodTimeout(io, ref p1, timeout);
                        p1.needUpdateSetCmd = false;
                    }
                }
                #endregion
            }
            else
                retNetCode = (short)RetNetErrCode.Not_Support;
            return retNetCode;
        }

        /// <summary>
        /// 设置Di通道滤值时间
        /// </summary>
        /// <param name="io">IO操作设备</param>
        /// <param name="filterTime">滤值时间</param>
        /// <returns>0，成功</returns>
        public static short SetDIFIlterTime(CIO io, ref CmdDebug p, ushort filterTime)
        {
            // sRet and send sit where other methods pass the reply length and the response time;
            // send is copied into p.responseTime.
            short sRet = 0;
            short send = 0;
            short ret = 0;
            p.cmdType = (int)ValueManager.CmdDebugType.DEBUG_CMD_TYPE_WRIT;
            p.cmdName = "FILTER_WIDTH";
            // 0xFFFF is the only ushort this test catches, and it is sent as 0xFFFE.
            if(filterTime >= 0xFFFF)
                filterTime = 0xFFFE;
            // Two DCON and three Modbus protocol values of ValueManager are handled. Any other
            // value returns Error_Connect_Type.
            switch (io.useProtocol)
            {
                case (int)ValueManager.enumModuleUseProtocol.DCON_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.DCON_NFE_PROTOCOL:
                    {
                        string strSend = string.Empty;
                        string strRec = string.Empty;
                        // Only MODULE_DIO modules build a command. Module 608532 always gets four
                        // hex digits. Others get two digits up to 0xFF and four above, so 20 gives
                        // ~01SF14 and 300 gives ~01SF012C.
                        if (io.module.moduleType == (int)ValueManager.enumModuleType.MODULE_DIO)
                        {
                            if (io.module.ID == "608532")
                                strSend = string.Format("~{0:X2}SF{1:X4}", io.netAddress, filterTime);
                            else
                            {
                                if (filterTime > 0xFF)
                                    strSend = string.Format("~{0:X2}SF{1:X4}", io.netAddress, filterTime);
                                else
                                    strSend = string.Format("~{0:X2}SF{1:X2}", io.netAddress, filterTime);
                            }
                        }

                        p.cmd = strSend;
                        
                        // The FILTER_WIDTH entry stores SF and the digits. GetDIFIlterTime tells
                        // the two-digit form from the four-digit form by the entry's length.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int CmdID = -1;
                            string srctmp = string.Empty;
                            srctmp = strSend.Substring(3);
                            io.SetCmd(ref CmdID,
                                string.Format("{0:X2}", Convert.ToByte(strSend[0])),
                                "FILTER_WIDTH", srctmp, ref strRec);
                            if(CmdID < 0)
                                ret = (short)ValueManager.enumError.Error_Cmd_Path_UnExists;
                            else
                                ret = (short)ValueManager.enumError.Error_Success;
                        }

                        if (io.isOffline == false)
                        {
                            ret = io.doDCONCmd(p, ref sRet, strSend, ref strRec, ref send);
                        }
                        if (ret == (short)ValueManager.enumError.Error_Success)
                        {
                            p.responseTime = send;
                            p.rec = strRec;
                            // A reply that does not start with '!' gives Error_Receive_Mismatch.
                            if (strRec[0] != '!')
                            {
                                ret = (short)ValueManager.enumError.Error_Receive_Mismatch;
                            }
                        }
                        break;
                    }

                case (int)ValueManager.enumModuleUseProtocol.MODBUSASCII_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.MODBUSRTU_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.MODBUSTCP_PROTOCOL:
                    {
                        ushort addr = 0x01F1;
                        ushort[] reg = new ushort[14];
                        ushort regBase = 0x0000;
                        string strOut = string.Empty;
                        // The lookup fills regBase and addr. addr, the second output, is the
                        // register written: 0x01F1 by default and again after a failed lookup.
                        if (!ModbusTable.GetModbus(io, p, ref regBase, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            addr = 0x01F1;
                        }
                        ret = ModFun.modWriteInt(io, ref p, addr, (short)filterTime);
                        break;
                    }
                default:
                    {
                        ret = (short)ValueManager.enumError.Error_Connect_Type;
                        break;
                    }
            }
            return ret;
        }

        /// <summary>
        /// 获取Di通道滤值时间
        /// </summary>
        /// <param name="io">IO操作设备</param>
        /// <param name="filterTime">输出滤波时间</param>
        /// <returns>0，成功</returns>
        public static short GetDIFIlterTime(CIO io, ref CmdDebug p, ref ushort filterTime)
        {
            // The DCON reply for the filter time has two or four hex digits and is told apart by
            // its length. Modbus reads one register and echoes it to SetDIFIlterTime before the
            // first update pass finishes.
            short sRet = 0;
            short send = 0;
            short ret = 0;
            int CmdID = -1;
            string strname = string.Empty;
            string strdescr = string.Empty;
            string strcmd = string.Empty;
            p.cmdType = (int)ValueManager.CmdDebugType.DEBUG_CMD_TYPE_READ;
            p.cmdName = "FILTER_WIDTH";
            switch (io.useProtocol)
            {
                case (int)ValueManager.enumModuleUseProtocol.DCON_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.DCON_NFE_PROTOCOL:
                    {
                        string strSend = string.Empty;
                        string strRec = string.Empty;
                        if (io.module.moduleType == (int)ValueManager.enumModuleType.MODULE_DIO)
                        {
                            // ~01SF queries address 1. Only MODULE_DIO modules get a command.
                            strSend = string.Format("~{0:X2}SF", io.netAddress);
                        }
                        p.cmd = strSend;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            CmdID = -1;
                            strname = "FILTER_WIDTH";
                            strcmd = io.GetCmd(strname, ref CmdID);
                            if ((strcmd == string.Empty) || (CmdID < 0))
                                ret = (short)ValueManager.enumError.Error_Cmd_Path_UnExists;
                            else
                            {
                                string prefix = Convert.ToChar(Convert.ToByte(
                                    strcmd.Substring(strcmd.Length - 3, 2), 0x10)).ToString();
                                string tail = string.Empty;
                                // Entries for 608532 always hold four digits. Otherwise a
                                // 9-character entry (7ESF, two digits, 21F) holds two digits, and
                                // any other length holds four.
                                if (io.module.ID == "608532")
                                    tail = strcmd.Substring(4, 4);
                                else
                                {
                                    if (strcmd.Length == 9)
                                        tail = strcmd.Substring(4, 2);
                                    else
                                        tail = strcmd.Substring(4, 4);
                                }

                                // The rebuilt reply, such as !0114 or !01012C, has the same layout
                                // as a live one.
                                strRec = string.Format("{0}{1:X2}{2}", prefix, io.netAddress, tail);
                                ret = (short)ValueManager.enumError.Error_Success;
                            }
                        }
                        if (io.isOffline == false)
                        {
                            ret = io.doDCONCmd(p, ref sRet, strSend, ref strRec, ref send);
                        }
                        // Success needs code 0 and a reply starting with '!'. If the code was 0
                        // but the reply is empty or wrong, the else branch below turns it into
                        // Error_Receive_Mismatch.
                        if (ret == (short)ValueManager.enumError.Error_Success && strRec.Length > 0 && strRec[0] == '!')
                        {
                            p.responseTime = send;
                            p.rec = strRec;
                            if (io.module.ID == "608532")
                                filterTime = Convert.ToUInt16(strRec.Substring(3, 4), 0x10);
                            else
                            {
                                // A reply longer than five characters carries four digits. !0114
                                // is five long and gives 0x14 = 20; !01012C gives 300.
                                if (strRec.Length > 5)
                                    filterTime = Convert.ToUInt16(strRec.Substring(3, 4), 0x10);
                                else
                                    filterTime = Convert.ToUInt16(strRec.Substring(3, 2), 0x10);
                            }

                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                CmdID = -1;
                                strname = "FILTER_WIDTH";
                                strcmd = io.GetCmd(strname, ref CmdID);
                                string postfix = strRec.Substring(3);
                                // The rebuilt entry keeps the reply's digit count, which the
                                // 9-character test above relies on.
                                strcmd = "7ESF" + postfix + "21F";
                                string ustr = io.UpdateCmd(ref CmdID, strname, strcmd);
                                strdescr = filterTime.ToString() + "ms";
                                io.UpdateDescr(ref io, strname, strdescr);
                            }
                            if (strRec[0] != '!')
                            {
                                ret = (short)ValueManager.enumError.Error_Receive_Mismatch;
                            }
                        }
                        else if (ret == (short)ValueManager.enumError.Error_Success)
                        {
                            ret = (short)ValueManager.enumError.Error_Receive_Mismatch;
                        }
                        break;
                    }

                case (int)ValueManager.enumModuleUseProtocol.MODBUSASCII_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.MODBUSRTU_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.MODBUSTCP_PROTOCOL:
                    {
                        ushort regBase = 0x0003, addr = 0x01F1; // 3x497
                        string strOut = string.Empty;
                        if (!ModbusTable.GetModbus(io, p, ref regBase, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            regBase = 0x0003;
                            addr = 0x01F1;
                        }
                        ushort val = 0;
                        // The read uses function 3 at register 0x01F1 by default. After a good
                        // read the description shows, for example, 20ms, and the value is echoed
                        // to SetDIFIlterTime before the first update pass finishes.
                        ret = ModFun.modReadInt(io, ref p, regBase, addr, ref val);
                        if (ret == (short)ValueManager.enumError.Error_Success)
                        {
                            filterTime = val;
                            strdescr = filterTime.ToString() + "ms";
                            io.UpdateDescr(ref io, p.cmdName, strdescr);
                            if (io.hasFinishFirstUpdate == false)
                            {
                                CmdDebug cdbg = new CmdDebug("SET");
                                cdbg.needUpdateSetCmd = true;
                                SetDIFIlterTime(io, ref cdbg, filterTime);
                                cdbg.needUpdateSetCmd = false;
                            }
                        }
                        break;
                    }
                default:
                    {
                        ret = (short)ValueManager.enumError.Error_Connect_Type;
                        break;
                    }
            }
            return ret;
        }

        /// <summary>
        /// Sets how channel chIndex's PWM is triggered from DI. config 0 disables it. 1 and 2
        /// enable it, with the state coil on for 1 and off for 2; GetPWMDITriggerConfig names these
        /// Software and Hardware. DCON sends config as one hex digit. Modbus writes an enable coil
        /// and, for config above 0, a state coil.
        /// </summary>
        public static short SetPWMDITriggerConfig(CIO io, ref CmdDebug p, short chIndex, short config)
        {
            short needIdLen = 0;
            short responseTime = 0, err = 0;
            p.cmdType = (short)IOCmdType.PWM_CONFIG;
            p.cmdName = Var.CHStr(chIndex) + "DI_TRIGGER_CONFIG";
            switch (io.useProtocol)
            {
                case (int)USEPROTOCOLTYPE.AUTO:
                case (int)USEPROTOCOLTYPE.DCON:
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // config 2 on channel 1 of address 1 gives $01C1T2.
                        cmd = string.Format("${0:X2}C{1:X1}T{2:X1}", io.netAddress, chIndex, config);
                    }
                    else
                    {
                        cmd = string.Format("${0:X2}S{1:X1}C{2:X1}T{3:X1}", io.netAddress, io.slotLocate, chIndex, config);
                    }

                    p.cmd = cmd;
                    // The command is stored under CHn_PWM_TRIGSTATE, which GetPWMDITriggerConfig
                    // reads back.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int cmdIndex = -1;
                        string cc_value = cmd.Substring(3);
                        string chCmdName = string.Empty;
                        chCmdName = string.Format("CH{0}_PWM_TRIGSTATE", chIndex);
                        io.SetCmd(ref cmdIndex, (string.Format("{0:X2}", System.Convert.ToByte(cmd[0]))), chCmdName, cc_value, ref rec);

                        if (cmdIndex < 0)
                            err = (short)ErrorCode.E_BadCommandSet;
                        else
                            err = (short)ErrorCode.S_OK;
                    }
                    if (!io.isOffline)
                    {
                        err = io.doDCONCmd(p, ref needIdLen, p.cmd, ref rec, ref responseTime);
                    }

                    if (err == (short)ErrorCode.S_OK)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        if (rec[0] != '!')
                        {
                            err = (short)ErrorCode.E_InvalidModuleResponse;
                        }
                    }
                    break;
                case (int)USEPROTOCOLTYPE.MODBUS_RTU:
                case (int)USEPROTOCOLTYPE.MODBUS_ASCII:
                case (int)USEPROTOCOLTYPE.AUTO_MODBUS:
                    ushort addr = 0, len = 0;
                    string retStr = string.Empty;
                    p.cmdType = (short)IOCmdType.PWM_CONFIG;
                    // Modbus first writes the enable coil, found under ENABLE_DI_TRIGGER.
                    p.cmdName = Var.CHStr(chIndex) + "ENABLE_DI_TRIGGER";
                    /**************  Set commands   **************/
                    if (!ModbusTable.GetModbus(io, p, ref addr, ref len))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // The fallback is function 05 to coil 0x0380 plus the channel, off (00 00)
                        // for config 0 and on (FF 00) otherwise. Enabling channel 1 on address 1
                        // gives 01 05 03 81 FF 00.
                        addr = 5;
                        if (config == 0)
                            p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 00", io.netAddress, addr, 0x80 + chIndex);
                        else
                            p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} ff 00", io.netAddress, addr, 0x80 + chIndex);
                        byte[] b = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rcvb = new byte[1024];
                        err = io.doModbusCmd(p, (short)b.Length, b, ref needIdLen, rcvb, ref responseTime);
                        if (err == (short)ErrorCode.S_OK)
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rcvb, needIdLen);
                            err = (short)ErrorCode.S_OK;
                        }
                        else
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rcvb, needIdLen);
                        }
                    }
                    else
                    {
                        if (config == 0)
                            err = ModFun.modWriteSingleCoil(io, ref p, len, false);
                        else
                            err = ModFun.modWriteSingleCoil(io, ref p, len, true);
                    }

                    p.cmdType = (short)IOCmdType.PWM_CONFIG;
                    p.cmdName = Var.CHStr(chIndex) + "DI_TRIGGER_STATE";
                    // The state coil is written only when config is above 0, so disabling leaves
                    // it as it was. err then holds this write's result.
                    if (config > 0)
                    {
                        if (!ModbusTable.GetModbus(io, p, ref addr, ref len))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            // The fallback state coil is 0x03A0 plus the channel: off for config
                            // 2, on for any other value above 0.
                            if (config == 2)
                                p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 00", io.netAddress, addr, 0xA0 + chIndex);
                            else
                                p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} ff 00", io.netAddress, addr, 0xA0 + chIndex);

                            byte[] b = Protocol.ModbusStrToByte(p.cmd);
                            byte[] rcvb = new byte[1024];
                            err = io.doModbusCmd(p, (short)b.Length, b, ref needIdLen, rcvb, ref responseTime);
                            if (err == (short)ErrorCode.S_OK)
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(rcvb, needIdLen);
                                err = (short)ErrorCode.S_OK;
                            }
                            else
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(rcvb, needIdLen);
                            }

                        }
                        else
                        {
                            // The table path follows the same rule: off for 2, on otherwise.
                            if (config == 2)
                                err = ModFun.modWriteSingleCoil(io, ref p, len, false);
                            else
                                err = ModFun.modWriteSingleCoil(io, ref p, len, true);
                        }
                    }
                    break;
                default:
                    err = (short)ErrorCode.E_CheckUseProtocol;
                    break;
            }
            return err;
        }

        public static short GetPWMDITriggerConfig(CIO io, ref CmdDebug p, short chIndex, ref short config)
        {
            short needIdLen = 0;
            short responseTime = 0, err = 0;
            int cmdIndex = -1;
            // These names are indexed by config for the description (0 Disable, 1 Software, 2
            // Hardware), so config must be 0 to 2 there.
            string[] t = new string[3] { "Disable", "Software", "Hardware" };
            /////////////////////////////////////
            string valStr = string.Empty;
            string cmdStr = string.Empty;
            string tmpStr = string.Empty;
            /////////////////////////////////////
            p.cmdType = (short)IOCmdType.PWM_CONFIG_GET;
            p.cmdName = Var.CHStr(chIndex) + "DI_TRIGGER_CONFIG";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // $01C1T queries channel 1 of address 1.
                    cmd = string.Format("${0:X2}C{1:X1}T", io.netAddress, chIndex);
                }
                else
                {
                    cmd = string.Format("${0:X2}S{1:X1}C{2:X1}T", io.netAddress, io.slotLocate, chIndex);
                }

                p.cmd = cmd;
                
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    cmdIndex = -1;
                    tmpStr = string.Empty;
                    tmpStr = string.Format("CH{0}_PWM_TRIGSTATE", chIndex);
                    cmdStr = io.GetCmd(tmpStr, ref cmdIndex);
                    if (cmdStr == string.Empty || cmdIndex < 0)
                        err = (short)ErrorCode.E_BadCommandSet;
                    else
                    {
                        string ad = System.Convert.ToChar(System.Convert.ToByte(cmdStr.Substring(cmdStr.Length - 3, 2), 16)).ToString();

                        // The entry is 24C, one channel digit, T, config, then 21F, so config sits
                        // at index 5.
                        string cc_value = cmdStr.Substring(5, 1);
                        rec = string.Format("{0}{1:X2}{2}", ad, io.netAddress, cc_value);
                        err = (short)ErrorCode.S_OK;
                    }
                }
                if (!io.isOffline)
                {
                    err = io.doDCONCmd(p, ref needIdLen, p.cmd, ref rec, ref responseTime);
                }

                if (err == (short)ErrorCode.S_OK)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec.Length > 0 && rec[0] == '!')
                    {
                        // config is the digit after '!' and the address: !012 gives 2.
                        config = System.Convert.ToInt16(rec.Substring(3, 1));
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            cmdIndex = -1;
                            tmpStr = string.Empty;
                            tmpStr = string.Format("CH{0}_PWM_TRIGSTATE", chIndex);
                            cmdStr = io.GetCmd(tmpStr, ref cmdIndex);
                            string ecc_value = rec.Substring(3);
                            cmdStr = "24C" + chIndex.ToString("X") + "T" + ecc_value + "21F";
                            string ss_output = io.UpdateCmd(ref cmdIndex, tmpStr, cmdStr);
                            // On the DCON path the description is set only when an offline list
                            // exists.
                            valStr = t[config];
                            io.UpdateDescr(ref io, tmpStr, valStr);
                        }
                        err = (short)ErrorCode.S_OK;
                    }
                    else
                        err = (short)ErrorCode.E_InvalidModuleResponse;
                }
            }
            else
            {
                ushort addr = 0, len = 0;
                string retStr = string.Empty;
                p.cmdType = (short)IOCmdType.PWM_CONFIG_GET;
                p.cmdName = Var.CHStr(chIndex) + "ENABLE_DI_TRIGGER";
                /**************  Get commands   **************/
                if (!ModbusTable.GetModbus(io, p, ref addr, ref len))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    addr = 1;
                    // This is a fallback read-coils request (function 01) for the channel's coil
                    // in the enable-trigger block, the coil SetPWMDITriggerConfig writes.
                    p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 01", io.netAddress, addr, 0x80 + chIndex);
                    byte[] b = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rcvb = new byte[1024];
                    err = io.doModbusCmd(p, (short)b.Length, b, ref needIdLen, rcvb, ref responseTime);
                    if (err == (short)ErrorCode.S_OK)
                    {
                        byte[] bbs = new byte[8];
                        // The first data byte of a read-coils response sits at index 3, after the
                        // address, function and byte count. Its bit 0 is the requested coil.
                        Protocol.toBinary(rcvb[3], 8, bbs);

                        if (bbs[0] == 0)
                            config = 0;

                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rcvb, needIdLen);
                        err = (short)ErrorCode.S_OK;
                        // An enabled channel's trigger-state coil (0xA0 plus the channel) tells
                        // software (1) from hardware (0).
                        if (bbs[0] == 1)
                        {
                            p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 01", io.netAddress, addr, 0xA0 + chIndex);
                            b = Protocol.ModbusStrToByte(p.cmd);
                            err = io.doModbusCmd(p, (short)b.Length, b, ref needIdLen, rcvb, ref responseTime);
                            if (err == (short)ErrorCode.S_OK)
                            {
                                Protocol.toBinary(rcvb[3], 8, bbs);
                                // A state coil that is on gives 1 (Software) and one that is off
                                // gives 2 (Hardware), matching what SetPWMDITriggerConfig writes.
                                config = (short)(bbs[0] == 1 ? 1 : 2);
                            }
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rcvb, needIdLen);
                        }
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rcvb, needIdLen);
                    }
                }
                else
                {
                    byte[] sData = new byte[1];
                    short id = 1;
                    short s = 0, e = 0;
                    // The table path reads the enable coil first, and a value of 0 gives config 0.
                    // Only a value of 1 leads to reading the state coil.
                    err = ModFun.modReadCoils(io, ref p, addr, len, id, 1, sData);
                    if (err == (short)ErrorCode.S_OK)
                    {
                        s = (short)sData[0];
                        //////////
                        if (s == 1)
                        {
                            p.cmdType = (short)IOCmdType.PWM_CONFIG_GET;
                            p.cmdName = Var.CHStr(chIndex) + "DI_TRIGGER_STATE";
                            // A failed lookup or read of the trigger-state coil is returned and
                            // config keeps the caller's value, as when the enable read fails.
                            if (!ModbusTable.GetModbus(io, p, ref addr, ref len))
                            {
                                err = (short)ErrorCode.E_BadCommandSet;
                            }
                            else
                                err = ModFun.modReadCoils(io, ref p, addr, len, id, 1, sData);
                            if (err == (short)ErrorCode.S_OK)
                            {
                                e = (short)sData[0];
                                if (e == 1)
                                    config = 1;
                                else
                                    config = 2;
                            }
                        }
                        else
                        {
                            config = 0;
                        }
                    }
                }
                {
                    // The description and the first-update echo run even when a read failed, using
                    // the caller's config in that case.
                    valStr = t[config];
                    io.UpdateDescr(ref io, p.cmdName, valStr);
                    /*
                    * Only do config will send set command
                    */ 
                    if (!io.hasFinishFirstUpdate)
                    {
                        CmdDebug xt = new CmdDebug("SET");
                        xt.needUpdateSetCmd = true;
                        SetPWMDITriggerConfig(io, ref xt, chIndex, config);
                        xt.needUpdateSetCmd = false;
                    }
                }
            }
            return err;
        }
    }
}
