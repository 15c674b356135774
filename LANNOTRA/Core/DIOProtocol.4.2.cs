/*
 * Reads and writes digital-I/O settings on a module (DI and DO reverse flags, DI dimming options,
 * 32-bit DI counter pairing, PWM duty) and sends a host-OK message. Each method names the setting
 * in p.cmdName, marks reads with cmdType 10 and writes with 11, and branches on io.useProtocol.
 * Modbus paths ask ModbusTable.GetModbus for an address and count, then use the ModFun coil and
 * register helpers; some settings fall back to hand-built frames sent through io.doModbusCmd.
 * Getters store a text description with io.UpdateDescr and, until io.hasFinishFirstUpdate is set,
 * pass the value they read to the matching setter on a fresh CmdDebug with needUpdateSetCmd true.
 * io.module.dioConfig is shared state: index 0 holds the DI reverse flag and index 2 the 32-bit
 * pairing mask, and the setters write it before sending and restore it on error.
 */
using System;
using System.Net.Sockets;



namespace LANNOTRA
{
	/// <summary>
	/// Summary description for DIO Protocol.
	/// </summary>
	public static partial class DIOProtocol
	{
		///<summary>
		///Set the DI reverse flag.
		///</summary>
		///<parameter> io CIO </parameter>
		///<parameter> Flag: 0: normal, 1: reverse </parameter>
		///<retrun value> 0: OK, otherwise: Error </retun>
		public static short SetDIReverseFlag(CIO io, ref CmdDebug p, short Flag)
		{
			short chksumEn = 0;
			short chksumDis = 0;
			short err = 0;
			// Keeps the current flag so it can be put back at the end if the write fails.
			var qR = io.module.dioConfig[0];  
			p.cmdName = "DI_REVERSE";

			// The flag is stored before any command is built because the DCON path passes no flag
			// to SetDIOConfig, so the new value must already be in dioConfig[0].
			io.module.dioConfig[0] = (byte)Flag; 

			switch (io.useProtocol)
			{
				case Var.pDCON:
				case Var.pDCONWithChkSum:
	            	// A DCON module that is not remote sends nothing, and err stays 0.
	            	if (io.module.moduleType == Var.MOUDLE_TYPE_REMOTE) 
					{
						// MCU-based DCON modules are tagged cmdType 11; the others are tagged 1.
						if (io.module.dconMCU) p.cmdType = 11; else p.cmdType = 1;
						err = SetDIOConfig(io, ref p);
					}
					break;
				case Var.pMODBUS_ASCII:
				case Var.pMODBUS_RTU:
				case Var.pMODBUS_TCP:
					p.cmdType = 11;
					ushort addr = 0;
					ushort cnt = 0;
					string str = string.Empty;

					io.rtuDO[264] = (byte)Flag;
					byte[] snd, rec;
					// GetModbus returns false when the module's table has no entry for DI_REVERSE;
					// the log line is written and a frame is then built by hand from the module
					// ID.
					if (!ModbusTable.GetModbus(io, p, ref addr, ref cnt))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");

						addr = 5;
						// The IndexOf test matches any ID that contains "2026" anywhere in it, not
						// only an exact match.
						if (io.module.ID == "7088" || io.module.ID.IndexOf("2026") >= 0)
						{
							addr = 5;
							// Only Flag 1 selects the FF 00 value; 0 and any other value send 00
							// 00.
							if (Flag == 1)
								p.cmd = string.Format("{0:X2} {1:X2} 01 15 FF 00", io.netAddress, addr);
							else
								p.cmd = string.Format("{0:X2} {1:X2} 01 15 00 00", io.netAddress, addr);
						}
						else  if (io.module.ID == "7024U" || io.module.ID == "7024UD" || io.module.ID == "LC103" || io.module.ID == "7026" ||
								io.module.ID == "7002") 
						{
							addr = 5;
							if (Flag == 1)
								p.cmd = string.Format("{0:X2} {1:X2} 01 08 FF 00", io.netAddress, addr);
							else
								p.cmd = string.Format("{0:X2} {1:X2} 01 08 00 00", io.netAddress, addr);
						}
						else
						{
							// For the remaining modules the flag is formatted in decimal with {1},
							// so Flag 1 appears in the text as "1" rather than as a padded hex
							// byte.
							if (io.module.aiCh > 0)
							{
								p.cmd = string.Format("{0:X2} 46 2A {1}", io.netAddress, Flag);
							}
							else
							{
								p.cmd = string.Format("{0:X2} 46 29 {1}", io.netAddress, Flag);
							}
						}
	            
						snd = Protocol.ModbusStrToByte(p.cmd);
						rec = new byte[1024];
						p.cmdName = "DI_REVERSE";
						// doModbusCmd fills rec and sets chksumEn, which is passed on to
						// ModbusByteToStr, and chksumDis, which is reported as the response time.
						err = io.doModbusCmd(p, (short)snd.Length, snd, ref chksumEn, rec, ref chksumDis);
						// If the first send succeeds, the same frame is sent again. The second
						// reply fills p.rec, and err is then set to 0 whatever the second call
						// returned.
						if (err == 0)
						{
							p.cmdName = "DI_REVERSE";
							err = io.doModbusCmd(p, (short)snd.Length, snd, ref chksumEn, rec, ref chksumDis);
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
						// When the table gives address 70, the hand-built frame is used instead of
						// a coil write. Unlike the fallback branch, this test also looks at aoCh.
						if (addr == 70)
						{
							if (io.module.aiCh > 0 || io.module.aoCh > 0)
							{
								p.cmd = string.Format("{0:X2} 46 2A {1}", io.netAddress, Flag);
							}
							else
							{
								p.cmd = string.Format("{0:X2} 46 29 {1}", io.netAddress, Flag);
							}

							snd = Protocol.ModbusStrToByte(p.cmd);
							rec = new byte[1024];
							p.cmdName = "DI_REVERSE";
							err = io.doModbusCmd(p, (short)snd.Length, snd, ref chksumEn, rec, ref chksumDis);
							if (err == 0)
							{
								p.cmdName = "DI_REVERSE";
								err = io.doModbusCmd(p, (short)snd.Length, snd, ref chksumEn, rec, ref chksumDis);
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
	                		// The coil is written at cnt, the second value that GetModbus returns.
	                		// Each write is issued twice and only the second result is kept in
	                		// err.
	                		if (Flag == 1)
	                		{
								p.cmdName = "DI_REVERSE";
								err = ModFun.modWriteSingleCoil(io, ref p, cnt, true);
	                    		p.cmdName = "DI_REVERSE";
								err = ModFun.modWriteSingleCoil(io, ref p, cnt, true);
	                		}
	                		else
	                		{
								p.cmdName = "DI_REVERSE";
								err = ModFun.modWriteSingleCoil(io, ref p, cnt, false);
	                    		p.cmdName = "DI_REVERSE";
								err = ModFun.modWriteSingleCoil(io, ref p, cnt, false);
	                		}
	            		}
	            	}
	            	break;
				default:
					// Protocols other than DCON and Modbus are rejected. The error then restores
					// the saved flag below.
					err = Var.E_MODULE_RESERVED_COMMAND;
					break;
			}

			// Any nonzero err, including the reserved-command code, puts back the old flag so
			// dioConfig[0] keeps the last value that was not rejected.
			if (err != 0)
				io.module.dioConfig[0] = qR;

			return err;
		}

		///<summary>
		///Get the DIO config value.
		///</summary>
		public static short GetDIOConfig(CIO io, ref CmdDebug p, ref short Flag)
		{
			short chksumEn = 0;
			short chksumDis = 0;
			short err = 0;
			int indexOfCmd = -1;
			string descr = string.Empty;
			string[] a = new string[] { "None", "Reversesd" };
			string toHost0 = string.Empty;
			string cmdBodyStr = string.Empty;

			p.cmdType = 10;

			// Protocol values below pMODBUS_ASCII are treated as DCON. For Modbus protocols
			// nothing is sent and err stays 0.
			if (io.useProtocol < Var.pMODBUS_ASCII)
			{
				string host1 = string.Empty;
				string cmdBodyAll = string.Empty; 
				if (io.module.moduleType == Var.MOUDLE_TYPE_REMOTE)
				{
					// Only remote modules get a query string. For other modules p.cmd is left
					// empty.
					host1 = string.Format("~{0:X2}D", io.netAddress);
				}
				p.cmd = host1;
				
				// With an offline command list, a reply is rebuilt from the stored body. For
				// example, with a body stored by this method as "7ED" + data + "21F", the
				// substring three from the end is "21" (byte 0x21, the character '!'), s2 is the
				// first two data digits, and toHost0 becomes "!" + address + those digits.
				if (io.hasOfflineCmdList && !io.module.remote8K)
				{    
					indexOfCmd = -1;
					cmdBodyAll = io.GetCmd("DI_REVERSE", ref indexOfCmd);
					if (cmdBodyAll == string.Empty || indexOfCmd < 0) err = Var.E_NOTFOUD_CMDDATA;  //for the update functionality
					else
					{
						string s1 = Convert.ToChar(Convert.ToByte(cmdBodyAll.Substring(cmdBodyAll.Length -3, 2), 16)).ToString ();
						string s2 = cmdBodyAll.Substring(3, 2);
						toHost0 = string.Format("{0}{1:X2}{2}",  s1, io.netAddress, s2);
						err = 0;
					}
				}

				// only connected DCON module
				if (!io.isOffline)
				{
					// When the module is connected, the device reply replaces the rebuilt one in
					// toHost0, and the call result replaces err.
					err = io.doDCONCmd(p, ref chksumEn, p.cmd, ref toHost0, ref chksumDis);
				}

				if (err == Var.noErrorCode)
				{
					p.responseTime = chksumDis;
					p.rec = toHost0;

					// The first character of the reply must equal Var.c_CmdSuccess; any other
					// character is reported as no response.
					if (toHost0[0] == Var.c_CmdSuccess)
					{
						// Characters 3 and 4 are the hex byte after the leading character and the
						// two address digits. For example, "!0103" yields 3, which is then spread
						// into dioConfig through Protocol.toBinary.
						Flag = Convert.ToInt16(toHost0.Substring(3, 2), 16);
						Protocol.toBinary((ushort)Flag, 8, io.module.dioConfig);

						if (io.hasOfflineCmdList  && !io.module.remote8K)
						{
							indexOfCmd = -1;
							cmdBodyAll = io.GetCmd("DI_REVERSE", ref indexOfCmd);
							string s1 = toHost0.Substring(3);
							// The stored body is rewritten from the fresh reply in the same "7ED"
							// + data + "21F" shape that the offline branch above parses.
							cmdBodyAll = "7ED" + s1 + "21F";
							descr = io.UpdateCmd(ref indexOfCmd, "DI_REVERSE", cmdBodyAll);
							// The description array has two entries, so dioConfig[0] must be 0 or
							// 1 here.
							descr = a[io.module.dioConfig[0]];
							io.UpdateDescr(ref io, "DI_REVERSE", descr);
						}

						err = 0;
					}
					else
						err = Var.E_DEVICE_NO_RESPONSE;
				}
			}

			return err;
		}

		public static short Set_DI_Dimming(CIO io, ref CmdDebug p, short dimCh)
		{
			short err = 0;

			p.cmdName = "DI_DIMMING";
			p.cmdType = 11;

			switch (io.useProtocol)
			{
				case Var.pDCON:
				case Var.pDCONWithChkSum:
					// Remote DCON modules reject this command. Non-remote DCON modules and
					// protocols not listed fall through with err 0 and send nothing.
					if (io.module.moduleType == Var.MOUDLE_TYPE_REMOTE)
					{
						err = Var.E_MODULE_RESERVED_COMMAND;
					}
					break;
				case Var.pMODBUS_ASCII:
				case Var.pMODBUS_RTU:
				case Var.pMODBUS_TCP:
					ushort addr = 0;             
					ushort cnt  = 0;
					string str = string.Empty;
		        
					// An unsupported setting is only logged, and the method still returns 0.
					if(!ModbusTable.GetModbus(io, p, ref addr, ref cnt))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
					}
					else
					{
						// 0 clears the coil; any other value sets it.
						if(dimCh == 0)
		                err = ModFun.modWriteSingleCoil(io, ref p, cnt, false);
		            else
		                err = ModFun.modWriteSingleCoil(io, ref p, cnt, true);
					}
			        
	            	break;
			}

			return err;
		}

