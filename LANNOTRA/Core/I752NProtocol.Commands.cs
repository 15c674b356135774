using System;

namespace LANNOTRA
{
    /// <summary>
    /// The class holds only constants, so every method works on the CIO passed in: its address,
    /// offline flags, command list and active protocol. Results go back through the CmdDebug record
    /// and the ref parameters. Calls on the same CIO therefore see each other's changes to
    /// netAddress and the list.
    /// </summary>
    public static class I752NProtocol
    {
        /// <summary>
        /// Status codes this class produces itself: success, a reply whose first character is not
        /// "!", and a missing offline-list entry or an unparsable Modbus string. Any other value
        /// comes from doDCONCmd or doModbusCmd and is returned unchanged.
        /// </summary>
        private const int RTN_CMD_TRANSMISSION_OK = 0;
        private const int RTN_RESPONSE_ERROR = 12;
        private const int RTN_SETTING_ERROR = 15;

        /// <summary>
        /// Stored in p.cmdType: the Get methods use the first, the Set methods the second, and
        /// SendByPass the third.
        /// </summary>
        private const int CF_I_GET = 10;
        private const int CF_I_SET = 11;
        private const int CF_I_SEND_BY_PASS = 21;

        /// <summary>
        /// transmitMode values that SendByPass switches on. Their order 0..6 matches the
        /// description table in GetCOMEndChar, so a mode number read from the device indexes that
        /// table directly.
        /// </summary>
        private const int TM_CR = 0;
        private const int TM_CR_LF = 1;
        private const int TM_LF = 2;
        private const int TM_LF_CR = 3;
        private const int TM_NO_END_CHAR = 4;
        private const int TM_MODBUS_ASCII = 5;
        private const int TM_MODBUS_RTU = 6;

        /// <summary>
        /// Written to io.useProtocol only inside the Modbus branches of SendByPass. The first value
        /// is put back after every exchange and after every parse failure.
        /// </summary>
        private const int PROTO_DCON = 0;
        private const int PROTO_MODBUS_RTU = 1;
        private const int PROTO_MODBUS_ASCII = 3;

        /// <summary>
        /// Asks the module to change its address to aa and, on an accepted reply, moves the CIO to
        /// the new address. For example, netAddress 0x01 and aa 0x05 give "$01A05"; both numbers
        /// are formatted as two hex digits.
        /// </summary>
        public static short SetStartAA(CIO io, ref CmdDebug p, byte aa)
        {
            short recLen = 0;
            short resTime = 0;
            short rtnCode = RTN_CMD_TRANSMISSION_OK;
            string rec = string.Empty;
            string cmdStr = string.Empty;

            p.cmdType = CF_I_SET;
            p.cmdName = "START_AA";

            // Only XN modules get a command text; for any other module type cmdStr stays empty and
            // p.cmd is recorded as the empty string.
            if (io.module.moduleType == (short)Var.ModuleType.XN)
            {
                cmdStr = string.Format("${0:X2}A{1:X2}", io.netAddress, aa);
            }

            p.cmd = cmdStr;

            // special case for 7520
            if ((io.hasOfflineCmdList) && (!io.module.remote8K))
            {
                // SetCmd reports the matched list position through pos_s; if it stays -1 no entry
                // matched, and the method maps that to RTN_SETTING_ERROR.
                int pos_s = -1; //文字轉名稱的位置
                string cm = string.Empty;
                // Drops the first three characters, the "$" and the two address digits, leaving
                // the letter and value, e.g. "A05" from "$01A05".
                cm = cmdStr.Substring(3);
                string name = "START_AA";
                // cmdStr[0] is always the "$" prefix, so addrHex is that character's code as two
                // hex digits, not the module address.
                string addrHex = string.Format("{0:X2}", Convert.ToByte(cmdStr[0]));

                // 先透過cmdStr反查名稱
                io.SetCmd(ref pos_s, addrHex, name, cm, ref rec);

                // This result only stands when io.isOffline is set; online, doDCONCmd below
                // overwrites rtnCode, so a list miss goes unreported whenever the device answers.
                if (pos_s >= 0)
                    rtnCode = RTN_CMD_TRANSMISSION_OK;
                else
                    rtnCode = RTN_SETTING_ERROR;
            }

            // Online, the command goes to the device and its reply replaces rec; offline, rec
            // keeps whatever SetCmd wrote into it, and that text goes through the "!" check below.
            if (!io.isOffline)
            {
                rtnCode = io.doDCONCmd(p, ref recLen, p.cmd, ref rec, ref resTime);
            }

            // The response time and reply are recorded in p only when the exchange itself
            // succeeded; on a transport or list failure p keeps the command but not the reply.
            if (rtnCode == RTN_CMD_TRANSMISSION_OK)
            {
                p.responseTime = resTime;
                p.rec = rec;

                // A reply is accepted only when its first character is "!"; any other first
                // character turns a transport success into RTN_RESPONSE_ERROR.
                if (rec.Substring(0, 1) != "!")
                {
                    rtnCode = RTN_RESPONSE_ERROR;
                }
                else
                {
                    // The address changes only after an accepted reply, so on failure the CIO
                    // keeps using the old address; UpdateAddress is called afterwards so it sees
                    // the new value.
                    io.netAddress = aa;
                    EventCenter.UpdateAddress(io);
                }
            }

            return rtnCode;
        }

        /// <summary>
        /// Sets the module checksum flag with letter "K". The value is formatted as hex without
        /// padding ("{1:X}"), so checksum 1 at address 0x01 gives "$01K1". The flow is the same as
        /// SetStartAA, but nothing in the CIO changes after success.
        /// </summary>
        public static short SetChecksum(CIO io, ref CmdDebug p, byte checksum)
        {
            short recLen = 0;
            short resTime = 0;
            short rtnCode = RTN_CMD_TRANSMISSION_OK;
            string rec = string.Empty;
            string cmdStr = string.Empty;

            p.cmdType = CF_I_SET;
            p.cmdName = "CHECKSUM";

            if (io.module.moduleType == (short)Var.ModuleType.XN)
            {
                cmdStr = string.Format("${0:X2}K{1:X}", io.netAddress, checksum);
            }

            p.cmd = cmdStr;

            // special case for 7520
            if ((io.hasOfflineCmdList) && (!io.module.remote8K))
            {
                int pos_s = -1; //文字轉名稱的位置
                string cm = string.Empty;
                cm = cmdStr.Substring(3);
                string name = "CHECKSUM";
                string addrHex = string.Format("{0:X2}", Convert.ToByte(cmdStr[0]));

                // 先透過cmdStr反查名稱
                io.SetCmd(ref pos_s, addrHex, name, cm, ref rec);

                if (pos_s >= 0)
                    rtnCode = RTN_CMD_TRANSMISSION_OK;
                else
                    rtnCode = RTN_SETTING_ERROR;
            }

            if (!io.isOffline)
            {
                rtnCode = io.doDCONCmd(p, ref recLen, p.cmd, ref rec, ref resTime);
            }

            if (rtnCode == RTN_CMD_TRANSMISSION_OK)
            {
                p.responseTime = resTime;
                p.rec = rec;

                if (rec.Substring(0, 1) != "!")
                {
                    rtnCode = RTN_RESPONSE_ERROR;
                }
            }

            return rtnCode;
        }

