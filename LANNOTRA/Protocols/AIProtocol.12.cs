/*
 * Builds and sends alarm, alarm-limit and sensor-port commands for analog input modules. For each
 * call, io.useProtocol chooses between a DCON ASCII exchange and a Modbus register or coil access.
 * Every method records its command type, name, command text, reply and response time in the
 * caller's CmdDebug, and returns an Int16 status code. DCON paths build a command from the
 * module's hex net address and send it through io.doDCONCmd unless io.isOffline. They then check
 * the reply's first character and parse fixed character positions. Modbus paths go through ModFun,
 * with addresses from ModbusTool.GetModbusCmd or computed from BaseAddr bases plus port, channel
 * or sensor offsets.
 */
using System;

namespace LANNOTRA
{
	public static partial class AIProtocol
    {
        // Get Leakage and Wire Alarm Status Commands: 
        public static Int16 Get_Leakage_AlarmStatus(CIO io, ref CmdDebug p, ref UInt32 LeakCh, ref UInt32 WireCh, Byte[] LeakBitArr, Byte[] WireBitArr)
        {
            // Reads the leakage and wire alarm masks into LeakCh and WireCh and fills the caller's
            // bit arrays from them. Only an AI module gets a DCON command; for any other module
            // type cmd stays empty. A protocol outside the DCON and Modbus cases matches no case
            // of the switch, so 0 is returned with the outputs untouched.
            Int16 b = 0;
            Int16 resTime = 0;
            Int16 status = 0;

            Int32 index = -1;
            string tmp = String.Empty;
            string descr = String.Empty;

            // On the Modbus path p is replaced by new CmdDebug objects, so these two values reach
            // the caller only on the DCON path.
            p.cmdType = Protocol.Rao;
            p.cmdName = "LEAKAGE_ALARM_STATUS";
            switch (io.useProtocol)
            {
                case Protocol.DCON:
                case Protocol.DCON_ASCII:

                    string cmd = String.Empty;
                    string rec = String.Empty;

                    if (io.module.moduleType == IO_Module.ModuleAI)
                    {
                        // X2 pads the address to two hex digits, so netAddress 1 gives "@01RAO".
                        cmd = String.Format("@{0:X2}RAO", io.netAddress);
                    }
                    else
                    {
                    }
                    p.cmd = cmd;

                    // Offline, nothing is sent and rec is set to a fixed reply whose alarm digits
                    // are both 0, so the parse below yields LeakCh = 0 and WireCh = 0.
                    if (io.isOffline)
                    {
                        rec = "!010000";
                        status = 0;
                    }
                    else
                    {
                        status = io.doDCONCmd(p, ref b, p.cmd, ref rec, ref resTime);
                    }

                    // A nonzero doDCONCmd status is returned as is. A reply that does not start
                    // with DCON.ret_success leaves status at 0 and writes no outputs.
                    if (status == 0)
                    {
                        p.responseTime = resTime;
                        p.rec = rec;

                        //DCON command success
                        if (rec[0] == DCON.ret_success)
                        {
                            // Only IDs containing "iSN104" are parsed. Other AI modules still end
                            // with status 0, and LeakCh and WireCh are left unchanged.
                            if (io.module.ID.IndexOf("iSN104") >= 0)
                            {
                                // Single hex digits are read from fixed positions: position 6
                                // holds the leak mask and position 5 the wire mask. For a reply
                                // "!010031", WireCh = 3 and LeakCh = 1.
                                LeakCh = Convert.ToUInt16(rec.Substring(6, 1), 16);
                                WireCh = Convert.ToUInt16(rec.Substring(5, 1), 16);

    					        // Each mask goes to Protocol.toBinary together with the module's
    					        // aiCh and the matching array. The arrays are not created here, so
    					        // the caller must supply them.
    					        Protocol.toBinary(LeakCh, io.module.aiCh, LeakBitArr);
                                Protocol.toBinary(WireCh, io.module.aiCh, WireBitArr);
                            }
                            else
                            {
                            }
                            status = 0;
                        }
                    }
                    break;

                case Protocol.MODBUS_RTU:
                case Protocol.MODBUS_TCP:
                case Protocol.MODBUS_MIX:
                    // These defaults are passed by ref to GetModbusCmd and stay in use for the
                    // coil read if it leaves them unchanged.
                    UInt16 chRegister = 0x0001;
                    UInt16 coilStatus = 288;

                    string modbusCmdName = string.Empty;

                    //LEAKAGE_ALARM_STATUS
                    Int16 aiCh = io.module.aiCh;
                    // p is replaced rather than reused. The caller's ref therefore ends up holding
                    // the last step's CmdDebug instead of the object it passed in; that is the
                    // wire step whenever that step runs.
                    p = new CmdDebug("");
                    p.cmdType = Protocol.Rao;
                    p.cmdName = "LEAK_ALARM_STATUS";
                    // An unsupported leak command is only logged. The coil read below still runs
                    // with whatever chRegister and coilStatus hold.
                    if (!ModbusTool.GetModbusCmd(io, ref p, 0, 1, ref chRegister, ref coilStatus))
                    { Document.TLog(io.module.ID, p.cmdName + " not supported"); }
                    byte[] LeakBitFlag = new byte[1]; 
                    // The coils are read into a one-byte buffer; on success its single byte
                    // becomes the leak mask.
                    status = ModFun.modReadCoils(io, ref p, chRegister, coilStatus, aiCh, 1, LeakBitFlag);
                    if (status == 0) 
                    { 
                        // The return status of this method reports a failed leak read even when
                        // the wire read that follows succeeds.
                        LeakCh = LeakBitFlag[0];
                        Protocol.toBinary(LeakCh, io.module.aiCh, LeakBitArr);
                    }

                    // The leak result is saved here because status is reused by the wire read.
                    Int16 leakStatus = status;
                    //WIRE
                    p = new CmdDebug("");
                    p.cmdType = Protocol.Rao;
                    p.cmdName = "WIRE_ALARM_STATUS";
                    // The same ref variables go in again, still holding the leak step's values
                    // when this call starts. Unlike the leak read, an unsupported wire command
                    // skips the read entirely.
                    if (!ModbusTool.GetModbusCmd(io, ref p, 0, 1, ref chRegister, ref coilStatus))
                    { Document.TLog(io.module.ID, p.cmdName + " not supported"); }
                    else
                    {
                        byte[] WireBitFlag = new byte[1]; 
                        status = ModFun.modReadCoils(io, ref p, chRegister, coilStatus, aiCh, 1, WireBitFlag);
                        if (status == 0) 
                        { 
                            WireCh = WireBitFlag[0];
                            Protocol.toBinary(WireCh, io.module.aiCh, WireBitArr);
                        }
                    }
                    // If both reads succeed, 0 is returned. If only the wire read fails, its
                    // status is returned.
                    if (leakStatus != 0) status = leakStatus;
                    break;
            }
            return status;
        }


