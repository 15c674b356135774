// DIOProtocol: the DI reverse flag and the DIO configuration (~AAD) that DICtrl reads and writes; brought in from DIOProtocol.4.2.cs, DioProtocol.3.cs (070) and DIOProtocol.3.2.cs.
using System;
using System.Threading;
using System.IO.Ports;

namespace LANNOTRA
{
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
			// The old value of dioConfig[0] is kept here so it can be put back at the end if any
			// step fails, so the cached configuration still matches the module.
			var qR = io.module.dioConfig[0];  
			p.cmdName = "DI_REVERSE";

			// The new flag is stored before anything is sent because SetDIOConfig builds its DCON
			// command from dioConfig[0..7]. If the value were written after the call, the old flag
			// would go out.
			io.module.dioConfig[0] = (byte)Flag; 

			// Values 0 and -1 take the DCON path, and 1, 2 and 3 take the Modbus path. Any other
			// value sets err to 15, which also undoes the change to dioConfig[0].
			switch (io.useProtocol)
			{
				case 0:
				case -1:
	            	// On DCON, only XN modules send anything. For other module types err stays 0,
	            	// so the new flag is kept in dioConfig[0] without a command.
	            	if (io.module.moduleType == (short)Var.ModuleType.XN) 
					{
						// This chooses the same command type that SetDIOConfig sets again on
						// entry.
						if (io.module.dconMCU) p.cmdType = CmdDebug.CT_SET; else p.cmdType = 1;
						err = SetDIOConfig(io, ref p);
					}
					break;
				case 3:
				case 1:
				case 2:
					p.cmdType = CmdDebug.CT_SET;
					ushort addr = 0;
					ushort cnt = 0;
					string str = string.Empty;

					io.rtuDO[264] = (byte)Flag;
					byte[] snd, rec;
					// GetModbus fills addr and cnt from the module's table entry. When it returns
					// false, the frame is chosen by module ID instead. When it returns true, an
					// addr of 70 selects the 46 frame, and any other addr writes a single coil
					// through cnt.
					if (!ModbusTable.GetModbus(io, p, ref addr, ref cnt))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");

						// In both ID branches below, addr 5 becomes the second byte. A Flag of 1
						// gives FF 00 and any other value gives 00 00. For example, netAddress 1
						// with Flag 1 on a 7088 builds "01 05 01 15 FF 00".
						addr = 5;
						if (io.module.ID == "7088" || io.module.ID.IndexOf("2026") >= 0)
						{
							addr = 5;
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
							// Without a table entry, only analog input channels choose 2A. Flag is
							// written in decimal, so netAddress 0x0A with Flag 1 gives "0A 46 2A
							// 1".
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
						// chksumEn receives the reply length and chksumDis the response time, as
						// they are used below. After a successful first send the same frame is
						// sent again, and err is set to 0 whatever the second send returns.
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
						// This branch works like the fallback 46 frame above, except that a module
						// with analog output channels alone also chooses 2A.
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
							// As in the fallback path, a successful send is repeated. p records
							// the timing and reply bytes of the last send.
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
	                		// Each branch writes the coil twice. err holds only the result of the
	                		// second write.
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
				// Protocol values with no branch report error 15.
				default:
					err = 15;
					break;
			}

			// Any non-zero err puts the saved flag back, so a failed set leaves dioConfig[0] as it
			// was before the call.
			if (err != 0)
				io.module.dioConfig[0] = qR;

			return err;
		}