        /// <summary>
        /// Reads the checksum setting. Offline, the reply is built from the list entry named
        /// CHECKSUM; online, the device answers. An accepted reply is parsed into checksum and,
        /// when the list is in use, written back into that entry with a readable description.
        /// </summary>
        public static short GetChecksum(CIO io, ref CmdDebug p, ref byte checksum)
        {
            short recLen = 0;
            short resTime = 0;
            short rtnCode = RTN_CMD_TRANSMISSION_OK;
            int pos_c = -1;
            string rec = string.Empty;
            string cmdStr = string.Empty;
            string cmd = string.Empty;
	        string tmpS = string.Empty;

            p.cmdType = CF_I_GET;
            p.cmdName = "CHECKSUM";

            if (io.module.moduleType == (short)Var.ModuleType.XN)
            {
                // The incoming value of checksum is appended to the query as two hex digits, so
                // the text sent depends on what the caller passed; netAddress 1 and checksum 0
                // give "$01K00".
                cmdStr = string.Format("${0:X2}K{1:X2}", io.netAddress, checksum);
            }

            p.cmd = cmdStr;

            // special case
            pos_c = -1;
            if ((io.hasOfflineCmdList) && (!io.module.remote8K))
            {
                tmpS = "CHECKSUM";
                // pos_c is reset to -1 before each lookup, and GetCmd returns the stored command
                // text and sets pos_c to its position; an empty text or a negative position both
                // count as a miss.
                cmd = io.GetCmd(tmpS, ref pos_c);     //從第一行開始搜尋名稱為CHECKSUM的命令

                if ((cmd == String.Empty) || (pos_c < 0))
                    rtnCode = RTN_SETTING_ERROR;
                else
                {
                    // Makes the first reply character from the stored entry: the two characters
                    // before its last one are parsed as hex and turned into a char. Entries
                    // written by this class end in "21F", which gives 0x21, the "!" that the reply
                    // check expects.
                    string addrHex = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();

                    // Entries for this setting have a three-character prefix, so the payload
                    // starts at index 3.
                    int pos_s = 3;//第幾個字開始擷取

                    string descr = cmd.Substring(pos_s, 1);
                    rec = string.Format("{0}{1:X2}{2}", addrHex, io.netAddress, descr);
                    rtnCode = RTN_CMD_TRANSMISSION_OK;
                }
            }

            if (!io.isOffline)
            {
                rtnCode = io.doDCONCmd(p, ref recLen, p.cmd, ref rec, ref resTime);
            }

            if (rtnCode == RTN_CMD_TRANSMISSION_OK)
            {
                p.responseTime = resTime;
                p.rec = rec;

                if (rec.Substring(0, 1) != "!")
                {
                    rtnCode = RTN_RESPONSE_ERROR;
                }
                else
                {
                    // The payload is parsed as a decimal byte; non-numeric text or a value above
                    // 255 makes Convert.ToByte throw.
                    checksum = Convert.ToByte(rec.Substring(3));

                    // The list entry is refreshed after every accepted reply, whether it came from
                    // the device or from the list itself.
                    if ((io.hasOfflineCmdList) && (!io.module.remote8K))
                    {
                        pos_c = -1;
                        tmpS = "CHECKSUM";
                        // The entry is looked up again by name only to get its position in pos_c;
                        // the returned text is replaced on the next lines.
                        cmd = io.GetCmd(tmpS, ref pos_c);

                        int pos_s = 3;//第幾個字開始擷取

                        string descr = rec.Substring(pos_s);
                        // Rebuilt entry is the three-character prefix, the reply payload and the
                        // fixed "21F" tail; the offline branch above reads it back from index 3
                        // and takes its lead character from the "21".
                        cmd = "24K" + descr + "21F";
                        io.UpdateCmd(ref pos_c, tmpS, cmd);
                        // The parsed value is used as an index into Var.checksumStr to get the
                        // description stored with the entry, so it must be smaller than that
                        // array's length.
                        io.UpdateDescr(ref io, tmpS, Var.checksumStr[checksum]);
                    }
                }
            }

            return rtnCode;
        }

        public static short GetCOMBaud(CIO io, ref CmdDebug p, int port, ref int baud)
        {
            short recLen = 0; //Checksum 不開啟
            short resTime = 0;
            short rtnCode = RTN_CMD_TRANSMISSION_OK;
            short channel = 0;
            int addr = 0;
            int pos_c = -1;
            string rec = string.Empty;
            string cmdStr = string.Empty;
            string cmd = string.Empty;
	        string tmpS = string.Empty;

            p.cmdType = CF_I_GET;
            p.cmdName = "COM" + port.ToString() + "_BAUDRATE";

            // Port-to-frame mapping: port 2 is channel 0 and port 1 is channel 1, both at the
            // module address; port n of 3 or more is channel 1 at netAddress + n - 2. So
            // netAddress 1 and port 4 give address 3 and the query "$03B1".
            if (port == 2)
            {
                channel = 0;
                addr = io.netAddress;
            }
            else
            {
                if (port == 1)
                    addr = io.netAddress;
                else
                    addr = port - 2 + io.netAddress;

                channel = 1;
            }

            // The query is "$", the address as two hex digits, "B" and the channel digit, with no
            // value.
            cmdStr = string.Format("${0:X2}B{1}", addr, channel);

            p.cmd = cmdStr;

            // special case
            pos_c = -1;
            if ((io.hasOfflineCmdList) && (!io.module.remote8K))
            {
                tmpS = string.Format("COM{0}_BAUDRATE", port);
                cmd = io.GetCmd(tmpS, ref pos_c);     //從第一行開始搜尋名稱為COMn_BAUDRATE的命令

                if ((cmd == String.Empty) || (pos_c < 0))
                    rtnCode = RTN_SETTING_ERROR;
                else
                {
                    string addrHex = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();

                    // Baud entries have a four-character prefix, one character longer than the
                    // checksum entry, so the payload starts at index 4.
                    int pos_s = 4;//第幾個字開始擷取

                    int pos_e = cmd.Length - pos_s - "21F".Length; //要擷取的長度 = command長度 - 擷取開始位置 - "21F" 長度
                    string descr = cmd.Substring(pos_s, pos_e);
                    rec = string.Format("{0}{1:X2}{2}", addrHex, io.netAddress, descr);
                    rtnCode = RTN_CMD_TRANSMISSION_OK;
                }
            }

            if (!io.isOffline)
            {
                rtnCode = io.doDCONCmd(p, ref recLen, p.cmd, ref rec, ref resTime);
            }

            if (rtnCode == RTN_CMD_TRANSMISSION_OK)
            {
                p.responseTime = resTime;
                p.rec = rec;

                if (rec.Substring(0, 1) != "!")
                {
                    rtnCode = RTN_RESPONSE_ERROR;
                }
                else
                {
                    // The payload is parsed as a decimal Int32; text that is not a number makes
                    // Convert.ToInt32 throw.
                    baud = Convert.ToInt32(rec.Substring(3));

                    if ((io.hasOfflineCmdList) && (!io.module.remote8K))
                    {
                        pos_c = -1;
                        tmpS = string.Format("COM{0}_BAUDRATE", port);
                        cmd = io.GetCmd(tmpS, ref pos_c);

                        int pos_s = 3;//第幾個字開始擷取

                        string descr = rec.Substring(pos_s);
                        // "24Bp" is a fixed literal with no port number in it, so each port's
                        // entry is told apart only by the name passed to UpdateCmd and GetCmd. The
                        // layout matches what the offline branch slices at index 4.
                        cmd = "24Bp" + descr + "21F";
                        io.UpdateCmd(ref pos_c, tmpS, cmd);
                        // The description stored with the entry is the baud rate as plain decimal
                        // text.
                        io.UpdateDescr(ref io, tmpS, baud.ToString());
                    }
                }
            }

            return rtnCode;
        }

