// DALIProtocol: the members that only daliProtocol.cs, DALIProtocol.cs held,
// merged here because those files repeat the rest of the class and stay out of the build.
using System;
using System.Diagnostics;

namespace LANNOTRA
{
    public static partial class DALIProtocol
    {
        /// <summary>
        /// Sends controlType as the DALI command byte to address and returns DALI_SendRec's
        /// combined code. There is no DTR step, and the reply byte is not passed back to the
        /// caller.
        /// </summary>
        public static Int16 DALI_PowerControl(CIO io, ref CmdDebug p, Int16 address, Int16 controlType)
        {
            Int16 cmd, daliAddr, returnCode;
            Int16 daliResp = 0;
            Int64 wT = 0;
            Int16 respStatus = -1;
            String respStatusDesc = String.Empty;
            cmd = controlType;
            daliAddr = address;
            returnCode = -1;
            // Values outside 0–8 fall back to command 0, so controlType 12 and controlType -1 both
            // send command 0 instead of being refused.
            if ((int)cmd > 8 || (int)cmd < 0)
            {
                cmd = 0;
            }
            p.cmdType = CmdDebug.CT_SET;
            returnCode = DALI_SendRec(io, ref p, daliAddr, cmd, ref daliResp, ref respStatus, ref wT, ref respStatusDesc);
            return returnCode;
        }



        public static Int16 DALI_GoToSecene(CIO io, ref CmdDebug p, Int16 address, Int16 seceneIndex)
        {
            Int16 cmd, daliAddr, returnCode;
            Int16 daliResp = 0;
            Int64 wT = 0;
            Int16 respStatus = -1;
            String respStatusDesc = String.Empty;
            // Scene commands are 16 plus the index, so seceneIndex 3 gives command 19. This is
            // computed before the range check, which may then replace it.
            cmd = (Int16)(16 + seceneIndex);
            daliAddr = address;
            returnCode = -1;
            // An index outside 0–15 is still sent, as command 16, the same as index 0.
            if ((int)seceneIndex > 15 || (int)seceneIndex < 0)
            {
                cmd = 16;
            }
            p.cmdType = CmdDebug.CT_SET;
            returnCode = DALI_SendRec(io, ref p, daliAddr, cmd, ref daliResp, ref respStatus, ref wT, ref respStatusDesc);
            return returnCode;
        }


        /// <summary>
        /// 最大功率 256 (0~255)    
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <param name="address"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        public static Int16 DALI_SetLampLevel(CIO io, ref CmdDebug p, Int16 address, Int16 level)
        {
            // Takes two bus transactions: DALI_ToDTR loads level first, then level goes as direct
            // arc power to address with its selector bit (bit 0) clear. It is not masked, so it
            // must be 0–255.
            Int16 cmd, daliAddr, returnCode;
            Int16 daliResp = 0;
            Int64 wT = 0;
            Int16 respStatus = -1;
            String respStatusDesc = String.Empty;
            cmd = level;
            // Example: address 7 becomes 6, and address 6 stays 6.
            daliAddr = (Int16)(address & 0xFE);
            returnCode = -1;
            // 將要設定的值寫入暫存器
            DALI_ToDTR(io, ref p, level);
            p.cmdType = CmdDebug.CT_SET;
            // The returned value is the combined code of this arc-power transaction only; the code
            // from DALI_ToDTR is not kept.
            returnCode = DALI_SendRec(io, ref p, daliAddr, cmd, ref daliResp, ref respStatus, ref wT, ref respStatusDesc);
            return returnCode;
        }


        /// <summary>
        /// Sends query command 160 to address. The reply byte is copied into level only when the
        /// combined code is 0; any other code leaves level as the caller passed it. Code 0 is
        /// returned for any final respStatus from 3 to 7.
        /// </summary>
        public static Int16 DALI_GetLampLevel(CIO io, ref CmdDebug p, Int16 address, ref Int16 level)
        {
            Int16 cmd = 160;
            Int16 daliAddr = address;
            Int16 returnCode = -1;
            Int16 daliResp = 0;
            Int64 wT = 0;
            Int16 respStatus = -1;
            String respStatusDesc = String.Empty;
            p.cmdType = CmdDebug.CT_GET;
            returnCode = DALI_SendRec(io, ref p, daliAddr, cmd, ref daliResp, ref respStatus, ref wT, ref respStatusDesc);
            if (returnCode == 0)
            {
                level = daliResp;
            }
            return returnCode;
        }


        /// <summary>
        /// Same query shape as DALI_GetLampLevel, with command 161. level changes only when the
        /// combined code is 0.
        /// </summary>
        public static Int16 DALI_GetMaxLevel(CIO io, ref CmdDebug p, Int16 address, ref Int16 level)
        {
            Int16 cmd = 161;
            Int16 daliAddr = address;
            Int16 returnCode = -1;
            Int16 daliResp = 0;
            Int64 wT = 0;
            Int16 respStatus = -1;
            String respStatusDesc = String.Empty;
            p.cmdType = CmdDebug.CT_GET;
            returnCode = DALI_SendRec(io, ref p, daliAddr, cmd, ref daliResp, ref respStatus, ref wT, ref respStatusDesc);
            if (returnCode == 0)
            {
                level = daliResp;
            }
            return returnCode;
        }


        /// <summary>
        /// Command 162, read the same way. A reply byte of 25 with code 0 sets level to 25, while a
        /// timeout (-1) leaves level untouched.
        /// </summary>
        public static Int16 DALI_GetMinLevel(CIO io, ref CmdDebug p, Int16 address, ref Int16 level)
        {
            Int16 cmd = 162;
            Int16 daliAddr = address;
            Int16 returnCode = -1;
            Int16 daliResp = 0;
            Int64 wT = 0;
            Int16 respStatus = -1;
            String respStatusDesc = String.Empty;
            p.cmdType = CmdDebug.CT_GET;
            returnCode = DALI_SendRec(io, ref p, daliAddr, cmd, ref daliResp, ref respStatus, ref wT, ref respStatusDesc);
            if (returnCode == 0)
            {
                level = daliResp;
            }
            return returnCode;
        }


        /// <summary>
        /// Command 163, parsed like the other level queries: the single reply byte becomes level
        /// when the code is 0.
        /// </summary>
        public static Int16 DALI_GetPowerONLevel(CIO io, ref CmdDebug p, Int16 address, ref Int16 level)
        {
            Int16 cmd = 163;
            Int16 daliAddr = address;
            Int16 returnCode = -1;
            Int16 daliResp = 0;
            Int64 wT = 0;
            Int16 respStatus = -1;
            String respStatusDesc = String.Empty;
            p.cmdType = CmdDebug.CT_GET;
            returnCode = DALI_SendRec(io, ref p, daliAddr, cmd, ref daliResp, ref respStatus, ref wT, ref respStatusDesc);
            if (returnCode == 0)
            {
                level = daliResp;
            }
            return returnCode;
        }


