/*
 * Reads and writes the digital I/O settings of a module: its output safe value, its input state,
 * per-channel input counters and the counter edge mask. It talks either the ASCII command protocol
 * (useProtocol below 1) or Modbus (useProtocol equal to 1), and the methods that branch on the
 * protocol return -1 for any other value. Each method sets the command type and name in the shared
 * CmdDebug record, and the ASCII and fallback paths also store the sent command, the reply and the
 * response time there. Offline, ASCII methods skip the send and either answer from the stored
 * offline command list or report success with zero values. For Modbus, a command-table lookup
 * through ModbusTool.GetModbusCmd decides between the ModFun helpers and a hand-built frame sent
 * through doModbusCmd.
 */
using System;
namespace LANNOTRA
{
	/// <summary>
	/// DIO model related protocol function
	/// </summary>
	public static partial class DIOProtocol
	{
		#region "Public Function"
		/// <summary>
		/// setup safe value
		/// </summary>
		/// <param name="io"></param>
		/// <param name="p"></param>
		/// <param name="safe"></param>
		/// <returns></returns>
		public static short SetSafeValue(CIO io,ref CmdDebug p ,uint safe)
		{ 
			// Returns an IOError code, -1 when useProtocol is above 1, or 15 when offline and the
			// offline list rejects the command. nByte is the byte count that toByte gives for the
			// output channel count.
			short retLong=0;
			short responseTime = 0;
			short nByte = 0;
			short ret = 0;
				
			nByte = toByte(io.module.doCh);
				p.cmdType = (int)CmdType.CT_STATUS;
				p.cmdName = "DO_SAFE_VALUE";
			// ASCII path: the command carries the network address as two hex digits, plus the slot
			// number for modules that are not of the FIX type.
			if(io.useProtocol<1)
			{
				string str 	= string.Empty;
				string retStr="";
				if(io.module.moduleType == (int)ModuleIndex.FIX){
					str = string.Format("~{0:X2}5S",io.netAddress);
				}
				else{
					str = string.Format("~{0:X2}S{1}5S",
						io.netAddress ,io.slotLocate);
				} 
				p.cmd = str ;
					
				// With an offline command list and remote8K false, the safe value is written into
				// that list as hex text whose width follows the output channel count. data is the
				// stored value and tmp the compare text. Example: doCh 8 and safe 0x5A give data
				// "5A" and tmp "5A00".
				if(io.hasOfflineCmdList && !io.module.remote8K){
							
					int index = -1;
					string tmp = "";
					string data = "";
					// Up to 4 channels store a single hex digit, or more if safe exceeds 0xF.
					// 87211 and GPS721 compare against that same text, and other modules compare
					// against two digits followed by "00".
					if(io.module.doCh<= 4)
					{
						if(io.module.ID == "87211" || io.module.ID == "GPS721")
						{
							data = string.Format("{0:X1}",safe);
							tmp = data ;
							
						}
						else 
						{
							data = string.Format("{0:X1}",safe);
							tmp = string.Format("{0:X2}00",safe);
							
						}
							
					}
					else if(io.module.doCh> 4 && io.module.doCh<=8)
					{
							
						data = string.Format("{0:X2}",safe);
							
						tmp = string.Format("{0:X2}00",safe);
					}
					else if(io.module.doCh > 8 && io.module.doCh<=16)
					{
						// For these three IDs the compare text puts the low byte first, so safe
						// 0x1234 gives tmp "3412" while data stays "1234".
						if(io.module.ID == "87057" || io.module.ID == "87061" || io.module.ID == "87037" )
							tmp = string.Format("{0:X2}{1:X2}",
						                    safe & 0xff,(safe >>8)&0xff);
						else
							tmp = string.Format("{0:X4}",safe);
						data = string.Format("{0:X4}",safe);

					}
					else if(io.module.doCh>16 && io.module.doCh<=24){
						tmp = string.Format("{0:X6}",safe);
						data = tmp;

					}
					else if(io.module.doCh > 24){
						tmp = string.Format("{0:X8}",safe);
						data = tmp;
					}
						
						
					//2007/05/09 Add Compare and Set Offline Support
							
					if(io.module.ID.Substring(0,2)=="87")
					{
						// Modules whose ID begins with "87" also get compare and EEPROM-set
						// entries in the list. All SetCmd calls share index, and it is checked
						// only after the last call.
						io.SetCmd(ref index,string.Format("{0:X2}",Convert.ToByte('@')),
						          "COMPARE_DO_SAFE_VALUE",tmp ,ref retStr);
								
						io.SetCmd(ref index,string.Format("{0:X2}",Convert.ToByte('~')),
						          "SET_DO_SAFE_VALUE_EEP" ,string.Format("6S{0}",data),ref retStr);
					}
						
						
					io.SetCmd(ref index,string.Format("{0:X2}",Convert.ToByte('@')),
					          "DO_SAFE_VALUE",data,ref retStr);
					// A negative index marks an unsupported command. Otherwise a reply of "!" plus
					// the address is built so the common check below sees success.
					if( index < 0)
						ret = 15; //The command is not support,-1 is unsuccess
					else
					{
						retStr = "!" + io.netAddress.ToString("X2");
						ret = 0;
					}	
				}
				// Online, the real exchange runs and overwrites both ret and retStr, so the
				// offline result only stands while isOffline is true. Offline without a command
				// list, ret stays 0 but retStr stays empty, so the prefix check returns
				// ERR_Locate.
				if(!io.isOffline)
				{
					ret = io.doDCONCmd(p,ref retLong,p.cmd,
					               ref retStr,ref responseTime);
				}
					
				if(ret==(short)IOError.NoError)
				{
					p.responseTime = responseTime;
					p.rec = retStr;
					
					// Transport success alone is not enough: the device reply must start with "!"
					// or the call reports ERR_Locate.
					if(retStr.StartsWith("!", StringComparison.Ordinal))
						return (short)IOError.NoError;
						else
							return (short)IOError.ERR_Locate;
						
				}
				return ret;
			}
			else if(io.useProtocol==1)
			{
				ushort addr = 0;
				ushort n = 0;
				string str = string.Empty;
				// Modbus path: if the command table has no entry for function 5, a raw frame is
				// assembled by hand instead.
				if(!ModbusTool.GetModbusCmd(io,ref p,-1,
				                           (ushort)(int)ExCodes.FC5,ref addr,ref n))
				{
					Document.TLog(io.module.ID,
					              p.cmdName + " not supported");
					// addr fills the function-code byte of the frame and n the start coil, split
					// into high and low bytes. These are followed by a zero quantity high byte,
					// the channel count, the byte count and the data bytes.
					addr = 0x000F;
					n = 0x0080;
					String sData = "";
					// Data bytes go lowest first, separated by spaces: with nByte 2 and safe
					// 0x1234, sData is "34 12".
					for(int i = 0 ; i < nByte ;i++){
						if(i==nByte-1)
							sData += string.Format("{0:X2}",
						                       safe >> (8*i) & 0xff);
						else
							sData += string.Format("{0:X2} ",
						                       safe >> (8*i) & 0xff);
					}

					
					p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 {4:X2} {5:X2} {6}",
				                          io.netAddress,addr,n/0x100,n%0x100
					                      ,io.module.doCh,nByte,sData);
					
					
					byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
					byte[] buf  = new byte[1024];
					ret = io.doModbusCmd(p,(short)cmd.Length,cmd,ref retLong,buf,ref responseTime);

					// Both branches store the same response time and reply text, so the raw reply
					// is kept even when the exchange fails.
					if(ret==(short)IOError.NoError)
					{
						p.responseTime = responseTime ;
						p.rec = Protocol.ModbusByteToStr(buf,retLong);
					}
					else
					{
						p.responseTime = responseTime ;
						p.rec = Protocol.ModbusByteToStr(buf,retLong);
					}
				}
				else
				{
					// With a table entry, the mask is split into nByte bytes lowest first and
					// written through modWriteCoils using n from the table.
					byte[] outArr = new byte[nByte];
					for(int i =0 ; i < nByte ; i++){
						outArr[i] = (byte)(safe >> (8*i) & 0xff);
					} 
					
					ret = ModFun.modWriteCoils(io,ref p,n,io.module.doCh,nByte,outArr);
				}
				return ret;
			}
			return -1;
		}
		
