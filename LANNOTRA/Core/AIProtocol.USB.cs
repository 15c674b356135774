// AIProtocol: the USB AI members (all channels in one read, all CJC offsets, moving average)
// that usbAICtrl uses. Built from their copies in AIProtocol.cs and AIProtocol.2.cs (016) and
// AIProtocol.15.cs (070), left out of the build.
using System;
using System.Threading;
using System.Collections.Generic;
using System.Text;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {

        /**
        * <summary>讀取類比輸入</summary>
        * <returns>error code</returns>
        */
        public static short[] ReadAI_All(CIO io, ref CmdDebug p, short format, byte[] typeCode, float[] fValue, short[] hValue)
        {
            // One status per AI channel is returned instead of a single code. Each entry is 0 for
            // a good reading, 20 for over range or 19 for under range. When the register read
            // fails, every entry carries the read's error code.
            short[] errInd = new short[io.module.aiCh];
            short iRet = 0;
            p.cmdType = -1;
            p.cmdName = "AI";
            ushort addr = Protocol.AIAddr;
            ushort modFun = Protocol.ModFun4;
            string recMsg = string.Empty;

            // Offline, every value is zeroed and every status stays 0 without touching the bus.
            if (io.isOffline)
            {
                for (int i = 0; i < io.module.aiCh; i++)
                {
                    fValue[i] = 0;
                    hValue[i] = 0;
                }
                iRet = (short)ErrorCode.NoError;
            }
            else if (!ModbusTable.GetModbus(io, ref p, ref modFun, ref addr))
            {
                // Without a table entry the call only logs; fValue and hValue keep their previous
                // contents and all statuses stay 0.
                Document.TLog(io.module.ID, p.cmdName + " not supported");
            }
            else
            {
                ushort[] value = new ushort[io.module.aiCh];
                // All channels come from one read of aiCh registers, using the function code and
                // start address that the table lookup left in modFun and addr.
                iRet = ModFun.modReadRegisters(io, ref p, modFun, addr, io.module.aiCh, value);

                if (iRet == (short)ErrorCode.NoError)
                {
                    for (short i = 0; i < io.module.aiCh; i++)
                    {
                        // The raw word is reinterpreted as signed 16-bit, so 0xFFFF becomes -1 and
                        // 0x8000 becomes -32768.
                        hValue[i] = (short)value[i];
                        io.module.aiPattern[i].HexBytes = 2;
                        // Only these type codes get the over-range and under-range checks; any
                        // other code is converted at once with status 0.
                        if ((typeCode[i] >= 14 && typeCode[i] <= 25) || (typeCode[i] >= 32 && typeCode[i] <= 47) || (typeCode[i] >= 96 && typeCode[i] <= 108) || (typeCode[i] >= 112 && typeCode[i] <= 119) || (typeCode[i] >= 128 && typeCode[i] <= 135) || typeCode[i] == 0xF0)
                        {
                            // 32767 counts as over range and gets status 20. Unless io.quit is
                            // set, the value is still converted, the condition logged, an IO
                            // config event naming the channel raised, and the thread sleeps for 1
                            // ms.
                            if (hValue[i] == 32767)
                            {
                                errInd[i] = 20;
                                if (!io.quit)
                                {
                                    if (format == 0)
                                    {
                                        fValue[i] = hValue[i];
                                    }
                                    else
                                    {
                                        fValue[i] = Protocol.ScaleHexToFloat(io, 1, typeCode[i], hValue[i]);
                                    }
                                    Document.TLog("Exception", "ExceedInputRange");
                                    EventCenter.OnIOConfigEvent(io, 4, "Analog Input Exceed Range", "Please check CH:" + i.ToString() + " input connector");
                                    Thread.Sleep(1);
                                }
                            }
                            else if (hValue[i] == -32768 || fValue[i] == -32768)
                            {
                                // Under range is detected from -32768 either in the new raw word
                                // or in the fValue entry left by the previous call. It is handled
                                // like over range, with status 19 and no sleep.
                                errInd[i] = 19;
                                if (!io.quit)
                                {
                                    if (format == 0)
                                    {
                                        fValue[i] = hValue[i];
                                    }
                                    else
                                    {
                                        fValue[i] = Protocol.ScaleHexToFloat(io, 1, typeCode[i], hValue[i]);
                                    }
                                    Document.TLog("Exception", "UnderInputRange");
                                    EventCenter.OnIOConfigEvent(io, 4, "Analog Input Under Range", "Please  check CH:" + i.ToString() + " input connector");
                                }
                            }
                            else
                            {
                                // For in-range values format 0 passes the raw count through
                                // unchanged; any other format scales it through
                                // Protocol.ScaleHexToFloat with the channel's type code.
                                if (format == 0)
                                {
                                    fValue[i] = hValue[i];
                                    iRet = (short)ErrorCode.NoError;
                                }
                                else
                                {
                                    fValue[i] = Protocol.ScaleHexToFloat(io, 1, typeCode[i], hValue[i]);
                                    errInd[i] = (short)ErrorCode.NoError;
                                }
                            }
                        }
                        else
                        {
                            if (format == 0)
                            {
                                fValue[i] = hValue[i];
                                errInd[i] = (short)ErrorCode.NoError;
                            }
                            else
                            {
                                fValue[i] = Protocol.ScaleHexToFloat(io, 1, typeCode[i], hValue[i]);
                                errInd[i] = (short)ErrorCode.NoError;
                            }
                        }
                    }
                }
                else
                {
                    // A failed read stamps the same error code on every channel.
                    for (int i = 0; i < io.module.aiCh; i++)
                    {
                        errInd[i] = iRet;
                    }
                }
            }
            return errInd;
        }

        /// <summary>
        /// Reads the CJC offsets of all AI channels with one register read, stores each in
        /// CJCOffset and refreshes one description entry per channel. The array is touched only on
        /// success, and the return is the read's code.
        /// </summary>
        public static short GetAllCJCOffset(CIO io, ref CmdDebug p, float[] CJCOffset)
        {
            int i;
            short rspNum;
            var tempTxt = string.Empty;
            i = 0;
            rspNum = 0;
            tempTxt = string.Empty;
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "ALL_CJC_OFFSET";
            ushort offset;
            ushort parm;
            offset = 70;
            parm = 128;
            tempTxt = string.Empty;
            // A missing table entry is logged and the read still goes ahead, using offset as the
            // function code and parm as the start address: 70 and 128 unless the lookup changed
            // them.
            if (false == ModbusTable.GetModbus(io, ref p, ref offset, ref parm))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
            }
            short sCJC;
            ushort[] ary = new ushort[io.module.aiCh];
            rspNum = ModFun.modReadRegisters(io, ref p, offset, parm, io.module.aiCh, ary);
            if (rspNum == (short)Var.ErrorCode.NoError)
            {
                for (i = 0; i < io.module.aiCh; i++)
                {
                    sCJC = (short)ary[i];                                                   /* int16_t */
                    // Only the low byte counts, read as signed tenths: a register of 0x00FB gives
                    // -0.5 and 0x0105 gives 0.5.
                    CJCOffset[i] = (float)(sbyte)sCJC / (float)10;
                    var sValue = CJCOffset[i].ToString();

                    // p.cmdName is rewritten for each channel so each value lands in its own
                    // description entry.
                    p.cmdName = "GET_" + Var.CHStr(i) + "CJC_OFFSET";
                    io.UpdateDescr(ref io, p.cmdName, sValue);

                    /*
                     * Update CJC like above, after update finish. 
                     * In development of UDP.NET dll, defined CMD list, has no CJC SET CMD.
                     * For some X68 of API, CJC offset or RTD source dialog no work.
                     */
                    if (false == io.hasFinishFirstUpdate)
                    {
                        // Before the first full update has finished, each channel's raw register
                        // value is also passed to SetCJCOffset through a fresh CmdDebug, with
                        // p.needUpdateSetCmd raised around the call.
                        p.needUpdateSetCmd = true;
                        CmdDebug pt = new CmdDebug("SET");
                        AIProtocol.SetCJCOffset(io, ref pt, (short)i, sCJC);
                        p.needUpdateSetCmd = false;
                    }
                }
            }
            return rspNum;
        }

		/// <summary>
		/// Writes the moving-average count over Modbus. Protocols -1 and 0 send nothing and return
		/// 0, whether or not the module is XN. Any protocol value above 3 returns
		/// Var.ErrorCode.NotSupport.
		/// </summary>
		public static short SetMoveAvg(CIO io, ref CmdDebug p, short avg)
		{
			short ret = 0;
			short ms = 0;
			short err = 0;

			p.cmdType = (short)Var.CmdType.SET;
			p.cmdName = "MOVING_AVG";
			switch(io.useProtocol)
			{
				case -1:
				case (short)0x00:
					if (io.module.moduleType == (short)Var.ModuleType.XN)
					{
						return err;
					}
				break;

				case (short)1:
				case (short)2:
				case (short)3:

					// addr and offset start at 5 and 0 and are replaced by the table lookup;
					// offset is the register that gets written.
					ushort addr = 5;
					ushort offset =  0x00;
					string cmd = string.Empty, result = string.Empty;
					// When the lookup fails, it is only logged, and nothing is written.
					if(!ModbusTable.GetModbus(io, ref p, ref addr, ref offset))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
					}
					else
						err = ModFun.modWriteInt(io, ref p, offset, avg);
				break;

				default:
					err = (short)Var.ErrorCode.NotSupport;
                break;
			}

			return err;
		}

		/// <summary>
		/// Reads the moving-average count over Modbus into avg. Protocols -1 and 0 return 0 with
		/// avg untouched, and values above 3 return Var.ErrorCode.NotSupport.
		/// </summary>
		public static short GetMoveAvg(CIO io, ref CmdDebug p, ref ushort avg)
		{
			short ret = 0;
			short ms = 0;
			short err = 0;
			int cmdIndex = -1;
			string cmdResult2 = string.Empty, cmdName = string.Empty;
			string cmdResult = string.Empty;
			string str = string.Empty;

			p.cmdType = (short)Var.CmdType.GET;
			p.cmdName = "MOVING_AVG";
			switch(io.useProtocol)
			{
				case -1:
				case (short)0x00:
					if (io.module.moduleType == (short)Var.ModuleType.XN)
					{
						return err;
					}
					break;

				case (short)1:
				case (short)2:
				case (short)3:

					ushort addr = 1;
					ushort offset =  0x00;
					string cmd = string.Empty, result = string.Empty; 
					// A failed lookup is only logged. The read still uses addr as the function
					// code and offset as the register: 1 and 0 unless the lookup changed them.
					if (!ModbusTable.GetModbus(io, ref p, ref addr, ref offset))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
					}

					ushort data = 0x00;
					err = ModFun.modReadInt(io, ref p, addr, offset, ref data);
					if (err == (short)Var.ErrorCode.NoError)
					{
						avg = data;
						err = (short)Var.ErrorCode.NoError;
					}
					// The description is refreshed even after a failed read, in which case it
					// shows the avg the caller passed in.
					str = "Moving averaging " + avg.ToString();
					io.UpdateDescr(ref io, p.cmdName, str);
				break;

				default:
					err = (short)Var.ErrorCode.NotSupport;
				break;
			}

			return err;
		}
    }
}
