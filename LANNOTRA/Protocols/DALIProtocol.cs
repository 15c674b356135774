/*
 * Sends commands to a DALI lighting bus through a gateway module, over one of two paths chosen by
 * io.useProtocol on every call. Values -1 and 0 use an ASCII exchange whose requests start with
 * "@" and whose good replies start with "!". Values 1 to 3 use Modbus register and coil calls. The
 * device methods each pick a command byte and an address, in some cases first load a data value
 * through DALI_ToDTR, and pass the pair to DALI_SendRec. DALI_SendRec writes the pair with
 * SendDaliCmd, then polls GetDaliRespAndStatus until the gateway reports a finished status or
 * io.useTimeout runs out. The remaining methods drive the gateway's search, allocation, map and
 * readdressing features directly, each returning 0 on success, 12 for a failed or rejected ASCII
 * exchange, 13 for an unknown protocol value, or the Modbus helper's result.
 */
using System;
using System.Diagnostics;


namespace LANNOTRA
{
    /// <summary>
    /// Holds no state of its own. Every method takes the connection object plus a CmdDebug record
    /// by reference. The record's cmd, rec, cmdName, cmdType and responseTime fields are where
    /// exchanges leave their request text, reply text and timing for the caller to show.
    /// </summary>
    public static class DALIProtocol
    {
        //---Device Debug Form Function---
        public static short DALI_PowerControl(CIO io, ref CmdDebug p, short address, short controlType)
        {
            // The local response, status, timing and description variables here and in the other
            // device methods exist only to fill DALI_SendRec's ref parameters. Unless a method
            // copies the response into an output, they are dropped and only the packed status from
            // DALI_SendRec is returned.
            short cmdByte = controlType;
            short devAddr = address;
            short returnStatus = -1;
            short daliResp = 0;
            long longTime = 0;
            short respStatus = -1;
            string respStatusDesc = String.Empty;


            // Command bytes 0 to 8 pass through unchanged. Anything outside that range, such as 9
            // or -1, is replaced by 0, so only a command from this small set reaches the bus.
            if (cmdByte > 8 || cmdByte < 0) cmdByte = 0;

            p.cmdType = 11;
            returnStatus = DALI_SendRec(io, ref p, devAddr, cmdByte, ref daliResp, ref respStatus, ref longTime, ref respStatusDesc);

            return returnStatus;
        }

        public static short DALI_GoToSecene(CIO io, ref CmdDebug p, short address, short seceneIndex)
        {
            // Scene commands start at 16 plus the index. An index outside 0 to 15 falls back to
            // command 16.
            short cmdByte = (short)(16 + seceneIndex);
            short devAddr = address;
            short returnStatus = -1;
            short daliResp = 0;
            long longTime = 0;
            short respStatus = -1;
            string respStatusDesc = String.Empty;


            // Example: index 3 gives 16 + 3 = 19, while index 20 would give 36 but is reset here
            // to 16.
            if (seceneIndex > 15 || seceneIndex < 0) cmdByte = 16;

            p.cmdType = 11;
            returnStatus = DALI_SendRec(io, ref p, devAddr, cmdByte, ref daliResp, ref respStatus, ref longTime, ref respStatusDesc);

            return returnStatus;
        }

        public static short DALI_Reset(CIO io, ref CmdDebug p, short address, short seceneIndex)
        {
            // Sends command 32 unless seceneIndex lies outside 0 to 16, in which case command 16
            // goes out instead; the index changes nothing else.
            short cmdByte = (short)32;
            short devAddr = address;
            short returnStatus = -1;
            short daliResp = 0;
            long longTime = 0;
            short respStatus = -1;
            string respStatusDesc = String.Empty;


            if (seceneIndex > 16 || seceneIndex < 0) cmdByte = 16;

            p.cmdType = 11;
            returnStatus = DALI_SendRec(io, ref p, devAddr, cmdByte, ref daliResp, ref respStatus, ref longTime, ref respStatusDesc);

            // After the exchange, Delay100 busy-waits for 100 timer ticks, so whatever the caller
            // sends next starts only after that pause.
            DALIProtocol.Delay100();

            return returnStatus;
        }

        public static short DALI_SetLampLevel(CIO io, ref CmdDebug p, short address, short level)
        {
            // The level goes as direct arc power: the address byte with its selector bit (bit 0) clear.
            short cmdByte = level;
            short devAddr = (short)(address & 0xFE);
            short returnStatus = -1;
            short daliResp = 0;
            long longTime = 0;
            short respStatus = -1;
            string respStatusDesc = String.Empty;


            // The same level is first sent through DALI_ToDTR, whose status is ignored, so the
            // returned status comes only from the second exchange. Example: address 0x05 and level
            // 200 send ToDTR(200), then the pair 0x04, 200.
            DALI_ToDTR(io, ref p, level);
            p.cmdType = 11;
            returnStatus = DALI_SendRec(io, ref p, devAddr, cmdByte, ref daliResp, ref respStatus, ref longTime, ref respStatusDesc);

            return returnStatus;
        }

        public static short DALI_GetLampLevel(CIO io, ref CmdDebug p, short address, ref short level)
        {
            // Query pattern shared by the other Get methods: a fixed command byte to the given
            // address, with the gateway's one-byte answer as the result.
            short cmdByte = (short)(160);
            short devAddr = address;
            short returnStatus = -1;
            short daliResp = 0;
            long longTime = 0;
            short respStatus = -1;
            string respStatusDesc = String.Empty;


            p.cmdType = 10;
            returnStatus = DALI_SendRec(io, ref p, devAddr, cmdByte, ref daliResp, ref respStatus, ref longTime, ref respStatusDesc);
            // On a zero status the response byte is copied into level. On any other status, level
            // keeps the value the caller passed in.
            if (returnStatus == 0) level = daliResp;

            return returnStatus;
        }