        /// <summary>
        /// Command 164. The reply is copied without masking, so level holds whatever byte
        /// DALI_SendRec produced: 0–255, taken either from a DCON two-hex-digit field or from the
        /// high byte of a Modbus register.
        /// </summary>
        public static Int16 DALI_GetSystemFailureLevel(CIO io, ref CmdDebug p, Int16 address, ref Int16 level)
        {
            Int16 cmd = 164;
            Int16 daliAddr = address;
            Int16 returnCode = -1;
            Int16 daliResp = 0;
            Int64 wT = 0;
            Int16 respStatus = -1;
            String respStatusDesc = String.Empty;
            p.cmdType = CmdDebug.CT_GET;
            returnCode = DALI_SendRec(io, ref p, daliAddr, cmd, ref daliResp, ref respStatus, ref wT, ref respStatusDesc);
            if (returnCode == 0)
            {
                level = daliResp;
            }
            return returnCode;
        }



        /// <summary>
        /// 最大功率 256 (0~255)    
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <param name="address"></param>
        /// <param name="maxLevel"></param>
        /// <returns></returns>
        public static Int16 DALI_SetMaxLevel(CIO io, ref CmdDebug p, Int16 address, Int16 maxLevel)
        {
            // Runs two bus transactions. First DALI_ToDTR loads maxLevel and waits in Delay100;
            // then command 42 goes to address. maxLevel reaches the device only through the first
            // step, and only the second transaction's code is returned.
            Int16 cmd, daliAddr, returnCode;
            Int16 daliResp = 0;
            Int64 wT = 0;
            Int16 respStatus = -1;
            String respStatusDesc = String.Empty;
            cmd = 42;
            daliAddr = address;
            returnCode = -1;
            // 將要設定的值寫入暫存器
            DALI_ToDTR(io, ref p, maxLevel);
            p.cmdType = CmdDebug.CT_SET;
            returnCode = DALI_SendRec(io, ref p, daliAddr, cmd, ref daliResp, ref respStatus, ref wT, ref respStatusDesc);
            return returnCode;
        }



        /// <summary>
        /// 最大功率 256 (0~255)    
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <param name="address"></param>
        /// <param name="minLevel"></param>
        /// <returns></returns>
        public static Int16 DALI_SetMinLevel(CIO io, ref CmdDebug p, Int16 address, Int16 minLevel)
        {
            // Same two-step pattern as DALI_SetMaxLevel, with command 43. minLevel reaches
            // DALI_ToDTR unmasked, and on the Modbus path a value above 255 would add into the
            // address byte of the word that SendDaliCmd builds.
            Int16 cmd, daliAddr, returnCode;
            Int16 daliResp = 0;
            Int64 wT = 0;
            Int16 respStatus = -1;
            String respStatusDesc = String.Empty;
            cmd = 43;
            daliAddr = address;
            returnCode = -1;
            // 將要設定的值寫入暫存器
            DALI_ToDTR(io, ref p, minLevel);
            p.cmdType = CmdDebug.CT_SET;
            returnCode = DALI_SendRec(io, ref p, daliAddr, cmd, ref daliResp, ref respStatus, ref wT, ref respStatusDesc);
            return returnCode;
        }



        /// <summary>
        /// 最大功率 256 (0~255)    
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <param name="address"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        public static Int16 DALI_SetSystemFailureLevel(CIO io, ref CmdDebug p, Int16 address, Int16 level)
        {
            // Command 44 is sent after level is loaded through DALI_ToDTR. As in the other
            // two-step setters, level is passed on without masking.
            Int16 cmd, daliAddr, returnCode;
            Int16 daliResp = 0;
            Int64 wT = 0;
            Int16 respStatus = -1;
            String respStatusDesc = String.Empty;
            cmd = 44;
            daliAddr = address;
            returnCode = -1;
            // 將要設定的值寫入暫存器
            DALI_ToDTR(io, ref p, level);
            p.cmdType = CmdDebug.CT_SET;
            returnCode = DALI_SendRec(io, ref p, daliAddr, cmd, ref daliResp, ref respStatus, ref wT, ref respStatusDesc);
            return returnCode;
        }



        /// <summary>
        /// 最大功率 256 (0~255)    
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <param name="address"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        public static Int16 DALI_SetPowerONLevel(CIO io, ref CmdDebug p, Int16 address, Int16 level)
        {
            // Command 45 follows the DTR load. Each setter of this kind costs two DALI_SendRec
            // polling rounds plus the Delay100 busy-wait inside DALI_ToDTR.
            Int16 cmd, daliAddr, returnCode;
            Int16 daliResp = 0;
            Int64 wT = 0;
            Int16 respStatus = -1;
            String respStatusDesc = String.Empty;
            cmd = 45;
            daliAddr = address;
            returnCode = -1;
            // 將要設定的值寫入暫存器
            DALI_ToDTR(io, ref p, level);
            p.cmdType = CmdDebug.CT_SET;
            returnCode = DALI_SendRec(io, ref p, daliAddr, cmd, ref daliResp, ref respStatus, ref wT, ref respStatusDesc);
            return returnCode;
        }



        /// <summary>
        /// 最大功率 256 (0~255)    
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <param name="address"></param>
        /// <param name="time"></param>
        /// <returns></returns>
        public static Int16 DALI_SetFadeTime(CIO io, ref CmdDebug p, Int16 address, Int16 time)
        {
            // time & 15 keeps the low four bits before the DTR load, so time 18 becomes 2 and 15
            // stays 15. Command 46 follows. DALI_GetFadeParameter splits its reply into nibbles of
            // the same 0–15 range.
            Int16 cmd, daliAddr, returnCode;
            Int16 daliResp = 0;
            Int64 wT = 0;
            Int16 respStatus = -1;
            String respStatusDesc = String.Empty;
            cmd = 46;
            daliAddr = address;
            returnCode = -1;
            // 將要設定的值寫入暫存器
            DALI_ToDTR(io, ref p, (Int16)(time & 15));
            p.cmdType = CmdDebug.CT_SET;
            returnCode = DALI_SendRec(io, ref p, daliAddr, cmd, ref daliResp, ref respStatus, ref wT, ref respStatusDesc);
            return returnCode;
        }



        /// <summary>
        /// 最大功率 256 (0~255)    
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <param name="address"></param>
        /// <param name="rate"></param>
        /// <returns></returns>
        public static Int16 DALI_SetFadeRate(CIO io, ref CmdDebug p, Int16 address, Int16 rate)
        {
            // Works like DALI_SetFadeTime but sends command 47. rate is masked to 0–15, so 20 is
            // sent as 4.
            Int16 cmd, daliAddr, returnCode;
            Int16 daliResp = 0;
            Int64 wT = 0;
            Int16 respStatus = -1;
            String respStatusDesc = String.Empty;
            cmd = 47;
            daliAddr = address;

            returnCode = -1;
            // 將要設定的值寫入暫存器
            DALI_ToDTR(io, ref p, (Int16)(rate & 15));
            p.cmdType = CmdDebug.CT_SET;
            returnCode = DALI_SendRec(io, ref p, daliAddr, cmd, ref daliResp, ref respStatus, ref wT, ref respStatusDesc);
            return returnCode;
        }