        /// <summary>
        /// Sets one port's baud rate. The same port mapping as GetCOMBaud applies, and the rate is
        /// appended in decimal after the channel digit: netAddress 1, port 3 and 9600 give
        /// "$02B19600".
        /// </summary>
        public static short SetCOMBaud(CIO io, ref CmdDebug p, int port, int baud)
        {
            short recLen = 0; //Checksum 不開啟
            short resTime = 0;
            short rtnCode = RTN_CMD_TRANSMISSION_OK;
            short channel = 0;
            int addr = 0;
            string rec = string.Empty;
            string cmdStr = string.Empty;

            p.cmdType = CF_I_SET;
            p.cmdName = "COM" + port.ToString() + "_BAUDRATE";

            if (port == 2)
            {
                channel = 0;
                addr = io.netAddress;
            }
            else
            {
                if (port == 1)
                    addr = io.netAddress;
                else
                    addr = port - 2 + io.netAddress;

                channel = 1;
            }

            cmdStr = string.Format("${0:X2}B{1}{2}", addr, channel, baud);

            p.cmd = cmdStr;

            // special case for 7520
            if ((io.hasOfflineCmdList) && (!io.module.remote8K))
            {
                int pos_s = -1; //文字轉名稱的位置
                string cm = string.Empty;
                // cm keeps the letter, channel and value, e.g. "B19600", which SetCmd receives
                // together with the entry name COMn_BAUDRATE.
                cm = cmdStr.Substring(3);
                string name = string.Format("COM{0}_BAUDRATE", port);
                string addrHex = string.Format("{0:X2}", Convert.ToByte(cmdStr[0]));

                // 先透過cmdStr反查名稱
                io.SetCmd(ref pos_s, addrHex, name, cm, ref rec);

                if (pos_s >= 0)
                    rtnCode = RTN_CMD_TRANSMISSION_OK;
                else
                    rtnCode = RTN_SETTING_ERROR;

            }

            if (!io.isOffline)
            {
                rtnCode = io.doDCONCmd(p, ref recLen, p.cmd, ref rec, ref resTime);
            }

            if (rtnCode == RTN_CMD_TRANSMISSION_OK)
            {
                p.responseTime = resTime;
                p.rec = rec;

                if (rec.Substring(0, 1) != "!")
                {
                    rtnCode = RTN_RESPONSE_ERROR;
                }
            }

            return rtnCode;
        }

        public static short GetCOMDataBit(CIO io, ref CmdDebug p, int port,
                                          ref byte databit)
        {
            short recLen = 0; //Checksum 不開啟
            short resTime = 0;
            short rtnCode = RTN_CMD_TRANSMISSION_OK;
            short channel = 0;
            int addr = 0, pos_c = -1;
            string rec = string.Empty;
            string cmdStr = string.Empty;
            string cmd = string.Empty;
            string tmpS = string.Empty;

            p.cmdType = CF_I_GET;
            p.cmdName = "COM" + port.ToString() + "_DATABIT";

            if (port == 2)
            {
                channel = 0;
                addr = io.netAddress;
            }
            else
            {
                if (port == 1)
                    addr = io.netAddress;
                else
                    addr = port - 2 + io.netAddress;

                channel = 1;
            }

            // For example, netAddress 1 and port 1 give channel 1 at address 1, so the query is
            // "$01D1".
            cmdStr = string.Format("${0:X2}D{1}", addr, channel);

            p.cmd = cmdStr;

            // special case for 7520
            pos_c = -1;
            if ((io.hasOfflineCmdList) && (!io.module.remote8K))
            {
                tmpS = string.Format("COM{0}_DATABIT", port);
                cmd = io.GetCmd(tmpS, ref pos_c);     //從第一行開始搜尋名稱為COMn_DATABIT的命令

                if ((cmd == String.Empty) || (pos_c < 0))
                {
                    rtnCode = RTN_SETTING_ERROR;
                }
                else
                {
                    string addrHex = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();

                    // Data-bit entries also have a four-character prefix, so the same slicing as
                    // in GetCOMBaud applies.
                    int pos_s = 4;//第幾個字開始擷取

                    int pos_e = cmd.Length - pos_s - "21F".Length; //要擷取的長度 = command長度 - 擷取開始位置 - "21F" 長度
                    string descr = cmd.Substring(pos_s, pos_e);
                    rec = string.Format("{0}{1:X2}{2}", addrHex, io.netAddress, descr);
                    rtnCode = RTN_CMD_TRANSMISSION_OK;
                }
            }

            if (!io.isOffline)
            {
                // cmdStr and p.cmd hold the same text here, so passing either sends the same
                // command.
                rtnCode = io.doDCONCmd(p, ref recLen, cmdStr, ref rec, ref resTime);
            }

            if (rtnCode == RTN_CMD_TRANSMISSION_OK)
            {
                p.responseTime = resTime;
                p.rec = rec;

                if (rec.Substring(0, 1) != "!")
                {
                    rtnCode = RTN_RESPONSE_ERROR;
                }
                else
                {
                    // The payload is parsed as a decimal byte; non-numeric text or a value above
                    // 255 throws.
                    databit = Convert.ToByte(rec.Substring(3));

                    if ((io.hasOfflineCmdList) && (!io.module.remote8K))
                    {
                        pos_c = -1;
                        tmpS = string.Format("COM{0}_DATABIT", port);
                        cmd = io.GetCmd(tmpS, ref pos_c);

                        int pos_s = 3;//第幾個字開始擷取

                        string descr = rec.Substring(pos_s);
                        // The rebuilt entry keeps the four-character layout that the offline
                        // branch slices from index 4.
                        cmd = "24Dp" + descr + "21F";
                        io.UpdateCmd(ref pos_c, tmpS, cmd);
                        io.UpdateDescr(ref io, tmpS, databit.ToString());
                    }
                }
            }

            return rtnCode;
        }