        public static short DALI_GetMaxLevel(CIO io, ref CmdDebug p, short address, ref short level)
        {
            // Same query pattern as DALI_GetLampLevel, with command 161.
            short cmdByte = (short)(161);
            short devAddr = address;
            short returnStatus = -1;
            short daliResp = 0;
            long longTime = 0;
            short respStatus = -1;
            string respStatusDesc = String.Empty;


            p.cmdType = 10;
            returnStatus = DALI_SendRec(io, ref p, devAddr, cmdByte, ref daliResp, ref respStatus, ref longTime, ref respStatusDesc);
            if (returnStatus == 0) level = daliResp;

            return returnStatus;
        }

        public static short DALI_GetMinLevel(CIO io, ref CmdDebug p, short address, ref short level)
        {
            // Same query pattern, with command 162.
            short cmdByte = (short)(162);
            short devAddr = address;
            short returnStatus = -1;
            short daliResp = 0;
            long longTime = 0;
            short respStatus = -1;
            string respStatusDesc = String.Empty;


            p.cmdType = 10;
            returnStatus = DALI_SendRec(io, ref p, devAddr, cmdByte, ref daliResp, ref respStatus, ref longTime, ref respStatusDesc);
            if (returnStatus == 0) level = daliResp;

            return returnStatus;
        }

        public static short DALI_GetPowerONLevel(CIO io, ref CmdDebug p, short address, ref short level)
        {
            // Same query pattern, with command 163.
            short cmdByte = (short)(163);
            short devAddr = address;
            short returnStatus = -1;
            short daliResp = 0;
            long longTime = 0;
            short respStatus = -1;
            string respStatusDesc = String.Empty;


            p.cmdType = 10;
            returnStatus = DALI_SendRec(io, ref p, devAddr, cmdByte, ref daliResp, ref respStatus, ref longTime, ref respStatusDesc);
            if (returnStatus == 0) level = daliResp;

            return returnStatus;
        }

        public static short DALI_GetSystemFailureLevel(CIO io, ref CmdDebug p, short address, ref short level)
        {
            // Same query pattern, with command 164.
            short cmdByte = (short)(164);
            short devAddr = address;
            short returnStatus = -1;
            short daliResp = 0;
            long longTime = 0;
            short respStatus = -1;
            string respStatusDesc = String.Empty;


            p.cmdType = 10;
            returnStatus = DALI_SendRec(io, ref p, devAddr, cmdByte, ref daliResp, ref respStatus, ref longTime, ref respStatusDesc);
            if (returnStatus == 0) level = daliResp;

            return returnStatus;
        }

        public static short DALI_SetMaxLevel(CIO io, ref CmdDebug p, short address, short maxLevel)
        {
            // Loads maxLevel through DALI_ToDTR, then sends command 42 to the address. The ToDTR
            // status is not checked, so command 42 goes out even when the load failed.
            short cmdByte = (short)42; ;
            short devAddr = address;
            short returnStatus = -1;
            short daliResp = 0;
            long longTime = 0;
            short respStatus = -1;
            string respStatusDesc = String.Empty;

            DALI_ToDTR(io, ref p, maxLevel);
            p.cmdType = 11;
            returnStatus = DALI_SendRec(io, ref p, devAddr, cmdByte, ref daliResp, ref respStatus, ref longTime, ref respStatusDesc);

            return returnStatus;
        }

        public static short DALI_SetMinLevel(CIO io, ref CmdDebug p, short address, short minLevel)
        {
            // Same two-step pattern as DALI_SetMaxLevel, with command 43.
            short cmdByte = (short)43;
            short devAddr = address;
            short returnStatus = -1;
            short daliResp = 0;
            long longTime = 0;
            short respStatus = -1;
            string respStatusDesc = String.Empty;


            DALI_ToDTR(io, ref p, minLevel);
            p.cmdType = 11;
            returnStatus = DALI_SendRec(io, ref p, devAddr, cmdByte, ref daliResp, ref respStatus, ref longTime, ref respStatusDesc);

            return returnStatus;
        }

        public static short DALI_SetSystemFailureLevel(CIO io, ref CmdDebug p, short address, short level)
        {
            // Same two-step pattern, with command 44.
            short cmdByte = (short)44;
            short devAddr = address;
            short returnStatus = -1;
            short daliResp = 0;
            long longTime = 0;
            short respStatus = -1;
            string respStatusDesc = String.Empty;


            DALI_ToDTR(io, ref p, level);
            p.cmdType = 11;
            returnStatus = DALI_SendRec(io, ref p, devAddr, cmdByte, ref daliResp, ref respStatus, ref longTime, ref respStatusDesc);

            return returnStatus;
        }

        public static short DALI_SetPowerONLevel(CIO io, ref CmdDebug p, short address, short level)
        {
            // Same two-step pattern, with command 45.
            short cmdByte = (short)45;
            short devAddr = address;
            short returnStatus = -1;
            short daliResp = 0;
            long longTime = 0;
            short respStatus = -1;
            string respStatusDesc = String.Empty;


            DALI_ToDTR(io, ref p, level);
            p.cmdType = 11;
            returnStatus = DALI_SendRec(io, ref p, devAddr, cmdByte, ref daliResp, ref respStatus, ref longTime, ref respStatusDesc);

            return returnStatus;
        }

        public static short DALI_SetFadeTime(CIO io, ref CmdDebug p, short address, short time)
        {
            short cmdByte = (short)46;
            short devAddr = address;
            short returnStatus = -1;
            short daliResp = 0;
            long longTime = 0;
            short respStatus = -1;
            string respStatusDesc = String.Empty;

            // Only the low four bits of time are loaded. For example, 18 (binary 10010) becomes 2,
            // values 0 to 15 pass unchanged, and -1 becomes 15.
            DALI_ToDTR(io, ref p, (short)(time & 0x0F));
            p.cmdType = 11;
            returnStatus = DALI_SendRec(io, ref p, devAddr, cmdByte, ref daliResp, ref respStatus, ref longTime, ref respStatusDesc);

            return returnStatus;
        }