        /// <summary>
        /// 最大功率 256 (0~255)    
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <param name="address"></param>
        /// <param name="seceneIndex"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        public static Int16 DALI_StoreSeceneLevel(CIO io, ref CmdDebug p, Int16 address, Int16 seceneIndex, Int16 level)
        {
            // The command is 64 plus seceneIndex, so index 2 gives 66. seceneIndex is added as
            // given. level goes through DTR first, so this also takes two transactions.
            Int16 cmd, daliAddr, returnCode;
            Int16 daliResp = 0;
            Int64 wT = 0;
            Int16 respStatus = -1;
            String respStatusDesc = String.Empty;
            cmd = (Int16)(64 + seceneIndex);
            daliAddr = address;
            returnCode = -1;
            // 將要設定的值寫入暫存器
            DALI_ToDTR(io, ref p, level);
            p.cmdType = CmdDebug.CT_SET;
            returnCode = DALI_SendRec(io, ref p, daliAddr, cmd, ref daliResp, ref respStatus, ref wT, ref respStatusDesc);
            return returnCode;
        }



        /// <summary>
        /// Sends query command 176 plus sceneIndex; scene 4 sends 180. level takes the reply byte
        /// only when the code is 0.
        /// </summary>
        public static Int16 DALI_GetSceneLevel(CIO io, ref CmdDebug p, Int16 address, Int16 sceneIndex, ref Int16 level)
        {
            Int16 cmd = (Int16)(176 + sceneIndex);
            Int16 daliAddr = address;
            Int16 returnCode = -1;
            Int16 daliResp = 0;
            Int64 wT = 0;
            Int16 respStatus = -1;
            String respStatusDesc = String.Empty;
            p.cmdType = CmdDebug.CT_GET;
            returnCode = DALI_SendRec(io, ref p, daliAddr, cmd, ref daliResp, ref respStatus, ref wT, ref respStatusDesc);
            if (returnCode == 0)
            {
                level = daliResp;
            }
            return returnCode;
        }


        /// <summary>
        /// Sends 80 plus seceneIndex, so scene 1 gives 81. There is no DTR step: the command byte
        /// alone names the scene.
        /// </summary>
        public static Int16 DALI_ClearSecene(CIO io, ref CmdDebug p, Int16 address, Int16 seceneIndex)
        {
            Int16 cmd, daliAddr, returnCode;
            Int16 daliResp = 0;
            Int64 wT = 0;
            Int16 respStatus = -1;
            String respStatusDesc = String.Empty;
            cmd = (Int16)(80 + seceneIndex);
            daliAddr = address;
            returnCode = -1;
            p.cmdType = CmdDebug.CT_SET;
            returnCode = DALI_SendRec(io, ref p, daliAddr, cmd, ref daliResp, ref respStatus, ref wT, ref respStatusDesc);
            return returnCode;
        }



        /// <summary>
        /// Sends query command 144. When the code is 0, Protocol.toBinary splits the reply byte
        /// into eight 0/1 entries, and each entry indexes boolPower, so 0 yields false and 1 yields
        /// true. All eight flags are written together; none is touched when the code is nonzero.
        /// </summary>
        public static Int16 DALI_GetGearStatus(CIO io, ref CmdDebug p, Int16 address, ref Boolean gearStatus, ref Boolean lampStatus, ref Boolean isPowerON, ref Boolean limitError, ref Boolean fadingEnd, ref Boolean isResetState, ref Boolean isMissingShortAddress, ref Boolean isPowerFailure)
        {
            Int16 cmd = 144;
            Int16 daliAddr = address;
            Int16 returnCode = -1;
            bool[] boolPower = { false, true }; //int 1->0
            Int16 daliResp = 0;
            Int64 wT = 0;
            Int16 respStatus = -1;
            String respStatusDesc = String.Empty;
            Byte[] bitArry = new Byte[8];

            p.cmdType = CmdDebug.CT_GET;
            returnCode = DALI_SendRec(io, ref p, daliAddr, cmd, ref daliResp, ref respStatus, ref wT, ref respStatusDesc);
            if (returnCode == 0)
            {
                // bitArry[0] feeds gearStatus and bitArry[7] feeds isPowerFailure. Which bit of
                // daliResp lands in each slot is decided by Protocol.toBinary.
                Protocol.toBinary((UInt32)daliResp, 8, bitArry);
                gearStatus = boolPower[bitArry[0]];
                lampStatus = boolPower[bitArry[1]];
                isPowerON = boolPower[bitArry[2]];
                limitError = boolPower[bitArry[3]];
                fadingEnd = boolPower[bitArry[4]];
                isResetState = boolPower[bitArry[5]];
                isMissingShortAddress = boolPower[bitArry[6]];
                isPowerFailure = boolPower[bitArry[7]];
            }
            return returnCode;
        }



        /// <summary>
        /// Sends query command 152. The reply byte becomes dtr only when the combined code is 0.
        /// </summary>
        public static Int16 DALI_GetDTRValue(CIO io, ref CmdDebug p, Int16 address, ref Int16 dtr)
        {
            Int16 cmd = 152;
            Int16 daliAddr = address;
            Int16 returnCode = -1;
            Int16 daliResp = 0;
            Int64 wT = 0;
            Int16 respStatus = -1;
            String respStatusDesc = String.Empty;
            p.cmdType = CmdDebug.CT_GET;
            returnCode = DALI_SendRec(io, ref p, daliAddr, cmd, ref daliResp, ref respStatus, ref wT, ref respStatusDesc);
            if (returnCode == 0)
            {
                dtr = daliResp;
            }
            return returnCode;
        }



        /// <summary>
        /// Sends 112 plus the group index to removeOutAddr, so group 5 gives 117. DALI_AddToGroup
        /// uses 96 plus the index instead.
        /// </summary>
        public static Int16 DALI_RemoveFromGroup(CIO io, ref CmdDebug p, Int16 removeOutAddr, Int16 removeOutGroupIndex)
        {
            Int16 cmd, daliAddr, returnCode;
            Int16 daliResp = 0;
            Int64 wT = 0;
            Int16 respStatus = -1;
            String respStatusDesc = String.Empty;
            cmd = (Int16)(112 + removeOutGroupIndex);
            daliAddr = removeOutAddr;
            returnCode = -1;
            p.cmdType = CmdDebug.CT_SET;
            returnCode = DALI_SendRec(io, ref p, daliAddr, cmd, ref daliResp, ref respStatus, ref wT, ref respStatusDesc);
            return returnCode;
        }


