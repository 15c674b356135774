/*
 * Reads a module's region of interest as four 4-bit coordinates, either from an ASCII command
 * reply or from a Modbus register. When useProtocol is below 1, it takes the reply from the live
 * command or, offline, rebuilds it from a cached offline command entry, then writes the refreshed
 * entry back. Otherwise it reads one register and splits it into nibbles. Both paths record a
 * readable description through UpdateDescr and report the result as an ErrorCode in an Int16.
 */
using System;
using System.Xml.Serialization;
using LANNOTRA;

namespace LANNOTRA
{
    public static partial class DIOProtocol
    {
        #region - DIO Ohter Function -

	/// <summary>
	/// The four ref coordinates are written only on success; on any error they keep the caller's
	/// values. p receives the command name and type, and on ASCII success also the reply and
	/// response time.
	/// </summary>
	public static Int16 GetROI(CIO io,ref CmdDebug p, ref UInt16 left, ref UInt16 top, ref UInt16 right, ref UInt16 bottom)
        {
            Int16 passResponse = (Int16)ErrorCode.NoError;
            Int16 ResponseTime = 0;
            Int16 err = (Int16)ErrorCode.NoError;
            string tempStr3 = string.Empty;
            int index = -1;

            string buff = "";

            string strCmd = String.Empty;
            string rec = String.Empty;
            string tempStr = String.Empty;
            string tempStr1 = String.Empty;
            string tempStr2 = String.Empty;


            p.cmdType = 10;
            p.cmdName = "ROI";

            if (io.useProtocol < 1)
            {
                strCmd = string.Empty;
                tempStr = string.Empty;

                if (io.module.moduleType == (int)ModuleType.normalIO)
                    strCmd = string.Format("@{0:X2}DSR", io.netAddress);
                p.cmd = strCmd;

                index = -1;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    tempStr3 = "ROI";
                    tempStr1 = io.GetCmd(tempStr3, ref index);
                    // A missing cached entry is reported as TimeOut, so an offline read without a
                    // cache entry fails like an unanswered live command.
                    if (tempStr1 == string.Empty || index < 0)
                    {
                        passResponse = (Int16)ErrorCode.TimeOut;
                    }
                    else
                    {
                        // A cached entry has the layout written further down: five command
                        // characters, the coordinate digits, two hex digits, then one final
                        // character. The two hex digits become the reply's lead character and the
                        // four characters after the prefix become its data, with this module's
                        // address inserted between them.
                        tempStr2 = tempStr1.Substring(tempStr1.Length - 3, 2);
                        tempStr = Convert.ToChar(Convert.ToByte(tempStr2, 16)).ToString();
                        tempStr2 = tempStr1.Substring(5, 4);
                        rec = string.Format("{0}{1:X2}{2}", tempStr, io.netAddress, tempStr2);

                        passResponse = (Int16)ErrorCode.NoError;
                    }
                }

                // When online, the live reply replaces whatever the cache produced, including a
                // TimeOut from a missing entry.
                if (!io.isOffline)
                {
                    passResponse = (Int16)io.doDCONCmd(p, ref err, p.cmd, ref rec, ref ResponseTime);
                }

                if (passResponse == (Int16)ErrorCode.NoError)
                {
                    p.responseTime = ResponseTime;
                    p.rec = rec;

                    if (rec.Length > 0 && rec[0] == '!')
                    {
                        // Characters 3 to 6 of the reply are single hex digits; for example
                        // "!01A3C5" gives left 10, top 3, right 12 and bottom 5.
                        left = (UInt16)Convert.ToUInt16(rec.Substring(3, 1), 16);
                        top = (UInt16)Convert.ToUInt16(rec.Substring(4, 1), 16);
                        right = (UInt16)Convert.ToUInt16(rec.Substring(5, 1), 16);
                        bottom = (UInt16)Convert.ToUInt16(rec.Substring(6, 1), 16);

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            index = -1;
                            tempStr3 = string.Format("ROI");
                            buff = io.GetCmd(tempStr3, ref index);
                            tempStr2 = rec.Substring(3);
                            // Writes the reply data back under the same index, so later offline
                            // reads return this value.
                            buff = "40DSR" + tempStr2 + "21F";
                            io.UpdateCmd(ref index, tempStr3, buff);
                        }

                        // The text lists the coordinates as top, left, bottom, right, so the
                        // example above reads "(3,A,5,C)".
                        tempStr = "ROI Coordinate (" + top.ToString("X") + "," + left.ToString("X")
                            + "," + bottom.ToString("X") + "," + right.ToString("X") + ")";
                        io.UpdateDescr(ref io, p.cmdName, tempStr);
                        passResponse = (Int16)ErrorCode.NoError;
                    }
                    else
                    {
                        passResponse = (Int16)ErrorCode.ResultStrCheckError;
                    }
                }
            }
            else
            {
                UInt16 startAdd = 0;
                UInt16 dataNum = 0;
                string name = string.Empty;
                tempStr = string.Empty;

                tempStr3 = "ROI";
                // GetModbus supplies the register address and count that the read below uses.
                ModbusTable.GetModbus(io,ref p, ref startAdd, ref dataNum);

                UInt16 data = 0;

                passResponse = (Int16)ModFun.modReadInt(io,ref p, (UInt16)startAdd, (UInt16)dataNum, ref data);

                if (passResponse == (Int16)ErrorCode.NoError)
                {

                    ushort rowColData = 0;
                    rowColData = ((ushort)((ushort)data & (ushort)0xFFFF));
                    byte dataRow = 0;
                    byte dataCol = 0;

                    // The high byte holds left and top and the low byte holds right and bottom,
                    // one nibble each; 0xA3C5 yields the same 10, 3, 12, 5 as the ASCII example.
                    dataRow = ((byte)((byte)(rowColData >> 8) & (byte)0x00FF));
                    dataCol = ((byte)((byte)(rowColData) & (byte)0x00FF));

                    left = ((byte)((byte)(dataRow >> 4) & (byte)0x0F));
                    top = ((byte)((byte)(dataRow) & (byte)0x0F));
                    right = ((byte)((byte)(dataCol >> 4) & (byte)0x0F));
                    bottom = ((byte)((byte)(dataCol) & (byte)0x0F));

                    tempStr = "ROI Coordinate (" + top.ToString("X") + "," + left.ToString("X")
                            + "," + bottom.ToString("X") + "," + right.ToString("X") + ")";
                    io.UpdateDescr(ref io, p.cmdName, tempStr);

                    // Until the first update has finished, the values just read are passed back to
                    // SetROI in top, left, bottom, right order while p.needUpdateSetCmd is set,
                    // and the flag is cleared afterwards. SetROI receives a separate CmdDebug
                    // rather than p.
                    if (io.hasFinishFirstUpdate == false)
                    {
                        p.needUpdateSetCmd = true;
                        CmdDebug tempP = new CmdDebug("SET");
                        SetROI(io,ref tempP, top, left, bottom, right);
                        p.needUpdateSetCmd = false;
                    }
                }
            }

            return passResponse;
        }
        #endregion
    }
}