        public static short DALI_SetFadeRate(CIO io, ref CmdDebug p, short address, short rate)
        {
            short cmdByte = (short)47;
            short devAddr = address;
            short returnStatus = -1;
            short daliResp = 0;
            long longTime = 0;
            short respStatus = -1;
            string respStatusDesc = String.Empty;


            // Masked like DALI_SetFadeTime, so rate 20 (binary 10100) becomes 4 before command 47
            // is sent.
            DALI_ToDTR(io, ref p, (short)(rate & 0x0F));
            p.cmdType = 11;
            returnStatus = DALI_SendRec(io, ref p, devAddr, cmdByte, ref daliResp, ref respStatus, ref longTime, ref respStatusDesc);

            return returnStatus;
        }

        public static short DALI_GetFadeParameter(CIO io, ref CmdDebug p, short address, ref short time, ref short rate)
        {
            short cmdByte = (short)(165);
            short devAddr = address;
            short returnStatus = -1;
            short daliResp = 0;
            long longTime = 0;
            short respStatus = -1;
            string respStatusDesc = String.Empty;


            p.cmdType = 10;
            returnStatus = DALI_SendRec(io, ref p, devAddr, cmdByte, ref daliResp, ref respStatus, ref longTime, ref respStatusDesc);
            if (returnStatus == 0)
            {
                // The reply byte carries both values: the high nibble becomes time and the low
                // nibble becomes rate, so 0x37 gives time 3 and rate 7. Both outputs stay as
                // passed in when the status is not zero.
                time = (short)((daliResp & 0xF0) >> 4);
                rate = (short)(daliResp & 0x0F);
            }

            return returnStatus;
        }

        public static short DALI_StoreSeceneLevel(CIO io,ref CmdDebug p,short address, short seceneIndex, short level)
        {
            // The scene index is added to 64 without a range check, so index 2 gives command 66.
            // The level is loaded through DALI_ToDTR before that command is sent.
            short cmdByte = (short)(64 + seceneIndex);
            short devAddr = address;
            short returnStatus = -1;
            short daliResp = 0;
            long longTime = 0;
            short respStatus = -1;
            string respStatusDesc = String.Empty;


            DALI_ToDTR(io, ref p, level);
            p.cmdType = 11;
            returnStatus = DALI_SendRec(io, ref p, devAddr, cmdByte, ref daliResp, ref respStatus, ref longTime, ref respStatusDesc);

            return returnStatus;
        }

        public static short DALI_GetSceneLevel(CIO io, ref CmdDebug p, short address, short sceneIndex, ref short level)
        {
            // The command is 176 plus the scene index with no range check, for example 176 + 5 =
            // 181.
            short cmdByte = (short)(176 + sceneIndex);
            short devAddr = address;
            short returnStatus = -1;
            short daliResp = 0;
            long longTime = 0;
            short respStatus = -1;
            string respStatusDesc = String.Empty;


            p.cmdType = 10;
            returnStatus = DALI_SendRec(io, ref p, devAddr, cmdByte, ref daliResp, ref respStatus, ref longTime, ref respStatusDesc);
            if (returnStatus == 0)
            {
                level = daliResp;
            }

            return returnStatus;
        }

        public static short DALI_ClearSecene(CIO io, ref CmdDebug p, short address, short seceneIndex)
        {
            // The command is 80 plus the scene index, unchecked. Index 0 gives 80 and index 15
            // gives 95; no data value is loaded first.
            short cmdByte = (short)(80 + seceneIndex);
            short devAddr = address;
            short returnStatus = -1;
            short daliResp = 0;
            long longTime = 0;
            short respStatus = -1;
            string respStatusDesc = String.Empty;

            p.cmdType = 11;
            returnStatus = DALI_SendRec(io, ref p, devAddr, cmdByte, ref daliResp, ref respStatus, ref longTime, ref respStatusDesc);

            return returnStatus;
        }

        public static short DALI_GetGearStatus(CIO io,ref CmdDebug p,short address,ref bool gearStatus,ref bool lampStatus,ref bool isPowerON,ref bool limitError, ref bool fadingEnd,ref bool isResetState, ref bool isMissingShortAddress, ref bool isPowerFailure)
        {
            // Reads one status byte with command 144 and spreads its eight bits over the eight
            // boolean outputs.
            short cmdByte = (short)(144);
            short devAddr = address;
            short returnStatus = -1;
            // Turns a bit value into a bool by indexing: entry 0 maps to false and entry 1 to
            // true. This relies on every entry that Protocol.toBinary writes being 0 or 1.
            bool[] resultArray = {false,true};
            short daliResp = 0;
            long longTime = 0;
            short respStatus = -1;
            string respStatusDesc = String.Empty;
            byte[] bitArray = new byte[8];


            p.cmdType = 10;
            returnStatus = DALI_SendRec(io,ref p, devAddr, cmdByte, ref daliResp,ref respStatus,ref longTime, ref respStatusDesc);
            if(returnStatus == 0)
            {
                // Which output gets which bit follows the order in which Protocol.toBinary fills
                // bitArray. Entry 0 goes to gearStatus and entry 7 to isPowerFailure. All eight
                // outputs stay untouched when the status is not zero.
                Protocol.toBinary((uint)daliResp, 8, bitArray);
                gearStatus = resultArray[bitArray[0]];
                lampStatus = resultArray[bitArray[1]];
                isPowerON = resultArray[bitArray[2]];
                limitError = resultArray[bitArray[3]];
                fadingEnd = resultArray[bitArray[4]];
                isResetState = resultArray[bitArray[5]];
                isMissingShortAddress = resultArray[bitArray[6]];
                isPowerFailure = resultArray[bitArray[7]];
            }

            return returnStatus;
        }

        public static short DALI_GetDTRValue(CIO io, ref CmdDebug p, short address, ref short dtr)
        {
            // Query command 152. On a zero status the response byte is copied into dtr; otherwise
            // dtr is left as passed in.
            short cmdByte = (short)(152);
            short devAddr = address;
            short returnStatus = -1;
            short daliResp = 0;
            long longTime = 0;
            short respStatus = -1;
            string respStatusDesc = String.Empty;


            p.cmdType = 10;
            returnStatus = DALI_SendRec(io, ref p, devAddr, cmdByte, ref daliResp, ref respStatus, ref longTime, ref respStatusDesc);
            if (returnStatus == 0) dtr = daliResp;

            return returnStatus;
        }