        /// <summary>
        /// Sets one port's data-bit count. The byte is appended in decimal after "D" and the
        /// channel digit, so port 1, netAddress 1 and databit 8 give "$01D18".
        /// </summary>
        public static short SetCOMDataBit(CIO io, ref CmdDebug p, int port, byte databit)
        {
            short recLen = 0; //Checksum 不開啟
            short resTime = 0;
            short rtnCode = RTN_CMD_TRANSMISSION_OK;
            short channel = 0;
            int addr = 0;
            string rec = string.Empty;
            string cmdStr = string.Empty;

            p.cmdType = CF_I_SET;
            p.cmdName = "COM" + port.ToString() + "_DATABIT";

            if (port == 2)
            {
                channel = 0;
                addr = io.netAddress;
            }
            else
            {
                if (port == 1)
                    addr = io.netAddress;
                else
                    addr = port - 2 + io.netAddress;

                channel = 1;
            }

            cmdStr = string.Format("${0:X2}D{1}{2}", addr, channel, databit);

            p.cmd = cmdStr;

            // special case for 7520
            if ((io.hasOfflineCmdList) && (!io.module.remote8K))
            {
                int pos_s = -1; //文字轉名稱的位置
                string cm = string.Empty;
                // cm is the text after the address, e.g. "D18", which SetCmd receives together
                // with the entry name COMn_DATABIT.
                cm = cmdStr.Substring(3);
                string name = string.Format("COM{0}_DATABIT", port);
                string addrHex = string.Format("{0:X2}", Convert.ToByte(cmdStr[0]));

                // 先透過cmdStr反查名稱
                io.SetCmd(ref pos_s, addrHex, name, cm, ref rec);

                if (pos_s >= 0)
                    rtnCode = RTN_CMD_TRANSMISSION_OK;
                else
                    rtnCode = RTN_SETTING_ERROR;

            }

            if (!io.isOffline)
            {
                rtnCode = io.doDCONCmd(p, ref recLen, p.cmd, ref rec, ref resTime);
            }

            if (rtnCode == RTN_CMD_TRANSMISSION_OK)
            {
                p.responseTime = resTime;
                p.rec = rec;

                if (rec.Substring(0, 1) != "!")
                {
                    rtnCode = RTN_RESPONSE_ERROR;
                }
            }

            return rtnCode;
        }

        public static short GetCOMParity(CIO io, ref CmdDebug p, int port,
                                         ref byte parity)
        {
            short recLen = 0; //Checksum 不開啟
            short resTime = 0;
            short rtnCode = RTN_CMD_TRANSMISSION_OK;
            short channel = 0;
            int addr = 0;
            int pos_c = -1;
            string rec = string.Empty;
            string cmdStr = string.Empty;
            string cmd = string.Empty;
            string tmpS = string.Empty;

            p.cmdType = CF_I_GET;
            p.cmdName = "COM" + port.ToString() + "_PARITY";

            if (port == 2)
            {
                channel = 0;
                addr = io.netAddress;
            }
            else
            {
                if (port == 1)
                    addr = io.netAddress;
                else
                    addr = port - 2 + io.netAddress;

                channel = 1;
            }

            // For example, netAddress 2 and port 2 give channel 0 at address 2, so the query is
            // "$02P0".
            cmdStr = string.Format("${0:X2}P{1}", addr, channel);

            p.cmd = cmdStr;

            // special case
            pos_c = -1;
            if ((io.hasOfflineCmdList) && (!io.module.remote8K))
            {
                tmpS = string.Format("COM{0}_PARITY", port);

                cmd = io.GetCmd(tmpS, ref pos_c);     //從第一行開始搜尋名稱為COMn_PARITY的命令

                if ((cmd == String.Empty) || (pos_c < 0))
                {
                    rtnCode = RTN_SETTING_ERROR;
                }
                else
                {
                    string addrHex = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();

                    int pos_s = 4;//第幾個字開始擷取

                    int pos_e = cmd.Length - pos_s - "21F".Length; //要擷取的長度 = command長度 - 擷取開始位置 - "21F" 長度
                    string descr = cmd.Substring(pos_s, pos_e);
                    rec = string.Format("{0}{1:X2}{2}", addrHex, io.netAddress, descr);
                    rtnCode = RTN_CMD_TRANSMISSION_OK;
                }
            }

            if (!io.isOffline)
            {
                rtnCode = io.doDCONCmd(p, ref recLen, p.cmd, ref rec, ref resTime);
            }

            if (rtnCode == RTN_CMD_TRANSMISSION_OK)
            {
                p.responseTime = resTime;
                p.rec = rec;

                if (rec.Substring(0, 1) != "!")
                {
                    rtnCode = RTN_RESPONSE_ERROR;
                }
                else
                {
                    // The parity value stays the numeric code from the reply, parsed as a decimal
                    // byte; the stored description below is that same number as text.
                    parity = Convert.ToByte(rec.Substring(3));

                    if ((io.hasOfflineCmdList) && (!io.module.remote8K))
                    {
                        pos_c = -1;
                        tmpS = string.Format("COM{0}_PARITY", port);
                        cmd = io.GetCmd(tmpS, ref pos_c);

                        int pos_s = 3;//第幾個字開始擷取

                        string descr = rec.Substring(pos_s);
                        // The rebuilt entry keeps the four-character prefix, so a later offline
                        // read slices the same payload back out from index 4.
                        cmd = "24Pp" + descr + "21F";
                        io.UpdateCmd(ref pos_c, tmpS, cmd);
                        io.UpdateDescr(ref io, tmpS, parity.ToString());
                    }
                }
            }

            return rtnCode;
        }

        /// <summary>
        /// Sets one port's parity code. The byte is appended in decimal after "P" and the channel
        /// digit, e.g. port 2, netAddress 1 and parity 0 give "$01P00".
        /// </summary>
        public static short SetCOMParity(CIO io, ref CmdDebug p, int port,
                                         byte parity)
        {
            short recLen = 0; //Checksum 不開啟
            short resTime = 0;
            short rtnCode = RTN_CMD_TRANSMISSION_OK;
            short channel = 0;
            int addr = 0;
            string rec = string.Empty;
            string cmdStr = string.Empty;

            p.cmdType = CF_I_SET;
            p.cmdName = "COM" + port.ToString() + "_PARITY";

            if (port == 2)
            {
                channel = 0;
                addr = io.netAddress;
            }
            else
            {
                if (port == 1)
                    addr = io.netAddress;
                else
                    addr = port - 2 + io.netAddress;

                channel = 1;
            }

            cmdStr = string.Format("${0:X2}P{1}{2}", addr, channel, parity);

            p.cmd = cmdStr;

            // special case for 7520
            if ((io.hasOfflineCmdList) && (!io.module.remote8K))
            {
                int pos_s = -1; //文字轉名稱的位置
                string cm = string.Empty;
                // cm is the letter, channel and value that SetCmd receives together with the entry
                // name COMn_PARITY.
                cm = cmdStr.Substring(3);
                string name = string.Format("COM{0}_PARITY", port);
                string addrHex = string.Format("{0:X2}", Convert.ToByte(cmdStr[0]));

                // 先透過cmdStr反查名稱
                io.SetCmd(ref pos_s, addrHex, name, cm, ref rec);

                if (pos_s >= 0)
                    rtnCode = RTN_CMD_TRANSMISSION_OK;
                else
                    rtnCode = RTN_SETTING_ERROR;
            }

            if (!io.isOffline)
            {
                rtnCode = io.doDCONCmd(p, ref recLen, p.cmd, ref rec, ref resTime);
            }

            if (rtnCode == RTN_CMD_TRANSMISSION_OK)
            {
                p.responseTime = resTime;
                p.rec = rec;

                if (rec.Substring(0, 1) != "!")
                {
                    rtnCode = RTN_RESPONSE_ERROR;
                }
            }

            return rtnCode;
        }

