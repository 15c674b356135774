/*
 * Reads and writes a module's digital I/O settings: DI and DO reverse flags, DI dimming mode, type
 * and ranges, toggle off-time, minimum dimming voltage, a host-OK command and PWM duty. Most
 * routines branch on io.useProtocol. DCON modules get ASCII strings through io.doDCONCmd. Modbus
 * modules get a register from ModbusTable.GetModbus that ModFun helpers then use, and a few
 * routines build raw frames by hand when the lookup fails. The CmdDebug p passes in cmdName and
 * cmdType and returns cmd, rec and responseTime. Getters publish their value with io.UpdateDescr
 * and, until io.hasFinishFirstUpdate is set, call the matching setter with a fresh CmdDebug whose
 * needUpdateSetCmd is true. The DI reverse routines share io.module.dioConfig, whose element 0
 * holds the DI reverse flag.
 */
using System;

namespace LANNOTRA
{
    public static partial class DIOProtocol
    {
        /// <summary>
        /// Packs dioConfig[0..7] into one flag byte and sends it as a DCON "~AAD" command. It
        /// stores the command in the offline list when one exists, sends it only when io.isOffline
        /// is false, and accepts only a reply beginning with '!'. SetDIReverseFlag calls it after
        /// writing the new flag into dioConfig[0].
        /// </summary>
        private static short SetDIOConfig(CIO io, ref CmdDebug p)
        {
            short ret = NoError;
            short len = 0;  //傳送命令長度
            short resplen = 0;  //接收命令長度
            short i = 0;
            short Flag = 0;
            string cmd = string.Empty;
            string response = string.Empty;

            // SetDIReverseFlag sets p.cmdType with this same rule before the call, so both places
            // must be changed together.
            if (io.module.dconMCU)
            {
                p.cmdType = CmdDebug.CT_SET;
            }
            else
            {
                p.cmdType = 1;
            }

            // Bit i of Flag comes from dioConfig[i] through addition, so each element is expected
            // to be 0 or 1; a 2 would carry into the next bit. For example, {1,0,1,0,0,0,0,0}
            // gives 1 + 4 = 5, and with netAddress 1 the command is "~01D05".
            for (i = 0; i < 8; i++)
            {
                Flag = (short)(Flag + (io.module.dioConfig[i] << i));
            }

            // Only PTM modules get a command. For any other type cmd stays empty, the offline
            // branch below is skipped because its length test fails, and p.cmd is empty.
            if (io.module.moduleType == CIO.PTM)
            {
                cmd = string.Format("~{0:X2}D{1:X2}", io.netAddress, Flag);

            }

            p.cmd = cmd;


            // The offline list is updated before any wire exchange. Its result code survives only
            // when io.isOffline is true, because an online send overwrites ret.
            if (io.hasOfflineCmdList && cmd.Length > 3 && !io.module.remote8K)
            {
                int index = -1;
                // Drops the first three characters, which are the leading character and the two
                // address digits, so "~01D05" is stored as "D05" and is independent of the
                // address.
                string sendDCONPtn = cmd.Substring(3, cmd.Length - 3);
                string cmdName = string.Empty;

                // A name containing "32BIT_DICNT" wins over "DI_REVERSE" because it is tested
                // second. If neither matches, SetCmd gets an empty name.
                if (p.cmdName.IndexOf("DI_REVERSE") >= 0)
                {
                    cmdName = "DI_REVERSE";
                }
                if (p.cmdName.IndexOf("32BIT_DICNT") >= 0)
                {
                    cmdName = "32BIT_DICNT";
                }
                // The first argument is the leading character's code written as two hex digits. A
                // negative index afterwards means the command was not placed in the list, and that
                // is reported as 15.
                io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(cmd[0])), cmdName, sendDCONPtn, ref response);
                if (index < 0)
                {
                    ret = 15;
                }
                else
                {
                    ret = NoError;
                }
            }


            // Offline, no exchange takes place, and the reply checked below is whatever SetCmd
            // left in response.
            if (!io.isOffline)
            {
                ret = io.doDCONCmd(p, ref len, p.cmd, ref response, ref resplen);
            }
                            

            if(ret == NoError)
			    {
				    p.responseTime = resplen;
				    p.rec = response;
                    // An empty reply, or one not starting with '!', turns a successful exchange
                    // into BadNullResponse.
                    if (response.Length == 0 || response[0] != '!')
                    {
                        ret = BadNullResponse;
                    }
			    }