        /// <summary>
        /// Get DI/O Reverse Flag.
        /// </summary>
        /// <param name="io">CIO instance.</param>
        /// <param name="p">CmdDebug instance.</param>
        /// <param name="Flag">Reverse flag value pointer.</param>
        /// <returns>The processing result returns an error code, and 0 is processed normally.</returns>
        public static short GetDIOConfig(CIO io, ref CmdDebug p, ref short Flag)
        {
            short errorCode = 0;
            short getSize = 0;
            short status = 0;
            int i = -1;
            string str = string.Empty;
            string[] DesStr = { "None", "Reversesd" };
            string strZip = string.Empty;
            string strTemp = string.Empty;

            p.cmdType = CmdDebug.CT_GET;
            
            // Only DCON is handled. On other protocols the method returns 0 without touching Flag
            // or dioConfig.
            if (io.useProtocol < 1) // DCON
            {
                string sZip = string.Empty;
                string cmd = string.Empty;
                // The "~AAD" query is built only for XN modules. For other types p.cmd stays
                // empty.
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    cmd = string.Format("~{0:X2}D", io.netAddress);
                }
                p.cmd = cmd;
                // When a stored command list is in use, a reply is rebuilt from the stored
                // DI_REVERSE entry. The head character comes from the two hex digits just before
                // the last character, and the next two digits come from characters 3 and 4 of the
                // entry.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    i = -1;
                    strZip = io.GetCmd("DI_REVERSE", ref i);                    
                    // A missing entry or a negative index gives error 15. If the module is online,
                    // the live send below replaces this result.
                    if (strZip == string.Empty || i < 0)
                        errorCode = 15;
                    else
                    {
                        string Head = Convert.ToChar((Convert.ToByte(strZip.Substring(strZip.Length - 3, 2), 16))).ToString();
                        string Tail = strZip.Substring(3, 2);
                        sZip = string.Format("{0}{1:X2}{2}", Head, io.netAddress, Tail);
                        errorCode = 0;
                    }
                }
                // A live reply overwrites both sZip and errorCode from the stored-list step. When
                // offline, the rebuilt reply is parsed as if it came from the module.
                if (!io.isOffline)
                {
                    errorCode = io.doDCONCmd(p, ref getSize, p.cmd, ref sZip, ref status);
                }
                if (errorCode == 0)
                {
                    p.responseTime = status;
                    p.rec = sZip;   
                    // A valid reply starts with '!' followed by two address digits; the two hex
                    // digits after them are split into 8 bits of dioConfig. For example, "!0105"
                    // gives 0x05, which sets bits 0 and 2. An empty reply (offline with no
                    // stored list) is a failure.
                    if (sZip.Length > 0 && sZip[0] == '!')
                    {            
                        Flag = Convert.ToInt16(sZip.Substring(3, 2), 16);
                        Protocol.toBinary((ushort)Flag, 8, io.module.dioConfig);
                        // The stored entry is refreshed from the reply. Everything after the first
                        // three characters is wrapped in a fixed prefix and suffix. For example,
                        // the reply "!0105" is stored as "7ED0521F".
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            i = -1;
                            strZip = io.GetCmd("DI_REVERSE", ref i);
                            strTemp = sZip.Substring(3);
                            strZip = ("7ED" + strTemp + "21F");
                            string so = io.UpdateCmd(ref i, "DI_REVERSE", strZip);
                            // dioConfig[0] now holds bit 0 of the reply and picks "None" or the
                            // reversed description.
                            str = DesStr[(int)io.module.dioConfig[0]];
                            io.UpdateDescr(ref io, "DI_REVERSE", str);
                        }
                        errorCode = 0;
                    }
                    else errorCode = 12;
                }
            }

            return errorCode;

        }


        /// <summary>
        /// Get DIO_GET_REVERSE command and check the result.
        /// </summary>
        /// <param name="io">CIO instance.</param>
        /// <param name="p">CmdDebug instance.</param>
        /// <param name="DIFlag">Reverse flag value pointer.</param>
        /// <returns>The processing result returns an error code, and 0 is processed normally.</returns>
        public static short GetDIReverseFlag(CIO io, ref CmdDebug p, ref short DIFlag)
        {
            short errorCode = 0;
            short getSize = 0;
            short status = 0;
            // RTU_Adr receives the whole 8-bit configuration from GetDIOConfig but is otherwise
            // unused. Only bit 0, taken from dioConfig[0], is returned.
            short RTU_Adr = 0;
            string str = string.Empty;

            string[] DesStr = { "None", "Reversesd" };
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "DI_REVERSE";

            if (io.useProtocol < 1) // DCON
            {
                errorCode = GetDIOConfig(io, ref p, ref RTU_Adr);
                // DIFlag is read from dioConfig[0] even when GetDIOConfig fails, so on error the
                // caller gets the cached value.
                DIFlag = io.module.dioConfig[0];
            }
            else //modbus RTU / TCP / ASCII
            {
                ushort adr = 0;
                ushort addr = 0;
                string len = string.Empty;

                if (!ModbusTable.GetModbus(io, p, ref adr, ref addr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    adr = 1;
                    // The read frames use the same coils as SetDIReverseFlag, with function 1 and
                    // a count of 1. Only bit 0 of the reply's first data byte at index 3 is kept,
                    // as on the table path.
                    if (io.module.ID == "7088" || io.module.ID.IndexOf("2026") >= 0)
                        {
                            adr = 1;
                            p.cmd = string.Format("{0:X2} {1:X2} 01 15 00 01", io.netAddress, adr);
                    }
                    else if (io.module.ID == "7024U" || io.module.ID == "7024UD" || io.module.ID == "LC103" || io.module.ID == "7026" || io.module.ID == "7002")
                        {
                            adr = 1;
                            p.cmd = string.Format("{0:X2} {1:X2} 01 08 00 01", io.netAddress, adr);
                    }
                    else
                    {
                        if (io.module.aiCh > 0 || io.module.aoCh > 0)
                        {
                            p.cmd = string.Format("{0:X2} 46 29", io.netAddress);           
                        }                     
                        else
                        {
                            p.cmd = string.Format("{0:X2} 46 2A", io.netAddress);
                        }                         
                    }                                       
                        // The fallback read frame is sent only once, unlike the double send in
                        // SetDIReverseFlag.
                        byte[] aByte = Protocol.ModbusStrToByte(p.cmd);
                        byte[] receByte = new byte[1024];
                        errorCode = io.doModbusCmd(p, (short)aByte.Length, aByte, ref getSize, receByte, ref status);
                        if (errorCode == 0)
                        {
                                DIFlag = (short)(receByte[3] & 0x01);
                                p.responseTime = status;
                                p.rec = Protocol.ModbusByteToStr(receByte, getSize);
                                errorCode = 0;
                        }
                        else // Fail
                        {
                                p.responseTime = status;
                                p.rec = Protocol.ModbusByteToStr(receByte, getSize);
                        }
                }
                else
                {
                     // A table address of 70 reads through the 46 frame, in the same way as the
                     // fallback path.
                     if (adr == 70)
                         {
                             if (io.module.aiCh > 0 || io.module.aoCh > 0)
                             {
                                 p.cmd = string.Format("{0:X2} 46 29", io.netAddress);
                             }
                             else
                             {
                                 p.cmd = string.Format("{0:X2} 46 2A", io.netAddress);
                             }
                             byte[] aByte = Protocol.ModbusStrToByte(p.cmd);
                             byte[] receByte = new byte[1024];
                             errorCode = io.doModbusCmd(p, (short)aByte.Length, aByte, ref getSize, receByte, ref status);
                             if (errorCode == 0)
                             {
                                 DIFlag = (short)(receByte[3] & 0x01);
                                 p.responseTime = status;
                                 p.rec = Protocol.ModbusByteToStr(receByte, getSize);
                                 errorCode = 0;
                             }
                             else // Fail
                             {
                                 p.responseTime = status;
                                 p.rec = Protocol.ModbusByteToStr(receByte, getSize);
                             } 
                         }
                     else
                     {
                         // Any other table address reads one coil into a one-byte buffer, and its
                         // value is taken as the flag unchanged.
                         byte[] state = new byte[1];
                         short len1 = 1;
                         errorCode = ModFun.modReadCoils(io, ref p, adr, addr, len1, 1, state);
                         if (errorCode == 0)
                         {
                             DIFlag = state[0];
                         }
                     }
                }
                // The description is updated even after a failed read, using whatever DIFlag holds
                // then. dioConfig[0] is changed only when the read succeeds.
                str = DesStr[(int)DIFlag];
                io.UpdateDescr(ref io, p.cmdName, str);
                if (errorCode == 0) io.module.dioConfig[0] = (byte)DIFlag;
            }
            return errorCode;
        }



        /// <summary>
        /// Set DIO config
        /// </summary>
        private static short SetDIOConfig(CIO io, ref CmdDebug p)
        {
            short retCode = 0, responseTime = 0;
            short byteLen = 0;
            short config = 0;
            string strCMD = string.Empty;
            string strRec = string.Empty;

            if(io.module.dconMCU)
                p.cmdType = CmdDebug.CT_SET;
            else
                p.cmdType = 1;     

            // Element i of dioConfig becomes bit i of config. For example, dioConfig
            // {1,0,1,0,0,0,0,0} gives 1 + 4 = 5, so netAddress 1 builds "~01D05".
            for (int i = 0; i < 8; i++)
                config += (short)(io.module.dioConfig[i] << i);

            if (io.module.moduleType == (short)Var.ModuleType.XN)
            {
                // Only server modules build "~AADxx". For others strCMD stays empty and is not
                // stored in the offline list.
                strCMD = string.Format("~{0:X2}D{1:X2}", io.netAddress, config);
            }

            p.cmd = strCMD;
            // The length check skips non-XN modules, whose strCMD is empty. The value stored is
            // everything after the first three characters, such as "D05" from "~01D05", and the
            // first character's code is passed in hex.
            if (io.hasOfflineCmdList && strCMD.Length > 3 && !io.module.remote8K)
            {
                int index = -1;
                string strValue = strCMD.Substring(3);
                io.SetCmd(ref index, string.Format("{0:X2}", System.Convert.ToByte(strCMD[0])), "DI_REVERSE", strValue, ref strRec);
                // A negative index from SetCmd marks the store as failed with error 15. If the
                // module is online, the send below overwrites this result.
                if (index < 0)
                    retCode = 15;
                else
                    retCode = 0;
            }
            // Only an online module gets the command. When offline, retCode and strRec come from
            // the stored-list step alone.
            if (!io.isOffline)
            {
                retCode = io.doDCONCmd(p, ref byteLen, p.cmd, ref strRec, ref responseTime);
            }

            // Success also requires a reply that starts with '!'. Offline with no stored list,
            // strRec stays empty and 12 is returned.
            if (retCode == 0)
            {
                p.responseTime = responseTime;
                p.rec = strRec;
                if (strRec.Length > 0 && strRec[0] == '!')
                {
                }
                else return 12;
            }

            return retCode;
        }
    }
}
