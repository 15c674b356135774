// CFProtocol: the members that only CFProtocol.cs, CFProtocol.cs held,
// merged here because those files repeat the rest of the class and stay out of the build.
using System;

namespace LANNOTRA
{
    public static partial class CFProtocol
    {

        public static short SetLEDData_CF(CIO io, ref CmdDebug p, string data)
        {
            short num = 0;
            short returnedLength = 0;
            short responseTime = 0;
            p.cmdType = 11;
            p.cmdName = "LED_DATA";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string str = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == -1)
                    {
                        // data is inserted as given. Nothing goes to the offline list, and the
                        // command is sent even when io.isOffline is set.
                        str = string.Format("${0:X2}9{1}", io.netAddress, data);
                    }
                    else
                    {
                        return 13;
                    }
                    p.cmd = str;
                    num = io.doDCONCmd(p, ref returnedLength, str, ref rec, ref responseTime);
                    if (num == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        if (rec[0] != '!')
                        {
                            num = 12;
                        }
                    }
                    return num;

                case 1:
                case 2:
                case 3:
                    return 13;
            }
            return num;
        }


        public static short SetSync(CIO io, ref CmdDebug p)
        {
            short num = 0;
            short num2 = 0;
            short responseTime = 0;
            p.cmdType = 0xff;
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string str = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == -1)
                    {
                        // Sent without a module address. io.delayTime stays at 20 after the call.
                        str = "#**";
                    }
                    else
                    {
                        return 13;
                    }
                    p.cmd = str;
                    io.delayTime = 20;
                    num = io.doDCONCmd(p, ref num2, str, ref rec, ref responseTime);
                    return num;

                case 1:
                case 2:
                case 3:
                    return 13;
            }
            return num;
        }


        public static short Get93ZIndex(CIO io, ref CmdDebug p, short chIndex, ref short status)
        {
            short num = 0;
            short returnedLength = 0;
            short responseTime = 0;
            p.cmdType = -1;
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string str = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == -1)
                    {
                        return 13;
                    }
                    str = string.Format("${0:X2}S{1:X1}C{2:X1}Z", io.netAddress, io.slotLocate, chIndex);
                    p.cmd = str;
                    if (io.isOffline)
                    {
                        // Offline, the fixed reply parses as status 0.
                        rec = "!000";
                        num = 0;
                    }
                    else
                    {
                        num = io.doDCONCmd(p, ref returnedLength, str, ref rec, ref responseTime);
                    }
                    if (num == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        if (rec[0] != '!')
                        {
                            num = 12;
                        }
                        else
                        {
                            status = Convert.ToInt16(rec.Substring(3, 1));
                        }
                    }
                    return num;

                case 1:
                case 2:
                case 3:
                    return 13;
            }
            return num;
        }


        public static short GetSync_Encode(CIO io, ref CmdDebug p, short chIndex, ref int EncoderVal)
        {
            short num = 0;
            short returnedLength = 0;
            short responseTime = 0;
            p.cmdType = -1;
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string str3 = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == -1)
                    {
                        str3 = string.Format("${0:X2}Z{1:X1}", io.netAddress, chIndex);
                    }
                    p.cmd = str3;
                    if (io.isOffline)
                    {
                        // Offline, the fixed reply parses as an encoder value of 0.
                        rec = ">00000000";
                        num = 0;
                    }
                    else
                    {
                        num = io.doDCONCmd(p, ref returnedLength, p.cmd, ref rec, ref responseTime);
                    }
                    if (num == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        if (rec[0] != '>')
                        {
                            num = 12;
                        }
                        else
                        {
                            EncoderVal = Convert.ToInt32(rec.Substring(1, 8), 0x10);
                        }
                    }
                    return num;

                case 1:
                case 2:
                case 3:
                    return 13;
            }
            return num;
        }


        public static short SetSyncData(CIO io, ref CmdDebug p)
        {
            short num = 0;
            short num2 = 0;
            short responseTime = 0;
            p.cmdType = 0xff;
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string str = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == -1)
                    {
                        str = "#**";
                    }
                    // These timing fields stay changed on io after return. IDs starting with "87"
                    // skip the send, and the method returns 0 either way.
                    io.delayTime = 20;
                    io.retry = 1;
                    io.useTimeout = 50;
                    p.cmd = str;
                    if (io.module.ID.Substring(0, 2) != "87")
                    {
                        num = io.doDCONCmd(p, ref num2, p.cmd, ref rec, ref responseTime);
                    }
                    return 0;

                case 1:
                case 2:
                case 3:
                    return 13;
            }
            return num;
        }

        /// <summary>
        /// Turns float frequency reporting on or off. Only bit 0 of en is sent.
        /// </summary>
        public static short Set_FloatFreq(CIO io, ref CmdDebug p, short en) //7093,8093
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;

            p = new CmdDebug("");
            p.cmdType = 11;
            p.cmdName = String.Format("En_Float_Freq");

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    // Directly attached modules have no command here, so an empty command is sent.
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                    }
                    else
                    {
                        cmdStr = String.Format("~{0:X2}S{1:X1}F{2:X1}", io.netAddress, io.slotLocate, en&1);
                    }
                    p.cmd = cmdStr;
                    ret = io.doDCONCmd(p, ref size, p.cmd, ref recStr, ref respTime);
                    if (ret == 0)
                    {

                        p.responseTime = respTime;
                        p.rec = recStr;
                        if (recStr[0] != '!')
                        {
                            ret = 12;
                        }
                    }
                    break;
            }

            return ret;
        }


        /// <summary>
        /// Reads the float frequency setting from the single digit after "!AA".
        /// </summary>
        public static short Get_FloatFreq(CIO io, ref CmdDebug p, ref short en) //7093,8093
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;

            p = new CmdDebug("");
            p.cmdType = 10;
            p.cmdName = String.Format("En_Float_Freq");

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                    }
                    else
                    {
                        cmdStr = String.Format("~{0:X2}S{1:X1}F", io.netAddress, io.slotLocate);
                    }
                    p.cmd = cmdStr;
                    ret = io.doDCONCmd(p, ref size, p.cmd, ref recStr, ref respTime);
                    if (ret == 0)
                    {

                        p.responseTime = respTime;
                        p.rec = recStr;
                        if (recStr[0] != '!')
                            ret = 12;
                        else
                            en = Convert.ToInt16(recStr.Substring(3, 1));

                    }
                    break;
            }

            return ret;
        }




        public static short GetLEDData_CF(CIO io, ref CmdDebug p, ref short ledData)  // modbus don't support
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            
            p.cmdType = 10;
            p.cmdName = "LED_DATA";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        cmdStr = String.Format("${0:X2}9", io.netAddress);
                    }
                    else
                    {
                        return 13;
                    }
                    p.cmd = cmdStr;
                    ret = io.doDCONCmd(p, ref size, cmdStr, ref recStr, ref respTime);
                    if (ret == 0)
                    {

                        p.responseTime = respTime;
                        p.rec = recStr;
                        if (recStr[0] != '!')
                        {
                            ret = 12;
                        }
                        else
                        {
                            // Two hex digits of LED data follow "!AA".
                            ledData = Convert.ToInt16(recStr.Substring(3, 2), 16);
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    ret = 13; // CF functions 未正確執行
                    break;
            }
            return ret;
        }


        /// <summary>
        /// Restores defaults. This exists only for slot modules over DCON.
        /// </summary>
        public static short RecoverDefault_CF(CIO io, ref CmdDebug p)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        return 13; // not supported
                    }
                    else
                    {
                        cmdStr = String.Format("${0:X2}S{1:X1}XR", io.netAddress, io.slotLocate);
                    }
                    p.cmd = cmdStr;
                    ret = io.doDCONCmd(p, ref size, cmdStr, ref recStr, ref respTime);
                    if (ret == 0)
                    {

                        p.responseTime = respTime;
                        p.rec = recStr;
                        if (recStr[0] != '!')
                        {
                            ret = 12;
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    ret = 13; // CF functions 未正確執行
                    break;
            }
            return ret;
        }


        /*77和87的encode mode setting*/
        public static short SetEncoderMode_CF(CIO io, ref CmdDebug p, short chIndex, byte mode)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;


            p.cmdType = 11;
            p.cmdName = Var.CHStr(chIndex) + "ENCODER_MODE";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        cmdStr = String.Format("${0:X2}D{1:X1}{2:X1}", io.netAddress, chIndex, mode);
                    }
                    else
                    {
                        return 13;
                    }
                    p.cmd = cmdStr;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int index = -1;
                        string cmdBuff = cmdStr.Substring(3);
                        string cmdBuff2 = String.Format("{0:X2}", Convert.ToByte(cmdStr[0]));
                        string chX = "CH" + chIndex.ToString() + "_ENCODER_MODE";
                        io.SetCmd(ref index, cmdBuff2, chX, cmdBuff, ref recStr);
                        if (index < 0)
                        {
                            ret = (short)((short)15); // IP NOT found
                        }
                        else
                            ret = 0;
                    }
                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref size, cmdStr, ref recStr, ref respTime);
                    }
                    if (ret == 0)
                    {

                        p.responseTime = respTime;
                        p.rec = recStr;
                        if (recStr[0] != '!')
                        {
                            ret = 12;
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    ret = 13; // CF functions 未正確執行
                    break;
            }
            return ret;
        }


        /// <summary>
        /// Reads a slot module's write counter, 5 decimal digits after "!AA".
        /// </summary>
        public static short GetWriteCnt(CIO io, ref CmdDebug p, ref ushort cnt)
        {
            short size = 0;
            short ret = 0;
            short respTime = 0;
            p.cmdType = 10;
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmdStr = string.Empty;
                    string recStr = string.Empty;
                    if (io.module.moduleType == -1)  // directly RS-485
                    {
                        return 13;
                    }
                    else
                    {
                        cmdStr = String.Format("${0:X2}S{1:X1}W", io.netAddress, io.slotLocate);
                    }
                    p.cmd = cmdStr;
                    ret = io.doDCONCmd(p, ref size, cmdStr, ref recStr, ref respTime);
                    if (ret == 0)
                    {
                        p.responseTime = respTime;
                        p.rec = recStr;
                        if (recStr[0] != '!')
                        {
                            ret = 12;
                        }
                        else
                        {
                            cnt = Convert.ToUInt16(recStr.Substring(3, 5));
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    ret = 13; // CF functions 未正確執行
                    break;
            }
            return ret;
        }

    }
}