		/// <summary>
		/// Read DO safe value
		/// </summary>
		/// <param name="io"></param>
		/// <param name="safeValue"></param>
		/// <param name="bitArr"></param>
		/// <returns></returns>
		public static short GetDOSafeValue(CIO io,ref CmdDebug p,
		                                   ref uint safeValue,byte[] bitArr)
		{
			// safeValue is reset to 0 first. bitArr receives one entry per output channel from
			// toBinary, and only on success paths.
			short retLong=0;
			short responseTime = 0;
			short nByte = 0;
			short ret = (short)IOError.NoError;
			int index = -1;
			string retStr = "";
			string firmware = "";
			short reverse = 0;
			// Fewer than 8 output channels, zero included, always use one byte whatever toByte
			// returns.
			nByte = toByte(io.module.doCh);
			if(io.module.doCh < 8)
				nByte = 1;
			safeValue = 0 ;
			p.cmdType = (int)CmdType.CT_READ;
			p.cmdName = "DO_SAFE_VALUE";
			if(io.useProtocol<1)
			{
				string str 	= string.Empty;
				string retValue="";
				if(io.module.moduleType== (int)ModuleIndex.FIX){
					str = string.Format("~{0:X2}4S",io.netAddress);
				}
				else{
					str = string.Format("~{0:X2}S{1}4S",
						io.netAddress ,io.slotLocate);
				} 
				p.cmd = str;
				// Offline, the stored DO_SAFE_VALUE entry is turned into a device-style reply so
				// the parsing below works unchanged.
				if(io.hasOfflineCmdList && !io.module.remote8K){
								
								
					index = -1;
					string buf = io.GetCmd("DO_SAFE_VALUE",ref index);
					if(buf == string.Empty || index < 0)
						ret = (short)IOError.ERR_FuncFail;
					else
					{
						string tmp = Convert.ToChar(Convert.ToByte(buf.Substring(
						buf.Length-3,2),16)).ToString(); 
						// The stored hex value is buf without its first 2 and last 3 characters.
						string value = buf.Substring(2,buf.Length -5);
				      
						// The built reply is "!" plus the address plus the value padded to the
						// width a device reply has. For doCh 8, address 1 and stored "5A" it is
						// "!015A00". These two IDs instead put a "0" before the raw stored text.
						if(io.module.ID == "tDA1P1R1" || io.module.ID=="LC221")
							retValue = string.Format("{0}{1:X2}0{2}00","!",io.netAddress,value);
						else{
							if(io.module.doCh <= 8)
								retValue = string.Format("{0}{1:X2}{2:X2}00","!"
					            ,io.netAddress,Convert.ToUInt32(value,16));
							else if(io.module.doCh > 8 && io.module.doCh <= 16)     
								retValue = string.Format("{0}{1:X2}{2:X4}","!"
				            	,io.netAddress,Convert.ToUInt32(value,16));
							else
								retValue = string.Format("{0}{1:X2}{2:X8}","!"
			                    ,io.netAddress,Convert.ToUInt32(value,16));   
						}
						ret = (short)IOError.NoError;
					}
				}
				if(!io.isOffline)
				{
					ret = io.doDCONCmd(p,ref retLong,p.cmd,
					                   ref retValue,ref responseTime);
				}
				if(ret==(short)IOError.NoError)
				{	
					p.responseTime = responseTime;
					p.rec = retValue;
					// The mask digits start at index 3, after "!" and the two address digits.
					if(retValue.StartsWith("!", StringComparison.Ordinal))
					{
						if(io.module.ID == "87211" || io.module.ID == "GPS721")
						{
							safeValue = Convert.ToUInt32(retValue.Substring(3,1),16);
						}
						else if(io.module.doCh > 8 && io.module.doCh <=16)
						{
							safeValue = Convert.ToUInt32(retValue.Substring(3,4),16);
							// For these three IDs the byte order of the four digits depends on
							// firmware. Below version code 0xA200, or offline where idx stays 0,
							// the two bytes are swapped.
							if(io.module.ID == "87057" || io.module.ID == "87061" || io.module.ID == "87037" )
							{
								uint idx = 0;
								if(!io.isOffline)
								{
									Protocol.GetFirmware(io,ref firmware);

									// Firmware text "A2.00" splits into two hex parts and gives
									// idx (0xA2 << 8) + 0 = 0xA200. Text without a dot is parsed
									// as a decimal number instead.
									string[] ver = firmware.Split(new char[]{'.'});
									idx = 0;
									if(ver.Length == 2)
										idx = (Convert.ToUInt32(ver[0],16) << 8) + Convert.ToUInt32(ver[1],16);
									else if(ver.Length ==1 )
										idx = Convert.ToUInt32(firmware);
								}
								// From that code on, bit 0x04 of the DI reverse flag selects the
								// swapped order. The flag is read with a separate CmdDebug so p
								// keeps this command's record. Example: reply "!013412" swapped
								// gives "12" + "34" = 0x1234.
								if(idx >= 0xA200)
								{
									CmdDebug p2 = new CmdDebug("GetDIReverseFlag");
									GetDIReverseFlag(io,ref p2,ref reverse);
									if( (reverse  & 0x04 ) == 0x4)
										safeValue = Convert.ToUInt32(retValue.Substring(5,2) + retValue.Substring(3,2) ,16);
									else
										safeValue = Convert.ToUInt32(retValue.Substring(3,4),16);
								}
								else
									safeValue = Convert.ToUInt32(retValue.Substring(5,2) + retValue.Substring(3,2) ,16);

							}
							else
								safeValue = Convert.ToUInt32(retValue.Substring(3,(int)nByte*2),16);
						}
						else
							safeValue = Convert.ToUInt32(retValue.Substring(3,(int)nByte*2),16);
			                
						// The description shows 2 hex digits per byte with an "h" suffix. An nByte
						// outside 1 to 4 leaves it empty.
						switch(nByte)
						{
							case 1:
								retStr = safeValue.ToString("X"+2) +"h";
								break;
							case 2:
								retStr = safeValue.ToString("X"+4) +"h";
								break;
							case 3:
								retStr = safeValue.ToString("X"+6) +"h";
								break;
							case 4:
								retStr = safeValue.ToString("X"+8) +"h";
								break;
						}
						io.UpdateDescr(ref io,"DO_SAFE_VALUE",retStr);
						
						
							
						// On success the value is cached in the module's output pattern and
						// expanded into bitArr.
						io.module.doPattern.SafeValue = safeValue;
						Protocol.toBinary(safeValue,io.module.doCh,bitArr);
						return (int)IOError.NoError;
					}
					else
						return (short)(int)IOError.ERR_Locate;
				}
				return ret;
			}
			else if(io.useProtocol==1)
			{
				ushort addr = 0;
				ushort n = 0;
				string str = string.Empty;
				// Modbus path: without a table entry, a function 01 read of doCh coils starting at
				// 0x0080 is sent.
				if(!ModbusTool.GetModbusCmd(io,ref p,-1,
			                           (ushort)(int)ExCodes.FC1,ref addr,ref n))
				{
					Document.TLog(io.module.ID,
					              p.cmdName + " not supported");
					p.cmd = string.Format("{0:X2}",io.netAddress) 
					+" 01 00 80 00 "
					+string.Format("{0:X2}" ,io.module.doCh);
					
					byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
					byte[] buf  = new byte[1024];
					ret = io.doModbusCmd(p,(short)cmd.Length,cmd,ref retLong,buf,ref responseTime);

					if(ret==(short)IOError.NoError)
					{
						// Data bytes start at buf[3], after the slave address, function code and
						// byte count of a Modbus reply, and are combined lowest byte first.
						for(short i =0 ; i < nByte ; i++)
							safeValue += (uint)buf[3+i]<< (i*8);
							
						Protocol.toBinary(safeValue,io.module.doCh,bitArr);
						p.responseTime = responseTime ;
						p.rec = Protocol.ModbusByteToStr(buf,retLong);
					}
					else
					{
						p.responseTime = responseTime ;
						p.rec = Protocol.ModbusByteToStr(buf,retLong);
					}
					//Show Value
					switch(nByte){
						case 1:
							retStr = safeValue.ToString("X2") +"h";
							break;
						case 2:
							retStr = safeValue.ToString("X4") +"h";
							break;
						case 3:
							retStr = safeValue.ToString("X6") +"h";
							break;
						case 4:
							retStr = safeValue.ToString("X8") +"h";
							break;
					}
					
					//Show Descript
					io.UpdateDescr(ref io,p.cmdName,retStr);
				}
				else{
					byte[] value = new byte[4];
					ret = ModFun.modReadCoils(io,ref p,addr,n,io.module.doCh,nByte, value);
					if(ret==(short)IOError.NoError)
					{
						// For 7045 exactly two bytes are combined regardless of nByte. Other
						// modules combine nByte bytes, lowest first.
						if(io.module.ID == "7045")
							safeValue = (uint)(value[0+1] * 0x100) + value[0];
						else{
							for(int i=0; i < (int)nByte; i++)
								{ 
									safeValue = safeValue + ((uint)value[i]<<(i*8));
								}
							}

						Protocol.toBinary(safeValue,io.module.doCh,bitArr);
						ret = 0;
					}
				}
				//Show value
				switch(nByte){
						case 1:
							retStr = safeValue.ToString("X1") +"h";
							break;
						case 2:
							retStr = safeValue.ToString("X4") +"h";
							break;
						case 3:
							retStr = safeValue.ToString("X6") +"h";
							break;
						case 4:
							retStr = safeValue.ToString("X8") +"h";
							break;
					}
					

				io.module.doPattern.SafeValue = safeValue;
				//Show Descript
				io.UpdateDescr(ref io,p.cmdName,retStr);
				
				return ret;
			}
			return -1;
		}
		
