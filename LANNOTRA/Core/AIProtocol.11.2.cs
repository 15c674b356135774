/*
 * Reads and writes three 32-bit user-define values (A, B, C) for a type code tt, a buzzer interval
 * and a buzzer enable mask on a module reached through a CIO object. Each method switches on
 * io.useProtocol. Values -1 and 0 send '@'-prefixed ASCII commands through io.doDCONCmd. Values 1
 * to 3 use Modbus: addresses come from ModbusTable.GetModbus with the ModFun helpers, or a
 * hand-built frame is sent through io.doModbusCmd when the lookup fails. When io.hasOfflineCmdList
 * is set and the module is not remote8K, each ASCII command is mirrored into a cached command
 * list; io.isOffline decides whether the device is contacted at all. Results come back as a short
 * code and in the CmdDebug record p, and the Modbus getters write what they read back through the
 * matching setter until io.hasFinishFirstUpdate is set.
 */
using System;
using System.IO.Ports;
using System.Net.Sockets;
//Microsoft
using Microsoft.Win32;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {
        #region Add Easily Cmds here / Utilities derived from Old Utils coding
#region USER_DEFINE_TYPE_A/B/C, 77,78,79h

        /// <summary>
        /// Writes hexA, hexB and hexC as the A, B and C values of type tt, in that order. The ASCII
        /// path puts each hex string into the command as given; the Modbus path parses it as a
        /// 32-bit unsigned number. p is reused for all three steps, so afterwards it holds the
        /// command, reply and name of the C step. Returns 12 when an ASCII reply does not start
        /// with '!', 15 when SetCmd gives a negative list index, 13 for an unhandled protocol, or
        /// whatever the I/O helpers return.
        /// </summary>
        public static short SetUserDefineTypeCode(CIO io, ref CmdDebug p,
                                                byte tt, string hexA,
                                                string hexB, string hexC)
        {
            // rt is reassigned in every step and no step checks the previous one, so the returned
            // value reflects the last step that set it, normally C.
            short rt = 0;
            short wrLen, rdLen;
            wrLen = rdLen = 0x00;

            // cmdType 11 marks a write; the getters use 10.
            p.cmdType = 11;
            // useProtocol -1 and 0 take the ASCII path, 1 to 3 take Modbus, and anything else
            // returns 13.
            switch (io.useProtocol)
            {
                #region Utilities
                case -1:
                case 0:
                    String cmdPrefix = String.Empty;
                    String recStr = String.Empty;

                    p.cmdName = "USER_DEFINE_TYPE_A";
                    if (io.module.moduleType == -1)
                    {
                        // Example: netAddress 1, tt 0x77 and hexA "12345678" give
                        // "@01SAT77C12345678". Address and tt always print as at least two
                        // uppercase hex digits.
                        cmdPrefix = String.Format("@{0:X2}SAT{1:X2}C{2}", io.netAddress, tt, hexA);
                    }
                    p.cmd = cmdPrefix;
                    if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                    {
                        int cmdListIdx = -1;
                        // Substring(3) drops the '@' and the two address digits, so the cached
                        // text holds no address, e.g. "SAT77C12345678".
                        String dCmd = p.cmd.Substring(3);
                        String dCmdName = String.Format("T{0:X2}_USER_DEFINE_VALUE_A", tt);
                        // The second argument is the hex code of the first command character:
                        // Convert.ToByte('@') is 0x40, so it is "40", the same prefix the getter
                        // writes with UpdateCmd. The entry name includes tt, so each type code has
                        // its own A, B and C entries. SetCmd also supplies recStr, and that is
                        // what the '!' check sees when the device is not contacted.
                        io.SetCmd(ref cmdListIdx,
                                String.Format("{0:X2}", Convert.ToByte(p.cmd[0])),
                                 dCmdName, dCmd, out recStr);
                        // A negative index from SetCmd is reported as 15 unless the online call
                        // below replaces rt.
                        if (cmdListIdx < 0)
                            rt = 15;
                        else
                            rt = 0;
                    }
                    // When online, the device result replaces both rt and recStr from the cache
                    // step.
                    if (io.isOffline == false)
                    {
                        rt = io.doDCONCmd(p, out wrLen, p.cmd, out recStr, out rdLen);
                    }

                    // Only on rt 0 are rdLen and the reply copied into p. The reply is accepted
                    // only when it begins with '!'.
                    if (rt == 0)
                    {
                        p.responseTime = rdLen;
                        p.rec = recStr;
                        if (recStr[0] != '!')
                        {
                            rt = 12;
                        }
                    }

                    /*TYPE_B*/
                    if (io.module.moduleType == -1)
                    {
                        // Same layout as the A step with "SB" and hexB, e.g. "@01SBT77C" followed
                        // by the value.
                        cmdPrefix = String.Format("@{0:X2}SBT{1:X2}C{2}", io.netAddress, tt, hexB);
                    }
                    p.cmd = cmdPrefix;
                    p.cmdName = "USER_DEFINE_TYPE_B";

                    // B is cached under its own entry name, T{tt}_USER_DEFINE_VALUE_B, separate
                    // from A and C.
                    if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                    {
                        int cmdListIdx = -1;
                        String dCmd = p.cmd.Substring(3);
                        String dCmdName = String.Format("T{0:X2}_USER_DEFINE_VALUE_B", tt);
                        io.SetCmd(ref cmdListIdx,
                                String.Format("{0:X2}", Convert.ToByte(p.cmd[0])),
                                dCmdName, dCmd, out recStr);
                        if (cmdListIdx < 0)
                            rt = 15;
                        else
                            rt = 0;

                    }
                    // As in the A step, an online reply replaces the cache result. This step runs
                    // whatever rt the A step left.
                    if (io.isOffline == false)
                    {
                        rt = io.doDCONCmd(p, out wrLen, p.cmd, out recStr, out rdLen);
                    }

                    if (rt == 0)
                    {
                        p.responseTime = rdLen;
                        p.rec = recStr;
                        if (recStr[0] != '!')
                        {
                            rt = 12;
                        }
                    }

                    /*TYPE_C*/
                    p.cmdName = "USER_DEFINE_TYPE_C";
                    if (io.module.moduleType == -1)
                    {
                        // C step, with "SC" and hexC.
                        cmdPrefix = String.Format("@{0:X2}SCT{1:X2}C{2}", io.netAddress, tt, hexC);
                    }
                    p.cmd = cmdPrefix;

                    if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                    {
                        int cmdListIdx = -1;
                        String dCmd = p.cmd.Substring(3);
                        String dCmdName = String.Format("T{0:X2}_USER_DEFINE_VALUE_C", tt);
                        io.SetCmd(ref cmdListIdx,
                                  String.Format("{0:X2}", Convert.ToByte(p.cmd[0])),
                                  dCmdName , dCmd, out recStr);
                        if (cmdListIdx < 0)
                            rt = 15;
                        else
                            rt = 0;

                    }
                    if (io.isOffline == false)
                    {
                        rt = io.doDCONCmd(p, out wrLen, p.cmd, out recStr, out rdLen);
                    }

                    if (rt == 0)
                    {
                        p.responseTime = rdLen;
                        p.rec = recStr;
                        if (recStr[0] != '!')
                        {
                            rt = 12;
                        }
                    }
                    break;
                #endregion

                #region Modbus
                // Modbus write path. Each value is split into two 16-bit words and written either
                // at a looked-up address with ModFun.modWriteLong or, when the lookup fails, with
                // a hand-built function 0x10 frame.
                case 1:
                case 2:
                case 3:

                    // Working values shared by the three steps; each step reassigns them before
                    // use.
                    UInt32 Acode = 0;
                    UInt16 Acode1 = 0, Acode0 = 0;
                    byte Acode1H = 0, Acode1L = 0, Acode0H = 0, Acode0L = 0;
                    UInt16 Wfunction1 = 0, Wregaddr = 0;

                    /*TYPE_A*/
                    p.cmdType = 11;
                    p.cmdName = "USER_DEFINED_TYPE_A";

                    Acode = 0;
                    // Convert.ToUInt32 with base 16 accepts the "0x" prefix. More than eight hex
                    // digits overflow, and a non-hex character fails to parse; both end in an
                    // exception.
                    Acode = Convert.ToUInt32("0x" + hexA, 16);
                    Acode0 = 0;
                    Acode1 = 0;
                    // Splitting 0x12345678 gives Acode0 (low word) 0x5678 with bytes 0x56/0x78,
                    // and Acode1 (high word) 0x1234 with bytes 0x12/0x34.
                    Acode0 = (UInt16)(Acode % 0x10000);
                    Acode0H = (byte)((Acode0 / 256) & 0xFF);
                    Acode0L = (byte)((Acode0 % 256) & 0xFF);
                    Acode1 = (UInt16)(Acode / 0x10000);
                    Acode1H = (byte)((Acode1 / 256) & 0xFF);
                    Acode1L = (byte)((Acode1 % 256) & 0xFF);
                    
                    // The lookup receives p with cmdName already set for this step and returns a
                    // function code and a base register. False selects the fixed fallback frame;
                    // true uses the returned base with ModFun.
                    if (ModbusTable.GetModbus(io, p, out Wfunction1, out Wregaddr) == false)
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        if (io.module.ID == "tTH8")
                        {
                            Wfunction1 = 0x10;
                            // Frame layout: address, function 0x10, start register 0x03nn where nn
                            // = (tt - 0x70) * 2, quantity 00 02, byte count 04, then four data
                            // bytes. For tt 0x77, nn is 0x0E, so the start register is 0x030E.
                            // Module tTH8 gets the low word first, e.g. 56 78 12 34 for
                            // 0x12345678.
                            p.cmd = String.Format("{0:X2} {1:X2} 03 {2:X2} 00 02 04 {3:X2} {4:X2} {5:X2} {6:X2}", io.netAddress, Wfunction1, (tt - 0x70) * 2, Acode0H, Acode0L, Acode1H, Acode1L);
                        }
                        else
                        {
                            Wfunction1 = 0x10;
                            // Every other module gets the high word first, e.g. 12 34 56 78.
                            p.cmd = String.Format("{0:X2} {1:X2} 03 {2:X2} 00 02 04 {3:X2} {4:X2} {5:X2} {6:X2}", io.netAddress, Wfunction1, (tt - 0x70) * 2, Acode1H, Acode1L, Acode0H, Acode0L);
                        }
                        byte[] sendbuf;
                        // The spaced hex text in p.cmd becomes the raw byte frame that is sent;
                        // p.cmd keeps the readable form.
                        sendbuf = Protocol.ModbusStrToByte(p.cmd);
                        byte[] responsebuf;
                        // A fresh 1024-byte reply buffer is allocated for each step.
                        responsebuf = new byte[1024];
                        // doModbusCmd sends the frame and fills responsebuf. The reply is judged
                        // here only by rt.
                        rt = io.doModbusCmd(p, (short)sendbuf.Length, sendbuf,
                                                   out wrLen, responsebuf,
                                                   out rdLen);
                        // Both outcomes copy rdLen and the rendered buffer into p, so p.rec is set
                        // even when rt is non-zero.
                        if (rt == 0)
                        {
                            p.responseTime = rdLen;                           
                            p.rec = Protocol.ModbusByteToStr(responsebuf, wrLen);
                            rt = 0;
                        }
                        else
                        {
                            p.responseTime = rdLen;
                            p.rec = Protocol.ModbusByteToStr(responsebuf, wrLen);
                        }
                    }
                    else
                    {
                        // Table path: the register is the looked-up base plus (tt - 0x70) * 2,
                        // since each type takes two registers. For example, base 0x0300 and tt
                        // 0x72 give 0x0304. The last argument is true only for module 7005.
                        if (io.module.ID == "7005")
                            rt = ModFun.modWriteLong(io, ref p, (ushort)(Wregaddr + (tt - 0x70) * 2), Acode, true);
                        else
                            rt = ModFun.modWriteLong(io, ref p, (ushort)(Wregaddr + (tt - 0x70) * 2), Acode, false);
                    }

                    /*TYPE_B*/
                    p.cmdType = 11;
                    p.cmdName = "USER_DEFINED_TYPE_B";

                    // B is parsed and split exactly like A; the ushort casts keep each word within
                    // 0 to 0xFFFF.
                    Acode = Convert.ToUInt32("0x" + hexB, 16);
                    Acode0 = (UInt16)(Acode % 0x10000);
                    Acode0H = (byte)((Acode0 / 256) & 0xFF);
                    Acode0L = (byte)((Acode0 % 256) & 0xFF);
                    Acode1 = (UInt16)(Acode / 0x10000);
                    Acode1H = (byte)((Acode1 / 256) & 0xFF);
                    Acode1L = (byte)((Acode1 % 256) & 0xFF);

                    // B has its own lookup under the B name. Its fallback registers sit 0x20 above
                    // the A block, so tt 0x77 maps to 0x032E.
                    if (ModbusTable.GetModbus(io, p, out Wfunction1, out Wregaddr) == false)
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        Wfunction1 = 0x10;
                        if (io.module.ID == "tTH8")
                        {
                            p.cmd = String.Format("{0:X2} {1:X2} 03 {2:X2} 00 02 04 {3:X2} {4:X2} {5:X2} {6:X2}", io.netAddress, Wfunction1, 0x20 + (tt - 0x70) * 2, Acode0H, Acode0L, Acode1H, Acode1L);
                        }
                        else
                        {
                            p.cmd = String.Format("{0:X2} {1:X2} 03 {2:X2} 00 02 04 {3:X2} {4:X2} {5:X2} {6:X2}", io.netAddress, Wfunction1, 0x20 + (tt - 0x70) * 2, Acode1H, Acode1L, Acode0H, Acode0L);
                        }
                        byte[] sendbuf;
                        sendbuf = Protocol.ModbusStrToByte(p.cmd);
                        byte[] responsebuf;
                        responsebuf = new byte[1024];
                        rt = io.doModbusCmd(p, (short)sendbuf.Length, sendbuf,
                                                   out wrLen, responsebuf,
                                                   out rdLen);
                        if (rt == 0)
                        {
                            p.responseTime = rdLen;
                            p.rec = Protocol.ModbusByteToStr(responsebuf, wrLen);
                            rt = 0;
                        }
                        else
                        {
                            p.responseTime = rdLen;
                            p.rec = Protocol.ModbusByteToStr(responsebuf, wrLen);
                        }
                    }
                    else
                    {
                        if (io.module.ID == "7005")
                            rt = ModFun.modWriteLong(io, ref p, (ushort)(Wregaddr + (tt - 0x70) * 2), Acode, true);
                        else
                            rt = ModFun.modWriteLong(io, ref p, (ushort)(Wregaddr + (tt - 0x70) * 2), Acode, false);
                    }

                    /*TYPE_C*/
                    p.cmdType = 11;
                    p.cmdName = "USER_DEFINED_TYPE_C";

                    // C is parsed and split like A and B.
                    Acode = Convert.ToUInt32("0x" + hexC, 16);
                    Acode0 = (UInt16)(Acode % 0x10000);
                    Acode0H = (byte)((Acode0 / 256) & 0xFF);
                    Acode0L = (byte)((Acode0 % 256) & 0xFF);
                    Acode1 = (UInt16)(Acode / 0x10000);
                    Acode1H = (byte)((Acode1 / 256) & 0xFF);
                    Acode1L = (byte)((Acode1 % 256) & 0xFF);

                    // C fallback registers sit 0x40 above A, so tt 0x77 maps to 0x034E. For tt
                    // 0x70 to 0x7F the fallback blocks for A, B and C span 0x0300-0x031F,
                    // 0x0320-0x033F and 0x0340-0x035F.
                    if (ModbusTable.GetModbus(io, p, out Wfunction1, out Wregaddr) == false)
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        Wfunction1 = 0x10;
                        if (io.module.ID == "tTH8")
                        {
                            p.cmd = String.Format("{0:X2} {1:X2} 03 {2:X2} 00 02 04 {3:X2} {4:X2} {5:X2} {6:X2}", io.netAddress, Wfunction1, 0x40 + (tt - 0x70) * 2, Acode0H, Acode0L, Acode1H, Acode1L);
                        }
                        else
                        {
                            p.cmd = String.Format("{0:X2} {1:X2} 03 {2:X2} 00 02 04 {3:X2} {4:X2} {5:X2} {6:X2}", io.netAddress, Wfunction1, 0x40 + (tt - 0x70) * 2, Acode1H, Acode1L, Acode0H, Acode0L);
                        }
                        byte[] sendbuf;
                        sendbuf = Protocol.ModbusStrToByte(p.cmd);
                        byte[] responsebuf;
                        responsebuf = new byte[1024];

                        rt = io.doModbusCmd(p, (short)sendbuf.Length, sendbuf,
                                                   out wrLen, responsebuf,
                                                   out rdLen);
                        if (rt == 0)
                        {
                            p.responseTime = rdLen;
                            p.rec = Protocol.ModbusByteToStr(responsebuf, wrLen);                           
                            rt = 0;                       
                        }
                        else
                        {
                            p.responseTime = rdLen;
                            p.rec = Protocol.ModbusByteToStr(responsebuf, wrLen);
                        }
                    }
                    else
                    {
                        // C uses the same base-plus-(tt - 0x70) * 2 rule and the same 7005 flag as
                        // A and B.
                        if (io.module.ID == "7005")
                            rt = ModFun.modWriteLong(io, ref p, (ushort)(Wregaddr + (tt - 0x70) * 2), Acode, true);
                        else
                            rt = ModFun.modWriteLong(io, ref p, (ushort)(Wregaddr + (tt - 0x70) * 2), Acode, false);
                    }
                    break;
                #endregion
                // Any other protocol value sends nothing and returns 13.
                default:
                    rt = 13;
                    break;
            }

            return rt;
        }

        /*tt == user define type*/
        public static short GetUserDefineTypeCode(CIO io, ref CmdDebug p, byte tt,
                                                ref String hexA, ref String hexB, ref String hexC)
        {
            // Reads the A, B and C values of type tt into hexA, hexB and hexC as eight-digit hex
            // strings. Each ref string is overwritten only when its own step succeeds; otherwise
            // the caller's value stays. rt is reassigned per step, so the returned value reflects
            // the last step.
            short rt = 0;
            int cmdListIdx = -1;
            short wrLen, rdLen;
            wrLen = rdLen = 0x00;
            String recStr = String.Empty, dsrStr = String.Empty;
            
            // cmdType 10 marks a read, against 11 in the setters.
            p.cmdType = 10;

            switch (io.useProtocol)
            {
                #region Utilities
                case -1:
                case 0:
                    String cmdPrefix = String.Empty;
                    String dCmdName;
                    String dCmd, dChkSum, dVal;

                    p.cmdName = "USER_DEFINE_TYPE_A";
                    if (io.module.moduleType == -1)
                    {
                        // Read command, e.g. "@01GAT77" for address 1 and tt 0x77; no value is
                        // appended.
                        cmdPrefix = String.Format("@{0:X2}GAT{1:X2}", io.netAddress, tt);
                    }

                    p.cmd = cmdPrefix;
                    if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                    {
                        cmdListIdx = -1;
                        dCmdName = String.Format("T{0:X2}_USER_DEFINE_VALUE_A", tt);
                        // Cached entries have the form the success branch below writes, e.g.
                        // "40SAT7712345678" preceded by the "C" after tt and followed by "21F",
                        // i.e. "40SAT77C1234567821F".
                        dsrStr = io.GetCmd(dCmdName, out cmdListIdx);
                        if (dsrStr == String.Empty || cmdListIdx < 0)
                            rt = 15;
                        else
                        {
                            // Rebuilds a device-style reply from cached text. The two characters
                            // starting three from the end ("21" in "...21F") are parsed as hex and
                            // turned into a character, 0x21 = '!'. Substring(8, 8) skips the eight
                            // characters of "40SAT77C" and takes the value. The result, e.g.
                            // "!0112345678", is handled below exactly like a live reply.
                            dChkSum = Convert.ToChar(Convert.ToByte(dsrStr.Substring((dsrStr.Length) - 3, 2), 16)).ToString();
                            dVal = dsrStr.Substring(8, 8);
                            recStr = String.Format("{0}{1:X2}{2}", dChkSum, io.netAddress, dVal);
                            rt = 0;
                        }
                    }
                    // When online, the live reply replaces the cached one, so the cache answers
                    // only while io.isOffline is true.
                    if (io.isOffline == false)
                    {
                        rt = io.doDCONCmd(p, out wrLen, p.cmd, out recStr, out rdLen);
                    }
                    if (rt == 0)
                    {
                        p.responseTime = rdLen;
                        p.rec = recStr;
                        if (recStr[0] != '!')
                        {
                            rt = 12;
                        }
                        else
                        {
                            // In a reply "!AAvvvvvvvv", characters 1-2 hold the address and
                            // characters 3-10 hold the value.
                            hexA = recStr.Substring(3, 8);

                            if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                            {
                                cmdListIdx = -1;
                                dCmdName = String.Format("T{0:X2}_USER_DEFINE_VALUE_A", tt);
                                // UpdateCmd needs the index that GetCmd returns; the text GetCmd
                                // returns is replaced on the next line.
                                dsrStr = io.GetCmd(dCmdName, out cmdListIdx);
                                dCmd = recStr.Substring(3);
                                // Stores the read value in the layout the offline branch decodes:
                                // "40", "SAT", tt, "C", everything after "!AA", then "21F". The
                                // decode depends on exactly eight characters before the value and
                                // on "21" sitting three from the end, so the two must change
                                // together.
                                dsrStr = "40SAT" + String.Format("{0:X2}", tt) + "C" + dCmd + "21F";
                                io.UpdateCmd(ref cmdListIdx, dCmdName, dsrStr);
                                // The description shows type and value, e.g. "[77h]12345678h".
                                io.UpdateDescr(ref io, dCmdName, "[" + tt.ToString("X2") + "h]" + hexA + "h");
                            }
                        }
                    }

                    // The B step repeats the A step with "GB", hexB and the B cache entry.
                    p.cmdName = "USER_DEFINE_TYPE_B";
                    if (io.module.moduleType == -1)
                    {
                        cmdPrefix = String.Format("@{0:X2}GBT{1:X2}", io.netAddress, tt);
                    }
                    p.cmd = cmdPrefix;
                    if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                    {
                        cmdListIdx = -1;
                        dCmdName = String.Format("T{0:X2}_USER_DEFINE_VALUE_B", tt);
                        dsrStr = io.GetCmd(dCmdName, out cmdListIdx);
                        if (dsrStr == String.Empty || cmdListIdx < 0)
                            rt = 15;
                        else
                        {
                            dChkSum = Convert.ToChar(Convert.ToByte(dsrStr.Substring((dsrStr.Length) - 3, 2), 16)).ToString();
                            dVal = dsrStr.Substring(8, 8);
                            recStr = String.Format("{0}{1:X2}{2}", dChkSum, io.netAddress, dVal);
                            rt = 0;
                        }
                    }
                    if (io.isOffline == false)
                    {
                        rt = io.doDCONCmd(p, out wrLen, p.cmd, out recStr, out rdLen);
                    }
                    if (rt == 0)
                    {
                        p.responseTime = rdLen;
                        p.rec = recStr;
                        if (recStr[0] != '!')
                        {
                            rt = 12;
                        }
                        else
                        {
                            hexB = recStr.Substring(3, 8);

                            if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                            {
                                cmdListIdx = -1;
                                dCmdName = String.Format("T{0:X2}_USER_DEFINE_VALUE_B", tt);
                                dsrStr = io.GetCmd(dCmdName, out cmdListIdx);
                                dCmd = recStr.Substring(3);
                                // B entries use the "40SBT" prefix, eight characters up to the
                                // value like "40SAT", which is what Substring(8, 8) in the offline
                                // decode relies on.
                                dsrStr = "40SBT" + String.Format("{0:X2}", tt) + "C" + dCmd + "21F";
                                io.UpdateCmd(ref cmdListIdx, dCmdName, dsrStr);
                                io.UpdateDescr(ref io, dCmdName, "[" + tt.ToString("X2") + "h]" + hexB + "h");
                            }
                        }
                    }

                    // C step, with "GC", hexC and the C cache entry.
                    p.cmdName = "USER_DEFINE_TYPE_C";
                    if (io.module.moduleType == -1)
                    {
                        cmdPrefix = String.Format("@{0:X2}GCT{1:X2}", io.netAddress, tt);
                    }
                    p.cmd = cmdPrefix;
                    if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                    {
                        cmdListIdx = -1;
                        dCmdName = String.Format("T{0:X2}_USER_DEFINE_VALUE_C", tt);
                        dsrStr = io.GetCmd(dCmdName, out cmdListIdx);
                        if (dsrStr == String.Empty || cmdListIdx < 0)
                            rt = 15;
                        else
                        {
                            dChkSum = Convert.ToChar(Convert.ToByte(dsrStr.Substring((dsrStr.Length) - 3, 2), 16)).ToString();
                            dVal = dsrStr.Substring(8, 8);
                            recStr = String.Format("{0}{1:X2}{2}", dChkSum, io.netAddress, dVal);
                            rt = 0;
                        }
                    }
                    if (io.isOffline == false)
                    {
                        rt = io.doDCONCmd(p, out wrLen, p.cmd, out recStr, out rdLen);
                    }
                    if (rt == 0)
                    {
                        p.responseTime = rdLen;
                        p.rec = recStr;
                        if (recStr[0] != '!')
                        {
                            rt = 12;
                        }
                        else
                        {
                            hexC = recStr.Substring(3, 8);

                            if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                            {
                                cmdListIdx = -1;
                                dCmdName = String.Format("T{0:X2}_USER_DEFINE_VALUE_C", tt);
                                dsrStr = io.GetCmd(dCmdName, out cmdListIdx);
                                dCmd = recStr.Substring(3);
                                dsrStr = "40SCT" + String.Format("{0:X2}", tt) + "C" + dCmd + "21F";
                                io.UpdateCmd(ref cmdListIdx, dCmdName, dsrStr);
                                io.UpdateDescr(ref io, dCmdName, "[" + tt.ToString("X2") + "h]" + hexC + "h");
                            }
                        }
                    }
                    break;
                #endregion
                #region Modbus
                // Modbus read path. Each value is read as two registers, either at a looked-up
                // address through ModFun.modReadLong or with a hand-built function 3 frame.
                case 1:
                case 2:
                case 3:
                    UInt32 AcodeHex;
                    UInt16 Wfunction = 0;
                    UInt16 Acount = 0;

                    /*TYPE A*/
                    p.cmdType = 10;
                    p.cmdName = "USER_DEFINED_TYPE_A";
                    AcodeHex = 0;
                    
                    Wfunction = 3;

                    Acount = (UInt16)((tt - 0x70)*2);

                    // On success, Acount holds the base register and Wfunction the function code
                    // passed to modReadLong.
                    if (ModbusTable.GetModbus(io, p, out Wfunction, out Acount) == false)
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        Wfunction = 3;
                        // Fallback read frame: address, function 03, start register 0x03nn with nn
                        // = (tt - 0x70) * 2, quantity 00 02. For tt 0x77 this reads registers
                        // 0x030E and 0x030F, the same pair the setter's fallback writes.
                        p.cmd = String.Format("{0:X2} {1:X2} 03 {2:X2} 00 02", io.netAddress, Wfunction, ((tt - 0x70)*2));
                        byte[] sendbuf;
                        sendbuf = Protocol.ModbusStrToByte(p.cmd);
                        byte[] responsebuf;
                        responsebuf = new byte[1024];
                        rt = io.doModbusCmd(p, (short)sendbuf.Length, sendbuf,
                                                   out wrLen, responsebuf,
                                                   out rdLen);
                        if (rt == 0)
                        {
                            // The reply holds address, function and byte count in bytes 0-2 and
                            // four data bytes in 3-6. For tTH8 the second register is the high
                            // word, so bytes 3-6 of 56 78 12 34 give "12345678". Other modules
                            // send the high word first.
                            if (io.module.ID == "tTH8")
                            {
                                hexA = String.Format("{0:X2}{1:X2}{2:X2}{3:X2}", responsebuf[5], responsebuf[6], responsebuf[3], responsebuf[4]);
                            }
                            else
                            {
                                hexA = String.Format("{0:X2}{1:X2}{2:X2}{3:X2}", responsebuf[3], responsebuf[4], responsebuf[5], responsebuf[6]);
                            }
                            // p.rec is rendered from the reply buffer on both outcomes.
                            p.responseTime = rdLen;
                            p.rec = Protocol.ModbusByteToStr(responsebuf, wrLen);
                            rt = 0;
                        }
                        else
                        {
                            p.responseTime = rdLen;
                            p.rec = Protocol.ModbusByteToStr(responsebuf, wrLen);
                        }
                    }
                    else
                    {
                        // Table path: the register is the base plus (tt - 0x70) * 2, and the flag
                        // is false only for tTH8. The result prints as eight uppercase hex digits.
                        if (io.module.ID == "tTH8")
                            rt = ModFun.modReadLong(io, ref p, Wfunction, (ushort)(Acount + (tt - 0x70) * 2), out AcodeHex, false);
                        else
                            rt = ModFun.modReadLong(io, ref p, Wfunction, (ushort)(Acount + (tt - 0x70) * 2), out AcodeHex, true);
                        if (rt == 0)
                            hexA = String.Format("{0:X8}", AcodeHex);
                    }
                    // The description is updated after every step, even a failed one; it then
                    // shows the value the caller passed in.
                    io.UpdateDescr(ref io, p.cmdName, "[" + tt.ToString("X2") + "h]" + hexA + "h");

                    /*TYPE B*/
                    p.cmdType = 10;
                    p.cmdName = "USER_DEFINED_TYPE_B";

                    Wfunction = 3;

                    // Same lookup and read for B. Its fallback registers start 0x20 above A, e.g.
                    // 0x032E for tt 0x77.
                    if (ModbusTable.GetModbus(io, p, out Wfunction, out Acount) == false)
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        Wfunction = 3;
                        p.cmd = String.Format("{0:X2} {1:X2} 03 {2:X2} 00 02", io.netAddress, Wfunction, (0x20 + (tt - 0x70) * 2));
                        byte[] sendbuf;
                        sendbuf = Protocol.ModbusStrToByte(p.cmd);
                        byte[] responsebuf;
                        responsebuf = new byte[1024];
                        rt = io.doModbusCmd(p, (short)sendbuf.Length, sendbuf,
                                                   out wrLen, responsebuf,
                                                   out rdLen);
                        if (rt == 0)
                        {
                            if (io.module.ID == "tTH8")
                            {
                                hexB = String.Format("{0:X2}{1:X2}{2:X2}{3:X2}", responsebuf[5], responsebuf[6], responsebuf[3], responsebuf[4]);
                            }
                            else
                            {
                                hexB = String.Format("{0:X2}{1:X2}{2:X2}{3:X2}", responsebuf[3], responsebuf[4], responsebuf[5], responsebuf[6]);
                            }
                            p.responseTime = rdLen;
                            p.rec = Protocol.ModbusByteToStr(responsebuf, wrLen);
                            rt = 0;
                        }
                        else
                        {
                            p.responseTime = rdLen;
                            p.rec = Protocol.ModbusByteToStr(responsebuf, wrLen);
                        }
                    }
                    else
                    {
                        if (io.module.ID == "tTH8")
                            rt = ModFun.modReadLong(io, ref p, Wfunction, (ushort)(Acount + (tt - 0x70) * 2), out AcodeHex, false);
                        else
                            rt = ModFun.modReadLong(io, ref p, Wfunction, (ushort)(Acount + (tt - 0x70) * 2), out AcodeHex, true);
                        if (rt == 0)
                            hexB = String.Format("{0:X8}", AcodeHex);
                    }
                    io.UpdateDescr(ref io, p.cmdName, "[" + tt.ToString("X2") + "h]" + hexB + "h");

                    /*TYPE C*/
                    p.cmdType = 10;
                    p.cmdName = "USER_DEFINED_TYPE_C";

                    Wfunction = 3;
                    // Unlike A and B, the C fallback frame is built before the lookup. Its start
                    // register is 0x40 above A, e.g. 0x034E for tt 0x77.
                    p.cmd = String.Format("{0:X2} {1:X2} 03 {2:X2} 00 02", io.netAddress, Wfunction, (0x40 + (tt - 0x70) * 2));

                    if (ModbusTable.GetModbus(io, p, out Wfunction, out Acount) == false)
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        byte[] sendbuf;
                        sendbuf = Protocol.ModbusStrToByte(p.cmd);
                        byte[] responsebuf;
                        responsebuf = new byte[1024];
                        rt = io.doModbusCmd(p, (short)sendbuf.Length, sendbuf,
                                                   out wrLen, responsebuf,
                                                   out rdLen);
                        if (rt == 0)
                        {
                            if (io.module.ID == "tTH8")
                            {
                                hexC = String.Format("{0:X2}{1:X2}{2:X2}{3:X2}", responsebuf[5], responsebuf[6], responsebuf[3], responsebuf[4]);
                            }
                            else
                            {
                                hexC = String.Format("{0:X2}{1:X2}{2:X2}{3:X2}", responsebuf[3], responsebuf[4], responsebuf[5], responsebuf[6]);
                            }
                            p.responseTime = rdLen;
                            p.rec = Protocol.ModbusByteToStr(responsebuf, wrLen);
                            rt = 0;
                        }
                        else
                        {
                            p.responseTime = rdLen;
                            p.rec = Protocol.ModbusByteToStr(responsebuf, wrLen);
                        }
                    }
                    else
                    {
                        // The C table read uses the same base-plus-offset rule and tTH8 flag as A
                        // and B.
                        if (io.module.ID == "tTH8")
                            rt = ModFun.modReadLong(io, ref p, Wfunction, (ushort)(Acount + (tt - 0x70) * 2), out AcodeHex, false);
                        else
                            rt = ModFun.modReadLong(io, ref p, Wfunction, (ushort)(Acount + (tt - 0x70) * 2), out AcodeHex, true);
                        if (rt == 0)
                            hexC = String.Format("{0:X8}", AcodeHex);
                    }
                    io.UpdateDescr(ref io, p.cmdName, "[" + tt.ToString("X2") + "h]" + hexC + "h");

                    // update init value
                    if (io.hasFinishFirstUpdate == false)
                    {
                        // Runs only while io.hasFinishFirstUpdate is false, whatever rt is. The
                        // values now in hexA, hexB and hexC go to SetUserDefineTypeCode with a
                        // fresh CmdDebug, so p keeps the read's command and reply.
                        // needUpdateSetCmd is raised on p for that call and lowered afterwards.
                        p.needUpdateSetCmd = true;
                        CmdDebug setcm = new CmdDebug("SET");
                        SetUserDefineTypeCode(io, ref setcm, tt, hexA, hexB, hexC);
                        p.needUpdateSetCmd = false;
                    }
                    break;
                #endregion
                default:
                    rt = 13;
                    break;
            }
            return rt;
        }
