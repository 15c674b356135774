/*
 * Reads and writes PWM module settings: output and DI status, power-on value, safe value, output
 * inversion, DI channel enable, DI connection and power-on delay. For each call it either builds a
 * DCON command string, when io.useProtocol is below 1, or uses Modbus coil and register access.
 * DCON paths record the command, reply and response time in the caller's CmdDebug p, and every
 * method returns a short code that is 0 on success. When io.hasOfflineCmdList is set and the
 * module is not remote8K, most setters store their command through io.SetCmd. The getters of
 * stored settings rebuild a reply from io.GetCmd, so offline and live answers go through the same
 * parsing, and they write a live reply back with io.UpdateCmd. In their Modbus paths, several
 * getters pass the value they read to the matching setter until io.hasFinishFirstUpdate is set.
 */
using System;

namespace LANNOTRA
{
    public static partial class DIOProtocol
    {
        /// <summary>
        /// Fills pwmBitArr from one status read, and diBitArr too for the 7088-family IDs, using a
        /// DCON "DI" query or Modbus coil reads. EchoCounter and ToutMs are filled through ref by
        /// the transport calls, and ToutMs becomes p.responseTime.
        /// </summary>
        public static short GetPWMDIOStatus(CIO io, ref CmdDebug p, Byte[] pwmBitArr, Byte[] diBitArr)
        {
            short EchoCounter = 0;
            Int16 ToutMs = 0;
            short err_code = 0;

            uint dio;

            p.cmdType = -1;
            p.cmdName = "PWM_DIO_STATUS";

            // Any useProtocol value below 1 takes the DCON string path; every other value takes
            // the Modbus path.
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;

                // A DCON_7PWM module is addressed by network address alone, so netAddress 0x01
                // gives "@01DI". Any other module type adds the slot, giving "@01S2DI" for
                // slotLocate 2.
                if (io.module.moduleType == (int)DIODef.MODULE_TYPE.DCON_7PWM)
                {
                    cmd = string.Format("@{0:X2}DI", io.netAddress);
                }
                else
                {
                    cmd = string.Format("@{0:X2}S{1}DI", io.netAddress, io.slotLocate);
                }
                p.cmd = cmd;

                // Offline, nothing is sent. A zero reply is used instead, as wide as a live one:
                // eight hex digits after "!01" for more than 16 channels, four otherwise. The
                // parsing below then handles it the same way as a live reply.
                if (io.isOffline)
                {
                    if (io.module.pwmCh > 16)
                        rec = "!0100000000";
                    else
                        rec = "!010000";
                    err_code = 0;
                }
                else
                {
                    err_code = io.doDCONCmd(p, ref EchoCounter, cmd, ref rec, ref ToutMs);
                }
                // p.responseTime and p.rec are set only after a successful exchange. On failure
                // the transport code is returned and neither bit array is written.
                if (err_code == 0)
                {
                    p.responseTime = ToutMs;
                    p.rec = rec;

                    dio = 0;
                    // A reply starting with '!' carries hex data from index 3, after the '!' and
                    // the two-digit address. Any other first character gives 12.
                    if (rec[0] == '!')
                    {
                        // The 7088-family IDs pack two bytes: PWM bits at index 3..4 and DI bits
                        // at 5..6. A reply "!01A503" gives 0xA5 for the PWM array and 0x03 for the
                        // DI array, each passed to toBinary with pwmCh or diCh as the count.
                        if ((io.module.ID.Equals("7088")) ||
                             (io.module.ID.Equals("7088D")) ||
                             (io.module.ID.Equals("7088B")) ||
                             (io.module.ID.Equals("7088BD")))
                        {
                            dio = Convert.ToUInt16(rec.Substring(3, 2), 16);
                            Protocol.toBinary(dio, io.module.pwmCh, pwmBitArr);

                            dio = Convert.ToUInt16(rec.Substring(5, 2), 16);
                            Protocol.toBinary(dio, io.module.diCh, diBitArr);
                        }
                        else
                        {
                            // Other modules return PWM bits only. More than 16 channels means
                            // eight hex digits read as a UInt32, otherwise four digits as a
                            // UInt16. diBitArr is not written on this path.
                            if (io.module.pwmCh > 16)
                            {
                                dio = Convert.ToUInt32(rec.Substring(3, 8), 16);
                            }
                            else
                            {
                                dio = Convert.ToUInt16(rec.Substring(3, 4), 16);
                            }
                            Protocol.toBinary(dio, io.module.pwmCh, pwmBitArr);
                        }
                        err_code = 0;
                    }
                    else
                    {
                        err_code = 12;
                    }
                }
            }
            else
            {
                // The Modbus path renames the command PWM_ON_STATUS. p carries this name into
                // GetModbus, and it is the name the "not supported" log line reports.
                p.cmdType = -1;
                p.cmdName = "PWM_ON_STATUS";

                ushort addr = 0;
                ushort offset = 0;
                string ModuleName = string.Empty;

                // Offline under Modbus, both arrays are cleared, including diBitArr for modules
                // whose DCON reply has no DI bits, and 0 is returned.
                if (io.isOffline)
                {
                    Protocol.toBinary(0, io.module.diCh, diBitArr);
                    Protocol.toBinary(0, io.module.pwmCh, pwmBitArr);
                    err_code = 0;
                }
                else
                {
                    // When GetModbus reports false, a raw request is built by hand: unit
                    // netAddress, function 01 (Read Coils), start 0x0000, count pwmCh.
                    if (!ModbusTable.GetModbus(io, ref p, ref addr, ref offset))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        addr = 1;
                        // With netAddress 3 and 8 PWM channels this gives "03 01 00 00 00 08". The
                        // string is then turned into bytes for doModbusCmd.
                        p.cmd = string.Format("{0:X2} {1:X2} 00 00 00 {2:X2}", io.netAddress, addr, io.module.pwmCh);
                        Byte[] TxCmdByte = Protocol.ModbusStrToByte(p.cmd);
                        Byte[] RxCmdByte = new byte[1024];

                        err_code = io.doModbusCmd(p, (short)TxCmdByte.Length, TxCmdByte, ref EchoCounter, RxCmdByte, ref ToutMs);
                        if (err_code == 0)
                        {
                            // Byte 3 of RxCmdByte is the only byte decoded, so this fallback
                            // yields at most eight PWM bits.
                            Protocol.toBinary(RxCmdByte[3], io.module.pwmCh, pwmBitArr);

                            p.responseTime = ToutMs;
                            p.rec = Protocol.ModbusByteToStr(RxCmdByte, EchoCounter);
                            err_code = 0;
                        }
                        else
                        {
                            // Unlike the DCON path, the response time and received text are
                            // recorded here on failure too.
                            p.responseTime = ToutMs;
                            p.rec = Protocol.ModbusByteToStr(RxCmdByte, EchoCounter);
                        }
                    }
                    else
                    {
                        // With a table entry, CH bytes of coils are read. CH is the byte count
                        // toByte gives for pwmCh.
                        byte CH1;

                        CH1 = (byte)toByte(io.module.pwmCh);
                        byte[] myArray = new byte[CH1];

                        short chNum = io.module.pwmCh;
                        err_code = (Int16)ModFun.modReadCoils(io, ref p, addr, offset, chNum, CH1, myArray);
                        uint btmp = 0;
                        // The bytes are assembled low byte first: byte j lands at bits 8j..8j+7,
                        // so {0x0F, 0x01} gives 0x010F. The sum is built even after a failed read,
                        // but it reaches toBinary only when err_code is 0.
                        for (int j = 0; j < CH1; j++)
                        {
                            btmp += ((uint)myArray[j] << (8 * j));
                        }
                        if (err_code == 0)
                        {
                            Protocol.toBinary(btmp, io.module.pwmCh, pwmBitArr);
                        }
                    }
                    // 7088-family modules need a second read, named PWM_DI_STATUS, for the DI
                    // bits. Its code replaces the PWM read's err_code, so the method returns the
                    // result of the DI read.
                    if ((io.module.ID.Equals("7088")) ||
                             (io.module.ID.Equals("7088D")) ||
                             (io.module.ID.Equals("7088B")) ||
                             (io.module.ID.Equals("7088BD")))
                    {
                        p.cmdType = -1;
                        p.cmdName = "PWM_DI_STATUS";
                        if (!ModbusTable.GetModbus(io, ref p, ref addr, ref offset))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            addr = 1;
                            // The fallback DI request starts at coil 0x0020 with count diCh, e.g.
                            // "03 01 00 20 00 08" for netAddress 3 and 8 DI channels. Again only
                            // byte 3 of the reply is decoded.
                            p.cmd = string.Format("{0:X2} {1:X2} 00 20 00 {2:X2}", io.netAddress, addr, io.module.diCh);
                            Byte[] TxCmdByte = Protocol.ModbusStrToByte(p.cmd);
                            Byte[] RxCmdByte = new byte[1024];

                            err_code = io.doModbusCmd(p, (short)TxCmdByte.Length, TxCmdByte, ref EchoCounter, RxCmdByte, ref ToutMs);
                            if (err_code == 0)
                            {
                                Protocol.toBinary(RxCmdByte[3], io.module.diCh, diBitArr);

                                p.responseTime = ToutMs;
                                p.rec = Protocol.ModbusByteToStr(RxCmdByte, EchoCounter);
                                err_code = 0;
                            }
                            else
                            {
                                p.responseTime = ToutMs;
                                p.rec = Protocol.ModbusByteToStr(RxCmdByte, EchoCounter);
                            }
                        }
                        else
                        {
                            // With a table entry, a single byte of DI coils is read, so at most
                            // eight DI bits come back.
                            byte[] myArray = new byte[1];

                            short chtype = io.module.diCh;
                            err_code = (Int16)ModFun.modReadCoils(io, ref p, addr, offset, chtype, 1, myArray);
                            if (err_code == 0)
                            {
                                Protocol.toBinary(myArray[0], io.module.diCh, diBitArr);
                            }
                        }
                    }
                }
            }
            return err_code;
        }
        /// <summary>
        /// Writes the PWM power-on pattern, one bit per channel in poweron. DCON sends "~AA6P" with
        /// eight hex digits: netAddress 0x05 and poweron 0x3 give "~056P00000003". Modbus writes CH
        /// coil bytes.
        /// </summary>
        public static short SetPWMPowerOnValue(CIO io, ref CmdDebug p, uint poweron)
        {
            short EchoCounter = 0;
            Int16 ToutMs = 0;
            short err_code = 0;

            byte CH;
            byte[] myArray;
            ushort MyAddr;
            ushort MyOffset;

            // CH decides how many bytes of poweron the Modbus path sends.
            CH = (byte)toByte(io.module.pwmCh);

            p.cmdType = 11;
            p.cmdName = "PWM_POWERON_STATUS";

            if (io.useProtocol < 1)
            {
                string tcmd = string.Empty;
                string rec = string.Empty;

                if (io.module.moduleType == (int)DIODef.MODULE_TYPE.DCON_7PWM)
                {
                    // A command is built only for DCON_7PWM; for any other module type tcmd stays
                    // empty.
                    tcmd = string.Format("~{0:X2}6P{1:X8}", io.netAddress, poweron);
                }

                p.cmd = tcmd;
                // With an offline list, and not for remote8K, the command is stored under
                // PWM_POWERON_STATUS. The first character's code goes in as two hex digits ('~'
                // gives "7E"), and the text after '~' and the address ("6P00000003") goes in as
                // data. A negative id from SetCmd gives 15.
                if (io.hasOfflineCmdList)
                {
                    if (!io.module.remote8K)
                    {
                        int id = -1;
                        string descr = string.Empty;
                        descr = tcmd.Substring(3);
                        string Tcmd = "PWM_POWERON_STATUS";
                        io.SetCmd(ref id, string.Format("{0:X2}", Convert.ToByte(tcmd[0])), Tcmd, descr, ref rec);
                        if (id < 0)
                            err_code = 15;
                        else
                            err_code = 0;
                    }
                }
                // Offline, nothing is sent, so err_code and rec are whatever the offline-list step
                // left. Online, doDCONCmd's code replaces the 15 or 0 from SetCmd.
                if (!io.isOffline)
                {
                    err_code = io.doDCONCmd(p, ref EchoCounter, p.cmd, ref rec, ref ToutMs);
                }
                if (err_code == 0)
                {
                    p.responseTime = ToutMs;
                    p.rec = rec;
                    // Success needs a reply whose first character is '!'; any other first
                    // character gives 12.
                    if ((rec.Substring(0, 1)) == "!")
                        return 0;
                    else
                        return 12;
                }
                else
                    return err_code;

            }
            else
            {
                // Only MyOffset from GetModbus is used on this path. It becomes the start for
                // modWriteCoils, with pwmCh as the coil count.
                MyAddr = 0;
                MyOffset = 0;
                string ModuleName = string.Empty;
                ModbusTable.GetModbus(io, ref p, ref MyAddr, ref MyOffset);

                myArray = new byte[CH];
                // Bytes are taken low byte first: poweron 0x0000A1B2 with CH 2 gives {0xB2, 0xA1}.
                // Bits above 8*CH are not sent.
                for (int i = 0; i < CH; i++)
                {
                    myArray[i] = (byte)((poweron >> (8 * i)) & 0xff);
                }

                err_code = (short)ModFun.modWriteCoils(io, ref p, MyOffset, io.module.pwmCh, CH, myArray);
            }

            return err_code;
        }
        /// <summary>
        /// Reads the power-on pattern into poweron and bitArr. poweron is zeroed first, so it stays
        /// 0 when the read fails.
        /// </summary>
        public static short GetPWMPowerOnValue(CIO io, ref CmdDebug p, ref uint poweron, Byte[] bitArr)
        {
            short EchoCounter = 0;
            Int16 ToutMs = 0;
            short err_code = 0;
            int id = -1;
            string hexstr = string.Empty, rec = string.Empty;
            string tcmd = string.Empty;
            byte CH;
            ushort MyAddr;
            ushort MyOffset;

            CH = (byte)toByte(io.module.pwmCh);
            poweron = 0;

            p.cmdType = 10;
            p.cmdName = "PWM_POWERON_STATUS";

            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec1 = string.Empty;

                if (io.module.moduleType == (int)DIODef.MODULE_TYPE.DCON_7PWM)
                {
                    cmd = string.Format("~{0:X2}4P", io.netAddress);
                }

                p.cmd = cmd;
                id = -1;
                // With an offline list, the stored entry is turned back into a reply. The entry is
                // written below as "7E6P" + data + "21F".
                if (io.hasOfflineCmdList)
                {
                    if (!io.module.remote8K)
                    {
                        tcmd = "PWM_POWERON_STATUS";
                        rec1 = io.GetCmd(tcmd, ref id);
                        if ((rec1 == string.Empty) || (id < 0))
                        {
                            err_code = 15;
                        }
                        else
                        {
                            // The two hex digits before the last character, "21" in that form,
                            // become the character 0x21, '!'. The eight characters from index 4
                            // are the data, and the current address goes in between, e.g.
                            // "!05000000A1". An empty entry or a negative id gives 15.
                            string addr = Convert.ToChar(Convert.ToByte(rec1.Substring(rec1.Length - 3, 2), 16)).ToString();
                            string data = rec1.Substring(4, 8);
                            rec1 = string.Format("{0}{1:X2}{2}", addr, io.netAddress, data);
                            err_code = 0;
                        }
                    }
                }
                // Online, the live reply overwrites the rebuilt one and the transport code
                // replaces 15, so a missing offline entry does not fail a live read.
                if (!io.isOffline)
                {
                    err_code = io.doDCONCmd(p, ref EchoCounter, p.cmd, ref rec1, ref ToutMs);
                }
                if (err_code == 0)
                {
                    p.responseTime = ToutMs;
                    p.rec = rec1;
                    // The length is checked before indexing, so an empty reply gives 12 instead of
                    // being indexed.
                    if (rec1.Length > 0 && rec1[0] == '!')
                    {
                        // A '!' reply is written back into the offline list as "7E6P", then
                        // everything after the address, then "21F". This is the form the rebuild
                        // above reads.
                        if (io.hasOfflineCmdList)
                        {
                            if (!io.module.remote8K)
                            {
                                id = -1;
                                tcmd = "PWM_POWERON_STATUS";
                                rec = io.GetCmd(tcmd, ref id);
                                string data = rec1.Substring(3);
                                rec = "7E6P" + data + "21F";
                                io.UpdateCmd(ref id, tcmd, rec);
                            }
                        }
                        // CH bytes are CH*2 hex digits after the address. With CH 2, "!05A1B2"
                        // gives 0xA1B2 and the description "0000A1B2h".
                        poweron = Convert.ToUInt32(rec1.Substring(3, CH * 2), 16);
                        hexstr = poweron.ToString("X8") + "h";
                        io.UpdateDescr(ref io, "PWM_POWERON_STATUS", hexstr);
                        Protocol.toBinary(poweron, io.module.pwmCh, bitArr);
                        return 0;
                    }
                    else
                        return 12;
                }
                else
                    return err_code;
            }
            else
            {
                // Modbus reads up to four coil bytes into dio and assembles them low byte first.
                // This is the reverse of the split in SetPWMPowerOnValue.
                MyAddr = 0;
                MyOffset = 0;
                string ModuleName = string.Empty;
                ModbusTable.GetModbus(io, ref p, ref MyAddr, ref MyOffset);

                byte[] dio = new byte[4];
                err_code = (short)ModFun.modReadCoils(io, ref p, MyAddr, MyOffset, io.module.pwmCh, CH, dio);

                if(err_code==0)
                {
                    for (int j = 0; j < CH; j++)
                        poweron += (((uint)dio[j] & 0xff) << (8*j));
                    Protocol.toBinary(poweron, io.module.pwmCh, bitArr);
                    err_code = 0;
                }
            }
            // Only the Modbus path gets here, because every DCON outcome returns above. The
            // description is updated even after a failed read, and then shows 0.
            hexstr = poweron.ToString("X8") + "h";
            io.UpdateDescr(ref io, p.cmdName, hexstr);

            // Until io.hasFinishFirstUpdate is set, the value just read goes back through
            // SetPWMPowerOnValue with a fresh CmdDebug flagged needUpdateSetCmd. That call's code
            // is discarded, and the caller's p is not touched.
            if (!io.hasFinishFirstUpdate)
            {
                CmdDebug p1 = new CmdDebug("SET");
                p1.needUpdateSetCmd = true;
                SetPWMPowerOnValue(io, ref p1, poweron);
                p1.needUpdateSetCmd = false;
            }
            return err_code;
        }
        /// <summary>
        /// Writes the PWM safe pattern, one bit per channel. It works like SetPWMPowerOnValue but
        /// uses "6S": netAddress 0x05 and safe 0xFF give "~056S000000FF".
        /// </summary>
        public static short SetPWMSafeValue(CIO io, ref CmdDebug p, uint safe)
        {
            short EchoCounter = 0;
            Int16 ToutMs = 0;
            short err_code = 0;
            byte CH;
            byte[] myArray;
            ushort MyAddr;
            ushort MyOffset;

            CH = (byte)toByte(io.module.pwmCh);

            p.cmdType = 11;
            p.cmdName = "PWM_SAFE_STATUS";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec1 = string.Empty;

                if (io.module.moduleType == (int)DIODef.MODULE_TYPE.DCON_7PWM)
                {
                    cmd = string.Format("~{0:X2}6S{1:X8}", io.netAddress, safe);
                }
                p.cmd = cmd;

                // Stored in the offline list under PWM_SAFE_STATUS in the same prefix and data
                // form as the power-on value, e.g. "7E" and "6S000000FF". A negative tid gives 15.
                if (io.hasOfflineCmdList)
                {
                    if (!io.module.remote8K)
                    {
                        int tid = -1;
                        string descr = string.Empty;
                        descr = cmd.Substring(3);
                        string Tcmd = "PWM_SAFE_STATUS";
                        io.SetCmd(ref tid, string.Format("{0:X2}", Convert.ToByte(cmd[0])), Tcmd, descr, ref rec1);
                        if (tid < 0)
                            err_code = 15;
                        else
                            err_code = 0;
                    }
                }
                // Offline, the code and reply come from the offline-list step. Online, doDCONCmd's
                // code replaces them.
                if (!io.isOffline)
                {
                    err_code = io.doDCONCmd(p, ref EchoCounter, p.cmd, ref rec1, ref ToutMs);
                }
                if (err_code == 0)
                {
                    p.responseTime = ToutMs;
                    p.rec = rec1;
                    // Success needs a reply starting with '!'; any other first character gives 12.
                    if ((rec1.Substring(0, 1)) == "!")
                        return 0;
                    else
                        return 12;
                }
                else
                    return err_code;

            }
            else
            {
                // safe is split low byte first into CH bytes, e.g. 0x0301 with CH 2 gives {0x01,
                // 0x03}. The bytes are written from MyOffset with pwmCh coils.
                MyAddr = 0;
                MyOffset = 0;
                string ModuleName = string.Empty;
                ModbusTable.GetModbus(io, ref p, ref MyAddr, ref MyOffset);

                myArray = new byte[CH];
                for (int i = 0; i < CH; i++)
                {
                    myArray[i] = (byte)((safe >> (8 * i)) & 0xff);
                }
                err_code = (short)ModFun.modWriteCoils(io, ref p, MyOffset, io.module.pwmCh, CH, myArray);
            }

            return err_code;
        }
        // SafeValue :  a default status setting as the computer communication of DCON PWM module is timeout.
        public static short GetPWMSafeValue(CIO io, ref CmdDebug p, ref uint safeValue, Byte[] bitArr)
        {
            short EchoCounter = 0;
            Int16 ToutMs = 0;
            short err_code = 0;
            int id = -1;
            string hexstr = string.Empty, rec = string.Empty;
            string tcmd = string.Empty;
            byte CH;
            ushort MyAddr;
            ushort MyOffset;


            // safeValue is zeroed before any read, so a failed Modbus read reports 0 in the
            // description and the first-update write.
            CH = (byte)toByte(io.module.pwmCh);
            safeValue = 0;

            p.cmdType = 10;
            p.cmdName = "PWM_SAFE_STATUS";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec1 = string.Empty;

                if (io.module.moduleType == (int)DIODef.MODULE_TYPE.DCON_7PWM)
                {
                    cmd = string.Format("~{0:X2}4S", io.netAddress);
                }
                p.cmd = cmd;
                id = -1;
                // The offline entry has the form "7E6S" + data + "21F". It is rebuilt into "!",
                // the address and the eight data characters from index 4, the same way as the
                // power-on read.
                if (io.hasOfflineCmdList)
                {
                    if (!io.module.remote8K)
                    {
                        tcmd = "PWM_SAFE_STATUS";
                        rec1 = io.GetCmd(tcmd, ref id);
                        if ((rec1 == string.Empty) || (id < 0))
                        {
                            err_code = 15;
                        }
                        else
                        {
                            string addr = Convert.ToChar(Convert.ToByte(rec1.Substring(rec1.Length - 3, 2), 16)).ToString();
                            string data = rec1.Substring(4, 8);
                            rec1 = string.Format("{0}{1:X2}{2}", addr, io.netAddress, data);
                            err_code = 0;
                        }
                    }
                }
                // A live reply replaces the rebuilt one, and the transport code replaces a 15 from
                // the offline step.
                if (!io.isOffline)
                {
                    err_code = io.doDCONCmd(p, ref EchoCounter, p.cmd, ref rec1, ref ToutMs);
                }
                if (err_code == 0)
                {
                    p.responseTime = ToutMs;
                    p.rec = rec1;
                    if ((rec1.Substring(0, 1)) == "!")
                    {
                        if (io.hasOfflineCmdList)
                        {
                            if (!io.module.remote8K)
                            {
                                id = -1;
                                tcmd = "PWM_SAFE_STATUS";
                                rec = io.GetCmd(tcmd, ref id);
                                // A '!' reply is stored back as "7E6S", then the data after the
                                // address, then "21F".
                                string data = rec1.Substring(3);
                                rec = "7E6S" + data + "21F";
                                io.UpdateCmd(ref id, tcmd, rec);
                            }
                        }
                        // CH*2 hex digits after the address are read: with CH 1, "!0503" gives 3
                        // and the description "00000003h".
                        safeValue = Convert.ToUInt32(rec1.Substring(3, CH * 2), 16);
                        hexstr = safeValue.ToString("X8") + "h";
                        io.UpdateDescr(ref io, "PWM_SAFE_STATUS", hexstr);
                        Protocol.toBinary(safeValue, io.module.pwmCh, bitArr);
                        return 0;
                    }
                    else
                        return 12;
                }
                else
                    return err_code;
            }
            else
            {
                MyAddr = 0;
                MyOffset = 0;
                string ModuleName = string.Empty;
                ModbusTable.GetModbus(io, ref p, ref MyAddr, ref MyOffset);

                // The buffer holds four bytes, the width of the uint result. Bytes are summed low
                // byte first only when the read succeeds.
                Byte[] safe = new byte[4];
                err_code = (short)ModFun.modReadCoils(io, ref p, MyAddr, MyOffset, io.module.pwmCh, CH, safe);

                if(err_code ==0)
                {
                    for (int j = 0; j < CH; j++)
                        safeValue += (((uint)safe[j] & 0xff) << (8*j));
                    Protocol.toBinary(safeValue, io.module.pwmCh, bitArr);
                    err_code = 0;
                }
            }
            // Only the Modbus path gets here, because the DCON branch always returns.
            hexstr = safeValue.ToString("X8") + "h";
            io.UpdateDescr(ref io, p.cmdName, hexstr);

            // Until the first update is finished, the value read is written back through
            // SetPWMSafeValue with a fresh CmdDebug. That call's code is discarded.
            if (!io.hasFinishFirstUpdate)
            {
                CmdDebug p1 = new CmdDebug("SET");
                p1.needUpdateSetCmd = true;
                SetPWMSafeValue(io, ref p1, safeValue);
                p1.needUpdateSetCmd = false;
            }
            return err_code;

        }
        /// <summary>
        /// Sets output inversion from two flags. They are stored in io.module.dioConfig[1] and [2]
        /// before anything is sent, so dioConfig holds them even when the write fails.
        /// </summary>
        public static short SetPWMReverseOption(CIO io, ref CmdDebug p, byte hilo_level, byte hilo_squence)
        {
            short EchoCounter = 0;
            Int16 ToutMs = 0;
            short err_code = 0;

            short lo_hi;
            ushort MyAddr;
            ushort MyOffset;
            
            p.cmdType = 11;
            p.cmdName = "PWM_INVERSE_OPTION";

            lo_hi = 0;
            io.module.dioConfig[1] = hilo_level;
            io.module.dioConfig[2] = hilo_squence;
            // Each dioConfig entry is shifted to its own bit. Level 1, sequence 1 and the other
            // entries 0 give 0x06, sent as "~05D06".
            for (int i = 0; i < 8; i++)
                lo_hi += (short)(io.module.dioConfig[i] << i);

            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec1 = string.Empty;

                if (io.module.moduleType == (int)DIODef.MODULE_TYPE.DCON_7PWM)
                {
                    cmd = string.Format("~{0:X2}D{1:X2}", io.netAddress, lo_hi);
                }
                p.cmd = cmd;

                // With an offline list, the command is stored under PWM_INVERSE_OPTION with prefix
                // "7E" and data such as "D06". A negative id gives 15.
                if (io.hasOfflineCmdList)
                {
                    if (!io.module.remote8K)
                    {
                        int id = -1;
                        string descr = string.Empty;
                        descr = cmd.Substring(3);
                        io.SetCmd(ref id, string.Format("{0:X2}", Convert.ToByte(cmd[0])), "PWM_INVERSE_OPTION", descr, ref rec1);
                        if (id < 0)
                            err_code = 15;
                        else
                            err_code = 0;
                    }
                }

                if (!io.isOffline)
                {
                    err_code = io.doDCONCmd(p, ref EchoCounter, p.cmd, ref rec1, ref ToutMs);
                }
                if (err_code == 0)
                {
                    p.responseTime = ToutMs;
                    p.rec = rec1;
                    // Only a reply starting with '!' keeps 0; any other reply gives 12.
                    if (rec1[0] != '!')
                        err_code = 12;
                }
            }
            else
            {
                p.cmdType = 11;
                p.cmdName = "PWM_INVERSE_OPTION";

                MyAddr = 0;
                MyOffset = 0;

                // Modbus packs sequence into bit 1 and level into bit 0, so level 1 with sequence
                // 0 gives 1. The value is written as two coils (0x02) from MyOffset.
                byte[] reverseOption = new byte[1];
                reverseOption[0] = (byte)((hilo_squence * 2) + hilo_level);

                ModbusTable.GetModbus(io, ref p, ref MyAddr, ref MyOffset);

                err_code = (short)ModFun.modWriteCoils(io, ref p, MyOffset, 0x02, 1, reverseOption);
            }


            return err_code;

        }

        /// <summary>
        /// Reads the inversion flags into hilo_level and hilo_squence. The DCON reply byte is
        /// spread over io.module.dioConfig, and entries 1 and 2 become the flags. The Modbus coils
        /// hold level in bit 0 and sequence in bit 1.
        /// </summary>
        public static short GetPWMReverseOption(CIO io, ref CmdDebug p,ref byte hilo_level, ref byte hilo_squence)
        {
            short EchoCounter = 0;
            Int16 ToutMs = 0;
            short err_code = 0;
            int tid = -1;

            string hexstr = string.Empty;
            // str is indexed directly by the two flags, so each must be 0 or 1 when the
            // description text is built.
            string[] str = new string[2] { "No Inversesd", "Inversesd" };
            string rec = string.Empty;
            p.cmdType = 10;
            p.cmdName = "PWM_INVERSE_OPTION";

            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec1 = string.Empty;

                if (io.module.moduleType == (int)DIODef.MODULE_TYPE.DCON_7PWM)
                {
                    cmd = string.Format("~{0:X2}D", io.netAddress);
                }

                p.cmd = cmd;

                // The offline entry has the form "7ED" + two hex digits + "21F". The rebuild takes
                // the two characters from index 3 and puts "!" and the current address in front.
                if (io.hasOfflineCmdList)
                {
                    if (!io.module.remote8K)
                    {
                        tid = -1;
                        rec1 = io.GetCmd("PWM_INVERSE_OPTION", ref tid);
                        if ((rec1 == string.Empty) || (tid < 0))
                        {
                            err_code = 15;
                        }
                        else
                        {
                            string addr = Convert.ToChar(Convert.ToByte(rec1.Substring(rec1.Length - 3, 2), 16)).ToString();
                            string data = rec1.Substring(3, 2);
                            rec1 = string.Format("{0}{1:X2}{2}", addr, io.netAddress, data);
                            err_code = 0;
                        }
                    }
                }
                if (!io.isOffline)
                {
                    err_code = io.doDCONCmd(p, ref EchoCounter, p.cmd, ref rec1, ref ToutMs);
                }
                if (err_code == 0)
                {
                    p.responseTime = ToutMs;
                    p.rec = rec1;
                    if ((rec1.Substring(0, 1)) == "!")
                    {
                        // The two hex digits after the address become the status, e.g. "!0506"
                        // gives 0x06. toBinary spreads it over eight dioConfig entries, and the
                        // flags are read from those entries.
                        UInt16 status = Convert.ToUInt16(rec1.Substring(3, 2), 16);
                        Protocol.toBinary(status, 8, io.module.dioConfig);
                        hilo_level = io.module.dioConfig[1];
                        hilo_squence = io.module.dioConfig[2];
                        // On this path the description is updated only when the offline list is in
                        // use. The stored entry becomes "7ED", then the reply data, then "21F".
                        if (io.hasOfflineCmdList)
                        {
                            if (!io.module.remote8K)
                            {
                                tid = -1;
                                rec = io.GetCmd("PWM_INVERSE_OPTION", ref tid);
                                string data = rec1.Substring(3);
                                rec = "7ED" + data + "21F";
                                io.UpdateCmd(ref tid, "PWM_INVERSE_OPTION", rec);
                                hexstr = "Level " + str[hilo_level] + "Sequence " + str[hilo_squence];
                                io.UpdateDescr(ref io, "PWM_INVERSE_OPTION", hexstr);
                            }
                        }
                        err_code = 0;
                    }
                    else
                        err_code = 12;
                }
            }
            else
            {
                // Modbus reads two coils from the table offset. If the read fails, the flags keep
                // the caller's values, and those values go into the description and the
                // first-update write.
                ushort id = 0;
                ushort offset = 0;
                string ModuleName = string.Empty;
                ModbusTable.GetModbus(io, ref p, ref id, ref offset);

                byte[] status = new byte[1];
                err_code = (short)ModFun.modReadCoils(io, ref p, id, offset, 0x02, 1, status);
                if (err_code == 0)
                {
                    hilo_level = (byte)(status[0] & 0x01);
                    hilo_squence = (byte)((status[0] >> 1) & 0x01);
                    err_code = 0;
                }
                hexstr = "Level " + str[hilo_level] + " Sequence " + str[hilo_squence];
                io.UpdateDescr(ref io, p.cmdName, hexstr);

                // The first-update write-back happens only on the Modbus path, using
                // SetPWMReverseOption with a fresh CmdDebug. Its code is discarded.
                if (!io.hasFinishFirstUpdate)
                {
                    CmdDebug p1 = new CmdDebug("SET");
                    p1.needUpdateSetCmd = true;
                    SetPWMReverseOption(io, ref p1, hilo_level, hilo_squence);
                    p1.needUpdateSetCmd = false;
                }
            }
            return err_code;
        }
        /// <summary>
        /// Sends the DI channel enable mask over DCON only. It neither checks isOffline nor uses
        /// the offline list, and it leaves p.cmdType and p.cmdName as they were.
        /// </summary>
        public static short EnableDICh(CIO io, ref CmdDebug p, UInt32 ChStatus)
        {
            short EchoCounter = 0;
            Int16 ToutMs = 0;
            short err_code = 0;

            switch (io.useProtocol)
            {
                case (int)DIODef.PROTOCOL_TYPE.UNDEFINED:  // not define yet          				
                case (int)DIODef.PROTOCOL_TYPE.USE_DIO_PROTOCOL:
                    // Module types other than DCON_7PWM send nothing and return 0. The Modbus
                    // cases and unknown protocol values return 13.
                    if (io.module.moduleType == (int)DIODef.MODULE_TYPE.DCON_7PWM)
                    {
                        string cmd = string.Empty;
                        string rec = string.Empty;

                        if (io.module.moduleType == (int)DIODef.MODULE_TYPE.DCON_7PWM)
                        {
                            // The mask is formatted with at least two hex digits: netAddress 0x05
                            // and ChStatus 0x0F give "$05D0F".
                            cmd = string.Format("${0:X2}D{1:X2}", io.netAddress, ChStatus);
                        }

                        p.cmd = cmd;

                        err_code = io.doDCONCmd(p, ref EchoCounter, cmd, ref rec, ref ToutMs);

                        if (err_code == 0)
                        {
                            p.responseTime = ToutMs;
                            p.rec = rec;
                            // A successful exchange whose reply does not start with '!' gives 12.
                            if (rec[0] != '!')
                            {
                                err_code = 12;
                            }
                        }
                    }
                    break;
                case (int)DIODef.PROTOCOL_TYPE.USE_MODBUS_RTU:
                case (int)DIODef.PROTOCOL_TYPE.USE_MODBUS_TCP:
                case (int)DIODef.PROTOCOL_TYPE.USE_MODBUS_ASCII:
                    err_code = 13;
                    break;
                default:
                    err_code = 13;
                    break;
            }

            return err_code;
        }
        /// <summary>
        /// Reads the DI enable mask with "$AAD", e.g. "$05D" for netAddress 0x05. The two hex
        /// digits after the address are decoded into ChStatus and ChBitArr, with diCh entries.
        /// </summary>
        public static short GetEnableDICh(CIO io, ref CmdDebug p , ref UInt32 ChStatus, Byte[] ChBitArr)
        {
            short EchoCounter = 0;
            Int16 ToutMs = 0;
            short err_code = 0;

            p.cmdType = 10;

            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;

                if (io.module.moduleType == (int)DIODef.MODULE_TYPE.DCON_7PWM)
                {
                    cmd = string.Format("${0:X2}D", io.netAddress);                  
                }

                p.cmd = cmd;

                // The command is sent without checking isOffline or the offline list.
                err_code = io.doDCONCmd(p, ref EchoCounter, cmd, ref rec, ref ToutMs);

                if (err_code == 0)
                {
                    p.responseTime = ToutMs;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        // The two characters are parsed as hex: "12" gives 0x12.
                        ChStatus = Convert.ToUInt32(rec.Substring(3, 2), 16);
                        Protocol.toBinary(ChStatus, io.module.diCh, ChBitArr);
                        err_code = 0;
                    }
                    else
                        err_code = 12;
                }
            }

            // For useProtocol 1 or above nothing is sent and 13 is returned; ChStatus and ChBitArr
            // are not written.
            return io.useProtocol < 1 ? err_code : (short)13;
        }
        /// <summary>
        /// Sets the DI connection flag. DCON sends "$AALC0" plus the flag in hex, so enableFlag 1
        /// gives "$05LC01". Modbus writes a register or a coil, depending on the module ID.
        /// </summary>
        public static short SetDIConnection(CIO io, ref CmdDebug p, Int16 enableFlag)
        {
            short EchoCounter = 0;
            Int16 ToutMs = 0;
            short err_code = 0;

            p.cmdType = 11;
            p.cmdName = "DI_CONNECTION";

            switch (io.useProtocol)
            {
                case (int)DIODef.PROTOCOL_TYPE.UNDEFINED:  // not define yet          				
                case (int)DIODef.PROTOCOL_TYPE.USE_DIO_PROTOCOL:
                    string cmd = string.Empty;
                    string rec = string.Empty;

                    if (io.module.moduleType == (int)DIODef.MODULE_TYPE.DCON_7PWM)
                    {
                        cmd = string.Format("${0:X2}LC0{1:X1}", io.netAddress, enableFlag);
                    }

                    p.cmd = cmd;

                    // The offline entry is stored under ENABLE_DI_CONNECTION, not under p.cmdName.
                    // GetDIConnection reads back under the same name.
                    if (io.hasOfflineCmdList)
                    {
                        if (!io.module.remote8K)
                        {
                            int id = -1;
                            string descr = cmd.Substring(3);
                            string tcmd =  string.Format("{0:X2}", Convert.ToByte(cmd[0]));
                            string Tcmd = "ENABLE_DI_CONNECTION"; 
                            io.SetCmd(ref id, tcmd, Tcmd, descr, ref rec);
                            if (id < 0)
                                err_code = 15;
                            else
                                err_code = 0;
                        }
                    }

                    // Offline, the code and reply come from the offline-list step. Online, the
                    // exchange's code replaces them.
                    if (!io.isOffline)
                    {
                        err_code = io.doDCONCmd(p, ref EchoCounter, cmd, ref rec, ref ToutMs);
                    }

                    // responseTime and rec are recorded whenever the exchange succeeds.
                    if (err_code == 0)
                    {
                        p.responseTime = ToutMs;
                        p.rec = rec;
                        if (rec[0] != '!')
                        {
                            err_code = 12;
                        }
                    }
                    break;
                case (int)DIODef.PROTOCOL_TYPE.USE_MODBUS_RTU:
                case (int)DIODef.PROTOCOL_TYPE.USE_MODBUS_TCP:
                case (int)DIODef.PROTOCOL_TYPE.USE_MODBUS_ASCII:
                    {
                        // tmp starts at 0x0111 and receives the offset from GetModbus. If the
                        // lookup reports false, tmp is set back to 0x0111 before the write.
                        ushort tmp = 0x0111;
                        ushort MyAddr = 0;
                        byte[] myArray = new byte[1];

                        string ModuleName = string.Empty;
                        if (!ModbusTable.GetModbus(io, ref p, ref MyAddr, ref tmp))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            tmp = 0x0111;
                        }

                        // LC104, SC4104 and SC6104 take the flag as an integer register write at
                        // tmp. Other IDs take it as one coil byte at tmp, with diCh as the coil
                        // count.
                        if ((io.module.ID.Equals("LC104"))| (io.module.ID.Equals("SC4104"))| (io.module.ID.Equals("SC6104")))
                        {
                            err_code = (short)(ModFun.modWriteInt(io, ref p, tmp, enableFlag));
                        }
                        else
                        {
                            myArray[0] = (byte)(enableFlag);
                            err_code = (Int16)ModFun.modWriteCoils(io, ref p, tmp, io.module.diCh, 1, myArray);
                        }
                        break;
                    }
                default:
                    err_code = 13;
                    break;
            }
            return err_code;
        }
        /// <summary>
        /// Reads the DI connection flag into enableFlag: DCON uses "$AALC1", Modbus uses a register
        /// or a coil read depending on the module ID.
        /// </summary>
        public static short GetDIConnection(CIO io, ref CmdDebug p, ref Int16 enableFlag)
        {
            short EchoCounter = 0;
            Int16 ToutMs = 0;
            short err_code = 0;
            int id = -1;
            string hexstr = string.Empty, rec = string.Empty;
            string tcmd = string.Empty;

            p.cmdType = 10;
            p.cmdName = "DI_CONNECTION";

            switch (io.useProtocol)
            {
                case (int)DIODef.PROTOCOL_TYPE.UNDEFINED:  // not define yet                              
                case (int)DIODef.PROTOCOL_TYPE.USE_DIO_PROTOCOL:
                    string cmd = string.Empty;
                    string rec1 = string.Empty;

                    if (io.module.moduleType == (int)DIODef.MODULE_TYPE.DCON_7PWM)
                    {
                        cmd = string.Format("${0:X2}LC1", io.netAddress);
                    }

                    p.cmd = cmd;

                    // The offline entry is stored below as "24LC0" + data + "21F", where 0x24 is
                    // the code of '$'. The rebuild takes the two characters from index 5 and puts
                    // "!" and the current address in front.
                    if (io.hasOfflineCmdList)
                    {
                        if (!io.module.remote8K)
                        {
                            id = -1;
                            tcmd = "ENABLE_DI_CONNECTION";
                            rec1 = io.GetCmd(tcmd, ref id);
                            if ((rec1 == string.Empty) || (id < 0))
                            {
                                err_code = 15;
                            }
                            else
                            {
                                string addr = Convert.ToChar(Convert.ToByte(rec1.Substring(rec1.Length - 3, 2), 16)).ToString();
                                string data = rec1.Substring(5,2);
                                rec1 = string.Format("{0}{1:X2}{2}", addr, io.netAddress, data);
                                err_code = 0;
                            }
                        }
                    }

                    if (!io.isOffline)
                    {
                        err_code = io.doDCONCmd(p, ref EchoCounter, cmd, ref rec1, ref ToutMs);
                    }

                    // Parsing needs both a 0 code and a '!' first character; a 0 code with any
                    // other reply gives 12. Everything after the address is read as hex, so
                    // "!0501" gives 1.
                    if (err_code == 0 && rec1[0] == '!')
                    {
                        p.responseTime = ToutMs;
                        p.rec = rec1;
                        enableFlag = Convert.ToInt16(rec1.Substring(3), 16);
                        if (io.hasOfflineCmdList)
                        {
                            if (!io.module.remote8K)
                            {
                                id = -1;
                                tcmd = "ENABLE_DI_CONNECTION";
                                rec = io.GetCmd(tcmd, ref id);
                                string data = rec1.Substring(3);
                                // A live reply is stored back as "24LC0", then the data after the
                                // address, then "21F". The description shows the flag in hex, e.g.
                                // "1h".
                                rec = "24LC0" + data + "21F";
                                io.UpdateCmd(ref id, tcmd, rec);
                                hexstr = enableFlag.ToString("X") + "h";
                                io.UpdateDescr(ref io, tcmd, hexstr);
                            }
                        }
                        if (rec1[0] != '!')
                        {
                            err_code = 12;
                        }
                    }
                    else if (err_code == 0)
                    {
                        err_code = 12;
                    }
                    break;
                case (int)DIODef.PROTOCOL_TYPE.USE_MODBUS_RTU:
                case (int)DIODef.PROTOCOL_TYPE.USE_MODBUS_TCP:
                case (int)DIODef.PROTOCOL_TYPE.USE_MODBUS_ASCII:
                    {
                        // FuncCode starts at 3 and id1 at 0x0111, and GetModbus fills both. If the
                        // lookup reports false, both are set back before the read.
                        ushort FuncCode = 3;
                        ushort id1 = 0x0111;

                        string ModuleName = string.Empty;

                        if (!ModbusTable.GetModbus(io, ref p, ref FuncCode, ref id1))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            FuncCode = 3;
                            id1 = 0x0111;
                        }

                        ushort reg = 0;
                        short bitCounter = 1;
                        Byte[] bitArray = new Byte[1];

                        // LC104, SC4104 and SC6104 read an integer register using FuncCode. Other
                        // IDs force FuncCode to 1 and read one coil byte, with diCh as the count.
                        if ((io.module.ID.Equals("LC104")) ||
                           (io.module.ID.Equals("SC4104")) ||
                           (io.module.ID.Equals("SC6104")))
                        {
                            err_code = (short)(ModFun.modReadInt(io, ref p, (ushort)FuncCode, id1, ref reg));
                        }
                        else
                        {
                            FuncCode = 1;
                            err_code = (short)ModFun.modReadCoils(io, ref p, FuncCode, id1, io.module.diCh, bitCounter, bitArray);
                        }

                        // If the read fails, enableFlag keeps the caller's value, and the
                        // description and the first-update write still use that value.
                        if (err_code == 0)
                        {
                            if ((io.module.ID.Equals("LC104")) ||
                           (io.module.ID.Equals("SC4104")) ||
                           (io.module.ID.Equals("SC6104")))
                                enableFlag = (Int16)reg;
                            else
                                enableFlag = (Int16)bitArray[0];
                        }
                        hexstr = enableFlag.ToString("X") + "h";
                        io.UpdateDescr(ref io, p.cmdName, hexstr);

                        // Until the first update is finished, the flag is written back through
                        // SetDIConnection with a fresh CmdDebug. Its code is discarded.
                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug p1 = new CmdDebug("SET");
                            p1.needUpdateSetCmd = true;
                            SetDIConnection(io, ref p1, enableFlag);
                            p1.needUpdateSetCmd = false;
                        }
                    }
                    break;
                default:
                    err_code = 13;
                    break;
            }
            return err_code;
        }
        /// <summary>
        /// Maps a digit value to its ASCII hex character: 0..9 give '0'..'9' (48 + value) and
        /// 10..15 give 'A'..'F'. For example, 11 gives 11 - 10 + 65 = 66, which is 'B'. Values
        /// above 15 continue past 'F'.
        /// </summary>
        private static byte hex2ascii(int hex)
        {
            byte gg = 0;
            if (hex < 10)
                return (byte)(48 + hex);
            else
            {
                gg = (byte)(hex - 10);
                gg = (byte)(gg + 65);
                return (byte)gg;
            }
        }
        /// <summary>
        /// Sets the power-on delay, sent over DCON as "$AALC2" with four hex digits, or written as
        /// one integer register over Modbus.
        /// </summary>
        public static short SetONDelayTime(CIO io, ref CmdDebug p, Int16 delayTime)
        {
            short EchoCounter = 0;
            Int16 ToutMs = 0;
            short err_code = 0;

            p.cmdType = 11;
            p.cmdName = "POWERON_DELAY_TIME";
            // Values at or above 3000 become 3000, and lower values, negative ones included, pass
            // unchanged. For example, 5000 becomes 3000, sent as "$05LC20BB8".
            delayTime = delayTime >= 3000 ? (Int16)3000 : delayTime;
   
            switch (io.useProtocol)
            {
                case (int)DIODef.PROTOCOL_TYPE.UNDEFINED:  // not define yet                              
                case (int)DIODef.PROTOCOL_TYPE.USE_DIO_PROTOCOL:
                    string cmd = string.Empty;
                    string rec = string.Empty;

                    // Only DCON_7PWM builds a command; for other module types cmd stays empty.
                    if (io.module.moduleType == (int)DIODef.MODULE_TYPE.DCON_7PWM)
                    {
                        // For PIR130 at firmware 305 or below no command is built, and 13 is
                        // returned.
                        if (io.module.ID.Equals("PIR130"))
                        {
                            if ((io.module.ID.Equals("PIR130")) && ((Utility.ToFirmware(io.module.Firmware) <= 305)))
                            {
                                return 13;
                            }
                            else
                                cmd = string.Format("${0:X2}LC2{1:X4}", io.netAddress, delayTime);
                        }
                        else
                            cmd = string.Format("${0:X2}LC2{1:X4}", io.netAddress, delayTime);
                    }
                    p.cmd = cmd;

                    // With an offline list, the command is stored under POWERON_DELAY_TIME with
                    // prefix "24" and data such as "LC20BB8". A negative id gives 15.
                    if (io.hasOfflineCmdList)
                    {
                        if (!io.module.remote8K)
                        {
                            int id = -1;
                            string descr = cmd.Substring(3);
                            string tcmd = string.Format("{0:X2}", Convert.ToByte(cmd[0]));
                            string Tcmd = "POWERON_DELAY_TIME";
                            io.SetCmd(ref id, tcmd, Tcmd, descr, ref rec);
                            if (id < 0)
                                err_code = 15;
                            else
                                err_code = 0;
                        }
                    }

                    // Offline, the code and reply come from the offline-list step. Online,
                    // doDCONCmd's code replaces them, and a reply not starting with '!' gives 12.
                    if (!io.isOffline)
                    {
                        err_code = io.doDCONCmd(p, ref EchoCounter, p.cmd, ref rec, ref ToutMs);
                    }
                    if (err_code == 0)
                    {
                        p.responseTime = ToutMs;
                        p.rec = rec;
                        if (rec[0] != '!')
                        {
                            err_code = 12;
                        }
                    }
                    break;
                case (int)DIODef.PROTOCOL_TYPE.USE_MODBUS_RTU:
                case (int)DIODef.PROTOCOL_TYPE.USE_MODBUS_TCP:
                case (int)DIODef.PROTOCOL_TYPE.USE_MODBUS_ASCII:
                    {
                        // ID starts at 0x0203 and receives the register offset from GetModbus. If
                        // the lookup reports false, ID is set back to 0x0203, and the clamped
                        // delay is written there.
                        ushort ID = 0x0203;
                        ushort id = 0;

                        if (!ModbusTable.GetModbus(io, ref p, ref id, ref ID))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            ID = 0x0203;
                        }

                        err_code = (short)ModFun.modWriteInt(io, ref p, ID, delayTime);
                    }
                    break;
                default:
                    err_code = 13;
                    break;
            }
            return err_code;
        }
    }   
}