		/// <summary>
		/// Read DI value
		/// </summary>
		/// <param name="io"></param>
		/// <param name="diValue"></param>
		/// <param name="diBitArr"></param>
		/// <returns></returns>
		public static short ReadDI(CIO io,ref CmdDebug p,
		                           ref uint diValue,byte[] diBitArr)
		{
			// In the ASCII reply the DI digits follow the DO digits, so byte counts are worked out
			// for both. Channel counts from 1 to 7 use one byte.
			short retLong=0;
			short responseTime = 0;
			short nByte = 0;
			short ret = 0;
			short nByte2 = 0;
			p.cmdType = (int)CmdType.CT_READ;
			p.cmdName = "DI";
			nByte = toByte(io.module.doCh);
			if(io.module.doCh < 8 && io.module.doCh > 0)
				nByte = 1;
			nByte2 = toByte(io.module.diCh);
			if(io.module.diCh < 8 && io.module.diCh > 0)
				nByte2 = 1;
			diValue = 0 ;
			if(io.useProtocol < 1)
			{
					
				string str 	= string.Empty;
				string retStr="";
				// FIX modules pick among three read commands by ID. IDs containing "026" or in the
				// listed set use the form with the "DI" suffix.
				if(io.module.moduleType== (int)ModuleIndex.FIX){
					if(io.module.ID == "WDT03" )
						str = string.Format("${0:X2}6",io.netAddress);
					else if(io.module.ID == "87026P" 
					        ||io.module.ID.IndexOf("026" )>=0 ||io.module.ID == "LC104"
					        || io.module.ID == "SC4104" || io.module.ID=="SC6104" ||
					        io.module.ID == "PIR130" || io.module.ID == "PIR230" ||
					        io.module.ID == "PIR231")
        				str = string.Format("@{0:X2}DI"	,io.netAddress);
					else
       					str = string.Format("@{0:X2}"	,io.netAddress);
				}
				else{
					str = string.Format("${0:X2}S{1}6",
						io.netAddress ,io.slotLocate);
				} 
				p.cmd = str ;
				// Offline, no command is sent: the result is success with diValue 0, and diBitArr
				// is left as it was.
				if(io.isOffline)
				{
					ret = (short) IOError.NoError;
					diValue = 0;
				}
					
				if(!io.isOffline)
				{
					
					ret = io.doDCONCmd(p,ref retLong,str,ref retStr,ref responseTime);
					if(ret==(short)IOError.NoError)
					{
						p.responseTime = responseTime;
						p.rec = retStr;
						
						if(io.module.moduleType== (int)ModuleIndex.FIX){
							if(io.module.ID=="WDT03"){
								// For WDT03 the DI digits start at index 1 plus two per DO byte.
								// With one byte each, that is Substring(3, 2).
								if(retStr[0]=='!'){
									diValue = Convert.ToUInt32(retStr.Substring(1+nByte*2,nByte2*2),16);
									ret = (int)IOError.NoError;
								}
								else
									return (short)IOError.ERR_Locate;
							}
							else if(io.module.ID == "87026P")
							{
								if(retStr[0]=='!'){
									// 87026P always reads two DI digits at index 5, whatever the
									// channel counts.
									diValue = Convert.ToUInt32(retStr.Substring(5,2),16);
									ret = (int)IOError.NoError;
								}
								else
									return (short)IOError.ERR_Locate;									
							}
							else{
								// "@AADI" is answered by "!", the address and the alarm status
								// digit, "@AA" by ">" alone.
								if(retStr[0]==(str.EndsWith("DI") ? '!' : '>')){
									// Offset 4 skips "!", the address and the status digit, and
									// offset 1 skips ">". With one DO byte and one DI byte, reply
									// ">0F05" gives diValue 0x05.
									diValue = Convert.ToUInt32(retStr.Substring((retStr[0]=='!' ? 4 : 1)+nByte*2,nByte2*2),16);
									ret = (int)IOError.NoError;
								}
								else
									return (short)IOError.ERR_Locate;
							}
						}
						else{
							// Slot modules answer "!" plus the address, then the DO digits, then
							// the DI digits.
							if(retStr[0]=='!'){
								diValue = Convert.ToUInt32(retStr.Substring(3+nByte*2,nByte2*2),16);
								ret = (int)IOError.NoError;
							}
							else
								return (short)IOError.ERR_Locate;
						}
						
					}
					// toBinary also runs after a failed exchange, with diValue still 0.
					Protocol.toBinary(diValue,io.module.diCh,diBitArr);
				}
		        return ret;
			}
			else if(io.useProtocol==1)
			{
				ushort addr = 0;
				ushort n = 0;
				string str = string.Empty;
				
				if(!ModbusTool.GetModbusCmd(io,ref p,-1,
				                           (ushort)(int)ExCodes.FC2,ref addr,ref n))
				{
					Document.TLog(io.module.ID,
					              p.cmdName + " not supported");
					// Fallback frame: function 02 reads diCh inputs. It starts at 0x0020 for the
					// listed IDs, including any ID containing a lowercase "t", and at 0x0000
					// otherwise.
					if(io.module.ID.IndexOf("t") >= 0 || io.module.ID == "7024R" ||
					   io.module.ID == "7024U" || io.module.ID=="7024UD" ||
					   io.module.ID.IndexOf("LC")>=0 || io.module.ID.IndexOf("SC")>=0||
					   io.module.ID.IndexOf("26")>=0	|| io.module.ID.IndexOf("7002")>=0 )
						p.cmd = string.Format("{0:X2}",io.netAddress) 
						+" 02 00 20 00 "
						+string.Format("{0:X2}" ,io.module.diCh);
					else
						p.cmd = string.Format("{0:X2}",io.netAddress) 
						+" 02 00 00 00 "
						+string.Format("{0:X2}" ,io.module.diCh);
					
					byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
					byte[] buf  = new byte[1024];
					ret = io.doModbusCmd(p,(short)cmd.Length,cmd,ref retLong,buf,ref responseTime);

					// Reply data begins at buf[3] and is combined lowest byte first over nByte2
					// bytes.
					if(ret==(short)IOError.NoError )
					{
						for(short i =0 ; i < nByte2 ; i++)
							diValue += (uint)buf[3+i]<< (i*8);
							Protocol.toBinary(diValue,io.module.diCh,diBitArr);
						p.responseTime = responseTime ;
						p.rec = Protocol.ModbusByteToStr(buf,retLong);
					}
					else
					{
						p.responseTime = responseTime ;
						p.rec = Protocol.ModbusByteToStr(buf,retLong);
					}
				}
				else
				{
					// The table path reads through modReadCoils into a 4-byte buffer, so at most 4
					// bytes are combined.
					byte[] retArr = new byte[4];
					ret = ModFun.modReadCoils(io,ref p,addr,n,io.module.diCh,nByte2, retArr);
					if(ret==(short)IOError.NoError)
					{
						for(int j=0; j < (int)nByte2; j++)
						{ 
							diValue = diValue + ((uint)retArr[j]<<(j*8));
						}

						Protocol.toBinary(diValue,io.module.diCh,diBitArr);
						ret = 0;
					}
				}
				return ret;
			}
			return -1;
		}
		