#endregion
#region Buzzer interval

        public static short SetDL30xBuzzer(CIO io, ref CmdDebug p, short Interval)
        {
            short rt = 0;
            short wrLen, rdLen;
            wrLen = rdLen = 0x00;
            String recStr = String.Empty, dsrStr = String.Empty;

            p.cmdType = 11;
            p.cmdName = "BUZZER_INTERVAL";

            switch (io.useProtocol)
            {
                #region Utilities
                case -1:
                case 0:
                    if (io.module.moduleType == -1)
                    {
                        String cmdPrefix = String.Empty;
                        String dCmdName;
                        String dCmd;

                        if (io.module.moduleType == -1)
                        {
                            cmdPrefix = String.Format("@{0:X2}BA", io.netAddress);
                        }
                        // X2 is a minimum width: Interval 5 gives "@01BA05", and 0x1F4 gives
                        // "@01BA1F4".
                        p.cmd = cmdPrefix + String.Format("{0:X2}", Interval);
                        if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                        {
                            int cmdListIdx = -1;
                            // As in the setters above, the cache gets the command without '@' and
                            // address, e.g. "BA05", under the fixed name BUZZER_INTERVAL, with
                            // "40" as the hex of '@'.
                            dCmd = p.cmd.Substring(3);
                            dCmdName = "BUZZER_INTERVAL";
                            io.SetCmd(ref cmdListIdx,
                                      String.Format("{0:X2}", Convert.ToByte(p.cmd[0])),
                                      dCmdName, dCmd, out recStr);
                            if (cmdListIdx < 0)
                                rt = 15;
                            else
                                rt = 0;
                        }
                        if (io.isOffline == false)
                        {
                            rt = io.doDCONCmd(p, out wrLen, p.cmd, out recStr, out rdLen);
                        }

                        // p gets the reply and rdLen only on rt 0, and the reply must start with
                        // '!'.
                        if (rt == 0)
                        {
                            p.responseTime = rdLen;
                            p.rec = recStr;
                            if (recStr[0] != '!')
                            {
                                rt = 12;
                            }
                        }
                    }
                    break;
                #endregion
                #region MODBUS
                case 1:
                case 2:
                case 3:
                    UInt16 Acount = 0;
                    UInt16 Wfunction1 = 0;
                    Wfunction1 = 3;

                    // Without a table entry the interval is written to register 0x1F0.
                    if (ModbusTable.GetModbus(io, p, out Wfunction1, out Acount) == false)
                        Acount = 0x1F0;

                    // modWriteInt's result is returned as is.
                    rt = ModFun.modWriteInt(io, ref p, Acount, Interval);
                    if (rt == 0)
                        rt = 0;
                    break;
                #endregion
                default:
                    rt = 13;
                    break;
            }

            return rt;
        }

        /// <summary>
        /// Reads the buzzer interval into Interval, which changes only on success. ASCII takes the
        /// two hex digits after "!AA"; Modbus reads one register with ModFun.modReadInt.
        /// </summary>
        public static short GetDL30xBuzzer(CIO io, ref CmdDebug p, ref short Interval)
        {
            short rt = 0;
            int cmdListIdx = -1;
            short wrLen, rdLen;
            wrLen = rdLen = 0x00;
            String recStr = String.Empty, dsrStr = String.Empty, descStr = String.Empty;
            
            p.cmdType = 10;
            p.cmdName = "BUZZER_INTERVAL";
            
            switch (io.useProtocol)
            {
                #region Utilities
                case -1:
                case 0:
                    // Nothing is sent unless moduleType is -1; then rt stays 0 and Interval is
                    // unchanged.
                    if (io.module.moduleType == -1)
                    {
                        String cmdPrefix = String.Empty;
                        String dCmdName;
                        String dCmd, dChkSum, dAddr;

                        if (io.module.moduleType == -1)
                        {
                            cmdPrefix = String.Format("@{0:X2}BA", io.netAddress);
                        }

                        p.cmd = cmdPrefix;
                        cmdListIdx = -1;
                        if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                        {
                            dCmdName = "BUZZER_INTERVAL";
                            dsrStr = io.GetCmd(dCmdName, out cmdListIdx);
                            if (dsrStr == String.Empty || cmdListIdx < 0)
                                rt = 15;
                            else
                            {
                                // Offline decode of a cached "40BA" + value + "21F" entry: the
                                // "21" pair becomes '!', and Substring(4, 2) takes the two digits
                                // after "40BA". For "40BA0521F" and address 1 this yields "!0105".
                                dChkSum = Convert.ToChar(Convert.ToByte(dsrStr.Substring((dsrStr.Length) - 3, 2), 16)).ToString();                                
                                dAddr = dsrStr.Substring(4, 2);
                                recStr = String.Format("{0}{1:X2}{2}", dChkSum, io.netAddress, dAddr);
                                rt = 0;
                            }
                        }
                        if (io.isOffline == false)
                        {
                            rt = io.doDCONCmd(p, out wrLen, p.cmd, out recStr, out rdLen);
                        }
                        if (rt == 0)
                        {
                            p.responseTime = rdLen;
                            p.rec = recStr;
                            if (recStr[0] != '!')
                            {
                                rt = 12;
                            }
                            else
                            {
                                // Only two hex digits are parsed, so an ASCII read yields 0 to
                                // 255; "!0105" gives 5.
                                Interval = Convert.ToInt16(recStr.Substring(3, 2),16);

                                 /*cache data to SDB*/
                                if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                                {
                                    cmdListIdx = -1;
                                    dCmdName = "BUZZER_INTERVAL";
                                    dsrStr = io.GetCmd(dCmdName, out cmdListIdx);
                                    dCmd = recStr.Substring(3);
                                    // Re-stores the reply in the layout the offline decode
                                    // expects, "40BA" + everything after "!AA" + "21F"; "!0105"
                                    // becomes "40BA0521F".
                                    dsrStr = "40BA" + dCmd + "21F";
                                    io.UpdateCmd(ref cmdListIdx, dCmdName, dsrStr);
                                    // The description shows the interval with an ms suffix, e.g.
                                    // "5ms".
                                    descStr = Interval.ToString() + "ms";
                                    io.UpdateDescr(ref io, dCmdName, descStr);
                                }
                            }
                        }
                    }
                    break;
                #endregion
                #region Modbus
                case 1:
                case 2:
                case 3:
                    UInt16 Acount = 0;  
                    UInt16 Wfunction1 = 0;  
                    Wfunction1 = 3;

                    // The read uses the same fallback register 0x1F0 as the setter and the
                    // function code returned by the lookup.
                    if (ModbusTable.GetModbus(io, p, out Wfunction1, out Acount) == false)
                        Acount = 0x1F0;

                    UInt16 refTryResult = 0;
                    /*Read*/
                    rt = ModFun.modReadInt(io, ref p, Wfunction1, Acount, out refTryResult);
                    if (rt == 0)
                    {
                        // The register is 16-bit unsigned and the cast to short is unchecked by
                        // default, so values above 32767 come out negative; 0x8000 becomes -32768.
                        Interval = (short)refTryResult;
                        descStr = Interval.ToString() + "ms";
                        io.UpdateDescr(ref io, p.cmdName, descStr);

                        /* Update init value */
                        if (io.hasFinishFirstUpdate == false)
                        {
                            // Before the first full update finishes, a successful read is written
                            // back once with SetDL30xBuzzer on a fresh CmdDebug. Here
                            // needUpdateSetCmd is raised on that new record, not on p.
                            CmdDebug setcmd = new CmdDebug("SET");
                            setcmd.needUpdateSetCmd = true;
                            SetDL30xBuzzer(io, ref setcmd, Interval);
                            setcmd.needUpdateSetCmd = false;
                        }
                    }
                    break;
                #endregion
                default:
                    rt = 13;
                    break;
            }

            return rt;
        }
