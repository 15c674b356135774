// AIProtocol: the members that only AIProtocol.12.cs, AIProtocol.13.cs, AIProtocol.3.2.cs, AIProtocol.3.cs held,
// merged here because those files repeat the rest of the class and stay out of the build.
using System;
using LANNOTRA;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {



                /// <summary>
                /// Reads the sea-level pressure into fValue. Any useProtocol below 1 takes the
                /// ASCII path and every other value takes Modbus, so unlike the switch-based
                /// methods this one never returns 13.
                /// </summary>
                public static short GetSeaLevelPressure(CIO io, ref CmdDebug p, ref double fValue)
                {
                        short rc = 0;
                        short nRecLen = 0;
                        short nReturn = 0;
                        int nOffsetIndex = -1;	/// for offline command index
                        string descr = string.Empty;
                        string strOffsetReturn = string.Empty;
                        string strOffsetValue = string.Empty;

                        p.cmdType = 10;
                        p.cmdName = "SEA_LEVEL_PRESURE";

                        if (io.useProtocol < 1)
                        {
                                string cmd = string.Empty;
                                string sRec = string.Empty;

                                if (io.module.moduleType == -1)
                                {
                                        // Only moduleType -1 builds a command; for any other type,
                                        // cmd stays empty.
                                        cmd = "@" + string.Format("{0:X2}SP", io.netAddress);
                                }

                                p.cmd = cmd;

                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                        nOffsetIndex = -1;

                                        strOffsetReturn = "SEA_LEVEL_PRESURE";

                                        string strStore = io.GetCmd(strOffsetReturn, ref nOffsetIndex);

                                        if ((strStore == string.Empty) || (nOffsetIndex < 0))
                                        {
                                                /// can't find the command
                                                nReturn = 15;
                                        }
                                        else
                                        {
                                                /// get the return command copy to Response,
                                                strOffsetReturn = System.Convert.ToChar(System.Convert.ToByte(strStore.Substring(strStore.Length - 3, 2), 16)).ToString();
                                                // The stored entry is "40SP" + value + "21F", so the
                                                // value starts at index 4. Seven characters are
                                                // taken, and the address comes back from
                                                // io.netAddress.
                                                strOffsetValue = strStore.Substring(4, 7);

                                                sRec = string.Format("{0}{1:X2}{2}", strOffsetReturn, io.netAddress, strOffsetValue);
                                                nReturn = 0;
                                        }
                                }

                                if (!io.isOffline)
                                {
                                        nReturn = io.doDCONCmd(p, ref rc, p.cmd, ref sRec, ref nRecLen);
                                }

                                // The early return keeps a failing code, including 15 when offline
                                // with no entry, from reaching the reply parse below.
                                if (nReturn != 0)
                                {
                                        return nReturn;
                                }

                                if (nReturn == 0)
                                {
                                        p.responseTime = nRecLen;
                                        p.rec = sRec;
                                        if (sRec[0] != '!')
                                        {
                                                nReturn = 12;	// can't find the war
                                        }
                                        else
                                        {

                                                fValue = System.Convert.ToDouble(sRec.Substring(3));

                                                // save to start command
                                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                                {
                                                        nOffsetIndex = -1;

                                                        strOffsetReturn = "SEA_LEVEL_PRESURE";

                                                        string strStore = io.GetCmd(strOffsetReturn, ref nOffsetIndex);

                                                        strOffsetValue = sRec.Substring(3);

                                                        // "40" stands for the '@' head as hex. The address
                                                        // is left out, matching the index-4 read above.
                                                        strStore = "40SP" + strOffsetValue + "21F";

                                                        io.UpdateCmd(ref nOffsetIndex, strOffsetReturn, strStore);
                                                        /// update to file
                                                        descr = fValue.ToString();
                                                        io.UpdateDescr(ref io, strOffsetReturn, descr);
                                                }
                                        }
                                }
                        }
                        else
                        {
                                ushort uSlave = 3;
                                // Over Modbus, the pressure is a 32-bit value at address 498,
                                // scaled by 100 and read from slave 3.
                                ushort uAddress = 498;

                                uint uValue = 0;

                                nReturn = ModFun.modReadLong(io, ref p, uSlave, uAddress, ref uValue, false);

                                if (nReturn == 0)
                                {
                                        // Dividing by 100.0 forces floating division, so the two
                                        // decimals survive: 101325 gives 1013.25. With an integer
                                        // 100 the decimals would be cut off.
                                        fValue = (uValue / 100.0);

                                        descr = fValue.ToString();

                                        io.UpdateDescr(ref io, p.cmdName, descr);

                                        nReturn = 0;

                                        if (!io.hasFinishFirstUpdate)
                                        {
                                                CmdDebug p2 = new CmdDebug("SET");

                                                p2.needUpdateSetCmd = true;
                                                SetSeaLevelPressure(io, ref p2, fValue);
                                                p2.needUpdateSetCmd = false;
                                        }
                                }
                        }
                        return nReturn;
                }



                /// <summary>
                /// Writes the sea-level pressure. On the ASCII path it is recorded in the stored
                /// list when one exists, and it is sent only when online. Useprotocol below 1
                /// selects ASCII and everything else selects Modbus.
                /// </summary>
                public static short SetSeaLevelPressure(CIO io, ref CmdDebug p, double fValue)
                {
                        short rc = 0;
                        short nReturn = 0;
                        short nRecLen = 0;

                        p.cmdType = 11;
                        p.cmdName = "SEA_LEVEL_PRESURE";

                        if (io.useProtocol < 1)
                        {
                                string cmd = string.Empty;
                                string rec = string.Empty;

                                if (io.module.moduleType == -1)
                                {
                                        // Utility.Double2Str formats the value; the command is
                                        // "@AASP" followed by that text.
                                        cmd = "@" + string.Format("{0:X2}SP", io.netAddress) + Utility.Double2Str(fValue, 4, 2);
                                }

                                p.cmd = cmd;
                                p.cmd = cmd;

                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                        /// search array store this command and save the ramge

                                        int offlinecmdIndex = -1;
                                        string value = string.Empty;
                                        // Substring(3) drops "@AA" and keeps "SP" + value. The
                                        // head is passed separately as the hex of cmd[0], which
                                        // for '@' is "40". Together they give the "40SP..." layout
                                        // the getter reads.
                                        value = cmd.Substring(3);
                                        string strCmdIndex = "SEA_LEVEL_PRESURE";

                                        // rec is passed by reference. When offline, whatever it
                                        // holds afterwards is what the '!' check below reads.
                                        io.SetCmd(ref offlinecmdIndex, string.Format("{0:X2}", System.Convert.ToByte(cmd[0])), strCmdIndex, value, ref rec);

                                        if (offlinecmdIndex < 0)
                                        {
                                                nReturn = 15;
                                        }
                                        else
                                        {
                                                nReturn = 0;
                                        }
                                }

                                // When online, the live reply and its code replace the stored-list
                                // result.
                                if (!io.isOffline)
                                {
                                        nReturn = io.doDCONCmd(p, ref rc, p.cmd, ref rec, ref nRecLen);
                                }

                                if (nReturn != 0)
                                {
                                        return nReturn;
                                }

                                if (nReturn == 0)
                                {
                                        p.responseTime = nRecLen;
                                        p.rec = rec;
                                        if (rec[0] != '!')
                                        {
                                                nReturn = 12;	// can't find the war
                                        }
                                        else
                                        {
                                                nReturn = 0;
                                                return nReturn;
                                        }
                                }
                        }
                        else		/// protocol is Modbus
                        {
                                ushort uAddress = 498;
                                // Multiplying by 100 and casting truncates toward zero, so
                                // 1013.257 is written as 101325. This is the inverse of the /100
                                // in GetSeaLevelPressure.
                                uint uValue = (uint)(fValue * 100);
                                // The write takes no slave number, only the address.
                                nReturn = ModFun.modWriteLong(io, ref p, uAddress, uValue, false);
                                if (nReturn == 0)
                                {
                                        nReturn = 0;
                                }
                        }

                        return nReturn;
                }




                /// <summary>
                /// Sends the save command for the sea-level pressure. It leaves the stored list
                /// untouched, and when offline it returns 0 without sending anything.
                /// </summary>
                public static short SaveSeaLevelPressureToEEP(CIO io, ref CmdDebug p)
                {
                        short rc = 0;
                        short nReturn = 0;
                        short nRecLen = 0;

                        p.cmdType = 11;
                        p.cmdName = "SAVE_SEA_LEVEL_PRESURE_EEP";

                        if (io.useProtocol < 1)
                        {
                                string cmd = string.Empty;
                                string rec = string.Empty;

                                if (io.module.moduleType == -1)
                                {
                                        // "SPS" is the SP command with an S appended and no value.
                                        cmd = "@" + string.Format("{0:X2}SPS", io.netAddress);
                                }

                                p.cmd = cmd;

                                /// save to flash, needn't command..
                                if (io.isOffline)
                                {
                                        return 0;
                                }

                                nReturn = io.doDCONCmd(p, ref rc, cmd, ref rec, ref nRecLen);

                                if (nReturn != 0)
                                {
                                        return nReturn;
                                }

                                if (nReturn == 0)
                                {
                                        p.responseTime = nRecLen;
                                        p.rec = rec;
                                        if (rec[0] != '!')
                                        {
                                                nReturn = 12;	// can't find the war
                                        }
                                        else
                                        {
                                                nReturn = 0;
                                                return nReturn;
                                        }
                                }
                        }
                        else		/// protocol is Modbus
                        {
                                ushort uAddress = 283;

                                // Over Modbus, the save is the single coil at 283 written true.
                                nReturn = ModFun.modWriteSingleCoil(io, ref p, uAddress, true);

                                if (nReturn == 0)
                                {
                                        nReturn = 0;
                                }
                        }

                        return nReturn;
                }




                /// <summary>
                /// Reads the beeper time into time. The description is written with an "ms" suffix.
                /// An ASCII reply holds two hex digits, so values read that way fall in 0 to 255.
                /// </summary>
                public static short GetBeeperConfig(CIO io, ref CmdDebug p, ref ushort time)
                {
                        short rc = 0;
                        short nRecLen = 0;
                        short nReturn = 0;

                        int nOffsetIndex = -1;	/// for offline command index

                        string descr = string.Empty;
                        string strOffsetReturn = string.Empty;
                        string strOffsetValue = string.Empty;

                        p.cmdType = 10;

                        string cmdName = string.Empty;
                        p.cmdName = "BEEP_CONFIG";

                        switch (io.useProtocol)
                        {
                                case -1:
                                case 0:
                                        if (io.module.moduleType == -1)
                                        {
                                                string cmd = string.Empty;
                                                string sRec = string.Empty;

                                                if (io.module.moduleType == -1)
                                                {
                                                        cmd = string.Format("@{0:X2}BA", io.netAddress);
                                                }

                                                p.cmd = cmd;

                                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                                {
                                                        // descr holds the command name here and is reused as
                                                        // the lookup key further down.
                                                        descr = "BEEP_CONFIG";

                                                        strOffsetReturn = io.GetCmd(descr, ref nOffsetIndex);

                                                        if ((strOffsetReturn == string.Empty) || (nOffsetIndex < 0))
                                                        {
                                                                /// can't find the command
                                                                nReturn = 15;
                                                        }
                                                        else
                                                        {
                                                                /// get the return command copy to Response,
                                                                string strHead = System.Convert.ToChar(System.Convert.ToByte(strOffsetReturn.Substring(strOffsetReturn.Length - 3, 2), 16)).ToString();
                                                                // The stored entry is "40BA" + two hex digits +
                                                                // "21F", so the value starts at index 4.
                                                                strOffsetValue = strOffsetReturn.Substring(4, 2);

                                                                sRec = string.Format("{0}{1:X2}{2}", strHead, io.netAddress, strOffsetValue);
                                                                nReturn = 0;
                                                        }
                                                }

                                                if (!io.isOffline)
                                                {
                                                        nReturn = io.doDCONCmd(p, ref rc, p.cmd, ref sRec, ref nRecLen);
                                                }

                                                if (nReturn == 0)
                                                {
                                                        p.responseTime = nRecLen;
                                                        p.rec = sRec;
                                                        if (sRec[0] != '!')
                                                        {
                                                                nReturn = 12;	// can't find the war
                                                        }
                                                        else
                                                        {
                                                                // A reply of "!0164" gives 100.
                                                                time = System.Convert.ToUInt16(sRec.Substring(3, 2), 16);

                                                                ///   save to start command
                                                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                                                {
                                                                        nOffsetIndex = -1;

                                                                        descr = "BEEP_CONFIG";

                                                                        strOffsetReturn = io.GetCmd(descr, ref nOffsetIndex);

                                                                        strOffsetValue = sRec.Substring(3);

                                                                        strOffsetReturn = "40BA" + strOffsetValue + "21F";

                                                                        io.UpdateCmd(ref nOffsetIndex, descr, strOffsetReturn);

                                                                        // update to file
                                                                        cmdName = time.ToString() + "ms";
                                                                        // The description is the time followed by "ms", for
                                                                        // example "100ms".
                                                                        io.UpdateDescr(ref io, descr, cmdName);
                                                                }
                                                        }
                                                }
                                        }
                                        break;

                                case 1:
                                case 2:
                                case 3:		/// protocol is Modbus
                                        {
                                                // The Modbus read goes straight to address 496 on
                                                // slave 3, with no table lookup.
                                                ushort uAddress = 496;
                                                ushort uSlave = 3;
                                                ushort[] uValue = new ushort[6];

                                                uAddress = 496;
                                                nReturn = ModFun.modReadRegisters(io, ref p, uSlave, uAddress, 1, uValue);

                                                if (nReturn == 0)
                                                {
                                                        time = uValue[0];
                                                        nReturn = 0;

                                                        cmdName = time.ToString() + "ms";
                                                        io.UpdateDescr(ref io, p.cmdName, cmdName);

                                                        if (!io.hasFinishFirstUpdate)
                                                        {
                                                                CmdDebug p2 = new CmdDebug("SET");

                                                                p2.needUpdateSetCmd = true;
                                                                SetBeeperConfig(io, ref p2, time);
                                                                p2.needUpdateSetCmd = false;
                                                        }
                                                }
                                        }
                                        break;

                                default:
                                        nReturn = 13;
                                        break;
                        }

                        return nReturn;
                }




                /// <summary>
                /// Writes the beeper time. It is recorded in the stored list when one exists and
                /// sent only when online. Over Modbus it goes to the same register the getter
                /// reads.
                /// </summary>
                public static short SetBeeperConfig(CIO io, ref CmdDebug p, ushort time)
                {
                        short rc = 0;
                        short nReturn = 0;
                        short nRecLen = 0;

                        p.cmdType = 11;
                        p.cmdName = "BEEP_CONFIG";

                        switch (io.useProtocol)
                        {
                                case -1:
                                case 0:
                                        if (io.module.moduleType == -1)
                                        {
                                                string cmd = string.Empty;
                                                string sRec = string.Empty;

                                                if (io.module.moduleType == -1)
                                                {
                                                        // At address 1, a time of 100 gives "@01BA64". X2
                                                        // pads to at least two digits, so 10 becomes "0A".
                                                        cmd = string.Format("@{0:X2}BA{1:X2}", io.netAddress, time);
                                                }

                                                p.cmd = cmd;

                                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                                {
                                                        /// search array store this command and save the ramge

                                                        int offlinecmdIndex = -1;
                                                        string value = string.Empty;
                                                        // Substring(3) keeps "BA" + digits. With the "40"
                                                        // head from cmd[0], this forms the entry
                                                        // GetBeeperConfig reads at index 4.
                                                        value = cmd.Substring(3);
                                                        string strCmdIndex = "BEEP_CONFIG";

                                                        io.SetCmd(ref offlinecmdIndex, string.Format("{0:X2}", System.Convert.ToByte(cmd[0])), strCmdIndex, value, ref sRec);

                                                        if (offlinecmdIndex < 0)
                                                        {
                                                                nReturn = 15;
                                                        }
                                                        else
                                                        {
                                                                nReturn = 0;
                                                        }
                                                }

                                                if (!io.isOffline)
                                                {
                                                        nReturn = io.doDCONCmd(p, ref rc, p.cmd, ref sRec, ref nRecLen);
                                                }

                                                if (nReturn == 0)
                                                {
                                                        p.responseTime = nRecLen;
                                                        p.rec = sRec;
                                                        if (sRec[0] != '!')
                                                        {
                                                                nReturn = 12;	// can't find the war
                                                        }
                                                        else
                                                        {
                                                                nReturn = 0;
                                                        }
                                                }
                                        }
                                        break;

                                case 1:
                                case 2:
                                case 3:		/// protocol is Modbus
                                        {
                                                ushort uAddress = 496;

                                                ushort[] uValues = new ushort[6];

                                                // Only uValues[0] is written, because the count
                                                // passed is 1.
                                                uValues[0] = time;

                                                nReturn = ModFun.modWriteRegisters(io, ref p, uAddress, 1, uValues);

                                                if (nReturn == 0)
                                                {
                                                        nReturn = 0;
                                                }
                                        }
                                        break;

                                default:
                                        nReturn = 13;
                                        break;
                        }

                        return nReturn;
                }


        /// <summary>
        /// Subroutine name: SetAI_Bridge
        ///
        /// Purpose: set the half bridge setting
        ///
        /// Calls:   io.doDCONCmd, io.SetCmd
        /// </summary>
        public static short SetAI_Bridge(CIO io, ref CmdDebug p, short BridgeVal)
        {
            // The command is sent only for moduleType -1. Other types return 0 without sending,
            // and protocol values outside -1 and 0 return 13.
            short error = 0;
            short recLen = 0;
            short rspLen = 0;
            p.cmdType = 11; // "SET";

            switch (io.useProtocol)
            { // Assemble DCON command
                case (-1): // = not yet query/pass query
                case 0: // = not supported module
                    string sCmd = String.Empty;
                    string recData = String.Empty;
                    if (io.module.moduleType == -1)
                    {
                        if (io.module.moduleType == -1)
                            sCmd = String.Format(("~{0:X2}HB{1:X2}"),
                              io.netAddress, BridgeVal);
                        else
                            sCmd = String.Format("@{0:X2}S{1}HB{2:X2}",
                              io.netAddress, io.slotLocate, BridgeVal);
                        p.cmd = sCmd;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int idx = -1;
                            string cmdLine = String.Empty;
                            cmdLine = sCmd.Substring(3);
                            io.SetCmd(ref idx, Convert.ToByte(sCmd[0]).ToString("X2"),
                              "HALF_BRIGDE", cmdLine, ref recData);
                            if (idx < 0)
                                error = 15; // (IO_CMD_REC_NOT_VALID);
                            else
                                error = 0; // (Configurator.SUCCESS);
                        }
                        if (!io.isOffline)
                            error =
                              io.doDCONCmd(p, ref rspLen, p.cmd, ref recData, ref recLen);
                        if (error == 0)
                        {
                            p.responseTime = recLen;
                            p.rec = recData;
                            if (recData[0] != '!')
                                error = 12; //(IO_CMD_REC_ERROR);
                        }
                        return error;
                    }
                    break;
                default:
                    error = 13; //INVALID_PROTOCOL_SETTING;
                    break;
            }
            return error;

        }


        /// <summary>
        /// Subroutine name: Set16_ExcitationAO.
        ///
        /// Purpose: Command to set the new excitatuion AO for 7016.
        ///
        /// Calls:   io.doDCONCmd, io.SetCmd
        /// </summary>
        public static short Set16_ExcitationAO(CIO io, ref CmdDebug p, float excitation)
        {
            // Unlike the other SET routines, this one builds a command for every module type and
            // uses the slot form when moduleType is not -1.
            short error = 0;
            short recLen = 0;
            short rspLen = 0;
            p.cmdType = 11; //"SET";
            p.cmdName = "7016_EXCITATION_AO";

            switch (io.useProtocol)
            {
                case (-1): // = not yet query/pass query
                case 0: // = not supported module
                    string sCmd = String.Empty;
                    string recData = String.Empty;
                    if (io.module.moduleType == -1)
                    {
                        // Non-negative values get an explicit '+'. Negative ones rely on the sign
                        // produced by Utility.Float2Str.
                        if (excitation >= 0)
                            sCmd = String.Format(("${0:X2}S+{1}"), io.netAddress,
                              Utility.Float2Str(excitation, 2, 3));//$013S+10.0000
                        else
                            sCmd = String.Format(("${0:X2}S{1}"), io.netAddress,
                              Utility.Float2Str(excitation, 2, 3));
                    }
                    else
                    {
                        if (excitation >= 0)
                            sCmd = String.Format(("${0:X2}S{1}S+{2}"), io.netAddress,
                              io.slotLocate, Utility.Float2Str(excitation, 2, 3));
                        else
                            sCmd = String.Format(("${0:X2}S{1}S{2}"), io.netAddress,
                              io.slotLocate, Utility.Float2Str(excitation, 2, 3));
                    }
                    p.cmd = sCmd;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int idx = -1;
                        // The stored line starts at the "S" that follows the address, so it does
                        // not depend on the module address.
                        string cmdLine = sCmd.Substring(3);
                        io.SetCmd(ref idx, Convert.ToByte(sCmd[0]).ToString("X2"),
                          "EXCITATION_AO", cmdLine, ref recData);
                        if (idx < 0)
                            error = 15; // (IO_CMD_REC_NOT_VALID);
                        else
                            error = 0; // (Configurator.SUCCESS);
                    }
                    if (!io.isOffline)
                        error = io.doDCONCmd(p, ref rspLen, p.cmd, ref recData, ref recLen);

                    if (error == 0)
                    {
                        p.responseTime = recLen;
                        p.rec = recData;
                        if (recData[0] != '!')
                            error = 12; //(IO_CMD_REC_ERROR);
                    }
                    break;
                default:
                    error = 13; //(INVALID_PROTOCOL_SETTING);
                    break;
            }
            return error;
        }


		public static short SetGASAlarmLimit(CIO io, ref CmdDebug p, short chIndex, short HiLo, float limit)
		{
			short retVal = 0;
			short responseTime = 0;
			int id = -1;
			string str = string.Empty;
			short err = 0;
			p.cmdType = 0xb;
			p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
			switch (io.useProtocol)
			{
			case -1:
			case 0:
				if (io.module.moduleType == -1)
				{
					string cmd = string.Empty;
					string rstr = string.Empty;
					if (io.module.moduleType == -1)
					{
						str = $"+{Utility.Float2Str(limit, 5, 0)}";
						// Masking keeps the channel to one hex digit, so channel 17 is sent as 1.
						cmd = ((HiLo != 1) ? string.Format("@{0:X2}LO{1}C{2:X}", io.netAddress, str, chIndex & 0xF) : string.Format("@{0:X2}HI{1}C{2:X}", io.netAddress, str, chIndex & 0xF));
					}
					p.cmd = cmd;
					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						id = -1;
						string cmd2 = cmd.Substring(3);
						string cmdDescription = string.Empty;
						cmdDescription = ((HiLo == 0) ? $"CH{chIndex}_LOW_ALARM_LIMIT" : $"CH{chIndex}_HIGH_ALARM_LIMIT");
						io.SetCmd(ref id, string.Format("{0:X2}", Convert.ToByte(cmd[0])), cmdDescription, cmd2, ref rstr);
						if (id < 0)
						{
							err = 15;
						}
						else
						{
							err = 0;
						}
					}
					if (!io.isOffline)
					{
						err = io.doDCONCmd(p, ref retVal, p.cmd, ref rstr, ref responseTime);
					}
					if (err == 0)
					{
						p.responseTime = responseTime;
						p.rec = rstr;
						if (rstr[0] != '!')
						{
							err = 12;
						}
					}
				}
				break;
			case 1:
			case 2:
			case 3:
			{
				ushort avv = 0;
				if (HiLo != 0)
				{
					avv = (ushort)(224 + chIndex);
				}
				else
				{
					avv = (ushort)(232 + chIndex);
				}
				err = ModFun.modWriteInt(io, ref p, avv, (short)limit);
				break;
			}
			default:
				err = 13;
				break;
			}
			return err;
		}


		public static short GetCH_DefinedSensorCnt(CIO io, ref CmdDebug p, int port, ref ushort sensorCnt)
		{
			short retVal = 0;
			short responseTime = 0;
			short err = 0;
			p.cmdType = 10;
			p.cmdName = "PORT_" + port + "_SENSOR_COUNT";
			if (io.useProtocol < 1)
			{
				string cmd = string.Empty;
				string rstr = string.Empty;
				if (io.module.moduleType == -1)
				{
					cmd = $"@{io.netAddress:X2}NS{port:X}";
				}
				p.cmd = cmd;
				if (io.hasOfflineCmdList && !io.module.remote8K)
				{
					err = 0;
				}
				if (!io.isOffline)
				{
					err = io.doDCONCmd(p, ref retVal, p.cmd, ref rstr, ref responseTime);
				}
				if (err == 0)
				{
					p.responseTime = responseTime;
					p.rec = rstr;
					if (rstr[0] == '!')
					{
						// Two hex digits after '!' and the address give the count, e.g. "!0105" is
						// 5.
						sensorCnt = Convert.ToUInt16(rstr.Substring(3, 2), 16);
						err = 0;
					}
					else
					{
						err = 12;
					}
				}
				return err;
			}
			ushort avv = 0;
			ushort cmd2 = 4;
			// Counts sit at register 80 + port, e.g. port 2 reads 82.
			ushort addr = (ushort)(port + 80);
			err = ModFun.modReadInt(io, ref p, cmd2, addr, ref avv);
			if (err == 0)
			{
				sensorCnt = avv;
				io.UpdateDescr(ref io, p.cmdName, sensorCnt.ToString());
			}
			return err;
		}


		public static short GetCH_DefinedSensorSerialNo(CIO io, ref CmdDebug p, int port, int sensorIndex, ref string serialNo)
		{
			short retVal = 0;
			short responseTime = 0;
			short err = 0;
			p.cmdType = 10;
			p.cmdName = "PORT_" + port + "SENSORINDEX_" + sensorIndex + "_SERIALNUMBER";
			if (io.useProtocol < 1)
			{
				string cmd = string.Empty;
				string rstr = string.Empty;
				if (io.module.moduleType == -1)
				{
					cmd = $"@{io.netAddress:X2}SN{port:X1}{sensorIndex:X2}";
				}
				p.cmd = cmd;
				if (!io.isOffline)
				{
					err = io.doDCONCmd(p, ref retVal, p.cmd, ref rstr, ref responseTime);
				}
				if (err == 0)
				{
					p.responseTime = responseTime;
					p.rec = rstr;
					if (rstr[0] == '!')
					{
						// The serial is the 16 characters after '!' and the address.
						serialNo = rstr.Substring(3, 16);
						err = 0;
					}
					else
					{
						err = 12;
					}
				}
				return err;
			}
			ushort[] values = new ushort[4];
			ushort cmd2 = 4;
			// Each port spans 80 registers and each sensor 4, starting at 160, e.g. port 1, sensor
			// 2 gives 80 + 8 + 160 = 248.
			ushort addr = (ushort)(port * 80 + sensorIndex * 4 + 160);
			err = ModFun.modReadRegisters(io, ref p, cmd2, addr, 4, values);
			if (err == 0)
			{
				// The highest register comes first and each gives four hex digits, making the same
				// 16 characters as the ASCII reply.
				serialNo = $"{values[3]:X4}{values[2]:X4}{values[1]:X4}{values[0]:X4}";
				io.UpdateDescr(ref io, p.cmdName, serialNo);
			}
			return err;
		}


		public static short GetCH_SensorAI(CIO io, ref CmdDebug p, int port, int sensorIndex, ref float ai)
		{
			short retVal = 0;
			short responseTime = 0;
			short err = 0;
			p.cmdType = -1;
			p.cmdName = Var.CHStr(sensorIndex) + "SENSOR_AI";
			if (io.useProtocol < 1)
			{
				string cmd = string.Empty;
				string rstr = string.Empty;
				if (io.module.moduleType == -1)
				{
					// Readings use '#' and come back prefixed with '>' instead of '!'.
					cmd = $"#{io.netAddress:X2}{port:X1}{sensorIndex:X2}";
				}
				p.cmd = cmd;
				if (io.hasOfflineCmdList && !io.module.remote8K)
				{
					err = 0;
				}
				if (!io.isOffline)
				{
					err = io.doDCONCmd(p, ref retVal, p.cmd, ref rstr, ref responseTime);
				}
				if (err == 0)
				{
					p.responseTime = responseTime;
					p.rec = rstr;
					// Offline always reports 0 without parsing the reply.
					if (io.isOffline)
					{
						ai = 0f;
						err = 0;
					}
					else if (rstr[0] == '>')
					{
						ai = Convert.ToSingle(rstr.Substring(1), Var.provider);
						err = 0;
					}
					else
					{
						err = 12;
					}
				}
				return err;
			}
			ushort avv = 0;
			ushort cmd2 = 4;
			// Each port spans 20 registers, e.g. port 1, sensor 3 gives 23.
			ushort addr = (ushort)(port * 20 + sensorIndex);
			if (io.isOffline)
			{
				ai = 0f;
				err = 0;
				return err;
			}
			err = ModFun.modReadInt(io, ref p, cmd2, addr, ref avv);
			if (err == 0)
			{
				// The register holds hundredths and is read unsigned, so 2345 gives 23.45 and the
				// range is 0 to 655.35.
				ai = avv / 100f;
			}
			return err;
		}


		public static short GetCH_UndefinedSensorCount(CIO io, ref CmdDebug p, int port, ref ushort cnt)
		{
			short retVal = 0;
			short responseTime = 0;
			short err = 0;
			p.cmdType = 10;
			p.cmdName = "PORT_" + port + "_NEWSENSOR_COUNT";
			if (io.useProtocol < 1)
			{
				string cmd = string.Empty;
				string rstr = string.Empty;
				if (io.module.moduleType == -1)
				{
					cmd = $"@{io.netAddress:X2}NSN{port:X1}";
				}
				p.cmd = cmd;
				if (!io.isOffline)
				{
					err = io.doDCONCmd(p, ref retVal, p.cmd, ref rstr, ref responseTime);
				}
				if (err == 0)
				{
					p.responseTime = responseTime;
					p.rec = rstr;
					if (rstr[0] == '!')
					{
						cnt = Convert.ToUInt16(rstr.Substring(3, 2), 16);
						err = 0;
					}
					else
					{
						err = 12;
					}
				}
				return err;
			}
			ushort num = 0;
			ushort start = 4;
			ushort avv = 96;
			// New-sensor counts sit at register 96 + port, e.g. port 2 reads 98.
			ushort cmd2 = (ushort)(port + avv);
			err = ModFun.modReadInt(io, ref p, start, cmd2, ref num);
			if (err == 0)
			{
				cnt = num;
				io.UpdateDescr(ref io, p.cmdName, cnt.ToString());
			}
			return err;
		}




        /// <summary>
        /// Reads the bridge setting as two hex digits. Only the DCON protocols are handled; all
        /// others return 13. The list key "HALF_BRIGDE" must match the setter's spelling exactly.
        /// </summary>
        public static short GetAI_Bridge(CIO io, ref CmdDebug p, ref short BridgeVal)
        {
            short e = 0;
            short i = 0;
            short j = 0;

            int nCmdIndex = -1;
            string strCmdOut = string.Empty;
            string strItem = string.Empty;
            p.cmdType = 10;


            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string strCMD = string.Empty;

                    string strMask = string.Empty;

                    if (io.module.moduleType == -1)
                    {
                        strCMD = string.Format("~{0:X2}HB", io.netAddress);
                    }
                    else
                        strCMD = string.Format("~{0:X2}S{1}HB", io.netAddress, io.slotLocate);

                     p.cmd = strCMD;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {

                        nCmdIndex = -1;
                        // The rebuilt reply is the '!' taken from the "21F" tail, then the
                        // address, then the two stored characters from index 4.
                        strCmdOut = io.GetCmd("HALF_BRIGDE", ref nCmdIndex);
                        if (strCmdOut == string.Empty || nCmdIndex < 0)
                            e = 15;
                        else
                        {

                            string addr = Convert.ToChar(Convert.ToByte(strCmdOut.Substring(strCmdOut.Length - 3, 2), 16)).ToString();
                            string offline = strCmdOut.Substring(4, 2);
                            strMask = string.Format("{0}{1:X2}{2}", addr, io.netAddress, offline);
                            e = 0;
                        }
                    }

                    if (!io.isOffline)
                    {

                        e = io.doDCONCmd(p, ref i, p.cmd, ref strMask, ref j);
                        
                    }


                    if (e == 0)
                    {
                        p.responseTime = j;
                        p.rec = strMask;

                        if (strMask[0] == '!')
                        {
                            // For "!011A" this takes "1A", giving 26.
                            BridgeVal = Convert.ToInt16(strMask.Substring(3, 2), 16);

                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {


                        nCmdIndex = -1;
                        strCmdOut = io.GetCmd("HALF_BRIGDE", ref nCmdIndex);
                        string strTempCmd = strMask.Substring(3);

                        ///&HB: 字节3,4
                        strCmdOut = "7EHB" + strTempCmd + "21F";

                        string strTempCmdOut = io.UpdateCmd(ref nCmdIndex, "HALF_BRIGDE", strCmdOut);
                        
                        // For 26 this stores the description "1Ah".
                        string strRange = BridgeVal.ToString("X2") + "h";
                        io.UpdateDescr(ref io, "HALF_BRIGDE", strRange);
                            }


                            e = 0;
                        }
                        else
                            e = 12;
                    }
                    break;
                default:
                    e = 13;
                    break;
            }
            return e;

        }

    }
}
