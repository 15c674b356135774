using System;
using LANNOTRA;

namespace LANNOTRA
{
    /// <summary>
    /// Analog Input module Series protocol
    /// </summary>
    public static partial class AIProtocol
    {
        #region MSensor RemovedSensorSerialNumber

        /// <summary>
        /// Read the serial number which is removed. 
        /// </summary>
        /// <param name="io">module parameters</param>
        /// <param name="p">command debug parameter</param>
        /// <param name="port">master or slave</param>
        /// <param name="sensorIndex">sensor index</param>
        /// <param name="serialNo">returned sensor serial no</param>
        /// <returns></returns>
        public static short GetCH_RemovedSensorSerialNo(CIO io, ref CmdDebug p, int port, int sensorIndex, ref string serialNo)
        {
            // cb and responseTime are passed by ref into io.doDCONCmd. ret starts at 0, so when
            // the module is offline and no call is made, control still reaches the reply check
            // below.
            short cb = 0;
            short responseTime = 0;
            short ret = 0;
            int index = -1;
            string cmd = string.Empty;
            string descr = string.Empty;

            // The type and name go on p before any branch, so the debug record names the request
            // even when the send fails; port 1 and sensorIndex 2 give
            // PORT_1_REMOVED_SENSOR_SERIALNUMBER_INDEX_2.
            p.cmdType = (short)ModuleType.msensor;
            p.cmdName = "PORT_" + port + "_REMOVED_SENSOR_SERIALNUMBER_INDEX_" + sensorIndex;

            // Protocol values below 1 take the ASCII command path; every other value, including
            // ones no enum case names, goes to the Modbus register read below.
            if (io.useProtocol < 1)
            {
                string sendText = string.Empty;
                string receiveText = string.Empty;

                // Only tk modules get a command; for any other type sendText stays empty, and that
                // empty text is what p.cmd records and doDCONCmd is given.
                if (io.module.moduleType == ModuleType.tk)
                {
                    // X1 and X2 set minimum hex widths, so address 0x01, port 1 and sensor 2 give
                    // "@01SNR102"; a port above 15 prints two digits and shifts the sensor field
                    // right.
                    sendText = string.Format("@{0:X2}SNR{1:X1}{2:X2}", io.netAddress, port, sensorIndex);

                }
                else
                {
                    //do nothing
                }
                p.cmd = sendText;

                if (!io.isOffline)
                {
                    // The status from doDCONCmd replaces ret; any nonzero code skips the parsing
                    // and is returned as it is.
                    ret = io.doDCONCmd(p, ref cb, p.cmd, ref receiveText, ref responseTime);
                }
                // When the module is offline, ret stays 0 and receiveText stays empty, so the
                // check below reports an empty reply as an unsupported command.
                if (ret == 0)
                {
                    // This method writes responseTime and rec into p only when ret is 0.
                    p.responseTime = responseTime;
                    p.rec = receiveText;

                    //判斷command是否有正確回應
                    if (receiveText.Length > 0 && receiveText[0] == '!')
                    {
                        // The serial is the 16 characters after '!' and the two address
                        // characters, so a reply shorter than 19 characters cannot be sliced;
                        // "!01" followed by 16 characters yields just those 16.
                        serialNo = receiveText.Substring(3, 16);
                        ret = 0;
                    }
                    else
                    {
                        // An empty reply, or one whose first character is not '!', is reported as
                        // CommandNotSupport and leaves serialNo as the caller passed it.
                        ret = (short)MyError.CommandNotSupport;
                    }
                }
            }
            else
            {
                //modbus Ver3 protocol
                ushort[] buffer = new ushort[4];
                ushort count = (ushort)4;
                // Each port spans 80 registers and each sensor 4, starting at 1072: port 1 and
                // sensor 2 give 80 + 8 + 1072 = 1160. The ushort cast wraps if the sum passes
                // 65535.
                ushort start = (ushort)(port * 80 + sensorIndex * 4 + 1072);

                // The computed start is the fourth argument, 4 registers land in buffer, and
                // ModFun's status is returned unchanged.
                ret = ModFun.modReadRegisters(io, ref p, count, start, 4, buffer);
                if (ret == 0)
                {
                    // Registers are printed highest index first, four hex digits each, which gives
                    // the same 16-character width as the ASCII reply: buffer {0x0001, 0x0002,
                    // 0x0003, 0x0004} becomes "0004000300020001".
                    serialNo = string.Format("{0:X4}{1:X4}{2:X4}{3:X4}", buffer[3], buffer[2], buffer[1], buffer[0]);
                }
            }
            return ret;
        }
        #endregion

        #region MSensor RemoveSensor
        /// <summary>
        /// Remove a sensor from a port.
        /// </summary>
        /// <param name="io">module parameters</param>
        /// <param name="p">command debug parameter</param>
        /// <param name="port">master or slave</param>
        /// <param name="sensorIndex">select sernsor index</param>
        /// <returns>replay value</returns>
        public static short RemoveCH_SensorIndex(CIO io, ref CmdDebug p, int port, int sensorIndex)
        {
            short cb = 0;
            short responseTime = 0;
            short ret = 0;

            // This setter uses the literal 11 as its command type, while the readers in this class
            // use ModuleType.msensor.
            p.cmdType = 11;
            p.cmdName = "PORT_" + port + "_REMOVE_SENSOR_INDEX_" + sensorIndex;

            // As in the serial-number read, protocol values below 1 send text and all others write
            // a Modbus coil.
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string receiveText = string.Empty;

                if (io.module.moduleType == ModuleType.tk)
                {
                    // The field widths match the serial-number command: address 0x01, port 0 and
                    // sensor 5 give "@01RM005".
                    cmd = string.Format("@{0:X2}RM{1:X1}{2:X2}", io.netAddress, port, sensorIndex);

                }
                else
                {
                    //do nothing
                }
                p.cmd = cmd;

                if (!io.isOffline)
                {
                    // The send is skipped when io.isOffline is set; a nonzero transport status
                    // goes back to the caller as it is.
                    ret = io.doDCONCmd(p, ref cb, p.cmd, ref receiveText, ref responseTime);
                }
                if (ret == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = receiveText;

                    //判斷command是否有正確回應
                    if (receiveText[0] == '!')
                    {
                        // Only the leading '!' is checked; the rest of the reply is kept in p.rec
                        // and not parsed.
                        ret = 0;
                    }
                    else
                    {
                        ret = (short)MyError.CommandNotSupport;
                    }
                }
            }
            else
            {
                // The coil address is 0x20 plus 20 per port plus the sensor index, counted in
                // decimal steps: port 1 and sensor 3 give 32 + 20 + 3 = 55.
                ushort start = (ushort)(0x20 + port * 20 + sensorIndex);
                // Writing true to that coil is the whole removal request on Modbus; this method
                // sets no p.rec on this path.
                ret = ModFun.modWriteSingleCoil(io, ref p, start, true);
            }
            return ret;
        }
        #endregion