#endregion
#region DL BOARD BUZZER STATUS

        /// <summary>
        /// Writes the buzzer enable mask Status, sent as hex text on ASCII and as coils on Modbus.
        /// The ASCII path runs only when moduleType is -1; otherwise rt stays 0.
        /// </summary>
        public static short SetDLBuzzerEnStatus(CIO io, ref CmdDebug p, uint Status)
        {
            short rt = 0;
            short wrLen, rdLen;
            wrLen = rdLen = 0x00;
            String recStr = String.Empty, dsrStr = String.Empty;

            p.cmdType = 11;
            p.cmdName = "BUZZER_STATUS";

            switch (io.useProtocol)
            {
                #region Utilities
                case -1:
                case 0:
                    if (io.module.moduleType == -1)
                    {
                        String cmdPrefix = String.Empty;
                        String dCmdName;
                        String dCmd;

                        if (io.module.moduleType == -1)
                        {
                            // The hex width follows the channel count, two digits per eight
                            // channels: aiCh 9-16 gives four (Status 0x0105 becomes "@01BE0105"),
                            // 17-24 six and 25-32 eight. Up to 8 or above 32 gives two. The widths
                            // are minimums, so larger masks print more digits.
                            if (io.module.aiCh > 8 && io.module.aiCh <= 16)
                                cmdPrefix = String.Format("@{0:X2}BE{1:X4}", io.netAddress, Status);
                            else if (io.module.aiCh > 16 && io.module.aiCh <= 24)
                                cmdPrefix = String.Format("@{0:X2}BE{1:X6}", io.netAddress, Status);
                            else if (io.module.aiCh > 24 && io.module.aiCh <= 32)
                                cmdPrefix = String.Format("@{0:X2}BE{1:X8}", io.netAddress, Status);
                            else
                                cmdPrefix = String.Format("@{0:X2}BE{1:X2}", io.netAddress, Status);
                        }
                        p.cmd = cmdPrefix;
                        if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                        {
                            int cmdListIdx = -1;
                            // The cached form drops '@' and address, e.g. "BE0105", under
                            // BUZZER_STATUS.
                            dCmd = p.cmd.Substring(3);
                            dCmdName = "BUZZER_STATUS";
                            io.SetCmd(ref cmdListIdx,
                                      String.Format("{0:X2}", Convert.ToByte(p.cmd[0])),
                                      dCmdName, dCmd, out recStr);
                            if (cmdListIdx < 0)
                                rt = 15;
                            else
                                rt = 0;
                        }
                        if (io.isOffline == false)
                        {
                            rt = io.doDCONCmd(p, out wrLen, p.cmd, out recStr, out rdLen);
                        }

                        if (rt == 0)
                        {
                            p.responseTime = rdLen;
                            p.rec = recStr;
                            if (recStr[0] != '!')
                            {
                                rt = 12;
                            }
                        }
                    }
                    break;

                #endregion

                #region MODBUS
                case 1:
                case 2:
                case 3:
                    UInt16 Acount = 0;                    
                    UInt16 Wfunction1 = 0;                    
                    Byte[] B_Status = new byte[2];
                    Wfunction1 = 15;

                    // Without a table entry the coils start at 0x1C0.
                    if (ModbusTable.GetModbus(io, p, out Wfunction1, out Acount) == false)
                        Acount = 0x1C0;
                    
                    // Var.toByte(aiCh) sets both the array size and the byte count passed to
                    // modWriteCoils.
                    short byteLen = Var.toByte(io.module.aiCh);
                    B_Status = new byte[byteLen];

                    #region rel0 ~ rel8
                    // Packs Status least significant byte first, so byte i holds bits 8i to 8i+7.
                    // Status 0x0105 with two bytes gives {0x05, 0x01}.
                    for (int i = 0; i < byteLen; i++)
                    {
                        B_Status[i] = (Byte)(Status >> (i * 8));
                    }
                    #endregion

                    // Writes aiCh coils starting at Acount from the packed bytes and returns
                    // modWriteCoils' result unchanged.
                    rt = ModFun.modWriteCoils(io, ref p, Acount, io.module.aiCh, byteLen, B_Status);
                    if (rt == 0)
                        rt = 0;
                    break;
                #endregion
                // Unhandled protocols return 13 without sending.
                default:
                    rt = 13;
                    break;
            }

            return rt;
        }
        #endregion
#endregion
    }

}
