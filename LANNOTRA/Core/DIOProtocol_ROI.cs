/*
 * Reads a module's four ROI coordinates, each 0 to 15, into the ref parameters. It uses a text
 * command when io.useProtocol is below 1 and a Modbus register read otherwise. In the text path a
 * cached offline command list can supply a rebuilt reply, a live module replaces it with a real
 * reply, and a good reply refreshes that cache. Both paths record a description through
 * io.UpdateDescr and return a Ret2016Input-based code.
 */
using System;

using System.Windows.Forms;								// For MessageBox
using System.Runtime.InteropServices;					// For DLLImport

namespace LANNOTRA
{
    public static partial class DIOProtocol
    {
        // ROI
        public static short GetROI(CIO io, ref CmdDebug p, ref UInt16 left, ref UInt16 top, ref UInt16 right, ref UInt16 bottom)
        {
            // doCmdResult starts at 0 and is returned unless a branch sets it; byteErrorCheck and
            // response are filled by doDCONCmd.
            Int16 byteErrorCheck = 0, response = 0, doCmdResult = 0;

            String DescStr = String.Empty, tmp;
            int pos = -1; string UpdateCmdName=String.Empty;
            
            string cmd = String.Empty, rec = String.Empty;

            p.cmdType = CmdType.DICmd;
            p.cmdName = "ROI";

            // ROI
            if (io.useProtocol < 1)
            {
                cmd = String.Empty;
                if (io.module.moduleType == ModuleType.normalIO)
                {
                    // The command is "@", the address as two uppercase hex digits, then "DSR", so
                    // address 1 gives "@01DSR"; other module types leave it empty.
                    cmd = string.Format("@{0:X2}DSR", io.netAddress);
                }
                p.cmd = cmd;
                pos = -1;
                // With a cached list and remote8K false, a missing ROI entry yields NoSupport;
                // otherwise a reply is rebuilt from the cached text.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    UpdateCmdName = "ROI";
                    cmd = io.GetCmd(UpdateCmdName, ref pos);
                    if (cmd == String.Empty || pos < 0)
                    {
                        doCmdResult = (byte)Ret2016Input.NoSupport;		// No ROI Support
                    }
                    else
                    {
                        // The rebuilt reply starts with the character whose code is the two hex
                        // digits before the cached command's last character, then the address,
                        // then four characters from index 5.
                        tmp = Convert.ToString(Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)));
                        rec = string.Format("{0}{1:X2}{2}", tmp, io.netAddress, cmd.Substring(5, 4));
                        doCmdResult = (byte)Ret2016Input.Succeed;
                    }
                }
                // A live module overrides any rebuilt reply and result with the real exchange.
                if (io.isOffline == false)
                {
                				// RAW DCON Command for ROI
                    doCmdResult = io.doDCONCmd(p, ref byteErrorCheck, p.cmd, ref rec, ref response);
                }

                if (doCmdResult == (byte)Ret2016Input.Succeed)
                {
                    p.responseTime = response;
                    p.rec = rec;

                    // A reply starting with '!' holds one hex digit per coordinate at indexes 3 to
                    // 6, so "!01A23B" gives left 10, top 2, right 3, bottom 11; any other first
                    // character maps to UnRecvResponse.
                    if (rec[0] == '!')
                    {
                        left = Convert.ToUInt16(rec.Substring(3, 1), 16);
                        top = Convert.ToUInt16(rec.Substring(4, 1), 16);
                        right = Convert.ToUInt16(rec.Substring(5, 1), 16);
                        bottom = Convert.ToUInt16(rec.Substring(6, 1), 16);

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            pos = -1;
                            UpdateCmdName = String.Format("ROI");
                            cmd = io.GetCmd(UpdateCmdName, ref pos);

                            // The cache entry at pos is replaced by a command carrying the reply
                            // from index 3, so for a four-digit reply a later offline read
                            // rebuilds these coordinates.
                            string rTmp = rec.Substring(3);
                            cmd = "40DSR" + rTmp + "21F";
                            
                            string UpdateStr = io.UpdateCmd(ref pos, UpdateCmdName, cmd);
                        }


                        // The description lists top, left, bottom, right, each in hex.
                        DescStr = "ROI Coordinate (" + top.ToString("X") + "," + left.ToString("X") + "," + bottom.ToString("X") + "," + right.ToString("X") + ")";
                        io.UpdateDescr(ref io, UpdateCmdName, DescStr);
                        doCmdResult = (byte)Ret2016Input.Succeed;
                    }
                    else
                    {
                        doCmdResult = (byte)Ret2016Input.UnRecvResponse;
                    }
                }
            }
            else
            {
                UInt16 pAddr=0, pLength=0;
                String pDescr = String.Empty;
                UpdateCmdName = "ROI";
                if (ModbusTable.GetModbus(io, p, ref pAddr, ref pLength) == false)
                {
                }

                UInt16 rTmp = 0;
                // One register is read; any result other than Succeed is returned at once, leaving
                // the ref coordinates unchanged.
                doCmdResult = (Int16)ModFun.modReadInt(io, ref p, pAddr, pLength, ref rTmp);
                if (doCmdResult != (byte)Ret2016Input.Succeed)
                    return doCmdResult;

                // Each nibble is one coordinate: the high byte gives left then top, the low byte
                // right then bottom, so 0xA23B gives left 10, top 2, right 3, bottom 11.
                Byte t1 = 0, t2 = 0;
                t1 = (Byte)((rTmp >> 8) & 0xFF);
                t2 = (Byte)(rTmp & 0xFF);
                left = (Byte)((t1 >> 4) & 0x0F);
                top = (Byte)(t1 & 0x0F);
                right = (Byte)((t2 >> 4) & 0x0F);
                bottom = (Byte)(t2 & 0x0F);

                DescStr = "ROI Coordinate (" + top.ToString("X") + "," + left.ToString("X") + "," + bottom.ToString("X") + "," + right.ToString("X") + ")";
                io.UpdateDescr(ref io, p.cmdName, DescStr);

                // The values just read are passed to SetROI with a fresh "SET" CmdDebug while
                // p.needUpdateSetCmd is true, and the flag is cleared afterwards.
                if (io.hasFinishFirstUpdate == false)				// 避免背景更新干擾設定值
                {
                    p.needUpdateSetCmd = true;
                    CmdDebug p2 = new CmdDebug("SET");
                    SetROI(io, ref p2, top, left, bottom, right);
                    p.needUpdateSetCmd = false;
                }
            }
            return doCmdResult;
        }
    }
}