        /// <summary>
        /// Sets one channel's high or low alarm limit; HiLo equal to Var.HIn selects high, any
        /// other value selects low. On DCON, the module ID and the channel decide how the limit is
        /// formatted: either Utility.Float2Str(limit, 5, 0) or Float2Str(limit, 3, 2). On Modbus,
        /// the limit is written to a single integer register. Unrecognised protocols return
        /// Protocol.invalidProtocol.
        /// </summary>
        public static Int16 SetDL30xAlarmLimit(CIO io, ref CmdDebug p, Int16 chIndex, Int16 HiLo, float limit)
        {
            Int16 resTime = 0;
            Int16 status = 0;

            Int16 error = 0;
            Int32 index = -1; 
            string tmp = String.Empty;

            p.cmdType = Protocol.SetAlarmLimit;
            // HiLo is used as an index into Var.HiLoStr, so it must be a valid index into that
            // array, or the name cannot be built.
            p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
            switch (io.useProtocol)
            {
                case Protocol.DCON:
                case Protocol.DCON_ASCII:
                    Int16 b = 0;
                    // Only AI modules build and send a command. Other module types leave status at
                    // 0 and send nothing.
                    if (io.module.moduleType == IO_Module.ModuleAI)
                    {
                        string cmd = String.Empty;
                        string rec = String.Empty;

                        if (io.module.moduleType == IO_Module.ModuleAI)
                        {
                            // IDs are matched by substring in the order written, and the first
                            // match wins. If no ID matches, cmd stays empty.
                            if (io.module.ID.IndexOf("CL213") >= 0)
                            {
                                //0,1,2: 9-5
                                if (chIndex == 0 || chIndex == 1 || chIndex == 2)
                                {
                                    // A '+' is prepended only for limit >= 0, so a negative limit
                                    // carries whatever sign Float2Str puts in its text.
                                    if (limit >= 0) tmp = String.Format("+{0}", Utility.Float2Str(limit, 5, 0));
                                    else tmp = String.Format("{0}", Utility.Float2Str(limit, 5, 0));

                                    // With netAddress 0x0A, chIndex 1 and HiLo == Var.HIn, this
                                    // gives "@0AHI+<limit text>C1". chIndex & 0x0f keeps only the
                                    // low hex digit, so channel 17 would be sent as 1.
                                    if (HiLo == Var.HIn) cmd = String.Format("@{0:X2}HI{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                                    else cmd = String.Format("@{0:X2}LO{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                                }
                                else  //3,4.5: 123.657
                                {
                                    // For this ID, channels 3 to 5 use the 3,2 width pair instead
                                    // of 5,0.
                                    if (limit >= 0) tmp = String.Format("+{0}", Utility.Float2Str(limit, 3, 2));
                                    else tmp = String.Format("{0}", Utility.Float2Str(limit, 3, 2));

                                    if (HiLo == Var.HIn) cmd = String.Format("@{0:X2}HI{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                                    else cmd = String.Format("@{0:X2}LO{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                                }
                            }
                            else if (io.module.ID.IndexOf("DL303") >= 0 || io.module.ID.IndexOf("CL211") >= 0 ||
                                     io.module.ID.IndexOf("CL212") >= 0 || io.module.ID.IndexOf("CL203") >= 0 ||
                                     io.module.ID.IndexOf("CL204") >= 0)
                            {
                                //0,1
                                if ((chIndex == 0 || chIndex == 1))
                                {
                                    tmp = String.Format("+{0}", Utility.Float2Str(limit, 5, 0));

                                    if (HiLo == Var.HIn) cmd = String.Format("@{0:X2}HI{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                                    else cmd = String.Format("@{0:X2}LO{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                                }
                                else
                                {
                                    if (limit >= 0) tmp = String.Format("+{0}", Utility.Float2Str(limit, 3, 2));
                                    else tmp = String.Format("{0}", Utility.Float2Str(limit, 3, 2));

                                    if (HiLo == Var.HIn) cmd = String.Format("@{0:X2}HI{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                                    else cmd = String.Format("@{0:X2}LO{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                                }
                            }
                            else if (io.module.ID.IndexOf("CL210") >= 0)
                            {
                                //0
                                if (chIndex == 0)
                                {
                                    tmp = String.Format("+{0}", Utility.Float2Str(limit, 5, 0));

                                    if (HiLo == Var.HIn) cmd = String.Format("@{0:X2}HI{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                                    else cmd = String.Format("@{0:X2}LO{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                                }
                                else
                                {
                                    if (limit >= 0) tmp = String.Format("+{0}", Utility.Float2Str(limit, 3, 2));
                                    else tmp = String.Format("{0}", Utility.Float2Str(limit, 3, 2));

                                    if (HiLo == Var.HIn) cmd = String.Format("@{0:X2}HI{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                                    else cmd = String.Format("@{0:X2}LO{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                                }
                            }
                            else if (io.module.ID.IndexOf("DL1050") >= 0)
                            {
                                //0
                                if (chIndex == 0)
                                {
                                    // Both branches for this ID format with the 3,2 pair.
                                    tmp = String.Format("+{0}", Utility.Float2Str(limit, 3, 2));

                                    if (HiLo == Var.HIn) cmd = String.Format("@{0:X2}HI{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                                    else cmd = String.Format("@{0:X2}LO{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                                }
                                else
                                {
                                    if (limit >= 0) tmp = String.Format("+{0}", Utility.Float2Str(limit, 3, 2));
                                    else tmp = String.Format("{0}", Utility.Float2Str(limit, 3, 2));

                                    if (HiLo == Var.HIn) cmd = String.Format("@{0:X2}HI{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                                    else cmd = String.Format("@{0:X2}LO{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                                }
                            }
                            else if (io.module.ID.IndexOf("DL1023") >= 0)
                            {
                                //3-7
                                if (chIndex < 0x03 || chIndex > 0x07)
                                {
                                    tmp = String.Format("+{0}", Utility.Float2Str(limit, 5, 0));

                                    if (HiLo == Var.HIn) cmd = String.Format("@{0:X2}HI{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                                    else cmd = String.Format("@{0:X2}LO{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                                }
                                else
                                {
                                    if (limit >= 0) tmp = String.Format("+{0}", Utility.Float2Str(limit, 3, 2));
                                    else tmp = String.Format("{0}", Utility.Float2Str(limit, 3, 2));

                                    if (HiLo == Var.HIn) cmd = String.Format("@{0:X2}HI{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                                    else cmd = String.Format("@{0:X2}LO{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                                }
                            }
                            else if (io.module.ID.IndexOf("DL1020") >= 0)
                            {
                                //1-5
                                if (chIndex < 0x01 || chIndex > 0x05)
                                {
                                    tmp = String.Format("+{0}", Utility.Float2Str(limit, 5, 0));

                                    if (HiLo == Var.HIn) cmd = String.Format("@{0:X2}HI{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                                    else cmd = String.Format("@{0:X2}LO{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                                }
                                else
                                {
                                    if (limit >= 0) tmp = String.Format("+{0}", Utility.Float2Str(limit, 3, 2));
                                    else tmp = String.Format("{0}", Utility.Float2Str(limit, 3, 2));

                                    if (HiLo == Var.HIn) cmd = String.Format("@{0:X2}HI{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                                    else cmd = String.Format("@{0:X2}LO{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                                }
                            }
                            else if (io.module.ID.IndexOf("DL1021") >= 0 || io.module.ID.IndexOf("DL1022") >= 0)
                            {
                                //2-6
                                if (chIndex < 0x02 || chIndex > 0x06)
                                {
                                    tmp = String.Format("+{0}", Utility.Float2Str(limit, 5, 0));

                                    if (HiLo == Var.HIn) cmd = String.Format("@{0:X2}HI{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                                    else cmd = String.Format("@{0:X2}LO{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                                }
                                else
                                {
                                    if (limit >= 0) tmp = String.Format("+{0}", Utility.Float2Str(limit, 3, 2));
                                    else tmp = String.Format("{0}", Utility.Float2Str(limit, 3, 2));

                                    if (HiLo == Var.HIn) cmd = String.Format("@{0:X2}HI{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                                    else cmd = String.Format("@{0:X2}LO{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                                }
                            }
                            else if (io.module.ID.IndexOf("DL1038") >= 0)
                            {
                                //4-8
                                string ch = "0";
                                // A module with more than 16 AI channels sends the channel as two
                                // hex digits, others as one, so chIndex 10 becomes "0A" or "A".
                                // The low-digit mask used by the other IDs is not applied here.
                                if (io.module.aiCh > 16)
                                    ch = chIndex.ToString("X2");
                                else
                                    ch = chIndex.ToString("X1");

                                // Channels 4 through 8 use the 3,2 pair; all others use 5,0.
                                if (chIndex < 0x04 || chIndex > 0x08)
                                {
                                    tmp = String.Format("+{0}", Utility.Float2Str(limit, 5, 0));

                                    if (HiLo == Var.HIn) cmd = String.Format("@{0:X2}HI{1}C{2}", io.netAddress, tmp, ch);
                                    else cmd = String.Format("@{0:X2}LO{1}C{2}", io.netAddress, tmp, ch);
                                }
                                else
                                {
                                    if (limit >= 0) tmp = String.Format("+{0}", Utility.Float2Str(limit, 3, 2));
                                    else tmp = String.Format("{0}", Utility.Float2Str(limit, 3, 2));

                                    if (HiLo == Var.HIn) cmd = String.Format("@{0:X2}HI{1}C{2:X}", io.netAddress, tmp, ch);
                                    else cmd = String.Format("@{0:X2}LO{1}C{2:X}", io.netAddress, tmp, ch);
                                }
                            }
                            else if (io.module.ID.IndexOf("DL301") >= 0 || io.module.ID.IndexOf("DL302") >= 0 ||
                                     io.module.ID.IndexOf("CL201") >= 0 || io.module.ID.IndexOf("CL202") >= 0 ||
                                     io.module.ID.IndexOf("CL207") >= 0 || io.module.ID.IndexOf("CL208") >= 0 ||
                                     io.module.ID.IndexOf("CL205") >= 0 || io.module.ID.IndexOf("CL206") >= 0)
                            {
                                //0
                                if (chIndex == 0)
                                {
                                    tmp = String.Format("+{0}", Utility.Float2Str(limit, 5, 0));

                                    if (HiLo == Var.HIn) cmd = String.Format("@{0:X2}HI{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                                    else cmd = String.Format("@{0:X2}LO{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                                }
                                else
                                {
                                    if (limit >= 0) tmp = String.Format("+{0}", Utility.Float2Str(limit, 3, 2));
                                    else tmp = String.Format("{0}", Utility.Float2Str(limit, 3, 2));

                                    if (HiLo == Var.HIn) cmd = String.Format("@{0:X2}HI{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                                    else cmd = String.Format("@{0:X2}LO{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                                }
                            }
                        }
                        p.cmd = cmd;

                        // When the module keeps an offline command list and is not remote8K, the
                        // command is also stored there under a value name such as
                        // CH2_HIGH_ALARM_LIMIT.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            index = -1;
                            // Substring(3) drops the '@' and the two address digits, so
                            // "@01HI+...C2" is stored as "HI+...C2".
                            string FBC8K_cmd = cmd.Substring(3);
                            string ValueName = String.Empty;
                            // Any HiLo other than Var.Lon is named as a high limit, matching how
                            // the command text treats HiLo.
                            if (HiLo == Var.Lon)
                                ValueName = String.Format("CH{0}_LOW_ALARM_LIMIT", chIndex);
                            else
                                ValueName = String.Format("CH{0}_HIGH_ALARM_LIMIT", chIndex);

                            // Convert.ToByte(cmd[0]) is the character code of the leading '@',
                            // written as two hex digits ("40"). rec is passed by ref, and when the
                            // module is offline it is the only source of the reply checked below.
                            io.SetCmd(ref index, String.Format("{0:X2}", Convert.ToByte(cmd[0])),ValueName , FBC8K_cmd, ref rec);

                            // A negative index marks a failed store. This status only survives
                            // when the module is offline, because the send below overwrites it.
                            if (index < 0)
                                status = (short)Protocol.DCON_SetOffLineValue_Fail;
                            else
                                status = Protocol.Success;
                        }

                        if (!io.isOffline)
                        {
                            status = io.doDCONCmd(p, ref b, p.cmd, ref rec, ref resTime);
                        }

                        // For a nonzero status, p gets no reply or response time, and the status
                        // is returned after the switch.
                        if (status == 0)
                        {
                            p.responseTime = resTime;
                            p.rec = rec;

                            //DCON command success
                            if (rec[0] != DCON.ret_success)
                            {
                                status = Protocol.badRecData;
                                return status;
                            }
                        }
                    }
                    break;

                case Protocol.MODBUS_RTU:
                case Protocol.MODBUS_TCP:
                case Protocol.MODBUS_MIX:
                    UInt16 chRegister = 0;
                    UInt16 regAddress = 0;
                    float data = limit;
                    string modbusCmdName = string.Empty;
                    // GetModbusCmd gets the first chance to set regAddress. The computed addresses
                    // below are used only when it returns false.
                    if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref chRegister, ref regAddress))
                    {
                        // chIndex -1 selects the single pair of limit registers of a CGC module.
                        // Any other channel adds its index to the AI Ch0 base; for example, a
                        // chIndex 3 low limit goes to BaseAddr.AI.Ch0_LowAlarmLimit + 3.
                        if (chIndex == -1)  //for CGC module
                        {
                            if (HiLo == Var.Lon) 
                                regAddress = (ushort)BaseAddr.CGC.Low_Limit;
                            else regAddress = (ushort)BaseAddr.CGC.High_Limit;
                        }
                        else
                        {
                            if (HiLo == Var.Lon) 
                                regAddress = (ushort)(BaseAddr.AI.Ch0_LowAlarmLimit + chIndex);
                            else regAddress = (ushort)(BaseAddr.AI.Ch0_HighAlarmLimit + chIndex);
                        }
                    }
                    // The float is cast to short, which drops the fraction toward zero: 25.9 is
                    // written as 25 and -3.7 as -3.
                    status = ModFun.modWriteInt(io, ref p, regAddress, (short)data);
                    break;

                default:
                    status = Protocol.invalidProtocol;
                    break;
            }
            return status;
        }

        /// <summary>
        /// Sets a gas module channel's high or low alarm limit. Unlike SetDL30xAlarmLimit, the DCON
        /// text always uses the Float2Str(limit, 5, 0) form with a '+' prepended, whatever the
        /// module ID or channel. The Modbus address is always computed from BaseAddr.GAS, without
        /// consulting GetModbusCmd.
        /// </summary>
        public static Int16 SetGASAlarmLimit(CIO io, ref CmdDebug p, Int16 chIndex, Int16 HiLo, float limit)
        {
            Int16 resTime = 0;
            Int16 status = 0;

            Int16 error = 0;
            Int32 index = -1;
            string tmp = String.Empty;

            p.cmdType = Protocol.SetAlarmLimit;
            p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
            switch (io.useProtocol)
            {
                case Protocol.DCON:
                case Protocol.DCON_ASCII:
                    Int16 b = 0;
                    // Only AI modules build and send a command; other types return 0 with nothing
                    // sent.
                    if (io.module.moduleType == IO_Module.ModuleAI)
                    {
                        string cmd = String.Empty;
                        string rec = String.Empty;

                        if (io.module.moduleType == IO_Module.ModuleAI)
                        {
                            tmp = String.Format("+{0}", Utility.Float2Str(limit, 5, 0));

                            if (HiLo == Var.HIn)
                                cmd = String.Format("@{0:X2}HI{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                            else cmd = String.Format("@{0:X2}LO{1}C{2:X}", io.netAddress, tmp, chIndex & 0x0f);
                        }
                        p.cmd = cmd;

                        // The offline command list is updated exactly as in SetDL30xAlarmLimit,
                        // and its status likewise survives only while the module is offline.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            index = -1;
                            string FBC8K_cmd = cmd.Substring(3);
                            string ValueName = string.Empty;
                            if (HiLo == Var.Lon)
                                ValueName = String.Format("CH{0}_LOW_ALARM_LIMIT", chIndex);
                            else
                                ValueName = String.Format("CH{0}_HIGH_ALARM_LIMIT", chIndex);

                            // The first field is the leading '@' as two hex digits; rec comes back
                            // by ref for the reply check below.
                            io.SetCmd(ref index, String.Format("{0:X2}", Convert.ToByte(cmd[0])), ValueName, FBC8K_cmd, ref rec);

                            if (index < 0)
                                status = (short)Protocol.DCON_SetOffLineValue_Fail;
                            else 
                                status = Protocol.Success;
                        }

                        if (!io.isOffline)
                        {
                            status = io.doDCONCmd(p, ref b, p.cmd, ref rec, ref resTime);
                        }

                        if (status == 0)
                        {
                            p.responseTime = resTime;
                            p.rec = rec;

                            //DCON command success
                            if (rec[0] != DCON.ret_success)
                            {
                                status = Protocol.badRecData;
                                return status;
                            }
                        }
                    }
                    break;

                case Protocol.MODBUS_RTU:
                case Protocol.MODBUS_TCP:
                case Protocol.MODBUS_MIX:
                    UInt16 chRegister = 0;
                    UInt16 regAddress = 0;
                    string modbusCmdName = string.Empty;
                    // Channel n's limit sits at the GAS base plus n; for example, chIndex 2 high
                    // goes to BaseAddr.GAS.High_Limit + 2. The limit is truncated to short before
                    // the write.
                    if (HiLo == Var.Lon) regAddress = (UInt16)(BaseAddr.GAS.Low_Limit + chIndex);
                    else regAddress = (UInt16)(BaseAddr.GAS.High_Limit + chIndex);

                    status = ModFun.modWriteInt(io, ref p, regAddress, (short)limit);
                    break;

                default:
                    status = Protocol.invalidProtocol;
                    break;
            }
            return status;
        }

        /// <summary>
        /// Reads how many sensors are defined on a port into sensorCnt. Every protocol value below
        /// MODBUS_RTU takes the DCON path; all others read an input register.
        /// </summary>
        public static Int16 GetCH_DefinedSensorCnt(CIO io, ref CmdDebug p, Int32 port, ref UInt16 sensorCnt)
        {
            Int16 b = 0;
            Int16 resTime = 0;
            Int16 status = 0;
            Int32 index = -1;
            string tmp = String.Empty;
            string descr = String.Empty;

            p.cmdType = Protocol.ReadData;
            p.cmdName = "PORT_" + port.ToString() + "_SENSOR_COUNT";
            if (io.useProtocol < Protocol.MODBUS_RTU)
            {
                string cmd = String.Empty;
                string rec = String.Empty;

                if (io.module.moduleType == IO_Module.ModuleAI)
                {
                    // port is sent as unpadded hex: port 2 at address 1 gives "@01NS2", and port
                    // 10 would be sent as "A".
                    cmd = String.Format("@{0:X2}NS{1:X}", io.netAddress, port);
                }
                else
                {
                }
                p.cmd = cmd;

                // When there is an offline command list, status is already set to success. A
                // module that is offline then has an empty rec, which is reported as a bad reply.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    status = Protocol.Success;
                }

                if (!io.isOffline)
                {
                    status = io.doDCONCmd(p, ref b, p.cmd, ref rec, ref resTime);
                }

                if (status == 0)
                {
                    p.responseTime = resTime;
                    p.rec = rec;

                    // On a '!' reply, the count is the two hex digits after the three-character
                    // prefix: "!0105" gives 5 and "!010C" gives 12.
                    if (rec.Length > 0 && rec[0] == '!')
                    {
                        sensorCnt = Convert.ToUInt16(rec.Substring(3, 2), 16);

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                        }
                        status = 0;
                    }
                    else status = (short)Protocol.badRecData;
                }
            }
            else //CL4 Protocol
            {
                UInt16 FC = 4;
                // There is one register per port, starting at DefinedSensorCnt; port 3 reads
                // BaseAddr.CL4.DefinedSensorCnt + 3 with function code 4.
                UInt16 regAddress = (UInt16)(BaseAddr.CL4.DefinedSensorCnt + port);

                UInt16 reg = 0;
                status = ModFun.modReadInt(io, ref p, FC, regAddress, ref reg);
                if (status == Protocol.Success)
                {
                    sensorCnt = reg;
                    // On success the count is also recorded as text under p.cmdName through
                    // UpdateDescr.
                    io.UpdateDescr(ref io, p.cmdName, sensorCnt.ToString());

                }
            }

            return status;
        }

        /// <summary>
        /// Asks the module to rescan the sensors on a port. cmdName is set only on the Modbus path,
        /// so a DCON call leaves p.cmdName as the caller had it.
        /// </summary>
        public static Int16 ReScanCH_Sensor(CIO io, ref CmdDebug p, Int32 port)
        {
            Int16 b = 0;
            Int16 resTime = 0;
            Int16 status = 0;

            p.cmdType = Protocol.SetAlarmLimit;
            if (io.useProtocol < Protocol.MODBUS_RTU)
            {
                string cmd = string.Empty;
                string rec = String.Empty;

                if (io.module.moduleType == IO_Module.ModuleAI)
                {
                    // Port 1 at address 1 gives "@01RS1".
                    cmd = string.Format("@{0:X2}RS{1:X}", io.netAddress, port);
                }
                else
                {
                }
                p.cmd = cmd;

                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                }

                // When the module is offline nothing is sent, rec stays empty, and the length
                // check below returns badRecData.
                if (!io.isOffline)
                {
                    status = io.doDCONCmd(p, ref b, p.cmd, ref rec, ref resTime);
                }

                if (status == 0)
                {
                    p.responseTime = resTime;
                    p.rec = rec;

                    // Only the leading '!' is checked; nothing in the reply is parsed.
                    if (rec.Length > 0 && rec[0] == '!')
                    {
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                        }
                        status = 0;
                    }
                    else status = (short)Protocol.badRecData;
                }
            }
            else //CL4 Protocol
            {
                p.cmdName = "RE_SCAN_SENSOR_PORT_" + port.ToString();
                // The coil address is the port number itself, and true is written to that coil.
                UInt16 coilAddress = (UInt16)port;
                status = ModFun.modWriteSingleCoil(io, ref p, coilAddress, true);
            }

            return status;
        }

        /// <summary>
        /// Reads the serial number of a defined sensor on a port as a 16-character hex string.
        /// </summary>
        public static Int16 GetCH_DefinedSensorSerialNo(CIO io, ref CmdDebug p, Int32 port, Int32 sensorIndex, ref string serialNo)
        {
            Int16 b = 0;
            Int16 resTime = 0;
            Int16 status = 0;
            Int32 index = -1;
            string tmp = String.Empty;
            string descr = String.Empty;

            p.cmdType = Protocol.ReadData;
            p.cmdName = "PORT_" + port.ToString() + "SENSORINDEX_" + sensorIndex.ToString() + "_SERIALNUMBER";
            if (io.useProtocol < Protocol.MODBUS_RTU)
            {
                string cmd = String.Empty;
                string rec = String.Empty;

                if (io.module.moduleType == IO_Module.ModuleAI)
                {
                    // The port is one hex digit and the sensor index two: port 2, sensorIndex 10
                    // at address 1 gives "@01SN20A".
                    cmd = String.Format("@{0:X2}SN{1:X1}{2:X2}", io.netAddress, 
                        port, sensorIndex);
                }
                else
                {
                }
                p.cmd = cmd;

                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                }

                // When the module is offline nothing is sent, so the empty rec fails the check
                // below and badRecData is returned.
                if (!io.isOffline)
                {
                    status = io.doDCONCmd(p, ref b, p.cmd, ref rec, ref resTime);
                }

                if (status == 0)
                {
                    p.responseTime = resTime;
                    p.rec = rec;

                    if (rec.Length > 0 && rec[0] == '!')
                    {
                        // The serial is the 16 characters after the three-character prefix, so a
                        // successful reply holds at least 19 characters.
                        serialNo = rec.Substring(3, 16);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                        }
                        status = 0;
                    }
                    else status = (short)Protocol.badRecData;
                }
            }
            else //CL4 Protocol
            {
                UInt16[] regValue = new UInt16[4];

                UInt16 FC = 4;
                // Each port spans 80 registers and each sensor 4, so port 1, sensor 2 reads from
                // the base + 88 through the base + 91.
                UInt16 regAddress = (UInt16)(port * 80 + sensorIndex * 4 + 
                                             BaseAddr.CL4.DefinedSensorSN);
                status = ModFun.modReadRegisters(io, ref p, FC, regAddress, 
                                                (byte)4, regValue);
                if (status == Protocol.Success)
                {
                    // The highest register goes first: registers 0x1111, 0x2222, 0x3333 and 0x4444
                    // at indexes 0 to 3 give "4444333322221111". That is the same 16-character
                    // length as the DCON serial.
                    serialNo = String.Format("{0:X4}{1:X4}{2:X4}{3:X4}", regValue[3], regValue[2], regValue[1], regValue[0]);
                    io.UpdateDescr(ref io, p.cmdName, serialNo);
                }
            }

            return status;
        }

        /// <summary>
        /// Reads one sensor's analog value on a port into ai; when the module is offline it reports
        /// 0 with success.
        /// </summary>
        public static Int16 GetCH_SensorAI(CIO io, ref CmdDebug p, Int32 port, Int32 sensorIndex, ref float ai)
        {
            Int16 b = 0;
            Int16 resTime = 0;
            Int16 status = 0;
            Int32 index = -1;
            string tmp = String.Empty;

            p.cmdType = Protocol.DebugNormal;
            // The name is built from the sensor index only, so readings from different ports share
            // the same cmdName.
            p.cmdName = Var.CHStr(sensorIndex) + "SENSOR_AI";
            if (io.useProtocol < Protocol.MODBUS_RTU)
            {
                string cmd = String.Empty;
                string rec = String.Empty;

                if (io.module.moduleType == IO_Module.ModuleAI)
                {
                    // Uses the '#' read form: port 1, sensorIndex 3 at address 2 gives "#02103".
                    cmd = String.Format("#{0:X2}{1:X1}{2:X2}", io.netAddress, port, sensorIndex);
                }
                else
                {
                }
                p.cmd = cmd;

                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    status = Protocol.Success;
                }

                if (!io.isOffline)
                {
                    status = io.doDCONCmd(p, ref b, p.cmd, ref rec, ref resTime);
                }

                if (status == 0)
                {
                    p.responseTime = resTime;
                    p.rec = rec;

                    // Offline, ai is forced to 0 and success is returned, whatever rec holds.
                    if (io.isOffline)
                    {
                        ai = 0;
                        status = Protocol.Success;
                    }
                    else
                    {
                        //DCON command success
                        if (rec[0] == '>')
                        {
                            // Everything after the '>' is parsed as a float using Var.provider's
                            // number format.
                            ai = Convert.ToSingle(rec.Substring(1), Var.provider);
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            { 
                            }
                            status = Protocol.Success;
                        }
                        else status = (short)Protocol.badRecData;
                    }
                }
            }
            else //CL4 Protocol
            {
                //sensorAI register
                UInt16 regData = 0;
                UInt16 fc = 4;
                // No base constant is added here: each port spans 20 registers, so port 2, sensor
                // 5 reads register 45.
                UInt16 regAddress = (UInt16)(port * 20 + sensorIndex);
                status = ModFun.modReadInt(io, ref p, fc, regAddress, ref regData);
                if (status == Protocol.Success)
                {
                    // The register holds hundredths, so 2345 becomes 23.45. Because the register
                    // is unsigned, results range from 0 to 655.35.
                    ai = regData / 100F;
                }
            }

            return status;
        }

        //new sensor count
        public static Int16 GetCH_UndefinedSensorCount(CIO io, ref CmdDebug p, Int32 port, ref UInt16 cnt)
        {
            // Reads the count of new sensors on a port into cnt. It follows
            // GetCH_DefinedSensorCnt, using the NSN command and the NewSensorCnt register instead.
            Int16 b = 0;
            Int16 resTime = 0;
            Int16 status = 0;
            Int32 index = -1;
            string tmp = String.Empty;
            string descr = String.Empty;

            p.cmdType = Protocol.ReadData;
            p.cmdName = "PORT_" + port.ToString() + "_NEWSENSOR_COUNT";
            if (io.useProtocol < Protocol.MODBUS_RTU)
            {
                string cmd = String.Empty;
                string rec = String.Empty;

                if (io.module.moduleType == IO_Module.ModuleAI)
                {
                    // Port 2 at address 1 gives "@01NSN2".
                    cmd = String.Format("@{0:X2}NSN{1:X1}", io.netAddress, port);
                }
                else
                {
                }
                p.cmd = cmd;

                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                }

                // When the module is offline nothing is sent; the empty rec then fails the '!'
                // check and badRecData is returned.
                if (!io.isOffline)
                {
                    status = io.doDCONCmd(p, ref b, p.cmd, ref rec, ref resTime);
                }

                if (status == 0)
                {
                    p.responseTime = resTime;
                    p.rec = rec;

                    if (rec.Length > 0 && rec[0] == '!')
                    {
                        // The count is the two hex digits after the three-character prefix, so
                        // "!0103" gives 3.
                        cnt = Convert.ToUInt16(rec.Substring(3, 2), 16);

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                        }
                        status = 0;
                    }
                    else status = (short)Protocol.badRecData;
                }
            }
            else //CL4 Protocol
            {
                UInt16 FC = 4;
                // There is one register per port, starting at NewSensorCnt, read with function
                // code 4.
                UInt16 regAddress = (UInt16)(BaseAddr.CL4.NewSensorCnt + port);

                UInt16 reg = 0;
                status = ModFun.modReadInt(io, ref p, FC, regAddress, ref reg);
                if (status == Protocol.Success)
                {
                    cnt = reg;
                    // On success the count is also recorded as text under p.cmdName through
                    // UpdateDescr.
                    io.UpdateDescr(ref io, p.cmdName, cnt.ToString());
                }
            }

            return status;
        }

        public static Int16 GetCH_UndefinedSensorSerialNo(CIO io, ref CmdDebug p, Int32 port, Int32 sensorIndex, ref string serialNo)
        {
            // Reads the serial number of a new sensor on a port; it follows
            // GetCH_DefinedSensorSerialNo with the SNN command and the UnDefinedSensorSN base.
            Int16 b = 0;
            Int16 resTime = 0;
            Int16 status = 0;
            Int32 index = -1;
            string tmp = String.Empty;
            string descr = String.Empty;

            p.cmdType = Protocol.ReadData;
            p.cmdName = "PORT_" + port.ToString() + "_NEW_SENSORINDEX_" + sensorIndex.ToString() + "_SERIALNUMBER";
            if (io.useProtocol < Protocol.MODBUS_RTU)
            {
                string cmd = String.Empty;
                string rec = String.Empty;

                if (io.module.moduleType == IO_Module.ModuleAI)
                {
                    // Port 2, sensorIndex 10 at address 1 gives "@01SNN20A".
                    cmd = String.Format("@{0:X2}SNN{1:X1}{2:X2}", io.netAddress, 
                        port, sensorIndex);
                }
                else
                {
                }
                p.cmd = cmd;

                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                }

                if (!io.isOffline)
                {
                    status = io.doDCONCmd(p, ref b, p.cmd, ref rec, ref resTime);
                }

                if (status == 0)
                {
                    p.responseTime = resTime;
                    p.rec = rec;

                    if (rec.Length > 0 && rec[0] == '!')
                    {
                        // Sixteen characters after the three-character prefix, the same layout as
                        // the defined-sensor reply.
                        serialNo = rec.Substring(3, 16);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                        }
                        status = 0;
                    }
                    else status = (short)Protocol.badRecData;
                }
            }
            else
            {
                UInt16[] regValue = new UInt16[4];

                UInt16 FC = 4;
                // Uses the same layout of 80 registers per port and 4 per sensor, offset from
                // UnDefinedSensorSN.
                UInt16 regAddress = (UInt16)(port * 80 + sensorIndex * 4 + BaseAddr.CL4.UnDefinedSensorSN);
                status = ModFun.modReadRegisters(io, ref p, FC, regAddress, (byte)4, regValue);
                if (status == Protocol.Success)
                {
                    // The register order is reversed as in the defined read. Unlike that method,
                    // the result is not passed to UpdateDescr.
                    serialNo = String.Format("{0:X4}{1:X4}{2:X4}{3:X4}",regValue[3],
                        regValue[2], regValue[1], regValue[0]);
                }
            }

            return status;
        }

        /// <summary>
        /// Writes sensorIndex for entry tempIndex on a port. On DCON, only a '!' reply counts as
        /// success; on Modbus, the index goes into one register.
        /// </summary>
        public static Int16 AssignedCH_SensorIndex(CIO io, ref CmdDebug p, Int32 port, Int32 tempIndex, Int32 sensorIndex)
        {
            Int16 b = 0;
            Int16 resTime = 0;
            Int16 status = 0;

            p.cmdType = Protocol.SetAlarmLimit;
            p.cmdName = "PORT_" + port.ToString() + "_ASSIGNED_NEW_SENSORINDEX_" + sensorIndex.ToString();
            if (io.useProtocol < Protocol.MODBUS_RTU)
            {
                string cmd, rec;
                cmd = String.Empty;
                rec = String.Empty;

                if (io.module.moduleType == IO_Module.ModuleAI)
                {
                    // Port 1, tempIndex 3, sensorIndex 7 at address 1 gives "@01AS10307"; both
                    // indexes are padded to two hex digits.
                    cmd = String.Format("@{0:X2}AS{1:X1}{2:X2}{3:X2}", io.netAddress, port, tempIndex, sensorIndex);
                }
                else
                {
                }
                p.cmd = cmd;

                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                }

                // When the module is offline nothing is sent, so the empty rec results in
                // badRecData.
                if (!io.isOffline)
                {
                    status = io.doDCONCmd(p, ref b, p.cmd, ref rec, ref resTime);
                }

                if (status == 0)
                {
                    p.responseTime = resTime;
                    p.rec = rec;

                    if (rec.Length > 0 && rec[0] == '!')
                    {
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                        }
                        status = 0;
                    }
                    else status = (short)Protocol.badRecData;
                }
            }
            else
            {
                // There are 20 registers per port, so port 1, tempIndex 3 writes sensorIndex to
                // AssignedSensorINDEX + 23. sensorIndex is cast to short for the write.
                UInt16 regAddress = (UInt16)(BaseAddr.CL4.AssignedSensorINDEX + port * 20 + tempIndex);
                status = ModFun.modWriteInt(io, ref p, regAddress, (short)sensorIndex);
            }

            return status;
        }

        public static Int16 GetCH_RemoveSensorCount(CIO io, ref CmdDebug p, Int32 port, ref UInt16 cnt)
        {
            // Reads the count of removed sensors on a port into cnt, using the NSR command on DCON
            // and the LostSensorCnt register on Modbus.
            Int16 b = 0;
            Int16 resTime = 0;
            Int16 status = 0;
            Int32 index = -1;
            string tmp = String.Empty;
            string descr = String.Empty;

            p.cmdType = Protocol.ReadData;
            p.cmdName = "PORT_" + port.ToString() + "_REMOVED_SENSOR_COUNT";
            if (io.useProtocol < Protocol.MODBUS_RTU)
            {
                string cmd = String.Empty;
                string rec = String.Empty;

                if (io.module.moduleType == IO_Module.ModuleAI)
                {
                    // Port 2 at address 1 gives "@01NSR2".
                    cmd = String.Format("@{0:X2}NSR{1:X1}", io.netAddress, port);
                }
                else
                {
                }
                p.cmd = cmd;

                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                }

                // When the module is offline nothing is sent; the empty rec then fails the '!'
                // check and badRecData is returned.
                if (!io.isOffline)
                {
                    status = io.doDCONCmd(p, ref b, p.cmd, ref rec, ref resTime);
                }

                if (status == 0)
                {
                    p.responseTime = resTime;
                    p.rec = rec;

                    if (rec.Length > 0 && rec[0] == '!')
                    {
                        // The count is the two hex digits after the three-character prefix, so
                        // "!010A" gives 10.
                        cnt = Convert.ToUInt16(rec.Substring(3, 2), 16);

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                        }
                        status = 0;
                    }
                    else status = (short)Protocol.badRecData;
                }
            }
            else //CL4 Protocol
            {
                UInt16 FC = 4;
                // There is one register per port, so port 2 reads LostSensorCnt + 2 with function
                // code 4.
                UInt16 regAddress = (UInt16)(BaseAddr.CL4.LostSensorCnt + port);

                UInt16 reg = 0;
                status = ModFun.modReadInt(io, ref p, FC, regAddress, ref reg);
                if (status == Protocol.Success)
                {
                    cnt = reg;
                    // On success the count is also recorded as text under p.cmdName through
                    // UpdateDescr.
                    io.UpdateDescr(ref io, p.cmdName, cnt.ToString());

                }
            }
            return status;
        }
    }
}