        /// <summary>
        /// 傳入array長度得為 16
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <param name="querryAddress"></param>
        /// <param name="groupsArr"></param>
        /// <returns></returns>
        public static Int16 DALI_ShowAddressInGroups(CIO io, ref CmdDebug p, Int16 querryAddress, Byte[] groupsArr)
        {

            // Sends two queries, 192 and 193, to the same address and merges the two reply bytes
            // into one 16-bit mask written into groupsArr. The returned code belongs to the second
            // query only.
            Int16 cmdL, cmdH, daliAddr, returnCode;
            Int16 daliResp = 0, daliRespH, daliRespL;
            Int64 wT = 0;
            Int16 respStatus = -1;
            String respStatusDesc = String.Empty;
            // DALI_ShowAddressInGroups 需分成 低八位 與 高八位 兩段來傳遞
            // 使兩個指令各為8位, 通訊格式裡的 Address 欄位才能讓DALI Job採正確的解析
            cmdL = 192;  // 192~207是命令
            cmdH = 193;
            daliAddr = querryAddress;

            returnCode = -1;
            p.cmdType = CmdDebug.CT_SET;
            returnCode = DALI_SendRec(io, ref p, daliAddr, cmdL, ref daliResp, ref respStatus, ref wT, ref respStatusDesc);
            // daliResp is shared by both calls, so the first reply must be copied here before the
            // second DALI_SendRec overwrites it.
            daliRespL = daliResp;

            p.cmdType = CmdDebug.CT_SET;
            returnCode = DALI_SendRec(io, ref p, daliAddr, cmdH, ref daliResp, ref respStatus, ref wT, ref respStatusDesc);
            daliRespH = daliResp;

            Byte[] bitArry = new Byte[16];
            // The reply to 193 is the high byte. For example, high 1 and low 128 give 1*256 + 128
            // = 384, which toBinary spreads over 16 slots as one 0/1 byte each.
            Protocol.toBinary((UInt32)(daliRespH * 256 + daliRespL), 16, bitArry);
            // Exactly 16 entries of groupsArr are written; any entries beyond index 15 in a longer
            // array keep their old values.
            for (int index = 0; index < 16; index++)
            {
                groupsArr[index] = bitArry[index];
            }
            return returnCode;
        }



        /// <summary>       
        /// 本函式呼叫SendDaliCmd()去要求下載DALI命令, 沒有拋出例外
        /// 輪詢GetDaliRespAndStatus()函式去得到回應及執行狀態, 沒有拋出例外
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <param name="daliAddr"></param>
        /// <param name="daliCmd"></param>
        /// <param name="daliResp"></param>
        /// <param name="respStatus"></param>
        /// <returns>-1:  ComPort exception</returns>
        public static Int16 DALI_SendRec(CIO io, ref CmdDebug p, Int16 daliAddr, Int16 daliCmd, ref Int16 daliResp, ref Int16 respStatus, ref Int64 wT, ref String respStatusDesc)
        {
            // Sends one DALI frame and then polls for its outcome. SendDaliCmd writes the command
            // through the private tmpDbg. If that succeeds, GetDaliRespAndStatus is polled with
            // index 0 until respStatus reaches 3 or io.useTimeout ticks have passed since entry.
            // The reply byte, status, elapsed ticks and status text return through the ref
            // parameters, and the caller's p receives the sent command and the last reply.
            // p.cmdType ends as CT_GET whenever polling ran.
            Int16 returnCode = -1;
            Int16 statusCode = -1;
            String desc = String.Empty;
            CmdDebug tmpDbg = new CmdDebug("DALISendRec");
            // Text for each respStatus value from 0 to 7. Only values 3 and above are looked up,
            // at the moment polling stops.
            String[] status = new String[8];
            status[0] = "no command";
            status[1] = "command to be executed";
            status[2] = "executing command";
            status[3] = "command finished and answer not available";
            status[4] = "command finished and no answer received";
            status[5] = "command finished and answer got data";
            status[6] = "command finished and invalid data in answer";
            status[7] = "command finished and answer too early";
            HiPerfTimer pt = new HiPerfTimer();
            // st is taken before the send, so io.useTimeout limits the send and the polling
            // together, and wT is measured from this same point.
            Double st = pt.GetTicks();



            p.cmdType = CmdDebug.CT_SET;
            desc = p.cmdName;
            if (daliAddr == 255)
            {
                // Do Broadcast
            }
            else
            {
                // Do Point to Point
            }
            // sendTwice only chooses cmdIndex 1 instead of 0. With 1, SendDaliCmd sends "DC1"
            // rather than "DC0" on DCON, or writes register 33 rather than 32 on Modbus. Polling
            // still reads index 0 in both cases.
            if (p.sendTwice == true)
            {
                returnCode = (Int16)SendDaliCmd(io, ref tmpDbg, daliAddr, daliCmd, 1);
            }
            else
            {
                returnCode = (Int16)SendDaliCmd(io, ref tmpDbg, daliAddr, daliCmd, 0);
            }
            // Copies what SendDaliCmd recorded on tmpDbg, so the caller's p shows the frame that
            // was actually sent.
            p.cmdName = tmpDbg.cmdName;
            p.cmd = tmpDbg.cmd;


            if (returnCode == 0)
            {
                // If io.useTimeout is zero or less, the loop body never runs; statusCode stays -1
                // and the whole result is -1.
                while ((pt.GetTicks() - st) < io.useTimeout)
                {
                    p.cmdType = CmdDebug.CT_GET;
                    statusCode = (Int16)GetDaliRespAndStatus(io, ref tmpDbg, 0, ref daliResp, ref respStatus);
                    if (statusCode == 0)
                    {
                        // p.rec is refreshed on every successful poll, so after a timeout it holds
                        // the last reply seen.
                        p.rec = tmpDbg.rec;
                        // respStatus 0–2 keeps polling; 3–7 all count as finished, whether or not
                        // data came back. A failed poll also just keeps the loop going until the
                        // timeout.
                        if ((respStatus >= 3))
                        {
                            // wT is counted in HiPerfTimer ticks, the same unit the loop compares
                            // against io.useTimeout.
                            wT = (Int64)(pt.GetTicks() - st);
                            respStatusDesc = status[respStatus];
                            break;
                        }
                    }
                }
                // Without this line, a timeout after polls that succeeded but still showed
                // respStatus 0–2 would leave statusCode at 0, and the result would read as
                // success.
                if (statusCode == 0 && respStatus < 3) statusCode = -1;
            }

            // Puts the send code in the high byte and the last poll code in the low byte. Both
            // zero gives 0, and a send of 0 with a last poll of 12 gives 12. A failed send, a
            // loop that never ran, or a timeout before respStatus reached 3 leaves statusCode at
            // -1; its all-ones bits make the whole result -1.
            returnCode = (Int16)((returnCode << 8) | statusCode);
            return returnCode;
        }


