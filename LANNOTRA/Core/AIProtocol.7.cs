/*
 * Reads and changes the alarm setup of analog-input modules over a DCON-style ASCII command set or
 * over Modbus. Each method returns a short status code and fills the caller's CmdDebug with the
 * command, the reply text and the response time. Each method branches on io.useProtocol. On the
 * ASCII side, three methods also consult or update the stored offline command list, which can
 * supply a reply; a live exchange replaces it only when io.isOffline is false. On the Modbus side,
 * values are looked up in ModbusTable under p.cmdName, and a failed lookup is logged and, in most
 * reads, replaced by a raw request built from literal bytes. Replies are parsed at fixed positions
 * and spread into per-channel bit arrays by Protocol.toBinary.
 */
using System;
using LANNOTRA;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {

        /// <summary>query the alarm status and input/output status for a simple AI module</summary>
        ///<param name="p">debug structure</param>
        ///<param name="AlarmStatus"> disable, momentary, or latch</param>
        ///<param name="doVal">value (decimal or hex) sent from module</param>
        ///<param name="diVal">value (decimal or hex) sent from module</param>
        ///<returns> 0 - OK, 1 or 15 - Protocol Fail, 12 - Function Fail, 13, 14</returns>
        public static short GetSimpleAI_AlarmStatus_DIO(CIO io, ref CmdDebug p, ref short AlarmStatus, ref short doVal, ref short diVal)
        {
            // ret is reassigned by every exchange and parse step, and whatever it holds at the end
            // is returned, so a later step can replace an earlier failure code.
            short ret = 0;
            short cmdLen = 0;
            // cmdLen and returnTick are filled by doDCONCmd or doModbusCmd; returnTick is copied
            // into p.responseTime after each exchange.
            short returnTick = 0;
            ret = 0;
            // Indexed by AlarmStatus (0, 1 or 2) to get the text written into setting descriptions
            // further down.
            String[] momentaryStr = new String[] { "Disable", "Momentary", "Latch" };

            // cmdType and cmdName tag everything recorded for this call; the Modbus branch renames
            // cmdName before each value it reads.
            p.cmdType = (short)CMD_TYPE.DO_OFFLINE;
            p.cmdName = "SIMPLE_AI_ALARM_DIO_STATUS";
            switch (io.useProtocol)
            {
                case (short)CIO.Protocol.DCON:
                case (short)CIO.Protocol.VERSION1:
                    string command = string.Empty;
                    string reC = string.Empty;
                    // Only SIMPLE_AI_DIO modules get a command; for any other type command stays
                    // empty, and that empty text is what is recorded and passed to doDCONCmd.
                    if (io.module.moduleType == (short)CIO.TYPE.SIMPLE_AI_DIO)
                    {
                        // Example: netAddress 1 gives "@01DI"; the address is always two
                        // upper-case hex digits.
                        command = $"@{io.netAddress:X2}DI";
                    } // if

                    p.cmd = command;
                    // With an offline command list on a module that is not remote8K, a reply is
                    // synthesized from the stored SET_ALARM_STATUS setting, so the parse below
                    // also works without hardware.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int targetId = -1;
                        string targetStr = string.Empty;
                        // These three IDs skip the lookup and get a fixed reply that parses to
                        // state 0 with doVal and diVal both zero.
                        if (io.module.ID == "87002" || io.module.ID == "tAD4P2C2" || io.module.ID == "iSN101")
                        {
                            reC = "!0100000";
                            ret = 0;
                        }
                        else
                        {
                            targetStr = "SET_ALARM_STATUS";
                            // GetCmd returns the stored text for the name and sets targetId to its
                            // slot; an empty text or a negative id ends in PARAMETER_ERROR.
                            string targetCommand = io.GetCmd(targetStr, ref targetId);
                            if (targetCommand == string.Empty || targetId < 0)
                            {
                                ret = (short)SYSTEM_ERROR_CODE.PARAMETER_ERROR;
                            }
                            else
                            {
                                // Parses the two characters just before the last one as a hex byte
                                // and turns that byte into a char.
                                char AlarmEn = Convert.ToChar(Convert.ToByte(targetCommand.Substring(targetCommand.Length - 3, 2), 16));
                                // The stored text is classified by letter: a 'D' at index 2 wins
                                // first, then any 'M', then any 'L'. The literals written back
                                // further down pass this test: "40DA21F" has 'D' at index 2, and
                                // "40EAM21F" contains 'M'.
                                if (targetCommand.Substring(2, 1) == "D")
                                {
                                    // The fourth character of each synthesized reply carries the
                                    // state: "!0100000" parses to 0, "!0110000" to 1 and
                                    // "!0120000" to 2, all with DO and DI fields of zero.
                                    reC = "!0100000";
                                }
                                else if (targetCommand.IndexOf("M") >= 0)
                                {
                                    reC = "!0110000";
                                }
                                else if (targetCommand.IndexOf("L") >= 0)
                                {
                                    reC = "!0120000";
                                }
                                // If none of the three letters matched, reC is still empty and the
                                // call fails with PARAMETER_ERROR.
                                ret = reC == string.Empty ? (short)SYSTEM_ERROR_CODE.PARAMETER_ERROR : (short)0;
                            } // if (targetCommand == string.Empty || targetId < 0)
                        }
                    } // if (io.hasOfflineCmdList && !io.module.remote8K)
                    // An online device is always queried, even after a reply was synthesized;
                    // doDCONCmd overwrites both reC and ret, so the stored setting decides the
                    // result only while io.isOffline is true.
                    if(!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref cmdLen, command, ref reC, ref returnTick);
                    }
                    if (ret == (short)SYSTEM_ERROR_CODE.OK)
                    {
                        p.responseTime = returnTick;
                        p.rec = reC;
                        // The Length test covers an offline module without a command list: reC is
                        // then still empty, and the method returns OUTPUT_FORMAT_ERROR instead of
                        // reading a character from it.
                        if (reC.Length > 0 && reC[0] == '!')
                        {
                            // Fixed positions after the '!' and the two address characters are one
                            // hex digit of state at index 3, two DO digits at 4–5 and two DI
                            // digits at 6–7. Example: "!0110305" gives AlarmStatus 1, doVal 3 and
                            // diVal 5.
                            AlarmStatus = Convert.ToInt16(reC.Substring(3, 1), 16);
                            doVal = Convert.ToInt16(reC.Substring(4, 2), 16);
                            diVal = Convert.ToInt16(reC.Substring(6, 2), 16);

                            // The stored setting is then rewritten to match the state just read,
                            // so the reply synthesized above would report the same state next
                            // time.
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                int targetId = -1;
                                string targetStr = string.Empty;
                                // Skipped for 87002, tAD4P2C2, 7026 and any ID containing "iSN10",
                                // which is wider than the lookup above, where only iSN101 of that
                                // family is skipped.
                                if (io.module.ID != "87002" && io.module.ID != "tAD4P2C2" && io.module.ID.IndexOf("iSN10") < 0 && io.module.ID != "7026")
                                {
                                    // io.cmdType is set to ONLY_RS485 ahead of the setting update.
                                    io.cmdType = (short)CMD_TYPE.ONLY_RS485;
                                    targetStr = "SET_ALARM_STATUS";
                                    
                                    // Only targetId is needed from this lookup. The returned text
                                    // is replaced by one of three literals chosen from
                                    // AlarmStatus, the same literals the classification above
                                    // reads back.
                                    string targetCommand = io.GetCmd(targetStr, ref targetId); // get target state from setting.cmd file
                                    if (AlarmStatus == 0)
                                    {
                                        targetCommand = "40DA21F";
                                    }
                                    else if (AlarmStatus == 1)
                                    {
                                        targetCommand = "40EAM21F";
                                    }
                                    else
                                    {
                                        targetCommand = "40EAL21F";
                                    }
                                    // Stores the chosen text under SET_ALARM_STATUS in the slot
                                    // GetCmd reported.
                                    io.UpdateCmd(ref targetId, targetStr, targetCommand);
                                    // update description - no communication needed
                                    string mode = momentaryStr[AlarmStatus];
                                    // Writes the readable mode name into the setting's
                                    // description; no device exchange is involved.
                                    io.UpdateDescr(ref io, targetStr, mode);
                                }
                                ret = 0;
                            }
                            ret = 0;
                        }
                        else
                        {
                            // Any reply not beginning with '!' gives OUTPUT_FORMAT_ERROR and
                            // leaves AlarmStatus, doVal and diVal as the caller passed them.
                            ret = (short)SYSTEM_ERROR_CODE.OUTPUT_FORMAT_ERROR;
                        }
                    }
                    break;
                case (short)CIO.Protocol.MODBUS_RTU:
                case (short)CIO.Protocol.MODBUS_ASCII:
                case (short)CIO.Protocol.MODBUS_TCP:
                    // nAd and nAd2 are defaults passed by ref to ModbusTable.GetModbus, which can
                    // replace them. The later reads in this branch reuse whatever values are left.
                    ushort nAd = 0x2;
                    p.cmdType = (short)CMD_TYPE.DO_OFFLINE;
                    p.cmdName = "SIMPLE_AI_DI_STATUS";

                    ushort nAd2 = 0xA0;
                    // An offline Modbus module gets no simulated reply: all three outputs are
                    // zeroed and the call returns 0.
                    if (io.isOffline)
                    {
                        AlarmStatus = 0;
                        doVal = 0;
                        diVal = 0;
                        ret = 0;
                    }
                    else
                    {
                        // The DI read runs only when the module has input channels and its ID does
                        // not contain DL30; otherwise diVal keeps the caller's value.
                        if (io.module.diCh > 0 && io.module.ID.IndexOf("DL30") < 0)
                        {
                            // A false return means there is no table entry for p.cmdName, so the
                            // read falls back to a raw request built here.
                            if (!ModbusTable.GetModbus(io, ref p, ref nAd, ref nAd2)) // if this function not defined by seting.cmd
                            {
                                Document.TLog(io.module.ID, $"{p.cmdName} not supported");
                                // These IDs, and any ID containing "026", use 00 20 as the middle
                                // bytes; all others use 00 00. Example: netAddress 1, nAd 2 and
                                // diCh 4 give "01 02 00 20 00 04".
                                if (io.module.ID == "7002" || io.module.ID == "2002" || io.module.ID.IndexOf("026") >= 0 || io.module.ID == "tAD4P2C2" || io.module.ID == "XV308" || io.module.ID == "XV310")
                                {
                                    p.cmd = $"{io.netAddress:X2} {nAd:X2} 00 20 00 {io.module.diCh:X2}";
                                }
                                else
                                {
                                    p.cmd = $"{io.netAddress:X2} {nAd:X2} 00 00 00 {io.module.diCh:X2}";
                                }
                                // The space-separated hex text is turned into bytes. The reply
                                // lands in a 1024-byte buffer, and cmdLen reports how many of its
                                // bytes are valid.
                                var aData = Protocol.ModbusStrToByte(p.cmd);
                                var cmdTemp1 = new byte[1024];
                                ret = io.doModbusCmd(p, (short)aData.Length, aData, ref cmdLen, cmdTemp1, ref returnTick);
                                if (ret == (short)SYSTEM_ERROR_CODE.OK)
                                {
                                    // Only the reply byte at index 3 is taken, so diVal carries at
                                    // most eight inputs.
                                    diVal = (short)cmdTemp1[3];
                                    p.responseTime = returnTick;
                                    p.rec = Protocol.ModbusByteToStr(cmdTemp1, cmdLen);
                                    ret = 0;
                                }
                                else
                                {
                                    // On failure the raw reply bytes and timing are still copied
                                    // into p for inspection, and ret keeps the failure code.
                                    p.responseTime = returnTick;
                                    p.rec = Protocol.ModbusByteToStr(cmdTemp1, cmdLen);
                                }
                            } // if (!ModbusTable.GetModbus(io, ref p, ref nAd, ref nAd2))
                            else
                            {
                                var b1 = new byte[1];
                                // Table path: passes diCh and a byte count of 1 with a one-byte
                                // buffer, so diVal gets at most eight bits.
                                ret = ModFun.modReadCoils(io, ref p, nAd, nAd2, io.module.diCh, 1, b1);
                                if (ret == (short)SYSTEM_ERROR_CODE.OK)
                                {
                                    diVal = (short)b1[0];
                                    ret = 0;
                                } // if
                            }
                        } // (io.module.diCh > 0 && io.module.ID.IndexOf("DL30") < 0)                              

                        // The DO read follows the same lookup-or-fallback pattern under its own
                        // name, set first because GetModbus and the log line take it from p.
                        if (io.module.doCh > 0)
                        {
                            p.cmdType = (short)CMD_TYPE.DO_OFFLINE;
                            p.cmdName = "SIMPLE_AI_DO_STATUS";
                            if (!ModbusTable.GetModbus(io, ref p, ref nAd, ref nAd2)) // define by internal
                            {
                                Document.TLog(io.module.ID, $"{p.cmdName} not supported");
                                // nAd is reset here because the DI lookup may have changed it.
                                nAd = 1;
                                // The ID split is the reverse of the DI one: these IDs use 00 00
                                // and the rest 00 20. Example: a 7002 at netAddress 1 with doCh 2
                                // gives "01 01 00 00 00 02".
                                if (io.module.ID == "7002" || io.module.ID == "2002" || io.module.ID.IndexOf("026") >= 0 || io.module.ID.IndexOf("DL30") >= 0 || io.module.ID == "tAD4P2C2" || io.module.ID == "XV308" ||
                                    io.module.ID == "XV310" || io.module.ID.IndexOf("CL21") >= 0 || io.module.ID.IndexOf("CL203") >= 0)
                                {
                                    p.cmd = $"{io.netAddress:X2} {nAd:X2} 00 00 00 {io.module.doCh:X2}";
                                }
                                else
                                {
                                    p.cmd = $"{io.netAddress:X2} {nAd:X2} 00 20 00 {io.module.doCh:X2}";
                                }
                                byte[] aData = Protocol.ModbusStrToByte(p.cmd);
                                var cmdTemp1 = new byte[1024];
                                ret = io.doModbusCmd(p, (short)aData.Length, aData, ref cmdLen, cmdTemp1, ref returnTick);
                                if (ret == (short)SYSTEM_ERROR_CODE.OK)
                                {
                                    // As with DI, only reply byte 3 is used, so doVal holds up to
                                    // eight outputs.
                                    doVal = (short)cmdTemp1[3];
                                    p.responseTime = returnTick;
                                    p.rec = Protocol.ModbusByteToStr(cmdTemp1, cmdLen);
                                    ret = 0;
                                }
                                else
                                {
                                    p.responseTime = returnTick;
                                    p.rec = Protocol.ModbusByteToStr(cmdTemp1, cmdLen);
                                }
                            } // if(!ModbusTable.GetModbus(io, ref p, ref nAd, ref nAd2))
                            else
                            {
                                byte[] b2 = new byte[1];
                                // Table path for DO: doCh with a byte count of 1 into a one-byte
                                // buffer.
                                ret = ModFun.modReadCoils(io, ref p, nAd, nAd2, io.module.doCh, 1, b2);
                                if (ret == (short)SYSTEM_ERROR_CODE.OK)
                                {
                                    doVal = (short)b2[0];
                                    ret = 0;
                                } // if
                            }
                        } // if (io.module.doCh > 0)

                        // The alarm mode is read only for IDs that contain none of DL, CL and XV;
                        // for the others AlarmStatus keeps the caller's value.
                        if (io.module.ID.IndexOf("DL") < 0 && io.module.ID.IndexOf("CL") < 0 && io.module.ID.IndexOf("XV") < 0 )
                        {
                            // get AlarmStatus
                            p.cmdType = (short)CMD_TYPE.DO_OFFLINE;
                            p.cmdName = "SIMPLE_AI_ALARM_MODE";
                            // A failed lookup is only logged. There is no raw fallback here, so
                            // AlarmStatus keeps its incoming value.
                            if (!ModbusTable.GetModbus(io, ref p, ref nAd, ref nAd2)) // if this function not defined by seting.cmd
                            {
                                Document.TLog(io.module.ID, $"{p.cmdName} not supported");
                            } // if
                            else
                            {
                                byte[] b3 = new byte[1];
                                byte[] b4 = new byte[2];
                                // Two coils are read into one byte, which toBinary then splits
                                // into two bit entries in b4.
                                ret = ModFun.modReadCoils(io, ref p, nAd, nAd2, 2, 1, b3);
                                if (ret == (short)SYSTEM_ERROR_CODE.OK)
                                {
                                    Utility.toBinary(b3[0], 2, b4);
                                    // A zero first bit means disabled (0); otherwise a zero second
                                    // bit means momentary (1), and both set means latch (2).
                                    // Example: b4 {1,0} gives 1, {1,1} gives 2 and {0,1} gives 0,
                                    // matching the order of momentaryStr.
                                    if (b4[0] == 0)
                                    {
                                        AlarmStatus = 0;
                                    }
                                    else if (b4[1] == 0)
                                    {
                                        AlarmStatus = 1;
                                    }
                                    else
                                    {
                                        AlarmStatus = 2;
                                    }
                                    ret = 0;
                                } // if
                            }
                            // Apart from four listed IDs, the description is refreshed whether or
                            // not the mode read succeeded, using whatever AlarmStatus holds at
                            // this point.
                            if (io.module.ID != "87002" && io.module.ID != "tAD4P2C2" && io.module.ID != "iSN101" && io.module.ID != "7026")
                            {
                                // cmdType is switched to GET before the description update.
                                p.cmdType = (short)CMD_TYPE.GET; // update description
                                string mode = momentaryStr[AlarmStatus];
                                io.UpdateDescr(ref io, "GET_SIMPLE_AI_ALARM_MODE", mode);
                            }
                        }
                    } // if(io.isOffline)
                    break;

            } // switch    
            return ret;
        }

        /// <summary>query all digital output status for multi AI module</summary>
        ///<param name="p">debug structure</param>
        ///<param name="dOVal"> digital output value (decimal or hex) sent from module</param>
        ///<param name="bitArr"> digital output value split into bits</param>
        ///<returns> 0 - OK, 1 or 15 - Protocol Fail, 12 - Function Fail, 13, 14</returns>
        public static short GetMulti_AI_DOStatus(CIO io, ref CmdDebug p, ref short dOVal, byte[] bitArr)
        {
            // Reads the DO states of a multi-AI module as one integer in dOVal and as one bit per
            // entry in bitArr.
            short ret = 0;
            short cmdLen = 0;
            short returnTick = 0;
            short temp = 0;
            p.cmdType = (short)CMD_TYPE.DO_OFFLINE;
            p.cmdName = "MULTI_AI_DIO_STATUS";

            // temp is used below as the number of reply bytes combined into dOVal and as the size
            // of the table-read buffer.
            temp = DIOProtocol.toByte(io.module.doCh); // number of Bit

            switch (io.useProtocol)
            {
                case (short)CIO.Protocol.DCON:
                case (short)CIO.Protocol.VERSION1:
                    string command = string.Empty;
                    string reC = string.Empty;
                    // Only MULTI_AI modules get a command; for other types an empty command is
                    // sent.
                    if (io.module.moduleType == (short)CIO.TYPE.MULTI_AI)
                    {
                        command = $"@{io.netAddress:X2}DI";
                    } // if                        
                    p.cmd = command;
                    // This method has no offline or stored-list path: doDCONCmd is called whatever
                    // io.isOffline says.
                    ret = io.doDCONCmd(p, ref cmdLen, command, ref reC, ref returnTick);
                    if (ret == (short)SYSTEM_ERROR_CODE.OK)
                    {
                        p.responseTime = returnTick;
                        p.rec = reC;
                        if (reC[0] == '!')
                        {
                            // Two hex digits follow the '!' and the address. Example: "!013F00"
                            // gives dOVal 63, and toBinary writes doCh bits of it into bitArr.
                            dOVal = Convert.ToInt16(reC.Substring(3, 2), 16);
                            Protocol.toBinary((uint)dOVal, io.module.doCh, bitArr);
                            ret = 0;
                        }
                        else
                        {
                            ret = (short)SYSTEM_ERROR_CODE.OUTPUT_FORMAT_ERROR;
                        }
                    }
                    break;
                case (short)CIO.Protocol.MODBUS_RTU:
                case (short)CIO.Protocol.MODBUS_ASCII:
                case (short)CIO.Protocol.MODBUS_TCP:
                    // Defaults for the lookup; a table entry replaces both.
                    ushort nAd = 0x1;
                    ushort nAd2 = 0x20;
                    
                    if (!ModbusTable.GetModbus(io, ref p, ref nAd, ref nAd2)) // if this function not defined by seting.cmd
                    {
                        Document.TLog(io.module.ID, $"{p.cmdName} not supported");
                        // Example: netAddress 1, nAd 1 and doCh 8 give "01 01 00 00 00 08".
                        p.cmd = $"{io.netAddress:X2} {nAd:X2} 00 00 00 {io.module.doCh:X2}";
                        var aData = Protocol.ModbusStrToByte(p.cmd);
                        var cmdTemp1 = new byte[1024];
                        ret = io.doModbusCmd(p, (short)aData.Length, aData, ref cmdLen, cmdTemp1, ref returnTick);
                        if (ret == (short)SYSTEM_ERROR_CODE.OK)
                        {
                            dOVal = 0;
                            // Reply bytes from index 3 are combined least significant first. With
                            // temp 2 and bytes 0x05 and 0x01, the result is 5 + (1 << 8) = 261.
                            for(int i=0; i<temp; i++)
                            {
                                dOVal += (short)(cmdTemp1[3+i] << (i*8));
                            } // for
                            Protocol.toBinary((uint)dOVal, io.module.doCh, bitArr);
                            p.responseTime = returnTick;
                            p.rec = Protocol.ModbusByteToStr(cmdTemp1, cmdLen);
                            ret = 0;
                        }
                        else
                        {
                            p.responseTime = returnTick;
                            p.rec = Protocol.ModbusByteToStr(cmdTemp1, cmdLen);
                        }
                    } // if (!ModbusTable.GetModbus(io, ref p, ref nAd, ref nAd2   
                    else
                    {
                        // Math.Max keeps the buffer at least one byte long; with temp 0 the loop
                        // combines nothing and dOVal stays 0.
                        byte[] b1 = new byte[Math.Max(temp, (short)1)];
                        ret = ModFun.modReadCoils(io, ref p, nAd, nAd2, io.module.doCh, temp, b1);
                        if (ret == (short)SYSTEM_ERROR_CODE.OK)
                        {
                            dOVal = 0;
                            for(int i=0; i< temp; i++)
                            {
                                // Same least-significant-first combination as the raw path, over
                                // the bytes the coil read filled.
                                dOVal += (short)(b1[i] << (i*(8)));
                            }
                            Protocol.toBinary((uint)dOVal, io.module.doCh, bitArr);
                        } // if
                    }
                    break;
            }
            return ret;
        }

        /// <summary>query all digital output setting commands at "alarm on" for multi AI module</summary>
        ///<param name="p">debug structure</param>
        ///<param name="chIndex"> channel index, -1 for all channels</param>
        ///<param name="HiCh"> AI high alarm</param>
        ///<param name="LoCh"> AI low alarm</param>
        ///<returns> 0 - OK, 1 or 15 - Protocol Fail, 12 - Function Fail, 13, 14</returns>
        public static short GetAIAlarmON_HiLo(CIO io, ref CmdDebug p, short chIndex, ref uint HiCh, ref uint LoCh, byte[] HiBitArr, byte[] LoBitArr)
        {
            // Reads which DO bits the high and the low alarm drive, for one channel or for all
            // when chIndex is -1. Each result is returned as an integer and as bits in HiBitArr
            // and LoBitArr.
            short ret = 0;
            short cmdLen = 0;
            short returnTick = 0;
            // ********* low 04-b0100_0000, hign 03-b0011_1111 ************
            p.cmdType = (short)CMD_TYPE.DO_OFFLINE;
            // CHStr supplies a per-channel prefix for the name; chIndex -1 uses the plain name.
            if (chIndex >= 0)
            {
                p.cmdName = $"{Var.CHStr(chIndex)}ALARM_DO_ON";
            }
            else
            {
                p.cmdName = "ALARM_DO_ON";
            }
            switch (io.useProtocol)
            {
                case (short)CIO.Protocol.DCON:
                case (short)CIO.Protocol.VERSION1:
                    string command = string.Empty;
                    string reC = string.Empty;
                    if (io.module.moduleType == (short)CIO.TYPE.MULTI_AI)
                    {
                        // chIndex -1 queries all channels with "@01RAO". Otherwise one hex digit
                        // of the channel is appended, so chIndex 10 gives "@01RAOA".
                        if (chIndex == -1)
                        {
                            command = $"@{io.netAddress:X2}RAO";
                        }
                        else
                        {
                            command = $"@{io.netAddress:X2}RAO{chIndex:X1}";
                        }
                    } // if                        
                    p.cmd = command;
                    // An offline module gets a fixed reply without consulting any stored list;
                    // wherever two hex digits are read per field, it parses to HiCh 0 and LoCh 0.
                    if (io.isOffline)
                    {
                        reC = "!010000";
                        ret = (short)SYSTEM_ERROR_CODE.OK;
                    }
                    else
                    {
                        ret = io.doDCONCmd(p, ref cmdLen, p.cmd, ref reC, ref returnTick);
                    }
                    if (ret == (short)SYSTEM_ERROR_CODE.OK)
                    {
                        p.responseTime = returnTick;
                        p.rec = reC;
                        if (reC[0] == '!')
                        {
                            // These five IDs return two hex digits per field, and their bits are
                            // sized by doCh. Example: "!013F01" gives HiCh 63 and LoCh 1.
                            if (io.module.ID == "7026" || io.module.ID == "tAD4P2C2" || io.module.ID == "7003" || io.module.ID == "7002" || io.module.ID == "87002")
                            {
                                HiCh = Convert.ToUInt32(reC.Substring(3, 2), 16);
                                Protocol.toBinary(HiCh, io.module.doCh, HiBitArr);

                                LoCh = Convert.ToUInt32(reC.Substring(5, 2), 16);
                                Protocol.toBinary(LoCh, io.module.doCh, LoBitArr);
                            }
                            else
                            {
                                // Other modules use two hex digits per started group of eight AI
                                // channels; aiCh 12 reads four digits each, HiCh from index 3 and
                                // LoCh from index 7. The last test is reached only for 25 to 32
                                // channels, and above 32 neither field is assigned, so the
                                // caller's values are split.
                                if (io.module.aiCh <= 8)
                                {
                                    HiCh = Convert.ToUInt32(reC.Substring(3, 2), 16);
                                    LoCh = Convert.ToUInt32(reC.Substring(5, 2), 16);
                                }
                                else if (io.module.aiCh > 8 && io.module.aiCh <= 16)
                                {
                                    HiCh = Convert.ToUInt32(reC.Substring(3, 4), 16);
                                    LoCh = Convert.ToUInt32(reC.Substring(7, 4), 16);
                                }
                                else if (io.module.aiCh > 16 && io.module.aiCh <= 24)
                                {
                                    HiCh = Convert.ToUInt32(reC.Substring(3, 6), 16);
                                    LoCh = Convert.ToUInt32(reC.Substring(9, 6), 16);
                                }
                                else if (io.module.aiCh > 16 && io.module.aiCh <= 32)
                                {
                                    HiCh = Convert.ToUInt32(reC.Substring(3, 8), 16);
                                    LoCh = Convert.ToUInt32(reC.Substring(11, 8), 16);
                                }
                                // IDs containing iSN104 split one bit fewer than aiCh.
                                if (io.module.ID.IndexOf("iSN104") >= 0)
                                {
                                    Protocol.toBinary(HiCh, (short)(io.module.aiCh - 1), HiBitArr);
                                    Protocol.toBinary(LoCh, (short)(io.module.aiCh - 1), LoBitArr);
                                }
                                else
                                {
                                    Protocol.toBinary(HiCh, io.module.aiCh, HiBitArr);
                                    Protocol.toBinary(LoCh, io.module.aiCh, LoBitArr);
                                }
                            } // if
                            ret = 0;
                        }
                        else
                        {
                            ret = (short)SYSTEM_ERROR_CODE.OUTPUT_FORMAT_ERROR;
                        }
                    }
                    break;
                case (short)CIO.Protocol.MODBUS_RTU:
                case (short)CIO.Protocol.MODBUS_ASCII:
                case (short)CIO.Protocol.MODBUS_TCP:
                    // Defaults for the lookup; 7005 and the low and high reads below all start
                    // from these.
                    ushort nAd = 0x1;
                    ushort nAd2 = 0x0120;
                    // The 7005 reads high and low masks together from one 16-bit value per
                    // channel; all other IDs read low and high separately.
                    if (io.module.ID == "7005")
                    {
                        p.cmdType = (short)CMD_TYPE.DO_OFFLINE;
                        p.cmdName = $"{Var.CHStr(chIndex)}ALARM_DO_ON";
                        if (!ModbusTable.GetModbus(io, ref p, ref nAd, ref nAd2)) // if this function not defined by seting.cmd
                        {
                            Document.TLog(io.module.ID, $"{p.cmdName} not supported");
                            nAd = 0x3;
                            p.cmdType = (short)CMD_TYPE.DO_OFFLINE;
                            p.cmdName = $"{Var.CHStr(chIndex)}ALARM_DO_ON";
                            // The fourth byte is 192 + chIndex in hex. Example: netAddress 1 and
                            // chIndex 2 give "01 03 02 C2 00 01"; chIndex -1 gives BF.
                            p.cmd = $"{io.netAddress:X2} {nAd:X2} 02 {0 + (192 + chIndex):X2} 00 01";
                            var aData = Protocol.ModbusStrToByte(p.cmd);
                            var cmdTemp1 = new byte[1024];
                            ret = io.doModbusCmd(p, (short)aData.Length, aData, ref cmdLen, cmdTemp1, ref returnTick);
                            if (ret == (short)SYSTEM_ERROR_CODE.OK)
                            {
                                // Reply byte 3 is the high mask and byte 4 the low mask; both are
                                // split over aiCh bits.
                                HiCh = cmdTemp1[3];
                                Protocol.toBinary(HiCh, io.module.aiCh, HiBitArr);
                                LoCh = cmdTemp1[4];
                                Protocol.toBinary(LoCh, io.module.aiCh, LoBitArr);
                                p.responseTime = returnTick;
                                p.rec = Protocol.ModbusByteToStr(cmdTemp1, cmdLen);
                                ret = 0;
                            }
                            else
                            {
                                p.responseTime = returnTick;
                                p.rec = Protocol.ModbusByteToStr(cmdTemp1, cmdLen);
                            }
                        } // if
                        else
                        {
                            p.cmdType = (short)CMD_TYPE.DO_OFFLINE;
                            p.cmdName = $"{Var.CHStr(chIndex)}ALARM_DO_ON";
                            ushort aData = 0;
                            // The 16-bit value is split into its high byte for HiCh and its low
                            // byte for LoCh, so 0x0305 gives 3 and 5. The split runs whatever ret
                            // reports.
                            ret = ModFun.modReadInt(io, ref p, nAd, nAd2, ref aData);
                            HiCh = (uint)(aData >> 8);
                            Protocol.toBinary(HiCh, io.module.aiCh, HiBitArr);

                            LoCh = (uint)(aData & 0xFF);
                            Protocol.toBinary(LoCh, io.module.aiCh, LoBitArr);
                        }
                    } // if
                    else
                    {
                        // The low-alarm read is skipped for IDs containing PIR234 or PIR-234; the
                        // high-alarm read below runs for every module except 7005.
                        if (io.module.ID.IndexOf("PIR234") < 0 && io.module.ID.IndexOf("PIR-234") < 0)
                        {
                            p.cmdType = (short)CMD_TYPE.DO_OFFLINE;
                            // The name chosen here is what the table lookup is made under,
                            // separately for all channels and for one channel.
                            if (chIndex == -1)
                            {
                                p.cmdName = "LOW_ALARM_DO_ON";
                            }
                            else
                            {
                                p.cmdName = $"{Var.CHStr(chIndex)}LOW_ALARM_DO_ON";
                            }
                            if (!ModbusTable.GetModbus(io, ref p, ref nAd, ref nAd2)) // if this function not defined by seting.cmd
                            {
                                Document.TLog(io.module.ID, $"{p.cmdName} not supported");
                                // nAd is forced to 1 for every fallback variant, whatever the
                                // lookup left.
                                nAd = 0x1;
                                // The variants differ in the middle bytes and in whether the count
                                // is doCh or aiCh. Example: a DL30 module at netAddress 1 with
                                // aiCh 8 gives "01 01 01 20 00 08".
                                if (io.module.ID.IndexOf("002") >= 0 || io.module.ID.IndexOf("7026") >= 0 || io.module.ID == "tAD4P2C2" || io.module.ID == "XV308" || io.module.ID == "XV310")
                                {
                                    p.cmd = $"{io.netAddress:X2} {nAd:X2} 01 20 00 {io.module.doCh:X2}";
                                }
                                else if (io.module.ID.IndexOf("DL30") >= 0 || io.module.ID.IndexOf("CL203") >= 0)
                                {
                                    p.cmd = $"{io.netAddress:X2} {nAd:X2} 01 20 00 {io.module.aiCh:X2}";
                                }
                                else if (io.module.ID.IndexOf("CL21") >= 0)
                                {
                                    p.cmd = $"{io.netAddress:X2} {nAd:X2} 01 22 00 {io.module.aiCh:X2}";
                                }
                                else
                                {
                                    p.cmd = $"{io.netAddress:X2} {nAd:X2} 02 E0 00 {io.module.doCh:X2}";
                                }
                                byte[] aData = Protocol.ModbusStrToByte(p.cmd);
                                var cmdTemp1 = new byte[1024];
                                ret = io.doModbusCmd(p, (short)aData.Length, aData, ref cmdLen, cmdTemp1, ref returnTick);
                                if (ret == (short)SYSTEM_ERROR_CODE.OK)
                                {
                                    // Only reply byte 3 is used. These IDs split it over aiCh bits
                                    // and the others over doCh bits.
                                    if (io.module.ID.IndexOf("DL30") >= 0 || io.module.ID.IndexOf("CL21") >= 0 || io.module.ID.IndexOf("CL203") >= 0 || io.module.ID.IndexOf("iSN201") >= 0)
                                    {
                                        LoCh = cmdTemp1[3];
                                        Protocol.toBinary(LoCh, io.module.aiCh, LoBitArr);
                                    }
                                    else
                                    {
                                        LoCh = cmdTemp1[3];
                                        Protocol.toBinary(LoCh, io.module.doCh, LoBitArr);
                                    }
                                    p.responseTime = returnTick;
                                    p.rec = Protocol.ModbusByteToStr(cmdTemp1, cmdLen);
                                    ret = 0;
                                }
                                else
                                {
                                    p.responseTime = returnTick;
                                    p.rec = Protocol.ModbusByteToStr(cmdTemp1, cmdLen);

                                }                             
                            } // if(!ModbusTable.GetModbus(io, ref p, ref nAd, ref nAd2))
                            else
                            {
                                byte[] b1 = new byte[1];
                                // These IDs read one coil per AI channel into as many bytes as
                                // Var.toByte reports. Only the first two bytes are combined, low
                                // byte first, so bytes 0x0F and 0x01 give LoCh 271.
                                if (io.module.ID.IndexOf("DL30") >= 0 || io.module.ID.IndexOf("CL21") >= 0 || io.module.ID.IndexOf("CL22") >= 0 || io.module.ID.IndexOf("CL203") >= 0 || io.module.ID.IndexOf("iSN201") >= 0 || io.module.ID.IndexOf("iSN101") >= 0 || io.module.ID.IndexOf("iSN301") >= 0)
                                {
                                    short tempV = Var.toByte(io.module.aiCh); // check int       
                                    b1 = new byte[tempV];
                                    ret = ModFun.modReadCoils(io, ref p, nAd, nAd2, io.module.aiCh, tempV, b1);
                                    if (tempV == 1)
                                    {
                                        LoCh = b1[0];
                                    }
                                    else
                                    {
                                        LoCh = (uint)(b1[1] * 256 + b1[0]);
                                    }
                                    Protocol.toBinary(LoCh, io.module.aiCh, LoBitArr);
                                }
                                else
                                {
                                    // Other IDs pass doCh with a one-byte buffer, so LoCh carries
                                    // at most eight bits.
                                    ret = ModFun.modReadCoils(io, ref p, nAd, nAd2, io.module.doCh, 1, b1);
                                    LoCh = b1[0];
                                    Protocol.toBinary(LoCh, io.module.doCh, LoBitArr);
                                }
                            } // else if(!ModbusTable.GetModbus(io, ref p, ref nAd, ref nAd2)) - else para
                        }

                        // Hi address
                        p.cmdType = (short)CMD_TYPE.DO_OFFLINE;
                        // The high read gets its own name so that it has its own table entry and
                        // log line.
                        if (chIndex == -1)
                        {
                            p.cmdName = "HIGH_ALARM_DO_ON";
                        }
                        else
                        {
                            p.cmdName = $"{Var.CHStr(chIndex)}HIGH_ALARM_DO_ON";
                        }
                        // The lookup starts from nAd and nAd2 as the low step left them. A table
                        // entry replaces them, and a failed lookup resets nAd to 1 for the raw
                        // request.
                        if (!ModbusTable.GetModbus(io, ref p, ref nAd, ref nAd2)) // if this function not defined by seting.cmd
                        {
                            Document.TLog(io.module.ID, $"{p.cmdName} not supported");
                            nAd = 0x1;
                            // Same ID split as the low fallback, with 01 30 in the middle and 02
                            // C0 for the default; here CL21 shares the DL30 form.
                            if (io.module.ID.IndexOf("002") >= 0 || io.module.ID.IndexOf("7026") >= 0 || io.module.ID == "tAD4P2C2" || io.module.ID == "XV308" || io.module.ID == "XV310")
                            {
                                p.cmd = $"{io.netAddress:X2} {nAd:X2} 01 30 00 {io.module.doCh:X2}";
                            }
                            else if (io.module.ID.IndexOf("DL30") >= 0 || io.module.ID.IndexOf("CL21") >= 0 || io.module.ID.IndexOf("CL203") >= 0)
                            {
                                p.cmd = $"{io.netAddress:X2} {nAd:X2} 01 30 00 {io.module.aiCh:X2}";
                            }
                            else
                            {
                                p.cmd = $"{io.netAddress:X2} {nAd:X2} 02 C0 00 {io.module.doCh:X2}";
                            }
                            byte[] aData2 = Protocol.ModbusStrToByte(p.cmd);
                            var cmdTemp2 = new byte[1024];
                            // ret is overwritten by this exchange, so the returned code reflects
                            // the high read.
                            ret = io.doModbusCmd(p, (short)aData2.Length, aData2, ref cmdLen, cmdTemp2, ref returnTick);
                            if (ret == (short)SYSTEM_ERROR_CODE.OK)
                            {
                                HiCh = (uint)(cmdTemp2[3]);
                                // Any ID containing DL or CL, plus iSN201 and iSN301, splits the
                                // byte over aiCh bits; the rest over doCh bits.
                                if (io.module.ID.IndexOf("DL") >= 0 || io.module.ID.IndexOf("CL") >= 0 || io.module.ID.IndexOf("DLW") >= 0 || io.module.ID.IndexOf("iSN201") >= 0 || io.module.ID.IndexOf("iSN301") >= 0)
                                {
                                    Protocol.toBinary(HiCh, io.module.aiCh, HiBitArr);
                                }
                                else
                                {
                                    Protocol.toBinary(HiCh, io.module.doCh, HiBitArr);
                                }
                                p.responseTime = returnTick;
                                p.rec = Protocol.ModbusByteToStr(cmdTemp2, cmdLen);
                                ret = 0;
                            }
                            else
                            {
                                p.responseTime = returnTick;
                                p.rec = Protocol.ModbusByteToStr(cmdTemp2, cmdLen);
                            }
                        } // (!ModbusTable.GetModbus(io, ref p, ref nAd, ref nAd2))
                        else
                        {
                            byte[] b2 = new byte[1];
                            if (io.module.ID.IndexOf("DL") >= 0 || io.module.ID.IndexOf("CL") >= 0 || io.module.ID.IndexOf("DLW") >= 0 || io.module.ID.IndexOf("iSN201") >= 0 || io.module.ID.IndexOf("iSN301") >= 0)
                            {
                                short tempV = Var.toByte(io.module.aiCh); // check int       
                                b2 = new byte[tempV];
                                // Same two-byte, low-first combination as the low read. Example:
                                // bytes 0x03 and 0x00 give HiCh 3.
                                ret = ModFun.modReadCoils(io, ref p, nAd, nAd2, io.module.aiCh, tempV, b2);
                                if (tempV == 1)
                                {
                                    HiCh = b2[0];
                                }
                                else
                                {
                                    HiCh = (uint)(b2[1] * 256 + b2[0]);
                                }
                                Protocol.toBinary(HiCh, io.module.aiCh, HiBitArr);
                            }
                            else
                            {
                                // Other IDs read doCh coils into one byte, so HiCh carries at most
                                // eight bits.
                                ret = ModFun.modReadCoils(io, ref p, nAd, nAd2, io.module.doCh, 1, b2);
                                HiCh = b2[0];
                                Protocol.toBinary(HiCh, io.module.doCh, HiBitArr);
                            }
                        }
                    }
                    break;
            } // switch
            return ret;
        }

        /// <summary>query all digital output setting commands at "alarm on" for multi AI module</summary>
        ///<param name="p">debug structure</param>
        ///<param name="chIndex"> channel index</param>
        ///<param name="HiCh"> AI high alarm</param>
        ///<param name="LoCh"> AI low alarm</param>
        ///<returns> 0 - OK, 1 or 15 - Protocol Fail, 12 - Function Fail, 13, 14</returns>
        public static short GetAIAlarmDOCh_HiLo(CIO io, ref CmdDebug p, short chIndex, ref short HiCh, ref short LoCh, byte[] HiBitArr, byte[] LoBitArr)
        {
            // For the DO channel chIndex, returns which AI channels' high and low alarms drive it,
            // as masks HiCh and LoCh and as per-AI-channel bits.
            short ret = 0;
            short cmdLen = 0;
            short returnTick = 0;
            int targetId = -1;
            string targetStr = string.Empty;
            string targetCommand = string.Empty;

            p.cmdType = (short)CMD_TYPE.DO_OFFLINE;
            // The per-channel name is used for recording and for the Modbus table lookup.
            p.cmdName = $"{Var.CHStr(chIndex)}ALARM_DO_CHANNELS";

            switch (io.useProtocol)
            {
                case (short)CIO.Protocol.DCON:
                case (short)CIO.Protocol.VERSION1:
                    string command = string.Empty;
                    string reC = string.Empty;
                    if (io.module.moduleType == (short)CIO.TYPE.MULTI_AI)
                    {
                        // Example: netAddress 1 and chIndex 1 give "@01ROO1"; the channel is one
                        // hex digit.
                        command = $"@{io.netAddress:X2}ROO{chIndex:X1}"; // "@{0}ROO{1}",
                    } // if
                    // With an offline list, a reply is synthesized from the per-channel alarm
                    // settings and parsed below like a device reply; a live query replaces it.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        float tmpV = 0;
                        // ArrBuf1 is doCh by aiCh and starts at zero. It is rebuilt before the
                        // high pass so that low marks do not carry over.
                        byte[,] ArrBuf1 = new byte[io.module.doCh, io.module.aiCh];

                        short tmpV3 = 0, tmpV4 = 0;
                        LoCh = 0;
                        for (short i = 0; i < io.module.aiCh; i++)
                        {
                            // The third argument is 0 for the low pass and 1 for the high pass. A
                            // nonzero tmpV3 marks row tmpV4 for AI channel i.
                            GetMultiAI_ChAlarmSetting_HiLo(io, ref p, 0, i, ref tmpV, ref tmpV3, ref tmpV4);

                            if (tmpV3 != 0)
                            {
                                ArrBuf1[tmpV4, i] = 1;
                            }
                            // Bit i of LoCh is set when AI channel i marked row chIndex. Example:
                            // channels 0 and 2 marking it give LoCh 5.
                            LoCh += (short)(ArrBuf1[chIndex, i] << (i));
                            // LoBitArr[i] takes the mark in channel i's own target row, not in row
                            // chIndex.
                            LoBitArr[i] = ArrBuf1[tmpV4, i];
                        }

                        ArrBuf1 = new byte[io.module.doCh, io.module.aiCh];
                        HiCh = 0;
                        for (short i = 0; i < io.module.aiCh; i++)
                        {
                            GetMultiAI_ChAlarmSetting_HiLo(io, ref p, 1, i, ref tmpV, ref tmpV3, ref tmpV4);
                            if (tmpV3 != 0)
                            {
                                ArrBuf1[tmpV4, i] = 1;
                            }
                            HiCh += (short)(ArrBuf1[chIndex, i] << (i));
                            HiBitArr[i] = ArrBuf1[tmpV4, i];
                            // The reply packs address, HiCh and LoCh as two hex digits each and is
                            // rebuilt every pass, so only the last one counts. Example: address 1,
                            // HiCh 5 and LoCh 3 give "!010503", which the parse below reads back
                            // as 5 and 3.
                            reC = $"!{io.netAddress:X2}{HiCh:X2}{LoCh:X2}"; 
                        }
                        ret = 0;
                    } // if (io.hasOfflineCmdList && !io.module.remote8K)
                    // Online modules are always queried; the reply and ret replace anything
                    // synthesized above.
                    if(!io.isOffline)
                    {
                        p.cmd = command;
                        ret = io.doDCONCmd(p, ref cmdLen, command, ref reC, ref returnTick);
                    } // if
                    if (ret == (short)SYSTEM_ERROR_CODE.OK)
                    {
                        p.responseTime = returnTick;
                        p.rec = reC;
                        // An empty reC, such as when aiCh is 0 or there is no offline list while
                        // offline, gives OUTPUT_FORMAT_ERROR.
                        if (reC.Length > 0 && reC[0] == '!')
                        {
                            // HiCh comes from index 3 and LoCh from index 5, two hex digits each,
                            // and both are split over aiCh bits.
                            HiCh = Convert.ToInt16(reC.Substring(3, 2), 16);
                            Protocol.toBinary((uint)HiCh, io.module.aiCh, HiBitArr);

                            LoCh = Convert.ToInt16(reC.Substring(5, 2), 16);
                            Protocol.toBinary((uint)LoCh, io.module.aiCh, LoBitArr);
                            ret = 0;

                            // Looks up the stored low and then high alarm entries for this
                            // channel; targetCommand ends up holding the high one, and ret is set
                            // to 0.
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                targetId = -1;
                                targetStr = string.Empty;
                                targetStr = $"CH{chIndex}_LOW_ALARM";
                                // offline alarm system
                                targetCommand = io.GetCmd(targetStr, ref targetId);
                                targetStr = $"CH{chIndex}_HIGH_ALARM";
                                targetCommand = io.GetCmd(targetStr, ref targetId);
                                ret = 0;
                            } // if (io.hasOfflineCmdList && !io.module.remote8K)
                        }
                        else
                        {
                            ret = (short)SYSTEM_ERROR_CODE.OUTPUT_FORMAT_ERROR;
                        }
                    }
                    break;
                case (short)CIO.Protocol.MODBUS_RTU:
                case (short)CIO.Protocol.MODBUS_ASCII:
                case (short)CIO.Protocol.MODBUS_TCP:
                    // Defaults for the lookup; a table entry replaces both.
                    ushort nAd = 0x3;
                    ushort nAd2 = 0x0;
                    if (!ModbusTable.GetModbus(io, ref p, ref nAd, ref nAd2)) // if this function not defined by seting.cmd
                    {
                        Document.TLog(io.module.ID, $"{p.cmdName} not supported");
                        // The fourth byte is 224 + chIndex in hex. Example: netAddress 1 and
                        // chIndex 1 give "01 03 02 E1 00 01".
                        p.cmd = $"{io.netAddress:X2} {nAd:X2} 02 {0 + (224 + chIndex):X2} 00 01";
                        byte[] aData = Protocol.ModbusStrToByte(p.cmd);
                        var cmdTemp1 = new byte[1024];
                        ret = io.doModbusCmd(p, (short)aData.Length, aData, ref cmdLen, cmdTemp1, ref returnTick);
                        if (ret == (short)SYSTEM_ERROR_CODE.OK)
                        {
                            // Reply byte 3 is the high mask and byte 4 the low mask.
                            HiCh = Convert.ToInt16(cmdTemp1[3]);
                            Protocol.toBinary((uint)HiCh, io.module.aiCh, HiBitArr);

                            LoCh = Convert.ToInt16(cmdTemp1[4]);
                            Protocol.toBinary((uint)LoCh, io.module.aiCh, LoBitArr);
                            p.responseTime = returnTick;
                            p.rec = Protocol.ModbusByteToStr(cmdTemp1, cmdLen);
                            ret = 0;
                        }
                        else
                        {
                            p.responseTime = returnTick;
                            p.rec = Protocol.ModbusByteToStr(cmdTemp1, cmdLen);
                        }
                    } // if (!ModbusTable.GetModbus(io, ref p, ref nAd, ref nAd2))
                    else
                    {
                        ushort uHiCh = 0x0;
                        // The 16-bit value is split into its high byte for HiCh and its low byte
                        // for LoCh, so 0x0A03 gives 10 and 3.
                        ret = ModFun.modReadInt(io, ref p, nAd, nAd2, ref uHiCh);
                        if (ret == (short)SYSTEM_ERROR_CODE.OK)
                        {
                            HiCh = Convert.ToInt16((uHiCh >> 8) & 0XFF);
                            Protocol.toBinary((uint)HiCh, io.module.aiCh, HiBitArr);

                            LoCh = Convert.ToInt16(uHiCh & 0XFF);
                            Protocol.toBinary((uint)LoCh, io.module.aiCh, LoBitArr);
                            ret = 0;
                        }
                    }
                    break;
                default:
                    // Protocols other than DCON, VERSION1 and the three Modbus forms get
                    // MODULE_NO_SUPPORT.
                    ret = (short)SYSTEM_ERROR_CODE.MODULE_NO_SUPPORT;
                    break;
            }
            return ret;
        }


        /// <summary>disable the alarm of one channel for multi AI module</summary>
        ///<param name="p">debug structure</param>
        ///<returns> 0 - OK, 1 or 15 - Protocol Fail, 12 - Function Fail, 13, 14</returns>
        public static short DisableAI_ChAlarm(CIO io, ref CmdDebug p, short chIndex) 
        {
            // Turns off the alarm of one AI channel: with the DAC command on DCON, or by writing
            // false to a coil on Modbus.
            short ret = 0;
            short cmdLen = 0;
            short returnTick = 0;
            p.cmdType = (short)CMD_TYPE.ENABLE_AI_ALARM;
            // The per-channel prefix makes the name unique to this channel.
            p.cmdName = $"{Var.CHStr(chIndex)}ALARM_MODE";
            switch (io.useProtocol)
            {
                case (short)CIO.Protocol.DCON:
                case (short)CIO.Protocol.VERSION1:
                    // On DCON only MULTI_AI modules are handled; any other type sends nothing and
                    // returns 0.
                    if (io.module.moduleType == (short)CIO.TYPE.MULTI_AI)
                    {
                        string command1 = string.Empty;
                        string reC = string.Empty;
                        if (io.module.moduleType == (short)CIO.TYPE.MULTI_AI)
                        {
                            // Above 16 AI channels the channel takes two hex digits. Example: aiCh
                            // 8 and chIndex 3 give "@01DAC3", and aiCh 20 and chIndex 17 give
                            // "@01DAC11".
                            if (io.module.aiCh > 16)
                            {
                                command1 = $"@{io.netAddress:X2}DAC{chIndex:X2}"; // "@{0}DAC{1}",
                            }
                            else
                            {
                                command1 = $"@{io.netAddress:X2}DAC{chIndex:X1}"; // "@{0}DAC{1}",
                            }
                        } // if    
                        p.cmd = command1;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int targetId = -1;
                            // paraIn drops the '@' and the address, so "@01DAC3" gives "DAC3". The
                            // code argument is the hex of the first character's byte value, which
                            // is "40" for '@'.
                            string paraIn = command1.Substring(3);
                            string targetCommand = io.SetCmd(ref targetId, string.Format("{0:X2}", Convert.ToByte(command1[0])), $"CH{chIndex}_ALARM_MODE", paraIn, ref reC);
                            // A negative slot from SetCmd gives PARAMETER_ERROR; an online query
                            // below still replaces it.
                            if (targetId < 0)
                            {
                                ret = (short)SYSTEM_ERROR_CODE.PARAMETER_ERROR;
                            }
                            else
                            {
                                ret = 0;
                            }
                        }
                        // Online modules are always sent the command, and the result replaces the
                        // stored-list outcome.
                        if(!io.isOffline)
                        {
                            ret = io.doDCONCmd(p, ref cmdLen, p.cmd, ref reC, ref returnTick);
                        }
                        if (ret == (short)SYSTEM_ERROR_CODE.OK)
                        {
                            p.responseTime = returnTick;
                            p.rec = reC;

                            // The reply must begin with '!'; otherwise the call reports
                            // OUTPUT_FORMAT_ERROR.
                            if (reC[0] != '!')
                            {
                                ret = (short)SYSTEM_ERROR_CODE.OUTPUT_FORMAT_ERROR;
                            }
                        }
                    } // (io.module.moduleType == (short)CIO.TYPE.MULTI_AI)
                    break;
                case (short)CIO.Protocol.MODBUS_RTU:
                case (short)CIO.Protocol.MODBUS_ASCII:
                case (short)CIO.Protocol.MODBUS_TCP:
                    p.cmdType = (short)CMD_TYPE.ENABLE_AI_ALARM;
                    // The Modbus name differs from the DCON one, and the table lookup is made
                    // under it.
                    p.cmdName = $"{Var.CHStr(chIndex)}AI_ALARM_ENABLE_STATUS";
                    // The default coil address is 320 + chIndex, so chIndex 2 gives 322; a table
                    // entry can replace it.
                    ushort nAd2 = (ushort)(320 + chIndex);
                    ushort nAd = 0x0;
                    if (!ModbusTable.GetModbus(io, ref p, ref nAd, ref nAd2)) // if this function not defined by seting.cmd
                    {
                        Document.TLog(io.module.ID, $"{p.cmdName} not supported");
                    } // if
                    // The write goes out even when the lookup failed, using the default address;
                    // nAd is not passed to the write.
                    ret = ModFun.modWriteSingleCoil(io, ref p, nAd2, false);
                    break;
                default:
                    ret = (short)SYSTEM_ERROR_CODE.MODULE_NO_SUPPORT;
                    break;
            }

            return ret;
        }
    }
}