		/// <summary>
		/// Read below include high/low counter
		/// </summary>
		/// <param name="io"></param>
		/// <param name="diCnt"></param>
		/// <returns></returns>
		public static short ReadDICnt(CIO io,ref CmdDebug p,int chIndex,
		                              ref uint diCnt)
		{
			// chIndex picks the channel and also indexes io.module.piPattern, which records
			// whether the count is shown as hex and how many bytes it spans.
			short retLong=0;
			short responseTime = 0;
			short ret = 0;
			// The caller's CmdDebug is replaced with a fresh one, so anything it held before is
			// dropped.
			p = new CmdDebug("");
			p.cmdType = (int)CmdType.CT_READ;
			p.cmdName = Var.CHStr(chIndex) + "DI_COUNTER";
			diCnt = 0 ;
			if(io.useProtocol < 1)
			{
				string str 	= string.Empty;
				string retStr="";
				if(io.module.moduleType== (int)ModuleIndex.FIX){
					if(io.module.diCh <= 16)
					{
						// The final else belongs to this aiCh test: modules without analog
						// channels send "#" with one hex channel digit. With analog channels, the
						// listed IDs add a "REC" suffix plus the channel, LC101/LC102 use "#", and
						// the rest send "@AARE" with no channel.
						if(io.module.aiCh > 0)
							if(io.module.ID == "87016" || io.module.ID == "87026P" || io.module.ID.IndexOf("026" )>=0||io.module.ID.IndexOf("002")>=0|| io.module.ID=="tAD4P2C2")
								str = string.Format("@{0:X2}REC{1:X1}",io.netAddress,chIndex);
							else if(io.module.ID.IndexOf("LC101")>=0 || io.module.ID.IndexOf("LC102")>=0)
							{
								str = string.Format("#{0:X2}{1:X1}",io.netAddress,chIndex);
							}
							else
								str = string.Format("@{0:X2}RE"	,io.netAddress);
						else
							str = string.Format("#{0:X2}{1:X1}"	,io.netAddress,chIndex);
					}
					else{
						// More than 16 inputs need the channel as two hex digits.
						str = string.Format("#{0:X2}{1:X2}"	,io.netAddress,chIndex);
					}

				}
				else{
					if(io.module.diCh <= 16){
						str = string.Format("#{0:X2}S{1}C{2:X1}",
							io.netAddress , io.slotLocate,chIndex);
					}
					else{
						str = string.Format("#{0:X2}S{1}C{2:X2}",
							io.netAddress , io.slotLocate,chIndex);
					}

				} 
				
				p.cmd =str;	
				
				// Offline returns a zero count without contacting the device.
				if(io.isOffline)
				{
					diCnt = 0;
					ret = (short) IOError.NoError;
				}
					
				if(!io.isOffline)
				{
					ret = io.doDCONCmd(p,ref retLong,str,ref retStr,ref responseTime);
					if(ret==(short)IOError.NoError)
					{
						p.responseTime = responseTime;
						p.rec = retStr;
						if(retStr[0]=='!'){
							// An 11-character reply carries 8 hex digits and marks the channel as
							// 4-byte hex. Any other length is read as 5 decimal digits. Example:
							// "!01000003E8" gives 1000, and so does "!0101000".
							if(retStr.Length==11){
								diCnt = Convert.ToUInt32(retStr.Substring(3,8),16);
					          	io.module.piPattern[chIndex].UseHexFormat = true;
								io.module.piPattern[chIndex].HexBytes = 4;
							}
							else{
								diCnt = Convert.ToUInt32(retStr.Substring(3,5));
								io.module.piPattern[chIndex].UseHexFormat = false;
								io.module.piPattern[chIndex].HexBytes = 2;
							}
							ret = (int)IOError.NoError;
						}
						else
							return (short)IOError.ERR_Locate;
					}
				}
				return ret;
			}
			else if(io.useProtocol==1)
			{
				ushort addr = 0;
				ushort n = 0;
				
				string str = string.Empty;
				// Modbus fallback: addr fills the function-code byte (3 or 4) and n the register
				// address. One register is read for 16-bit counters, and two for XV modules and
				// the Z2026 and 7024/7026 group.
				if(!ModbusTool.GetModbusCmd(io,ref p,(short)chIndex,(ushort)ExCodes.FC3,ref addr,ref n))
				{
					Document.TLog(io.module.ID,
					              p.cmdName + " not supported");
					addr = 0x0003 ;
					n = 0x0000;
					// Example: 7002 channel 2 at address 01 reads one register at 0x62, giving "01
					// 03 00 62 00 01". XV308 channel 2 reads two registers at 0x84.
					if(io.module.aiCh > 0 && io.module.ID.IndexOf("26") < 0)
					{
						addr = 0x0003 ;
						if(io.module.ID=="7002")
							n = (ushort)(0x60 + chIndex );
						else if(io.module.ID=="tAD4P2C2")
							n = (ushort)(0x80 + chIndex );
						else if(io.module.ID=="XV308" || io.module.ID == "XV310")
							n = (ushort)(0x80 + chIndex * 2 );
						else
							n = 0x60;
						if(io.module.ID=="XV308" || io.module.ID == "XV310")
							p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 02",
					                          io.netAddress ,addr,n/0x100,n%0x100);
						else
							p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 01",
					                          io.netAddress ,addr,n/0x100,n%0x100);
					}
					else  if(io.module.ID == "Z2026" || io.module.ID == "7024R" || io.module.ID == "ZT-2026" || io.module.ID == "7026"
					   || io.module.ID == "7024U" ||io.module.ID == "7024UD")
					{
						addr = 0x0003 ;
						// IDs containing "2026" place channels two registers apart from 0x80, the
						// others one apart.
						if(io.module.ID.IndexOf("2026") >= 0 )
							n = (ushort)((chIndex+chIndex ) + 0x80 );
						else
							n = (ushort)(chIndex + 0x80 );
						
						p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 02",
					                          io.netAddress ,addr,n/0x100,n%0x100);
					}
					else
					{
						// LC101 uses function 3 and all other modules here function 4. XV modules
						// read two registers at twice the channel index.
						if(io.module.ID=="LC101")
							addr = 0x0003 ;
						else
							addr = 0x0004 ;
						if(io.module.ID.Substring(0,2) == "XV")
							p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 02",
					                      io.netAddress ,addr,chIndex * 2);
						else
							p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 01",
					                      io.netAddress ,addr,chIndex);
						
					}	
				
					byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
					byte[] buf  = new byte[1024];
					ret = io.doModbusCmd(p,(short)cmd.Length,cmd,ref retLong,buf,ref responseTime);

					if(ret==(short)IOError.NoError)
					{
						// XV counters span two registers, first word low and second word high:
						// bytes 00 01 00 02 from buf[3] give 0x00020001. Other modules read one
						// big-endian register from buf[3] and buf[4].
						if(io.module.ID.Substring(0,2) == "XV"){
							diCnt = ((uint)buf[3] * 0x100) + buf[4] + (((uint)buf[5] * 0x100)<<16) + (((uint)buf[6])<<16);
							io.module.piPattern[chIndex].UseHexFormat = true;
							io.module.piPattern[chIndex].HexBytes = 4;
						}
						else{
							diCnt = (uint)(buf[4] + ((uint)buf[3]) * 0x100);
							io.module.piPattern[chIndex].UseHexFormat = true;
							io.module.piPattern[chIndex].HexBytes = 2;
						}
						p.responseTime = responseTime ;
						p.rec = Protocol.ModbusByteToStr(buf,retLong);
						return (int)IOError.NoError;
					}
					else
					{
						p.responseTime = responseTime ;
						p.rec = Protocol.ModbusByteToStr(buf,retLong);
					}
				}
				else
				{
					uint val = 0;
					ushort val1 = 0;
					// With a table entry, these IDs, or dioConfig[2] equal to 1, re-query the
					// table for function 4 and read a 32-bit value. The others read one 16-bit
					// register at the function 3 address. Both mark the pattern as hex.
					if(io.module.ID.Substring(0,2) == "XV" || io.module.ID.IndexOf("2026")>=0 || io.module.ID.IndexOf("6085") >= 0
					   ||io.module.ID.IndexOf("6026" )>=0 || io.module.dioConfig[2]==1)
					{
						ModbusTool.GetModbusCmd(io,ref p,(short)chIndex,(ushort)ExCodes.FC4,ref addr,ref n);
						ret = ModFun.modReadLong(io,ref p,addr,n,ref val,false);
						diCnt = val;
	                    io.module.piPattern[chIndex].UseHexFormat = true;
						io.module.piPattern[chIndex].HexBytes = 4;
					}
					else
					{
						ret = ModFun.modReadInt(io,ref p,addr,n,ref val1);
                       
						io.module.piPattern[chIndex].UseHexFormat = true;
						io.module.piPattern[chIndex].HexBytes = 2;
						diCnt = val1;
					}
					return ret;
				}
				// Reached only when the fallback exchange fails, with ret holding its error.
				return ret;
			}
			return -1;
		}
	
		/// <summary>
		/// get DI counter edge
		/// </summary>
		/// <param name="io"></param>
		/// <param name="edge"></param>
		/// <returns></returns>
		public static short Get_DICnt_Edge(CIO io,ref CmdDebug p,ref uint edge)
		{
			// There is no protocol check here: the edge mask is always read through modReadCoils
			// with 0x0001 and 0x00C0 as address arguments, one bit per input channel.
			short retLong = 0;
			p.cmdType = (int)CmdType.CT_READ;
			string str = string.Empty;
			p.cmdName = "CNT_EDGE";
            ushort sAddr = 0x0001;
			ushort wData = 0x00C0;
			string data = string.Empty;
			short nByte = toByte(io.module.diCh);
			byte[] bytes = new byte[4];
			retLong = ModFun.modReadCoils(io,ref p,sAddr,wData,
			                             io.module.diCh,nByte, bytes);
			// edge is cleared before the status check, so a failed read yields 0 and no
			// description update.
			edge = 0;
			if(retLong==(short)IOError.NoError)
			{
				for(int i=0; i < (int)nByte; i++)
				{ 
					edge = edge+((uint)bytes[i]<<(i*8));
				}
								
				switch(nByte){
						case 1:
							str = edge.ToString("X1") +"h";
							break;
						case 2:
							str = edge.ToString("X4") +"h";
							break;
						case 3:
							str = edge.ToString("X6") +"h";
							break;
						case 4:
							str = edge.ToString("X8") +"h";
							break;
					}
				
				io.UpdateDescr(ref io,p.cmdName,str);
				retLong = 0;
			}
			return retLong;
		}
		
		/// <summary>
		/// set DI counter edge
		/// </summary>
		/// <param name="io"></param>
		/// <param name="edge"></param>
		/// <returns></returns>
		public static short Set_DICnt_Edge(CIO io,ref CmdDebug p,uint edge)
		{
			// Also protocol independent. The mask is first mirrored bit by bit into io.rtuDO from
			// index 0xC0, so rtuDO must hold at least 0xC0 plus diCh entries.
			short retLong = 0;
			p.cmdType =(int)CmdType.CT_STATUS;
			p.cmdName = "CNT_EDGE";
            ushort wFunction = 0x0006;
			ushort addr = 0x00C0;
			string data = string.Empty;
			short nByte = toByte(io.module.diCh);
			byte[] value = new byte[io.module.diCh];
			Protocol.toBinary(edge,io.module.diCh, value);
			for(int i = 0 ;i < io.module.diCh; i++)
				io.rtuDO[0xC0 + i] = value[i];				
			// edge is a value parameter, so dividing it down here changes only the local copy.
			// Example: edge 0x0305 with nByte 2 gives inArr {0x05, 0x03}.
			byte[] inArr = new byte[nByte];
			for(int i =0 ; i < nByte ; i++){
				inArr[i] = (byte)((edge % 0x100) & 0xff);
				edge = edge / 0x100;
			} 
			short n = io.module.diCh;

			// Writes diCh coils starting at 0x00C0 from the packed bytes and returns the
			// modWriteCoils result unchanged.
			retLong = ModFun.modWriteCoils(io,ref p,addr,n,nByte,inArr);
			
			if(retLong==0)
			{
				retLong=0;
			}
			
			return retLong;
		}
		/// <summary>
		/// Clear DI counter
		/// </summary>
		/// <param name="io"></param>
		/// <param name="chIndex"></param>
		/// <returns></returns>
		public static short ClearDICnt(CIO io,ref CmdDebug p,int chIndex)
		{
			// Like ReadDICnt, replaces the caller's CmdDebug and follows the same command
			// selection rules, with clear commands in place of read commands.
			short retLong=0;
			short responseTime = 0;
			short ret = 0;
			p = new CmdDebug("");
			p.cmdType = (int)CmdType.CT_STATUS;
			p.cmdName = Var.CHStr(chIndex) + "DI_COUNTER";
			if(io.useProtocol < 1)
			{
				string str 	= string.Empty;
				string retStr="";
				if(io.module.moduleType== (int)ModuleIndex.FIX){
					if(io.module.diCh <= 16)
					{
						if(io.module.aiCh > 0)
							if(io.module.ID == "87026P" || io.module.ID == "87016" || io.module.ID.IndexOf("026" )>=0 ||io.module.ID.IndexOf("002")>=0|| io.module.ID=="tAD4P2C2")
								str = string.Format("@{0:X2}CEC{1:X1}",io.netAddress,chIndex);
							else if(io.module.ID.IndexOf("LC101")>=0 || io.module.ID.IndexOf("LC102")>=0)
							{
								str = string.Format("${0:X2}C{1:X1}",io.netAddress,chIndex);
							}
							else{
								str = string.Format("@{0:X2}CE"	,io.netAddress);
							}
						else
							str = string.Format("${0:X2}C{1:X1}"	,io.netAddress,chIndex);
					}
					else {
						str = string.Format("${0:X2}C{1:X2}"	,io.netAddress,chIndex);
					}
				}
				else{
					if(io.module.diCh <= 16){
						str = string.Format("${0:X2}S{1}C{2:X1}",
							io.netAddress ,io.slotLocate,chIndex);
					}
					else{
						str = string.Format("${0:X2}S{1}C{2:X2}",
							io.netAddress ,io.slotLocate,chIndex);
					}
				} 
				
				p.cmd =str;	
				// Offline, the clear is reported as successful without being sent. Online, a reply
				// not starting with "!" becomes ERR_Locate.
				if(io.isOffline)
				{
					ret = (short) IOError.NoError;
				}
					
				if(!io.isOffline)
				{
					ret = io.doDCONCmd(p,ref retLong,str,ref retStr,ref responseTime);
					if(ret==(short)IOError.NoError)
					{
						p.responseTime = responseTime;
						p.rec = retStr;
						if(retStr[0]!='!')
						{
							ret = (short)IOError.ERR_Locate;
						}
					}
				}
		        return ret;
			}
			else if(io.useProtocol==1)
			{
				ushort addr = 0;
				ushort n =0;
				string str = string.Empty;
				
				if(!ModbusTool.GetModbusCmd(io,ref p,(short)chIndex,(ushort)(int)ExCodes.FC5,ref addr,ref n))
				{
					Document.TLog(io.module.ID,
					              p.cmdName + " not supported");
					// Fallback frame: function 5 writes a single coil with FF 00, the Modbus value
					// for on. The coil is 0x0200 plus the channel for most modules and 0x0300 plus
					// the channel for IDs containing "2026". Analog modules other than the four
					// named IDs use the fixed coil 0x0109.
					addr = 0x0005;
					if(io.module.aiCh > 0 && io.module.ID.IndexOf("026") < 0)
					{
						if(io.module.ID=="7002" || io.module.ID=="tAD4P2C2" || io.module.ID=="XV308"
						  || io.module.ID == "XV310")
							p.cmd = string.Format("{0:X2} {1:X2} 02 {2:X2} FF 00",
					                      io.netAddress ,addr,chIndex );
						else
							p.cmd = string.Format("{0:X2} {1:X2} 01 09 FF 00",
					                      io.netAddress ,addr);
					}
					else if(io.module.ID.IndexOf("7026" ) >= 0 || io.module.ID == "LC101" || 
					        io.module.ID ==	"LC131" || io.module.ID == "7024U" || io.module.ID == "7024R" || io.module.ID == "7024UD")
					{
						p.cmd = string.Format("{0:X2} {1:X2} 02 {2:X2} FF 00",
					                      io.netAddress ,addr,chIndex );
					}	
					else if(io.module.ID.IndexOf("2026" ) >= 0)
					{
						p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} FF 00",
					                      io.netAddress ,addr,chIndex );
					}
					else
					{
						p.cmd = string.Format("{0:X2} {1:X2} 02 {2:X2} FF 00",
					                      io.netAddress ,addr,chIndex );
					}	

					byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
					byte[] buf  = new byte[1024];
				
					ret = io.doModbusCmd(p,(short)cmd.Length,cmd,ref retLong,buf,ref responseTime);

					if(ret==(short)IOError.NoError)
					{
						p.responseTime = responseTime ;
						p.rec = Protocol.ModbusByteToStr(buf,retLong);
					}
					else
					{
						p.responseTime = responseTime ;
						p.rec = Protocol.ModbusByteToStr(buf,retLong);
					}
				}
				else
					ret = ModFun.modWriteSingleCoil(io,ref p,n,true);
				return ret;
			}
			return -1;
		}
		
		
		#endregion
	}
}
