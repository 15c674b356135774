/*
 * Builds and sends configuration commands for analog-input modules and returns a short status
 * code, recording the command, reply and response time in the CmdDebug record. For useProtocol -1
 * or 0 a method formats an ASCII command from the hex network address, optionally mirrors it into
 * the module's offline command list, sends it through doDCONCmd unless the module is offline, and
 * treats a reply not starting with '!' as error 12. For useProtocol 1 to 3 a method asks
 * ModbusTable.GetModbus for a function code and register; when that lookup fails it logs the
 * command as unsupported and sends a hand-built Modbus frame, otherwise it calls a ModFun read or
 * write helper. Code 13 marks a protocol with no case in methods that have a default branch, and
 * 15 marks a missing offline entry or an empty reply. Get7016ChannelSelect calls
 * Set7016ChannelSelect to write the value it read back to the module until the first update has
 * finished.
 */
using System;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {       
        /// <summary>
        /// Turns thermocouple open-wire detection on or off. The ASCII form sends enStatus as one
        /// hex digit; under Modbus, 1 becomes a coil value of on and anything else off. Returns 0
        /// on success, 12 for a reply not starting with '!', 15 when the offline list rejects the
        /// entry while offline, or the code from the transport or ModFun helper.
        /// </summary>
        public static short Set_Thermocouple_EnDetection(CIO io, ref CmdDebug p, short enStatus)
        {
            short e = 0;
            short i = 0;
            short j = 0;
            // cmdType 11 is used by the set methods in this class and 10 by the get methods;
            // p.cmdName is also the text logged when the Modbus lookup fails.
            p.cmdType = 11;
            p.cmdName = "ENABLE_THERMOCOUPLE_OPEN_DETECTION";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string strCMD = string.Empty;

                    string strReceive = string.Empty;

                    if (io.module.moduleType==-1)
                    {

                        if (io.module.moduleType == -1 )

                        {
                            // For netAddress 1 and enStatus 1 this yields "~01EO1"; {1:X1} prints
                            // a single hex digit.
                            strCMD = string.Format("~{0:X2}EO{1:X1}", io.netAddress, enStatus);
                        }
                        
                      
                        p.cmd = strCMD;


                        // Modules with an offline command list, unless flagged remote8K, have the
                        // command stored there as well, so offline mode can answer from it.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int n = -1;
                            string strTempCmd = string.Empty;
                            //disarray origin cmd arrange
                            strTempCmd = strCMD.Substring(3);

                            string strAction2 = "ENABLE_THERMOCOUPLE_OPEN_DETECTION";
                            // The key is the first character's code in two hex digits ('~' becomes
                            // "7E") and the value is the command after the prefix character and
                            // the two address digits, so "~01EO1" stores "EO1". strReceive is
                            // passed by ref, so in offline mode it holds whatever SetCmd left
                            // there.
                            io.SetCmd(ref n, string.Format("{0:X2}", Convert.ToByte(strCMD[0])), strAction2, strTempCmd
                                , ref strReceive);

                            // A negative index from SetCmd means the entry could not be stored.
                            // This 15 only survives when the module is offline, because the live
                            // exchange below overwrites e.
                            if (n < 0) e = 15;
                            else
                                e = 0;
                        }
                        // Offline modules skip the serial exchange. i is unused afterward, and j
                        // comes back as the response time.
                        if (!io.isOffline)
                        {

                            e = io.doDCONCmd(p, ref i, p.cmd, ref strReceive, ref j);

                        }



                        if (e == 0)
                        {
                            p.responseTime = j;
                            p.rec = strReceive;
                            // Only replies starting with '!' count as acknowledged; any other
                            // first character turns a transport success into status 12.
                            if (!(strReceive[0] == '!') )
                            {
                                e = 12;
                            }
                        }

                        return e;
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    // moduleAddress fills the byte where Modbus puts the function code, so its
                    // default 5 is Write Single Coil, and 275 is the default coil. GetModbus takes
                    // both by ref and may replace them.
                    ushort moduleAddress = 5;
                    ushort regAddr = 275;
                    ushort[] modeVals = new ushort[14]; //定义模式值数组;
                    string strBurn = string.Empty;
                    // A failed lookup is only logged; the coil write below still runs with
                    // whatever regAddr holds.
                    if (!ModbusTable.GetModbus(io, p, ref moduleAddress, ref regAddr))
                    {

                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                    }
                    if (enStatus == 1) //确保具体行为，否则，可能会指令反逻辑
                        e = ModFun.modWriteSingleCoil(io, ref p, regAddr, true);
                    else
                        e = ModFun.modWriteSingleCoil(io, ref p, regAddr, false);


                    if (e == 0)
                    {
                        e = 0;
                    }

                    break;
            }
            return e;
        }

        /// <summary>
        /// Switches a digital output of the module. The ASCII form sends DOut as a two-hex-digit
        /// value, while Modbus turns the coil on for any DOut greater than 0. After a failed write,
        /// and after any raw Modbus frame, the "Host WDT Timeout" event may be raised. Offline
        /// ASCII mode fabricates an acknowledgment rather than consulting the offline command list.
        /// </summary>
        public static short SetAI_DOOutput(CIO io, ref CmdDebug p, short chIndex,short DOut)
        {
            short e = 0;
            short i = 0;
            short j = 0;
            short nTime = 0;
            p.cmdType = 2;

            // A non-negative channel index prefixes the name with Var.CHStr's channel text; a
            // negative index leaves the bare name "MFDO".
            if (chIndex >= 0)
                p.cmdName = Var.CHStr(chIndex) + "MFDO";
            else
                p.cmdName = "MFDO";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == -1)
                    {

                        string strCMD = string.Empty;

                        string strReceive = string.Empty;

                        if (io.module.moduleType == -1)

                        {
                            // netAddress 1 and DOut 10 give "@01DO0A".
                            strCMD = string.Format("@{0:X2}DO{1:X2}", io.netAddress, DOut);
                        }
                        else
                        {
                            strCMD = string.Format("@{0:X2}S{1}DO{2:X2}", io.netAddress, io.slotLocate, DOut);
                        }
                        p.cmd = strCMD;

                       
                        if (!io.isOffline)
                        {

                            e = io.doDCONCmd(p, ref i, strCMD, ref strReceive, ref j);
                        }
                        else
                        {
                            // Offline mode fabricates the reply "!01", so the success path below
                            // runs without any exchange or list entry.
                            e = 0;
                            strReceive = "!01";
                        }



                        if (e == 0)
                        {
                            p.responseTime = j;
                            p.rec = strReceive;
                            if (strReceive[0] != '!')
                            {
                                e = 12;
                            }

                        }
                        else
                        {
                            // An empty reply is reported as 15 instead of the transport's own
                            // code.
                            if (strReceive.Length == 0)
                                return 15;
                            // A reply beginning with '?' raises the watchdog event only while the
                            // IO object is not quitting and its wdtTimeout flag is set; the
                            // transport's code is returned either way.
                            if (strReceive[0] == '?')
                            {
                                if (!io.quit)
                                {
                                    if (io.wdtTimeout) EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                                }
                            }
                            return e;
                        }


                        
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    // Default 5 is the Write Single Coil function code. regAddr 0 is only a
                    // starting value, replaced either by GetModbus or by the channel-based address
                    // below.
                    ushort moduleAddress = 5;
                    ushort regAddr = 0;
                    string strBurn = string.Empty;
                    if (!ModbusTable.GetModbus(io, p, ref moduleAddress, ref regAddr))
                    {

                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // For the listed module IDs, and IDs containing the listed substrings, the
                        // coil address is the channel index itself; all other modules offset it by
                        // 32.
                        if (io.module.ID == "7005" || io.module.ID.IndexOf("026")>=0 || io.module.ID == "7002" || io.module.ID == "2002" || io.module.ID.IndexOf("DL30") >= 0 || io.module.ID == "tAD4P2C2" || io.module.ID == "XV308" || io.module.ID == "XV310" || io.module.ID.IndexOf("CL21") >= 0 || io.module.ID.IndexOf("CL203") >= 0)
                        {
                            regAddr =(ushort)chIndex;
                        }
                        else
                        {
                            // chIndex 3 gives coil 35, sent as the bytes 00 23.
                            regAddr = (ushort)(32 + chIndex);
                        }
                        //送DI/ 已经执行了COIL Mapping了 不能减去32
                        if (DOut > 0)
                        {
                            // The frame is address, function code, coil address high and low byte,
                            // then FF 00 to switch the coil on or 00 00 to switch it off, the
                            // values Modbus Write Single Coil uses; no checksum appears in this
                            // text.
                            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} FF 00", io.netAddress, moduleAddress, regAddr / 256, regAddr % 256);
                        }
                        else
                        {
                            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 00", io.netAddress, moduleAddress, regAddr / 256, regAddr % 256);
                        }

                        // recbuf gives the transport 1024 bytes for the reply; j returns the reply
                        // length used to render p.rec, and nTime returns the response time.
                        byte[] sendbuf = Protocol.ModbusStrToByte(p.cmd);
                        byte[] recbuf = new byte[1024];
                        e = io.doModbusCmd(p, (short)sendbuf.Length, sendbuf, ref j, recbuf, ref nTime);

                        if (e == 0)
                        {
                            p.responseTime = nTime;
                            p.rec = Protocol.ModbusByteToStr(recbuf, j);

                            // In the raw-frame path the watchdog event is raised after success as
                            // well as failure, whenever wdtTimeout is set and the IO object is not
                            // quitting.
                            if (!io.quit)
                            {
                                if (io.wdtTimeout) EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                            }
                        }
                        else
                        {
                            p.responseTime = nTime;
                            p.rec = Protocol.ModbusByteToStr(recbuf, j);
                            if (!io.quit)
                            {
                                if (io.wdtTimeout) EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                            }
                        }
                    }
                    else
                    {
                        // With a table entry, ModFun performs the coil write at the looked-up
                        // address, and the watchdog event is raised only when that write fails.
                        if (DOut > 0)
                        {
                            e = ModFun.modWriteSingleCoil(io, ref p, regAddr, true);
                        }
                        else
                        {
                            e = ModFun.modWriteSingleCoil(io, ref p, regAddr, false);
                        }

                        if (e == 0)
                        {
                            e = 0;
                        }
                        else
                        {
                            if (!io.quit)
                            {
                                if (io.wdtTimeout) EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                            }
                        }

                        
                    }


                    break;
                default:
                    // 13 reports a protocol value this method has no case for.
                    e = 13;
                    break;
            }
            return e;
        }

        /// <summary>
        /// Selects the input channel. SelCh is sent as one hex digit in the ASCII form or written
        /// as a register value under Modbus. The ASCII form stores it under CHANNEL_SELECTED, the
        /// key Set7016DualChannel and Get7016ChannelSelect also use.
        /// </summary>
        public static short Set7016ChannelSelect(CIO io, ref CmdDebug p, short SelCh)
        {
            short e = 0;
            short i = 0;
            short j = 0;
            short nTime = 0;
            p.cmdType = 11;
            p.cmdName = "7016_CHANNEL_SELECT";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == -1)
                    {

                        string strCMD = string.Empty;

                        string strReceive = string.Empty;

                        if (io.module.moduleType == -1)

                        {
                            // SelCh 2 at netAddress 1 gives "$0132".
                            strCMD = string.Format("${0:X2}3{1:X1}", io.netAddress, SelCh);
                        }
                        p.cmd = strCMD;


                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int n = -1;
                            string strTempCmd = string.Empty;
                            //disarray origin cmd arrange
                            strTempCmd = strCMD.Substring(3);

                            string strAction2 = "CHANNEL_SELECTED";
                            io.SetCmd(ref n, string.Format("{0:X2}", Convert.ToByte(strCMD[0])), strAction2, strTempCmd
                                , ref strReceive);

                            if (n < 0) e = 15;
                            else
                                e = 0;
                        }
                        if (!io.isOffline)
                        {

                            e = io.doDCONCmd(p, ref i, p.cmd, ref strReceive, ref j);

                        }


                        if (e == 0)
                        {
                            p.responseTime = j;
                            p.rec = strReceive;
                            if (strReceive[0] != '!')
                            {
                                e = 12;
                            }

                        }
                        else
                            System.Threading.Thread.Sleep(300);//出错，避免下一条指令过快发出
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    // Default 6 is the Write Single Register function code, and 489 is 0x01E9, the
                    // register address spelled out in the raw frame below.
                    ushort moduleAddress = 6;
                    ushort regAddr = 489;
                    //for single channel I-7016, 489 fixed value
                    string strBurn = string.Empty;
                    if (!ModbusTable.GetModbus(io, p, ref moduleAddress, ref regAddr))
                    {

                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // The raw frame writes SelCh into the low byte of register 0x01E9 with a
                        // zero high byte; for SelCh 1 at netAddress 1 it reads "01 06 01 E9 00
                        // 01".
                        p.cmd = string.Format("{0:X2} {1:X2} 01 E9 00 {2:X2}", io.netAddress, moduleAddress, SelCh);
                        byte[] sendbuf = Protocol.ModbusStrToByte(p.cmd);
                        byte[] recbuf = new byte[1024];
                        e = io.doModbusCmd(p, (short)sendbuf.Length, sendbuf, ref j, recbuf, ref nTime);

                        if (e == 0)
                        {

                            p.responseTime = nTime;
                            p.rec = Protocol.ModbusByteToStr(recbuf, j);
                            e = 0;

                        }
                        else
                        {
                            p.responseTime = nTime;
                            p.rec = Protocol.ModbusByteToStr(recbuf, j);
                        }


                    }
                    else
                    {
                        // With a table entry the value goes through ModFun.modWriteInt at the
                        // looked-up register, and its code is returned unchanged.
                        e = ModFun.modWriteInt(io, ref p, regAddr, SelCh);
                        if (e == 0)
                        {
                            e = 0;
                        }

                    }
                    break;
                default:
                    e = 13;
                    break;
            }
            return e;         
        }//28-03-2013

        /// <summary>
        /// Reads the selected input channel into SelCh, which keeps its incoming value when the
        /// read fails. After a successful ASCII read it rewrites the CHANNEL_SELECTED entry and
        /// description in the offline command list. After a Modbus read attempt it writes the value
        /// back through Set7016ChannelSelect until the module's first update has finished.
        /// </summary>
        public static short Get7016ChannelSelect(CIO io, ref CmdDebug p,ref short  SelCh)
        {
            short e = 0;
            short i = 0;
            short j = 0;
            short nTime = 0;
            int nCmdIndex = -1;
            string strCmdOut = string.Empty;
            string strItem = string.Empty;
            p.cmdType = 10;
            p.cmdName = "7016_CHANNEL_SELECT";
            // Any protocol value below 1 takes the ASCII path, and every other value, including
            // ones above 3, goes to Modbus, so this method never returns 13.
            if (io.useProtocol < 1)
            {

                        string strCMD = string.Empty;

                        string strMask = string.Empty;

                        if (io.module.moduleType == -1)
                        {
                            // netAddress 1 gives "$013".
                            strCMD = string.Format("${0:X2}3", io.netAddress);
                        }
                        p.cmd = strCMD;
                        nCmdIndex = -1;
                        // The offline list is read first so that strMask already holds a reply in
                        // the module's reply format when the module is offline and no exchange
                        // takes place.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {

                            strItem = "CHANNEL_SELECTED";
                            strCmdOut = io.GetCmd(strItem, ref nCmdIndex);
                            if (strCmdOut == string.Empty || nCmdIndex < 0)
                                e = 15;
                            else
                            {
                                // A seven-character entry, such as "243" plus one digit plus "21F"
                                // as written further down, has its channel digit at index 3; other
                                // entries are read at index 4.
                                if (strCmdOut.Length == 7)

                                {
                                    // The two hex digits before the entry's last character give
                                    // the reply's lead character, converted from hex to a byte and
                                    // then to a char.
                                    string addr = Convert.ToChar(Convert.ToByte(strCmdOut.Substring(strCmdOut.Length - 3, 2), 16)).ToString();
                                    string offline = strCmdOut.Substring(3, 1);
                                    // The rebuilt reply is the lead character, two hex address
                                    // digits and the channel digit, the same shape as a live
                                    // reply, so index 3 holds the channel in both cases.
                                    strMask = string.Format("{0}{1:X2}{2}", addr, io.netAddress, offline);
                                    e = 0;
                                }
                                else
                                {
                                    string addr = Convert.ToChar(Convert.ToByte(strCmdOut.Substring(strCmdOut.Length - 3, 2), 16)).ToString();
                                    string offline = strCmdOut.Substring(4, 1);
                                    strMask = string.Format("{0}{1:X2}{2}", addr, io.netAddress, offline);
                                    e = 0;
                                }
                            }
                        }

                        if (!io.isOffline)
                        {

                            // doDCONCmd receives strMask by ref for the live reply, and its status
                            // replaces any offline status in e.
                            e = io.doDCONCmd(p, ref i, p.cmd, ref strMask, ref j);

                        }

                        if (e == 0)
                        {
                            p.responseTime = j;
                            p.rec = strMask;

                            if (strMask[0] == '!')
                            {
                                // The channel is the single hex digit after the lead character and
                                // address, so "!012" yields SelCh 2.
                                SelCh = Convert.ToInt16(strMask.Substring(3, 1), 16);


                                e = 0;
                            }
                            else
                                e = 12;

                            // After each successful exchange the offline entry is rewritten from
                            // the reply, so the list keeps the last value seen.
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {

                                nCmdIndex = -1;
                                string strTempCmd = string.Empty;
                                string strTempCmdOut = string.Empty;

                                strItem = "CHANNEL_SELECTED";
                                strCmdOut = io.GetCmd(strItem, ref nCmdIndex);
                                strTempCmd = strMask.Substring(3);//2013-7-8

                                // The new entry is "243", then the reply after its first three
                                // characters, then "21F"; a one-digit reply body makes it seven
                                // characters long, the length the test above expects.
                                strCmdOut = "243" + strTempCmd + "21F";

                                strTempCmdOut = io.UpdateCmd(ref nCmdIndex, strItem, strCmdOut);
                                // The description shows the channel in decimal.
                                string strRange = SelCh.ToString();
                                io.UpdateDescr(ref io, strItem, strRange);
                            }
                        }

            }
            else
            {
                    // Default 3 is the Read Holding Registers function code, and 489 is again
                    // register 0x01E9.
                    ushort moduleAddress = 3;
                    ushort regAddr = 489;
                    string sReadVal = string.Empty;
                    if (!ModbusTable.GetModbus(io, p, ref moduleAddress, ref regAddr))
                    {

                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // The raw frame requests one register starting at 0x01E9.
                        p.cmd = string.Format("{0:X2} {1:X2} 01 E9 00 01", io.netAddress, moduleAddress);
                        byte[] sendbuf = Protocol.ModbusStrToByte(p.cmd);
                        byte[] recbuf = new byte[1024];
                        e = io.doModbusCmd(p, (short)sendbuf.Length, sendbuf, ref j, recbuf, ref nTime);

                        if (e == 0)
                        {
                            // recbuf[4] is taken as the channel; in a Read Holding Registers reply
                            // that starts with the address byte, this is the register's low byte.
                            SelCh = recbuf[4];
                            p.responseTime = nTime;
                            p.rec = Protocol.ModbusByteToStr(recbuf, j);
                            e = 0;

                        }
                        else
                        {
                            p.responseTime = nTime;
                            p.rec = Protocol.ModbusByteToStr(recbuf, j);
                        }
                    }    
                    else
                    {
                        // modReadInt also receives moduleAddress, unlike the write helpers here,
                        // and yields the raw 16-bit value, which is then cast to short.
                        ushort uint16Readval = 0;
                        e = ModFun.modReadInt(io, ref p, moduleAddress, regAddr, ref uint16Readval);
                        if (e == 0)
                        {
                            SelCh = (short)uint16Readval;
                            sReadVal = SelCh.ToString();
                            // The description is keyed by the command name "7016_CHANNEL_SELECT",
                            // not by the offline key CHANNEL_SELECTED used in the ASCII path.
                            io.UpdateDescr(ref io, p.cmdName, sReadVal);

                        }

                    }
                    //当第一次读时，需要把所有值写入新的模块的寄存器，否则，不一致
                    if (!io.hasFinishFirstUpdate)
                    {
                       
                        
                        // p.needUpdateSetCmd is raised only for the duration of the nested set
                        // call. The set builds its frame in its own CmdDebug, its status is
                        // discarded, and this method returns the read's code.
                        p.needUpdateSetCmd = true;
                        CmdDebug cmdSet = new CmdDebug("SET");

                        Set7016ChannelSelect(io, ref cmdSet, SelCh);
                        p.needUpdateSetCmd = false;
                        
                    }
            }
            return e;            
        }

        /// <summary>
        /// Switches the module to dual-channel operation. The ASCII form sends a fixed suffix and
        /// stores it under CHANNEL_SELECTED, so that entry holds whichever of this method and
        /// Set7016ChannelSelect ran last. Modbus writes the value 2 to the same register
        /// Set7016ChannelSelect uses.
        /// </summary>
        public static short Set7016DualChannel(CIO io, ref CmdDebug p)
        {
            short e = 0;
            short i = 0;
            short j = 0;
            short nTime = 0;
            p.cmdType = 11;
            p.cmdName = "7016_DUAL_CHANNEL";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == -1)
                    {

                        string strCMD = string.Empty;

                        string strReceive = string.Empty;

                        if (io.module.moduleType == -1)
                        {
                            // netAddress 1 gives "$01332".
                            strCMD = string.Format("${0:X2}332", io.netAddress);
                        }
                        p.cmd = strCMD;


                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int n = -1;
                            string strTempCmd = string.Empty;
                            //disarray origin cmd arrange
                            strTempCmd = strCMD.Substring(3);
                            string strAction2 = "CHANNEL_SELECTED";
                            io.SetCmd(ref n, string.Format("{0:X2}", Convert.ToByte(strCMD[0])), strAction2, strTempCmd
                                , ref strReceive);

                            if (n < 0) e = 15;
                            else
                                e = 0;
                        }

                        if (!io.isOffline)
                        {

                            e = io.doDCONCmd(p, ref i, p.cmd, ref strReceive, ref j);
                           
                        }


                        if (e == 0)
                        {
                            p.responseTime = j;
                            p.rec = strReceive;
                            if (strReceive[0] != '!')
                            {
                                e = 12;
                            }
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    ushort moduleAddress = 6;
                    ushort regAddr = 489;
                    string strBurn = string.Empty;
                    if (!ModbusTable.GetModbus(io, p, ref moduleAddress, ref regAddr))
                    {

                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // The raw frame writes the value 2 to register 489, using moduleAddress
                        // (default 6) as the function code.
                        p.cmd = string.Format("{0:X2} {1:X2} 1 E9 00 02", io.netAddress, moduleAddress);
                        byte[] sendbuf = Protocol.ModbusStrToByte(p.cmd);
                        byte[] recbuf = new byte[1024];
                        e = io.doModbusCmd(p, (short)sendbuf.Length, sendbuf, ref j, recbuf, ref nTime);

                        if (e == 0)
                        {
                            p.responseTime = nTime;
                            p.rec = Protocol.ModbusByteToStr(recbuf, j);
                            e = 0;
                        }
                        else
                        {
                            p.responseTime = nTime;
                            p.rec = Protocol.ModbusByteToStr(recbuf, j);
                        }


                    }
                    else
                    {
                        // Same register as the channel select, written with the fixed value 2.
                        e = ModFun.modWriteInt(io, ref p, regAddr, 2);
                        if (e == 0)
                        {
                            e = 0;
                          
                        }

                    }
                    break;
                default:
                    e = 13;
                    break;
            }
            return e;
        }//28-03-2013



        /// <summary>
        /// Reads the half-bridge setting, two hex digits, into BridgeVal; only the ASCII protocols
        /// are handled. The offline list keeps the setting under the key HALF_BRIGDE, which
        /// SetAI_Bridge also writes, and a successful '!' reply rewrites that entry and its
        /// description.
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
                        // netAddress 1 gives "~01HB"; modules of other types get the slot number
                        // inserted after an "S".
                        strCMD = string.Format("~{0:X2}HB", io.netAddress);
                    }
                    else
                        strCMD = string.Format("~{0:X2}S{1}HB", io.netAddress, io.slotLocate);

                     p.cmd = strCMD;
                    // The offline entry supplies the reply used when the module is offline and no
                    // exchange takes place.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {

                        nCmdIndex = -1;
                        strCmdOut = io.GetCmd("HALF_BRIGDE", ref nCmdIndex);
                        if (strCmdOut == string.Empty || nCmdIndex < 0)
                            e = 15;
                        else
                        {

                            string addr = Convert.ToChar(Convert.ToByte(strCmdOut.Substring(strCmdOut.Length - 3, 2), 16)).ToString();
                            // The two data digits sit at indexes 4 and 5 of entries written as
                            // "7EHB" plus data plus "21F" below.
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
                            // The bridge value is the two hex digits after the lead character and
                            // address, so "!0103" gives 3.
                            BridgeVal = Convert.ToInt16(strMask.Substring(3, 2), 16);

                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {


                        // The stored entry becomes "7EHB", then the reply after its first three
                        // characters, then "21F"; "7E" is the hex code of '~', matching the prefix
                        // SetCmd derives from the command's first character.
                        nCmdIndex = -1;
                        strCmdOut = io.GetCmd("HALF_BRIGDE", ref nCmdIndex);
                        string strTempCmd = strMask.Substring(3);

                        ///&HB: 字节3,4
                        strCmdOut = "7EHB" + strTempCmd + "21F";

                        string strTempCmdOut = io.UpdateCmd(ref nCmdIndex, "HALF_BRIGDE", strCmdOut);
                        
                        // The description is in hex with an h suffix, so 10 becomes "0Ah".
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
                    // Modbus protocols have no case here and report 13.
                    e = 13;
                    break;
            }
            return e;

        }

        /// <summary>
        /// Writes the half-bridge setting as two hex digits in the ASCII form, with the same
        /// offline storage and '!' check as the other setters; Modbus protocols report 13.
        /// </summary>
        public static short SetAI_Bridge(CIO io, ref CmdDebug p, short BridgeVal)
        {
            short e = 0;
            short i = 0;
            short j = 0;
            p.cmdType = 11;
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == -1)
                    {

                        string strCMD = string.Empty;

                        string strReceive = string.Empty;

                        if (io.module.moduleType == -1)

                        {
                            // netAddress 1 and BridgeVal 3 give "~01HB03".
                            strCMD = string.Format("~{0:X2}HB{1:X2}", io.netAddress, BridgeVal);
                        }
                        else
                        {
                            strCMD = string.Format("@{0:X2}S{1}HB{2:X2}", io.netAddress, io.slotLocate, BridgeVal);
                        }
                        p.cmd = strCMD;


                        // Stored under HALF_BRIGDE, the key GetAI_Bridge reads back.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int n = -1;
                            string strTempCmd = string.Empty;
                            //disarray origin cmd arrange
                            strTempCmd = strCMD.Substring(3);

                            string strAction2 = "HALF_BRIGDE";
                            io.SetCmd(ref n, string.Format("{0:X2}", Convert.ToByte(strCMD[0])), strAction2, strTempCmd
                                , ref strReceive);

                            if (n < 0) e = 15;
                            else
                                e = 0;
                        }

                        if (!io.isOffline)
                        {

                            e = io.doDCONCmd(p, ref i, p.cmd, ref strReceive, ref j);
                          
                        }



                        if (e == 0)
                        {
                            p.responseTime = j;
                            p.rec = strReceive;
                            if (strReceive[0] != '!')
                            {
                                e = 12;
                            }
                        }
                        return e;

                    }
                    break;
                default:
                    e = 13;
                    break;
            }
            return e;         
        }//28-03-2013

        /// <summary>
        /// Sets the excitation output from a float, formatted by Utility.Float2Str with the
        /// arguments 2 and 3. Only the ASCII protocols are handled; the others report 13.
        /// </summary>
        public static short Set16_ExcitationAO(CIO io, ref CmdDebug p, float excitation)
        {
            short e = 0;
            short i = 0;
            short j = 0;
            p.cmdType = 11;
            p.cmdName = "7016_EXCITATION_AO";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                        string strCMD = string.Empty;

                        string strReceive = string.Empty;

                        if (io.module.moduleType == -1)

                        {
                            // A '+' is inserted only for non-negative values; the negative branch
                            // adds no sign of its own and uses Float2Str's text as it is.
                            if(excitation >= 0 )
                                strCMD = string.Format("${0:X2}S+{1}", io.netAddress, Utility.Float2Str(excitation,2,3));
                            else
                                strCMD = string.Format("${0:X2}S{1}", io.netAddress, Utility.Float2Str(excitation, 2, 3));
                        }
                        else
                        {
                            // Modules of other types address the slot, as in "$01S2S+" followed by
                            // the number for slot 2.
                            if(excitation >= 0)
                                strCMD = string.Format("${0:X2}S{1}S+{2}", io.netAddress, io.slotLocate, Utility.Float2Str(excitation, 2, 3));
                            else
                                strCMD = string.Format("${0:X2}S{1}S{2}", io.netAddress, io.slotLocate, Utility.Float2Str(excitation, 2, 3));
                        }
                        p.cmd = strCMD;


                        // Stored under EXCITATION_AO. Substring(3) keeps the "S" and the number,
                        // or the slot part as well for modules of other types.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int n = -1;
                            string strTempCmd = string.Empty;
                            //disarray origin cmd arrange
                            strTempCmd = strCMD.Substring(3);

                            string strAction2 = "EXCITATION_AO";
                            io.SetCmd(ref n, string.Format("{0:X2}", Convert.ToByte(strCMD[0])), strAction2, strTempCmd
                                , ref strReceive);

                            if (n < 0) e = 15;
                            else
                                e = 0;
                        }

                        if (!io.isOffline)
                        {

                            e = io.doDCONCmd(p, ref i, p.cmd, ref strReceive, ref j);
                           
                        }



                        // Success needs status 0 from the transport and a reply starting with '!',
                        // the same rule as the other setters.
                        if (e == 0)
                        {
                            p.responseTime = j;
                            p.rec = strReceive;
                            if (strReceive[0] != '!')
                            {
                                e = 12;
                            }
                        }
                    break;
                default:
                    e = 13;
                    break;
            }
            return e;         
        }//28-03-2013
    }
}