        public static short GetCOMStopBit(CIO io, ref CmdDebug p, int port,
                                          ref byte stopbit)
        {

            short recLen = 0; //Checksum 不開啟
            short resTime = 0;
            short rtnCode = RTN_CMD_TRANSMISSION_OK;
            short channel = 0;
            int addr = 0;
            int pos_c = -1;
            string rec = string.Empty;
            string cmdStr = string.Empty;
            string cmd = string.Empty;
            string tmpS = string.Empty;

            p.cmdType = CF_I_GET;
            p.cmdName = "COM" + port.ToString() + "_STOPBIT";

            if (port == 2)
            {
                channel = 0;
                addr = io.netAddress;
            }
            else
            {
                if (port == 1)
                    addr = io.netAddress;
                else
                    addr = port - 2 + io.netAddress;

                channel = 1;
            }

            // For example, netAddress 1 and port 3 give channel 1 at address 2, so the query is
            // "$02O1".
            cmdStr = string.Format("${0:X2}O{1}", addr, channel);

            p.cmd = cmdStr;

            // special case
            pos_c = -1;
            if ((io.hasOfflineCmdList) && (!io.module.remote8K))
            {
                tmpS = string.Format("COM{0}_STOPBIT", port);
                cmd = io.GetCmd(tmpS, ref pos_c);     //從第一行開始搜尋名稱為COMn_STOPBIT的命令

                if ((cmd == String.Empty) || (pos_c < 0))
                {
                    rtnCode = RTN_SETTING_ERROR;
                }
                else
                {
                    string addrHex = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();

                    int pos_s = 4;//第幾個字開始擷取

                    int pos_e = cmd.Length - pos_s - "21F".Length; //要擷取的長度 = command長度 - 擷取開始位置 - "21F" 長度
                    string descr = cmd.Substring(pos_s, pos_e);
                    rec = string.Format("{0}{1:X2}{2}", addrHex, io.netAddress, descr);
                    rtnCode = RTN_CMD_TRANSMISSION_OK;
                }
            }

            if (!io.isOffline)
            {
                rtnCode = io.doDCONCmd(p, ref recLen, p.cmd, ref rec, ref resTime);
            }

            if (rtnCode == RTN_CMD_TRANSMISSION_OK)
            {
                p.responseTime = resTime;
                p.rec = rec;

                if (rec.Substring(0, 1) != "!")
                {
                    rtnCode = RTN_RESPONSE_ERROR;
                }
                else
                {
                    // The payload is parsed as a decimal byte; non-numeric text or a value above
                    // 255 throws.
                    stopbit = Convert.ToByte(rec.Substring(3));

                    if ((io.hasOfflineCmdList) && (!io.module.remote8K))
                    {
                        pos_c = -1;
                        tmpS = string.Format("COM{0}_STOPBIT", port);
                        cmd = io.GetCmd(tmpS, ref pos_c);

                        int pos_s = 3;//第幾個字開始擷取

                        string descr = rec.Substring(pos_s);
                        // The rebuilt entry keeps the four-character layout that the offline
                        // branch slices from index 4.
                        cmd = "24Op" + descr + "21F";
                        io.UpdateCmd(ref pos_c, tmpS, cmd);
                        io.UpdateDescr(ref io, tmpS, stopbit.ToString());
                    }
                }
            }

            return rtnCode;
        }

        /// <summary>
        /// Sets one port's stop-bit count; the byte is appended in decimal after "O" and the
        /// channel digit, so port 1, netAddress 1 and stopbit 1 give "$01O11".
        /// </summary>
        public static short SetCOMStopBit(CIO io, ref CmdDebug p, int port,
                                          byte stopbit)
        {
            short recLen = 0; //Checksum 不開啟
            short resTime = 0;
            short rtnCode = RTN_CMD_TRANSMISSION_OK;
            short channel = 0;
            int addr = 0;
            string rec = string.Empty;
            string cmdStr = string.Empty;

            p.cmdType = CF_I_SET;
            p.cmdName = "COM" + port.ToString() + "_STOPBIT";

            if (port == 2)
            {
                channel = 0;
                addr = io.netAddress;
            }
            else
            {
                if (port == 1)
                    addr = io.netAddress;
                else
                    addr = port - 2 + io.netAddress;

                channel = 1;
            }

            cmdStr = string.Format("${0:X2}O{1}{2}", addr, channel, stopbit);

            p.cmd = cmdStr;

            // special case for 7520
            if ((io.hasOfflineCmdList) && (!io.module.remote8K))
            {
                int pos_s = -1; //文字轉名稱的位置
                string cm = string.Empty;
                // cm is the letter, channel and value that SetCmd receives together with the entry
                // name COMn_STOPBIT.
                cm = cmdStr.Substring(3);
                string name = string.Format("COM{0}_STOPBIT", port);
                string addrHex = string.Format("{0:X2}", Convert.ToByte(cmdStr[0]));

                // 先透過cmdStr反查名稱
                io.SetCmd(ref pos_s, addrHex, name, cm, ref rec);

                if (pos_s >= 0)
                    rtnCode = RTN_CMD_TRANSMISSION_OK;
                else
                    rtnCode = RTN_SETTING_ERROR;

            }

            if (!io.isOffline)
            {
                rtnCode = io.doDCONCmd(p, ref recLen, p.cmd, ref rec, ref resTime);
            }

            if (rtnCode == RTN_CMD_TRANSMISSION_OK)
            {
                p.responseTime = resTime;
                p.rec = rec;

                if (rec.Substring(0, 1) != "!")
                {
                    rtnCode = RTN_RESPONSE_ERROR;
                }
            }

            return rtnCode;
        }

