/*
 * Reads the high or low alarm settings of one analog input channel (limit, alarm mode and alarm DO
 * channel) and returns them through ref parameters, with a status code as the result. DCON modules
 * are asked with a single text command whose reply holds all three values. When the module keeps
 * an offline command list, a reply is first built from the stored entry, and the entry is
 * rewritten after a good parse. Modbus modules take four reads in a fixed order: enable, mode,
 * limit, DO channel. Each read uses the ModbusTable address or a hard-coded fallback. On a device
 * that has not yet finished its first update, the values just read are passed to
 * SetMultiAI_ChAlarmSetting_HiLo.
 */
using System;

using System.Runtime.InteropServices;

using System.Data.SqlClient;

using System.IO.Ports;
using System.Net.Sockets;
using System.Timers;


using System.Windows;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {
         /// <summary>
         /// HiLo picks the low or high alarm and indexes Var.HiLoStr. p collects the command, reply
         /// and response time shown for debugging. The result is 0 on success or the first error
         /// code met; the out values are only assigned by steps that succeed.
         /// </summary>
         public static short GetMultiAI_ChAlarmSetting_HiLo(CIO io, ref CmdDebug p, short         HiLo,
                                                                  short         chIndex,
                                                                  ref float     limit,
                                                                  ref short     alarmMode,
                                                                  ref short     alarmDOCh)
          {
              short i = 0, k;
              short responseTime = 0;
              k = 0;
              int j = -1;
              string str = string.Empty;
              string str2 = string.Empty;
              string str1 = string.Empty;
              string[] UIdata;
              // Indexed by alarmMode when building descriptions, so alarmMode must be 0, 1 or 2
              // there or the lookup throws.
              UIdata = new String[]{"Disable", "Momentary", "Latch"};
              string cmd, rec, checkAddStr, commentAddStr, comment, offlineCmdName, offlineCmdComment = string.Empty;
              p.cmdType = (short)CmdDebug.CmdType.SET;
              // Used on the DCON path only; the Modbus path replaces cmdName before each of its
              // four reads so every description update goes to its own key.
              p.cmdName = "CH" + chIndex.ToString() + "_" + Var.HiLoStr[HiLo] + "ALARM_CONFIG";
              ushort typeCode, address;
              byte [] rdatas, wdatas;
              ushort rdatai;
              string rdatas_fv;
              CmdDebug p_debug;
              // NA and DCON share the text-command path; any other protocol value skips both cases
              // and returns k unchanged, which is 0.
              switch (io.useProtocol)
              {
                  case (int)Constant.NA:
                  case (int)Constant.DCON:
                      cmd = string.Empty;
                      checkAddStr = string.Empty;
                      rec = string.Empty;

                       // A command string is only built for this module type; otherwise p.cmd
                       // stays empty and the reply has to come from the offline list.
                       if (io.module.moduleType == (short)Constant.NA)
                       {
                           if (HiLo == (short)Constant.LOW)
                               cmd = string.Format("@{0:X2}RLC{1:X1}", io.netAddress, chIndex);
                           else
                               cmd = string.Format("@{0:X2}RHC{1:X1}", io.netAddress, chIndex);
                       }
                       p.cmd = cmd;
                            
                       //從offlineCmdLib取rec回來
                       if(io.hasOfflineCmdList && !io.module.remote8K)
                       {
                           //CH0_LOW_ALARM	
                           //!0200000	
                           j = -1;
                           offlineCmdName = string.Empty;
                           if (HiLo == (short)Constant.LOW)
                               offlineCmdName = "CH" + chIndex + "_LOW_ALARM";  
                          else
                               offlineCmdName = "CH" + chIndex + "_HIGH_ALARM";   
                           
                           // j comes back as the entry's index; a negative j or an empty string
                           // means no stored entry, and k then signals that unless a live command
                           // follows.
                           offlineCmdComment = io.GetCmd(offlineCmdName, ref j);
                           if(offlineCmdComment == string.Empty || j < 0)
                           {
                               k = (short)Constant.NOT_IN_OFFLINE_CMD_LIST;
                           }
                           else
                           {
                               // The two characters just before the last one in the stored entry
                               // are read as a hex byte and turned into the reply's lead
                               // character. For a stored "…21F" this gives 0x21, which is '!', so
                               // the synthesized reply passes the check further down.
                               checkAddStr = Convert.ToChar(Convert.ToByte(offlineCmdComment.Substring(offlineCmdComment.Length-3, 2), 16)).ToString();
                               comment = string.Empty;
                               // Characters 2-3 of the stored entry give the kind. DL/DH mean
                               // disabled and get a fixed limit with mode 0. LO/HI carry a real
                               // limit and mode.
                               if(offlineCmdComment.Substring(2, 2) == "DL" || offlineCmdComment.Substring(2, 2) == "DH")
                               {
                                   if(offlineCmdComment.Substring(2, 2) == "DL")
                                       comment = "-010.000O0";
                                   else
                                       comment = "+010.000O0";
                               }
                               else if(offlineCmdComment.Substring(2, 2) == "LO" || offlineCmdComment.Substring(2, 2) == "HI")
                               {
                                   // Stored layout is "40" + kind + 7-character limit + "C" +
                                   // channel digit + M/L + "O" + DO channel + "21F". So index 13
                                   // is the mode letter and index 15 the DO channel; this holds
                                   // only while chIndex is one digit.
                                   if(offlineCmdComment.Substring(13, 1) == "M")
                                       comment = offlineCmdComment.Substring(4, 7) + "1O" + offlineCmdComment.Substring(15, 1);
                                   else if(offlineCmdComment.Substring(13, 1) == "L")
                                       comment = offlineCmdComment.Substring(4, 7) + "2O" + offlineCmdComment.Substring(15, 1);
                               }
                               // Rebuilds a device-style reply: lead character, two-hex-digit
                               // address, then the 10-character body. The body's limit lands at
                               // 3-9, mode digit at 10 and DO channel at 12, exactly where the
                               // parser below reads them.
                               commentAddStr = string.Format("{0}{1:X2}{2}", checkAddStr, io.netAddress, comment);                                  
                               rec = commentAddStr;
                               k = 0;
                           }
                       }
                         
                       // When offline, k and rec keep what the offline lookup produced; online,
                       // the live command's status decides.
                       if(!io.isOffline)
                       {
                           // rec is passed by ref so the device reply can take the place of any
                           // synthesized one.
                           k = io.doDCONCmd(p, ref i, p.cmd, ref rec, ref responseTime);
                       }

                       if (k == 0)
                       {
                           p.responseTime = responseTime;
                           p.rec = rec;
                             
                           // Only replies starting with '!' are parsed; anything else, including
                           // an empty reply, is reported as INVALID_CMD_FORMAT.
                           if (rec.Length > 0 && rec[0] == '!')
                           {
                                // Fixed positions: 7 characters of limit from index 3, mode digit
                                // at 10, DO channel at 12. For "!01+010.001O2", limit is 10.00,
                                // mode 1 and DO channel 2; a shorter reply makes Substring throw.
                                limit = Convert.ToSingle(rec.Substring(3, 7), Var.provider);
                                alarmMode = Convert.ToInt16(rec.Substring(10, 1));
                                alarmDOCh = Convert.ToInt16(rec.Substring(12, 1));

                               //更新offlineCmdList

                               if(io.hasOfflineCmdList && !io.module.remote8K)
                               {
                                   //CH0_LOW_ALARM	
                                   //!0200000	
                                   j = -1;
                                   offlineCmdName = string.Empty;
                                   str1 = string.Empty;
                                   str = string.Empty;

                                   if (HiLo == (short)Constant.LOW)
                                   {
                                       offlineCmdName = "CH" + chIndex + "_LOW_ALARM"; 

                                       // The stored entry mirrors the parsed reply in the layout
                                       // read above: mode 0 is saved as DL with no limit, mode 1
                                       // as LO…MO and mode 2 as LO…LO, each ending in "21F".
                                       if(alarmMode == 0)
                                       {
                                           str1 = "40DLC" + chIndex + "21F";
                                       }
                                       else if(alarmMode == 1)
                                       {    
                                           str1 = "40LO" + rec.Substring(3, 7) + "C" + chIndex + "MO" + rec.Substring(12, 1) + "21F";
                                       }
                                       else
                                       {
                                           str1 = "40LO" + rec.Substring(3, 7) + "C" + chIndex + "LO" + rec.Substring(12, 1) + "21F";
                                       }  

                                       // j was reset to -1 before this call and is passed by ref,
                                       // so UpdateCmd locates the entry by name.
                                       str = io.UpdateCmd(ref j, offlineCmdName, str1);
                                   }
                                   else
                                   {
                                       offlineCmdName = "CH" + chIndex + "_HIGH_ALARM"; 
                                       if(alarmMode == 0)
                                       {
                                           str1 = "40DHC" + chIndex + "21F";
                                       }
                                       else if(alarmMode == 1)
                                       {    
                                           str1 = "40HI" + rec.Substring(3, 7) + "C" + chIndex + "MO" + rec.Substring(12, 1) + "21F";
                                       }
                                       else
                                       {
                                           str1 = "40HI" + rec.Substring(3, 7) + "C" + chIndex + "LO" + rec.Substring(12, 1) + "21F";
                                       }

                                       str = io.UpdateCmd(ref j, offlineCmdName, str1);
                                   }

                                   // The human-readable description is keyed by the same name as
                                   // the offline entry, so the two stay paired.
                                   str2 = string.Format("Alarm limit {0}, Alarm Mode {1}, DO Ch {2}",
                                                                  limit, UIdata[alarmMode], alarmDOCh);
                                   io.UpdateDescr(ref io, offlineCmdName, str2);
                                 }
                               k = 0;
                           }
                           else
                           {
                               // A live reply that is not in '!' form leaves the out parameters
                               // untouched.
                               k = (short)Constant.INVALID_CMD_FORMAT;
                           }
                       }
                     break;

                  // The three Modbus framings share one sequence; modErr keeps the first nonzero
                  // status across the four reads so later successes do not hide an earlier
                  // failure.
                  case (int)Constant.MODBUS_RTU:
                  case (int)Constant.MODBUS_ASC:
                  case (int)Constant.MODBUS_TCP:
                      
                      typeCode = 0;
                      address = 0;
                      // dataLen and address are both filled by GetModbus when the table knows the
                      // command name; otherwise each step sets its own fallback.
                      ushort dataLen = (short)CmdDebug.DataLen.BYTE;
                      short modErr = 0;

                      //AI alarm source enabled     
                      p.cmdType = (short)CmdDebug.CmdType.SET;
                      p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "AI_ALARM_ENABLE_STATUS";
                      string str3 = string.Empty;
 
                      // A false result means the name is not in the table, so the code logs it and
                      // sends a hand-built request. A true result goes through ModFun, which uses
                      // the table's dataLen and address.
                      if (!ModbusTable.GetModbus(io, p, ref dataLen, ref address))
                      {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        dataLen = (short)CmdDebug.DataLen.BYTE;
                        // Fallback base addresses differ for the Z2026/ZT-2026 IDs; here the
                        // channel is added to the low address byte when formatting rather than to
                        // address itself.
                        if(io.module.ID == "Z2026" || io.module.ID == "ZT-2026")
                        {
                            if(HiLo == (short)Constant.LOW)
                                address = 608;
                            else
                                address = 576;
                        }
                        else
                        {
                            if (HiLo == (short)Constant.LOW)
                                address = 328;
                            else
                                address = 320;
                        }
                          // Frame is address, dataLen, register high byte, register low byte,
                          // count 00 01. For net address 1, base 328 and channel 3 this gives 01,
                          // the dataLen byte, 01, 4B, 00, 01.
                          p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 01",
                                                      io.netAddress, dataLen,
                                                      address / 256, address % 256 + chIndex);
                          wdatas = Protocol.ModbusStrToByte(p.cmd);
                          rdatas = new byte[1024];
                          k = io.doModbusCmd(p, (short)wdatas.Length, wdatas, ref i, rdatas, ref responseTime);

                          if (k == 0)
                          {
                              // Byte 3 of the reply buffer is taken as the enable status; a failed
                              // read leaves typeCode at 0, which the next steps treat as disabled.
                              typeCode = (ushort)rdatas[3]; 
                              p.responseTime = responseTime;
                              p.rec = Protocol.ModbusByteToStr(rdatas, i); 
                              k = 0;
                          }
                          else
                          {
                              p.responseTime = responseTime;
                              p.rec = Protocol.ModbusByteToStr(rdatas, i);
                          }
                      }
                      else
                      {
                        rdatas = new byte[1];
                        // Reads one coil at the table address into rdatas[0].
                        k = ModFun.modReadCoils(io, ref p, dataLen, address, 1, 1, rdatas);
                        if (k == 0)
                        {
                              typeCode = (ushort)rdatas[0];
                              k = 0;
                        }
                    }

                      if (k != 0 && modErr == 0) modErr = k;
                      // typeCode is used as an index into Var.checksumStr, so only values that
                      // table covers can be described.
                      str2 = string.Format("{0}", Var.checksumStr[typeCode]);
                      io.UpdateDescr(ref io, p.cmdName, str2);

                      p.cmdType = (short)CmdDebug.CmdType.SET;
                      p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "AI_ALARM_MODE";
                      //alarm mode
                      if (!ModbusTable.GetModbus(io, p, ref dataLen, ref address))
                      {
                          Document.TLog(io.module.ID, p.cmdName + " not supported");
                          dataLen = (short)CmdDebug.DataLen.BYTE;
                          // When the enable status is 0, no mode read happens: alarmMode is forced
                          // to DISABLE and k keeps its value from the enable step.
                          if (typeCode == 0)
                              alarmMode = (short)Constant.DISABLE;
                          else
                          {
                              // Unlike the enable read, the channel is added to address here, so
                              // the formatted low byte already includes it.
                              if(io.module.ID == "Z2026" || io.module.ID == "ZT-2026")
                              {
                                  if(HiLo == (short)Constant.LOW)
                                      address = (ushort)(672 + chIndex);
                                  else
                                      address = (ushort)(640 + chIndex);
                              }
                              else
                              {
                                  if (HiLo == (short)Constant.LOW)
                                      address = (ushort)(344 + chIndex);
                                  else
                                      address = (ushort)(336 + chIndex);
                              }

                              p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 01",
                                                    io.netAddress, dataLen,
                                                    address / 256, address % 256);
                              wdatas = Protocol.ModbusStrToByte(p.cmd);
                              rdatas = new byte[1024];
                              k = io.doModbusCmd(p, (short)wdatas.Length, wdatas, ref i, rdatas, ref responseTime);

                              if (k == 0)
                              {
                                  // The device value is shifted up by one so that 0 becomes 1
                                  // (Momentary) and 1 becomes 2 (Latch), matching the UIdata
                                  // indices where 0 is Disable.
                                  alarmMode = (short)(rdatas[3]+1);
                                  p.responseTime = responseTime;
                                  p.rec = Protocol.ModbusByteToStr(rdatas, i); 
                                  k = 0;
                              }
                              else
                              {
                                  p.responseTime = responseTime;
                                  p.rec = Protocol.ModbusByteToStr(rdatas, i);
                              }
                          }
                      }
                      else
                      {
                          if (typeCode == 0)
                              alarmMode = (short)Constant.DISABLE;
                          else
                          {
                                rdatas = new byte[1];
                                k = ModFun.modReadCoils(io, ref p, dataLen, address, 1, 1, rdatas);
                                if (k == 0)
                                {
                                  alarmMode = (short)(rdatas[0]+1);
                                  k = 0;
                                }
                          }
                      }

                      if (k != 0 && modErr == 0) modErr = k;
                      // With the alarm disabled the description goes under a GET_-prefixed name
                      // with text NONE instead of a mode label.
                      if(typeCode == 0)
                      {
                        p.cmdName = "GET_" + Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "AI_ALARM_MODE";
                        str2 = string.Format("{0}", "NONE");
                      }
                      else
                      {
                        str2 = string.Format("{0}", UIdata[alarmMode]);
                      }

                      io.UpdateDescr(ref io, p.cmdName, str2);

                      p.cmdType = (short)CmdDebug.CmdType.SET;
                      p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
                      //alarm limit
                      if (!ModbusTable.GetModbus(io, p, ref dataLen, ref address))
                      {
                         Document.TLog(io.module.ID, p.cmdName + " not supported");
                         // The limit is a word register; fallback base addresses 608/576 or
                         // 232/224 plus the channel.
                         dataLen = (short)CmdDebug.DataLen.WORD;
                         if(io.module.ID == "Z2026" || io.module.ID == "ZT-2026")
                        {
                            if(HiLo == (short)Constant.LOW)
                                address = (ushort)(608 + chIndex);
                            else
                                address = (ushort)(576 + chIndex);
                        }
                        else
                        {
                            if (HiLo == (short)Constant.LOW)
                                address = (ushort)(232 + chIndex);
                            else
                                address = (ushort)(224 + chIndex);
                        }
                        p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 01",
                                                                               io.netAddress, dataLen,address / 256, address % 256);
                        wdatas = Protocol.ModbusStrToByte(p.cmd);
                        rdatas = new byte[1024];
                        k = io.doModbusCmd(p, (short)wdatas.Length, wdatas, ref i, rdatas, ref responseTime);

                        if (k == 0)
                        {
                            // Bytes 3 and 4 form a big-endian word cast to short, so the limit can
                            // be negative. For example, 0xFF and 0x9C give 65436, which becomes
                            // -100.
                            limit = (short)(rdatas[3] * 256 + rdatas[4]);
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rdatas, i); 
                            k = 0;
                        }
                        else
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rdatas, i);
                        }
                      }
                      else
                      {
                          rdatai = new ushort();
                          k = ModFun.modReadInt(io, ref p, dataLen, address, ref rdatai);
                          if (k == 0)
                          {
                                // The same signed reinterpretation as the hand-built path: a
                                // register value above 32767 becomes negative.
                                limit = (short)rdatai;
                          }
                      }

                        if (k != 0 && modErr == 0) modErr = k;
                        // limit is returned raw; only the description divides it by the
                        // engineering factor chosen by the channel's AI type code.
                        str2 = string.Format("{0}", limit/Var.gMEnginSize[io.useAITypeCode[chIndex]]);
                        io.UpdateDescr(ref io, p.cmdName, str2);


                      p.cmdType = (short)CmdDebug.CmdType.SET;
                      p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "AI_ALARM_DOCH";
                      //alarm Do Ch.
                      if (!ModbusTable.GetModbus(io, p, ref dataLen, ref address))
                      {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        dataLen = (short)CmdDebug.DataLen.WORD;
                        // The DO-channel fallback uses 328/320 plus the channel for every module
                        // ID, with no Z2026/ZT-2026 branch.
                        if (HiLo == (short)Constant.LOW)
                            address = (ushort)(328 + chIndex);
                        else
                            address = (ushort)(320 + chIndex);
                        p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 01",
                                                                               io.netAddress, dataLen,address / 256, address % 256);
                        wdatas = Protocol.ModbusStrToByte(p.cmd);
                        rdatas = new byte[1024];
                        k = io.doModbusCmd(p, (short)wdatas.Length, wdatas, ref i, rdatas, ref responseTime);

                        if (k == 0)
                        {
                            // Only the low byte of the returned word is used as the DO channel.
                            alarmDOCh = rdatas[4];
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rdatas, i); 
                            k = 0;
                        }
                        else
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rdatas, i);
                        }
                      }
                      else
                      {
                          rdatai = new ushort();
                          k = ModFun.modReadInt(io, ref p, dataLen, address, ref rdatai);
                          if (k == 0)
                          {
                                alarmDOCh = (short)rdatai;
                          }
                      }
                      // The last read's own error takes priority; if it succeeded, the first
                      // earlier failure stored in modErr becomes the result.
                      if (k == 0) k = modErr;
                      str2 = string.Format("{0}", alarmDOCh);
                      io.UpdateDescr(ref io, p.cmdName, str2);

                      //If device isn't updated yet, then update the device first and then get the result
                      if(!io.hasFinishFirstUpdate)
                      {
                          rdatas_fv = string.Empty;
                          p_debug = new CmdDebug("SET");
                          p_debug.needUpdateSetCmd = true;
                          // Before the first update finishes, the read values are written back
                          // through the set routine. Disabled is passed as "D", mode 1 as "M", and
                          // any other mode as "L".
                          if(typeCode == 0)
                          {
                              rdatas_fv = "D";
                          }
                          else
                          {
                              if(alarmMode == 1)
                                  rdatas_fv = "M";
                              else
                                  rdatas_fv = "L";
                          }
                          // p_debug is a separate SET record, so the write does not overwrite the
                          // command and reply data collected in p; needUpdateSetCmd is turned on
                          // only for this call.
                          SetMultiAI_ChAlarmSetting_HiLo(io, ref p_debug, HiLo, limit, chIndex, rdatas_fv, alarmDOCh, io.useAITypeCode[chIndex]);
                          p_debug.needUpdateSetCmd = false;
                      }
                     break;
             }
 
              // The Modbus path returns the first failure among its reads, or 0 when all
              // succeed.
              return k;
          }
    }
}