        public static short DALI_AddToGroup(CIO io, ref CmdDebug p, short addInAddr, short addedGroupIndex)
        {
            // The command is 96 plus the group index, unchecked, so group 4 gives 100.
            // DALI_RemoveFromGroup uses 112 plus the index, so the same group gives 116 there.
            short cmdByte = (short)(96 + addedGroupIndex);
            short devAddr = addInAddr;
            short returnStatus = -1;
            short daliResp = 0;
            long longTime = 0;
            short respStatus = -1;
            string respStatusDesc = String.Empty;

            p.cmdType = 11;
            returnStatus = DALI_SendRec(io, ref p, devAddr, cmdByte, ref daliResp, ref respStatus, ref longTime, ref respStatusDesc);

            return returnStatus;
        }

        public static void Delay100()
        {
            // Spins in a tight loop, without sleeping, until HiPerfTimer.GetTicks has moved at
            // least 100 past its first reading. The calling thread stays busy for the whole wait.
            // DALI_Reset and DALI_ToDTR call this after their exchange.
            double timeStart, timeNow;
            HiPerfTimer timer1 = new HiPerfTimer();

            timeStart = timer1.GetTicks();  //Initial time
            while ((timer1.GetTicks() - timeStart) < 100)
            {
                 //delay
            }
            timeNow = timer1.GetTicks() - timeStart;
        }

        public static short DALI_RemoveFromGroup(CIO io, ref CmdDebug p, short removeOutAddr, short removeOutGroupIndex)
        {
            // Same pattern as DALI_AddToGroup, with base 112.
            short cmdByte = (short)(112 + removeOutGroupIndex);
            short devAddr = removeOutAddr;
            short returnStatus = -1;
            short daliResp = 0;
            long longTime = 0;
            short respStatus = -1;
            string respStatusDesc = String.Empty;

            p.cmdType = 11;
            returnStatus = DALI_SendRec(io, ref p, devAddr, cmdByte, ref daliResp, ref respStatus, ref longTime, ref respStatusDesc);

            return returnStatus;
        }

        public static short DALI_ShowAddressInGroups(CIO io, ref CmdDebug p, short querryAddress, byte[] groupsArr)
        {
            // Builds a 16-bit value from two single-byte query replies: command 192 gives the
            // lower eight bits and command 193 the upper eight.
            short querryCmdLowByte = (short)(192);
            short querryCmdHighByte = (short)(193);
            short devAddr = querryAddress;
            short returnStatus = -1;
            short daliResp = 0;
            long longTime = 0;
            short respStatus = -1;
            string respStatusDesc = String.Empty;
            short lowerData = 0;
            short upperData = 0;

            p.cmdType = 11;
            returnStatus = DALI_SendRec(io, ref p, devAddr, querryCmdLowByte, ref daliResp, ref respStatus, ref longTime, ref respStatusDesc);
            // daliResp is copied into lowerData whatever status the first exchange returned. The
            // value returned at the end reflects only the second query.
            lowerData = daliResp;

            querryCmdLowByte = (short)(193);
            p.cmdType = 11;
            returnStatus = DALI_SendRec(io, ref p, devAddr, querryCmdLowByte, ref daliResp, ref respStatus, ref longTime, ref respStatusDesc);
            upperData = daliResp;

            byte[] bytearr = new byte[16];

            // The upper byte times 256 plus the lower byte forms the value. For example, lower
            // 0x05 and upper 0x01 give 0x0105 (261), which toBinary spreads over 16 entries.
            Protocol.toBinary((uint)(upperData*256 + lowerData),16, bytearr);

            
            // groupsArr must hold at least 16 entries, or this copy throws
            // IndexOutOfRangeException.
            for (int i = 0; i < (16); i++) groupsArr[i] = bytearr[i];

            return returnStatus;
        }

        public static short DALI_DirectLampOutput(CIO io, ref CmdDebug p, short address, short powerLevel)
        {
            // powerLevel goes out as the command byte, with the address exactly as given: no
            // masking and no DTR step, unlike DALI_SetLampLevel. The exchange runs through
            // DALI_LampSendRec.
            short powerCmd = (short)(powerLevel);
            short devAddr = address;
            short returnStatus = -1;
            short daliResp = 0;
            long longTime = 0;
            short respStatus = -1;
            string respStatusDesc = String.Empty;

            p.cmdType = 11;
            returnStatus = DALI_LampSendRec(io, ref p, devAddr, powerCmd, ref daliResp, ref respStatus, ref longTime, ref respStatusDesc);

            return returnStatus;
        }

        //---Function for Other Function.cs---

