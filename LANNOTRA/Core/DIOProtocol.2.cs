/*
 * Reads and writes digital I/O settings of a module: the DO safe value, the DI state, the DI
 * counters and the counter edge setting. Each method picks DCON ASCII commands when io.useProtocol
 * is 0 or less and Modbus otherwise. Each method records the command name, type, command text,
 * reply and response time on the CmdDebug it is given. On Modbus, a method first asks
 * Modbus.ModbusTable.GetModbus for offset and register values, and builds a raw frame itself when
 * that lookup fails. While io.hasFinishFirstUpdate is false, each getter passes the value it read
 * to its matching setter with needUpdateSetCmd set, so stored state is refreshed without sending
 * anything.
 */
using System;

namespace LANNOTRA
{
    /// <summary>
    /// Summary description for DIOProtocol.
    /// </summary>
    public static partial class DIOProtocol
	{

		#region Digital Signal and Counter
		/// <summary>
		/// Writes the DO safe value. On DCON it also records the value in the module's offline
		/// command list, if it has one, and sends "~AA5S" only when online and not in a
		/// needUpdateSetCmd refresh. Returns 0 on success, 12 when the reply does not start with
		/// '!', 15 when the offline list gives no index, or the code from the transport call.
		/// </summary>
		static public short SetSafeValue(CIO io, ref CmdDebug p, uint safe)
        {
			short status=0;
			short respLen=0;	
			short bytes=0;
			short result = 0;
			// bytes comes from toByte of the DO channel count. Only the Modbus branch uses it, as
			// the number of data bytes sent.
			bytes = toByte(io.module.doCh);
            p.cmdType = 11;
            p.cmdName = "DO_SAFE_VALUE"; 
            // A useProtocol of 0 or less selects DCON ASCII. Any positive value selects the Modbus
            // branch that starts at the else below.
            if (io.useProtocol <= 0)
            {
                string cmd = string.Empty;
				string rec = string.Empty;
                // A moduleType of -1 builds the command without a slot. Any other type puts
                // slotLocate after the "S", giving "~AASn5S".
                if (io.module.moduleType == -1)
                {
                    //remote
                    cmd = string.Format("~{0:X2}5S", io.netAddress);
                }
                else
                {
                    cmd = string.Format("~{0:X2}S{1}5S", io.netAddress, io.slotLocate);
                }
                p.cmd = cmd;
                // io.isOffline is not tested here, so when a list exists it is updated online as
                // well as offline. Modules flagged remote8K never use the list.
                if (io.hasOfflineCmdList && (!io.module.remote8K))
                {
                    int index = -1;
                    string safestr = string.Empty,data =string.Empty;

                    // Two strings are built: data, which is stored as the DO_SAFE_VALUE payload,
                    // and safestr, which is used only for the COMPARE entry. Their widths follow
                    // the DO channel count.
                    if (io.module.doCh <= 4)
                    {
                        //2 Byte
                        if (io.module.ID == "87211" || io.module.ID == "GPS721")
                        {
                            data = string.Format("{0:X1}", safe);
                            safestr = data;
                        }
                        else
                        {
                            data = string.Format("{0:X1}", safe);
                            // For example, safe = 5 on a four-channel module gives data "5" and
                            // safestr "0500". For 87211 and GPS721, safestr is just "5".
                            safestr = string.Format("{0:X2}00",safe);
                        }
                    }
                    else
                        if ((io.module.doCh > 4) && (io.module.doCh <= 8))
                    {
                        //2 Byte
                            
                        data = string.Format("{0:X2}", safe);
                        safestr = string.Format("{0:X2}00",safe);
                    }
                    else
                        if ((io.module.doCh > 8) && (io.module.doCh <= 16))
                    {
                        //4Byte
                        if (io.module.ID == "87057" || io.module.ID == "87061" || io.module.ID == "87037")
                        {
                            //87057 87061 format: xxyy
                            safestr = string.Format("{0:X2}{1:X2}", safe & 0xFF, (safe >> 8) & 0xFF);
                        }
                        else
                        {
                            safestr = string.Format("{0:X4}",safe);
                        }
                        data = string.Format("{0:X4}",safe);
                    }
                    else
                        if (io.module.doCh > 16 && io.module.doCh <= 24)
                        {
                            // 6B
                            safestr =  string.Format("{0:X6}",safe);
                            // For 17 to 24 channels both strings are six hex digits. For more than
                            // 24 channels they are eight.
                            data = safestr;
                        }
                    else
                            if (io.module.doCh > 24)
                        {
                            //8B
                            safestr = string.Format("{0:X8}",safe);
                            data = safestr;
                        }
                    // ID must be at least two characters long, or Substring throws. IDs starting
                    // with "87" get two extra list entries: a compare entry holding safestr, and
                    // an EEP entry holding data prefixed with "6S".
                    if (io.module.ID.Substring(0, 2) == "87" )
                    {

                        // index is passed by ref to every SetCmd call. Only the value left by the
                        // last call, for DO_SAFE_VALUE, is checked below.
                        io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte('@')), "COMPARE_DO_SAFE_VALUE", safestr, ref rec);
                        io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte('~')), "SET_DO_SAFE_VALUE_EEP", "6S" + data, ref rec);
                    }
                    io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte('@')), "DO_SAFE_VALUE", data, ref rec);

                    if (index < 0)
                    {
                        // 15 marks that the offline list gave no entry for the safe value.
                        result = 15;
                    }
                    else
                    {
                        // A synthetic reply of "!" and the address lets the '!' check below pass
                        // when nothing is sent. When online, doDCONCmd overwrites it.
                        rec = "!" + io.netAddress.ToString("X2");
                        result = 0;
                    }
                }
                // A needUpdateSetCmd refresh never reaches the module. It only updates the offline
                // list entries above.
                if ((!io.isOffline) && (!p.needUpdateSetCmd))
                {
                    result = io.doDCONCmd(p, ref status, p.cmd, ref rec, ref respLen);
                }
                
				// If the module is offline and has no command list, rec stays empty and the method
				// returns 12.
				if(result == 0)
                {
					p.responseTime= respLen;
					p.rec = rec;
					if(rec.Length > 0 && rec.Substring(0,1) == "!")
						return 0;
					else
						return 12;
				}
				else
					return result;
			}
			else
            {
				ushort offset = 0;
				ushort totalReg = 0;
                string str = string.Empty;

                // On Modbus, a refresh returns before any table lookup or frame, so nothing is
                // stored for Modbus modules.
                if (p.needUpdateSetCmd)
                {
                    return 0;
                }

                //get tables
                if (!Modbus.ModbusTable.GetModbus(io, ref p, ref offset,ref totalReg))
                {
                    Common.Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // offset is placed in the frame's function-code byte, so 15 (0x0F) is the
                    // Modbus write-multiple-coils function. totalReg 0x80 becomes the starting
                    // coil.
                    offset = 15;
                    totalReg = 0x80; //Default
                    string set ="";
                    // The data bytes are emitted lowest byte first, separated by spaces, with no
                    // space after the last. For example, safe = 0x0A05 with bytes = 2 gives "05
                    // 0A".
                    for (int i = 0; i < bytes; i++)
                    {
                        if (i == bytes - 1)
                        {
                            set += string.Format("{0:X2}", ((safe >> (i * 8)) & 0xFF));
                        }
                        else
                        {
                            set += string.Format("{0:X2} ", ((safe >> (i * 8)) & 0xFF));
                        }
                    }
                    // The layout is address, function, start high, start low, quantity as 00 and
                    // doCh, byte count, then data. For address 1, 8 channels and safe 5, this
                    // gives "01 0F 00 80 00 08 01 05".
                    p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 {4:X2} {5:X2} {6}", io.netAddress, offset, totalReg / 256, totalReg % 256, io.module.doCh, bytes, set);
                    byte[] cmdStr = Protocol.ModbusStrToByte(p.cmd);
                    byte[] resultBytes = new byte[1024];
                    result = io.doModbusCmd(p, (short)cmdStr.Length, cmdStr, ref status, resultBytes, ref respLen);
                    // Both outcomes store the response time and the decoded reply. The transport
                    // result is returned unchanged.
                    if (result == 0)
                    {
                        p.responseTime = respLen;
                        p.rec = Protocol.ModbusByteToStr(resultBytes, status);
                    }
                    else
                    {
                        p.responseTime = respLen;
                        p.rec = Protocol.ModbusByteToStr(resultBytes, status);
                    }
                }
                else
                {

                    // Byte i holds bits 8i to 8i+7 of safe, so the lowest channels go in write[0].
                    byte[] write = new byte[bytes];

                    for (int i = 0; i < bytes; i++)
                    {
                        write[i] = (byte)((safe >> (i * 8)) & 0xFF);
                    }
                    // totalReg, not offset, is passed as the coil argument, with doCh as the coil
                    // count.
                    result = ModFun.modWriteCoils(io,ref p, totalReg, io.module.doCh, bytes, write);
                }
                return result;
            }
        }

        /// <summary>
        /// Reads the DO safe value into safeValue and fills bitArr from it. It also updates the
        /// module's description, doPattern.SafeValue and, before the first update finishes, the
        /// stored set command. The DCON offline path rebuilds a module-style reply from the list
        /// entry written by SetSafeValue, so one parser serves both cases.
        /// </summary>
        public static short GetDOSafeValue(CIO io, ref CmdDebug p, ref uint safeValue, byte[] bitArr)
        {
            short status=0;
			short respLen=0;
            int index = -1;
            short result = 0;
            string cmd = string.Empty, rec = string.Empty,descrName=string.Empty;
            string sFW = string.Empty;
            short diReverse = 0;
			short bytes = 0;
            // bytes is forced to 1 for fewer than 8 channels, 0 included. That makes the parsers
            // read two hex digits and the description switches use case 1.
            bytes = toByte(io.module.doCh);
            if (io.module.doCh < 8)
            {
                bytes = 1;
            }
            // The reset means the Modbus accumulation loops start from 0. Modbus paths that fail
            // leave 0 here.
            safeValue = 0;
            p.cmdType = 10;
            p.cmdName = "DO_SAFE_VALUE"; 
            if (io.useProtocol <= 0)
            {
                //DCON 
                if (io.module.moduleType == -1)
                {
                    //remote
                    cmd = string.Format("~{0:X2}4S", io.netAddress);
                }
                else
                {
                    cmd = string.Format("~{0:X2}S{1}4S", io.netAddress, io.slotLocate);
                }
                p.cmd = cmd;
                if (io.hasOfflineCmdList && (!io.module.remote8K))
                {
                    index = -1;
                    // The lookup uses the same "DO_SAFE_VALUE" key that SetSafeValue writes with
                    // SetCmd.
                    cmd = io.GetCmd("DO_SAFE_VALUE", ref index);
                    if ((cmd == string.Empty) || (index < 0))
                    {
                        result =  15;
                    }
                    else
                    {
                        string secChr = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
                        // str keeps the stored text with its first two and last three characters
                        // cut off. The formats below read it as hex.
                        string str = cmd.Substring(2, cmd.Length - 5);

                        // Each branch wraps str as "!" plus the address plus padded hex, the shape
                        // parsed below. For example, 87211 with str "5" and address 1 gives
                        // "!01500", and the parser then takes the "5" at index 3.
                        if (io.module.ID == "tDA1P1R1" || io.module.ID == "LC221")
                        {
                            rec = string.Format("{0}{1:X2}0{2}00", Convert.ToChar('!'), io.netAddress, str);
                        }
                        else if (io.module.ID == "87211" || io.module.ID == "GPS721")
                        {
                            rec = string.Format("{0}{1:X2}{2:X1}00", Convert.ToChar('!'), io.netAddress, Convert.ToUInt32(str, 16));
                        }
                        else if (io.module.doCh <= 8)
                        {
                            rec = string.Format("{0}{1:X2}{2:X2}00", Convert.ToChar('!'), io.netAddress, Convert.ToUInt32(str, 16));
                        }
                        else if ((io.module.doCh > 8) && (io.module.doCh <= 16))
                        {
                            rec = string.Format("{0}{1:X2}{2:X4}", Convert.ToChar('!'), io.netAddress, Convert.ToUInt32(str, 16));
                        }
                        else
                            rec = string.Format("{0}{1:X2}{2:X8}", Convert.ToChar('!'), io.netAddress, Convert.ToUInt32(str, 16));
                        result = 0;
                    }
                }
                // When online, the real reply replaces any synthetic one and result becomes the
                // transport code.
                if (!io.isOffline)
                {
                    result = io.doDCONCmd(p, ref status, p.cmd, ref rec, ref respLen);
                }
                if (result == 0)
                {
                    p.responseTime = respLen;
                    p.rec = rec;
                    // Parsing starts at index 3, after "!" and the two address digits. The hex
                    // width depends on the module and channel count.
                    if (rec.Substring(0, 1) == "!")
                    {
                        //page 106
                        if (io.module.ID == "87211" || io.module.ID == "GPS721")
                        {
                            // 87211 and GPS721 hold a single hex digit.
                            safeValue = Convert.ToUInt32(rec.Substring(3, 1), 16);
                        }
                        else
                            if ((io.module.doCh > 8) && (io.module.doCh <= 16))
                            {
                                // A reply of "!011234" gives 0x1234 here. The 87057, 87061 and
                                // 87037 branch may then reorder the bytes.
                                safeValue = Convert.ToUInt32(rec.Substring(3, 4), 16);
                                if (io.module.ID == "87057" || io.module.ID == "87061" || io.module.ID == "87037")
                                {
                                    //87057 87061 format: xxyy
                                    uint ver = 0;
                                    // Offline there is no firmware query, and ver stays 0; the
                                    // stored value is kept as it is.
                                    if (io.isOffline)
                                    {
                                        ver = 0;
                                    }
                                    else
                                    {
                                        Protocol.GetFirmware(io, ref sFW);
                                        string[] asFw = sFW.Split('.');
                                        ver = 0;
                                        if (asFw.Length == 2)
                                        {
                                            // Two dot-separated parts are read as hex bytes, so
                                            // "A2.05" gives 0xA205. A single part is parsed as
                                            // decimal.
                                            ver = (Convert.ToUInt32(asFw[0], 16) << 8) + Convert.ToUInt32(asFw[1], 16);
                                        }
                                        else if (asFw.Length == 1 && sFW.Length > 0)
                                        {
                                            ver = Convert.ToUInt32(sFW);
                                        }
                                    }
                                    // From firmware value 0xa200 up, byte order depends on bit
                                    // 0x04 of the DI reverse flag. Below it, online, the two
                                    // bytes are swapped; offline they stay in stored order.
                                    if (ver >= 0xa200)
                                    {
                                        // GetDIReverseFlag is issued with a CmdDebug of its own,
                                        // so p keeps the safe-value command and reply.
                                        CmdDebug cmd1 = new CmdDebug("GetDIReverseFlag");
                                        GetDIReverseFlag(io, ref cmd1, ref diReverse);
                                        if ((diReverse & 0x04) == 0x04)
                                        {

                                            // Swapping the byte pairs turns "!011234" into 0x3412.
                                            safeValue = Convert.ToUInt32(rec.Substring(5, 2) + rec.Substring(3, 2), 16);
                                        }
                                        else
                                        {
                                            safeValue = Convert.ToUInt32(rec.Substring(3, 4), 16);
                                        }
                                        
                                    }
                                    else if (!io.isOffline)
                                    {
                                        safeValue = Convert.ToUInt32(rec.Substring(5, 2) + rec.Substring(3, 2), 16);
                                    }
                                }
                                else
                                {
                                    // Other 9 to 16 channel modules read bytes*2 hex digits in
                                    // stored order.
                                    safeValue = Convert.ToUInt32(rec.Substring(3, (bytes * 2)), 16);
                                }

                            }
                        else
                        {
                            // Modules with up to 8 or more than 16 channels use the same rule.
                            // With fewer than 8 channels, bytes is 1, so two digits are read.
                            safeValue = Convert.ToUInt32(rec.Substring(3, (bytes * 2)), 16);
                        }
                        // The description is the value padded to two hex digits per byte plus "h".
                        // A byte count outside 1 to 4 leaves it empty.
                        switch (bytes)
                        {
                            case 1:
                                descrName= "" + safeValue.ToString("X2") + "h";
							break;
                            case 2:
                                descrName= "" + safeValue.ToString("X4") + "h";
							break;
                            case 3:
                                descrName= "" + safeValue.ToString("X6") + "h";
							break;
                            case 4:
                                descrName= "" + safeValue.ToString("X8") + "h";
							break;
							
						}
                        io.UpdateDescr(ref io, "DO_SAFE_VALUE", descrName);
						// The value goes to the module model, the description and bitArr, one
						// entry per DO channel.
						io.module.doPattern.SafeValue= (uint)safeValue;
                        Protocol.toBinary(safeValue, io.module.doCh, bitArr);
                        //Check Set Safe value EQ To DO Set Value
						if(!io.hasFinishFirstUpdate)
						{
							// The value just read is replayed through SetSafeValue as a refresh,
							// so offline list entries match it and nothing is sent.
							CmdDebug cmd1 = new CmdDebug("SET");
							cmd1.needUpdateSetCmd = true;
							SetSafeValue(io,ref cmd1, safeValue);
							
							cmd1.needUpdateSetCmd = false;	
						}
						return 0;
					}
					else
					{
						return 12;
					}
				}
				else
					return result;

			}
			else
            {
				ushort offset = 0;
				ushort totalReg = 0;
                
                if (!Modbus.ModbusTable.GetModbus(io, ref p, ref offset,ref totalReg))
                {
                    Common.Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // Fallback frame: function 01 reads doCh coils starting at 0x0080. Address 1
                    // with 8 channels gives "01 01 00 80 00 08".
                    p.cmd = string.Format("{0:X2}",io.netAddress) + " 01 00 80 00 " + string.Format("{0:X2}",io.module.doCh);
                    byte[] cmdStr = Protocol.ModbusStrToByte(p.cmd);
                    byte[] resultBytes = new byte[1024];
                    result = io.doModbusCmd(p, (short)cmdStr.Length, cmdStr, ref status, resultBytes, ref respLen);
                    if (result == 0)
                    {
                        for (short i = 0; i < bytes; i++)
                        {
                            // Reply data starts at index 3, after the address, function and
                            // byte-count bytes. The bytes are combined lowest first, so data 05 0A
                            // gives 0x0A05.
                            safeValue += (uint)(resultBytes[3 + i] << (i * 8));
                        }
                        Protocol.toBinary(safeValue, io.module.doCh, bitArr);
                        p.responseTime = respLen;
                        p.rec = Protocol.ModbusByteToStr(resultBytes, status);
                    }
                    else
                    {
                        p.responseTime = respLen;
                        p.rec = Protocol.ModbusByteToStr(resultBytes, status);
                    }
                    int byteLen = bytes;
                    // This description is replaced by the one built in the shared tail below,
                    // which both Modbus paths reach.
                    switch (byteLen)
                    {
							
						case 1:
							descrName= "" + safeValue.ToString("X2") + "h";
							break;
							
						case 2:
							descrName= "" + safeValue.ToString("X4") + "h";
							break;
							
						case 3:
							descrName= "" + safeValue.ToString("X6") + "h";
							break;
							
						case 4:
							descrName= "" + safeValue.ToString("X8") + "h";
							break;
							
					}
                    io.UpdateDescr(ref io, p.cmdName, descrName);
            }
                else
                {
				byte[] cmdByte = new byte[4];
                // Up to four bytes of coil state come back in cmdByte. offset and totalReg are the
                // table values.
                result = ModFun.modReadCoils(io, ref p, offset, totalReg, io.module.doCh, bytes, cmdByte);
                if (result == 0)
                {
                    if (io.module.ID == "7045")
                    {
                        // 7045 always combines the first two bytes, whatever bytes is.
                        safeValue = ((uint)(cmdByte[1] << 8)) + (uint)(cmdByte[0]);
                    }
                    else
                    {
                        for (int i = 0; i < bytes; i++)
                        {
                            safeValue += (uint)(cmdByte[i] << (i * 8));
                        }
                    }
                    Protocol.toBinary(safeValue, io.module.doCh, bitArr);
                    result = 0;
                }
            }
				
				// The tail runs after either Modbus path, whether the read succeeded or not. X1 is
				// only a minimum width, so one byte of 5 gives "5h" and 0xA5 gives "A5h".
				int doByteLen = bytes;
				switch (doByteLen)
				{
						
					case 1:
						descrName= "" + safeValue.ToString("X1") + "h";
						break;
						
					case 2:
						descrName= "" + safeValue.ToString("X4") + "h";
						break;
						
					case 3:
						descrName= "" + safeValue.ToString("X6") + "h";
						break;
						
					case 4:
						descrName= "" + safeValue.ToString("X8") + "h";
						break;
						
				}
				
				io.module.doPattern.SafeValue= safeValue;

                io.UpdateDescr(ref io, p.cmdName, descrName);
				// As in the DCON path, the first update replays the value into SetSafeValue. On
				// Modbus that call returns at once.
				if(!io.hasFinishFirstUpdate)
				{
					CmdDebug cmd1 = new CmdDebug("SET");
							
					cmd1.needUpdateSetCmd = true;
					SetSafeValue(io,ref cmd1, safeValue);
					
					cmd1.needUpdateSetCmd = false;
				}
                return result;
            }
        }

        /// <summary>
        /// Reads the DI state into diValue and diBitArr. p.cmdJob controls the work: 0 only builds
        /// the command into p.cmd, 1 parses a reply already in p.rec, and any other value sends the
        /// command. Returns 0, 12 for an unexpected lead character, or the transport code.
        /// </summary>
        public static short ReadDI(CIO io, ref CmdDebug p, ref uint diValue, byte[] diBitArr)
        {
            short status=0;
			short bytes=0; 
			short respLen=0; 
			short result=0;
            p.cmdType = -1;
            p.cmdName = "DI";
			bytes = toByte(io.module.doCh);
			// Both byte widths are forced to 1 for 1 to 7 channels. A count of zero keeps toByte's
			// result.
			if((io.module.doCh<8)&(io.module.doCh>0))
            {
				bytes =1;
			}
			short byteDI= toByte(io.module.diCh);
			if((io.module.diCh<8)&(io.module.diCh>0))
            {
				byteDI =1;
			}
            diValue=0;
            if (io.useProtocol <= 0)
            {
                string cmd = string.Empty, rec = string.Empty;
                if (io.module.moduleType == -1)
                {
                    if (io.module.ID == "WDT03")
                    {
                        // WDT03 is queried with "$AA6" and its DI hex is read after the DO hex.
                        cmd = string.Format("${0:X2}6",io.netAddress);
                    }
                    else
                    {
                        // IndexOf("026") matches 87026P and any other ID containing "026". These
                        // modules get "@AADI", and the rest get plain "@AA".
                        if (io.module.ID =="87026P" || io.module.ID.IndexOf("026") >= 0 || io.module.ID == "LC104" || io.module.ID =="SC4104" || io.module.ID =="SC6104" || io.module.ID =="PIR130" || io.module.ID =="PIR230" || io.module.ID =="PIR231")
                        {
                            cmd = string.Format("@{0:X2}DI",io.netAddress);
                        }
                        else
                        {
                            cmd = string.Format("@{0:X2}",io.netAddress);

                        }
                    }
                }
                else
                {
                    cmd = string.Format("${0:X2}S{1}6",io.netAddress, io.slotLocate);
                }
                p.cmd = cmd;
                // cmdJob 0 lets a caller collect the command text without any I/O.
                if(p.cmdJob == 0)
                {
                    return 0;
                }
                else
                {
                    // When offline, diValue is 0 and result stays 0. diBitArr is not touched,
                    // because toBinary runs only in the online block.
                    if (io.isOffline)
                    {
						status = 0;
                    diValue = 0;
                    }
                    if (!io.isOffline)
                    {
                        if (p.cmdJob == 1)
                        {
							status = 0;
                        // With cmdJob 1 the caller has already placed a reply in p.rec, and it is
                        // parsed as if just received.
                        rec = p.rec;
                        }
                        else
                        {
						result = io.doDCONCmd(p ,ref status, cmd, ref rec , ref respLen);
						
                        }
                        if(result ==0)
                        {
                            p.responseTime = respLen;
                            p.rec = rec;

                            if (io.module.moduleType == -1)
                            {
                                if (io.module.ID == "WDT03")
                                {
                                    if (rec[0] == '!')
                                    {
                                        // With one DO byte and one DI byte, a reply of "!0FA5"
                                        // yields "A5".
                                        diValue = Convert.ToUInt32(rec.Substring(1 + (bytes * 2), byteDI * 2), 16);
                                        result = 0;

                                    }
                                    else
                                    {
                                        return 12;
                                    }
                                }
                                else if (io.module.ID == "87026P")
                                {
                                    if (rec[0] == '!')
                                    {
                                        // 87026P replies carry the DI state in the two hex digits
                                        // at index 5.
                                        diValue = Convert.ToUInt32(rec.Substring(5, 2), 16);
                                        result = 0;
                                    }
                                    else
                                    {
                                        return 12;
                                    }
                                }
                                else
                                {
                                    // "@AADI" expects a reply starting with '!', and "@AA" one
                                    // starting with '>'. For example, 8 DO and 8 DI channels with
                                    // ">0FA5" gives "A5".
                                    if (rec[0] == (cmd.EndsWith("DI") ? '!' : '>'))
                                    {
                                        // A '>' reply has no address, and DI hex follows the DO
                                        // hex. bytes comes from the DO channel count for this
                                        // reason. A '!' reply to "@AADI" puts the address and the
                                        // alarm status digit first, so its DO hex starts at 4.
                                        diValue = Convert.ToUInt32(rec.Substring((rec[0] == '!' ? 4 : 1) + (bytes * 2), byteDI * 2), 16);
                                        result = 0;

                                    }
                                    else
                                        return 12;
                                }

                            }
                            else
                            {
                                if (rec[0] == '!')
                                {
                                    // Slot modules reply "!AA" and then the DO and DI hex. With
                                    // one byte each, "!010FA5" gives "A5".
                                    diValue = Convert.ToUInt32(rec.Substring(3 + (bytes * 2), byteDI * 2), 16);
                                    result = 0;
                                }
                                else
                                {
                                    return 12;
                                }
                            }
                        }
                        Protocol.toBinary(diValue, io.module.diCh, diBitArr);
                    }

					return result;
				}	
            }
            else
            {
				ushort offset = 0;
				ushort totalReg = 0;
                string str = string.Empty;
                // Unlike the DCON path, an offline Modbus read also clears diBitArr.
                if (io.isOffline)
                {
                    diValue = 0;
                    Protocol.toBinary(diValue, io.module.diCh, diBitArr);
                    result = 0;
                }
                else if (!Modbus.ModbusTable.GetModbus(io, ref p, ref offset, ref totalReg))
                {
                    Common.Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // Fallback uses function 02 to read diCh discrete inputs. Start 0x20 applies
                    // to the listed IDs, including any ID that contains a lowercase "t", "LC",
                    // "SC", "26" or "7002". The rest start at 0.
                    if (io.module.ID.IndexOf("t") >= 0 || io.module.ID == "7024R" || io.module.ID == "7024U" || io.module.ID == "7024UD" || io.module.ID.IndexOf("LC") >= 0 || io.module.ID.IndexOf("SC") >= 0 || io.module.ID.IndexOf("26") >= 0 || io.module.ID.IndexOf("7002") >= 0)
                    {
                        p.cmd = string.Format("{0:X2}",io.netAddress) + " 02 00 20 00 " + string.Format("{0:X2}",io.module.diCh);
                    }
                    else
                    {
                        p.cmd = string.Format("{0:X2}",io.netAddress) + " 02 00 00 00 " + string.Format("{0:X2}",io.module.diCh);
                    }
                    byte[] cmdStr = Protocol.ModbusStrToByte(p.cmd);
                    byte[] resultBytes = new byte[1024];
                    result = io.doModbusCmd(p, (short)cmdStr.Length, cmdStr, ref status, resultBytes, ref respLen);
                    if (result == 0)
                    {
                        for (short i = 0; i < byteDI; i++)
                        {
                            // As with the safe value, the bytes after the three header bytes are
                            // combined lowest byte first.
                            diValue += (uint)(resultBytes[3 + i] << (i * 8));
                        }
                        Protocol.toBinary(diValue, io.module.diCh, diBitArr);
                        p.responseTime = respLen;
                        p.rec = Protocol.ModbusByteToStr(resultBytes, status); ;
                    }
                    else
                    {
                        p.responseTime = respLen;
                        p.rec = Protocol.ModbusByteToStr(resultBytes, status);
                    }
                }
                else
                {
                    byte[] diBytes = new byte[4];
                    // The table path reads byteDI bytes of input state with modReadCoils.
                    result = ModFun.modReadCoils(io, ref p, offset, totalReg,io.module.diCh, byteDI, diBytes);
                    if (result == 0)
                    {
                        for (int i = 0; i < byteDI; i++)
                        {
                            diValue += (uint)(diBytes[i] << (i * 8));

                        }
                        Protocol.toBinary((uint)diValue, io.module.diCh, diBitArr);
                        result = 0;
                    }
                }
				return result;
            }
        }
		/// <summary>
		/// Reads the counter of channel chIndex into diCnt. It also sets that channel's piPattern
		/// display format: hex with 4 or 2 bytes, or decimal on DCON. cmdJob follows the same rules
		/// as in ReadDI, and the Modbus path may use the table or a raw register read.
		/// </summary>
		public static short ReadDICnt(CIO io,ref CmdDebug p,int chIndex,ref uint diCnt)
		{
            short status=0;
			short respLen=0;
            short result = 0; 	
            p.cmdType = -1;
            p.cmdName = Common.Var.CHStr(chIndex) + "DI_COUNTER";
			diCnt = 0;
            if (io.useProtocol <= 0)
            {
                string cmd = string.Empty, rec= string.Empty;
				if(io.module.moduleType==-1)
				{
					//remote I/o
					if (io.module.diCh <= 16)
					{
						// Remote modules with up to 16 DI channels and analog channels use
						// "@AARECn" for 87016, 87026P, tAD4P2C2 and IDs containing "026" or "002".
						// LC101 and LC102 use "#AAn", and others use "@AARE" with no channel.
						// Without analog channels "#AAn" is used, and above 16 channels the
						// channel takes two digits.
						if (io.module.aiCh > 0)
						{
							if(io.module.ID == "87016" ||io.module.ID == "87026P" || io.module.ID.IndexOf("026") >= 0 || io.module.ID.IndexOf("002") >= 0 || io.module.ID == "tAD4P2C2")
							{
								cmd = string.Format("@{0:X2}REC{1:X1}",io.netAddress,chIndex);
							}
                            else if (io.module.ID.IndexOf("LC101") >= 0 || io.module.ID.IndexOf("LC102") >= 0)
                            {
                                cmd = string.Format("#{0:X2}{1:X1}", io.netAddress, chIndex);
                            }
							
							else
							{
								cmd = string.Format("@{0:X2}RE",io.netAddress);
							}
							
						}
						else
						{
							cmd = string.Format("#{0:X2}{1:X1}",io.netAddress, chIndex);
						}
						
					}
					else
					{
						cmd = string.Format("#{0:X2}{1:X2}",io.netAddress, chIndex);
					}
				}
				else
				{
					//I-7000 modules
					if (io.module.diCh <= 16)
					{
						// Slot modules use "#AASnCn", with a two-digit channel when there are more
						// than 16 DI channels.
						cmd = string.Format("#{0:X2}S{1}C{2:X1}",io.netAddress ,io.slotLocate,chIndex);
					}
					else
					{
						cmd = string.Format("#{0:X2}S{1}C{2:X2}",io.netAddress ,io.slotLocate,chIndex);
					}
				}
                p.cmd = cmd;

                if(p.cmdJob == 0)
                { 
                    return 0;
                }
                else
                {
                    // When offline the counter reads as 0 and the method returns 0.
                    if (io.isOffline)
                    {
                        diCnt = 0;
						status = 0;
                        result =0;
					}
					if(!io.isOffline)
					{
                        if (p.cmdJob == 1)
                        {
                            //get one valid RPT field
                            status = 0;
                            rec = p.rec;
                        }
                        else
                        {
                            result = io.doDCONCmd(p,ref status, cmd,ref rec,ref respLen);
                        }

                        if(result == 0)
                        {
                            p.responseTime = respLen;
                            p.rec = rec;

                            if (rec[0] == '!')
                            {
                                // An 11-character reply carries 8 hex digits after "!AA", e.g.
                                // "!0100001234" gives 0x1234. Any other length is read as 5
                                // decimal digits, e.g. "!0112345" gives 12345.
                                if (rec.Length == 11)
                                {
                                    diCnt = Convert.ToUInt32(rec.Substring(3, 8), 16);
                                    io.module.piPattern[chIndex].UseHexFormat = true;
                                    io.module.piPattern[chIndex].HexBytes = 4;

                                }
                                else
                                {
                                    diCnt = Convert.ToUInt32(rec.Substring(3, 5));
                                    io.module.piPattern[chIndex].UseHexFormat = false;
                                    io.module.piPattern[chIndex].HexBytes = 2;	
                                }
                                result = 0;
                            }
                            else
                                return 12;

                        }
					}
					return result;
				}
            }
            else
            {
				
				ushort offset = 0;
				ushort totalReq = 0;
                string str = string.Empty;
                if (io.isOffline)
                {
                    diCnt = 0;
                    result = 0;
                }
                else if (!Modbus.ModbusTable.GetModbus(io, ref p, ref offset, ref totalReq))
                {
                    Common.Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // In the fallback, offset is the Modbus function byte: 3 reads holding
                    // registers and 4 reads input registers. totalReq is the starting register.
                    offset = 3;
                    totalReq = 0;
                    // Modules with analog channels whose ID contains no "26" go here, so Z2026 and
                    // 7026 fall through to the next branch.
                    if ((io.module.aiCh > 0) && (io.module.ID.IndexOf("26") < 0))
                    {
                        //tAD4P2C2 XV308 XV310 R13			
                        offset = 3;
                        if (io.module.ID == "7002")
                        {
                            //PWM measurement module
                            totalReq = (ushort)(0x60 + (chIndex));
                        }
                        else
                            if (io.module.ID == "tAD4P2C2")
                        {
                            totalReq = (ushort)(0x80 + chIndex);
                        }
                        else if (io.module.ID == "XV308" || io.module.ID == "XV310")
                        {
                            totalReq = (ushort)(0x80 + chIndex * 2);
                        }
                        else
                            totalReq = 0x60;
                        if (io.module.ID == "XV308" || io.module.ID == "XV310")
                        {
                            // XV308 and XV310 read two registers per counter. Other modules read
                            // one.
                            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 02", io.netAddress, offset, totalReq / 256, totalReq % 256);
                        }
                        else
                        {
                            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 01", io.netAddress, offset, totalReq / 256, totalReq % 256);
                        }
                    }
                    else if (io.module.ID == "Z2026" || io.module.ID == "7024R" || io.module.ID == "ZT-2026" || io.module.ID == "7026" || io.module.ID == "7024U" || io.module.ID == "7024UD")
                    {
                        offset = 3;
                        if (io.module.ID.IndexOf("2026") >= 0)
                        {
                            // IDs containing "2026" use two registers per channel, so channel 2
                            // starts at 0x84. The other listed modules use 0x80 plus the channel.
                            totalReq = (ushort)(chIndex * 2 + 0x80);
                        }
                        else
                            totalReq = (ushort)(chIndex + 0x80);
                        p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 02", io.netAddress, offset, totalReq / 256, totalReq % 256);
                    }
                    else
                    {
                        // LC101 reads holding registers (3), and others read input registers (4).
                        // The start register is chIndex, or chIndex*2 for IDs starting with "XV".
                        if (io.module.ID == "LC101")
                            offset = 3;
                        else
                            offset = 4;
                        if (io.module.ID.Substring(0, 2) == "XV")//XV308 XV310
                        {
                            p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 02", io.netAddress, offset, chIndex * 2);
                        }
                        else
                        {
                            p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 01", io.netAddress, offset, chIndex);
                        }
                    }
                    byte[] cmdStr = Protocol.ModbusStrToByte(p.cmd);
                    byte[] resultBytes = new byte[1024];
                    result = io.doModbusCmd(p, (short)cmdStr.Length, cmdStr, ref status, resultBytes, ref respLen);
                    if (result == 0)
                    {
                        if (io.module.ID.Substring(0, 2) == "XV")//XV308 XV310
                        {
                            // The register at bytes 3-4 gives the low 16 bits and the one at 5-6
                            // the high 16 bits, so data 00 10 00 01 gives 0x00010010.
                            diCnt = ((uint)(resultBytes[3] << 8)) + (uint)(resultBytes[4]) + ((uint)(resultBytes[5] << 24)) + ((uint)(resultBytes[6] << 16));
                            io.module.piPattern[chIndex].UseHexFormat = true;
                            io.module.piPattern[chIndex].HexBytes = 4;

                        }
                        else
                        {
                            // A single register is read high byte first.
                            diCnt = ((uint)(resultBytes[4])) + ((uint)(resultBytes[3] << 8));
                            io.module.piPattern[chIndex].UseHexFormat = true;
                            io.module.piPattern[chIndex].HexBytes = 2;
                        }
                        p.responseTime = (int)respLen;
                        p.rec = Protocol.ModbusByteToStr(resultBytes, status);
                        // Success returns 0 here. A failed call falls through and returns the
                        // transport code.
                        return 0;

                    }
                    else
                    {
                        p.responseTime = respLen;
                        p.rec = Protocol.ModbusByteToStr(resultBytes, status);
                    }
                }
                else
                {
                    uint intReceive = 0;
                    ushort wordReceive = 0;
                    if (Modbus.ModbusTable.GetModbus(io, ref p, ref offset, ref totalReq))
                    {
						// A 32-bit read is used for XV, 2026, 6085 and 6026 modules, or when
						// dioConfig[2] is 1. Other modules read one 16-bit register, and both
						// cases set hex display.
						if(io.module.ID.Substring(0 ,2)=="XV" || io.module.ID.IndexOf("2026")>=0 || io.module.ID.IndexOf("6085")>=0 || io.module.ID.IndexOf("6026")>=0 || io.module.dioConfig[2]==1)
						{
                            result = ModFun.modReadLong(io, ref p, offset, totalReq,ref intReceive, false);
							diCnt = intReceive;
							io.module.piPattern[chIndex].UseHexFormat = true;
							io.module.piPattern[chIndex].HexBytes = 4;
						}
						else
						{
                            //read 4X
                            result = ModFun.modReadInt(io, ref p, offset, totalReq, ref wordReceive);
							io.module.piPattern[chIndex].UseHexFormat = true;
							io.module.piPattern[chIndex].HexBytes= 2;
							diCnt = wordReceive;
						}
						
					}
				}
                return result;
			}

		}
        /// <summary>
        /// Reads the counter edge setting as diCh coils starting at 192 and packs them into edge,
        /// lowest byte first. It updates the "CNT_EDGE" description and, before the first update
        /// finishes, mirrors the value into io.rtuDO through Set_DICnt_Edge.
        /// </summary>
        public static short Get_DICnt_Edge(CIO io, ref CmdDebug p, ref uint edge)
        {
            p.cmdType = 10;
            string description = string.Empty;
            p.cmdName = "CNT_EDGE";
            ushort offset = 0x1; 
            ushort totalReq = 192;
            Modbus.ModbusTable.GetModbus(io, ref p, ref offset,ref totalReq);
			// Whatever GetModbus returned is replaced by the fixed offset 1 and start coil 192.
			offset = 1;
            totalReq = (ushort)(192); 
			
            short bytes = toByte(io.module.diCh);
            byte[] tempBytes = new byte[4];
			short result=ModFun.modReadCoils(io,ref p ,offset,totalReq, io.module.diCh, bytes, tempBytes);
            edge = 0;
            if (result == 0)
            {
                for (int i = 0; i < bytes; i++)
                {
                    edge += (uint)(tempBytes[i] << (i * 8));
                }

                int byteLen = bytes;
				// The descriptions use two hex digits per byte, but case 1 uses "X1", so 5 gives
				// "5h".
				switch (byteLen)
				{
						
					case 1:
                         description= "" + edge.ToString("X1") + "h";;
                break;
						
					case 2:
                         description = "" + edge.ToString("X4") + "h";;
                break;

					case 3:
                         description = "" + edge.ToString("X6") + "h";;
                break;

					case 4:
                        description = "" + edge.ToString("X8") + "h";;
                break;
						
				}
                io.UpdateDescr(ref io, p.cmdName, description);
                result = 0;
            }
            //Check Set Statement
            if (!io.hasFinishFirstUpdate)
            {
                CmdDebug cmd1= new CmdDebug("SET");
                cmd1.needUpdateSetCmd = true;
                Set_DICnt_Edge(io, ref cmd1, edge);
                cmd1.needUpdateSetCmd = false;
            }
            return result;
            
		}
        /// <summary>
        /// Writes the counter edge setting as diCh coils starting at 192. The rtuDO mirror is
        /// always updated first. A needUpdateSetCmd refresh stops after that step, and a real write
        /// then sends the coils.
        /// </summary>
        public static short Set_DICnt_Edge(CIO io,ref CmdDebug p,uint edge)
        {
            p.cmdType = 11;
            p.cmdName = "CNT_EDGE";
            ushort offset = 192; 
			
			short bytes = toByte(io.module.diCh);

            byte[] forSetting = new byte[io.module.diCh];
            // toBinary spreads edge into one entry per DI channel, which is copied to rtuDO from
            // index 192 on.
            Protocol.toBinary(edge, io.module.diCh, forSetting);
            for (int i = 0; i < io.module.diCh; i++)
            {
                io.rtuDO[192 + i] = forSetting[i];
            }

            if (p.needUpdateSetCmd)
            {
                return 0;
            }
            byte[] tempBytes = new byte[bytes];
            // The bytes go lowest first, so edge 0x0103 with two bytes gives { 0x03, 0x01 }.
            for (int i = 0; i < bytes; i++)
            {
                tempBytes[i] = (byte)((edge % 256) & 255);
                edge /= 256;
            }
            short no_di = io.module.diCh;
            // The write covers diCh coils from address 192, the same range Get_DICnt_Edge reads.
            short result = ModFun.modWriteCoils(io, ref p, offset, no_di, bytes, tempBytes);
            if (result == 0)
            {
                //result reduce to 0 for write DI edge
                result = 0;
            }
            return result;
            
		}
        public static short ClearDICnt(CIO io, ref CmdDebug p, int chIndex)
        {
            string cmd = string.Empty, rec = string.Empty;
			short status=0;
			short respLen=0;
			short result = 0;
            p.cmdType = 20;
            p.cmdName = Common.Var.CHStr(chIndex) + "DI_COUNTER";
            if (io.useProtocol <= 0)
            {
                if (io.module.moduleType == -1)
                {
                    //remote I/o
                    if (io.module.diCh <= 16)
                    {
                        if (io.module.aiCh > 0)
                        {
                            if (io.module.ID == "87026P" || io.module.ID == "87016" || io.module.ID.IndexOf("026") >= 0 || io.module.ID.IndexOf("002") >= 0 || io.module.ID == "tAD4P2C2")
                            {
                                cmd = string.Format("@{0:X2}CEC{1:X1}", io.netAddress, chIndex);
                            }
                            else if (io.module.ID.IndexOf("LC101") >= 0 || io.module.ID.IndexOf("LC102") >= 0)
                            {
                                cmd = string.Format("${0:X2}C{1:X1}", io.netAddress, chIndex);
                            }
                            else
                            {
                                cmd = string.Format("@{0:X2}CE", io.netAddress);
                            }

                        }
                        else
                        {
                            cmd = string.Format("${0:X2}C{1:X1}", io.netAddress, chIndex);
                        }

                    }
                    else
                    {
                        cmd = string.Format("${0:X2}C{1:X2}", io.netAddress, chIndex);
                    }
                }
                else
                {
                    //I-7000 modules
                    if (io.module.diCh <= 16)
                    {
                        cmd = string.Format("${0:X2}S{1}C{2:X1}", io.netAddress, io.slotLocate, chIndex);
                    }
                    else
                    {
                        cmd = string.Format("${0:X2}S{1}C{2:X2}", io.netAddress, io.slotLocate, chIndex);
                    }
                }
                p.cmd = cmd;
                // Nothing is sent offline, and 0 is returned.
                if (io.isOffline)
                {
                    result = 0;
                }
                if (!io.isOffline)
                {
                    result = io.doDCONCmd(p, ref status, cmd, ref rec, ref respLen);
                    if (result == 0)
                    {
                        p.responseTime = respLen;
                        p.rec = rec;
                        // Any reply that does not start with '!' is turned into 12.
                        if (rec[0] != '!')
                        {
                            result = 12;
                        }
                    }
                }
                return result;
            }
            else
            {
				
				ushort offset = 0;
				ushort totalReq = 0;
                if (!Modbus.ModbusTable.GetModbus(io, ref p, ref offset, ref totalReq))
                {
                    Common.Document.TLog(io.module.ID, p.cmdName + " not supported");
					// offset 5 is Modbus write-single-coil, and "FF 00" is the value for ON. For
					// analog modules without "026" in the ID, 7002, tAD4P2C2 and XV modules use
					// coil 0x0200 plus the channel, and the rest use coil 0x0109.
					offset = 5;
					if((io.module.aiCh >0) && (io.module.ID.IndexOf("026") < 0))
                    {
                        if (io.module.ID == "7002" || io.module.ID == "tAD4P2C2" || io.module.ID == "XV308" || io.module.ID == "XV310")
                        {
                            p.cmd = string.Format("{0:X2} {1:X2} 02 {2:X2} FF 00", io.netAddress, offset, chIndex);
                        }
                        else
                        {
                            p.cmd = string.Format("{0:X2} {1:X2} 01 09 FF 00", io.netAddress, offset);
                        }
                    }
                    else if (io.module.ID.IndexOf("7026") >= 0 || io.module.ID == "LC101" || io.module.ID == "LC131" || io.module.ID == "7024U" || io.module.ID == "7024R" || io.module.ID == "7024UD")
                    {
                        // These modules use coil 0x0200 plus the channel, so channel 3 at address
                        // 1 gives "01 05 02 03 FF 00".
                        p.cmd = string.Format("{0:X2} {1:X2} 02 {2:X2} FF 00",io.netAddress,offset,chIndex);
                    }
                    else if (io.module.ID.IndexOf("2026") >= 0)
                    {
                        // IDs containing "2026" that no earlier branch took use coil 0x0300 plus
                        // the channel.
                        p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} FF 00",io.netAddress,offset,chIndex);
                    }
                    else
                    {
                        p.cmd = string.Format("{0:X2} {1:X2} 02 {2:X2} FF 00",io.netAddress,offset,chIndex);
                    }
                    byte[] cmdStr = Protocol.ModbusStrToByte(p.cmd);
                    byte[] resultBytes = new byte[1024];
                    result = io.doModbusCmd(p, (short)cmdStr.Length, cmdStr, ref status, resultBytes, ref respLen);
                    if (result == 0)
                    {
                        p.responseTime = respLen;
                        p.rec = Protocol.ModbusByteToStr(resultBytes, status);
                    }
                    else
                    {
                        p.responseTime = respLen;
                        p.rec = Protocol.ModbusByteToStr(resultBytes, status);
                    }
                }
                else
                {
                    // With a table entry, totalReq is the coil passed to modWriteSingleCoil, with
                    // true as the value.
                    result = ModFun.modWriteSingleCoil(io, ref p, totalReq, true);
                }
                return result;
            }
        }
		#endregion
	}
}