        public static Int16 GetDaliExecuteStatus(CIO io, ref CmdDebug p, ref Int16 status, Byte[] bitArry)
        {
            Int16 returnCode = 0;
            Int16 slot = 0;
            Int16 responseTime = 0;

            p.cmdType = CmdDebug.CT_GET;
            switch (io.useProtocol)
            {
                case (-1):   //DCON protocol
                case 0:      // Modbus ASCII protocol
                    {
                        string sCmd = string.Empty;
                        string sResp = string.Empty;
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            // @7DE[chksum]cr or 
                            sCmd = string.Format("@{0:X2}DE", io.netAddress);
                        }
                        p.cmd = sCmd;
                        returnCode = io.doDCONCmd(p, ref slot, sCmd, ref sResp, ref responseTime);
                        // Any nonzero doDCONCmd code and any reply that does not start with '!'
                        // both become 12, so the specific failure is not passed on.
                        if ((returnCode == 0) && (sResp[0] == '!'))
                        {
                            // Example: the reply "!0105" gives Substring(3, 2) = "05", so status
                            // is 5.
                            status = Convert.ToInt16(sResp.Substring(3, 2), 16);
                            Protocol.toBinary((UInt32)status, 8, bitArry);

                            p.responseTime = responseTime;
                            p.rec = sResp;
                        }
                        else
                        {
                            returnCode = 12; // DCON/Modbus embed error
                        }
                    }
                    break;

                case 1:      // modbus address default:
                case 2:      // modbus address default:
                case 3:      // Modbus
                    {
                        UInt16 offset = 3;
                        // Register index 1 * 256 = 256, at the same offset 3 that
                        // GetDaliRespAndStatus uses.
                        UInt16 cmdIndex = (UInt16)(1 * 256); // ex record is Dali respond(0) or Dali respond status(1)
                        string sCmd = string.Empty;
                        UInt16[] value = new ushort[1];


                        returnCode = ModFun.modReadInt(io, ref p, offset, cmdIndex, ref value[0]);
                        if (returnCode == 0)
                        {
                            // The whole 16-bit register becomes status, but only eight bits are
                            // expanded into bitArry.
                            status = (Int16)value[0];
                            Protocol.toBinary((UInt32)status, 8, bitArry);
                            returnCode = 0; // 0: mean Succeed  1-127: mean Dali status
                        }
                    }
                    break;

                default:
                    returnCode = 13;
                    break;
            }

            return returnCode;
        }

        /// <summary>
        /// Reads one DALI result slot as a pair: the reply byte and its status. cmdIndex selects
        /// the slot; DALI_SendRec and DALI_LampSendRec always ask for slot 0. Return codes follow
        /// the same scheme as the other readers: 0, 12 for a DCON failure, 13 for an unknown
        /// protocol, or else ModFun's code.
        /// </summary>
        public static Int16 GetDaliRespAndStatus(CIO io, ref CmdDebug p, Int16 cmdIndex, ref Int16 resp, ref Int16 status)
        {
            Int16 returnCode = 0;
            Int16 slot = 0;
            Int16 responseTime = 0;


            p.cmdType = CmdDebug.CT_GET;
            switch (io.useProtocol)
            {
                case (-1):   //DCON protocol
                case 0:      // Modbus ASCII protocol
                    {
                        string sCmd = string.Empty;
                        string sResp = string.Empty;
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            // @7DS0[chksum]cr
                            sCmd = string.Format("@{0:X2}DS{1}", io.netAddress, cmdIndex);
                        }
                        p.cmd = sCmd;
                        returnCode = io.doDCONCmd(p, ref slot, sCmd, ref sResp, ref responseTime);
                        if ((returnCode == 0) && (sResp[0] == '!'))
                        {
                            // Each slot takes four characters after the first three: two hex
                            // digits of reply, then two of status. Slot 0 reads positions 3–4 and
                            // 5–6; slot 1 reads positions 7–8 and 9–10.
                            resp = Convert.ToInt16(sResp.Substring(3 + cmdIndex * 4, 2), 16);
                            status = Convert.ToInt16(sResp.Substring(5 + cmdIndex * 4, 2), 16);

                            p.responseTime = responseTime;
                            p.rec = sResp;
                        }
                        else
                        {
                            returnCode = 12; // DCON/Modbus embed error
                        }
                    }
                    break;

                case 1:      // modbus address default:
                case 2:      // modbus address default:
                case 3:      // Modbus
                    {
                        UInt16 offset = 3;
                        UInt16 baseIndex = (UInt16)cmdIndex; // ex record is Dali respond(0) or Dali respond status(1)
                        string sCmd = string.Empty;
                        UInt16[] value = new ushort[1];


                        // On Modbus, cmdIndex is used directly as the register index, at offset 3.
                        returnCode = ModFun.modReadInt(io, ref p, offset, baseIndex, ref value[0]);
                        if (returnCode == 0)
                        {
                            // The reply is in the high byte and the status in the low byte, so
                            // 0x2A05 gives resp 42 and status 5.
                            resp = (Int16)((value[0] >> 8) & 0xFF);
                            status = (Int16)((value[0]) & 0xFF);
                        }
                    }
                    break;

                default:
                    returnCode = 13;
                    break;
            }