        public static short DALI_SendRec(CIO io, ref CmdDebug p, short daliAddr, short daliCmd, ref short daliResp, ref short respStatus, ref long wT, ref string respStatusDesc)
        {

            // Text for gateway status codes 0 to 7, looked up by respStatus once a poll reports a
            // finished state.
            string[] statStr ={  "no command",                         //0
                                             "command to be executed",             //1
                                             "executing command",                     //2
                                             "command finished and answer not available",   //3
                                             "command finished and no answer received",   //4
                                             "command finished and answer got data",      //5
                                             "command finished and invalid data in answer",//6
                                             "command finished and answer too early"};     // 7

            // A separate CmdDebug carries the send and every poll. Its command name, request text
            // and latest reply are copied into the caller's p, so p ends up showing the last
            // poll's reply rather than each one.
            CmdDebug p1 = new CmdDebug("DALISendRec");

            HiPerfTimer timer = new HiPerfTimer();
            double timeStart, timeNow;

            // The timer starts before the send, so io.useTimeout bounds the send and all polls
            // together, in HiPerfTimer ticks.
            timeStart = timer.GetTicks();  //Initial time
            short returnStatus = -1;


            // p.cmdType ends as 11 if the send fails, and as 10 once any poll has run, whatever
            // the caller set before the call.
            p.cmdType = 11;

            short sndReturnStatus = SendDaliCmd(io, ref p1, daliAddr, daliCmd, (short)0);

            p.cmdName = p1.cmdName;
            p.cmd = p1.cmd;

            // Polling starts only after a successful send. On a failed send, returnStatus stays -1
            // and no poll is made.
            if (sndReturnStatus == 0)
            {
                // Polls back to back, with no pause between requests, always on gateway slot 0,
                // until a finished status arrives or the time limit passes.
                while ((timer.GetTicks() - timeStart) < io.useTimeout)
                {
                    //-------------------Check Execute Status------------------------
                    p.cmdType = 10;
                    returnStatus = GetDaliRespAndStatus(io, ref p1, (short)0, ref daliResp, ref respStatus);

                    if (returnStatus == 0)
                    {
                        p.rec = p1.rec;
                        // Status 3 and above means the command has finished, with or without an
                        // answer. The elapsed ticks go to wT and the matching text to
                        // respStatusDesc. Statuses 0 to 2 keep the loop going.
                        if (respStatus >= 3) // DALI response is avaliable or not recveied 
                        {
                            wT = (long)(timer.GetTicks() - timeStart);
                            respStatusDesc = statStr[respStatus];
                            break;
                        }


                    }
                }
                // A timeout after a good last poll is reported as -1. A timeout whose last poll
                // itself failed keeps that poll's code, for example 12.
                if (returnStatus == 0 && respStatus < 3) returnStatus = -1;
            }
            // The send status fills the high byte and the poll status the low byte: send 0 with
            // poll 12 gives 12, and both 0 give 0. When the send fails, the low part is -1, whose
            // bits are all set, so the whole result is -1 whatever the send code was.
            short returnValue = (short)((sndReturnStatus << 8) | returnStatus);
            return returnValue;

        }