        /// <summary>
        /// Reads one port's transmit mode with letter "T" plus the channel digit. On an accepted
        /// reply it stores the mode number in endc and, when the list is in use, the matching text
        /// from the local table as the entry description.
        /// </summary>
        public static short GetCOMEndChar(CIO io, ref CmdDebug p, int port,
                                          ref byte endc)
        {
            short recLen = 0; //Checksum 不開啟
            short resTime = 0;
            short rtnCode = RTN_CMD_TRANSMISSION_OK;
            short channel = 0;
            int addr = 0;
            int pos_c = -1;
            string rec = string.Empty;
            string cmdStr = string.Empty;
            string cmd = string.Empty;
            string tmpS = string.Empty;
            // Indexed by the mode number from the reply; the order matches the TM_ constants, so
            // index 5 is the Modbus ASCII text and 6 the Modbus RTU text.
            string[] transmit = { "Delimiter + data + 0x0D (CR)",
                                  "Delimiter + data + 0x0D+0x0A (CR+LF)",
                                  "Delimiter + data + 0x0A (LF)",
                                  "Delimiter + data + 0x0A+0x0D (LF+CR)",
                                  "Delimiter + data + No end character", 
                                  "Modbus ASCII", 
                                  "Modbus RTU"};

            p.cmdType = CF_I_GET;
            p.cmdName = "COM" + port.ToString() + "_TRANSMIT_MODE";

            if (port == 2)
            {
                channel = 0;
                addr = io.netAddress;
            }
            else
            {
                if (port == 1)
                    addr = io.netAddress;
                else
                    addr = port - 2 + io.netAddress;

                channel = 1;
            }

            // For example, netAddress 1 and port 2 give channel 0 at address 1, so the query is
            // "$01T0".
            cmdStr = string.Format("${0:X2}T{1}", addr, channel);

            p.cmd = cmdStr;

            // special case
            pos_c = -1;
            if ((io.hasOfflineCmdList) && (!io.module.remote8K))
            {
                tmpS = string.Format("COM{0}_TRANSMIT_MODE", port);
                cmd = io.GetCmd(tmpS, ref pos_c);     //從第一行開始搜尋名稱為COMn_TRANSMIT_MODE...的命令

                if ((cmd == String.Empty) || (pos_c < 0))
                {
                    rtnCode = RTN_SETTING_ERROR;
                }
                else
                {
                    string addrHex = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();

                    int pos_s = 4;//第幾個字開始擷取

                    int pos_e = cmd.Length - pos_s - "21F".Length; //要擷取的長度 = command長度 - 擷取開始位置 - "21F" 長度
                    string descr = cmd.Substring(pos_s, pos_e);
                    rec = string.Format("{0}{1:X2}{2}", addrHex, io.netAddress, descr);
                    rtnCode = RTN_CMD_TRANSMISSION_OK;
                }
            }

            if (!io.isOffline)
            {
                rtnCode = io.doDCONCmd(p, ref recLen, p.cmd, ref rec, ref resTime);
            }

            if (rtnCode == RTN_CMD_TRANSMISSION_OK)
            {
                p.responseTime = resTime;
                p.rec = rec;

                if (rec.Substring(0, 1) != "!")
                {
                    rtnCode = RTN_RESPONSE_ERROR;
                }
                else
                {
                    // The mode is parsed as a decimal byte; it is used below as an index into the
                    // seven-entry table.
                    endc = Convert.ToByte(rec.Substring(3));

                    if ((io.hasOfflineCmdList) && (!io.module.remote8K))
                    {
                        pos_c = -1;
                        tmpS = string.Format("COM{0}_TRANSMIT_MODE", port);
                        cmd = io.GetCmd(tmpS, ref pos_c);

                        int pos_s = 3;//第幾個字開始擷取

                        string descr = rec.Substring(pos_s);
                        cmd = "24Tp" + descr + "21F";
                        io.UpdateCmd(ref pos_c, tmpS, cmd);
                        // A mode number of 7 or more is outside the table and throws here, after
                        // endc and p have already been set.
                        io.UpdateDescr(ref io, tmpS, transmit[endc]);
                    }
                }
            }

            return rtnCode;
        }

        /// <summary>
        /// Sets one port's transmit mode. endc is appended in decimal after "T" and the channel
        /// digit, so port 1, netAddress 1 and mode 5 give "$01T15".
        /// </summary>
        public static short SetCOMEndChar(CIO io, ref CmdDebug p, int port,
                                          byte endc)
        {
            short recLen = 0; //Checksum 不開啟
            short resTime = 0;
            short rtnCode = RTN_CMD_TRANSMISSION_OK;
            short channel = 0;
            int addr = 0;
            string rec = string.Empty;
            string cmdStr = string.Empty;

            p.cmdType = CF_I_SET;
            p.cmdName = "COM" + port.ToString() + "_TRANSMIT_MODE";

            if (port == 2)
            {
                channel = 0;
                addr = io.netAddress;
            }
            else
            {
                if (port == 1)
                    addr = io.netAddress;
                else
                    addr = port - 2 + io.netAddress;

                channel = 1;
            }

            cmdStr = string.Format("${0:X2}T{1}{2}", addr, channel, endc);

            p.cmd = cmdStr;

            // special case for 7520
            if ((io.hasOfflineCmdList) && (!io.module.remote8K))
            {
                int pos_s = -1; //文字轉名稱的位置
                string cm = string.Empty;
                // cm is the letter, channel and value that SetCmd receives together with the entry
                // name COMn_TRANSMIT_MODE.
                cm = cmdStr.Substring(3);
                string name = string.Format("COM{0}_TRANSMIT_MODE", port);
                string addrHex = string.Format("{0:X2}", Convert.ToByte(cmdStr[0]));

                // 先透過cmdStr反查名稱
                io.SetCmd(ref pos_s, addrHex, name, cm, ref rec);

                if (pos_s >= 0)
                    rtnCode = RTN_CMD_TRANSMISSION_OK;
                else
                    rtnCode = RTN_SETTING_ERROR;

            }


            if (!io.isOffline)
            {
                rtnCode = io.doDCONCmd(p, ref recLen, p.cmd, ref rec, ref resTime);
            }

            if (rtnCode == RTN_CMD_TRANSMISSION_OK)
            {
                p.responseTime = resTime;
                p.rec = rec;

                if (rec.Substring(0, 1) != "!")
                {
                    rtnCode = RTN_RESPONSE_ERROR;
                }
            }
            return rtnCode;
        }

        /// <summary>
        /// Reads a port's alias text with letter "7" and no channel digit. The reply payload from
        /// index 3 is returned as is, with no parsing.
        /// </summary>
        public static short GetCOMID(CIO io, ref CmdDebug p, int port, ref string id)
        {
            short recLen = 0; //Checksum 不開啟
            short resTime = 0;
            short rtnCode = RTN_CMD_TRANSMISSION_OK;
            short channel = 0;
            int addr = 0;
            int pos_c = -1;
            string rec = string.Empty;
            string cmdStr = string.Empty;
            string cmd = string.Empty;
            string tmpS = string.Empty;

            p.cmdType = CF_I_GET;
            p.cmdName = "COM" + port.ToString() + "_ALIAS";

            // This mapping differs from the baud/parity methods: port 1 and port 2 both use the
            // module address, and port n uses netAddress + n - 2, so port 5 at netAddress 1 gives
            // "$047".
            if (port == 1)
            {
                addr = io.netAddress;
            }
            else
            {
                addr = port - 2 + io.netAddress;
            }

            cmdStr = string.Format("${0:X2}7", addr);

            p.cmd = cmdStr;

            // special case
            pos_c = -1;
            if ((io.hasOfflineCmdList) && (!io.module.remote8K))
            {
                tmpS = string.Format("COM{0}_ALIAS", port);
                cmd = io.GetCmd(tmpS, ref pos_c);     //從第一行開始搜尋名稱為COMn_ALIAS...的命令

                if ((cmd == String.Empty) || (pos_c < 0))
                {
                    rtnCode = RTN_SETTING_ERROR;
                }
                else
                {
                    string addrHex = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();

                    // Alias entries have a three-character prefix, so the payload starts at index
                    // 3 and may be any length, ending three characters before the end.
                    int pos_s = 3;//第幾個字開始擷取

                    int pos_e = cmd.Length - pos_s - "21F".Length; //要擷取的長度 = command長度 - 擷取開始位置 - "21F" 長度
                    string descr = cmd.Substring(pos_s, pos_e);
                    rec = string.Format("{0}{1:X2}{2}", addrHex, io.netAddress, descr);
                    rtnCode = RTN_CMD_TRANSMISSION_OK;
                }
            }

            if (!io.isOffline)
            {
                rtnCode = io.doDCONCmd(p, ref recLen, cmdStr, ref rec, ref resTime);
            }


            if (rtnCode == RTN_CMD_TRANSMISSION_OK)
            {
                p.responseTime = resTime;
                p.rec = rec;

                if (rec.Substring(0, 1) != "!")
                {
                    rtnCode = RTN_RESPONSE_ERROR;
                }
                else
                {
                    // The alias is whatever text follows the three-character header, so an empty
                    // payload gives an empty id rather than an error.
                    id = rec.Substring(3);

                    if ((io.hasOfflineCmdList) && (!io.module.remote8K))
                    {
                        pos_c = -1;
                        tmpS = string.Format("COM{0}_ALIAS", port);
                        cmd = io.GetCmd(tmpS, ref pos_c);

                        int pos_s = 3;//第幾個字開始擷取

                        string descr = rec.Substring(pos_s);
                        // The stored prefix "246" carries the set letter "6", not the query letter
                        // "7"; the offline branch relies only on its length of three.
                        cmd = "246" + descr + "21F";
                        io.UpdateCmd(ref pos_c, tmpS, cmd);
                        io.UpdateDescr(ref io, tmpS, id);
                    }
                }
            }

            return rtnCode;
        }