		public static short Get_DI_Dimming(CIO io, ref CmdDebug p, ref short dimCh)
		{
		    short err = 0;
			p.cmdName = "DI_DIMMING";
		    p.cmdType = 10;
		        
		    string str = string.Empty;
		    
		    switch (io.useProtocol)
		    {
		        case Var.pDCON:
		        case Var.pDCONWithChkSum:
		        	if (io.module.moduleType == Var.MOUDLE_TYPE_REMOTE)
		        	{
		            	err = Var.E_MODULE_RESERVED_COMMAND;
		        	}
		        	break;
		        case Var.pMODBUS_ASCII:
		        case Var.pMODBUS_RTU:
		        case Var.pMODBUS_TCP:
		            ushort addr = 0;
					ushort cnt  = 0;
					string toText = string.Empty;
		        
		            if(!ModbusTable.GetModbus(io, p, ref addr, ref cnt))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
					}
					else
					{
						byte[] b = new byte[1];
						short byteCnt = 1;
						// One coil is read into a single byte, and b[0] becomes the new value only
						// on success.
						err = ModFun.modReadCoils(io, ref p, addr, cnt, byteCnt, 1, b);
						if (err == Var.noErrorCode)
						{
							dimCh = b[0];
						}
						
						// The description and the first-update replay run even when the read
						// failed; in that case they use the caller's incoming dimCh.
						str = dimCh.ToString ();
		        		io.UpdateDescr(ref io, p.cmdName, str);
		        		if (!io.hasFinishFirstUpdate)
						{
							CmdDebug p1 = new CmdDebug ("SET");
		            		p1.needUpdateSetCmd = true;
		            		// The setter's return value is ignored, and p1 is a separate CmdDebug,
		            		// so the caller's p still holds the read results.
		            		Set_DI_Dimming(io, ref p1, dimCh);
		            		p1.needUpdateSetCmd = false;
						}
				   }
		            
		            break; 
		    } 
		    return err;
		}
		