        public static short DALI_LampSendRec(CIO io, ref CmdDebug p, short daliAddr, short daliCmd, ref short daliResp, ref short respStatus, ref long wT, ref string respStatusDesc)
        {

            // Same table, steps, timing and result packing as DALI_SendRec. DALI_DirectLampOutput
            // is the method in this class that calls it.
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


            p.cmdType = 11;

            short sndReturnStatus = SendDaliCmd(io, ref p1, daliAddr, daliCmd, (short)0);

            p.cmdName = p1.cmdName;
            p.cmd = p1.cmd;

            if (sndReturnStatus == 0)
            {
                while ((timer.GetTicks() - timeStart) < io.useTimeout)
                {
                    //-------------------Check Execute Status------------------------
                    p.cmdType = 10;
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
                if (returnStatus == 0 && respStatus < 3) returnStatus = -1;
            }
            short returnValue = (short)((sndReturnStatus << 8) | returnStatus);
            return returnValue;

        }

        public static short DALI_ToDTR(CIO io, ref CmdDebug p, short dtrVal)
        {
            // The value to load travels as the command byte and 163 as the address byte. A call
            // with 200 therefore writes the pair 163, 200, which is the bit pattern 0xA3C8 on the
            // Modbus path.
            short cmdByte = dtrVal;
            short devAddr = 163;   // DADTR settings
            short returnStatus = -1;
            short daliResp = 0;
            long longTime = 0;
            short respStatus = -1;
            string respStatusDesc = String.Empty;

            short checkTimes = 0;

            p.cmdType = 11;
            returnStatus = DALI_SendRec(io,ref p, devAddr, cmdByte, ref daliResp, ref respStatus, ref longTime, ref respStatusDesc);

            // Pauses with Delay100 before returning, so in the setter methods the command that
            // follows is sent only after this pause.
            DALIProtocol.Delay100();

            return returnStatus;
        }


        public static short SendDaliCmd(CIO io, ref CmdDebug p, short daliAddr, short daliCmd, short cmdIndex)
        {
            // Writes one address and command pair to gateway slot cmdIndex and returns without
            // waiting for the bus result; DALI_SendRec does the waiting.
            short tempB = 0;
            short tempD = 0;
            short callMethodResult = 0;
            p.cmdType = 11;


            switch (io.useProtocol)
            {
                case -1:
                case 0:    // AH DCON Protocol
                    string snddStr = String.Empty;
                    string rcvStr = String.Empty;
                    // The request string is built only when io.module.moduleType is -1. For any
                    // other module type, an empty string is passed to doDCONCmd.
                    if (io.module.moduleType == -1)// AH  
                    {
                        // Example: netAddress 1, cmdIndex 0, address 0xFE and command 0x05 give
                        // "@01DC0FE05". cmdIndex is written in decimal without padding, while the
                        // other fields are two hex digits each.
                        snddStr = String.Format("@{0:X2}DC{1}{2:X2}{3:X2}", io.netAddress, cmdIndex, daliAddr, daliCmd);
                    }

                    p.cmd = snddStr;
                    callMethodResult = io.doDCONCmd(p, ref tempB, snddStr, ref rcvStr, ref tempD);


                    // A zero result with a reply starting with '!' counts as accepted, and the
                    // reply and response time are stored in p. Any other outcome becomes error 12.
                    if (callMethodResult == 0 && rcvStr[0] == '!')
                    {

                        p.responseTime = tempD;
                        p.rec = rcvStr;
                    }
                    else
                        callMethodResult = (short)12;

                    break;


                case 1:      // AH Modbus and TCP
                case 2:
                case 3:
                    // The pair is written as one register at 32 plus cmdIndex, with the address in
                    // the high byte: address 0x01 and command 0xA0 give 0x01A0. The Modbus
                    // helper's result is returned unchanged.
                    ushort addr = (ushort)(32 + cmdIndex);

                    ushort[] daliCmdArr = { (ushort)((daliAddr << 8) + daliCmd) };

                    callMethodResult = ModFun.modWriteInt(io, ref p, addr, (short)((daliAddr << 8) + daliCmd));

                    if (callMethodResult == 0)
                    {
                        callMethodResult = 0;
                    }


                    break;
                default:
                    // Any protocol value outside -1 to 3 is reported as 13 without touching the
                    // connection.
                    callMethodResult = (short)13;
                    break;
            }

            return callMethodResult;
        }


        public static short GetDaliExecuteStatus(CIO io, ref CmdDebug p, ref short status, byte[] bitArry) 
        {
            // Reads the gateway's execute status byte and also spreads it into bitArry, which
            // needs at least eight entries.
            short tempA = 0;
            short tempD = 0;
            short callMethodResult = 0;
            p.cmdType = 10;

            switch (io.useProtocol)
            {
                case -1:
                case 0:    // AH DCON Protocol
                    string snddStr = String.Empty;
                    string rcvStr = String.Empty;
                    if (io.module.moduleType == -1)// AH 
                    {
                        snddStr = String.Format("@{0:X2}DE", io.netAddress);
                    }

                    p.cmd = snddStr;
                    callMethodResult = io.doDCONCmd(p, ref tempA, snddStr, ref rcvStr, ref tempD);

                    if (callMethodResult == 0 && rcvStr[0] == '!')
                    {
                        // Two hex digits after the first three reply characters form the status,
                        // so "!0105" yields 5.
                        status = System.Convert.ToInt16(rcvStr.Substring(3, 2), 16);
                        Protocol.toBinary((uint)status, 8, bitArry);

                        p.responseTime = tempD;
                        p.rec = rcvStr;
                    }
                    else
                        callMethodResult = (short)12;

                    break;


                case 1:      // AH Modbus and TCP
                case 2:
                case 3:
                    // The Modbus path reads one value with 0x100 as the point argument and
                    // converts it the same way as the ASCII path.
                    ushort addr = 0x0003;
                    ushort numPoint = 0x100;
                    string sndStr = String.Empty;
                    ushort dataArray = 0;


                    callMethodResult = ModFun.modReadInt(io, ref p, addr, numPoint, ref dataArray);
                    if (callMethodResult == 0)
                    {
                        status = (short)dataArray;
                        Protocol.toBinary((uint)status, 8, bitArry);
                        callMethodResult = 0;
                    }

                    break;
                default:
                    callMethodResult = (short)13;
                    break;
            }

            return callMethodResult;
        }


        public static short GetDaliRespAndStatus(CIO io, ref CmdDebug p, short cmdIndex, ref short resp, ref short status)
        {
            // Reads the bus answer and execution status for gateway slot cmdIndex. DALI_SendRec
            // calls this with slot 0 in its polling loop.
            short tempA = 0;
            short tempD = 0;
            short callMethodResult = 0;
            byte[] tempBitArray = new byte[8];
            p.cmdType = 10;



            switch (io.useProtocol)
            {
                case -1:
                case 0:    // DCON Protocol
                    string snddStr = String.Empty;
                    string rcvStr = String.Empty;
                    if (io.module.moduleType == -1)
                    {
                        // cmdIndex is appended in decimal, for example "@01DS0" for slot 0.
                        snddStr = String.Format("@{0:X2}DS{1}", io.netAddress, cmdIndex);
                    }

                    p.cmd = snddStr;
                    callMethodResult = io.doDCONCmd(p, ref tempA, snddStr, ref rcvStr, ref tempD);

                    if (callMethodResult == 0 && rcvStr[0] == '!')
                    {
                        // Each slot takes four hex digits of the reply, starting at position 3:
                        // answer first, then status. For slot 0 and reply "!01A005", resp is 0xA0
                        // and status is 5; slot 1 would read positions 7 to 10.
                        resp = System.Convert.ToInt16(rcvStr.Substring(3 + cmdIndex * 4, 2), 16);
                        status = System.Convert.ToInt16(rcvStr.Substring(5 + cmdIndex * 4, 2), 16);

                        p.responseTime = tempD;
                        p.rec = rcvStr;
                    }
                    else
                        callMethodResult = (short)12;

                    break;


                case 1:      //  Modbus and TCP
                case 2:
                case 3:
                    ushort addr = 0x0003;
                    // On Modbus, the slot number itself is passed as the point argument. The value
                    // splits with the answer in the high byte and the status in the low byte, so
                    // 0xA005 gives resp 0xA0 and status 5. Unlike the ASCII path, p.rec is not set
                    // here.
                    ushort numPoint = (ushort)cmdIndex;
                    string sndStr = String.Empty;
                    ushort dataArray = 0;

                    callMethodResult = ModFun.modReadInt(io, ref p, addr, numPoint, ref dataArray);
                    if (callMethodResult == 0)
                    {
                        resp = (short)((dataArray >> 8) & 0xff);
                        status = (short)(dataArray & (ushort)(0xff));
                    }


                    break;
                default:
                    callMethodResult = (short)13;
                    break;
            }

            return callMethodResult;
        }


        public static short GetDaliSearchingStatus(CIO io, ref CmdDebug p, ref short status)
        {
            // Reads a single search status value. On Modbus this is coil 0x0102, the same coil
            // that StartDaliSearching sets.
            short tempA = 0;
            short tempD = 0;
            short callMethodResult = 0;
            p.cmdType = 10;

            switch (io.useProtocol)
            {
                case -1:
                case 0:    // DCON Protocol
                    string snddStr = String.Empty;
                    string rcvStr = String.Empty;
                    if (io.module.moduleType == -1)
                    {
                        snddStr = String.Format("@{0:X2}DF", io.netAddress);
                    }

                    p.cmd = snddStr;
                    callMethodResult = io.doDCONCmd(p, ref tempA, snddStr, ref rcvStr, ref tempD);

                    if (callMethodResult == 0 && rcvStr[0] == '!')
                    {
                        // Only one hex digit at position 3 is read, so on this path the status
                        // lies between 0 and 15.
                        status = System.Convert.ToInt16(rcvStr.Substring(3, 1), 16);

                        p.responseTime = tempD;
                        p.rec = rcvStr;
                    }
                    else
                        callMethodResult = (short)12;

                    break;


                case 1:      //  Modbus and TCP
                case 2:
                case 3:
                    ushort addr = 0x0001;
                    ushort numPoint = 0x0102;
                    byte[] bitArray = new byte[1];
                    string sndStr = String.Empty;


                    callMethodResult = ModFun.modReadCoils(io, ref p, addr, numPoint, 1, 1, bitArray);
                    if (callMethodResult == 0)
                    {
                        // status takes the first entry that modReadCoils fills for coil 0x0102.
                        status = (short)bitArray[0];
                        callMethodResult = 0;
                    }


                    break;
                default:
                    callMethodResult = (short)13;
                    break;
            }

            return callMethodResult;
        }

        public static short StartDaliSearching(CIO io, ref CmdDebug p)
        {
            // Sends the start request and checks only that the gateway accepted it. Progress is
            // read afterwards through GetDaliSearchingStatus.
            short tempA = 0;
            short tempD = 0;
            short callMethodResult = 0;
            p.cmdType = 10;

            switch (io.useProtocol)
            {
                case -1:
                case 0:    // DCON Protocol
                    string snddStr = String.Empty;
                    string rcvStr = String.Empty;
                    if (io.module.moduleType == -1)
                    {
                        // Same "DF" request as GetDaliSearchingStatus with a trailing 1, for
                        // example "@01DF1".
                        snddStr = String.Format("@{0:X2}DF1", io.netAddress);
                    }

                    p.cmd = snddStr;
                    callMethodResult = io.doDCONCmd(p, ref tempA, snddStr, ref rcvStr, ref tempD);

                    if (callMethodResult == 0 && rcvStr[0] == '!')
                    {
                        p.responseTime = tempD;
                        p.rec = rcvStr;
                    }
                    else
                        callMethodResult = (short)12;

                    break;


                case 1:      //  Modbus and TCP
                case 2:
                case 3:
                    short flag = 1;
                    ushort addr = 0x0001;
                    ushort numPoint = 0x0102;


                    // Sets coil 0x0102, the one GetDaliSearchingStatus reads, to true.
                    callMethodResult = ModFun.modWriteSingleCoil(io, ref p, numPoint, true);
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

        public static short GetAllocateAddrStatus(CIO io, ref CmdDebug p, ref short allocateNum, ref short status)
        {
            // Returns two values from one exchange: allocateNum and status.
            short tempA = 0;
            short tempD = 0;
            short callMethodResult = 0;
            p.cmdType = 10;

            switch (io.useProtocol)
            {
                case -1:
                case 0:    // DCON Protocol
                    string snddStr = String.Empty;
                    string rcvStr = String.Empty;
                    if (io.module.moduleType == -1)
                    {
                        snddStr = String.Format("@{0:X2}DN", io.netAddress);
                    }

                    p.cmd = snddStr;
                    callMethodResult = io.doDCONCmd(p, ref tempA, snddStr, ref rcvStr, ref tempD);

                    if (callMethodResult == 0 && rcvStr[0] == '!')
                    {
                        // Reply positions 3 and 4 give allocateNum and positions 5 and 6 give
                        // status, both in hex, so "!010203" yields 2 and 3.
                        allocateNum = System.Convert.ToInt16(rcvStr.Substring(3, 2), 16);
                        status = System.Convert.ToInt16(rcvStr.Substring(5, 2), 16);

                        p.responseTime = tempD;
                        p.rec = rcvStr;
                    }
                    else
                        callMethodResult = (short)12;

                    break;


                case 1:      //  Modbus and TCP
                case 2:
                case 3:
                    // The Modbus path reads the value at 0x0141, taking allocateNum from the high
                    // byte and status from the low byte. AllocateDaliAddr writes at that same
                    // value.
                    ushort addr = 0x0003;
                    ushort numPoint = 0x0141;
                    string sndStr = String.Empty;
                    ushort dataArray = 0;


                    callMethodResult = ModFun.modReadInt(io, ref p, addr, numPoint, ref dataArray);
                    if (callMethodResult == 0)
                    {
                        allocateNum = (short)((dataArray >> 8) & 0xff);
                        status = (short)(dataArray & (ushort)(0xff));
                    }


                    break;
                default:
                    callMethodResult = (short)13;
                    break;
            }

            return callMethodResult;
        }

        public static short AllocateDaliAddr(CIO io, ref CmdDebug p, byte daliAddr)
        {
            // Sends an allocate request for daliAddr and checks only acceptance. The outcome is
            // read back through GetAllocateAddrStatus, which uses the same "DN" request and 0x0141
            // on Modbus.
            short tempA = 0;
            short tempD = 0;
            short callMethodResult = 0;
            p.cmdType = 11;

            switch (io.useProtocol)
            {
                case -1:
                case 0:    // DCON Protocol
                    string snddStr = String.Empty;
                    string rcvStr = String.Empty;
                    
                    if (io.module.moduleType == -1)
                    {
                        // The address and a fixed 1 are each written as two hex digits, so
                        // daliAddr 5 on net address 1 gives "@01DN0501".
                        snddStr = String.Format("@{0:X2}DN{1:X2}{2:X2}",
                                            io.netAddress, daliAddr, 1);
                    }

                    p.cmd = snddStr;
                    callMethodResult = io.doDCONCmd(p, ref tempA, snddStr, ref rcvStr, ref tempD);

                    if (callMethodResult == 0 && rcvStr[0] == '!')
                    {

                        p.responseTime = tempD;
                        p.rec = rcvStr;
                    }
                    else
                        callMethodResult = (short)12;

                    break;


                case 1:      //  Modbus and TCP
                case 2:
                case 3:
                    ushort addr = 0x0141;
                    ushort[] daliAddrArray = {(ushort)(0x0000 + daliAddr)};


                    // The register value puts 1 in the high byte and the address in the low byte,
                    // so daliAddr 5 writes 0x0105, the same two fields as the ASCII string.
                    callMethodResult = ModFun.modWriteInt(io, ref p, addr, (short)(0x0100 + daliAddr));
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

        public static short GetAllDaliMap(CIO io, ref CmdDebug p, byte[] bitArray)
        {
            // Fills 64 entries of bitArray, which must hold at least that many, from two 32-bit
            // values.
            short tempA = 0;
            short tempD = 0;
            short callMethodResult = 0;
            uint tempUInt = 0;
            uint tempUInt1 = 0;
            byte[] tempBitArray = new byte[32];
            p.cmdType = 10;

            switch (io.useProtocol)
            {
                case -1:
                case 0:    // DCON Protocol
                    string snddStr = String.Empty;
                    string rcvStr = String.Empty;
                   
                    if (io.module.moduleType == -1)
                    {
                        snddStr = String.Format("@{0:X2}DP",
                                            io.netAddress);
                    }

                    p.cmd = snddStr;
                    callMethodResult = io.doDCONCmd(p, ref tempA, snddStr, ref rcvStr, ref tempD);

                    if (callMethodResult == 0 && rcvStr[0] == '!')
                    {
                        // The reply carries two 8-digit hex fields. The field at positions 11 to
                        // 18 fills entries 0 to 31, and the field at 3 to 10 fills entries 32 to
                        // 63, so the later field in the string supplies the lower half.
                        tempUInt = System.Convert.ToUInt32(rcvStr.Substring(11, 8), 16);
                        Protocol.toBinary((uint)tempUInt, 32, tempBitArray);
                        for (int i = 0; i < 32; i++) bitArray[i] = tempBitArray[i];

                        tempUInt1 = System.Convert.ToUInt32(rcvStr.Substring(3 , 8), 16);
                        Protocol.toBinary((uint)tempUInt1, 32, tempBitArray);
                        for (int i = 0; i < 32; i++) bitArray[i + 32] = tempBitArray[i];

                        p.responseTime = tempD;
                        p.rec = rcvStr;
                    }
                    else
                        callMethodResult = (short)12;

                    break;


                case 1:      //  Modbus and TCP
                case 2:
                case 3:
                    ushort addr = 0x0003;
                    ushort numPoint = 0x0120;
                    ushort[] dataArray = new ushort[4];
                    string sndStr = String.Empty;


                    // Four registers are read starting at 0x0120. Registers 0 and 1 form the first
                    // 32-bit value, with register 0 as the low word, and registers 2 and 3 form
                    // the second. For example, 0x0001 and 0x0002 give 0x00020001.
                    callMethodResult = ModFun.modReadRegisters(io, ref p, addr, numPoint, 4, dataArray);
                    if (callMethodResult == 0)
                    {
                        tempUInt = (uint)dataArray[0] + (uint)(dataArray[1] << 16);
                        Protocol.toBinary((uint)tempUInt, 32, tempBitArray);
                        for (int i = 0; i < 32; i++) bitArray[i] = tempBitArray[i];

                        tempUInt1 = (uint)dataArray[2] + (uint)(dataArray[3] << 16);
                        Protocol.toBinary((uint)tempUInt1, 32, tempBitArray);
                        for (int i = 0; i < 32; i++) bitArray[i + 32] = tempBitArray[i];

                        callMethodResult = 0;
                    }


                    break;
                default:
                    callMethodResult = (short)13;
                    break;
            }

            return callMethodResult;
        }

        public static short GetChangedDaliStatus(CIO io, ref CmdDebug p, ref short status)
        {
            // Reads back a status tied to ChangedDaliAddr, which uses the same "DR" request prefix
            // and 0x0140 on Modbus.
            short tempA = 0;
            short tempD = 0;
            short callMethodResult = 0;
            p.cmdType = 10;

            switch (io.useProtocol)
            {
                case -1:
                case 0:    // DCON Protocol
                    string snddStr = String.Empty;
                    string rcvStr = String.Empty;
                   
                    if (io.module.moduleType == -1)
                    {
                        snddStr = String.Format("@{0:X2}DR",
                                            io.netAddress);
                    }

                    p.cmd = snddStr;
                    callMethodResult = io.doDCONCmd(p, ref tempA, snddStr, ref rcvStr, ref tempD);

                    if (callMethodResult == 0 && rcvStr[0] == '!')
                    {
                        // On the ASCII path this is one hex digit at position 3; on the Modbus
                        // path it is the low byte of the value read at 0x0140.
                        status = System.Convert.ToInt16(rcvStr.Substring(3, 1), 16);

                        p.responseTime = tempD;
                        p.rec = rcvStr;
                    }
                    else
                        callMethodResult = (short)12;

                    break;


                case 1:      //  Modbus and TCP
                case 2:
                case 3:
                    ushort addr = 0x0003;
                    ushort numPoint = 0x0140;
                    string sndStr = String.Empty;
                    ushort dataArray = 0;


                    callMethodResult = ModFun.modReadInt(io, ref p, addr, numPoint, ref dataArray);
                    if (callMethodResult == 0)
                    {
                        status = (short)(dataArray & (ushort)(0xff));
                    }


                    break;
                default:
                    callMethodResult = (short)13;
                    break;
            }

            return callMethodResult;
        }

        public static short ChangedDaliAddr(CIO io, ref CmdDebug p, short oldAA, short newAA)
        {
            // Sends both addresses in one request and checks only that the gateway accepted it.
            short tempA = 0;
            short tempD = 0;
            short callMethodResult = 0;
            p.cmdType = 11;

            switch (io.useProtocol)
            {
                case -1:
                case 0:    // DCON Protocol
                    string snddStr = String.Empty;
                    string rcvStr = String.Empty;

                    if (io.module.moduleType == -1)
                    {
                        // Old address first, then new, each as two hex digits, so moving 3 to 10
                        // on net address 1 gives "@01DR030A".
                        snddStr = String.Format("@{0:X2}DR{1:X2}{2:X2}",
                                            io.netAddress, oldAA, newAA);
                    }

                    p.cmd = snddStr;
                    callMethodResult = io.doDCONCmd(p, ref tempA, snddStr, ref rcvStr, ref tempD);

                    if (callMethodResult == 0 && rcvStr[0] == '!')
                    {

                        p.responseTime = tempD;
                        p.rec = rcvStr;
                    }
                    else
                        callMethodResult = (short)12;

                    break;


                case 1:      //  Modbus and TCP
                case 2:
                case 3:
                    ushort addr = 0x0140;
                    // The register value puts newAA in the high byte and oldAA in the low byte,
                    // the reverse of the ASCII field order, so the same move writes 0x0A03.
                    short daliCmd = (short)((newAA << 8) + oldAA);


                    callMethodResult = ModFun.modWriteInt(io, ref p, addr, (short)(daliCmd));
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