            return returnCode;
        }


        public static Int16 GetDaliSearchingStatus(CIO io, ref CmdDebug p, ref Int16 status)
        {
            Int16 returnCode = 0;
            Int16 slot = 0;
            Int16 responseTime = 0;

            p.cmdType = CmdDebug.CT_GET;
            switch (io.useProtocol)
            {
                case (-1):   //DCON protocol
                case 0:      // Modbus ASCII protocol
                    {
                        string sCmd = string.Empty;
                        string sResp = string.Empty;
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            // @7DFR[chksum]cr
                            sCmd = string.Format("@{0:X2}DF", io.netAddress);
                        }
                        p.cmd = sCmd;
                        returnCode = io.doDCONCmd(p, ref slot, sCmd, ref sResp, ref responseTime);
                        if ((returnCode == 0) && (sResp[0] == '!'))
                        {
                            status = Convert.ToInt16(sResp.Substring(3, 1), 16);

                            p.responseTime = responseTime;
                            p.rec = sResp;
                        }
                        else
                        {
                            returnCode = 12; // DCON/Modbus embed error
                        }
                    }
                    break;

                case 1:      // modbus address default:
                case 2:      // modbus address default:
                case 3:      // Modbus
                    {
                        UInt16 offset = 1;
                        UInt16 baseIndex = 258; // coil
                        Byte[] value = new byte[1];
                        string sCmd = string.Empty;

                        returnCode = ModFun.modReadCoils(io, ref p, offset, baseIndex, 1, 1, value);
                        if (returnCode == 0)
                        {
                            // status is the byte that modReadCoils filled for the single coil
                            // requested.
                            status = value[0];
                            returnCode = 0; // 0: mean Succeed  1-127: mean Dali status
                        }
                    }
                    break;

                default:
                    returnCode = 13;
                    break;
            }

            return returnCode;
        }


        public static Int16 StartDaliSearching(CIO io, ref CmdDebug p)
        {
            Int16 returnCode = 0;
            Int16 slot = 0;
            Int16 responseTime = 0;

            p.cmdType = CmdDebug.CT_GET;


            switch (io.useProtocol)
            {
                case (-1):   //DCON protocol
                case 0:      // Modbus ASCII protocol
                    {
                        string sCmd = string.Empty;
                        string sResp = string.Empty;
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            // @7DF1[chksum]cr
                            sCmd = string.Format("@{0:X2}DF1", io.netAddress);
                        }
                        p.cmd = sCmd;
                        returnCode = io.doDCONCmd(p, ref slot, sCmd, ref sResp, ref responseTime);
                        if ((returnCode == 0) && (sResp[0] == '!'))
                        {
                            p.responseTime = responseTime;
                            p.rec = sResp;
                        }
                        else
                        {
                            returnCode = 12; // DCON/Modbus embed error
                        }
                    }
                    break;

                case 1:      // modbus address default:
                case 2:      // modbus address default:
                case 3:      // Modbus
                    {
                        UInt16 offset = 258; // coil

                        returnCode = ModFun.modWriteSingleCoil(io, ref p, offset, true);
                        if (returnCode == 0)
                        {
                            returnCode = 0; // 0: Send command succeed  1-127: Dali status
                        }
                    }
                    break;

                default:
                    returnCode = 13;
                    break;
            }

            return returnCode;
        }


        public static Int16 GetAllocateAddrStatus(CIO io, ref CmdDebug p, ref Int16 allocateNum, ref Int16 status)
        {
            Int16 returnCode = 0;
            Int16 slot = 0;
            Int16 responseTime = 0;

            p.cmdType = CmdDebug.CT_GET;

            switch (io.useProtocol)
            {
                case (-1):   //DCON protocol
                case 0:      // Modbus ASCII protocol
                    {
                        string sCmd = string.Empty;
                        string sResp = string.Empty;
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            // @7DN[chksum]cr
                            sCmd = string.Format("@{0:X2}DN", io.netAddress);
                        }
                        p.cmd = sCmd;
                        returnCode = io.doDCONCmd(p, ref slot, sCmd, ref sResp, ref responseTime);
                        if ((returnCode == 0) && (sResp[0] == '!'))
                        {
                            // Example: the reply "!010302" gives allocateNum 3 from "03" and
                            // status 2 from "02".
                            allocateNum = Convert.ToInt16(sResp.Substring(3, 2), 16);
                            status = Convert.ToInt16(sResp.Substring(5, 2), 16);

                            p.responseTime = responseTime;
                            p.rec = sResp;
                        }
                        else
                        {
                            returnCode = 12; // DCON/Modbus embed error
                        }
                    }
                    break;

                case 1:      // modbus address default:
                case 2:      // modbus address default:
                case 3:      // Modbus
                    {
                        UInt16 offset = 3;
                        UInt16 baseIndex = 321;
                        string sCmd = string.Empty;
                        UInt16[] value = new ushort[1];

                        returnCode = ModFun.modReadInt(io, ref p, offset, baseIndex, ref value[0]);
                        if (returnCode == 0)
                        {
                            // Example: 0x0302 gives allocateNum 3 and status 2.
                            allocateNum = (Int16)((value[0] >> 8) & 0xFF);
                            status = (Int16)((value[0]) & 0xFF);
                        }
                    }
                    break;

                default:
                    returnCode = 13;
                    break;
            }

            return returnCode;
        }

        public static Int16 AllocateDaliAddr(CIO io, ref CmdDebug p, Byte daliAddr)
        {
            Int16 returnCode = 0;
            Int16 slot = 0;
            Int16 responseTime = 0;


            p.cmdType = CmdDebug.CT_SET;
            switch (io.useProtocol)
            {
                case (-1):   //DCON protocol
                case 0:      // Modbus ASCII protocol
                    {
                        string sCmd = string.Empty;
                        string sResp = string.Empty;
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            // @7DN0101[chksum]cr or
                            sCmd = string.Format("@{0:X2}DN{1:X2}01", io.netAddress, daliAddr);
                        }
                        p.cmd = sCmd;
                        returnCode = io.doDCONCmd(p, ref slot, sCmd, ref sResp, ref responseTime);
                        if ((returnCode == 0) && (sResp[0] == '!'))
                        {
                            p.responseTime = responseTime;
                            p.rec = sResp;
                        }
                        else
                        {
                            returnCode = 12; // DCON/Modbus embed error
                        }
                    }
                    break;

                case 1:      // modbus address default:
                case 2:      // modbus address default:
                case 3:      // Modbus
                    {
                        UInt16 offset = 321;

                        // The written word has 1 in the high byte and daliAddr in the low byte, so
                        // daliAddr 10 gives 266 (0x010A).
                        returnCode = ModFun.modWriteInt(io, ref p, offset, (Int16)(1 * 256 + daliAddr));
                        if (returnCode == 0)
                        {
                            returnCode = 0; // 0: Send command succeed  1-127: Dali status
                        }
                    }
                    break;

                default:
                    returnCode = 13;
                    break;
            }

            return returnCode;
        }




        /// <summary>
        /// Fills 64 entries of bitArray, one 0/1 byte each, from two 32-bit halves. Entries 0–31
        /// come from the later half of the DCON reply or from the first two Modbus registers. The
        /// shared map buffer is fully rewritten by each toBinary call before it is copied.
        /// </summary>
        public static Int16 GetAllDaliMap(CIO io, ref CmdDebug p, Byte[] bitArray)
        {
            Int16 returnCode = 0;
            Int16 slot = 0;
            Int16 responseTime = 0;
            UInt32 aa_r1 = 0;
            UInt32 aa_64 = 0;
            Byte[] map = new byte[32];

            p.cmdType = CmdDebug.CT_GET;
            switch (io.useProtocol)
            {
                case (-1):   //DCON protocol
                case 0:      // Modbus ASCII protocol
                    {
                        string sCmd = string.Empty;
                        string sResp = string.Empty;
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            // @7DP[chksum]cr
                            sCmd = string.Format("@{0:X2}DP", io.netAddress);
                        }
                        p.cmd = sCmd;
                        returnCode = io.doDCONCmd(p, ref slot, sCmd, ref sResp, ref responseTime);
                        if ((returnCode == 0) && (sResp[0] == '!'))
                        {
                            // The reply carries 16 hex digits starting at position 3. Positions
                            // 11–18 go to entries 0–31, and positions 3–10 go to entries 32–63.
                            aa_r1 = Convert.ToUInt32(sResp.Substring(11, 8), 16);
                            Protocol.toBinary(aa_r1, 32, map);
                            for (int index = 0; index < 32; index++)
                            {
                                bitArray[index] = map[index];
                            }

                            aa_64 = Convert.ToUInt32(sResp.Substring(3, 8), 16);
                            Protocol.toBinary(aa_64, 32, map);
                            for (int index = 0; index < 32; index++)
                            {
                                bitArray[index + 32] = map[index];
                            }

                            p.responseTime = responseTime;
                            p.rec = sResp;
                        }
                        else
                        {
                            returnCode = 12; // DCON/Modbus embed error
                        }
                    }
                    break;

                case 1:      // Remote protocol
                case 2:      // Auto protocol
                case 3:      // Modbus protocol
                    {
                        UInt16 offset = 3;
                        UInt16 baseIndex = 288;
                        UInt16[] value = new ushort[64 / 16];
                        string sCmd = string.Empty;

                        // Reads 64 / 16 = 4 registers starting at index 288.
                        returnCode = ModFun.modReadRegisters(io, ref p, offset, baseIndex, 64 / 16, value);
                        if (returnCode == 0)
                        {
                            // Each pair of registers is read low word first: value[0] 0x0001 and
                            // value[1] 0x0002 give 0x00020001.
                            aa_r1 = (UInt32)(value[0] + ((UInt32)value[1] << 16));
                            Protocol.toBinary(aa_r1, 32, map);
                            for (int index = 0; index < 32; index++)
                            {
                                bitArray[index] = map[index];
                            }

                            aa_64 = (UInt32)(value[2] + ((UInt32)value[3] << 16));
                            Protocol.toBinary(aa_64, 32, map);
                            for (int index = 0; index < 32; index++)
                            {
                                bitArray[index + 32] = map[index];
                            }
                            returnCode = 0; // 0: success  1-127: sensor error status
                        }
                    }
                    break;

                default:
                    returnCode = 13;
                    break;
            }

            return returnCode;
        }


        public static Int16 GetChangedDaliStatus(CIO io, ref CmdDebug p, ref Int16 status)
        {
            Int16 returnCode = 0;
            Int16 slot = 0;
            Int16 responseTime = 0;

            p.cmdType = CmdDebug.CT_GET;
            switch (io.useProtocol)
            {
                case (-1):   //DCON protocol
                case 0:      // Modbus ASCII protocol
                    {
                        string sCmd = string.Empty;
                        string sResp = string.Empty;
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            // @7DR[chksum]cr
                            sCmd = string.Format("@{0:X2}DR", io.netAddress);
                        }
                        p.cmd = sCmd;
                        returnCode = io.doDCONCmd(p, ref slot, sCmd, ref sResp, ref responseTime);
                        if ((returnCode == 0) && (sResp[0] == '!'))
                        {
                            status = Convert.ToInt16(sResp.Substring(3, 1), 16);

                            p.responseTime = responseTime;
                            p.rec = sResp;
                        }
                        else
                        {
                            returnCode = 12; // DCON/Modbus embed error
                        }
                    }
                    break;

                case 1:      // modbus address default:
                case 2:      // modbus address default:
                case 3:      // Modbus
                    {
                        UInt16 offset = 3;
                        UInt16 baseIndex = 320;
                        string sCmd = string.Empty;
                        UInt16[] value = new ushort[1];


                        returnCode = ModFun.modReadInt(io, ref p, offset, baseIndex, ref value[0]);
                        if (returnCode == 0)
                        {
                            status = (Int16)((value[0]) & 0xFF);
                        }
                    }
                    break;

                default:
                    returnCode = 13;
                    break;
            }

            return returnCode;
        }



        public static Int16 ChangedDaliAddr(CIO io, ref CmdDebug p, Int16 oldAA, Int16 newAA)
        {
            Int16 returnCode = 0;
            Int16 slot = 0;
            Int16 responseTime = 0;

            p.cmdType = CmdDebug.CT_SET;

            switch (io.useProtocol)
            {
                case (-1):   //DCON protocol
                case 0:      // Modbus ASCII protocol
                    {
                        string sCmd = string.Empty;
                        string sResp = string.Empty;
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            // @7DRoldAAnewAA[chksum]cr
                            sCmd = string.Format("@{0:X2}DR{1:X2}{2:X2}", io.netAddress, oldAA, newAA);
                        }
                        p.cmd = sCmd;
                        returnCode = io.doDCONCmd(p, ref slot, sCmd, ref sResp, ref responseTime);
                        if ((returnCode == 0) && (sResp[0] == '!'))
                        {
                            p.responseTime = responseTime;
                            p.rec = sResp;
                        }
                        else
                        {
                            returnCode = 12; // DCON/Modbus embed error
                        }
                    }
                    break;

                case 1:      // modbus address default:
                case 2:      // modbus address default:
                case 3:      // Modbus
                    {
                        UInt16 offset = 320;

                        // newAA goes in the high byte and oldAA in the low byte, so old 3 and new
                        // 9 give 0x0903, which is 2307.
                        Int16 data = (Int16)((newAA << 8) + oldAA);
                        returnCode = ModFun.modWriteInt(io, ref p, offset, data);
                        if (returnCode == 0)
                        {
                            returnCode = 0; // 0: Send command succeed  1-127: Dali status
                        }
                    }
                    break;

                default:
                    returnCode = 13;
                    break;
            }

            return returnCode;
        }


        /// <summary>
        /// Sends its command byte to address through DALI_SendRec, then busy-waits in Delay100
        /// before returning, so any command that follows starts only after that wait.
        /// </summary>
        public static short DALI_Reset(CIO io, ref CmdDebug p, short address, short seceneIndex)
        {
            short cmdByte = (short)32;
            short devAddr = address;
            short returnStatus = -1;
            short daliResp = 0;
            long longTime = 0;
            short respStatus = -1;
            string respStatusDesc = String.Empty;


            if (seceneIndex > 16 || seceneIndex < 0) cmdByte = 16;

            p.cmdType = CmdDebug.CT_SET;
            returnStatus = DALI_SendRec(io, ref p, devAddr, cmdByte, ref daliResp, ref respStatus, ref longTime, ref respStatusDesc);

            // The wait runs whatever code DALI_SendRec returned.
            DALIProtocol.Delay100();

            return returnStatus;
        }


        /// <summary>
        /// Sends query command 165. When the code is 0, the reply byte splits into nibbles: time
        /// from the high four bits and rate from the low four, so 0x73 gives time 7 and rate 3.
        /// Both fall in the 0–15 range that the fade setters mask to.
        /// </summary>
        public static short DALI_GetFadeParameter(CIO io, ref CmdDebug p, short address, ref short time, ref short rate)
        {
            short cmdByte = (short)(165);
            short devAddr = address;
            short returnStatus = -1;
            short daliResp = 0;
            long longTime = 0;
            short respStatus = -1;
            string respStatusDesc = String.Empty;


            p.cmdType = CmdDebug.CT_GET;
            returnStatus = DALI_SendRec(io, ref p, devAddr, cmdByte, ref daliResp, ref respStatus, ref longTime, ref respStatusDesc);
            if (returnStatus == 0)
            {
                time = (short)((daliResp & 0xF0) >> 4);
                rate = (short)(daliResp & 0x0F);
            }

            return returnStatus;
        }


        /// <summary>
        /// Sends 96 plus addedGroupIndex to addInAddr, so group 5 gives 101. There is no DTR step,
        /// and the index is added as given.
        /// </summary>
        public static short DALI_AddToGroup(CIO io, ref CmdDebug p, short addInAddr, short addedGroupIndex)
        {
            short cmdByte = (short)(96 + addedGroupIndex);
            short devAddr = addInAddr;
            short returnStatus = -1;
            short daliResp = 0;
            long longTime = 0;
            short respStatus = -1;
            string respStatusDesc = String.Empty;

            p.cmdType = CmdDebug.CT_SET;
            returnStatus = DALI_SendRec(io, ref p, devAddr, cmdByte, ref daliResp, ref respStatus, ref longTime, ref respStatusDesc);

            return returnStatus;
        }


        /// <summary>
        /// Spins the calling thread without sleeping until HiPerfTimer.GetTicks has advanced 100
        /// from its starting value. DALI_ToDTR and DALI_Reset call it after their transaction,
        /// which holds back the next bus command by at least this wait.
        /// </summary>
        public static void Delay100()
        {
            double timeStart, timeNow;
            HiPerfTimer timer1 = new HiPerfTimer();

            timeStart = timer1.GetTicks();  //Initial time
            while ((timer1.GetTicks() - timeStart) < 100)
            {
                 //delay
            }
            timeNow = timer1.GetTicks() - timeStart;
        }


        /// <summary>
        /// Sends powerLevel unchanged as the command byte to address, through DALI_LampSendRec.
        /// Unlike DALI_SetLampLevel, there is no DTR load and bit 0 of address is not cleared.
        /// </summary>
        public static short DALI_DirectLampOutput(CIO io, ref CmdDebug p, short address, short powerLevel)
        {
            short powerCmd = powerLevel;
            short devAddr = address;
            short returnStatus = -1;
            short daliResp = 0;
            long longTime = 0;
            short respStatus = -1;
            string respStatusDesc = String.Empty;

            p.cmdType = CmdDebug.CT_SET;
            returnStatus = DALI_LampSendRec(io, ref p, devAddr, powerCmd, ref daliResp, ref respStatus, ref longTime, ref respStatusDesc);

            return returnStatus;
        }



        /// <summary>
        /// Works like DALI_SendRec but always sends with cmdIndex 0, ignoring p.sendTwice, and
        /// records into the private p1. The send, polling, timeout and combined result follow the
        /// same rules.
        /// </summary>
        public static short DALI_LampSendRec(CIO io, ref CmdDebug p, short daliAddr, short daliCmd, ref short daliResp, ref short respStatus, ref long wT, ref string respStatusDesc)
        {

            string[] statStr ={  "no command",                         //0
                                             "command to be executed",             //1
                                             "executing command",                     //2
                                             "command finished and answer not available",   //3
                                             "command finished and no answer received",   //4
                                             "command finished and answer got data",      //5
                                             "command finished and invalid data in answer",//6
                                             "command finished and answer too early"};     // 7

            CmdDebug p1 = new CmdDebug("DALISendRec");

            HiPerfTimer timer = new HiPerfTimer();
            double timeStart, timeNow;

            timeStart = timer.GetTicks();  //Initial time
            short returnStatus = -1;


            p.cmdType = CmdDebug.CT_SET;

            // The slot is always 0 here, so DCON sends "DC0" and Modbus writes register 32.
            short sndReturnStatus = SendDaliCmd(io, ref p1, daliAddr, daliCmd, (short)0);

            p.cmdName = p1.cmdName;
            p.cmd = p1.cmd;

            if (sndReturnStatus == 0)
            {
                while ((timer.GetTicks() - timeStart) < io.useTimeout)
                {
                    //-------------------Check Execute Status------------------------
                    p.cmdType = CmdDebug.CT_GET;
                    // returnStatus is overwritten by every poll, and a failed poll keeps the loop
                    // going until the timeout.
                    returnStatus = GetDaliRespAndStatus(io, ref p1, (short)0, ref daliResp, ref respStatus);

                    if (returnStatus == 0)
                    {
                        p.rec = p1.rec;
                        if (respStatus >= 3) // DALI response is avaliable or not recveied 
                        {
                            wT = (long)(timer.GetTicks() - timeStart);
                            respStatusDesc = statStr[respStatus];
                            break;
                        }


                    }
                }
                // A timeout while polls succeeded but respStatus was still 0–2 would otherwise
                // leave 0; setting -1 marks the command as unfinished.
                if (returnStatus == 0 && respStatus < 3) returnStatus = -1;
            }
            // The send code goes in the high byte and the poll code in the low byte, so 0 and 0
            // give 0. A -1 in the low byte sets every bit, making the whole value -1.
            short returnValue = (short)((sndReturnStatus << 8) | returnStatus);
            return returnValue;

        }


        /// <summary>
        /// Sends dtrVal as the command byte to address 163, then busy-waits in Delay100. The
        /// two-step setters call it first. p's cmd, cmdName and rec describe this transaction until
        /// the caller's next DALI_SendRec replaces them.
        /// </summary>
        public static short DALI_ToDTR(CIO io, ref CmdDebug p, short dtrVal)
        {
            short cmdByte = dtrVal;
            short devAddr = 163;   // DADTR settings
            short returnStatus = -1;
            short daliResp = 0;
            long longTime = 0;
            short respStatus = -1;
            string respStatusDesc = String.Empty;

            short checkTimes = 0;

            p.cmdType = CmdDebug.CT_SET;
            returnStatus = DALI_SendRec(io,ref p, devAddr, cmdByte, ref daliResp, ref respStatus, ref longTime, ref respStatusDesc);

            // The delay runs whatever code the transaction returned.
            DALIProtocol.Delay100();

            return returnStatus;
        }



        /// <summary>
        /// Writes one DALI address and command pair into the module's slot cmdIndex; it does not
        /// wait for the result. Returns 0 on success, 12 for a failed or non-'!' DCON reply, 13 for
        /// a protocol outside -1 to 3, or else ModFun's code.
        /// </summary>
        public static short SendDaliCmd(CIO io, ref CmdDebug p, short daliAddr, short daliCmd, short cmdIndex)
        {
            short tempB = 0;
            short tempD = 0;
            short callMethodResult = 0;
            p.cmdType = CmdDebug.CT_SET;


            switch (io.useProtocol)
            {
                case -1:
                case 0:    // AH DCON Protocol
                    string snddStr = String.Empty;
                    string rcvStr = String.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)// AH  
                    {
                        // Example: net address 1, cmdIndex 0, daliAddr 6 and daliCmd 160 give
                        // "@01DC006A0". cmdIndex is written as plain decimal; the other fields are
                        // written as two hex digits each.
                        snddStr = String.Format("@{0:X2}DC{1}{2:X2}{3:X2}", io.netAddress, cmdIndex, daliAddr, daliCmd);
                    }

                    p.cmd = snddStr;
                    callMethodResult = io.doDCONCmd(p, ref tempB, snddStr, ref rcvStr, ref tempD);


                    if (callMethodResult == 0 && rcvStr[0] == '!')
                    {

                        // tempD is the response time that doDCONCmd reported.
                        p.responseTime = tempD;
                        p.rec = rcvStr;
                    }
                    else
                        callMethodResult = (short)12;

                    break;


                case 1:      // AH Modbus and TCP
                case 2:
                case 3:
                    // Slots map to registers starting at 32, so cmdIndex 0 writes register 32 and
                    // cmdIndex 1 writes register 33.
                    ushort addr = (ushort)(32 + cmdIndex);

                    ushort[] daliCmdArr = { (ushort)((daliAddr << 8) + daliCmd) };

                    // The address goes in the high byte and the command in the low byte, so
                    // address 6 and command 160 give 0x06A0, which is 1696. The cast to short
                    // keeps the bit pattern, so address 255 with command 0 still writes 0xFF00.
                    callMethodResult = ModFun.modWriteInt(io, ref p, addr, (short)((daliAddr << 8) + daliCmd));

                    if (callMethodResult == 0)
                    {
                        callMethodResult = 0;
                    }


                    break;
                default:
                    callMethodResult = (short)13;
                    break;
            }

            return callMethodResult;
        }

    }
}