		public static short Set_DI_Dimming_Type(CIO io, ref CmdDebug p, short type)
		{
			short err = 0;

			p.cmdName = "DI_DIMMING_TYPE";
			p.cmdType = 11;

			switch (io.useProtocol)
			{
				case Var.pDCON:
				case Var.pDCONWithChkSum:
					if (io.module.moduleType == Var.MOUDLE_TYPE_REMOTE)
					{
						err = Var.E_MODULE_RESERVED_COMMAND;
					}
					break;
				case Var.pMODBUS_ASCII:
				case Var.pMODBUS_RTU:
				case Var.pMODBUS_TCP:
					ushort addr = 0;             
					ushort cnt  = 0;
					string str = string.Empty;
		        
					if(!ModbusTable.GetModbus(io, p, ref addr, ref cnt))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
					}
					else
					{
						// 0 clears the coil; any other value sets it.
						if(type == 0)
		                err = ModFun.modWriteSingleCoil(io, ref p, cnt, false);
		            else
		                err = ModFun.modWriteSingleCoil(io, ref p, cnt, true);
					}
			        
	            	break;
			}

			return err;
		}
		///<parameter>type:0:single edge  1:double edge</parameter>
		public static short Get_DI_Dimming_type(CIO io, ref CmdDebug p, ref short type)
		{
		    short err = 0;
			// Single Edge=0, Double Edge=1
			p.cmdName = "DI_DIMMING_TYPE";
		    p.cmdType = 10;
		        
		    string str = string.Empty;
		    
		    switch (io.useProtocol)
		    {
		        case Var.pDCON:
		        case Var.pDCONWithChkSum:
		        	if (io.module.moduleType == Var.MOUDLE_TYPE_REMOTE)
		        	{
		            	err = Var.E_MODULE_RESERVED_COMMAND;
		        	}
		        	break;
		        case Var.pMODBUS_ASCII:
		        case Var.pMODBUS_RTU:
		        case Var.pMODBUS_TCP:
		            ushort addr = 0;
					ushort cnt  = 0;
					string toText = string.Empty;
		        
		            if(!ModbusTable.GetModbus(io, p, ref addr, ref cnt))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
					}
					else
					{
						byte[] b = new byte[1];
						short byteCnt = 1;
						err = ModFun.modReadCoils(io, ref p, addr, cnt, byteCnt, 1, b);
						// Unlike Get_DI_Dimming, the description and the replay to the setter
						// happen only after a successful read.
						if (err == Var.noErrorCode)
						{
							type = b[0];
							
							str = type.ToString ();
		        		io.UpdateDescr(ref io, p.cmdName, str);
		        		if (!io.hasFinishFirstUpdate)
						{
							CmdDebug p1 = new CmdDebug ("SET");
		            		p1.needUpdateSetCmd = true;
		            		Set_DI_Dimming_Type(io, ref p1, type);
		            		p1.needUpdateSetCmd = false;
						}
					}
					}
					
		            break;
		            
		    }
		    return err;
		}
		
		public static short Set_DI_Dimming_Range(CIO io, ref CmdDebug p, short dimCh, short edge, short range)
		{
			short err = 0;
			
			// dimCh 1 or 2 picks the setting name, and edge 0 means falling while any other value
			// means rising. Any other dimCh leaves p.cmdName as the caller set it, and that name
			// is what GetModbus looks up.
			if(dimCh == 1)
		    {
		        if (edge==0) 
		        {
		        	p.cmdName = "DI1_FALLING_DIMMING_RANGE";
		        }
		        else
		        {
		        	p.cmdName = "DI1_RISING_DIMMING_RANGE";
		        }
		    }
		    else if(dimCh == 2)
		    {
		        if (edge==0)
		        {
		        	p.cmdName = "DI2_FALLING_DIMMING_RANGE";
		        }
		        else
		        {
		        	p.cmdName = "DI2_RISING_DIMMING_RANGE";
		        }
		    }

			p.cmdType = 11;

			switch (io.useProtocol)
			{
				case Var.pDCON:
				case Var.pDCONWithChkSum:
					if (io.module.moduleType == Var.MOUDLE_TYPE_REMOTE)
					{
						err = Var.E_MODULE_RESERVED_COMMAND;
					}
					break;
				case Var.pMODBUS_ASCII:
				case Var.pMODBUS_RTU:
				case Var.pMODBUS_TCP:
					ushort addr = 0;             
					ushort cnt  = 0;
					string str = string.Empty;
		        
					if(!ModbusTable.GetModbus(io, p, ref addr, ref cnt))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
					}
					else
					{
		                // Only the low byte of range is written. For example, 300 (0x12C) becomes
		                // 44 (0x2C).
		                err = ModFun.modWriteInt(io, ref p, cnt, (short)(range & 0xFF));
		           }
		           
	            	break;
			}

			return err;
		}

		public static short Get_DI_Dimming_Range(CIO io, ref CmdDebug p, short dimCh, short edge, ref short range)
		{
		    short err = 0;
		    string str = string.Empty;
		        
		    // The name is chosen the same way as in the setter, so the replay below resolves to
		    // the same table entry.
		    if(dimCh == 1)
		    {
		        if (edge==0) 
		        {
		        	p.cmdName = "DI1_FALLING_DIMMING_RANGE";
		        }
		        else
		        {
		        	p.cmdName = "DI1_RISING_DIMMING_RANGE";
		        }
		    }
		    else if(dimCh == 2)
		    {
		        if (edge==0)
		        {
		        	p.cmdName = "DI2_FALLING_DIMMING_RANGE";
		        }
		        else
		        {
		        	p.cmdName = "DI2_RISING_DIMMING_RANGE";
		        }
		    }

		    p.cmdType = 10;
		    		    
		    switch (io.useProtocol)
		    {
		        case Var.pDCON:
		        case Var.pDCONWithChkSum:
		        	if (io.module.moduleType == Var.MOUDLE_TYPE_REMOTE)
		        	{
		            	err = Var.E_MODULE_RESERVED_COMMAND;
		        	}
		        	break;
		        case Var.pMODBUS_ASCII:
		        case Var.pMODBUS_RTU:
		        case Var.pMODBUS_TCP:
		            ushort addr = 0;
					ushort cnt  = 0;
					string toUpdateCmdStr = string.Empty;
		        
		            if(!ModbusTable.GetModbus(io, p, ref addr, ref cnt))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
					}
					else
					{
						ushort apbuffer = 0;
						// apbuffer starts at 0, so if modReadInt leaves it unchanged after a
						// failure, range becomes 0, and that 0 is still described and replayed.
						err = ModFun.modReadInt(io, ref p, 3, cnt, ref apbuffer);
						// The unsigned register value is cast to short, so values above 32767
						// become negative. For example, 40000 becomes -25536.
						range = (short)apbuffer;
						
						str = range.ToString ();
		        		io.UpdateDescr(ref io, p.cmdName, str);
		        		if (!io.hasFinishFirstUpdate)
						{
							CmdDebug p1 = new CmdDebug ("SET");
		            		p1.needUpdateSetCmd = true;
		            		Set_DI_Dimming_Range(io, ref p1, dimCh, edge, range);
		            		p1.needUpdateSetCmd = false;
						}
					}
		            
		            
		            break; 
		    } 
		    return err;
		}
		
		public static short Set_DI_Toggle_offtime_turnoff(CIO io, ref CmdDebug p, short offtime)
		{
			short err = 0;

			p.cmdName = "DI_TOGGLE_OFFTIME_TURNOFF";
			p.cmdType = 11;

			switch (io.useProtocol)
			{
				case Var.pDCON:
				case Var.pDCONWithChkSum:
					if (io.module.moduleType == Var.MOUDLE_TYPE_REMOTE)
					{
						err = Var.E_MODULE_RESERVED_COMMAND;
					}
					break;
				case Var.pMODBUS_ASCII:
				case Var.pMODBUS_RTU:
				case Var.pMODBUS_TCP:
					ushort addr = 0;             
					ushort cnt  = 0;
					string str = string.Empty;
		        
					if(!ModbusTable.GetModbus(io, p, ref addr, ref cnt))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
					}
					else
					{
		                // offtime is written unmasked, unlike the dimming range, which keeps only
		                // its low byte.
		                err = ModFun.modWriteInt(io, ref p, cnt, offtime);
		           }
		           
	            	break;
			}

			return err;
		}
		
        ///<parameter>offtime:ms</parameter>
		public static short Get_DI_Toggle_offtime_turnoff(CIO io, ref CmdDebug p, ref short offtime)
		{
		    short err = 0;
			 p.cmdName = "DI_TOGGLE_OFFTIME_TURNOFF";
			string str = string.Empty;
		 
		    p.cmdType = 10;
		        
		    
		    switch (io.useProtocol)
		    {
		        case Var.pDCON:
		        case Var.pDCONWithChkSum:
		        	if (io.module.moduleType == Var.MOUDLE_TYPE_REMOTE)
		        	{
		            	err = Var.E_MODULE_RESERVED_COMMAND;
		        	}
		        	break;
		        case Var.pMODBUS_ASCII:
		        case Var.pMODBUS_RTU:
		        case Var.pMODBUS_TCP:
		            ushort addr = 0;
					ushort cnt  = 0;
					string toUpdateCmdStr = string.Empty;
		        
		            if(!ModbusTable.GetModbus(io, p, ref addr, ref cnt))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
					}
					else
					{
						ushort apbuffer = 0;
						err = ModFun.modReadInt(io, ref p, 3, cnt, ref apbuffer);
						// The same unsigned-to-short cast applies as for the dimming range, and on
						// failure offtime is whatever modReadInt left in apbuffer.
						offtime = (short)apbuffer;
						
					str = offtime.ToString ();
		        		io.UpdateDescr(ref io, p.cmdName, str);
		        		if (!io.hasFinishFirstUpdate)
						{
							CmdDebug p1 = new CmdDebug ("SET");
		            		p1.needUpdateSetCmd = true;
		            		Set_DI_Toggle_offtime_turnoff(io, ref p1, offtime);
		            		p1.needUpdateSetCmd = false;
						}
					}
		            break; 
		    } 
		    return err;
		}
		
		public static short Set_Dimming_MiniVoltage(CIO io, ref CmdDebug p, short voltage)
		{
			short err = 0;

			p.cmdName = "MINI_VOLTAGE";
			p.cmdType = 11;

			switch (io.useProtocol)
			{
				case Var.pDCON:
				case Var.pDCONWithChkSum:
					if (io.module.moduleType == Var.MOUDLE_TYPE_REMOTE)
					{
						err = Var.E_MODULE_RESERVED_COMMAND;
					}
					break;
				case Var.pMODBUS_ASCII:
				case Var.pMODBUS_RTU:
				case Var.pMODBUS_TCP:
					ushort addr = 0;             
					ushort cnt  = 0;
					string str = string.Empty;
		        
					if(!ModbusTable.GetModbus(io, p, ref addr, ref cnt))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
					}
					else
					{
		                err = ModFun.modWriteInt(io, ref p, cnt, voltage);
		            }
		            
	            	break;
			}

			return err;
		}

		public static short Get_Dimming_MiniVoltage(CIO io, ref CmdDebug p, ref short voltage)
		{
		    short err = 0;
			 p.cmdName = "MINI_VOLTAGE";
			string str = string.Empty;
		 
		    p.cmdType = 10;
		        
		    
		    switch (io.useProtocol)
		    {
		        case Var.pDCON:
		        case Var.pDCONWithChkSum:
		        	if (io.module.moduleType == Var.MOUDLE_TYPE_REMOTE)
		        	{
		            	err = Var.E_MODULE_RESERVED_COMMAND;
		        	}
		        	break;
		        case Var.pMODBUS_ASCII:
		        case Var.pMODBUS_RTU:
		        case Var.pMODBUS_TCP:
		            ushort addr = 0;
					ushort cnt  = 0;
					string toUpdateCmdStr = string.Empty;
		        
		            if(!ModbusTable.GetModbus(io, p, ref addr, ref cnt))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
					}
					else
					{
						ushort apbuffer = 0;
						err = ModFun.modReadInt(io, ref p, 3, cnt, ref apbuffer);
						voltage = (short)apbuffer;
						
						// The description carries a "V" suffix; the value written back on replay
						// is the plain number.
						str = voltage.ToString () + "V";
		        		io.UpdateDescr(ref io, p.cmdName, str);
		        		if (!io.hasFinishFirstUpdate)
						{
							CmdDebug p1 = new CmdDebug ("SET");
		            		p1.needUpdateSetCmd = true;
		            		Set_Dimming_MiniVoltage(io, ref p1, voltage);
		            		p1.needUpdateSetCmd = false;
						}
		            }
		            break; 
		    } 
		    return err;
		}

		///<summary>
		///<para>Get a DI reverse Flag </para>
		///<para>DI Reverse Flag 1 : On (Reverse)</para>
		///<para>DI Reverse Flag 0 : Off (Normal)</para>
		///</summary>
		///<parameter> DIFlag: DI Reverse Flag (0: normal or 1: reverse) </parameter>
		public static short GetDIReverseFlag(CIO io, ref CmdDebug p, ref short DIFlag)
		{
			short dioBitFlag = 0;
			short toChksumEn = 0;
			short toChksumDis = 0;
			short err = 0;
			string str = string.Empty;

			string[] a = new string[] { "None", "Reversesd" };

			p.cmdType = 10;
			p.cmdName = "DI_REVERSE";

	   		if (io.useProtocol < Var.pMODBUS_ASCII)
			{
				// For DCON, GetDIOConfig refreshes dioConfig, and the flag is read from
				// dioConfig[0] whether or not that call succeeded.
				err = GetDIOConfig(io, ref p, ref dioBitFlag);

				DIFlag = io.module.dioConfig[0];
			}
			else
			{
				ushort addr = 0;
				ushort dataCnt = 0;
				string toText = string.Empty;
				byte[] snd, rec;

				// The fallback mirrors SetDIReverseFlag: the same ID checks pick the frame, but
				// with 00 01 in place of the value bytes.
				if (!ModbusTable.GetModbus(io, p, ref addr, ref dataCnt))
				{
					Document.TLog(io.module.ID, p.cmdName + " not supported");

					addr = 1;
					if (io.module.ID == "7088" || io.module.ID.IndexOf("2026") >= 0)
					{
						addr = 1;
						p.cmd = string.Format("{0:X2} {1:X2} 01 15 00 01", io.netAddress, addr);
					}
					else  if (io.module.ID == "7024U" || io.module.ID == "7024UD" || io.module.ID == "LC103" || io.module.ID == "7026" ||
							io.module.ID == "7002") 
					{
						addr = 1;
						p.cmd = string.Format("{0:X2} {1:X2} 01 08 00 01", io.netAddress, addr);
					}
					else if (io.module.aiCh > 0 || io.module.aoCh > 0)
					{
						p.cmd = string.Format("{0:X2} 46 29", io.netAddress);
					}
					else
					{
						p.cmd = string.Format("{0:X2} 46 2A", io.netAddress);
					}

					snd = Protocol.ModbusStrToByte(p.cmd);
					rec = new byte[1024];
					err = io.doModbusCmd(p, (short)snd.Length, snd, ref toChksumEn, rec, ref toChksumDis);
					if (err == Var.noErrorCode)
					{
						// In the hand-built frames, the value byte follows address, function and
						// the next byte at offset 3. As in the table path, only bit 0 of that
						// byte is used.
						DIFlag = (short)(rec[3] & 0x01);
						p.responseTime = toChksumDis;
						p.rec = Protocol.ModbusByteToStr(rec, toChksumEn);
						err = 0;
					}
					else
					{
						p.responseTime = toChksumDis;
						p.rec = Protocol.ModbusByteToStr(rec, toChksumEn);
					}
				}
				else
				{
					if (addr == 70)
					{
						if (io.module.aiCh > 0 || io.module.aoCh > 0)
						{
							p.cmd = string.Format("{0:X2} 46 29", io.netAddress);
						}
						else
						{
							p.cmd = string.Format("{0:X2} 46 2A", io.netAddress);
						}
						snd = Protocol.ModbusStrToByte(p.cmd);
						rec = new byte[1024];
						err = io.doModbusCmd(p, (short)snd.Length, snd, ref toChksumEn, rec, ref toChksumDis);
						if (err == Var.noErrorCode)
						{
							// Only bit 0 of the value byte is kept, so DIFlag is 0 or 1 here.
							DIFlag = (short)(rec[3] & 0x01);
							p.responseTime = toChksumDis;
							p.rec = Protocol.ModbusByteToStr(rec, toChksumEn);
							err = 0;
						}
						else
						{
							p.responseTime = toChksumDis;
							p.rec = Protocol.ModbusByteToStr(rec, toChksumEn);
						}
					}
					else
					{
						byte[] values = new byte[1];
						short byteCnt = 1;
						err = ModFun.modReadCoils(io, ref p, addr, dataCnt, byteCnt, 1, values);
						if (err == Var.noErrorCode)
						{
							DIFlag = values[0];
						}
					}
				}

				// DIFlag indexes a two-entry array. On the coil-read path it comes straight from
				// values[0], or from the caller when the read failed.
				str = a[DIFlag];
		        io.UpdateDescr(ref io, p.cmdName, str);

				// The cached flag is updated only after a successful read, while the description
				// above is written in every case.
				if (err == Var.noErrorCode)
					io.module.dioConfig[0] = (byte)DIFlag;

				if (!io.hasFinishFirstUpdate)
				{
					CmdDebug p1 = new CmdDebug("SET");
				    p1.needUpdateSetCmd = true;
					// The replay goes through SetDIReverseFlag, which also saves dioConfig[0] and
					// restores it if the write fails.
					SetDIReverseFlag(io, ref p1, DIFlag);
				    p1.needUpdateSetCmd = false;
				}
			}

			return err;
		}
		///<summary>
		///<para>Set a DO reverse Flag </para>
		///<para>DO Reverse Flag 1 : On</para>
		///<para>DO Reverse Flag 0 : Off</para>
		///</summary>
		public static short SetDOReverseFlag(CIO io, ref CmdDebug p, short Flag)
		{
			short chksumEn = 0;
			short chksumDis = 0;
			short err = 0;
			byte  tmp = 0;
			p.cmdName = "DO_REVERSE";

			switch (io.useProtocol)
			{
				case Var.pDCON:
				case Var.pDCONWithChkSum:
	            	if (io.module.moduleType == Var.MOUDLE_TYPE_REMOTE) 
					{
						// Remote DCON modules return at once. Non-remote DCON modules reach the
						// final return with err 0.
						return Var.E_MODULE_RESERVED_COMMAND;
					}
					break;
				case Var.pMODBUS_ASCII:
				case Var.pMODBUS_RTU:
				case Var.pMODBUS_TCP:
					p.cmdType = 11;
					ushort addr = 0;
					ushort cnt = 0;
					string str = string.Empty;

					// A missing table entry is not logged here, and the method returns 0 without
					// writing.
					if (!ModbusTable.GetModbus(io, p, ref addr, ref cnt))
					{
					}
					else
					{
						if (Flag == 1)
							err = ModFun.modWriteSingleCoil(io, ref p, cnt, true);
						else
							err = ModFun.modWriteSingleCoil(io, ref p, cnt, false);
					}
					break;
				default:
	        		return Var.E_MODULE_RESERVED_COMMAND;
			}

			return err;
		}
		///<summary>
		///<para>Get a DO reverse Flag </para>
		///<para>DO Reverse Flag 1 : On (Reverse)</para>
		///<para>DO Reverse Flag 0 : Off (Normal)</para>
		///</summary>
		///<parameter> DOFlag: DO Reverse Flag (0: normal or 1: reverse) </parameter>
		public static short GetDOReverseFlag(CIO io, ref CmdDebug p, ref short DOFlag)
		{
			short chksumEn = 0;
			short chksumDis = 0;
			short err = 0;
			short byteLen = 0;
			p.cmdType = 10;
			string str = string.Empty;
			string[] a = new string[] { "None", "Reversesd" };

			p.cmdName = "DO_REVERSE";

			if (io.useProtocol < Var.pMODBUS_ASCII)
			{
				// DO reverse is not available over DCON, so this returns before any description or
				// replay.
				return Var.E_MODULE_RESERVED_COMMAND;
			}
			else
			{
				ushort addr = 0;
				ushort dataCnt = 0;
				string toText = string.Empty;

				if (!ModbusTable.GetModbus(io, p, ref addr, ref dataCnt))
				{
					Document.TLog(io.module.ID, p.cmdName + " not supported");
				}
				else
				{
					byte[] values = new byte[1];
					short byteCnt = 1;
					err = ModFun.modReadCoils(io, ref p, addr, dataCnt, byteCnt, 1, values);
					if (err == Var.noErrorCode)
					{
						DOFlag = values[0];
					}
				}

				// The description and replay run even when the setting is unsupported or the read
				// failed; they then use the caller's DOFlag, which must be 0 or 1 to index the
				// array.
				str = a[DOFlag];
			    io.UpdateDescr(ref io, p.cmdName, str);
			    if (!io.hasFinishFirstUpdate)
				{
					CmdDebug p1 = new CmdDebug("SET");
				    p1.needUpdateSetCmd = true;
					SetDOReverseFlag(io, ref p1, DOFlag);
				    p1.needUpdateSetCmd = false;
				}
			}

			return err;
		}
		///<summary>
		///To Enable the paired 2 DI channels as a 32-bits DI count
		///Ex: DI0+DI1=32 bits...
		///</summary>
		///<parameter> io CIO </parameter>
		///<parameter> p,  for Update used </parameter>
		///<parameter> enVal, bit1: DI1DI0,  bit2: DI3DI2...etc..
		///            value: 0001B=1(dec) => DI1DI0
		///            value: 0010B=2(dec) => DI3DI2
		///            value: 0011B=3(dec) => DI3DI2DI1DI0
		///            value: 0100B=4(dec) => DI5DI4
		///            value: 0101B=5(dec) => DI5DI4DI1DI0
		///            value: 0110B=6(dec) => DI5DI4DI3DI2            
		///            value: 0111B=7(dec) => DI5DI4DI3DI2DI1DI0</parameter>
		///<retrun value> 0: OK, otherwise: Error </retun>
		public static short EnableDI32BitCnt(CIO io, ref CmdDebug p, short enVal)
		{
			short err = 0;
			byte qR;
			p.cmdName = "32BIT_DICNT";
			// Keeps the previous pairing mask so it can be restored if the write is rejected or
			// fails.
			qR = io.module.dioConfig[2];

			io.module.dioConfig[2] = (byte)enVal;

			switch (io.useProtocol)
			{
				case Var.pDCON:
				case Var.pDCONWithChkSum:
					if (io.module.moduleType == Var.MOUDLE_TYPE_REMOTE)
					{
						// The DCON path passes nothing but p, so the staged mask in dioConfig[2]
						// is what SetDIOConfig has to work from.
						p.cmdType = 1;
						err = SetDIOConfig(io, ref p);
					}
					break;
				case Var.pMODBUS_ASCII:
				case Var.pMODBUS_RTU:
				case Var.pMODBUS_TCP:
					p.cmdType = 11;
					ushort addr = 0;
					ushort cnt = 0;
					string str = string.Empty;

					if (!ModbusTable.GetModbus(io, p, ref addr, ref cnt))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
					}
					else
					{
						// Modbus holds this setting in one coil. Exactly 1 sets it; values without
						// bit 2 (0, 2, 3) clear it; values with bit 2 (4 to 7) return 4 and
						// restore the old mask. For example, 5 & 4 = 4 gives err 4.
						if (enVal == 1)
							err = ModFun.modWriteSingleCoil(io, ref p, cnt, true);
						else if ((enVal & 4) == 0)
							err = ModFun.modWriteSingleCoil(io, ref p, cnt, false);
						else
							err = 4;

					}

					break;
				default:
					err = Var.E_MODULE_RESERVED_COMMAND;
					break;
			}

			if (err != 0)
				io.module.dioConfig[2] = qR;

			return err;
		}
		///<summary>
		///<para> To Get a the config status of enable the paired 2 DI channels. </para>
		///<para> as a 32-bits DI count with check sum. </para>
		///<para> 0000: Disable 32 bits DO </para>
		///<para> 0001: DI1,DI0 enable 32 bits mode</para>
		///<para> 0010: DI3,DI2 enable 32 bits mode</para>
		///<para> 0011: DI3,DI2,DI1,DI0 enable 32 bits mode</para>
		///<para> 0100: DI5,DI4 enable 32 bits mode</para>
		///<para> 0101: DI5,DI4,DI1,DI0 enable 32 bits mode</para>
		///<para> 0110: DI5,DI4,DI3,DI2 enable 32 bits mode</para>
		///<para> 0111: DI5,DI4,DI3,DI2,DI1,DI0 enable 32 bits mode</para>
		///</summary>
		public static short Get32BitEnVal(CIO io, ref CmdDebug p, ref short enVal)
		{
			short chksumEn = 0;
			short err = 0;
			short byteLen = 0;
			string str = string.Empty;

			p.cmdType = 10;
			p.cmdName = "32BIT_DICNT";

			if (io.useProtocol < Var.pMODBUS_ASCII)
			{
				// For DCON, dioConfig is refreshed by GetDIOConfig and the mask is read from index
				// 2; a failed read reports 0.
				err = GetDIOConfig(io, ref p, ref byteLen);
				if (err == 0)
					enVal = io.module.dioConfig[2];
				else
					enVal = 0;
			}
			else
			{
				ushort addr = 0;
				ushort cnt = 0;
				string toText = string.Empty;

				if (!ModbusTable.GetModbus(io, p, ref addr, ref cnt))
				{
					Document.TLog(io.module.ID, p.cmdName + " not supported");
				}
				else
				{
					byte[] values = new byte[1];
					short byteCnt = 1;

					err = ModFun.modReadCoils(io, ref p, addr, cnt, byteCnt, 1, values);
					if (err == Var.noErrorCode)
					{
						// The value read is cached in dioConfig[2] so that a later
						// EnableDI32BitCnt failure restores this value.
						enVal = values[0];
						io.module.dioConfig[2] = (byte)enVal;
					}
					// The description comes from Var.checksumStr indexed by enVal. On a failed
					// read enVal keeps the caller's value, which must still be a valid index.
					str = Var.checksumStr[enVal];
				    io.UpdateDescr(ref io, p.cmdName, str);
				    if (!io.hasFinishFirstUpdate)
					{
						CmdDebug p1 = new CmdDebug("SET");
				        p1.needUpdateSetCmd = true;
				        // The replay passes the coil value (0 or 1) to EnableDI32BitCnt, which
				        // maps 1 to on and 0 to off.
				        EnableDI32BitCnt(io, ref p1, enVal);
				        p1.needUpdateSetCmd = false;
					}
				}
			}

			return err;
		}

		///<summary>
		///<para> This is to inform the module that host was OK.</para>
		///</summary>
		public static short HostOK(CIO io, ref CmdDebug p)
		{
			short chksumEn = 0;
			short chksumDis = 0;
			short err = 0;

			p.cmdType = 255;
			p.cmdName = "HOST_OK";

			if (io.useProtocol < Var.pMODBUS_ASCII)
			{
				string name = string.Empty;
				string toHost0 = string.Empty;

				// DCON sends the fixed "~**" string with no address. Any reply is left in toHost0
				// and is not checked.
				name = string.Format("~**");

				p.cmd = name;
				// delayTime is set on io before the send and is not reset afterwards.
				io.delayTime = 20;
				err = io.doDCONCmd(p, ref chksumEn, name, ref toHost0, ref chksumDis);
	   		}
			else
			{
				// Modbus has no separate host-OK command here, so the module-name query is sent
				// instead and its text goes into p.rec.
				err = Protocol.GetModuleName(io, ref p.rec);
			}

			return err;
		}

		/// <summary>
		/// Turns a bit count into a byte count, rounding up: 1 to 8 give 1, 9 gives 2, 16 gives 2,
		/// 17 gives 3, and 0 gives 0.
		/// </summary>
		public static short toByte(short bitCnt)
		{
			if (bitCnt < 7 && bitCnt > 0) return 1;
			else
			{
				if (bitCnt % 8 != 0)
				{
					return (short)(bitCnt / 8 + 1);
				}
				else
				{
					return (short)(bitCnt / 8);
				}
			}
		}
		
		public static short SetPWMDuty(CIO io, ref CmdDebug p, short chIndex, float duty)
		{
			short chksumEn = 0;
			short chksumDis = 0;
			short err = 0;

			p.cmdType = 11;
			p.cmdName = Var.CHStr(chIndex) + "PWM_DUTY";

			switch (io.useProtocol)
			{
				case Var.pDCON:
				case Var.pDCONWithChkSum:
					string toHost0 = string.Empty;
					string toHost1 = string.Empty;

					if (io.module.moduleType == Var.MOUDLE_TYPE_REMOTE)
					{
						// Modules whose pwmCh is above 0x10 format the channel as two hex digits;
						// others use one digit.
						if (io.module.pwmCh > 0x10)
							toHost0 = string.Format("${0:X2}C{1:X2}D{2}", io.netAddress, chIndex, Utility.Float2Str(duty, 2, 1));
						else
							toHost0 = string.Format("${0:X2}C{1:X1}D{2}", io.netAddress, chIndex, Utility.Float2Str(duty, 2, 1));
					}
					else
					{
						// Modules that are not remote carry the slot number in the command as a
						// hex digit before the channel.
						toHost0 = string.Format("${0:X2}S{1:X1}C{2:X1}D{3}", io.netAddress, io.slotLocate, chIndex, Utility.Float2Str(duty, 2, 1));
			  		}

					p.cmd = toHost0;

					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						int indexOfCmd = -1;
						string cmdBodyAll = string.Empty;
						// The stored body skips the leading character and the two address digits.
						cmdBodyAll = toHost0.Substring(3);
						string descr = string.Empty;

						descr = string.Format("CH{0}_PWM_DUTY", chIndex);
						// The first argument is the leading character's code in hex; '$' gives
						// "24".
						io.SetCmd(ref indexOfCmd, string.Format("{0:X2}", Convert.ToByte(toHost0[0])), descr, cmdBodyAll, ref toHost1);

						if (indexOfCmd < 0) err = Var.E_NOTFOUD_CMDDATA;
						else err = 0;
					}
					// only connected DCON module
					if (!io.isOffline)
					{
						// When the module is connected, the live result replaces err from the
						// offline list, so a missing list entry only matters while offline.
						err = io.doDCONCmd(p, ref chksumEn, p.cmd, ref toHost1, ref chksumDis);
					}

					if (err == Var.noErrorCode)
					{
						p.responseTime = chksumDis;
						p.rec = toHost1;

						// The reply's first character must be Var.c_CmdSuccess; anything else is
						// reported as no response.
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

					if (!ModbusTable.GetModbus(io, p, ref addr, ref writeCnt))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");

						addr = 6;
						// The fallback writes register 12 + chIndex with duty × 10 split into high
						// and low bytes. For example, channel 3 and duty 55.5 give 15 (0F), 555 /
						// 256 = 2 and 555 % 256 = 43, so the frame ends "0F 02 2B".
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
						// The table path writes duty × 10 truncated to short. For example, 55.55
						// is sent as 555.
						err = ModFun.modWriteInt(io, ref p, writeCnt, (short)(duty * 10));
					}
					break;
		 		default:
			 		err = Var.E_MODULE_RESERVED_COMMAND;
		        	break;
			}

			return err;
		}

	} //end class

} //end namespace