        #region SC delay protect

        /// <summary>
        /// Writes the relay delay-protect time. The text path sends the value as hex after PT and
        /// may record the command in the offline list. The Modbus path writes the value unscaled to
        /// the address GetModbusCmd returns for ModbusWriteCmd.math.
        /// </summary>
        public static short Set_SC_Relay_DelayProtect(CIO io, ref CmdDebug p, short time)
        {
            short cb = 0;
            short responseTime = 0;
            short ret = 0;
            short cbRec = 0;
            string str = string.Empty;
            float limit;

            string cmd = string.Empty;
            string resposeTxt = string.Empty;

            p.cmdType = 11;
            p.cmdName = "SC_RELAY_PROTECT_TIME" ;
            // This switch lists each protocol version, so a value that matches no case goes to
            // default and returns InvalidValue instead of falling through to Modbus.
            switch (io.useProtocol)
            {
                case (short)ProtocolVersion.dcon:
                case (short)ProtocolVersion.dcon2:
                    if (io.module.moduleType == ModuleType.tk)
                    {
                        // time is written as at least two hex digits: 100 at address 0x01 gives
                        // "@01PT64", and values above 255 produce three or more digits.
                        cmd = string.Format("@{0:X2}PT{1:X2}", io.netAddress, time);
                    }

                    p.cmd = cmd;

                    //find CIO cmd
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int index = -1;
                        string keyword = string.Empty;
                        // keyword drops the '@' and the two address characters, so "@01PT64"
                        // becomes "PT64".
                        keyword = cmd.Substring(3);
                        string key = "SC_RELAY_PROTECT_TIME";
                        // The second argument is the character code of cmd[0] as two hex digits.
                        // SetCmd reports through index whether the key is known, and resposeTxt
                        // goes by ref, so that text is what the '!' check below reads while
                        // offline.
                        io.SetCmd( ref index, string.Format("{0:X2}", Convert.ToByte(cmd[0])), key, keyword,ref resposeTxt);
                        if (index < 0)
                        {
                            ret = (short)MyError.NotSupported;
                        }
                        else
                        {
                            // NoError here only means the offline list knows the key; it is the
                            // final result only when the module is offline.
                            ret = (short)MyError.NoError;
                        }
                    }

                    if (!io.isOffline)
                    {
                        // When online, the live status replaces whatever ret the offline-list step
                        // set, so a NotSupported from SetCmd survives only while offline.
                        ret = io.doDCONCmd(p, ref cb, p.cmd, ref resposeTxt, ref responseTime);
                    }
                    if (ret == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = resposeTxt;

                        //判斷command是否有正確回應
                        if (!(resposeTxt[0] == '!'))
                        {
                            // Any first character other than '!' becomes CommandNotSupport; a '!'
                            // reply keeps ret at 0.
                            ret = (short)MyError.CommandNotSupport;
                        }
                    }
                    break;
                case (short)ProtocolVersion.modbus:
                case (short)ProtocolVersion.modbus2:
                case (short)ProtocolVersion.modbus3:
                    // offset starts at 6 and cmdAddress at 0. Both go by ref to GetModbusCmd, here
                    // in offset, cmdAddress order, while the getter passes them as cmdAddress,
                    // offset.
                    ushort offset = 6;
                    ushort cmdAddress = 0;
                    string str1 = string.Empty;
                    
                    if (!ModbusTool.GetModbusCmd(io ,ref p, -1, (ushort)ModbusWriteCmd.math, ref offset, ref cmdAddress))
                    {
                        // When no Modbus command is found, the method logs the name, sends
                        // nothing, and returns ret as it stood, which is 0.
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        // time is written as given, with no scaling; the temperature setters
                        // multiply by 100.
                        ret = ModFun.modWriteInt(io, ref p, cmdAddress, time);
                    }
                    break;
                default:
                   // A protocol value outside the dcon and modbus cases is rejected without any
                   // send.
                   ret = (short)MyError.InvalidValue;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Reads the relay delay-protect time. The text path parses the hex digits after '!' and
        /// the address, and the Modbus path reads one integer. The Modbus path, and a text read
        /// with an offline list, store the value followed by ms as the description.
        /// </summary>
        public static short Get_SC_Relay_DelayProtect(CIO io, ref CmdDebug p, ref short time)
        {
            short cb = 0;
            short responseTime = 0;
            short ret = 0;
            int index = -1;
            string str = string.Empty; 
            string cmd = string.Empty;
            string descr = string.Empty;
            p.cmdType = (short)ModuleType.msensor;
            string des = string.Empty; 
            p.cmdName = "SC_RELAY_PROTECT_TIME" ;

            if (io.useProtocol < 1)
            {
                string sendText = string.Empty;
                string receiveText = string.Empty;
                string payLoad = string.Empty;

                if (io.module.moduleType == ModuleType.tk)
                {
                    // The read uses the same PT mnemonic as the setter with no value; address 0x01
                    // gives "@01PT".
                    sendText = string.Format("@{0:X2}PT", io.netAddress);

                }
                else
                {
                    //do nothing
                }
                p.cmd = sendText;

                //find CIO cmd
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    // The stored entry is looked up under the same key the setter records with
                    // SetCmd.
                    str = "SC_RELAY_PROTECT_TIME";
                    cmd = io.GetCmd(str, ref index);
                    if (cmd == string.Empty || index < 0)
                    {
                        ret = (short)MyError.NotSupported;
                    }
                    else
                    {
                        // A reply is rebuilt from the stored command: the two hex digits just
                        // before its last character give the leading character, and the two
                        // characters after its four-character prefix give the payload. A stored
                        // "40PT6421F" yields "21" and "64", so the rebuilt text is that character,
                        // the address, then "64".
                        byte ch = Convert.ToByte(cmd.Substring(cmd.Length - 3,2), 16);
                          string s = Convert.ToChar(ch).ToString();
                          payLoad = cmd.Substring(4, 2);
                        // The rebuilt text has the same layout as a live reply, so the parsing
                        // below handles both, and a live call still overwrites receiveText.
                        receiveText = string.Format("{0}{1:X2}{2}", s, io.netAddress, payLoad);
                        ret = 0;
                    }
                }


                if (!io.isOffline)
                {
                    // This runs after the stored-entry step, so when online the live reply and
                    // status replace the rebuilt ones.
                    ret = io.doDCONCmd(p, ref cb, p.cmd, ref receiveText, ref responseTime);
                }
                if (ret == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = receiveText;

                    //判斷command是否有正確回應，有則做cache儲存command
                    if (receiveText[0] == '!')
                    {
                        // Everything after '!' and the two address characters is parsed as hex:
                        // "!0164" gives 100.
                        time = Convert.ToInt16(receiveText.Substring(3), 16);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            index = -1;
                            str = "SC_RELAY_PROTECT_TIME";
                            // GetCmd runs again to set index to the entry's position for
                            // UpdateCmd; the text it returns is replaced on the next lines.
                            cmd = io.GetCmd(str, ref index);
                            payLoad = receiveText.Substring(3);
                            // The entry is written back as "40PT", the payload and "21F", which is
                            // the layout the offline branch above slices; payload "64" gives
                            // "40PT6421F".
                            cmd = "40PT" + payLoad + "21F";
                            string CRCvalue = io.UpdateCmd(ref index, str, cmd);
                            // The description is the decimal value followed by ms, so 100 gives
                            // "100ms".
                            des = string.Concat(time.ToString(), "ms");
                            io.UpdateDescr(ref io, str, des);
                        }
                        ret = 0;
                    }
                    else
                    {
                        ret = (short)MyError.CommandNotSupport;
                    }
                }
            }
            else
            {
                p.cmdType = (short)ModuleType.msensor;
                p.cmdName = "SC_RELAY_PROTECT_TIME" ;
                ushort offset = 0;
                // cmdAddress defaults to 3 and offset to 0. Because a failed lookup is only
                // logged, the read below runs whether or not GetModbusCmd succeeded.
                ushort cmdAddress = 3;
                string str1 = string.Empty;
                if (!ModbusTool.GetModbusCmd(io ,ref p, -1, (ushort)ModbusReadCmd.math, ref cmdAddress, ref offset))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }

                ushort tem = 0;
                ret = ModFun.modReadInt(io, ref p, cmdAddress, offset, ref tem);
                if (ret == 0)
                {
                    // The raw register is taken as a signed 16-bit value with no scaling, matching
                    // the unscaled write in the setter.
                    time = (short)tem;
                    des = string.Concat(time.ToString(),"ms");
                    // The description is stored under p.cmdName, which here equals the key the
                    // ASCII path uses.
                    io.UpdateDescr(ref io, p.cmdName, des);
                    ret = 0;
                }
            }
            return ret;
        }
        #endregion

        #region Temperature Alarm Limit

        /// <summary>
        /// Set current temperature high or low Alarm limit
        /// </summary>
        /// <param name="io">module parameters</param>
        /// <param name="p">command debug parameter</param>
        /// <param name="HiLo">Alarm high or low</param>
        /// <param name="limit">setting value</param>       
        /// <returns>replay value</returns>
        public static short Set_SC_TemperatureAlarmLimit(CIO io, ref CmdDebug p, short HiLo, float limit)
        {
            short cb = 0;
            short responseTime = 0;
            short ret = 0;

            short cbRec = 0;
            string str = string.Empty;
            float ua;

            string cmd = string.Empty;
            string resposeTxt = string.Empty;

            p.cmdType = 11;
            // HiLo indexes Var.HiLoStr to build the name, so it must be a valid index into that
            // array. The same expression forms the offline-list key.
            p.cmdName = "SC_TEMPERATURE_" + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
            switch (io.useProtocol)
            {
                case (short)ProtocolVersion.dcon:
                case (short)ProtocolVersion.dcon2:
                    if (io.module.moduleType == ModuleType.tk)
                    {
                        // A '+' is put before Float2Str's text for zero and positive limits; for a
                        // negative limit the text is used as Float2Str returns it.
                        if (limit >= 0)
                            str = string.Format("+{0}", Utility.Float2Str(limit, 3, 2));
                        else
                            str = string.Format("{0}", Utility.Float2Str(limit, 3, 2));
                        // HiLoType.Lo selects the LO mnemonic and every other HiLo value sends HI,
                        // so address 0x01 gives "@01HI" followed by the signed text.
                        if (HiLo == (short)HiLoType.Lo)
                            cmd = string.Format("@{0:X2}LO{1}", io.netAddress, str);
                        else
                            cmd = string.Format("@{0:X2}HI{1}", io.netAddress, str);

                    }
                    else
                    {
                        //do nothing
                    }
                    p.cmd = cmd;

                    //find CIO cmd
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int index = -1;
                        string keyword = string.Empty;
                        // As in the relay setter, keyword is the command without '@' and address,
                        // recorded under the Hi or Lo key.
                        keyword = cmd.Substring(3);
                        string key = "SC_TEMPERATURE_" + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
                        io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(cmd[0])), key, keyword, ref resposeTxt);
                        if (index < 0)
                        {
                            ret = (short)MyError.NotSupported;
                        }
                        else
                        {
                            ret = (short)MyError.NoError;
                        }
                    }

                    if (!io.isOffline)
                    {
                        // When online, this status replaces the one the offline-list step set.
                        ret = io.doDCONCmd(p, ref cb, p.cmd, ref resposeTxt, ref responseTime);
                    }
                    if (ret == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = resposeTxt;

                        //判斷command是否有正確回應
                        if (!(resposeTxt[0] == '!'))
                        {
                            ret = (short)MyError.CommandNotSupport;
                        }
                    }
                    break;
                case (short)ProtocolVersion.modbus:
                case (short)ProtocolVersion.modbus2:
                case (short)ProtocolVersion.modbus3:
                    // offset starts at 6. It goes by ref to GetModbusCmd and, when no command is
                    // found, is also printed into the hand-built frame below.
                    ushort offset = 6;
                    ushort cmdAddress = 0;
                    string str1 = string.Empty;
                    
                    if (!ModbusTool.GetModbusCmd(io ,ref p, -1, (ushort)ModbusWriteCmd.math, ref offset, ref cmdAddress))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // With no Modbus command entry, a frame is written as hex text: address,
                        // offset, 00, E0 for Lo or E1 for Hi, then limit times 100 as 16-bit two's
                        // complement, high byte first. For -12.5 the value is -1250, which as
                        // ushort is 64286 = 0xFB1E, so the bytes are FB and 1E.
                        if (HiLo == (short)HiLoType.Lo)
                            p.cmd = string.Format("{0:X2} {1:X2} 00 E0 {2:X2} {3:X2}", io.netAddress, offset, (ushort)(short)(limit * 100) / 256, (ushort)(short)(limit * 100) % 256);
                        else
                            p.cmd = string.Format("{0:X2} {1:X2} 00 E1 {2:X2} {3:X2}", io.netAddress, offset, (ushort)(short)(limit * 100) / 256, (ushort)(short)(limit * 100) % 256);

                        byte[] str_1;
                        byte[] buffer;

                        // The hex text becomes bytes for io.doModbusCmd, and the 1024-byte buffer
                        // receives the reply with cb holding its length.
                        str_1 = Protocol.ModbusStrToByte(p.cmd);
                        buffer = new byte[1024];
                        ret = io.doModbusCmd(p, (short)str_1.Length, str_1, ref cb, buffer, ref responseTime);
                        if (ret == 0)
                        {
                            // Both outcomes record the response time and the reply bytes as text
                            // in p, so a failed exchange still leaves its raw reply there; ret
                            // carries the transport status.
                            p.responseTime = responseTime;

                            p.rec = Protocol.ModbusByteToStr(buffer, cb);
                            ret = 0;
                        }
                        else
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(buffer, cb);
                        }
                    }
                    else
                    {
                        // With a command entry found, the limit goes out in hundredths, cut toward
                        // zero by the short cast: 25.5 becomes 2550 and -12.5 becomes -1250. A
                        // limit whose hundredths fall outside -32768 to 32767 does not fit the
                        // short.
                        ret = ModFun.modWriteInt(io, ref p, cmdAddress, (short)(limit * 100));
                    }
                    break;
                default:
                   ret = (short)MyError.InvalidValue;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Get current temperature high or low Alarm limit
        /// </summary>
        /// <param name="io">module parameters</param>
        /// <param name="p">command debug parameter</param>
        /// <param name="HiLo">Alarm high or low</param>
        /// <param name="limit">setting value</param> 
        /// <returns>replay value</returns>
        public static short Get_SC_TemperatureAlarmLimit(CIO io, ref CmdDebug p, short HiLo, ref float limit)
        {
            short cb = 0;
            short responseTime = 0;
            short ret = 0;
            int index = -1;
            string str = string.Empty;
            string cmd = string.Empty;
            string descr = string.Empty;

            p.cmdType = (short)ModuleType.msensor;
            p.cmdName = "SC_TEMPERATURE_" + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
            if (io.useProtocol < 1)
            {
                string sendText = string.Empty;
                string receiveText = string.Empty;
                string payLoad = string.Empty;

                if (io.module.moduleType == ModuleType.tk)
                {
                    // Lo reads with RL and any other HiLo with RH, so the read mnemonics differ
                    // from the LO and HI the setter sends.
                    if (HiLo == (short)HiLoType.Lo)
                        sendText = string.Format("@{0:X2}RL", io.netAddress);
                    else
                        sendText = string.Format("@{0:X2}RH", io.netAddress);
                }
                else
                {
                    //do nothing
                }
                p.cmd = sendText;

                //find CIO cmd
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    str = "SC_TEMPERATURE_" + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
                    // The key matches the one the setter records, so Lo and Hi each have their own
                    // stored entry.
                    cmd = io.GetCmd(str, ref index);
                    if (cmd == string.Empty || index < 0)
                    {
                        ret = (short)MyError.NotSupported;
                    }
                    else
                    {
                        // The payload is the seven characters after the four-character prefix. For
                        // a stored "40HI+025.0021F", the two digits before the last character are
                        // "21" and the payload is "+025.00".
                        byte ch = Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16);
                        string s = Convert.ToChar(ch).ToString();
                        payLoad = cmd.Substring(4, 7);
                        receiveText = string.Format("{0}{1:X2}{2}", s, io.netAddress, payLoad);
                        ret = 0;
                    }
                }


                if (!io.isOffline)
                {
                    // When online, the live reply and status replace the rebuilt ones.
                    ret = io.doDCONCmd(p,ref cb, p.cmd, ref receiveText, ref responseTime);
                }
                if (ret == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = receiveText;

                    //判斷command是否有正確回應，有則做cache儲存command
                    if (receiveText[0] == '!')
                    {
                        // The text after '!' and the address is parsed as a float with
                        // Var.provider, so "!01+025.00" gives 25 when that provider reads '.' as
                        // the decimal point.
                        limit = Convert.ToSingle(receiveText.Substring(3), Var.provider);

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            index = -1;
                            str = "SC_TEMPERATURE_" + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
                            cmd = io.GetCmd(str, ref index);
                            payLoad = receiveText.Substring(3);
                            // The entry is rebuilt with the LO or HI prefix that matches HiLo, in
                            // the same layout the offline branch slices.
                            if (HiLo == (short)HiLoType.Lo)
                                cmd = "40LO" + payLoad + "21F";
                            else
                                cmd = "40HI" + payLoad + "21F";
                            string CRCvalue = io.UpdateCmd(ref index, str, cmd);
                            // The description is the parsed float's default text, not the reply
                            // text.
                            descr = limit.ToString();
                            io.UpdateDescr(ref io, str, descr);
                        }
                        ret = 0;
                    }
                    else
                    {
                        ret = (short)MyError.CommandNotSupport;
                    }
                }
            }
            else
            {
                p.cmdType = (short)ModuleType.msensor;
                p.cmdName = "SC_TEMPERATURE_" + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
                ushort offset = 0;
                ushort cmdAddress = 3;
                string str1 = string.Empty;
                // cmdAddress defaults to 3 and offset to 0; a failed lookup is only logged and the
                // read below still runs.
                if (!ModbusTool.GetModbusCmd(io ,ref p, -1, (ushort)ModbusReadCmd.math, ref cmdAddress, ref offset))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }

                ushort Limit = 0;
                ret = ModFun.modReadInt(io, ref p, cmdAddress, offset, ref Limit);
                if (ret == 0)
                {
                    // The register is read as signed before dividing by 100: 0xFB1E (64286)
                    // becomes -1250 and so -12.5, which undoes the setter's scaling.
                    limit = (Int16)Limit / (float)100;
                    descr = limit.ToString();
                    io.UpdateDescr(ref io, p.cmdName, descr);

                    ret = 0;
                }
            }
            return ret;
        }
        #endregion

        #region Temperature Alarm Range
        /// <summary>
        /// Set the temperature range between alarm low limit and alarm high limit. If the value of alarm high limit is smaller than alarm low limit, the alarm high limit will be set the same as the alarm low limit.
        /// </summary>
        /// <param name="io">module parameters</param>
        /// <param name="p">command debug parameter</param>
        /// <param name="range">setting value</param>   
        /// <returns>replay value</returns>
        public static short Set_SC_TemperatureAlarmRange(CIO io, ref CmdDebug p, float range)
        {
            short cb = 0;
            short responseTime = 0;
            short ret = 0;

            string str = string.Empty;

            string cmd = string.Empty;
            string resposeTxt = string.Empty;

            p.cmdType = 11;
            p.cmdName = "SC_TEMPERATURE_ALARM_RANGE";
            switch (io.useProtocol)
            {
                case (short)ProtocolVersion.dcon:
                case (short)ProtocolVersion.dcon2:
                    if (io.module.moduleType == ModuleType.tk)
                    {
                        // The '+' is added with no sign test, unlike the limit setter; address
                        // 0x01 gives "@01DT+" followed by Float2Str's text.
                        str = string.Format("+{0}", Utility.Float2Str(range, 3, 2));
                        cmd = string.Format("@{0:X2}DT{1}", io.netAddress, str);
                    }
                    else
                    {
                        //do nothing
                    }
                    p.cmd = cmd;

                    //find CIO cmd
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int index = -1;
                        string keyword = string.Empty;
                        keyword = cmd.Substring(3);
                        string key = "SC_TEMPERATURE_ALARM_RANGE";
                        // The range is recorded under its own key, with keyword being the command
                        // without '@' and address.
                        io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(cmd[0])), key, keyword, ref resposeTxt);
                        if (index < 0)
                        {
                            ret = (short)MyError.NotSupported;
                        }
                        else
                        {
                            ret = (short)MyError.NoError;
                        }
                    }

                    if (!io.isOffline)
                    {
                        // When online, this status replaces the offline-list result.
                        ret = io.doDCONCmd(p,ref cb, p.cmd, ref resposeTxt, ref responseTime);
                    }
                    if (ret == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = resposeTxt;

                        //判斷command是否有正確回應
                        if (!(resposeTxt[0] == '!'))
                        {
                            ret = (short)MyError.CommandNotSupport;
                        }
                    }
                    break;
                case (short)ProtocolVersion.modbus:
                case (short)ProtocolVersion.modbus2:
                case (short)ProtocolVersion.modbus3:
                    ushort offset = 6;
                    ushort cmdAddress = 0;
                    string str1 = string.Empty;
                    
                    // Unlike the limit setter, a missing Modbus command here builds no fallback
                    // frame; it logs, sends nothing, and leaves ret at 0.
                    if (!ModbusTool.GetModbusCmd(io ,ref p, -1, (ushort)ModbusWriteCmd.math, ref offset, ref cmdAddress))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        // The range is scaled to hundredths like the limits and cut by the short
                        // cast, so 5.5 becomes 550.
                        ret = ModFun.modWriteInt(io, ref p, cmdAddress, (short)(range * 100));
                    }
                    break;
                default:
                   ret = (short)MyError.InvalidValue;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Get the preset temperature range between alarm low limit and alarm high limit
        /// </summary>
        /// <param name="io">module parameters</param>
        /// <param name="p">command debug parameter</param>
        /// <param name="range">setting value</param> 
        /// <returns>replay value</returns>
        public static short Get_SC_TemperatureAlarmRange(CIO io, ref CmdDebug p, ref float range)
        {
            short cb = 0;
            short responseTime = 0;
            short ret = 0;
            int index = -1;
            string str = string.Empty;
            string cmd = string.Empty;
            string descr = string.Empty;

            p.cmdType = (short)ModuleType.msensor;
            p.cmdName = "SC_TEMPERATURE_ALARM_RANGE";
            if (io.useProtocol < 1)
            {
                string sendText = string.Empty;
                string receiveText = string.Empty;
                string payLoad = string.Empty;

                if (io.module.moduleType == ModuleType.tk)
                {
                    // DT with no value reads the range back, where the setter's DT carries the
                    // value.
                    sendText = string.Format("@{0:X2}DT", io.netAddress);

                }
                else
                {
                    //do nothing
                }
                p.cmd = sendText;

                //find CIO cmd
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    str = "SC_TEMPERATURE_ALARM_RANGE";
                    cmd = io.GetCmd( str,ref index);
                    if (cmd == string.Empty || index < 0)
                    {
                        ret = (short)MyError.NotSupported;
                    }
                    else
                    {
                        // As for the limits, the payload is the seven characters after the
                        // four-character prefix, and the leading character comes from the two hex
                        // digits before the entry's last character.
                        byte ch = Convert.ToByte(cmd.Substring(cmd.Length - 3,2), 16);
                        string s = Convert.ToChar(ch).ToString();
                        payLoad = cmd.Substring(4, 7);
                        receiveText = string.Format("{0}{1:X2}{2}", s, io.netAddress, payLoad);
                        ret = 0;
                    }
                }


                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p,ref cb, p.cmd, ref receiveText, ref responseTime);
                }
                if (ret == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = receiveText;

                    //判斷command是否有正確回應，有則做cache儲存command
                    if (receiveText[0] == '!')
                    {
                        // The text after '!' and the address is parsed with Var.provider; a '!'
                        // reply that holds no number makes Convert.ToSingle throw.
                        range = Convert.ToSingle(receiveText.Substring(3),Var.provider);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            index = -1;
                            str = "SC_TEMPERATURE_ALARM_RANGE";
                            cmd = io.GetCmd(str, ref index);
                            payLoad = receiveText.Substring(3);
                            // The entry is stored as "40DT", the payload and "21F", matching what
                            // the offline branch above slices.
                            cmd = "40DT" + payLoad + "21F";
                            string CRCvalue = io.UpdateCmd(ref index, str, cmd);
                            descr = range.ToString();
                            io.UpdateDescr(ref io, str, descr);
                        }
                        ret = 0;
                    }
                    else
                    {
                        ret = (short)MyError.CommandNotSupport;
                    }
                }
            }
            else
            {
                p.cmdType = (short)ModuleType.msensor;
                p.cmdName = "SC_TEMPERATURE_ALARM_RANGE";
                ushort offset = 0;
                ushort cmdAddress = 3;
                string str1 = string.Empty;
                if (!ModbusTool.GetModbusCmd(io ,ref p, -1, (ushort)ModbusReadCmd.math, ref cmdAddress, ref offset))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }

                ushort Limit = 0;
                ret = ModFun.modReadInt(io, ref p, cmdAddress, offset, ref Limit);
                if (ret == 0)
                {
                    // The register is read as signed and divided by 100, so 550 gives 5.5.
                    range = (Int16)Limit / (float)100;
                    descr = range.ToString();
                    io.UpdateDescr(ref io, p.cmdName, descr);

                    ret = 0;
                }
            }
            return ret;
        }
        #endregion

        #region DataLogger2
        /// <summary>
        /// Get Data Logger log status
        /// </summary>
        /// <param name="io">module parameters</param>
        /// <param name="p">command debug parameter</param>
        /// <param name="status">log status</param> 
        /// <returns>replay value</returns>
        public static short GetDLLogStatus(CIO io, ref CmdDebug p, ref short status)
        {
            short cb = 0;
            short responseTime = 0;
            short ret = 0;
            int index = -1;
            string str = string.Empty;
            string cmd = string.Empty;
            string descr = string.Empty;

            // The log-status read stamps -1 as its command type.
            p.cmdType = -1;
            p.cmdName = "LOG_STATUS";
            switch (io.useProtocol)
            {
                case (short)ProtocolVersion.dcon:
                case (short)ProtocolVersion.dcon2:
                    // For non-tk modules the whole text branch is skipped, so the method returns 0
                    // and status keeps the caller's value.
                    if (io.module.moduleType == ModuleType.tk)
                    {
                        string sendText = string.Empty;
                        string receiveText = string.Empty;

                        if (io.module.moduleType == ModuleType.tk)
                        {
                            // Address 0x01 gives "@01DLS".
                            sendText = string.Format("@{0:X2}DLS", io.netAddress);

                        }
                        else
                        {
                            //do nothing
                        }
                        p.cmd = sendText;

                        //find CIO cmd
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            // With an offline list the reply is the fixed "!000" rather than a
                            // stored entry, so an offline read yields status 0; when online, the
                            // live call below replaces it.
                            receiveText = "!000";
                            ret = 0;
                        }


                        if (!io.isOffline)
                        {
                            ret = io.doDCONCmd(p, ref cb, p.cmd, ref receiveText, ref responseTime);
                        }
                        if (ret == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = receiveText;

                            //判斷command是否有正確回應
                            if (receiveText[0] == '!')
                            {
                                // Status is the single decimal digit after '!' and the address, so
                                // "!011" gives 1; a non-digit there makes Convert.ToInt16 throw.
                                status = Convert.ToInt16(receiveText.Substring(3, 1));
                            }
                            else
                            {
                                ret = (short)MyError.CommandNotSupport;
                            }
                        }
                    }
                    break;
                case (short)ProtocolVersion.modbus:
                case (short)ProtocolVersion.modbus2:
                case (short)ProtocolVersion.modbus3:
                    ushort offset = 0;
                    // cmdAddress defaults to 4 and goes by ref to GetModbusCmd. offset is forced
                    // to 874 afterwards whatever the lookup returned, so only cmdAddress can come
                    // from the lookup.
                    ushort cmdAddress = 4;
                    ushort[] buffer = new ushort[6];
                    string ss = string.Empty;
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, (ushort)ModbusReadCmd.math, ref cmdAddress, ref offset))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        offset = 874;
                    }
                    offset = 874;
                    // One register is read into a six-element buffer, and only buffer[0] is used,
                    // reinterpreted as signed.
                    ret = ModFun.modReadRegisters(io, ref p, cmdAddress, offset, 1, buffer);
                    if (ret == 0)
                    {
                        status = (Int16)buffer[0];
                        ret = 0;
                    }
                    break;
                default:
                   ret = (short)MyError.InvalidValue;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Get Data Logger sample mode（ stop/run/run in period）
        /// </summary>
        /// <param name="io">module parameters</param>
        /// <param name="p">command debug parameter</param>
        /// <param name="mode">setting value</param> 
        /// <returns>replay value</returns>
        public static short GetDLSampleMode(CIO io, ref CmdDebug p, ref short mode)
        {
            short cb = 0;
            short responseTime = 0;
            short ret = 0;
            int index = -1;
            string str = string.Empty;
            // demoStr maps modes 0, 1 and 2 to description text. The lookups below index it by
            // mode, so a mode outside 0 to 2 throws IndexOutOfRangeException there.
            string[] demoStr = { "0: stop", "1: run", "2: run in period" };
            string cmd = string.Empty;
            string descr = string.Empty;

            p.cmdType = (short)ModuleType.msensor;
            p.cmdName = "LOG_SAMPLE_MODE" ;
            switch (io.useProtocol)
            {
                case (short)ProtocolVersion.dcon:
                case (short)ProtocolVersion.dcon2:
                    if (io.module.moduleType == ModuleType.tk)
                    {
                        string sendText = string.Empty;
                        string receiveText = string.Empty;
                        string payLoad = string.Empty;

                        if (io.module.moduleType == ModuleType.tk)
                        {
                            // Address 0x01 gives "@01DLC"; the setter appends the mode digit to
                            // the same mnemonic.
                            sendText = string.Format("@{0:X2}DLC", io.netAddress);

                        }
                        else
                        {
                            //do nothing
                        }
                        p.cmd = sendText;

                        //find CIO cmd
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            str = "LOG_SAMPLE_MODE";
                            cmd = io.GetCmd(str, ref index);
                            if (cmd == string.Empty || index < 0)
                            {
                                ret = (short)MyError.NotSupported;
                            }
                            else
                            {
                                byte ch = Convert.ToByte(cmd.Substring(cmd.Length - 3,2), 16);
                                string s = Convert.ToChar(ch).ToString();
                                // The mode is the single character after the five-character prefix
                                // of the stored entry, so "40DLC121F" gives "1", and the leading
                                // character comes from its "21".
                                payLoad = cmd.Substring(5, 1);
                                receiveText = string.Format("{0}{1:X2}{2}", s, io.netAddress, payLoad);
                                ret = 0;
                            }
                        }


                        if (!io.isOffline)
                        {
                            // When online, the live reply and status replace the rebuilt ones.
                            ret = io.doDCONCmd(p,ref cb, p.cmd, ref receiveText, ref responseTime);
                        }
                        if (ret == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = receiveText;

                            //判斷command是否有正確回應，有則做cache儲存command
                            if (receiveText[0] != '!' || receiveText.Length != 4)
                            {
                                // A valid reply is exactly four characters, '!' plus two address
                                // characters plus one digit; anything else, such as "!0112", is
                                // CommandNotSupport.
                                ret = (short)MyError.CommandNotSupport;
                            }
                            else
                            {
                                // "!012" gives mode 2, whose description is "2: run in period".
                                mode = Convert.ToInt16(receiveText.Substring(3, 1));
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    index = -1;
                                    str = "LOG_SAMPLE_MODE";
                                    cmd = io.GetCmd(str, ref index);
                                    payLoad = receiveText.Substring(3);
                                    // The entry is stored as "40DLC", the digit and "21F", the
                                    // layout the offline branch above slices.
                                    cmd = "40DLC" + payLoad + "21F";
                                    string CRCvalue = io.UpdateCmd(ref index, str, cmd);
                                    descr = demoStr[mode];
                                    io.UpdateDescr(ref io, str, descr);
                                }
                                ret = 0;
                            }
                        }
                    }
                    break;
                case (short)ProtocolVersion.modbus:
                case (short)ProtocolVersion.modbus2:
                case (short)ProtocolVersion.modbus3:
                    // There is no GetModbusCmd lookup here: 3 is passed as the third argument and
                    // register 875 as the fourth, reading one register.
                    ushort offset = 3;
                    ushort cmdAddress = 875;
                    ushort[] buffer = new ushort[6];
                    string ss = string.Empty;
                    cmdAddress = 875;
                    ret = ModFun.modReadRegisters(io, ref p, offset, cmdAddress, 1, buffer);
                    if (ret == 0)
                    {
                        // buffer[0] is taken as signed and used directly as the demoStr index.
                        mode = (Int16)buffer[0];
                        descr = demoStr[mode];
                        io.UpdateDescr(ref io, p.cmdName, descr);
                        ret = 0;
                    }
                    break;
                default:
                   ret = (short)MyError.InvalidValue;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Set Data Logger sample mode（ stop/run/run in period）
        /// </summary>
        /// <param name="io">module parameters</param>
        /// <param name="p">command debug parameter</param>
        /// <param name="mode">setting value</param> 
        /// <returns>replay value</returns>
        public static short SetDLSampleMode(CIO io, ref CmdDebug p, short mode)
        {
            short cb = 0;
            short responseTime = 0;
            short ret = 0;

            p.cmdType = 11;
            p.cmdName = "LOG_SAMPLE_MODE" ;
            switch (io.useProtocol)
            {
                case (short)ProtocolVersion.dcon:
                case (short)ProtocolVersion.dcon2:
                    if (io.module.moduleType == ModuleType.tk)
                    {
                        string cmd = string.Empty;
                        string resposeTxt = string.Empty;

                        if (io.module.moduleType == ModuleType.tk)
                        {
                            // mode is written in decimal with no padding, so mode 2 at address
                            // 0x01 gives "@01DLC2".
                            cmd = string.Format("@{0:X2}DLC{1}", io.netAddress, mode);
                        }
                        else
                        {
                            //do nothing
                        }
                        p.cmd = cmd;

                        //find CIO cmd
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int index = -1;
                            string keyword = string.Empty;
                            // keyword is the command without '@' and address, such as "DLC2",
                            // recorded under the LOG_SAMPLE_MODE key.
                            keyword = cmd.Substring(3);
                            string key = "LOG_SAMPLE_MODE";
                            io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(cmd[0])), key, keyword, ref resposeTxt);
                            if (index < 0)
                            {
                                ret = (short)MyError.NotSupported;
                            }
                            else
                            {
                                ret = (short)MyError.NoError;
                            }
                        }

                        if (!io.isOffline)
                        {
                            // When online, this status replaces the offline-list result.
                            ret = io.doDCONCmd(p,ref cb, p.cmd, ref resposeTxt, ref responseTime);
                        }
                        if (ret == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = resposeTxt;

                            //判斷command是否有正確回應
                            if (!(resposeTxt[0] == '!'))
                            {
                                ret = (short)MyError.CommandNotSupport;
                            }
                            else
                            {
                                ret = 0;
                            }
                        }
                    }
                    break;
                case (short)ProtocolVersion.modbus:
                case (short)ProtocolVersion.modbus2:
                case (short)ProtocolVersion.modbus3:
                    // offset 16 and cmdAddress 0 go to GetModbusCmd by ref, but cmdAddress is set
                    // to 875 afterwards either way, so the write targets register 875 and the
                    // lookup only decides whether a not-supported line is logged.
                    ushort offset = 16;
                    ushort cmdAddress = 0;
                    ushort[] buffer = new ushort[6];
                    string ss = string.Empty;
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, (ushort)ModbusWriteCmd.math, ref offset, ref cmdAddress))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        cmdAddress = 875;
                    }
                    cmdAddress = 875;
                    // mode is cast to ushort, so -1 would go out as 0xFFFF.
                    buffer[0] = (ushort)mode;
                    // One register is written from buffer[0], and ModFun's status is what the
                    // method returns.
                    ret = ModFun.modWriteRegisters(io, ref p, cmdAddress, 1, buffer);
                    if (ret == 0)
                    {
                        ret = 0;
                    }
                    break;
                default:
                   ret = (short)MyError.InvalidValue;
                    break;
            }
            return ret;
        }
        #endregion
       
        #region DataLogger
        /// <summary>
        /// Get the status of overwrite in data logger when the storage is full.
        /// </summary>
        /// <param name="io">module parameters</param>
        /// <param name="p">command debug parameter</param>
        /// <param name="overwrite">setting value</param> 
        /// <returns>replay value</returns>
        public static short GetDLOverwrite(CIO io, ref CmdDebug p, ref short overwrite)
        {
            short cb = 0;
            short responseTime = 0;
            short ret = 0;
            int index = -1;
            string str = string.Empty;
            string cmd = string.Empty;
            string descr = string.Empty;

            p.cmdType = (short)ModuleType.msensor;
            p.cmdName = "LOG_OVERWRITE";
            switch (io.useProtocol)
            {
                case (short)ProtocolVersion.dcon:
                case (short)ProtocolVersion.dcon2:
                    if (io.module.moduleType == ModuleType.tk)
                    {
                        string sendText = string.Empty;
                        string receiveText = string.Empty;
                        string payLoad = string.Empty;

                        if (io.module.moduleType == ModuleType.tk)
                        {
                            // Address 0x01 gives "@01DLO"; the setter appends the value to the
                            // same mnemonic.
                            sendText = string.Format("@{0:X2}DLO", io.netAddress);

                        }
                        else
                        {
                            //do nothing
                        }
                        p.cmd = sendText;

                        //find CIO cmd
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            str = "LOG_OVERWRITE";
                            cmd = io.GetCmd(str, ref index);
                            if (cmd == string.Empty || index < 0)
                            {
                                ret = (short)MyError.NotSupported;
                            }
                            else
                            {
                                byte ch = Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16);
                                string s = Convert.ToChar(ch).ToString();
                                // The value is the single character after the five-character
                                // "40DLO" prefix of the stored entry, so "40DLO121F" gives "1".
                                payLoad = cmd.Substring(5, 1);
                                receiveText = string.Format("{0}{1:X2}{2}", s, io.netAddress, payLoad);
                                ret = 0;
                            }
                        }


                        if (!io.isOffline)
                        {
                            // When online, the live reply and status replace the rebuilt ones.
                            ret = io.doDCONCmd(p, ref cb, p.cmd, ref receiveText, ref responseTime);
                        }
                        if (ret == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = receiveText;

                            //判斷command是否有正確回應，有則做cache儲存command
                            if (!(receiveText[0] == '!'))
                            {
                                // Only the leading '!' is checked here; unlike the sample-mode
                                // read, there is no length test.
                                ret = (short)MyError.CommandNotSupport;
                            }
                            else
                            {
                                // "!011" gives overwrite 1; only the one character after the
                                // address is read, so any further characters are ignored.
                                overwrite = Convert.ToInt16(receiveText.Substring(3, 1));
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    index = -1;
                                    str = "LOG_OVERWRITE";
                                    cmd = io.GetCmd(str, ref index);
                                    payLoad = receiveText.Substring(3);
                                    // The entry is stored as "40DLO", the reply payload and "21F".
                                    cmd = "40DLO" + payLoad + "21F";
                                    string CRCvalue = io.UpdateCmd(ref index, str, cmd);
                                    // The description is the number itself, with no text table as
                                    // in the sample-mode read.
                                    descr = overwrite.ToString();
                                    io.UpdateDescr(ref io, str, descr);
                                }
                                ret = 0;
                            }
                        }
                    }
                    break;
                case (short)ProtocolVersion.modbus:
                case (short)ProtocolVersion.modbus2:
                case (short)ProtocolVersion.modbus3:
                    // As in the sample-mode read, there is no lookup: 3 and register 876 read one
                    // register, the one right after the sample-mode register.
                    ushort offset = 3;
                    ushort cmdAddress = 876;
                    ushort[] buffer = new ushort[6];
                    string ss = string.Empty;
                    cmdAddress = 876;
                    ret = ModFun.modReadRegisters(io, ref p, offset, cmdAddress, 1, buffer);
                    if (ret == 0)
                    {
                        // buffer[0] is reinterpreted as signed, and its decimal text becomes the
                        // description.
                        overwrite = (Int16)buffer[0];
                        descr = overwrite.ToString();
                        io.UpdateDescr(ref io, p.cmdName, descr);
                        ret = 0;
                    }
                    break;
                default:
                   ret = (short)MyError.InvalidValue;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Set the status of overwrite in data logger when the storage is full.
        /// </summary>
        /// <param name="io">module parameters</param>
        /// <param name="p">command debug parameter</param>
        /// <param name="overwrite">setting value</param> 
        /// <returns>replay value</returns>
        public static short SetDLOverwrite(CIO io, ref CmdDebug p, short overwrite)
        {
            short cb = 0;
            short responseTime = 0;
            short ret = 0;

            p.cmdType = 11;
            p.cmdName = "LOG_OVERWRITE";
            switch (io.useProtocol)
            {
                case (short)ProtocolVersion.dcon:
                case (short)ProtocolVersion.dcon2:
                    if (io.module.moduleType == ModuleType.tk)
                    {
                        string cmd = string.Empty;
                        string resposeTxt = string.Empty;

                        if (io.module.moduleType == ModuleType.tk)
                        {
                            // Unlike SetDLSampleMode, the value is written in hex, so 1 gives
                            // "@01DLO1" and 10 gives "@01DLOA".
                            cmd = string.Format("@{0:X2}DLO{1:X}", io.netAddress, overwrite);
                        }
                        else
                        {
                            //do nothing
                        }
                        p.cmd = cmd;

                        //find CIO cmd
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int index = -1;
                            string keyword = string.Empty;
                            keyword = cmd.Substring(3);
                            string key = "LOG_OVERWRITE";
                            // The command without '@' and address, such as "DLO1", is recorded
                            // under the LOG_OVERWRITE key.
                            io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(cmd[0])), key, keyword, ref resposeTxt);
                            if (index < 0)
                            {
                                ret = (short)MyError.NotSupported;
                            }
                            else
                            {
                                ret = (short)MyError.NoError;
                            }
                        }

                        if (!io.isOffline)
                        {
                            // When online, this status replaces the offline-list result.
                            ret = io.doDCONCmd(p, ref cb, p.cmd, ref resposeTxt, ref responseTime);
                        }
                        if (ret == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = resposeTxt;

                            //判斷command是否有正確回應
                            if (!(resposeTxt[0] == '!'))
                            {
                                ret = (short)MyError.CommandNotSupport;
                            }
                            else
                            {
                                ret = 0;
                            }
                        }
                    }
                    break;
                case (short)ProtocolVersion.modbus:
                case (short)ProtocolVersion.modbus2:
                case (short)ProtocolVersion.modbus3:
                    ushort offset = 16;
                    ushort cmdAddress = 876;
                    ushort[] buffer = new ushort[6];
                    string ss = string.Empty;
                    // Register 876 is written directly, with no GetModbusCmd lookup on this path.
                    cmdAddress = 876;
                    // overwrite is cast to ushort into buffer[0], the only element written, so -1
                    // would go out as 0xFFFF.
                    buffer[0] = (ushort)overwrite;
                    ret = ModFun.modWriteRegisters(io, ref p, cmdAddress, 1, buffer);
                    if (ret == 0)
                    {
                        ret = 0;
                    }
                    break;
                default:
                   ret = (short)MyError.InvalidValue;
                    break;
            }
            return ret;
        }
        #endregion
    }
}