        /// <summary>
        /// Sets a port's alias. id is appended unchanged after "6" with no length check or
        /// escaping, so port 1, netAddress 1 and "ABC" give "$016ABC". The port mapping is the same
        /// as GetCOMID.
        /// </summary>
        public static short SetCOMID(CIO io, ref CmdDebug p, int port, string id)
        {
            short recLen = 0; //Checksum 不開啟
            short resTime = 0;
            short rtnCode = RTN_CMD_TRANSMISSION_OK;
            int addr = 0;
            string rec = string.Empty;
            string cmdStr = string.Empty;

            p.cmdType = CF_I_SET;
            p.cmdName = "COM" + port.ToString() + "_ALIAS";

            if (port == 1)
            {
                addr = io.netAddress;
            }
            else
            {
                addr = port - 2 + io.netAddress;
            }

            cmdStr = string.Format("${0:X2}6{1}", addr, id);

            p.cmd = cmdStr;

            // special case for 7520
            if ((io.hasOfflineCmdList) && (!io.module.remote8K))
            {
                int pos_s = -1; //文字轉名稱的位置
                string cm = string.Empty;
                // cm is "6" plus the alias text, which SetCmd receives together with the entry
                // name COMn_ALIAS.
                cm = cmdStr.Substring(3);
                string name = string.Format("COM{0}_ALIAS", port);
                string addrHex = string.Format("{0:X2}", Convert.ToByte(cmdStr[0]));

                // 先透過cmdStr反查名稱
                io.SetCmd(ref pos_s, addrHex, name, cm, ref rec);

                if (pos_s >= 0)
                    rtnCode = RTN_CMD_TRANSMISSION_OK;
                else
                    rtnCode = RTN_SETTING_ERROR;
            }


            if (!io.isOffline)
            {
                rtnCode = io.doDCONCmd(p, ref recLen, p.cmd, ref rec, ref resTime);
            }

            if (rtnCode == RTN_CMD_TRANSMISSION_OK)
            {
                p.responseTime = resTime;
                p.rec = rec;

                if (rec.Substring(0, 1) != "!")
                {
                    rtnCode = RTN_RESPONSE_ERROR;
                }
            }

            return rtnCode;
        }


        /// <summary>
        /// Reads a port's delimiter text with "D" and no channel digit, using the GetCOMID port
        /// mapping. The payload from index 3 is returned unchanged in head.
        /// </summary>
        public static short GetCOMDelimiter(CIO io, ref CmdDebug p, int port,
                                            ref string head)
        {
            short recLen = 0; //Checksum 不開啟
            short resTime = 0;
            short rtnCode = RTN_CMD_TRANSMISSION_OK;
            short channel = 0;
            int addr = 0;
            int pos_c = -1;
            string rec = string.Empty;
            string cmdStr = string.Empty;
            string cmd = string.Empty;
            string tmpS = string.Empty;

            p.cmdType = CF_I_GET;
            p.cmdName = "COM" + port.ToString() + "_DELIMITER";

            if (port == 1)
            {
                addr = io.netAddress;
            }
            else
            {
                addr = port - 2 + io.netAddress;
            }

            // Without a channel digit this query is "$01D" for port 1 at netAddress 1, whereas
            // GetCOMDataBit adds the channel, e.g. "$01D1".
            cmdStr = string.Format("${0:X2}D", addr);

            p.cmd = cmdStr;

            // special case
            pos_c = -1;
            if ((io.hasOfflineCmdList) && (!io.module.remote8K))
            {
                tmpS = string.Format("COM{0}_DELIMITER", port);
                cmd = io.GetCmd(tmpS, ref pos_c);     //從第一行開始搜尋名稱為COMn_DELIMITER的命令

                if ((cmd == String.Empty) || (pos_c < 0))
                {
                    rtnCode = RTN_SETTING_ERROR;
                }
                else
                {
                    string addrHex = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();

                    // Delimiter entries have a three-character prefix, so the payload starts at
                    // index 3.
                    int pos_s = 3;//第幾個字開始擷取

                    int pos_e = cmd.Length - pos_s - "21F".Length; //要擷取的長度 = command長度 - 擷取開始位置 - "21F" 長度
                    string descr = cmd.Substring(pos_s, pos_e);
                    rec = string.Format("{0}{1:X2}{2}", addrHex, io.netAddress, descr);
                    rtnCode = RTN_CMD_TRANSMISSION_OK;
                }
            }

            if (!io.isOffline)
            {
                rtnCode = io.doDCONCmd(p, ref recLen, p.cmd, ref rec, ref resTime);
            }

            if (rtnCode == RTN_CMD_TRANSMISSION_OK)
            {
                p.responseTime = resTime;
                p.rec = rec;

                if (rec.Substring(0, 1) != "!")
                {
                    rtnCode = RTN_RESPONSE_ERROR;
                }
                else
                {
                    // head receives the raw payload text; an empty payload gives an empty string.
                    head = rec.Substring(3);

                    if ((io.hasOfflineCmdList) && (!io.module.remote8K))
                    {
                        pos_c = -1;
                        tmpS = string.Format("COM{0}_DELIMITER", port);
                        cmd = io.GetCmd(tmpS, ref pos_c);

                        int pos_s = 3;//第幾個字開始擷取

                        string descr = rec.Substring(pos_s);
                        // The stored prefix "24C" uses the set letter "C"; only its
                        // three-character length matters to the offline branch above.
                        cmd = "24C" + descr + "21F";
                        io.UpdateCmd(ref pos_c, tmpS, cmd);
                        io.UpdateDescr(ref io, tmpS, head);
                    }
                }
            }

            return rtnCode;
        }

