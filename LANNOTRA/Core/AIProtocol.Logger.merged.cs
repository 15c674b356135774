// AIProtocol: the data logger members that only excluded copies held: SetSensorAlarmLimit (AIProtocol.13.cs),
// GetDL30xBuzzer (AIProtocol.11.cs), SetDL30xBuzzer (AIProtocol.11.2.cs), ReadAmbientLight and ReadAltitude (AIProtocol.cs).
using System;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {
		/// <summary>
		/// Sends one channel's high or low alarm limit and returns 0 on success. It returns 12 when
		/// the device reply does not start with '!', 13 for an io.useProtocol outside -1 to 3, and
		/// 15 when the offline command list rejects the stored entry. Protocols -1 and 0 build a
		/// text command for doDCONCmd and act only for XN modules; any other module type sends
		/// nothing and returns 0. Protocols 1 to 3 write a Modbus value whose address comes from
		/// ModbusTable or from fixed defaults.
		/// </summary>
		public static short SetSensorAlarmLimit(CIO io, ref CmdDebug p, short chIndex, short HiLo, float limit, SensorType sensor)
		{
			short retVal = 0;
			short responseTime = 0;
			int id = -1;
			string limitText = string.Empty;
			short err = 0;
			p.cmdType = 0xb;
			// cmdName joins the channel text from Var.CHStr with the text HiLo selects from
			// Var.HiLoStr, so HiLo must be a valid index of that array.
			p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
			switch (io.useProtocol)
			{
			case -1:
			case 0:
				if (io.module.moduleType == (short)Var.ModuleType.XN)
				{
					string cmd = string.Empty;
					string rstr = string.Empty;
					string chText = "0";
					// The width of the channel field follows the module size. With 16 or fewer AI
					// channels, channel 10 is sent as "A". With more channels it is sent as "0A".
					chText = ((io.module.aiCh <= 16) ? chIndex.ToString("X1") : chIndex.ToString("X2"));
					// Each sensor group passes its own pair of arguments to Utility.Float2Str. A
					// non-negative limit gets a '+' in front, and a negative one is used as
					// formatted. A sensor type not listed here leaves limitText empty, so the
					// command goes out with no limit text.
					switch (sensor)
					{
					case SensorType.Temperature:
					case SensorType.Humidity:
					case SensorType.WinSpeed:
					case SensorType.RainInsensity:
						if (limit >= 0f)
						{
							limitText = $"+{Utility.Float2Str(limit, 3, 2)}";
						}
						else
						{
							limitText = $"{Utility.Float2Str(limit, 3, 2)}";
						}
						break;
					case SensorType.ATM:
					case SensorType.Altitude:
					case SensorType.RainAmount:
						if (limit >= 0f)
						{
							limitText = $"+{Utility.Float2Str(limit, 4, 1)}";
						}
						else
						{
							limitText = $"{Utility.Float2Str(limit, 4, 1)}";
						}
						break;
					case SensorType.CO:
					case SensorType.CO2:
					case SensorType.NH3:
					case SensorType.H2S:
					case SensorType.HCHO:
					case SensorType.TVOC:
					case SensorType.PM25:
					case SensorType.PM1:
					case SensorType.PM10:
					case SensorType.WinDirect:
					case SensorType.ParticleCnt:
						if (limit >= 0f)
						{
							limitText = $"+{Utility.Float2Str(limit, 5, 0)}";
						}
						else
						{
							limitText = $"{Utility.Float2Str(limit, 5, 0)}";
						}
						break;
					case SensorType.Lux:
						if (limit >= 0f)
						{
							limitText = $"+{Utility.Float2Str(limit, 6, -1)}";
						}
						else
						{
							limitText = $"{Utility.Float2Str(limit, 6, -1)}";
						}
						break;
					}
					// Only HiLo 1 selects "HI"; every other value builds a "LO" command. The
					// layout is '@', the net address as two hex digits, HI or LO, the limit text,
					// 'C' and the channel field.
					cmd = ((HiLo != 1) ? string.Format("@{0:X2}LO{1}C{2}", io.netAddress, limitText, chText) : string.Format("@{0:X2}HI{1}C{2}", io.netAddress, limitText, chText));
					p.cmd = cmd;
					// With an offline command list on a module that is not remote8K, the command
					// is stored before it is sent. The '@' and the two address digits are cut off,
					// and the first character's code is passed as two hex digits ("40" for '@'). A
					// negative index from SetCmd makes the result 15.
					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						id = -1;
						string cmd2 = cmd.Substring(3);
						string cmdDescription = string.Empty;
						cmdDescription = ((HiLo == 0) ? $"CH{chIndex}_LOW_ALARM_LIMIT" : $"CH{chIndex}_HIGH_ALARM_LIMIT");
						io.SetCmd(ref id, string.Format("{0:X2}", Convert.ToByte(cmd[0])), cmdDescription, cmd2, ref rstr);
						if (id < 0)
						{
							err = 15;
						}
						else
						{
							err = 0;
						}
					}
					// Online, the device exchange overwrites err, so a failed offline store does
					// not stop the write. Offline, err keeps whatever the store step left.
					if (!io.isOffline)
					{
						err = io.doDCONCmd(p, ref retVal, p.cmd, ref rstr, ref responseTime);
					}
					if (err == 0)
					{
						p.responseTime = responseTime;
						p.rec = rstr;
						// The write counts as accepted only when the reply begins with '!'.
						// Offline, rstr is the text SetCmd returned through its ref parameter.
						if (rstr[0] != '!')
						{
							err = 12;
						}
					}
				}
				break;
			case 1:
			case 2:
			case 3:
			{
				ushort regAddr = 0;
				ushort funCode = 0;
				// ModbusTable may supply the register. The default addresses start at 224 (0xE0).
				// With chIndex -1, low is 224 and high is 225. For a channel, high is 224 +
				// channel and low is 232 + channel, so channel 3's low limit goes to register 235.
				if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref regAddr))
				{
					if (chIndex == -1)
					{
						regAddr = ((HiLo == 0) ? ((ushort)224) : ((ushort)225));
					}
					else
					{
						regAddr = ((HiLo != 0) ? ((ushort)(224 + chIndex)) : ((ushort)(232 + chIndex)));
					}
				}
				// Lux and Altitude limits are written as a 32-bit value through modWriteLong after
				// a uint cast. Every other sensor is written as one 16-bit register after a short
				// cast. Both casts drop the fraction, so 25.9 is written as 25.
				err = ((sensor != SensorType.Lux && sensor != SensorType.Altitude) ? ModFun.modWriteInt(io, ref p, regAddr, (short)limit) : ModFun.modWriteLong(io, ref p, regAddr, (uint)limit, false));
				break;
			}
			default:
				err = 13;
				break;
			}
			return err;
		}
        /// <summary>
        /// Reads the buzzer interval into Interval. The text path (XN modules only) sends "@" +
        /// address + "BA", can answer from the offline command list when offline, and rewrites that
        /// list entry after a good reply. The Modbus path reads one register, 0x1F0 unless
        /// ModbusTable gives another. It returns 0 on success, 12 for a reply not starting with
        /// '!', 13 for an unknown protocol, or 15 when no offline entry exists.
        /// </summary>
        public static Int16 GetDL30xBuzzer(CIO io, ref CmdDebug p, ref Int16 Interval)
        {
            Int16 retCode = 0;
            Int16 retryTime = 0;
            Int16 responseTime = 0;         //實際把資料往來時間 (Byte * 10)ms

            Int32 cnt = -1;
            String str = string.Empty;
            String readCmd = string.Empty;

            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = ("BUZZER_INTERVAL");

            //************************************************************************
            //根據不同的 Use Protocol, 會利用不同方式去讀資料.
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        string cmdA = string.Empty;
                        string reply = string.Empty;

                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            cmdA = String.Format("@{0:X2}BA", io.netAddress);
                        }
                        p.cmd = (cmdA);

                        //---------------------------------------------------------------
                        //確認有沒有已經儲存好的 offline command
                        cnt = -1;
                        // When offline, the reply is rebuilt from the stored entry. The two hex
                        // digits just before the entry's last character become the reply's first
                        // character. The net address follows, then the two characters at positions
                        // 4 and 5.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        { 
                            string cmdType = "BUZZER_INTERVAL";
                            //--------------------------------------------------------------
                            readCmd = io.GetCmd(cmdType, ref cnt);
                            if (readCmd == string.Empty || cnt < 0)
                            {
                                /*沒有對應的 command */
                                retCode = 15;
                            }
                            else
                            {
                                //將原本的 checkSum 換成現在的
                                String tag = Convert.ToChar(
                                    Convert.ToByte(readCmd.Substring(readCmd.Length - 3, 2), 16)).ToString();

                                // Stored entries are written below as "40BA" followed by the
                                // reply's interval digits, so positions 4 and 5 hold the interval
                                // in hex; "0A" there gives 10.
                                String dataPart = readCmd.Substring(4, 2);

                                reply = String.Format("{0}{1:X2}{2}",
                                                     tag, io.netAddress, dataPart);
                                retCode = 0;
                            }
                        }
                        //---------------------------------------------------------------

                        if (!io.isOffline)
                        {
                            // When online, the device exchange overwrites both reply and retCode. A
                            // missing cache entry (15) therefore does not stop a live read.
                            retCode = io.doDCONCmd(p, ref retryTime, p.cmd, ref reply, ref responseTime);
                        }

                        if (retCode == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = reply;

                            //------------------------------------------------------------
                            //分析 DCON command 的資料
                            if (string.IsNullOrEmpty(reply) || reply[0] != '!')
                            {
                                retCode = 12;
                            }
                            else
                            {
                                // Characters 3 and 4, after the leading character and the two
                                // address digits, are parsed as hex, so the reply "!010A" gives an
                                // interval of 10.
                                Interval = Convert.ToInt16(reply.Substring(3, 2), 16);

                                //更新 DCON online cmd 的資料
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    var cmdType = "BUZZER_INTERVAL";

                                    cnt = -1;
                                    // This lookup only fills cnt with the entry's position for
                                    // UpdateCmd; the string it returns is replaced on the next
                                    // lines. readTag is everything after the address, so the new
                                    // entry is "40BA", the reply's remaining text, then "21F". The
                                    // description becomes, for example, "10ms".
                                    readCmd = io.GetCmd(cmdType, ref cnt);
                                    string readTag = reply.Substring(3);

                                    readCmd = "40BA" + readTag + "21F";
                                    io.UpdateCmd(ref cnt, cmdType, readCmd);

                                    str = Interval.ToString() + "ms";
                                    io.UpdateDescr(ref io, cmdType, str);
                                }
                            }
                            //------------------------------------------------------------
                        }
                    }
                    break;
                //***************************************************
                //直接用 modbus 的方式讀取
                case 1:
                case 2:
                case 3:
                    //----------------------------------------
                    ushort moduleModbusID = 0;
                    UInt16 callFunc = 3;

                    string sourceText = string.Empty;

                    // The function code starts at 3 and the register at 0x1F0 unless ModbusTable
                    // supplies both. modReadInt then reads one 16-bit register into the local
                    // variable.
                    if (!ModbusTable.GetModbus(io, ref p, ref callFunc, ref moduleModbusID))
                    {
                        moduleModbusID = 0x1F0; //Define By SPEC.
                    }
                    //----------------------------------------
                    ushort w彙Val = 0;
                    retCode = ModFun.modReadInt(io, ref p, callFunc, moduleModbusID, ref w彙Val);

                    if (retCode == 0)
                    {
                        Interval = (Int16)w彙Val;
                        str = Interval.ToString() + "ms";
                        io.UpdateDescr(ref io, p.cmdName, str);

                        //更新給上層需要用到的值.
                        if (!io.hasFinishFirstUpdate)
                        {
                            // Until the first update has finished, the value just read is sent
                            // back through SetDL30xBuzzer with needUpdateSetCmd set. It uses a
                            // separate CmdDebug, so the caller's p keeps the details of this read.
                            CmdDebug p2 = new CmdDebug("SET");
                            p2.needUpdateSetCmd = true;
                            AIProtocol.SetDL30xBuzzer(io, ref p2, Interval);
                            p2.needUpdateSetCmd = false;
                        }
                    }
                    break;
                default:
                    retCode = 13;
                    break;
            }

            return retCode;
        }
        public static short SetDL30xBuzzer(CIO io, ref CmdDebug p, short Interval)
        {
            short rt = 0;
            short wrLen, rdLen;
            wrLen = rdLen = 0x00;
            String recStr = String.Empty, dsrStr = String.Empty;

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "BUZZER_INTERVAL";

            switch (io.useProtocol)
            {
                #region Utilities
                case -1:
                case 0:
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        String cmdPrefix = String.Empty;
                        String dCmdName;
                        String dCmd;

                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            cmdPrefix = String.Format("@{0:X2}BA", io.netAddress);
                        }
                        p.cmd = cmdPrefix + String.Format("{0:X2}", Interval);
                        // The stored form is the command without '@' and address ("BA0A" in the
                        // example), under the name BUZZER_INTERVAL. A negative index gives 15, but
                        // going online overwrites rt with the exchange result.
                        if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                        {
                            int cmdListIdx = -1;
                            dCmd = p.cmd.Substring(3);
                            dCmdName = "BUZZER_INTERVAL";
                            io.SetCmd(ref cmdListIdx,
                                      String.Format("{0:X2}", Convert.ToByte(p.cmd[0])),
                                      dCmdName, dCmd, ref recStr);
                            if (cmdListIdx < 0)
                                rt = 15;
                            else
                                rt = 0;
                        }
                        if (io.isOffline == false)
                        {
                            rt = io.doDCONCmd(p, ref wrLen, p.cmd, ref recStr, ref rdLen);
                        }

                        if (rt == 0)
                        {
                            p.responseTime = rdLen;
                            p.rec = recStr;
                            // Only a reply starting with '!' counts as accepted; any other first
                            // character gives 12.
                            if (recStr[0] != '!')
                            {
                                rt = 12;
                            }
                        }
                    }
                    break;
                #endregion
                #region MODBUS
                case 1:
                case 2:
                case 3:
                    UInt16 Acount = 0;
                    UInt16 Wfunction1 = 0;
                    Wfunction1 = 3;

                    // Only the register address from ModbusTable is used afterwards. modWriteInt
                    // is given the address and value, not the function code.
                    if (ModbusTable.GetModbus(io, ref p, ref Wfunction1, ref Acount) == false)
                        Acount = 0x1F0;

                    rt = ModFun.modWriteInt(io, ref p, Acount, Interval);
                    if (rt == 0)
                        rt = 0;
                    break;
                #endregion
                default:
                    rt = 13;
                    break;
            }

            return rt;
        }
            /// <summary>
            /// Reads one channel as an integer into hValue. The text path sends "#", the net
            /// address as two hex digits and the channel as one hex digit. It expects a reply
            /// starting with '&gt;', and offline it sets hValue to 0 and returns 0 without sending.
            /// The Modbus path reads a 32-bit value with function Protocol.ModFun4 at address
            /// chIndex unless ModbusTable gives others.
            /// </summary>
            public static short ReadAmbientLight(CIO io, ref CmdDebug p, short chIndex, ref int hValue)
        {
            short internalRet = 0;
            short iRet = 0;
            short responseTime = 0;
            p.cmdType = -1;
            p.cmdName = Var.CHStr(chIndex) + "AI";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    cmd = "#" + string.Format("{0:X2}", io.netAddress) + string.Format("{0:X1}", chIndex);

                }

                // On a module that is not XN, cmd stays empty and is still handed to doDCONCmd
                // when online.
                p.cmd = cmd;
                if (io.isOffline)
                {
                    hValue = 0;
                    return 0;
                }

                // A nonzero exchange result is returned at once, and p.responseTime and p.rec are
                // left unchanged.
                iRet = io.doDCONCmd(p, ref internalRet, cmd, ref rec, ref responseTime); //檢查發送指令的結果是否有出現commb內部錯誤
                if (iRet != 0)
                {
                    return iRet;
                }
                if (iRet == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] != '>')
                    {
                        iRet = 12;
                    }
                    else
                    {
                        // Only an 8-character reply is parsed: the seven characters after '>' are
                        // read as a decimal integer, so ">0012345" gives 12345. A reply of any
                        // other length leaves hValue as passed in. The method still marks HexBytes
                        // and returns 0.
                        if (rec.Length == 8)
                            hValue = Convert.ToInt32(rec.Substring(1));

                        io.module.aiPattern[chIndex].HexBytes = 4;
                        iRet = 0;
                        return iRet;

                    }

                }
            }
            else if (io.useProtocol >= 1)
            {
                ushort funCode = Protocol.ModFun4;
                ushort addr = (ushort)(chIndex);
                if (io.isOffline)
                {
                    hValue = 0;
                    iRet = 0;
                }
                else
                {
                    // A failed lookup is only logged. The read still goes out with the default
                    // function code and address chIndex.
                    if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref addr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    uint value = 0;
                    iRet = ModFun.modReadLong(io, ref p, funCode, addr, ref value, false);
                    // HexBytes is set to 4 whether or not the read succeeded. hValue changes only
                    // on success.
                    io.module.aiPattern[chIndex].HexBytes = 4;
                    if (iRet == 0)
                    {

                        hValue = (int)(value);

                        iRet = 0;
                    }
                }
            }

            return iRet;
        }
        /// <summary>
        /// Reads one channel as a double into fValue in the same way as ReadAmbientLight. The text
        /// reply is parsed as a number with Var.provider, and the Modbus value is scaled by one
        /// tenth.
        /// </summary>
        public static short ReadAltitude(CIO io, ref CmdDebug p, short chIndex, ref double fValue)
        {
            short internalRet = 0;
            short iRet = 0;
            short responseTime = 0;
            p.cmdType = -1;
            p.cmdName = Var.CHStr(chIndex) + "AI";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    cmd = "#" + string.Format("{0:X2}", io.netAddress) + string.Format("{0:X1}", chIndex);

                }

                p.cmd = cmd;
                if (io.isOffline)
                {
                    fValue = 0;
                    return 0;
                }

                iRet = io.doDCONCmd(p, ref internalRet, cmd, ref rec, ref responseTime); //檢查發送指令的結果是否有出現commb內部錯誤
                if (iRet != 0)
                {
                    return iRet;
                }
                if (iRet == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] != '>')
                    {
                        iRet = 12;
                    }
                    else
                    {
                        // The same 8-character rule applies. The seven characters after '>' are
                        // converted with Var.provider's number format, and other lengths leave
                        // fValue unchanged while returning 0.
                        if (rec.Length == 8)
                            fValue = Convert.ToDouble(rec.Substring(1), Var.provider);

                        io.module.aiPattern[chIndex].HexBytes = 4;
                        iRet = 0;
                        return iRet;

                    }

                }
            }
            else if (io.useProtocol >= 1)
            {
                ushort funCode = Protocol.ModFun4;
                ushort addr = (ushort)(chIndex);
                if (io.isOffline)
                {
                    fValue = 0;
                    iRet = 0;
                }
                else
                {
                    if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref addr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    uint value = 0;
                    iRet = ModFun.modReadLong(io, ref p, funCode, addr, ref value, false);
                    io.module.aiPattern[chIndex].HexBytes = 4;
                    if (iRet == 0)
                    {

                        // The 32-bit value carries tenths, so 12345 read from the device becomes
                        // 1234.5.
                        fValue = (double)(value) / 10;

                        iRet = 0;
                    }
                }
            }

            return iRet;
        }
    }
}