            return ret;
        }

        /// <summary>
        /// Sets the DI reverse flag for DCON or Modbus modules. The new value is written into
        /// dioConfig[0] first, so the DCON path can pack it, and the old value is put back if the
        /// call fails.
        /// </summary>
        public static short SetDIReverseFlag(CIO io, ref CmdDebug p, short Flag)
        {
            short ret = NoError;
            short len = 0;  //傳送命令長度
            short resplen = 0;  //接收命令長度
            ushort index = 0;
            ushort reg = 0;
            short DIRflag = 0;

            p.cmdName = "DI_REVERSE";
            // Saves the old flag for the restore step at the end.
            DIRflag = io.module.dioConfig[0];
            io.module.dioConfig[0] = (byte)Flag;

            switch (io.useProtocol)
            {
                case CIO.UNKNOWN:
                case CIO.DCON:
                    // Non-PTM DCON modules send nothing and return NoError while keeping the new
                    // flag in dioConfig[0].
                    if (io.module.moduleType == CIO.PTM)
                    {
                        if (io.module.dconMCU)
                        {
                            p.cmdType = CmdDebug.CT_SET;
                        }
                        else
                        {
                            p.cmdType = 1;
                        }
                        ret = SetDIOConfig(io, ref p);
                    }
                    break;
                case CIO.MODBUSRTUCRC:
                case CIO.MODBUSRTU:
                case CIO.MODBUSASCII:
                    p.cmdType = CmdDebug.CT_SET;
                    // Also places the flag in slot 264 of io.rtuDO.
                    io.rtuDO[264] = (byte)Flag;
                    // If the register table has no entry, a frame is built by hand: a fixed coil
                    // frame for the listed module IDs, otherwise a function F70 frame.
                    if (!ModbusTable.GetModbus(io, ref p, ref index, ref reg))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        index = CIO.F05;
                        // For these IDs the frame carries the two fixed address bytes 01 15 and
                        // then the value bytes.
                        if (io.module.ID == "7088" || io.module.ID.IndexOf("2026") >= 0)
                        {
                            index = CIO.F05;
                            // Only a Flag of exactly 1 writes FF 00. Every other value, 2
                            // included, writes 00 00.
                            if (Flag == 1)
                            {
                                p.cmd = string.Format("{0:X2} {1:X2} 01 15 FF 00", io.netAddress, index);                            
                            }
                            else
                            {
                                p.cmd = string.Format("{0:X2} {1:X2} 01 15 00 00", io.netAddress, index);                               
                            }
                        }
                        else if (io.module.ID == "7024U" || io.module.ID == "7024UD" || io.module.ID == "LC103" || io.module.ID == "7026" || io.module.ID == "7002")
                        {
                            index = CIO.F05;
                            if (Flag == 1)
                            {
                                

                                p.cmd = string.Format("{0:X2} {1:X2} 01 08 FF 00", io.netAddress, index);
                            }
                            else
                            {
                               
                                p.cmd = string.Format("{0:X2} {1:X2} 01 08 00 00", io.netAddress, index);                               
                            }
                        }
                        else if(io.module.aiCh > 0)
                        {
                            // The {2} placeholder has no hex format, so Flag goes in as decimal
                            // text, for example "0" or "1".
                            p.cmd = string.Format("{0:X2} {1:X2} 2A {2}", io.netAddress, CIO.F70, Flag);
                        }
                        else
                        {
                            p.cmd = string.Format("{0:X2} {1:X2} 29 {2}", io.netAddress, CIO.F70, Flag);
                        }

                        byte[] cmdBytes = Protocol.ModbusStrToByte(p.cmd);
                        byte[] response = new byte[1024];
                        // After a successful exchange the same frame is sent a second time. That
                        // call's result is overwritten with NoError, so only the first call
                        // decides ret, while p.rec shows the second reply.
                        ret = io.doModbusCmd(p, (short)cmdBytes.Length, cmdBytes, ref len, response, ref resplen);
                        if (ret == NoError)
                        {
                            ret = io.doModbusCmd(p, (short)cmdBytes.Length, cmdBytes, ref len, response, ref resplen);
                            p.responseTime = resplen;
                            p.rec = string.Empty;
                            p.rec = Protocol.ModbusByteToStr(response, len);
                            ret = NoError;
                        }
                        else
                        {
                            p.responseTime = resplen;
                            p.rec = Protocol.ModbusByteToStr(response, len);
                        }
                    }
                    else if (index == CIO.F70)
                    {
                        // This branch chooses 2A when the module has analog inputs or outputs.
                        if (io.module.aiCh > 0 || io.module.aoCh > 0)
                        {
                            p.cmd = string.Format("{0:X2} {1:X2} 2A {2}", io.netAddress, CIO.F70, Flag);
                        }
                        else
                        {
                            p.cmd = string.Format("{0:X2} {1:X2} 29 {2}", io.netAddress, CIO.F70, Flag);
                        }
                        byte[] cmdBytes = Protocol.ModbusStrToByte(p.cmd);
                        byte[] response = new byte[1024];
                        ret = io.doModbusCmd(p, (short)cmdBytes.Length, cmdBytes, ref len, response, ref resplen);
                        if (ret == NoError)
                        {
                            ret = io.doModbusCmd(p, (short)cmdBytes.Length, cmdBytes, ref len, response, ref resplen);
                            p.responseTime = resplen;
                            p.rec = string.Empty;
                            p.rec = Protocol.ModbusByteToStr(response, len);
                            ret = NoError;
                        }
                        else
                        {
                            p.responseTime = resplen;
                            p.rec = Protocol.ModbusByteToStr(response, len);
                        }
                    }
                    else
                    {
                        // The table gives an ordinary coil. It is written twice with the same
                        // value, and ret comes from the second write.
                        if (Flag == 1)
                        {
                            ret = ModFun.modWriteSingleCoil(io, ref p, reg, true);
                            ret = ModFun.modWriteSingleCoil(io, ref p, reg, true);
                            
                        }
                        else
                        {
                            ret = ModFun.modWriteSingleCoil(io, ref p, reg, false);
                            ret = ModFun.modWriteSingleCoil(io, ref p, reg, false);
                           
                        }
                    }
                    break;
                default:
                    // Any other protocol is rejected, which also triggers the restore of
                    // dioConfig[0] below.
                    ret = BadNotSupported;
                    break;
            }

            // Puts back the old flag on failure, so dioConfig[0] only keeps the new value after a
            // successful set.
            if (ret != NoError)
            {
                io.module.dioConfig[0] = (byte)DIRflag;
            }
            return ret;
        }

        //-----------------------------------------------------------------
        // Function: GetDIOConfig 
        //			取得DI/DO反轉設定之函式
        // Input   : CIO io    : CIO物件
        //		     CmdDebug p: CmdDebug物件
        // Output  : Flag為回傳值，
        //           0:無反轉；1:反轉
        // Reurtn  : 成功執行回傳 NoError; 
        //	         否則回傳 錯誤代碼 
        //-----------------------------------------------------------------
        public static short GetDIOConfig(CIO io, ref CmdDebug p, ref short Flag)
        {

            short ret = NoError;
            short len = 0;  //傳送命令長度
            short resplen = 0;  //接收命令長度
            int index = -1;
            string name = string.Empty;
            // Labels indexed by dioConfig[0], which must therefore be 0 or 1.
            string[] DIORName = new string[2] { "None", "Reversesd"};
            string sendDCONPtn = string.Empty;
            string cmdName = string.Empty;

            p.cmdType = CmdDebug.CT_GET;


            // Only DCON-family protocols, whose constants lie below MODBUSRTUCRC, are handled. For
            // Modbus the method sends nothing, leaves Flag unchanged and returns NoError.
            if (io.useProtocol < CIO.MODBUSRTUCRC)
            {

                // Despite the names, response holds the outgoing command and cmdName1 receives the
                // reply, whether it comes from the module or is rebuilt from the offline list.
                string response = string.Empty;
                string cmdName1 = string.Empty;

                // Non-PTM modules get an empty command.
                if (io.module.moduleType == CIO.PTM)
                {
                    response = string.Format("~{0:X2}D", io.netAddress);
                }

                p.cmd = response;


                // With an offline list, a reply is first rebuilt from the stored pattern so that
                // an offline module still yields a value.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    index = -1;
                    if (p.cmdName.IndexOf("DI_REVERSE") >= 0)
                    {
                        cmdName = "DI_REVERSE";
                    }
                    if (p.cmdName.IndexOf("32BIT_DICNT") >= 0)
                    {
                        cmdName = "32BIT_DICNT";
                    }
                    // An empty pattern or a negative index means nothing is stored under that
                    // name, and ret becomes 15.
                    sendDCONPtn = io.GetCmd(cmdName, ref index);
                    if (sendDCONPtn == string.Empty || index < 0)
                    {
                        ret = 15;
                    }
                    else
                    {
                        // The first character of the rebuilt reply is taken from the two hex
                        // digits just before the pattern's last character, read as a character
                        // code. Characters 3 and 4 become the data. This matches the layout
                        // written at the UpdateCmd step below, which keeps the data at positions 3
                        // and 4.
                        string prefix = Convert.ToChar(Convert.ToByte(sendDCONPtn.Substring(sendDCONPtn.Length - 3, 2), 16)).ToString();
                        string postfix = sendDCONPtn.Substring(3, 2);
                        cmdName1 = string.Format("{0}{1:X2}{2}", prefix, io.netAddress, postfix);
                        ret = NoError;
                    }
                }


                // Online, the real reply replaces the rebuilt one and ret is replaced by the
                // exchange result.
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref len, p.cmd, ref cmdName1, ref resplen);
                }

                if (ret == NoError)
                {
                    p.responseTime = resplen;
                    p.rec = cmdName1;
                    // Characters 3 and 4 of a '!' reply are read as hex. For example, a reply
                    // "!0105" gives Flag 5.
                    if (cmdName1.Length > 0 && cmdName1[0] == '!')
                    {
                        Flag = (short)Convert.ToInt16(cmdName1.Substring(3, 2), 16);
                        // Fills dioConfig from the low 8 bits of Flag through Protocol.toBinary.
                        // SetDIOConfig packs the same eight elements back, one per bit.
                        Protocol.toBinary((ushort)Flag, 8, io.module.dioConfig);

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            index = -1;
                            sendDCONPtn = io.GetCmd("DI_REVERSE", ref index);
                            // Stores the reply data between a fixed prefix and suffix, so the
                            // pattern keeps the data at positions 3 and 4 for the rebuild step
                            // above.
                            string _postfix = cmdName1.Substring(3, cmdName1.Length - 3);
                            sendDCONPtn = string.Format("{0}{1}{2}", "7ED", _postfix, "21F");

                            io.UpdateCmd(ref index, "DI_REVERSE", sendDCONPtn);
                            // Publishes the label for the reverse bit held in dioConfig[0].
                            name = DIORName[io.module.dioConfig[0]];
                            io.UpdateDescr(ref io, "DI_REVERSE", name);
                        }
                        ret = NoError;
                    }
                    else
                    {
                        ret = BadNullResponse;
                    }
                }
                
            }
            
            return ret;
        }

        /// <summary>
        /// Writes the DI dimming on/off coil. PTM DCON modules get BadNotSupported. Non-PTM DCON
        /// modules, protocols without a case and a missing table entry all return NoError with
        /// nothing sent, the last after a log line.
        /// </summary>
        public static short Set_DI_Dimming(CIO io, ref CmdDebug p, short dimCh)
        {
            short ret = NoError;
            p.cmdName = "DI_DIMMING";
            p.cmdType = CmdDebug.CT_SET;

            switch (io.useProtocol)
            {
                case CIO.UNKNOWN:
                case CIO.DCON:
                    if (io.module.moduleType == CIO.PTM)
                    {
                        ret = BadNotSupported;
                    }
                    break;
                case CIO.MODBUSRTUCRC:
                case CIO.MODBUSRTU:
                case CIO.MODBUSASCII:
                    ushort index = 0;
                    ushort reg = 0;
                    if (!ModbusTable.GetModbus(io, ref p, ref index, ref reg))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        // Only 0 turns the coil off; any other channel value turns it on.
                        if (dimCh == 0) //OFF
                        {
                            ret = ModFun.modWriteSingleCoil(io, ref p, reg, false);
                        }
                        else
                        {
                            ret = ModFun.modWriteSingleCoil(io, ref p, reg, true);
                        }
                    }                    
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Reads the DI dimming coil, publishes it and, on the first update pass, pushes the value
        /// back through Set_DI_Dimming.
        /// </summary>
        public static short Get_DI_Dimming(CIO io, ref CmdDebug p, ref short dimCh)
        {
            short ret = NoError;
            p.cmdName = "DI_DIMMING";
            p.cmdType = CmdDebug.CT_GET;
            string name = String.Empty;

            switch (io.useProtocol)
            {
                
                case CIO.UNKNOWN:
                case CIO.DCON:
                    if (io.module.moduleType == CIO.PTM)
                    {
                        ret = BadNotSupported;
                    }
                    break;
                case CIO.MODBUSRTUCRC:
                case CIO.MODBUSRTU:
                case CIO.MODBUSASCII:
                    ushort index = 0;
                    ushort reg = 0;
                    if (!ModbusTable.GetModbus(io, ref p, ref index, ref reg))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        byte [] responseBuf = new byte [1];
                        short resplen = 1;
                        // Reads one coil into a one-byte buffer.
                        ret = ModFun.modReadCoils(io, ref p, index, reg, resplen, 1, responseBuf);
                        if (ret == NoError)
                        {
                            dimCh = responseBuf[0];
                        }
                        // This runs even when the read fails, so the caller's incoming dimCh is
                        // then published and pushed to the setter.
                        name = dimCh.ToString();
                        io.UpdateDescr(ref io, p.cmdName, name);

                        // The setter gets its own CmdDebug, so p keeps this read's command and
                        // reply.
                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug pp = new CmdDebug("SET");
                            pp.needUpdateSetCmd = true;
                            Set_DI_Dimming(io, ref pp, dimCh);
                            pp.needUpdateSetCmd = false;
                        }
                                              
                    }
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Writes the DI dimming type coil: 0 clears it and any other value sets it. Unsupported
        /// cases return as in Set_DI_Dimming.
        /// </summary>
        public static short Set_DI_Dimming_Type(CIO io, ref CmdDebug p, short type)
        {
            short ret = NoError;
            p.cmdName = "DI_DIMMING_TYPE";
            p.cmdType = CmdDebug.CT_SET;

            switch (io.useProtocol)
            {
                case CIO.UNKNOWN:
                case CIO.DCON:
                    if (io.module.moduleType == CIO.PTM)
                    {
                        ret = BadNotSupported;
                    }
                    break;
                case CIO.MODBUSRTUCRC:
                case CIO.MODBUSRTU:
                case CIO.MODBUSASCII:
                    ushort index = 0;
                    ushort reg = 0;
                    if (!ModbusTable.GetModbus(io, ref p, ref index, ref reg))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        if (type == 0) //DI
                        {
                            ret = ModFun.modWriteSingleCoil(io, ref p, reg, false);                       

                        }
                        else           //PWM
                        {
                            ret = ModFun.modWriteSingleCoil(io, ref p, reg, true);    
                        }
                        
                    }
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Reads the dimming type coil. Unlike Get_DI_Dimming, it publishes the value and calls the
        /// setter only after a successful read.
        /// </summary>
        public static short Get_DI_Dimming_type(CIO io, ref CmdDebug p, ref short type)
        {
            short ret = NoError;
            p.cmdName = "DI_DIMMING_TYPE";
            p.cmdType = CmdDebug.CT_GET;
            string name = string.Empty;

            switch (io.useProtocol)
            {
                case CIO.UNKNOWN:
                case CIO.DCON:
                    if (io.module.moduleType == CIO.PTM)
                    {
                        ret = BadNotSupported;
                    }
                    break;
                case CIO.MODBUSRTUCRC:
                case CIO.MODBUSRTU:
                case CIO.MODBUSASCII:
                    ushort index = 0;
                    ushort reg = 0;
                    if (!ModbusTable.GetModbus(io, ref p, ref index, ref reg))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        byte[] responseBuf = new byte[1];
                        short resplen = 1;
                        ret = ModFun.modReadCoils(io, ref p, index, reg, resplen, 1, responseBuf);
                        if (ret == NoError)
                        {
                            type = responseBuf[0];
                            name = type.ToString();
                            io.UpdateDescr(ref io, p.cmdName, name);
                            if (!io.hasFinishFirstUpdate)
                            {
                                CmdDebug pp = new CmdDebug("SET");
                                pp.needUpdateSetCmd = true;
                                Set_DI_Dimming_Type(io, ref pp, type);
                                pp.needUpdateSetCmd = false;
                            }
                        }              
                        
                    }
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Writes the rising- or falling-edge dimming range for DI channel 1 or 2. edge 0 selects
        /// falling and any other value selects rising. For a dimCh other than 1 or 2, p.cmdName is
        /// left as the caller set it, and the table lookup uses that name.
        /// </summary>
        public static short Set_DI_Dimming_Range(CIO io, ref CmdDebug p, short dimCh, short edge, short range)
        {
            short ret = NoError;

            if (dimCh == 1)
            {
                if (edge == 0)
                {
                    p.cmdName = "DI1_FALLING_DIMMING_RANGE";
                }
                else
                {
                    p.cmdName = "DI1_RISING_DIMMING_RANGE";
                }
            }
            else if (dimCh == 2)
            {
                if (edge == 0)
                {
                    p.cmdName = "DI2_FALLING_DIMMING_RANGE";
                }
                else
                {
                    p.cmdName = "DI2_RISING_DIMMING_RANGE";
                }
            }
            p.cmdType = CmdDebug.CT_SET;

            switch (io.useProtocol)
            {
                case CIO.UNKNOWN:
                case CIO.DCON:
                    if (io.module.moduleType == CIO.PTM)
                    {
                        ret = BadNotSupported;
                    }
                    break;
                case CIO.MODBUSRTUCRC:
                case CIO.MODBUSRTU:
                case CIO.MODBUSASCII:
                    ushort index = 0;
                    ushort reg = 0;
                    if (!ModbusTable.GetModbus(io, ref p, ref index, ref reg))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        // Only the low byte is written. For example, a range of 300 (0x12C)
                        // becomes 0x2C, which is 44.
                        ret = ModFun.modWriteInt(io, ref p, reg, (short)(range & 0xff));

                    }
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Reads the edge dimming range chosen by dimCh and edge, using the same naming as
        /// Set_DI_Dimming_Range, then publishes it and pushes it back on the first update pass.
        /// </summary>
        public static short Get_DI_Dimming_Range(CIO io, ref CmdDebug p, short dimCh, short edge, ref short range)
        {
            short ret = NoError;
            string name = string.Empty;

            if (dimCh == 1)
            {
                if (edge == 0)
                {
                    p.cmdName = "DI1_FALLING_DIMMING_RANGE";
                }
                else
                {
                    p.cmdName = "DI1_RISING_DIMMING_RANGE";
                }
            }
            else if (dimCh == 2)
            {
                if (edge == 0)
                {
                    p.cmdName = "DI2_FALLING_DIMMING_RANGE";
                }
                else
                {
                    p.cmdName = "DI2_RISING_DIMMING_RANGE";
                }
            }
            p.cmdType = CmdDebug.CT_GET;

            switch (io.useProtocol)
            {
                case CIO.UNKNOWN:
                case CIO.DCON:
                    if (io.module.moduleType == CIO.PTM)
                    {
                        ret = BadNotSupported;
                    }
                    break;
                case CIO.MODBUSRTUCRC:
                case CIO.MODBUSRTU:
                case CIO.MODBUSASCII:
                    ushort index = 0;
                    ushort reg = 0;
                    if (!ModbusTable.GetModbus(io, ref p, ref index, ref reg))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        ushort data = 0;
                        // Reads a single register using function F03.
                        ret = ModFun.modReadInt(io, ref p, CIO.F03, reg, ref data);
                        // The unsigned register is cast to short, so values above 32767 come out
                        // negative. The assignment and the publish step run whatever modReadInt
                        // returned.
                        range = (short)data;
                        name = range.ToString();
                        io.UpdateDescr(ref io, p.cmdName, name);

                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug pp = new CmdDebug("SET");
                            pp.needUpdateSetCmd = true;
                            Set_DI_Dimming_Range(io, ref pp, dimCh, edge, range);
                            pp.needUpdateSetCmd = false;
                        }
                    }
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Writes the toggle off-time as one full 16-bit register. Unsupported cases return as in
        /// the dimming setters.
        /// </summary>
        public static short Set_DI_Toggle_offtime_turnoff(CIO io, ref CmdDebug p, short offtime)
        {
            short ret = NoError;
            p.cmdName = "DI_TOGGLE_OFFTIME_TURNOFF";
            p.cmdType = CmdDebug.CT_SET;

            switch (io.useProtocol)
            {
                case CIO.UNKNOWN:
                case CIO.DCON:
                    if (io.module.moduleType == CIO.PTM)
                    {
                        ret = BadNotSupported;
                    }
                    break;
                case CIO.MODBUSRTUCRC:
                case CIO.MODBUSRTU:
                case CIO.MODBUSASCII:
                    ushort index = 0;
                    ushort reg = 0;
                    if (!ModbusTable.GetModbus(io, ref p, ref index, ref reg))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        ret = ModFun.modWriteInt(io, ref p, reg, offtime);

                    }
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Reads the toggle off-time register, publishes it and pushes it back through the setter
        /// on the first update pass.
        /// </summary>
        public static short Get_DI_Toggle_offtime_turnoff(CIO io, ref CmdDebug p, ref short offtime)
        {
            short ret = NoError;
            p.cmdName = "DI_TOGGLE_OFFTIME_TURNOFF";
            string name = string.Empty;
            p.cmdType = CmdDebug.CT_GET;

            switch (io.useProtocol)
            {
                case CIO.UNKNOWN:
                case CIO.DCON:
                    if (io.module.moduleType == CIO.PTM)
                    {
                        ret = BadNotSupported;
                    }
                    break;
                case CIO.MODBUSRTUCRC:
                case CIO.MODBUSRTU:
                case CIO.MODBUSASCII:
                    ushort index = 0;
                    ushort reg = 0;
                    if (!ModbusTable.GetModbus(io, ref p, ref index, ref reg))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        ushort data = 0;
                        ret = ModFun.modReadInt(io, ref p, CIO.F03, reg, ref data);
                        // This assignment and the publish step run even when the read failed.
                        offtime = (short)data;
                        name = offtime.ToString();
                        io.UpdateDescr(ref io, p.cmdName, name);

                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug pp = new CmdDebug("SET");
                            pp.needUpdateSetCmd = true;
                            Set_DI_Toggle_offtime_turnoff(io, ref pp, offtime);
                            pp.needUpdateSetCmd = false;
                        }
                    }
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Writes the minimum dimming voltage as one 16-bit register, using the same structure as
        /// the off-time setter.
        /// </summary>
        public static short Set_Dimming_MiniVoltage(CIO io, ref CmdDebug p, short voltage)
        {
            short ret = NoError;
            p.cmdName = "MINI_VOLTAGE";
            p.cmdType = CmdDebug.CT_SET;

            switch (io.useProtocol)
            {
                case CIO.UNKNOWN:
                case CIO.DCON:
                    if (io.module.moduleType == CIO.PTM)
                    {
                        ret = BadNotSupported;
                    }
                    break;
                case CIO.MODBUSRTUCRC:
                case CIO.MODBUSRTU:
                case CIO.MODBUSASCII:
                    ushort index = 0;
                    ushort reg = 0;
                    if (!ModbusTable.GetModbus(io, ref p, ref index, ref reg))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        ret = ModFun.modWriteInt(io, ref p, reg, voltage);

                    }
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Reads the minimum dimming voltage register and follows the same publish and first-update
        /// steps as the other register getters.
        /// </summary>
        public static short Get_Dimming_MiniVoltage(CIO io, ref CmdDebug p, ref short voltage)
        {
            short ret = NoError;
            p.cmdName = "MINI_VOLTAGE";
            string name = string.Empty;
            p.cmdType = CmdDebug.CT_GET;

            switch (io.useProtocol)
            {
                case CIO.UNKNOWN:
                case CIO.DCON:
                    if (io.module.moduleType == CIO.PTM)
                    {
                        ret = BadNotSupported;
                    }
                    break;
                case CIO.MODBUSRTUCRC:
                case CIO.MODBUSRTU:
                case CIO.MODBUSASCII:
                    ushort index = 0;
                    ushort reg = 0;
                    if (!ModbusTable.GetModbus(io, ref p, ref index, ref reg))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        ushort data = 0;
                        ret = ModFun.modReadInt(io, ref p, CIO.F03, reg, ref data);
                        voltage = (short)data;
                        // The published text gets a "V" suffix, so a register value of 3 shows as
                        // "3V".
                        name = voltage.ToString() + "V";
                        io.UpdateDescr(ref io, p.cmdName, name);

                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug pp = new CmdDebug("SET");
                            pp.needUpdateSetCmd = true;
                            Set_Dimming_MiniVoltage(io, ref pp, voltage);
                            pp.needUpdateSetCmd = false;
                        }
                    }
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Reads the DI reverse flag, publishes its label, and on the first update pass writes it
        /// back through SetDIReverseFlag. DCON modules go through GetDIOConfig. Modbus modules use
        /// a table-driven coil read, an F70 frame, or a hand-built fallback frame.
        /// </summary>
        public static short GetDIReverseFlag(CIO io, ref CmdDebug p, ref short DIFlag)
        {
            short ret = NoError;
            short len = 0;  //傳送命令長度
            short resplen = 0;  //接收命令長度
            ushort index1 = 0;
            ushort reg = 0;
            string DIRname = string.Empty;
            string[] DIRValue = new string[2] { "None", "Reversesd" };

            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "DI_REVERSE";

            if (io.useProtocol < CIO.MODBUSRTUCRC)
            {
                // ret is also passed as the Flag argument, but the return code is assigned after
                // the call and replaces the parsed flag. The flag is therefore taken from
                // dioConfig[0], which still holds the cached value if the read failed.
                ret = GetDIOConfig(io, ref p, ref ret);
                DIFlag = io.module.dioConfig[0];
                // DIFlag indexes a two-entry array, so dioConfig[0] must be 0 or 1 here.
                DIRname = DIRValue[DIFlag];
                io.UpdateDescr(ref io, p.cmdName, DIRname);

                if (!io.hasFinishFirstUpdate)
                {
                    CmdDebug pp = new CmdDebug("SET");
                    pp.needUpdateSetCmd = true;
                    SetDIReverseFlag(io, ref pp, DIFlag);
                    pp.needUpdateSetCmd = false;
                }
                
            }
            else if (io.useProtocol >= CIO.MODBUSRTUCRC)
            {
                // Without a table entry, index1 is set to 1 and printed as the function byte of
                // the fallback frame.
                if (!ModbusTable.GetModbus(io, ref p, ref index1, ref reg))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    index1 = 1;
                    if (io.module.ID == "7088" || io.module.ID.IndexOf("2026") >= 0)
                    {
                        index1 = 1;
                        // For these IDs the read uses the same 01 15 address bytes that
                        // SetDIReverseFlag writes, followed by 00 01.
                        p.cmd = string.Format("{0:X2} {1:X2} 01 15 00 01", io.netAddress, index1);
                    }
                    else if (io.module.ID == "7024U" || io.module.ID == "7024UD" || io.module.ID == "LC103" || io.module.ID == "7026" || io.module.ID == "7002")
                    {
                        index1 = 1;
                        p.cmd = string.Format("{0:X2} {1:X2} 01 08 00 01", io.netAddress, index1);
                    }
                    else if (io.module.aiCh > 0 || io.module.aoCh > 0 )
                    {
                        // This read uses 29 for modules with analog channels and 2A otherwise, the
                        // reverse of the setter's choice.
                        p.cmd = string.Format("{0:X2} {1:X2} 29", io.netAddress, CIO.F70);
                    }
                    else
                    {
                        p.cmd = string.Format("{0:X2} {1:X2} 2A", io.netAddress, CIO.F70);
                    }

                    byte[] cmdBytes = Protocol.ModbusStrToByte(p.cmd);
                    byte[] response = new byte[1024];

                    //Transmit the command
                    ret = io.doModbusCmd(p, (short)cmdBytes.Length, cmdBytes, ref len, response,
                                        ref resplen);
                    if (ret == NoError)
                    {
                        // In a Modbus reply, byte 3 is the first data byte after address, function
                        // and byte count. Only bit 0 of it is kept.
                        DIFlag = (short)((int)response[3] & 0x1);
                        p.responseTime = resplen;
                        p.rec = string.Empty;
                        p.rec = Protocol.ModbusByteToStr(response, len);
                        ret = NoError;
                    }
                    else
                    {
                        p.responseTime = resplen;
                        p.rec = Protocol.ModbusByteToStr(response, len);
                    }
                }
                else if (index1 == CIO.F70)
                {
                    // The same sub-byte choice as the fallback branch above, and the data bit is
                    // taken from response[3] in the same way.
                    if (io.module.aiCh > 0 || io.module.aoCh > 0)
                    {
                        p.cmd = string.Format("{0:X2} {1:X2} 29", io.netAddress, CIO.F70);
                    }
                    else
                    {
                        p.cmd = string.Format("{0:X2} {1:X2} 2A", io.netAddress, CIO.F70);
                    }
                    byte[] cmdBytes = Protocol.ModbusStrToByte(p.cmd);
                    byte[] response = new byte[1024];

                    //Transmit the command
                    ret = io.doModbusCmd(p, (short)cmdBytes.Length, cmdBytes, ref len, response,
                                        ref resplen);
                    if (ret == NoError)
                    {
                        DIFlag = (short)((int)response[3] & 0x1);
                        p.responseTime = resplen;
                        p.rec = string.Empty;
                        p.rec = Protocol.ModbusByteToStr(response, len);
                        ret = NoError;
                    }
                    else
                    {
                        p.responseTime = resplen;
                        p.rec = Protocol.ModbusByteToStr(response, len);
                    }
                }
                else
                {
                    // A table register is read as a single coil.
                    byte[] responseBuf = new byte[1];
                    short resplen1 = 1;
                    ret = ModFun.modReadCoils(io, ref p, index1, reg, resplen1, 1, responseBuf);
                    if (ret == NoError)
                    {
                        DIFlag = responseBuf[0];
                    }
                }

                // On a failed read DIFlag keeps the caller's value, which is still used as the
                // label index and so must be 0 or 1.
                DIRname = DIRValue[DIFlag];
                io.UpdateDescr(ref io, p.cmdName, DIRname);
                if (ret == NoError)
                {
                    // The cached flag changes only after a successful read, while the setter below
                    // still receives DIFlag in either case.
                    io.module.dioConfig[0] = (byte)DIFlag;
                }
                // On the first update pass, SetDIReverseFlag writes the value it was given into
                // dioConfig[0] and keeps it unless the write fails.
                if (!io.hasFinishFirstUpdate )
                {
                    CmdDebug pp = new CmdDebug("SET");
                    pp.needUpdateSetCmd = true;
                    SetDIReverseFlag(io, ref pp, DIFlag);
                    pp.needUpdateSetCmd = false;
                }
               
            }
            return ret;
        }

        /// <summary>
        /// Writes the DO reverse coil for Modbus modules only. PTM DCON modules return
        /// BadNotSupported at once. Non-PTM DCON modules and a missing table entry return NoError
        /// with nothing sent, and this setter writes no log line.
        /// </summary>
        public static short SetDOReverseFlag(CIO io, ref CmdDebug p, short Flag)
        {
           short ret = NoError;
           p.cmdName = "DO_REVERSE";

            switch (io.useProtocol)
            {
                case CIO.UNKNOWN:
                case CIO.DCON:
                    if( io.module.moduleType == CIO.PTM)
                        return BadNotSupported;
                    break;
                case CIO.MODBUSRTUCRC:
                case CIO.MODBUSRTU:
                case CIO.MODBUSASCII:
                    p.cmdType = CmdDebug.CT_SET;
                    ushort index = 0;
                    ushort reg = 0;
                    // Flag 1 sets the coil and any other value clears it.
                    if( ModbusTable.GetModbus(io, ref p, ref index, ref reg) ) 
                    {
                        if (Flag == 1)
                        {
                            ret = ModFun.modWriteSingleCoil(io, ref p, reg, true);   
                        }
                        else
                        {
                            ret = ModFun.modWriteSingleCoil(io, ref p, reg, false);
                        }    
                    }
                    break;
                default:
                    ret = BadNotSupported;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Reads the DO reverse coil and publishes its label. DCON-family protocols return before
        /// anything is sent, and any protocol at or above MODBUSRTUCRC takes the coil path.
        /// </summary>
        public static short GetDOReverseFlag(CIO io, ref CmdDebug p, ref short DOFlag)
        {
            short ret = NoError;
            p.cmdType = CmdDebug.CT_GET;
            string DORName = String.Empty;
            string[] DORValue = new string[2] { "None", "Reversesd" };
            p.cmdName = "DO_REVERSE";

            if (io.useProtocol < CIO.MODBUSRTUCRC)
            {
                return BadNotSupported;
            }

            ushort index = 0;
            ushort reg = 0;
            if (!ModbusTable.GetModbus(io, ref p, ref index, ref reg))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
            }
            else
            {
                byte[] responseBuf = new byte[1];
                short resplen = 1;
                ret = ModFun.modReadCoils(io, ref p, index, reg, resplen, 1, responseBuf);
                if (ret == NoError)
                {
                    DOFlag = responseBuf[0];
                }
            }
            // If the lookup or the read fails, DOFlag keeps the caller's value and is still used
            // as the index, so it must be 0 or 1.
            DORName = DORValue[DOFlag];
            io.UpdateDescr(ref io, p.cmdName, DORName);
            // On the first update pass the value is written back through SetDOReverseFlag even
            // when the read failed.
            if (!io.hasFinishFirstUpdate)
            {
                CmdDebug pp = new CmdDebug("SET");
                pp.needUpdateSetCmd = true;
                SetDOReverseFlag(io, ref pp, DOFlag);
                pp.needUpdateSetCmd = false;
            }

            return ret;
        }

        /// <summary>
        /// Sends a host-OK command for DCON modules, or reads the module name into p.rec for Modbus
        /// modules.
        /// </summary>
        public static short HostOK(CIO io, ref CmdDebug p)
        {
            short ret = NoError;
            short len = 0;  //傳送命令長度
            short resplen = 0;  //接收命令長度

            p.cmdType = CmdDebug.CT_INIT;
			p.cmdName = "HOST_OK";

            if (io.useProtocol < CIO.MODBUSRTUCRC)
            {
                string cmd = string.Empty;
                string response = string.Empty;
                // A fixed command that carries no module address.
                cmd = "~**";
                p.cmd = cmd;
               
                // Sets delayTime on io before the send. The value stays on io for later commands.
                io.delayTime = 20;
                ret = io.doDCONCmd(p, ref len, cmd, ref response, ref resplen);
                
            }
            else
            {
                // Only this branch fills p.rec. The DCON branch leaves p.rec untouched and
                // discards the reply it receives.
                ret = Protocol.GetModuleName(io, ref p.rec);
            }
			   					
            return ret;
        }

        /// <summary>
        /// Returns how many bytes hold bitCnt bits. For example, 3 gives 1, 7 gives 0 + 1 = 1, 12
        /// gives 2, 16 gives 2 and 0 gives 0.
        /// </summary>
        public static short toByte(short bitCnt)
        {
		    // 小於7位以下者以1 byte計算，其餘大於7位者則依下列邏輯計算
		    // 大於7位者，因無法被8整除者，需加1才可保存其值，可整除者則剛好
		    if( bitCnt < 7 && bitCnt > 0)
			    return 1;

		    // Rounds up for any partial byte, so 9 bits need 2 bytes.
		    if( bitCnt % 8 != 0)
			    return (short)(bitCnt/8 + 1);
		    else
			    return (short)(bitCnt/8);	
        }

        /// <summary>
        /// Sets one PWM channel's duty. DCON modules get a "$" text command, which is stored in the
        /// offline list when one exists and sent only when online. Modbus modules get duty times 10
        /// written as one register, from the table or from a hand-built F06 frame.
        /// </summary>
        public static short SetPWMDuty(CIO io, ref CmdDebug p, short chIndex, float duty)
        {
            short ret = NoError;
            short len = 0;  //傳送命令長度
            short resplen = 0;  //接收命令長度

            p.cmdType = CmdDebug.CT_SET;
            // The offline list name below is built separately, as "CH" plus the decimal chIndex,
            // so the two names are formed differently.
            p.cmdName = Var.CHStr(chIndex) + "PWM_DUTY";

            switch (io.useProtocol)
            {
                case CIO.UNKNOWN:
                case CIO.DCON:
                    {
                        string cmd = string.Empty;
                        string response = string.Empty;
                        if (io.module.moduleType == CIO.PTM)
                        {
                            // With more than 16 PWM channels the channel goes in as two hex
                            // digits; otherwise one digit, which covers 0 to F.
                            if (io.module.pwmCh > 16)
                            {
                                cmd = string.Format("${0:X2}C{1:X2}D{2}", io.netAddress, chIndex, Utility.Float2Str(duty, 2, 1));
                            }
                            else
                            {
                                cmd = string.Format("${0:X2}C{1:X1}D{2}", io.netAddress, chIndex, Utility.Float2Str(duty, 2, 1));
                            }
                        }
                        else
                        {
                            // Non-PTM modules also carry io.slotLocate, written as one hex digit
                            // before the channel.
                            cmd = string.Format("${0:X2}S{1:X1}C{2:X1}D{3}", io.netAddress, io.slotLocate, chIndex, Utility.Float2Str(duty, 2, 1));
                        }
                        p.cmd = cmd;


                        // As in SetDIOConfig, the stored pattern drops the first three characters,
                        // and a negative index gives result 15 when offline.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int index = -1;
                            string sendDCONPtn = cmd.Substring(3, cmd.Length - 3);
                            string cmdName = string.Empty;
                            cmdName = string.Format("CH{0}_PWM_DUTY", chIndex);

                            io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(cmd[0])), cmdName, sendDCONPtn, ref response);
                            if (index < 0)
                            {
                                ret = 15;
                            }
                            else
                            {
                                ret = NoError;
                            }
                        }

                        // An online send replaces any offline result code, and the reply must
                        // start with '!'.
                        if (!io.isOffline)
                        {
                            ret = io.doDCONCmd(p, ref len, p.cmd, ref response, ref resplen);
                        }
                                           

                        if (ret == NoError)
                        {
                            p.responseTime = resplen;
                            p.rec = response;
                            if (response[0] != '!')
                            {
                                ret = BadNullResponse;
                            }
                        }
                        break;
                    }
                case CIO.MODBUSRTUCRC:
                case CIO.MODBUSRTU:
                case CIO.MODBUSASCII:
                    {
                        ushort index = 0;
                        ushort reg = 0;
                        // Without a table entry, a frame is built from function F06 with register
                        // bytes 02 and 12 + chIndex, followed by the duty times 10 split into a
                        // high and a low byte.
                        if (!ModbusTable.GetModbus(io, ref p, ref index, ref reg))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            index = CIO.F06;
                            // The value is truncated, not rounded. For example, chIndex 1 with
                            // duty 50.0 gives register bytes 02 0D and value 500, written as 01
                            // F4.
                            p.cmd = string.Format("{0:X2} {1:X2} 02 {2:X2} {3:X2} {4:X2}", io.netAddress, index, 12 + chIndex, (int)(duty * 10 / 256), (int)(duty * 10) % 256);
                            byte[] cmdBytes = Protocol.ModbusStrToByte(p.cmd);
                            byte[] response = new byte[1024];

                            //Transmit the command
                            ret = io.doModbusCmd(p, (short)cmdBytes.Length, cmdBytes, ref len, response,
                                                ref resplen);
                            if (ret == NoError)
                            {
                                p.responseTime = resplen;
                                p.rec = string.Empty;
                                p.rec = Protocol.ModbusByteToStr(response, len);
                                ret = NoError;
                            }
                            else
                            {
                                p.responseTime = resplen;
                                p.rec = Protocol.ModbusByteToStr(response, len);
                            }
                        }
                        else
                        {
                            // This path adds 0.5 before truncating, so a duty of 12.37 writes 124
                            // here, while the fallback frame above writes 123.
                            ret = ModFun.modWriteInt(io, ref p, reg, (short)(duty * 10 + 0.5));
                        }
                        break;
                    }
                default:
                    ret = BadNotSupported;
                    break;
            }
            return ret;
        }
    }
    
}