        /// <summary>
        /// Sets a port's delimiter. head is appended unchanged after "C", so port 1, netAddress 1
        /// and "#" give "$01C#". The port mapping is the same as GetCOMID.
        /// </summary>
        public static short SetCOMDelimiter(CIO io, ref CmdDebug p, int port, string head)
        {
            short recLen = 0; //Checksum 不開啟
            short resTime = 0;
            short rtnCode = RTN_CMD_TRANSMISSION_OK;
            int addr = 0;
            string rec = string.Empty;
            string cmdStr = string.Empty;

            p.cmdType = CF_I_SET;
            p.cmdName = "COM" + port.ToString() + "_DELIMITER";

            if (port == 1)
            {
                addr = io.netAddress;
            }
            else
            {
                addr = port - 2 + io.netAddress;
            }

            cmdStr = string.Format("${0:X2}C{1}", addr, head);

            p.cmd = cmdStr;

            // special case for 7520
            if ((io.hasOfflineCmdList) && (!io.module.remote8K))
            {
                int pos_s = -1; //文字轉名稱的位置
                string cm = string.Empty;
                // cm is "C" plus the delimiter text, which SetCmd receives together with the entry
                // name COMn_DELIMITER.
                cm = cmdStr.Substring(3);
                string name = string.Format("COM{0}_DELIMITER", port);
                string addrHex = string.Format("{0:X2}", Convert.ToByte(cmdStr[0]));

                // 先透過cmdStr反查名稱
                io.SetCmd(ref pos_s, addrHex, name, cm, ref rec);

                if (pos_s >= 0)
                    rtnCode = RTN_CMD_TRANSMISSION_OK;
                else
                    rtnCode = RTN_SETTING_ERROR;
            }

            if (!io.isOffline)
            {
                rtnCode = io.doDCONCmd(p, ref recLen, p.cmd, ref rec, ref resTime);
            }

            if (rtnCode == RTN_CMD_TRANSMISSION_OK)
            {
                p.responseTime = resTime;
                p.rec = rec;

                if (rec.Substring(0, 1) != "!")
                {
                    rtnCode = RTN_RESPONSE_ERROR;
                }
            }

            return rtnCode;
        }

        /// <summary>
        /// Sends caller data straight through one of seven transmit modes and returns the reply in
        /// recvData. Text modes differ only in p.endChar. Modbus modes parse data into bytes,
        /// switch io.useProtocol and io.netAddress for one exchange, then restore both.
        /// </summary>
        public static short SendByPass(CIO io, ref CmdDebug p, int port,
                                       short transmitMode, string data, ref string recvData)
        {
            short recLen = 0; //Checksum 不開啟
            short resTime = 0;
            short rtnCode = RTN_CMD_TRANSMISSION_OK;
            int addr = 0;
            string rec = string.Empty;
            string cmdStr = string.Empty;

            p.cmdType = CF_I_SEND_BY_PASS;
            p.cmdName = "COM" + port.ToString() + "_BYPASS";

            if (port == 1)
            {
                addr = io.netAddress;
            }
            else
            {
                addr = port - 2 + io.netAddress;
            }

            // The caller's data is used unchanged: no "$", address or letter is added, and the
            // address computed above does not change what is sent.
            cmdStr = data;

            p.cmd = cmdStr;

            // These buffers are sized before the mode is known; the Modbus branches replace cmdBuf
            // with the parsed bytes, and if parsing throws, nothing is sent.
            byte[] cmdBuf = new byte[128];
            byte[] recvBuf = new byte[1024];
            // Saved so both Modbus branches can put the CIO back on its own address after the
            // exchange.
            short prevAddress = io.netAddress;

            // Offline, nothing is sent and the method returns RTN_CMD_TRANSMISSION_OK with
            // recvData unchanged.
            if (!io.isOffline)
            {
                // A transmitMode outside 0..6 matches no case, so nothing is sent and the method
                // still returns success.
                switch (transmitMode)
                {
                    // In the text modes only p.endChar changes, and the device reply is written
                    // straight into recvData by doDCONCmd.
                    case TM_CR:
                        p.endChar = "CR";
                        rtnCode = io.doDCONCmd(p, ref recLen, p.cmd, ref recvData, ref resTime);
                        break;

                    case TM_CR_LF:
                        p.endChar = "CRLF";
                        rtnCode = io.doDCONCmd(p, ref recLen, p.cmd, ref recvData, ref resTime);
                        break;

                    case TM_LF:
                        p.endChar = "LF";
                        rtnCode = io.doDCONCmd(p, ref recLen, p.cmd, ref recvData, ref resTime);
                        break;

                    case TM_LF_CR:
                        p.endChar = "LFCR";
                        rtnCode = io.doDCONCmd(p, ref recLen, p.cmd, ref recvData, ref resTime);
                        break;

                    case TM_NO_END_CHAR:
                        // An empty end-character string is the only difference in the
                        // no-terminator mode.
                        p.endChar = "";
                        rtnCode = io.doDCONCmd(p, ref recLen, p.cmd, ref recvData, ref resTime);
                        break;

                    case TM_MODBUS_ASCII:
                        try
                        {
                            string str = string.Empty;
                            // The protocol is switched before parsing, which is why the catch
                            // block has to put it back to DCON.
                            io.useProtocol = PROTO_MODBUS_ASCII;
                            str = string.Empty;
                            // Skips the first character of data and regroups the rest into
                            // two-character pairs, each followed by a space: "X010300" becomes "01
                            // 03 00 ". An odd trailing character is dropped because Length / 2
                            // truncates.
                            string tmpS = data.Substring(1);
                            for (int i = 0; i < tmpS.Length / 2; i++)
                                str = str + tmpS.Substring(i * 2, 2) + " ";

                            // cmdBuf is replaced by the parsed bytes, and its length is what
                            // doModbusCmd is told to send.
                            cmdBuf = Modbus.ModbusStrToByte(str);
                            p.cmd = data;
                        }
                        catch (Exception e)
                        {
                            // The exception text is reported through EventCenter; the break inside
                            // the catch leaves the switch, so the send below is skipped.
                            EventCenter.Raise("Command String Format Error", e.Message);
                            io.useProtocol = PROTO_DCON;
                            rtnCode = RTN_SETTING_ERROR;
                            break;
                        }

                        // This sets io.netAddress to the first byte of the Modbus frame for the
                        // exchange and restores it afterwards, so later DCON commands built from
                        // io.netAddress use the module address.
                        io.netAddress = cmdBuf[0];
                        // The frame length is narrowed to short for doModbusCmd; recvBuf and
                        // recLen stay local and are not handed back to the caller.
                        rtnCode = io.doModbusCmd(p, Convert.ToInt16(cmdBuf.Length), cmdBuf, ref recLen,
                                                 recvBuf, ref resTime);
                        io.netAddress = prevAddress;
                        // The reply text is taken from p.rec, not from recvBuf.
                        recvData = p.rec;
                        // Putting DCON back here keeps later Get/Set calls on this CIO on the text
                        // protocol.
                        io.useProtocol = PROTO_DCON;
                        break;

                    case TM_MODBUS_RTU:
                        try
                        {
                            string str = string.Empty;
                            io.useProtocol = PROTO_MODBUS_RTU;
                            // Unlike the ASCII branch, the RTU branch passes data to the parser
                            // whole, with no first-character skip and no regrouping into pairs.
                            str = data;
                            cmdBuf = Modbus.ModbusStrToByte(str);
                            p.cmd = data;
                        }
                        catch (Exception e)
                        {
                            EventCenter.Raise("Command String Format Error", e.Message);
                            io.useProtocol = PROTO_DCON;
                            rtnCode = RTN_SETTING_ERROR;
                            break;
                        }

                        // This uses the same temporary address change and restore as the ASCII
                        // branch.
                        io.netAddress = cmdBuf[0];
                        rtnCode = io.doModbusCmd(p, Convert.ToInt16(cmdBuf.Length), cmdBuf, ref recLen,
                                                 recvBuf, ref resTime);
                        io.netAddress = prevAddress;
                        recvData = p.rec;
                        io.useProtocol = PROTO_DCON;
                        break;
                }

            }

            // rtnCode is the transport result for the mode used, RTN_SETTING_ERROR after a parse
            // failure, or the initial success value when nothing was sent.
            return rtnCode;
        }

    }
}
