/*
 * Configures and queries a module's PWM/frequency-measurement channels: each channel's DI trigger
 * mode (0 disable, 1 software, 2 hardware), the start/stop output bits, each channel's
 * synchronized start/stop flags, a synchronized start, and saving the configuration. Every method
 * stamps p.cmdType and p.cmdName, then branches on io.useProtocol. The DCON path builds an ASCII
 * command, may record it in or rebuild a reply from the offline command list, sends it through
 * io.doDCONCmd unless io.isOffline, and expects a reply that starts with '!'. The Modbus path
 * looks up an address in ModbusTable under the current p.cmdName and uses ModFun helpers; on a
 * miss it builds a raw hex frame for io.doModbusCmd. The getters publish descriptions through
 * io.UpdateDescr, and on Modbus they replay what they read through the matching setter until
 * io.hasFinishFirstUpdate is set.
 */
using System;
using System.Threading;

namespace LANNOTRA
{
    /// <summary>
    /// Digital Input/Output 通訊協議
    /// </summary>
    public static partial class DIOProtocol
    {
        #region SetPWMDITriggerConfig 設定頻率測量開始關閉狀態
        /// <summary>
        /// 設定頻率測量開始與關閉狀態
        /// </summary>
        /// <param name="If:io">模組IO消息</param>
        /// <param name="If:p">命令消息</param>
        /// <param name="chIndex">通道數:0..15</param>
        /// <param name="config">通道的開始與關閉狀態:0-Disable,1-Software,2-Hardware</param>
        /// <returns></returns>
        public static short SetPWMDITriggerConfig(IO.CIO io, ref IO.CmdDebug p, short chIndex, short config)
        {
            // errCode can be overwritten several times: by the offline-list step, by the live
            // send, and on Modbus by up to two coil writes. The value returned is the one from the
            // last step that ran.
            short errCode = (short)TypeSELLAVIA.PortStatus.SUCCESS;
            // dummy receives the reply length from the transport calls. In the Modbus fallback it
            // tells ModbusByteToStr how many reply bytes to render into p.rec.
            short dummy = 0;
            // The transport calls fill errStatus, and it is copied to p.responseTime after each
            // send.
            short errStatus = 0;

            p.cmdType = (short)TypeSELLAVIA.CmdType.SET;
            // This name is used on the DCON path only; the Modbus branch renames p.cmdName before
            // each of its two table lookups.
            p.cmdName = TypeSELLAVIA.Var.CHStr(chIndex) + "DI_TRIGGER_CONFIG";
            switch (io.useProtocol)
            {
                case (short)TypeSELLAVIA.UseProtocol.AUTO:
                case (short)TypeSELLAVIA.UseProtocol.DCON:

                    string cmd = string.Empty;
                    string rec = string.Empty;                 

                    if (io.module.moduleType == (short)TypeSELLAVIA.ModuleType.NON_SLOT)
                    {
                        // Example: address 1, channel 3, config 2 gives "$01C3T2". X1 gives a
                        // single hex digit for channels 0..15, so channel 10 is sent as "A".
                        cmd = string.Format("${0:X2}C{1:X1}T{2:X1}", io.netAddress, chIndex, config);
                    }
                    else
                    {
                        // The slot form inserts S and the slot digit after the address, e.g. slot
                        // 2 gives "$01S2C3T2".
                        cmd = string.Format("${0:X2}S{1:X1}C{2:X1}T{3:X1}", io.netAddress, io.slotLocate, chIndex, config);
                    }
                    p.cmd = cmd;
                    // When the module keeps an offline command list and is not flagged remote8K,
                    // the command is registered in that list under CH<n>_PWM_TRIGSTATE before
                    // anything is sent.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int index = -1;
                        string key = string.Empty;
                        // The key drops the leading '$' and the two address digits, so "$01C3T2"
                        // is stored under "C3T2".
                        key = cmd.Substring(3);
                        string setCmd = string.Empty;
                        setCmd = string.Format("CH{0}_PWM_TRIGSTATE", chIndex);
                        // The second argument is the hex code of the command's first character:
                        // '$' is 0x24, giving "24". SetCmd reports the entry position through
                        // index and may fill rec.
                        io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(cmd[0])), setCmd, key, ref rec);
                        // A negative index means the list has no such entry. This only decides the
                        // result while offline, because a live send below replaces errCode.
                        if (index < 0)
                        {
                            errCode = (short)TypeSELLAVIA.PortStatus.DEVICE_NOT_SUPPORTED;
                        }
                        else
                        {
                            errCode = (short)TypeSELLAVIA.PortStatus.SUCCESS;
                        }
                    }
                    // Online, the live reply replaces both errCode and rec from the list step.
                    // Offline, the list outcome and its rec stand as the result.
                    if (!io.isOffline)
                    {
                        errCode = io.doDCONCmd(p, ref dummy, p.cmd, ref rec, ref errStatus);
                    }
                    if (errCode == (short)TypeSELLAVIA.PortStatus.SUCCESS)
                    {
                        p.responseTime = errStatus;
                        p.rec = rec;
                        // A DCON acknowledgement starts with '!'. Any other first character turns
                        // a transport success into FORMAT_ERROR.
                        if (rec[0] != '!')
                        {
                            errCode = (short)TypeSELLAVIA.PortStatus.FORMAT_ERROR;
                        }
                    }
                    break;
                case (short)TypeSELLAVIA.UseProtocol.RTU:
                case (short)TypeSELLAVIA.UseProtocol.ASCII:
                case (short)TypeSELLAVIA.UseProtocol.TCP:
                    {
                        ushort startAddr = 0;
                        ushort substance = 0;

                        p.cmdType = (short)TypeSELLAVIA.CmdType.SET;
                        // The Modbus side spreads the setting over two coils: an enable coil
                        // looked up as ENABLE_DI_TRIGGER, then a mode coil looked up as
                        // DI_TRIGGER_STATE.
                        p.cmdName = TypeSELLAVIA.Var.CHStr(chIndex) + "ENABLE_DI_TRIGGER";
                        // GetModbus fills startAddr and substance from the table for the current
                        // p.cmdName. When it returns false, the miss is logged and a raw frame is
                        // sent.
                        if (!ModbusTable.GetModbus(io, ref p, ref startAddr, ref substance))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            
                            // In the fallback frame startAddr holds the function code. 5 is the
                            // Modbus write-single-coil function.
                            startAddr = 5;

                            if (config == 0)
                            {
                                // Frame layout: slave address, function, coil address high byte 03
                                // and low byte 0x80 plus channel, then the value. Channel 3
                                // disabled gives "01 05 03 83 00 00", which clears coil 0x0383.
                                p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 00", io.netAddress, startAddr, 128+chIndex);
                            }
                            else
                            {
                                // Any nonzero config sets the enable coil with FF 00, the Modbus
                                // "on" value for a single coil.
                                p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} ff 00", io.netAddress, startAddr, 128+chIndex);
                            }

                            // The text frame is converted to bytes, and the send length is taken
                            // from that array. The 1024-byte buffer receives the reply.
                            byte[] testDataEx = Protocol.ModbusStrToByte(p.cmd);
                            short sendLen3 = (short)testDataEx.Length;
                            byte[] returnByte20 = new byte[1024];

                            // dummy comes back holding the reply byte count, so only the received
                            // bytes are rendered into p.rec.
                            errCode = io.doModbusCmd(p, sendLen3, testDataEx, ref dummy, returnByte20, ref errStatus);
                            if (errCode == (short)TypeSELLAVIA.PortStatus.SUCCESS)
                            {
                                p.responseTime = errStatus;
                                p.rec = Protocol.ModbusByteToStr(returnByte20, dummy);
                                errCode = (short)TypeSELLAVIA.PortStatus.SUCCESS;
                            }
                            else
                            {
                                // A failed send still records the response time and whatever reply
                                // bytes arrived.
                                p.responseTime = errStatus;
                                p.rec = Protocol.ModbusByteToStr(returnByte20, dummy);
                            }
                        }
                        else
                        {
                            if (config == 0)
                            {
                                // Table path: the enable coil at substance is cleared for config 0
                                // and set for any other value.
                                errCode = ModFun.modWriteSingleCoil(io, ref p, substance, false);
                            }
                            else
                            {
                                errCode = ModFun.modWriteSingleCoil(io, ref p, substance, true);
                            }
                        }

                        // This name selects the mode coil entry for the second lookup.
                        p.cmdType = (short)TypeSELLAVIA.CmdType.SET;
                        p.cmdName = TypeSELLAVIA.Var.CHStr(chIndex) + "DI_TRIGGER_STATE";
                        // The mode coil is written only when the channel is being enabled. With
                        // config 0 the mode coil is left as it was, and errCode keeps the enable
                        // write's result.
                        if (config > 0)
                        {
                            if (!ModbusTable.GetModbus(io, ref p, ref startAddr, ref substance))
                            {
                                Document.TLog(io.module.ID, p.cmdName + " not supported");

                                // The mode coil is inverted relative to config: 2 (hardware)
                                // writes 00 00, and 1 or any other positive value writes FF 00.
                                // GetPWMDITriggerConfig reads this coil the same way, 1 as
                                // software and 0 as hardware.
                                if (config == 2)
                                {
                                    // The mode coil sits at 0x03A0 plus the channel (160 is 0xA0),
                                    // so channel 3 in hardware mode gives "01 05 03 A3 00 00" when
                                    // startAddr is 5.
                                    p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 00", io.netAddress, startAddr, 160+chIndex);
                                }
                                else
                                {
                                    p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} ff 00", io.netAddress, startAddr, 160+chIndex);
                                }

                                byte[] testDataEx = Protocol.ModbusStrToByte(p.cmd);
                                short sendLen4 = (short)testDataEx.Length;
                                byte[] returnByte20 = new byte[1024];

                                // This result replaces the enable write's code, so for config
                                // above 0 the returned value reflects the mode write only.
                                errCode = io.doModbusCmd(p, sendLen4, testDataEx, ref dummy, returnByte20, ref errStatus);
                                if (errCode == (short)TypeSELLAVIA.PortStatus.SUCCESS)
                                {
                                    p.responseTime = errStatus;
                                    p.rec = Protocol.ModbusByteToStr(returnByte20, dummy);
                                    errCode = (short)TypeSELLAVIA.PortStatus.SUCCESS;
                                }
                                else
                                {
                                    p.responseTime = errStatus;
                                    p.rec = Protocol.ModbusByteToStr(returnByte20, dummy);
                                }
                            }
                            else
                            {
                                // Table path, same mapping: hardware clears the mode coil at
                                // substance, and software sets it.
                                if (config == 2)
                                {
                                    errCode = ModFun.modWriteSingleCoil(io, ref p, substance, false);
                                }
                                else
                                {
                                    errCode = ModFun.modWriteSingleCoil(io, ref p, substance, true);
                                }
                            }
                        }
                    }
                    break;
                default:
                    // Any other protocol value sends nothing and returns UNDEFINED.
                    errCode = (short)TypeSELLAVIA.PortStatus.UNDEFINED;
                    break;
            }
            return errCode;
        }
        #endregion

        #region GetPWMDITriggerConfig 取得頻率測量開始關閉狀態
        /// <summary>
        /// 取得頻率測量開始與關閉狀態
        /// </summary>
        /// <param name="If:io">模組IO消息</param>
        /// <param name="If:p">命令消息</param>
        /// <param name="chIndex">通道數:0..15</param>
        /// <param name="config">通道的監控狀態:0-Disable,1-Software,2-Hardware</param>
        /// <returns></returns>
        public static short GetPWMDITriggerConfig(IO.CIO io, ref IO.CmdDebug p, short chIndex, ref short config)
        {
            short errCode = (short)TypeSELLAVIA.PortStatus.SUCCESS;
            short len = 0;
            short errStatus = 0;
            int index = -1;
            // str1 is indexed by the config value itself (0, 1 or 2) to produce the description
            // stored through UpdateDescr.
            string[] str1 = new string[3] { "Disable", "Software", "Hardware" };
            string descr = string.Empty;

            p.cmdType = (short)TypeSELLAVIA.CmdType.GET;
            p.cmdName = TypeSELLAVIA.Var.CHStr(chIndex)+"DI_TRIGGER_CONFIG";

            // Protocol values up to DCON take the ASCII path, and every other value takes the
            // Modbus path. Unlike the setter, this method has no UNDEFINED result.
            if (io.useProtocol <= (short)TypeSELLAVIA.UseProtocol.DCON)
            {
                //$AAC<Ch>T
                string cmd = string.Empty;
                string rec = string.Empty;
                string key = string.Empty;
                string setCmd = string.Empty;

                if (io.module.moduleType == (short)TypeSELLAVIA.ModuleType.NON_SLOT)
                {
                    // The query carries no value, e.g. "$01C3T" for address 1, channel 3.
                    cmd = string.Format("${0:X2}C{1:X1}T", io.netAddress, chIndex);
                }
                else
                {
                    cmd = string.Format("${0:X2}S{1:X1}C{2:X1}T", io.netAddress, io.slotLocate, chIndex);
                }
                p.cmd = cmd;
                // With an offline list, the stored set command is turned into a reply of the same
                // shape a live module gives, so the parsing below serves both cases.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    index = -1;
                    key = string.Empty;
                    key = string.Format("CH{0}_PWM_TRIGSTATE", chIndex);
                    // GetCmd returns the stored command text for the key and its position in the
                    // list. Empty text or a negative index means DEVICE_NOT_SUPPORTED.
                    setCmd = io.GetCmd(key, ref index);
                    if (setCmd == string.Empty || index < 0)
                    {
                        errCode = (short)TypeSELLAVIA.PortStatus.DEVICE_NOT_SUPPORTED;
                    }
                    else
                    {
                        // Stored commands are hex-coded text, as rebuilt further down, e.g.
                        // "24C3T121F". The two characters before the last give "21", which as a
                        // byte is '!', so the synthesized reply starts with the acknowledgement
                        // character.
                        string addrCharStr = Convert.ToChar(Convert.ToByte(setCmd.Substring(setCmd.Length - 3, 2), 16)).ToString();
                        // Position 5 holds the stored value when the channel is one hex digit: in
                        // "24C3T121F" it is "1".
                        string hwDisableStr = setCmd.Substring(5, 1);
                        // The synthesized reply is '!' plus the two-digit address plus the value,
                        // e.g. "!011" for address 1.
                        rec = string.Format("{0}{1:X2}{2}", addrCharStr, io.netAddress, hwDisableStr);
                        errCode = (short)TypeSELLAVIA.PortStatus.SUCCESS;
                    }
                }
                // Online, the live reply replaces the synthesized one and its error code.
                if (!io.isOffline)
                {
                    errCode = io.doDCONCmd(p, ref len, p.cmd, ref rec, ref errStatus);
                }
                if (errCode == (short)TypeSELLAVIA.PortStatus.SUCCESS)
                {
                    p.responseTime = errStatus;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        // Position 3 follows the '!' and the two address digits: "!011" gives
                        // config 1. Convert.ToInt16 throws FormatException if that character is
                        // not a digit.
                        config = Convert.ToInt16(rec.Substring(3, 1));
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            index = -1;
                            key = string.Empty;
                            key = string.Format("CH{0}_PWM_TRIGSTATE", chIndex);
                            // GetCmd is called again only to get index for UpdateCmd. The text it
                            // returns is replaced on the next lines.
                            setCmd = io.GetCmd(key, ref index);
                            string obj = rec.Substring(3);
                            // The stored command is rebuilt from the reply as "24", C, the hex
                            // channel, T, the reply value, then "21F". Channel 3 with reply "!012"
                            // becomes "24C3T221F".
                            setCmd = "24C" + chIndex.ToString("X") + "T" + obj + "21F";
                            io.UpdateCmd(ref index, key, setCmd);
                            // The description is the str1 text for the parsed value and is stored
                            // under the same list key.
                            descr = str1[config];
                            io.UpdateDescr(ref io, key, descr);
                        }
                        errCode = (short)TypeSELLAVIA.PortStatus.SUCCESS;
                    }
                    else
                    {
                        errCode = (short)TypeSELLAVIA.PortStatus.FORMAT_ERROR;
                    }
                }
            }
            else
            {
                ushort startAddr = 0;
                ushort substance = 0;

                p.cmdType = (short)TypeSELLAVIA.CmdType.GET;
                p.cmdName = TypeSELLAVIA.Var.CHStr(chIndex) + "ENABLE_DI_TRIGGER";
                // On Modbus, the enable coil is read first, and the mode coil is read only when
                // the channel is enabled.
                if (!ModbusTable.GetModbus(io, ref p, ref startAddr, ref substance))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // With no table entry, the fallback frame uses function 1 to read the single
                    // enable coil at 0x0380 plus the channel. This is the same enable coil the set
                    // method writes.
                    startAddr = 1;
                    p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 01", io.netAddress, startAddr, 128+chIndex);
                    byte[] testData = Protocol.ModbusStrToByte(p.cmd);
                    short sendLen = (short)testData.Length;
                    byte[] returnByte = new byte[1024];

                    errCode = io.doModbusCmd(p, sendLen, testData, ref len, returnByte, ref errStatus);
                    if (errCode == (short)TypeSELLAVIA.PortStatus.SUCCESS)
                    {
                        // Byte 3 of the reply is the first data byte, after the address, function
                        // code and byte count. Its lowest bit is the requested coil. When the
                        // channel is enabled, its software/hardware coil at 0x03A0 plus the
                        // channel is read next, where 1 means software and 0 means hardware.
                        byte[] bin = new byte[8];
                        Protocol.toBinary(returnByte[3], 8, bin);
                        if (bin[0] == 0)
                        {
                            config = 0;
                        }

                        p.responseTime = errStatus;
                        p.rec = Protocol.ModbusByteToStr(returnByte, len);
                        errCode = (short)TypeSELLAVIA.PortStatus.SUCCESS;
                        if (bin[0] == 1)
                        {
                            // Example for address 1, channel 3: "01 01 03 A3 00 01" reads one coil
                            // at 0x03A3. The reply reuses returnByte and bin.
                            p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 01", io.netAddress, startAddr, 160+chIndex);
                            testData = Protocol.ModbusStrToByte(p.cmd);
                            errCode = io.doModbusCmd(p, (short)testData.Length, testData, ref len, returnByte, ref errStatus);
                            if (errCode == (short)TypeSELLAVIA.PortStatus.SUCCESS)
                            {
                                Protocol.toBinary(returnByte[3], 8, bin);
                                // A mode bit of 1 gives config 1 (software), and 0 gives config 2
                                // (hardware). If this second read fails, config keeps the caller's
                                // value and the error is returned.
                                config = (short)(bin[0] == 1 ? 1 : 2);
                            }
                            p.responseTime = errStatus;
                            p.rec = Protocol.ModbusByteToStr(returnByte, len);
                        }
                    }
                    else
                    {
                        p.responseTime = errStatus;
                        p.rec = Protocol.ModbusByteToStr(returnByte, len);
                    }
                }
                else
                {
                    byte[] data1 = new byte[1];
                    short quantity = 1;
                    short srcvc = 0;
                    short disable = 0;

                    // Table path: one coil is read into data1 at the address the lookup supplied.
                    errCode = (short)ModFun.modReadCoils(io, ref p, startAddr, substance, quantity, 1, data1);
                    if (errCode == (short)TypeSELLAVIA.PortStatus.SUCCESS)
                    {
                        disable = data1[0];
                        // Only a value of exactly 1 counts as enabled and leads to the mode coil
                        // read. Any other value gives config 0.
                        if (disable == 1)
                        {
                            p.cmdType = (short)TypeSELLAVIA.CmdType.GET;
                            p.cmdName = TypeSELLAVIA.Var.CHStr(chIndex) + "DI_TRIGGER_STATE";
                            // A failed lookup or read of the mode coil is returned and config keeps
                            // the caller's value, as when the enable read fails.
                            if (!ModbusTable.GetModbus(io, ref p, ref startAddr, ref substance))
                            {
                                errCode = (short)TypeSELLAVIA.PortStatus.DEVICE_NOT_SUPPORTED;
                            }
                            else
                            {
                                errCode = (short)ModFun.modReadCoils(io, ref p, startAddr, substance, quantity, 1, data1);
                            }
                            if (errCode == (short)TypeSELLAVIA.PortStatus.SUCCESS)
                            {
                                srcvc = data1[0];
                                // Mode coil 1 means software, and anything else means hardware,
                                // mirroring the mapping the setter writes.
                                if (srcvc == 1)
                                {
                                    config = 1; //Software enable
                                }
                                else
                                {
                                    config = 2; //Hardware enable
                                }
                            }
                        }
                        else
                        {
                            config = 0; //Disable
                        }
                    }
                }
                // The description is stored under p.cmdName as the last lookup left it. That is
                // ENABLE_DI_TRIGGER when the channel is disabled or the enable step failed, and
                // DI_TRIGGER_STATE once the mode coil was looked up.
                descr = str1[config];
                io.UpdateDescr(ref io, p.cmdName, descr);
                // Until the first full update has finished, the value just read is written back
                // through SetPWMDITriggerConfig using a fresh SET record flagged needUpdateSetCmd.
                // Its return code is ignored, and the caller's p is not touched.
                if (!io.hasFinishFirstUpdate)
                {
                    IO.CmdDebug pSet = new IO.CmdDebug("SET");
                    pSet.needUpdateSetCmd = true;
                    SetPWMDITriggerConfig(io, ref pSet, chIndex, config);
                    pSet.needUpdateSetCmd = false;
                }
            }

            return errCode;
        }
        #endregion

        #region SetPWMStart 設定啟動與關閉頻率測量模組
        /// <summary>
        /// 設定啟動與關閉模組
        /// </summary>
        /// <param name="If:io">模組IO消息</param>
        /// <param name="If:p">命令消息</param>
        /// <param name="enStatus">啟動或關閉</param>
        /// <returns></returns>
        public static short SetPWMStart(IO.CIO io, ref IO.CmdDebug p, uint enStatus)
        {
            short errCode = (short)TypeSELLAVIA.PortStatus.SUCCESS;
            short dummy = 0;
            short errStatus = 0;
            // DO marks this as an action rather than a stored setting, and PWM is the table name
            // the Modbus branch looks up.
            p.cmdType = (short)TypeSELLAVIA.CmdType.DO;
            p.cmdName = "PWM";
            switch (io.useProtocol)
            {
                case (short)TypeSELLAVIA.UseProtocol.AUTO:
                case (short)TypeSELLAVIA.UseProtocol.DCON:
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)TypeSELLAVIA.ModuleType.NON_SLOT)
                    {
                        // The module ID picks the hex width of enStatus. ID 708816 uses four
                        // digits, ID 608832 uses eight, and other non-slot modules use two.
                        // enStatus 5 on 708816 at address 1 gives "@01DO0005". The X format sets a
                        // minimum width, so larger values are not cut.
                        if (io.module.ID == "708816")
                        {
                            cmd = string.Format("@{0:X2}DO{1:X4}", io.netAddress, enStatus);
                        }
                        else if (io.module.ID == "608832")
                        {
                            cmd = string.Format("@{0:X2}DO{1:X8}", io.netAddress, enStatus);
                        }
                        else
                        {
                            cmd = string.Format("@{0:X2}DO{1:X2}", io.netAddress, enStatus);
                        }
                    }
                    else
                    {
                        // The slot form always uses two hex digits for enStatus, and writes the
                        // slot number in decimal because {1} has no X format.
                        cmd = string.Format("@{0:X2}S{1}DO{2:X2}", io.netAddress, io.slotLocate, enStatus);
                    }
                    p.cmd = cmd;
                    // Offline, the call succeeds with the local reply "!01" without contacting the
                    // module. p.rec and p.responseTime are not updated.
                    if (io.isOffline)
                    {
                        errCode = (short)TypeSELLAVIA.PortStatus.SUCCESS;
                        rec = "!01";
                    }
                    else
                    {
                        // A successful send is accepted without checking the reply's first
                        // character.
                        errCode = io.doDCONCmd(p, ref dummy, cmd, ref rec, ref errStatus);
                        if (errCode == (short)TypeSELLAVIA.PortStatus.SUCCESS)
                        {
                            p.responseTime = errStatus;
                            p.rec = rec;
                        }
                        else 
                        {
                            // A '?' reply means the module refused the command. When the host
                            // watchdog timeout is flagged and the IO is not quitting, a config
                            // event tells the user to clear the watchdog status first. Other
                            // failures return doDCONCmd's own code.
                            if (rec[0] == '?')
                            {
                                if (io.wdtTimeout && !io.quit)
                                {
                                    EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                                }
                                errCode = (short)TypeSELLAVIA.PortStatus.FORMAT_ERROR;
                            }
                        }
                    }
                    break;
                case (short)TypeSELLAVIA.UseProtocol.RTU:
                case (short)TypeSELLAVIA.UseProtocol.ASCII:
                case (short)TypeSELLAVIA.UseProtocol.TCP:
                    ushort startAddr = 0;
                    ushort substance = 0;

                    if (!ModbusTable.GetModbus(io, ref p, ref startAddr, ref substance))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // With no table entry, the fallback frame uses function 15 to write
                        // multiple coils from address 0. It sends the channel count as the
                        // quantity, the byte count those channels need, and one byte of enStatus
                        // per eight channels, low byte first.
                        startAddr = 15;

                        short byteCount = (short)toByte(io.module.pwmCh);

                        // Example: address 1, pwmCh 8 and a byte count of 1 give "01 0F 00 00 00
                        // 08 01", and the loop then appends the data bytes.
                        p.cmd = string.Format("{0:X2} {1:X2} 00 00 00 {2:X2} {3:X2}", io.netAddress, startAddr, io.module.pwmCh, byteCount);
                        for (int J = 0; J < byteCount; J++)
                        {
                            // Byte J carries bits 8J to 8J+7 of enStatus, so 0x0305 over two bytes
                            // appends " 05 03".
                            p.cmd += string.Format(" {0:X2}", (enStatus >> (J * 8)) & 0xff);
                        }

                        byte[] testData = Protocol.ModbusStrToByte(p.cmd);
                        short sendLen = (short)testData.Length;
                        byte[] returnByte = new byte[1024];

                        errCode = io.doModbusCmd(p, sendLen, testData, ref dummy, returnByte, ref errStatus);
                        if (errCode == (short)TypeSELLAVIA.PortStatus.SUCCESS)
                        {                            
                            // The watchdog event is raised after both success and failure,
                            // whenever io.wdtTimeout is set and io.quit is not.
                            if (io.wdtTimeout && !io.quit)
                            {
                                EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                            }                            
                            p.responseTime = errStatus;
                            p.rec = Protocol.ModbusByteToStr(returnByte, dummy);
                            errCode = (short)TypeSELLAVIA.PortStatus.SUCCESS;
                        }
                        else
                        {
                            if (io.wdtTimeout && !io.quit)
                            {
                                EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                            }      
                            p.responseTime = errStatus;
                            p.rec = Protocol.ModbusByteToStr(returnByte, dummy);
                        }

                    }
                    else
                    {
                        // Table path: enStatus is packed the same way, low byte first, into nCount
                        // bytes and written with quantity equal to the channel count.
                        byte nCount = 0;
                        nCount = (byte)toByte(io.module.pwmCh);
                        byte[] data = new byte[nCount];
                        int J;
                        for (J = 0; J < nCount; J++)
                        {
                            data[J] = (byte)((enStatus >> (J*8)) & (int)0xff);
                        }
                        short quantity = (short)io.module.pwmCh;
                        // The watchdog check below runs after both outcomes, the same as in the
                        // fallback.
                        errCode = ModFun.modWriteCoils(io, ref p, substance, quantity, nCount, data);
                        if (errCode == (short)TypeSELLAVIA.PortStatus.SUCCESS)
                        {
                            if (io.wdtTimeout && !io.quit)
                            {
                                EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                            }
                        }
                        else
                        {
                            if (io.wdtTimeout && !io.quit)
                            {
                                EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                            }    
                        }
                    }
                    break;
                default:
                    errCode = (short)TypeSELLAVIA.PortStatus.UNDEFINED;
                    break;
            }
            return errCode;
        }
        #endregion

        #region SetPWMSynChannel 設定頻率測量計數器通道啟動與關閉同步狀態
        /// <summary>
        /// 設定頻率測量計數器通道啟動與關閉同步狀態
        /// </summary>
        /// <param name="If:io">模組IO消息</param>
        /// <param name="If:p">命令消息</param>
        /// <param name="chIndex">頻率測量通道號:0~15</param>
        /// <param name="startEnStatus">頻率測量通道啟動同步狀態:0，1</param>
        /// <param name="stopEnStatus">頻率測量通道關閉同步狀態:0，1</param>
        /// <returns></returns>
        public static short SetPWMSynChannel(IO.CIO io, ref IO.CmdDebug p, short chIndex, short startEnStatus, short stopEnStatus)
        {
            short errCode = (short)TypeSELLAVIA.PortStatus.SUCCESS;
            short dummy = 0;
            short errStatus = 0;

            p.cmdType = (short)TypeSELLAVIA.CmdType.SET;
            // This name is used on the DCON path. The Modbus branch renames p.cmdName for its
            // start and stop coils.
            p.cmdName = TypeSELLAVIA.Var.CHStr(chIndex) + "_PWM_SYNCSTATE";
            switch (io.useProtocol)
            {
                case (short)TypeSELLAVIA.UseProtocol.AUTO:
                case (short)TypeSELLAVIA.UseProtocol.DCON:
                    string cmd = string.Empty;
                    string rec = string.Empty;

                    if (io.module.moduleType == (short)TypeSELLAVIA.ModuleType.NON_SLOT)
                    {
                        if (io.module.ID == "708816")
                        {
                            // Module 708816 uses a one-digit channel, start masked to 0 or 1, and
                            // stopEnStatus appended unmasked. Channel 3, start 1, stop 0 gives
                            // "$01C3N10".
                            cmd = string.Format("${0:X2}C{1:X1}N{2:X}{3:X}", io.netAddress, chIndex, startEnStatus & 1, stopEnStatus);
                        }
                        else if (io.module.ID == "608832")
                        {
                            // Module 608832 uses a two-digit channel, so the same values give
                            // "$01C03N10".
                            cmd = string.Format("${0:X2}C{1:X2}N{2:X}{3:X}", io.netAddress, chIndex, startEnStatus & 1, stopEnStatus);
                        }
                        else
                        {
                            // Other non-slot modules and the slot form carry only the start bit,
                            // so stopEnStatus is not sent.
                            cmd = string.Format("${0:X2}C{1:X1}N{2}", io.netAddress, chIndex, startEnStatus & 1);
                        }
                    }
                    else
                    {
                        cmd = string.Format("${0:X2}S{1:X1}C{2:X1}N{3}", io.netAddress, io.slotLocate, chIndex, startEnStatus & 1);
                    }
                    p.cmd = cmd;
                    // The command is registered in the offline list under CH<n>_PWM_SYNCSTATE with
                    // the text after the address as key, e.g. "C3N10".
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int index = -1;
                        string key = string.Empty;
                        key = cmd.Substring(3);
                        string setCmd = string.Empty;
                        setCmd = string.Format("CH{0}_PWM_SYNCSTATE", chIndex);
                        io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(cmd[0])), setCmd, key, ref rec);
                        if (index < 0)
                        {
                            errCode = (short)TypeSELLAVIA.PortStatus.DEVICE_NOT_SUPPORTED;
                        }
                        else
                        {
                            errCode = (short)TypeSELLAVIA.PortStatus.SUCCESS;
                        }
                    }
                    // Online, the live reply replaces the list result. On success the reply must
                    // start with '!'.
                    if (!io.isOffline)
                    {
                        errCode = io.doDCONCmd(p, ref dummy, p.cmd, ref rec, ref errStatus);
                    }
                    if (errCode == (short)TypeSELLAVIA.PortStatus.SUCCESS)
                    {
                        p.responseTime = errStatus;
                        p.rec = rec;
                        if (rec[0] != '!')
                        {
                            errCode = (short)TypeSELLAVIA.PortStatus.FORMAT_ERROR;
                        }
                    }
                    break;
                case (short)TypeSELLAVIA.UseProtocol.RTU:
                case (short)TypeSELLAVIA.UseProtocol.ASCII:
                case (short)TypeSELLAVIA.UseProtocol.TCP:
                    {
                        ushort startAddr = 0;
                        ushort substance = 0;

                        // On Modbus the start and stop flags are separate coils. The start coil is
                        // written whenever the table has an entry, and a miss only logs.
                        p.cmdName = TypeSELLAVIA.Var.CHStr(chIndex) + "SYNC_START_PWM";
                        if (ModbusTable.GetModbus(io, ref p, ref startAddr, ref substance))
                        {
                            // Only exactly 1 sets the start coil, and any other value clears it.
                            if (startEnStatus == 1)
                            {
                                errCode = ModFun.modWriteSingleCoil(io, ref p, substance, true);
                            }
                            else
                            {
                                errCode = ModFun.modWriteSingleCoil(io, ref p, substance, false);
                            }
                        }
                        else
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }

                        p.cmdName = TypeSELLAVIA.Var.CHStr(chIndex) + "SYNC_STOP_PWM";
                        // The stop coil is handled only for IDs containing 708816 or equal to
                        // 608832, and other modules log it as unsupported. For those two modules a
                        // table miss is silent. The stop write's code replaces the start write's,
                        // and if no write happens the initial SUCCESS is returned.
                        if (io.module.ID.IndexOf("708816") >= 0 || io.module.ID == "608832")
                        {
                            if (ModbusTable.GetModbus(io, ref p, ref startAddr, ref substance))
                            {
                                if (stopEnStatus == 1)
                                {
                                    errCode = ModFun.modWriteSingleCoil(io, ref p, substance, true);
                                }
                                else
                                {
                                    errCode = ModFun.modWriteSingleCoil(io, ref p, substance, false);
                                }
                            }
                        }
                        else
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }
                    }
                    break;
                default:
                    errCode = (short)TypeSELLAVIA.PortStatus.UNDEFINED;
                    break;
            }
            return errCode;
        }
        #endregion

        #region GetPWMSynChannel 取得頻率測量計數器通道啟動與關閉同步狀態
        /// <summary>
        /// 取得頻率測量計數器通道啟動與關閉同步狀態
        /// </summary>
        /// <param name="If:io">模組IO消息</param>
        /// <param name="If:p">命令消息</param>
        /// <param name="chIndex">頻率測量通道號:0~15</param>
        /// <param name="startEnStatus">頻率測量通道啟動同步狀態:0，1</param>
        /// <param name="stopEnStatus">頻率測量通道關閉同步狀態:0，1</param>
        /// <returns></returns>
        public static short GetPWMSynChannel(IO.CIO io, ref IO.CmdDebug p, short chIndex, ref short startEnStatus, ref short stopEnStatus)
        {
            short errCode = (short)TypeSELLAVIA.PortStatus.SUCCESS;
            short len = 0;
            short errStatus = 0;
            string descr = string.Empty;
            int index = -1;
            string key = string.Empty;
            string setCmd = string.Empty;

            p.cmdType = (short)TypeSELLAVIA.CmdType.GET;
            p.cmdName = TypeSELLAVIA.Var.CHStr(chIndex) + "PWM_SYNCSTATE";
            if (io.useProtocol <= (short)TypeSELLAVIA.UseProtocol.DCON)
            {
                string cmd = string.Empty;
                string rec = string.Empty;

                if (io.module.moduleType == (short)TypeSELLAVIA.ModuleType.NON_SLOT)
                {
                    // Modules with more than 16 channels use a two-digit channel, e.g. "$01C03N",
                    // and others use one digit, e.g. "$01C3N".
                    if (io.module.pwmCh > 16)
                    {
                        cmd = string.Format("${0:X2}C{1:X2}N", io.netAddress, chIndex);
                    }
                    else
                    {
                        cmd = string.Format("${0:X2}C{1:X1}N", io.netAddress, chIndex);
                    }
                }
                else
                {
                    cmd = string.Format("${0:X2}S{1:X1}C{2:X1}N", io.netAddress, io.slotLocate, chIndex);
                }
                p.cmd = cmd;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    index = -1;
                    key = string.Empty;
                    key = string.Format("CH{0}_PWM_SYNCSTATE", chIndex);
                    setCmd = io.GetCmd(key, ref index);
                    if (setCmd == string.Empty || index < 0)
                    {
                        errCode = (short)TypeSELLAVIA.PortStatus.DEVICE_NOT_SUPPORTED;
                    }
                    else
                    {
                        // As in the trigger query, the two characters before the stored command's
                        // last one yield the '!' of the synthesized reply.
                        string addrCharStr = Convert.ToChar(Convert.ToByte(setCmd.Substring(setCmd.Length - 3, 2), 16)).ToString();
                        string syncStatus = string.Empty;
                        // Where the value sits depends on the ID. For 708816 it is two digits
                        // (start, stop) at position 5 after a one-digit channel: "24C3N1021F"
                        // gives "10". For 608832 it is two digits at position 6 after a two-digit
                        // channel: "24C03N1021F" gives "10". Other modules use one digit at
                        // position 5.
                        if (io.module.ID.IndexOf("708816") >= 0)
                        {
                            syncStatus = setCmd.Substring(5, 2);
                        }
                        else if (io.module.ID.IndexOf("608832") >= 0)
                        {
                            syncStatus = setCmd.Substring(6, 2);
                        }
                        else
                        {
                            syncStatus = setCmd.Substring(5, 1);
                        }
                        // The result matches a live reply, e.g. "!0110" for address 1 with start 1
                        // and stop 0.
                        rec = string.Format("{0}{1:X2}{2}", addrCharStr, io.netAddress, syncStatus);
                        errCode = (short)TypeSELLAVIA.PortStatus.SUCCESS;
                    }
                }
                if (!io.isOffline)
                {
                    errCode = io.doDCONCmd(p, ref len, p.cmd, ref rec, ref errStatus);
                }
                if (errCode == (short)TypeSELLAVIA.PortStatus.SUCCESS)
                {
                    p.responseTime = errStatus;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        // With 16 or more channels the reply holds start at position 3 and stop at
                        // position 4, so "!0110" gives start 1 and stop 0. Smaller modules return
                        // the start flag only.
                        if (io.module.pwmCh >= 16)
                        {
                            startEnStatus = Convert.ToInt16(rec.Substring(3, 1)); //Start Status
                            stopEnStatus = Convert.ToInt16(rec.Substring(4, 1));  //Stop Status
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                index = -1;
                                key = string.Empty;
                                key = string.Format("CH{0}_PWM_SYNCSTATE", chIndex);
                                setCmd = io.GetCmd(key, ref index);
                                string obj = rec.Substring(3);
                                // The stored channel width follows the same rule as the query,
                                // more than 16 channels giving two digits: channel 3 on a
                                // 32-channel module is stored as "24C03N1021F".
                                if (io.module.pwmCh > 16)
                                {
                                    setCmd = "24C" + chIndex.ToString("X2") + "N" + obj + "21F";
                                }
                                else
                                {
                                    setCmd = "24C" + chIndex.ToString("X") + "N" + obj + "21F";
                                }
                                io.UpdateCmd(ref index, key, setCmd);
                            }
                            // For two-flag modules the description reads, e.g., "Start Enable 1,
                            // Stop Enable 0".
                            descr = "Start Enable " + startEnStatus.ToString("X") + ", Stop Enable " + stopEnStatus.ToString("X");
                            io.UpdateDescr(ref io, key, descr);
                        }
                        else
                        {
                            startEnStatus = Convert.ToInt16(rec.Substring(3, 1)); //Start Status
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                index = -1;
                                key = string.Empty;
                                key = string.Format("CH{0}_PWM_SYNCSTATE", chIndex);
                                setCmd = io.GetCmd(key, ref index);
                                string obj = rec.Substring(3);
                                setCmd = "24C" + chIndex.ToString("X") + "N" + obj + "21F";
                                io.UpdateCmd(ref index, key, setCmd);
                            }
                            // Single-flag modules store the start flag as two hex digits, e.g.
                            // "01".
                            descr = startEnStatus.ToString("X2");
                            io.UpdateDescr(ref io, key, descr);
                        }
                        errCode = (short)TypeSELLAVIA.PortStatus.SUCCESS;
                    }
                    else
                    {
                        errCode = (short)TypeSELLAVIA.PortStatus.FORMAT_ERROR;
                    }
                }
            }
            else
            {
                ushort startAddr = 0;
                ushort substance = 0;                
                // Modbus: the start coil is read first. A table miss logs and leaves startEnStatus
                // at the caller's value.
                p.cmdName = TypeSELLAVIA.Var.CHStr(chIndex) + "SYNC_START_PWM";
                if (ModbusTable.GetModbus(io, ref p, ref startAddr, ref substance))
                {
                    byte[] data1 = new byte[1];
                    short quantity = 1;
                    errCode = (short)ModFun.modReadCoils(io, ref p, startAddr, substance, quantity, 1, data1);
                    if (errCode == (short)TypeSELLAVIA.PortStatus.SUCCESS)
                    {
                        startEnStatus = data1[0];
                    }
                }
                else
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }
                // The description is written even when the read failed, using whatever value
                // startEnStatus holds.
                descr = startEnStatus.ToString("X2");
                io.UpdateDescr(ref io, p.cmdName, descr);

                p.cmdName = TypeSELLAVIA.Var.CHStr(chIndex) + "SYNC_STOP_PWM";
                // The stop coil is read only on modules with 16 or more channels. Its read code
                // replaces the start read's code, and the first-update write-back below also
                // happens only in this block.
                if (io.module.pwmCh >= 16)
                {
                    if (ModbusTable.GetModbus(io, ref p, ref startAddr, ref substance))
                    {
                        byte[] data1 = new byte[1];
                        short quantity = 1;
                        errCode = (short)ModFun.modReadCoils(io, ref p, startAddr, substance, quantity, 1, data1);
                        if (errCode == (short)TypeSELLAVIA.PortStatus.SUCCESS)
                        {
                            stopEnStatus = data1[0];
                        }
                    }
                    else
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    descr = stopEnStatus.ToString("X2");
                    io.UpdateDescr(ref io, p.cmdName, descr);
                    if (!io.hasFinishFirstUpdate)
                    {
                        // Both flags just read are replayed through SetPWMSynChannel on a fresh
                        // SET record flagged needUpdateSetCmd. Its return code is ignored.
                        IO.CmdDebug pSet = new IO.CmdDebug("SET");
                        pSet.needUpdateSetCmd = true;
                        SetPWMSynChannel(io, ref pSet, chIndex, startEnStatus, stopEnStatus);
                        pSet.needUpdateSetCmd = false;
                    }
                }
            }

            return errCode;
        }
        #endregion

        #region SyncPWMStart 設定啟動與關閉頻率測量同步計數器模組
        /// <summary>
        /// 設定啟動與關閉同步頻率測量計數器
        /// </summary>
        /// <param name="If:io">模組IO消息</param>
        /// <param name="If:p">命令消息</param>
        /// <param name="enStatus">開啟或關閉頻率測量</param>
        /// <returns></returns>
        public static short SyncPWMStart(IO.CIO io, ref IO.CmdDebug p, short enStatus)
        {
            short errCode = (short)TypeSELLAVIA.PortStatus.SUCCESS;
            short dummy = 0;
            short errStatus = 0;

            p.cmdType = (short)TypeSELLAVIA.CmdType.DO;
            // SYNC_PWM is the name looked up in the Modbus table and logged when missing.
            p.cmdName = "SYNC_PWM";
            switch (io.useProtocol)
            {
                case (short)TypeSELLAVIA.UseProtocol.AUTO:
                case (short)TypeSELLAVIA.UseProtocol.DCON:
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (short)TypeSELLAVIA.ModuleType.NON_SLOT)
                    {
                        // The non-slot form is "$01Y1" for enStatus 1 at address 1. The slot form
                        // writes enStatus with no hex format.
                        cmd = string.Format("${0:X2}Y{1:X1}", io.netAddress, enStatus);
                    }
                    else
                    {
                        cmd = string.Format("${0:X2}S{1:X1}Y{2}", io.netAddress, io.slotLocate, enStatus);
                    }
                    p.cmd = cmd;
                    // Offline, the call succeeds with the local reply "!01" and leaves p.rec and
                    // p.responseTime as they were.
                    if (io.isOffline)
                    {
                        errCode = (short)TypeSELLAVIA.PortStatus.SUCCESS;
                        rec = "!01";
                    }
                    else
                    {

                        errCode = io.doDCONCmd(p, ref dummy, cmd, ref rec, ref errStatus);
                        if (errCode == (short)TypeSELLAVIA.PortStatus.SUCCESS)
                        {
                            p.responseTime = errStatus;
                            p.rec = rec;
                        }
                        else
                        {
                            // A '?' reply gives FORMAT_ERROR, after the watchdog event if the host
                            // watchdog timeout is flagged and the IO is not quitting.
                            if (rec[0] == '?')
                            {
                                if (io.wdtTimeout && !io.quit)
                                {
                                    EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                                }
                                errCode = (short)TypeSELLAVIA.PortStatus.FORMAT_ERROR;
                            }
                        }
                    }
                    break;
                case (short)TypeSELLAVIA.UseProtocol.RTU:
                case (short)TypeSELLAVIA.UseProtocol.ASCII:
                case (short)TypeSELLAVIA.UseProtocol.TCP:
                    ushort startAddr = 0;
                    ushort substance = 0;

                    if (!ModbusTable.GetModbus(io, ref p, ref startAddr, ref substance))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // The fallback writes a single coil at 0x0121 with function 5. enStatus 1
                        // gives "01 05 01 21 FF 00", and any other value clears it.
                        startAddr = 5;
                        if (enStatus == 1)
                        {
                            p.cmd = string.Format("{0:X2} {1:X2} 01 21 ff 00", io.netAddress, startAddr);
                        }
                        else
                        {
                            p.cmd = string.Format("{0:X2} {1:X2} 01 21 00 00", io.netAddress, startAddr);
                        }

                        byte[] testData = Protocol.ModbusStrToByte(p.cmd);
                        short sendLen = (short)testData.Length;
                        byte[] returnByte = new byte[1024];

                        errCode = io.doModbusCmd(p, sendLen, testData, ref dummy, returnByte, ref errStatus);
                        if (errCode == (short)TypeSELLAVIA.PortStatus.SUCCESS)
                        {
                            // In the fallback the watchdog event is raised after both outcomes.
                            if (io.wdtTimeout && !io.quit)
                            {
                                EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                            }
                            p.responseTime = errStatus;
                            p.rec = Protocol.ModbusByteToStr(returnByte, dummy);
                            errCode = (short)TypeSELLAVIA.PortStatus.SUCCESS;
                        }
                        else
                        {
                            if (io.wdtTimeout && !io.quit)
                            {
                                EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                            }
                            p.responseTime = errStatus;
                            p.rec = Protocol.ModbusByteToStr(returnByte, dummy);
                        }

                    }
                    else
                    {
                        // The table path writes the coil at substance, set only for exactly 1, and
                        // raises no watchdog event.
                        if (enStatus == 1)
                        {
                            errCode = ModFun.modWriteSingleCoil(io, ref p, substance, true);
                        }
                        else
                        {
                            errCode = ModFun.modWriteSingleCoil(io, ref p, substance, false);
                        }
                    }   
                    break;
                default:
                    errCode = (short)TypeSELLAVIA.PortStatus.UNDEFINED;
                    break;
            }
            return errCode;
        }
        #endregion

        #region SavePWM_Config 保存所有頻率測量計數器配置
        /// <summary>
        /// Commits the PWM configuration on the module, either through the DCON "$AAW" command or
        /// by setting one coil, while a longer transport timeout is in force.
        /// </summary>
        public static short SavePWMConfig(IO.CIO io, ref IO.CmdDebug p)
        {
            short errCode = (short)TypeSELLAVIA.PortStatus.SUCCESS;
            short dummy = 0;
            short errStatus = 0;

            p.cmdType = (short)TypeSELLAVIA.CmdType.SET;
            p.cmdName = "SAVE_PWM_CONFIG";
            // The caller's timeout is saved and replaced with 2500 for this command. It is
            // restored right after the send and again before returning, so every path, UNDEFINED
            // included, leaves io.useTimeout as it found it.
            short bcpTimeout = io.useTimeout;
            io.useTimeout = 2500;
            switch (io.useProtocol)
            {
                case (short)TypeSELLAVIA.UseProtocol.AUTO:
                case (short)TypeSELLAVIA.UseProtocol.DCON:
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    // Only non-slot modules get a command, e.g. "$01W". For slot modules cmd stays
                    // empty.
                    if (io.module.moduleType == (short)TypeSELLAVIA.ModuleType.NON_SLOT)
                    {
                        cmd = string.Format("${0:X2}W", io.netAddress);
                    }
                    p.cmd = cmd;
                    // The Length above 3 check lets "$01W" (four characters, key "W") register as
                    // SAVE_PWM and keeps an empty command out of the list.
                    if (io.hasOfflineCmdList && cmd.Length > 3 && !io.module.remote8K)
                    {
                        int index = -1;
                        string key = cmd.Substring(3);
                        string setCmd = string.Empty;
                        setCmd = "SAVE_PWM";
                        io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(cmd[0])), setCmd, key, ref rec);
                        if (index < 0)
                        {
                            errCode = (short)TypeSELLAVIA.PortStatus.DEVICE_NOT_SUPPORTED;
                        }
                        else
                        {
                            errCode = (short)TypeSELLAVIA.PortStatus.SUCCESS;
                        }
                    }
                    if (!io.isOffline)
                    {
                        errCode = io.doDCONCmd(p, ref dummy, p.cmd, ref rec, ref errStatus);
                        // The timeout is restored as soon as the live reply is in, before the
                        // reply is checked.
                        io.useTimeout = bcpTimeout;
                    }
                    if (errCode == (short)TypeSELLAVIA.PortStatus.SUCCESS)
                    {
                        p.responseTime = errStatus;
                        p.rec = rec;
                        // An empty reply counts as FORMAT_ERROR, and the length check runs before
                        // the first character is read.
                        if (rec.Length == 0 || rec[0] != '!')
                        {
                            errCode = (short)TypeSELLAVIA.PortStatus.FORMAT_ERROR;
                        }
                    }
                    break;
                case (short)TypeSELLAVIA.UseProtocol.RTU:
                case (short)TypeSELLAVIA.UseProtocol.ASCII:
                case (short)TypeSELLAVIA.UseProtocol.TCP:

                    ushort startAddr = 0;
                    ushort substance = 0;

                    if (!ModbusTable.GetModbus(io, ref p, ref startAddr, ref substance))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        startAddr = 5;
                        // The fallback sets the coil at 0x0120 with function 5: "01 05 01 20 FF
                        // 00" for address 1.
                        p.cmd = string.Format("{0:X2} {1:X2} 01 20 ff 00", io.netAddress, startAddr);
                        byte[] testData = Protocol.ModbusStrToByte(p.cmd);
                        short sendLen = (short)testData.Length;
                        byte[] returnByte = new byte[1024];

                        errCode = io.doModbusCmd(p, sendLen, testData, ref dummy, returnByte, ref errStatus);
                        // The timeout is restored right after the Modbus exchange, whatever its
                        // outcome.
                        io.useTimeout = bcpTimeout;
                        if (errCode == (short)TypeSELLAVIA.PortStatus.SUCCESS)
                        {
                            p.responseTime = errStatus;
                            p.rec = Protocol.ModbusByteToStr(returnByte, dummy);
                            errCode = (short)TypeSELLAVIA.PortStatus.SUCCESS;
                        }
                        else
                        {
                            p.responseTime = errStatus;
                            p.rec = Protocol.ModbusByteToStr(returnByte, dummy);
                        }
                    }
                    else
                    {
                        // The table path always writes ON, because saving has no off value.
                        errCode = ModFun.modWriteSingleCoil(io, ref p, substance, true);
                    } 
                    break;
                default:
                    errCode = (short)TypeSELLAVIA.PortStatus.UNDEFINED;
                    break;
            }
            // This final restore covers the table path, the offline DCON path and the UNDEFINED
            // case, none of which restored the timeout earlier.
            io.useTimeout = bcpTimeout;
            return errCode;
        }
        #endregion
    }
}
