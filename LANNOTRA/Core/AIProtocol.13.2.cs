/*
 * Reads and writes per-module configuration values (sensor offsets, sea-level pressure, leak
 * index, beep length, leakage alarm modes and open-wire bits) through either a DCON-style ASCII
 * command or Modbus, as selected by io.useProtocol. A DCON getter fills p with its type and name,
 * builds a command "@" plus the address plus a mnemonic, and may build a simulated reply from the
 * offline command list. It then sends the command live unless io.isOffline, parses the '!'-led
 * reply, and writes the value back through UpdateCmd and UpdateDescr. A Modbus getter reads a
 * register or coil and updates the description. Before io.hasFinishFirstUpdate, it also calls the
 * matching setter with needUpdateSetCmd set, so the cached set command follows the device. Setters
 * build the set command, record it through SetCmd when an offline list exists, and send it when
 * online.
 */
using System;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {
        /// <summary>
        /// 获取偏置
        /// </summary>
        /// <param name="p">调用函数的cmdDebug参数，单个调用时保证调试栏显示</param>
        /// <param name="offset">返回偏置值</param>
        /// <param name="sensor">传感器类型</param>
        public static short GetSensorOffset(CIO io, ref CmdDebug p, ref double offset, SensorType sensor)
        {
            // retCode and responseTime only receive outputs from doDCONCmd. err is the returned
            // status and stays 0 on any path that never assigns it, such as DCON with moduleType
            // other than -1.
            short retCode = 0;
            short responseTime = 0;
            short err = 0;

            int j;
            string sDescrValue = string.Empty;
            string cmdDecode = string.Empty;
            string strCmd = string.Empty;
            string strOffSet = string.Empty;
            // GetCmd fills cmdScaleSN with the serial of the cached command. A value that is still
            // negative after the call is treated as "no cached command", and UpdateCmd later takes
            // the same serial back.
            int cmdScaleSN = -1;
            int sensorScale = 0;
            // In this document, reads of configured values use cmdType 10, setters use 11 and live
            // reads use -1.
            p.cmdType = 10;

            // The command name is the key for the offline command list and the description table.
            // It must match the names used by the setter.
            switch (sensor)
            {
                // A sensor without a case here, such as ParticleCnt, leaves p.cmdName as the
                // caller passed it.
                case SensorType.Humidity:
                    p.cmdName = "SENSOR_HUMIDITY_OFFSET";
                    break;

                case SensorType.Temperature:
                    p.cmdName = "SENSOR_TEMPERATURE_OFFSET";
                    break;

                case SensorType.CO:
                    p.cmdName = "SENSOR_CO_OFFSET";
                    break;

                case SensorType.CO2:
                    p.cmdName = "SENSOR_CO2_OFFSET";
                    break;

                case SensorType.O2:
                    p.cmdName = "SENSOR_O2_OFFSET";
                    break;

                case SensorType.NH3:
                    p.cmdName = "SENSOR_NH3_OFFSET";
                    break;

                case SensorType.H2S:
                    p.cmdName = "SENSOR_H2S_OFFSET";
                    break;

                case SensorType.HCHO:
                    p.cmdName = "SENSOR_HCHO_OFFSET";
                    break;

                case SensorType.TVOC:
                    p.cmdName = "SENSOR_TVOC_OFFSET";
                    break;

                case SensorType.PM25:
                    p.cmdName = "SENSOR_PM25_OFFSET";
                    break;

                case SensorType.PM1:
                    p.cmdName = "SENSOR_PM1_OFFSET";
                    break;

                case SensorType.PM10:
                    p.cmdName = "SENSOR_PM10_OFFSET";
                    break;

                // The wind, rain, ATM and altitude names have no "SENSOR_" prefix. They are used
                // exactly as written, both as offline keys and for the Modbus table lookup, which
                // receives p.
                case SensorType.WinDirect:
                    p.cmdName = "WIND_DIRECT_OFFSET";
                    break;

                case SensorType.WinSpeed:
                    p.cmdName = "WIND_SPEED_OFFSET";
                    break;

                case SensorType.RainInsensity:
                    p.cmdName = "RAIN_INTENSITY_OFFSET";
                    break;

                case SensorType.RainAmount:
                    // RainAmount is stored under the name "ACCU_RAINFALL_OFFSET", not a
                    // rain-amount name.
                    p.cmdName = "ACCU_RAINFALL_OFFSET";
                    break;
                case SensorType.ATM:
                    p.cmdName = "ATM_OFFSET";
                    break;
                case SensorType.Altitude:
                    p.cmdName = "ALTITUDE_OFFSET";
                    break;
                case SensorType.Lux:
                    p.cmdName = "SENSOR_LUX_OFFSET";
                    break;
            }

            // This is the Modbus divisor per sensor: a raw 2534 reads as 25.34 at scale 100 and as
            // 253.4 at scale 10. A sensor not listed here keeps scale 0.
            switch (sensor)
            {
                case SensorType.Humidity:
                case SensorType.Temperature:
                case SensorType.O2:
                case SensorType.WinSpeed:
                case SensorType.RainInsensity:
                    sensorScale = 100;
                    break;
                case SensorType.ATM:
                case SensorType.Altitude:
                case SensorType.RainAmount:
                    sensorScale = 10;
                    break;

                case SensorType.CO:
                case SensorType.CO2:
                case SensorType.NH3:
                case SensorType.H2S:
                case SensorType.HCHO:
                case SensorType.TVOC:
                case SensorType.PM25:
                case SensorType.PM1:
                case SensorType.PM10:
                case SensorType.WinDirect:
                // ParticleCnt gets scale 1 here although the name switch above has no case for it.
                case SensorType.ParticleCnt:
                    sensorScale = 1;
                    break;
                // Lux has its own case but the same scale of 1 as the gas and particle sensors.
                case SensorType.Lux:
                    sensorScale = 1;
                    break;
            }

            // regAddress and targetSlave are used only on the Modbus path, and checkSum receives
            // the raw 16-bit register there. tStrCmd and recData serve the DCON path.
            ushort regAddress;
            ushort targetSlave;
            string tStrCmd;
            string recData = string.Empty;
            ushort checkSum;
            // Values -1 and 0 select DCON, and 1 to 3 select Modbus. Any other value returns
            // Var.CUSTOM_MODE without any exchange.
            switch (io.useProtocol)
            {
                // DCON commands are built only when moduleType is -1. For any other module type,
                // both breaks are reached with err still 0 and offset unchanged.
                case -1:
                case 0: //原动态协议
                    // ========== 构建指令 ====================
                    if (io.module.moduleType == -1)
                    {

                        // Every mnemonic follows "@" and the address as two uppercase hex digits.
                        // For example, netAddress 1 and Temperature give "@01TO".
                        string strBaseCmd = string.Empty;
                        recData = string.Empty;
                        switch (sensor)
                        {
                            case SensorType.Humidity:
                                strBaseCmd = string.Format("@{0:X2}HO", io.netAddress);
                                break;

                            case SensorType.Temperature:
                                strBaseCmd = string.Format("@{0:X2}TO", io.netAddress);
                                break;

                            case SensorType.O2:
                                strBaseCmd = string.Format("@{0:X2}OO", io.netAddress);
                                break;

                            case SensorType.CO:
                                strBaseCmd = string.Format("@{0:X2}CO", io.netAddress);
                                break;

                            case SensorType.CO2:
                                strBaseCmd = string.Format("@{0:X2}C2", io.netAddress);
                                break;

                            case SensorType.NH3:
                                strBaseCmd = string.Format("@{0:X2}NO", io.netAddress);
                                break;

                            case SensorType.H2S:
                                strBaseCmd = string.Format("@{0:X2}SO", io.netAddress);
                                break;

                            case SensorType.HCHO:
                                strBaseCmd = string.Format("@{0:X2}H2", io.netAddress);
                                break;

                            case SensorType.TVOC:
                                strBaseCmd = string.Format("@{0:X2}VO", io.netAddress);
                                break;

                            case SensorType.PM25:
                                strBaseCmd = string.Format("@{0:X2}PO", io.netAddress);
                                break;

                            case SensorType.PM1:
                                // The PM1 and PM10 mnemonics are longer, so the cached-command
                                // offset strBaseCmd.Length - 1 below moves with them. "@01P10O"
                                // has length 7, and the value is read from index 6 of the cached
                                // "40P10O...".
                                strBaseCmd = string.Format("@{0:X2}P1O", io.netAddress);
                                break;

                            case SensorType.PM10:
                                strBaseCmd = string.Format("@{0:X2}P10O", io.netAddress);
                                break;

                            case SensorType.WinDirect:
                                strBaseCmd = string.Format("@{0:X2}WDO", io.netAddress);
                                break;

                            case SensorType.WinSpeed:
                                strBaseCmd = string.Format("@{0:X2}WSO", io.netAddress);
                                break;

                            case SensorType.RainInsensity:
                                strBaseCmd = string.Format("@{0:X2}PIO", io.netAddress);
                                break;

                            case SensorType.ATM:
                                strBaseCmd = string.Format("@{0:X2}PSO", io.netAddress);
                                break;

                            case SensorType.RainAmount:
                                strBaseCmd = string.Format("@{0:X2}PAO", io.netAddress);
                                break;

                            case SensorType.Altitude:
                                strBaseCmd = string.Format("@{0:X2}AO", io.netAddress);
                                break;
                            // ParticleCnt has no DCON offset command, so strBaseCmd stays empty
                            // for it.
                            case SensorType.ParticleCnt:
                                break;
                            case SensorType.Lux:
                                strBaseCmd = string.Format("@{0:X2}LO", io.netAddress);
                                break;
                        }
                        // p.cmd is the exact string later passed to doDCONCmd. It also serves as
                        // the debug record of what was sent.
                        p.cmd = strBaseCmd;

                        // 更新在线指令
                        cmdScaleSN = -1;
                        // Offline, the cached command supplies recData so that the reply handling
                        // below still runs. When online, doDCONCmd overwrites recData and err.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            // The offline key is the same name chosen by the first switch, so
                            // getter and cache stay paired.
                            strOffSet = p.cmdName;
                            strCmd = io.GetCmd(strOffSet, ref cmdScaleSN);
                            // The same error code, Var.GET_HUMIDITY_OFFSET_ERR, reports a missing
                            // cached command for every item in this document, whatever the sensor.
                            if (strCmd == string.Empty || cmdScaleSN < 0)
                                err = Var.GET_HUMIDITY_OFFSET_ERR;
                            else
                            {
                                cmdDecode = string.Empty;
                                tStrCmd = string.Empty;
                                // The two hex digits before the last character of the cached
                                // command give the lead character of the simulated reply. A
                                // command rewritten below ends in "21F", where 21 is '!' in ASCII.
                                cmdDecode = Convert.ToChar(Convert.ToByte(strCmd.Substring(strCmd.Length - 3, 2), 16)).ToString();
                                // The cached command starts with "40", two characters, where the
                                // live one starts with "@AA", three. Starting at strBaseCmd.Length
                                // - 1 therefore skips the same mnemonic. For "@01HO" (length 5)
                                // this is index 4 of "40HO...", and the next 7 characters are the
                                // stored value.
                                tStrCmd = strCmd.Substring(strBaseCmd.Length - 1, 7);
                                // The simulated reply has the same layout as a live one: lead
                                // character, two hex digits of address, then the 7-character
                                // value. The parsing below therefore treats both alike, for
                                // example "!01+001.50".
                                recData = string.Format("{0}{1:X2}{2}", cmdDecode, io.netAddress, tStrCmd);
                                err = Var.RET_SUCCESS; // 已获取到校正值
                            }
                        }

                        // 获取校正值
                        if (!io.isOffline)
                        {
                            // When online, doDCONCmd replaces both recData and err. A success from
                            // the offline cache only stands when io.isOffline is true.
                            err = io.doDCONCmd(p, ref retCode, p.cmd, ref recData, ref responseTime);
                        }
                        // ============= 获取校正值结果处理 =============
                        if (err == Var.RET_SUCCESS)
                        {
                            // The response time and raw reply are copied into p so that the
                            // caller's debug display shows this exchange.
                            p.responseTime = responseTime;
                            p.rec = recData;
                            // The reply must start with '!'. The value begins at index 3, after
                            // '!' and the two-digit hex address.
                            if (recData[0] != '!')
                            {
                                err = Var.RET_DATALEN_ERR;
                            }
                            else
                            {
                                offset = Convert.ToDouble(recData.Substring(3));
                                // After a good reply, the cached command and description are
                                // rewritten from it. A later offline read then returns the value
                                // that was just received.
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    cmdScaleSN = -1;
                                    strOffSet = p.cmdName;
                                    strCmd = io.GetCmd(strOffSet, ref cmdScaleSN);
                                    tStrCmd = recData.Substring(3);
                                    j = Convert.ToChar("@");
                                    // j is '@' (0x40), so the cached form starts with "40".
                                    // Substring(3) drops "@" and the two-digit address. For
                                    // example, "@01HO" plus "+001.50" becomes "40HO+001.50" +
                                    // "21F".
                                    strCmd = j.ToString("X2") + strBaseCmd.Substring(3) + tStrCmd + "21F";
                                    // UpdateCmd takes the serial that the GetCmd call just above
                                    // filled in, which is why GetCmd is called again here.
                                    strCmd = io.UpdateCmd(ref cmdScaleSN, strOffSet, strCmd);
                                    // The description shows the parsed number in its default text
                                    // form, for example "1.5" rather than the padded "+001.50".
                                    sDescrValue = offset.ToString();
                                    io.UpdateDescr(ref io, strOffSet, sDescrValue);
                                }
                            }
                        }
                        break;
                    }
                    break;

                case 1:
                case 2:
                case 3:
                    // ============modbus方式读取==================

                    // 获取这个传感器的寄存器位置
                    regAddress = 0;
                    // targetSlave fills the slot that the table lookup and the read call use for
                    // the Modbus function. 3 is the standard read-holding-registers code.
                    targetSlave = 3;

                    tStrCmd = string.Empty;
                    // When the table has no entry, the call goes ahead with the defaults set above
                    // (register 0, function 3).
                    if (!ModbusTable.GetModbus(io, p, ref targetSlave, ref regAddress))
                    {
                    }
                    // 获取校正值
                    checkSum = 0;
                    // modReadInt puts the raw register into checkSum, and only a success result
                    // leads to the conversion below.
                    err = ModFun.modReadInt(io, ref p, targetSlave, regAddress, ref checkSum);

                    // ============= 获取校正值结果处理 =============
                    if (err == Var.RET_SUCCESS)
                    {
                        // The register is cast to short first so that negative offsets survive,
                        // then it is divided by the sensor scale. For example, 0xFFF6 with scale
                        // 100 gives -10 / 100 = -0.1.
                        offset = Convert.ToSingle((short)checkSum) / sensorScale;
                        // The description gets the scaled value as text, for example "-0.1" for
                        // raw 0xFFF6 at scale 100.
                        strOffSet = offset.ToString();
                        io.UpdateDescr(ref io, p.cmdName, strOffSet);
                        // Before the first full update finishes, the value just read is passed to
                        // the setter with needUpdateSetCmd set, so the cached set command matches
                        // the device.
                        if (!io.hasFinishFirstUpdate)
                        {
                            // A separate CmdDebug is used because the setter overwrites cmdType
                            // and cmdName on the object it receives. Passing p would change the
                            // caller's record of this read.
                            CmdDebug c = new CmdDebug("SET");
                            c.needUpdateSetCmd = true;
                            SetSensorOffset(io, ref c, offset, sensor);
                            // The flag is cleared again after the setter returns.
                            c.needUpdateSetCmd = false;
                        }

                    }
                    break;
                // Protocol values other than -1 to 3 do no I/O and leave offset unchanged.
                default:
                    err = Var.CUSTOM_MODE;
                    break;
            }
            return err;
        }

        /// <summary>
        /// 获取海平面气压
        /// </summary>
        /// <param name="p">调用者的指令结构体</param>
        /// <param name="fValue">返回海平面气压值</param>
        public static short GetSeaLevelPressure(CIO io, ref CmdDebug p, ref double fValue)
        {
            short retCode = 0;
            short responseTime = 0;
            short err = 0;

            string cmdDecode = string.Empty;
            string strCmd = string.Empty;
            string strOffSet = string.Empty;
            string strBaseCmd = string.Empty;
            string strBaseCmdValue = string.Empty;
            int cmdScaleSN = -1;
            p.cmdType = 10;
            // The name is spelled "PRESURE" here, in the setter and in the offline key. All three
            // must stay identical for cache and description lookups to match.
            p.cmdName = "SEA_LEVEL_PRESURE";

            ushort regAddress;
            ushort targetSlave;
            string tStrCmd;
            string recData = string.Empty;
            // checkSum is a uint here because sea-level pressure is read as one 32-bit value.
            uint checkSum;
            // This is a plain comparison, not a switch, so every value of 1 or more (including
            // values above 3) takes the Modbus path instead of returning CUSTOM_MODE.
            if (io.useProtocol < 1) //DCON格式
            {
                // ========== 构建指令 ====================
                strBaseCmd = string.Empty;
                recData = string.Empty;
                if (io.module.moduleType == -1)
                {
                    // With address 1, this gives "@01SP". No value follows, which makes it the
                    // read form of the command.
                    strBaseCmd = "@" + string.Format("{0:X2}SP", io.netAddress);
                }
                p.cmd = strBaseCmd;

                // 更新在线指令
                cmdScaleSN = -1;
                // This is the same offline simulation as for sensor offsets, except that the key
                // is fixed and the value offset is the fixed index 4.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    strOffSet = "SEA_LEVEL_PRESURE";
                    strCmd = io.GetCmd(strOffSet, ref cmdScaleSN);
                    if (strCmd == string.Empty || cmdScaleSN < 0)
                        err = Var.GET_HUMIDITY_OFFSET_ERR;
                    else
                    {
                        cmdDecode = string.Empty;
                        tStrCmd = string.Empty;
                        cmdDecode = Convert.ToChar(Convert.ToByte(strCmd.Substring(strCmd.Length - 3, 2), 16)).ToString();
                        // The value field in the cached command starts at index 4, after "40SP",
                        // and is 7 characters long.
                        tStrCmd = strCmd.Substring(4, 7);
                        // The simulated reply has the form lead character, two-digit address,
                        // 7-character value, for example "!01" followed by the value text.
                        recData = string.Format("{0}{1:X2}{2}", cmdDecode, io.netAddress, tStrCmd);
                        err = Var.RET_SUCCESS; // 已获取到校正值
                    }
                }

                // 获取校正值
                if (!io.isOffline)
                {
                    // When online, the live reply and its status replace the simulated ones.
                    err = io.doDCONCmd(p, ref retCode, p.cmd, ref recData, ref responseTime);
                }
                // A failed exchange returns before the reply is indexed.
                if (err != Var.RET_SUCCESS) return err;


                // ============= 获取校正值结果处理 =============
                if (err == Var.RET_SUCCESS)
                {
                    p.responseTime = responseTime;
                    p.rec = recData;
                    if (recData[0] != '!')
                    {
                        err = Var.RET_DATALEN_ERR;
                    }
                    else
                    {
                        // The rest of the reply after '!' and the address is parsed as a double
                        // with the current culture.
                        fValue = Convert.ToDouble(recData.Substring(3));

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            cmdScaleSN = -1;
                            strOffSet = "SEA_LEVEL_PRESURE";
                            strCmd = io.GetCmd(strOffSet, ref cmdScaleSN);
                            tStrCmd = recData.Substring(3);
                            // The cached form is "40" ('@' in hex), then "SP", the value from the
                            // reply, then "21F".
                            strCmd = "40SP" + tStrCmd + "21F";
                            // UpdateCmd takes the serial filled by the GetCmd call just before, so
                            // the existing cache entry for this key is rewritten.
                            strCmd = io.UpdateCmd(ref cmdScaleSN, strOffSet, strCmd);
                            strBaseCmdValue = fValue.ToString();
                            io.UpdateDescr(ref io, strOffSet, strBaseCmdValue);
                        }
                    }
                }
            }
            else
            {
                // ============modbus方式读取==================

                // 获取这个传感器的寄存器位置
                regAddress = 498;
                targetSlave = 3;


                // 获取校正值
                checkSum = 0;
                // Sea-level pressure is a 32-bit value at register 498, scaled by 100.
                err = ModFun.modReadLong(io, ref p, targetSlave, regAddress, ref checkSum, false);

                // ============= 获取校正值结果处理 =============
                if (err == Var.RET_SUCCESS)
                {
                    // The raw value is divided by 100 before conversion: a raw 101325 gives
                    // 1013.25.
                    fValue = Convert.ToSingle(checkSum / 100.0);
                    strBaseCmdValue = fValue.ToString();
                    io.UpdateDescr(ref io, p.cmdName, strBaseCmdValue);
                    err = Var.RET_SUCCESS;
                    // This follows the same first-update step as the offset getter, keeping the
                    // cached sea-level set command in step with the device.
                    if (!io.hasFinishFirstUpdate)
                    {
                        CmdDebug c = new CmdDebug("SET");
                        c.needUpdateSetCmd = true;
                        SetSeaLevelPressure(io, ref c, fValue);
                        c.needUpdateSetCmd = false;
                    }
                }
            }
            return err;
        }

        /// <summary>
        /// 校准海平面气压
        /// </summary>
        /// <param name="p">调用函数的cmdDebug参数，单个调用时保证调试栏显示</param>
        /// <param name="fValue">校准值</param>
        public static short SetSeaLevelPressure(CIO io, ref CmdDebug p, double fValue)
        {
            short retCode = 0;
            short responseTime = 0;
            short err = 0;

            // cmdType 11 marks a write, and the name matches the getter's so both refer to the
            // same cache entry.
            p.cmdType = 11;
            p.cmdName = "SEA_LEVEL_PRESURE";

            ushort regAddress;
            ushort targetSlave;
            if (io.useProtocol < 1)
            {
                // 构建指令
                string strBaseCmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == -1)
                {
                    // The value is appended directly after "@AASP". Its text form is whatever
                    // Utility.Double2Str produces with arguments 4 and 2.
                    strBaseCmd = "@" + string.Format("{0:X2}SP", io.netAddress) + Utility.Double2Str(fValue, 4, 2);

                }
                p.cmd = strBaseCmd;
                p.cmd = strBaseCmd;
                // 发起命令
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    int cmdScaleSN = -1;
                    string tStrCmd = string.Empty;
                    // Dropping the first three characters removes "@" and the two address digits,
                    // so "@01SP..." is stored as "SP...".
                    tStrCmd = strBaseCmd.Substring(3);
                    string strOffSet = "SEA_LEVEL_PRESURE";
                    // The first argument is '@' written as two hex digits ("40"). tStrCmd is the
                    // command without "@AA", so the cache stores the command independent of the
                    // address.
                    io.SetCmd(ref cmdScaleSN, string.Format("{0:X2}", Convert.ToByte(strBaseCmd[0])), strOffSet, tStrCmd, ref rec);
                    // SetCmd reports its result through cmdScaleSN. A negative serial becomes the
                    // same missing-command error the getters use.
                    if (cmdScaleSN < 0)
                        err = Var.GET_HUMIDITY_OFFSET_ERR;
                    else
                        err = Var.RET_SUCCESS; // 已获取到校正值
                }

                // 获取校正值
                if (!io.isOffline)
                {
                    // 发送修改命令
                    err = io.doDCONCmd(p, ref retCode, p.cmd, ref rec, ref responseTime);
                }
                if (err != Var.RET_SUCCESS) return err;

                // ============= 校准结果处理 =============
                if (err == Var.RET_SUCCESS)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    // A reply that does not start with '!' counts as rejected and returns
                    // Var.RET_DATALEN_ERR.
                    if (rec[0] != '!')
                    {
                        err = Var.RET_DATALEN_ERR;
                    }
                    else
                    {
                        err = Var.RET_SUCCESS;
                        return err; // 修改成功
                    }
                }
            }
            else
            {
                // ============modbus方式设置寄存器==================

                // 获取这个传感器的寄存器位置
                targetSlave = 16;
                // Register 498 is the same register the getter reads as a 32-bit value.
                regAddress = 498;
                // The pressure is stored in hundredths and truncated toward zero, for example
                // 1013.257 becomes 101325. A negative value does not fit a uint.
                uint checkSum = (uint)(fValue * 100);
                // modWriteLong writes the scaled value to register 498. Its result is returned as
                // it stands.
                err = ModFun.modWriteLong(io, ref p, regAddress, checkSum, false);

                // ============= 获取校正值结果处理 =============
                if (err == Var.RET_SUCCESS)
                {
                    err = Var.RET_SUCCESS;

                }
            }
            return err;
        }

        /// <summary>
        /// 修改海平面气压的寄存器保存在EEP中
        /// </summary>
        public static short SaveSeaLevelPressureToEEP(CIO io, ref CmdDebug p)
        {
            short retCode = 0;
            short responseTime = 0;
            short err = 0;

            p.cmdType = 11;
            // The command name is separate from the sea-level value itself, so saving has its own
            // entry in the debug record.
            p.cmdName = "SAVE_SEA_LEVEL_PRESURE_EEP";

            ushort regAddress;
            if (io.useProtocol < 1)
            {
                string strBaseCmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == -1)
                {
                    // "SPS" is the save form of the sea-level command, for example "@01SPS", and
                    // carries no value.
                    strBaseCmd = "@" + string.Format("{0:X2}SPS", io.netAddress);
                }
                p.cmd = strBaseCmd;
                // In offline mode, nothing is sent and the save counts as done.
                if (io.isOffline)
                {
                    return Var.RET_SUCCESS;
                }
                // Unlike the setters, this has no offline-cache step. The plain save command goes
                // straight to doDCONCmd.
                err = io.doDCONCmd(p, ref retCode, strBaseCmd, ref rec, ref responseTime);
                if (err != Var.RET_SUCCESS) return err;

                // ============= 获取校准系数结果处理 =============
                if (err == Var.RET_SUCCESS)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    // Only a '!'-led reply counts as a confirmed save.
                    if (rec[0] != '!')
                    {
                        err = Var.RET_DATALEN_ERR;
                    }
                    else
                    {
                        err = Var.RET_SUCCESS;
                        return err; // 成功获取回应
                    }
                }
            }
            else
            {
                // =============modbus方式向eep保存设置==================
                // 获取这个传感器的寄存器位置
                regAddress = 283;
                // The coil write's status is the return value, and nothing else is updated.
                err = ModFun.modWriteSingleCoil(io, ref p, regAddress, true);

                // ============= 获取校正值结果处理 =============
                if (err == Var.RET_SUCCESS)
                {
                    err = Var.RET_SUCCESS;

                }
            }
            return err;
        }

        /// <summary>
        /// 获取漏液指数
        /// </summary>
        /// <param name="p">调用者的指令结构体</param>
        /// <param name="enSoftConfig">是否使用软件配置,1:使用,其他:读取实时值</param>
        /// <param name="lIndex">返回漏液指数</param>
        public static short GetLeakIndex(CIO io, ref CmdDebug p, short enSoftConfig, ref short lIndex)
        {
            short retCode = 0;
            short responseTime = 0;
            short err = 0;

            string cmdDecode = string.Empty;
            string strCmd = string.Empty;
            string strOffSet = string.Empty;
            string strBaseCmd = string.Empty;
            string strBaseCmdValue = string.Empty;
            int cmdScaleSN = -1;
            // Only the name is set here. cmdType depends on enSoftConfig and is chosen below for
            // each protocol.
            p.cmdName = "LEAKAGE_INDEX";

            ushort regAddress;
            ushort targetSlave;
            string tStrCmd;
            string recData = string.Empty;
            // Room for six registers is allocated, but only element 0 is filled by the
            // one-register read.
            ushort[] checkSum = new ushort[6];
            switch (io.useProtocol)
            {
                case -1:
                case 0: //原动态协议
                    // ========== 构建指令 ====================
                    if (io.module.moduleType == -1)
                    {
                        strBaseCmd = string.Empty;
                        recData = string.Empty;
                        if (io.module.moduleType == -1)
                        {
                            // If enSoftConfig is 1, this reads the configured index ("LT", cmdType
                            // 10). Any other value reads the live value ("LTV", cmdType -1), which
                            // is never cached.
                            if (enSoftConfig == 1)
                            {
                                p.cmdType = 10;
                                // With address 1, the configured form is "@01LT" and the live form
                                // is "@01LTV".
                                strBaseCmd = string.Format("@{0:X2}LT", io.netAddress);
                            }
                            else
                            {
                                p.cmdType = -1;
                                strBaseCmd = string.Format("@{0:X2}LTV", io.netAddress);
                            }
                        }
                        p.cmd = strBaseCmd;

                        // 更新在线指令
                        cmdScaleSN = -1;
                        // The offline cache is consulted only for the configured index. A live
                        // read has no cached reply to fall back on.
                        if (enSoftConfig == 1)
                        {
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                cmdScaleSN = -1;
                                strOffSet = "LEAKAGE_INDEX";
                                strCmd = io.GetCmd(strOffSet, ref cmdScaleSN);
                                if (strCmd == string.Empty || cmdScaleSN < 0)
                                    err = Var.GET_HUMIDITY_OFFSET_ERR;
                                else
                                {
                                    cmdDecode = string.Empty;
                                    tStrCmd = string.Empty;
                                    cmdDecode = Convert.ToChar(Convert.ToByte(strCmd.Substring(strCmd.Length - 3, 2), 16)).ToString();
                                    // The cached leak index is two hex characters after "40LT".
                                    tStrCmd = strCmd.Substring(4, 2);
                                    recData = string.Format("{0}{1:X2}{2}", cmdDecode, io.netAddress, tStrCmd);
                                    err = Var.RET_SUCCESS; // 已获取到校正值
                                }
                            }
                        }

                        // 获取校正值
                        if (!io.isOffline)
                        {
                            // When online, the live reply and status replace the cached ones for
                            // both the "LT" and "LTV" forms.
                            err = io.doDCONCmd(p, ref retCode, p.cmd, ref recData, ref responseTime);
                        }
                        // ============= 读取漏液指数结果处理 =============
                        if (err == Var.RET_SUCCESS)
                        {
                            p.responseTime = responseTime;
                            p.rec = recData;
                            if (recData[0] != '!')
                            {
                                err = Var.RET_DATALEN_ERR;
                            }
                            else
                            {
                                // The index is two hex digits, so the DCON path only carries 0 to
                                // 255.
                                lIndex = Convert.ToInt16(recData.Substring(3, 2), 16);
                                // Only the configured index is written back into the cache and
                                // description. A live "LTV" value is returned without being
                                // stored.
                                if (enSoftConfig == 1)
                                {
                                    if (io.hasOfflineCmdList && !io.module.remote8K)
                                    {
                                        cmdScaleSN = -1;
                                        strOffSet = "LEAKAGE_INDEX";
                                        strCmd = io.GetCmd(strOffSet, ref cmdScaleSN);
                                        // The whole reply after the address is stored, not just
                                        // the two parsed digits.
                                        tStrCmd = recData.Substring(3);
                                        // The cached form is "40LT", then the reply digits, then
                                        // "21F".
                                        strCmd = "40LT" + tStrCmd + "21F";
                                        strCmd = io.UpdateCmd(ref cmdScaleSN, strOffSet, strCmd);
                                        strBaseCmdValue = lIndex.ToString();
                                        // The description shows the index in decimal, so a reply
                                        // digit pair "0A" is shown as "10".
                                        io.UpdateDescr(ref io, strOffSet, strBaseCmdValue);
                                    }
                                }
                                err = Var.RET_SUCCESS; // 已获取到校正值
                            }
                        }
                        break;
                    }
                    break;

                case 1:
                case 2:
                case 3:
                    // ============modbus方式读取==================

                    // 获取这个传感器的寄存器位置
                    regAddress = 496;
                    targetSlave = 3;
                    checkSum = new ushort[6];
                    tStrCmd = string.Empty;
                    strOffSet = "LEAKAGE_INDEX";
                    // 获取校正值
                    if (enSoftConfig == 1)
                    {
                        // cmdType is set before the table lookup because GetModbus receives p and
                        // sees this value.
                        p.cmdType = 10;
                    }
                    else
                    {
                        p.cmdType = -1;
                    }
                    // If the table has no entry, the configured index falls back to register 495
                    // and the live value to register 1.
                    if (!ModbusTable.GetModbus(io, p, ref targetSlave, ref regAddress))
                    {
                        if (enSoftConfig == 1)
                        {
                            p.cmdType = 10;
                            regAddress = 495;
                        }
                        else
                        {
                            p.cmdType = -1;
                            regAddress = 1;
                        }
                    }
                    // This reads one register starting at the chosen address into checkSum[0].
                    err = ModFun.modReadRegisters(io, ref p, targetSlave, regAddress, 1, checkSum);

                    // ============= 获取漏液指数结果处理 =============
                    if (err == Var.RET_SUCCESS)
                    {
                        // The cast to short makes register values above 32767 come back negative,
                        // for example 0xFFFF gives -1.
                        lIndex = (short)checkSum[0];
                        // Only the configured index (cmdType 10) updates the description and the
                        // cached set command. Live reads leave them alone.
                        if (p.cmdType == 10)
                        {
                            strBaseCmdValue = lIndex.ToString();
                            io.UpdateDescr(ref io, p.cmdName, strBaseCmdValue);
                            if (!io.hasFinishFirstUpdate)
                            {
                                CmdDebug c = new CmdDebug("SET");
                                c.needUpdateSetCmd = true;
                                SetLeakIndex(io, ref c, lIndex);
                                c.needUpdateSetCmd = false;
                            }
                        }
                        // Both configured and live reads end here with success after a good
                        // register read.
                        err = Var.RET_SUCCESS;
                    }
                    break;
                default:
                    err = Var.CUSTOM_MODE;
                    break;
            }
            return err;
        }

        /// <summary>
        /// 设置漏液指数
        /// </summary>
        /// <param name="p">调用函数的cmdDebug参数，单个调用时保证调试栏显示</param>
        /// <param name="lIndex">漏液指数</param>
        public static short SetLeakIndex(CIO io, ref CmdDebug p, short lIndex)
        {
            short retCode = 0;
            short responseTime = 0;
            short err = 0;

            // cmdType 11 and the same name as the getter tie this write to the same cache entry.
            p.cmdType = 11;
            p.cmdName = "LEAKAGE_INDEX";

            ushort regAddress;
            ushort targetSlave;
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == -1)
                    {
                        string strBaseCmd = string.Empty;
                        string rec = string.Empty;
                        if (io.module.moduleType == -1)
                        {
                            // The X2 format pads to two digits but does not truncate. Values 0 to
                            // 255 give two characters, while a negative short prints as four
                            // ("FFFF" for -1).
                            strBaseCmd = string.Format("@{0:X2}LT{1:X2}", io.netAddress, lIndex);
                        }
                        // p.cmd keeps the full command with address for the send and the debug
                        // record.
                        p.cmd = strBaseCmd;
                        // 发起命令
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int cmdScaleSN = -1;
                            string tStrCmd = string.Empty;
                            // For example, "@01LT05" is stored as "LT05", without the marker and
                            // address.
                            tStrCmd = strBaseCmd.Substring(3);
                            string strOffSet = "LEAKAGE_INDEX";
                            // The first argument is the '@' marker written as two hex digits,
                            // "40", matching the "40" that the getters rebuild into cached
                            // commands.
                            io.SetCmd(ref cmdScaleSN, string.Format("{0:X2}", Convert.ToByte(strBaseCmd[0])), strOffSet, tStrCmd, ref rec);
                            if (cmdScaleSN < 0)
                                err = Var.GET_HUMIDITY_OFFSET_ERR;
                            else
                                err = Var.RET_SUCCESS; // 已获取到校正值
                        }

                        // 获取校正值
                        if (!io.isOffline)
                        {
                            // 发送修改命令
                            err = io.doDCONCmd(p, ref retCode, p.cmd, ref rec, ref responseTime);
                        }
                        // ============= 获取校正值结果处理 =============
                        if (err == Var.RET_SUCCESS)
                        {
                            p.responseTime = responseTime;
                            p.rec = rec;
                            // A '!' lead confirms the write. Any other lead gives
                            // Var.RET_DATALEN_ERR.
                            if (rec[0] != '!')
                            {
                                err = Var.RET_DATALEN_ERR;
                            }
                            else
                            {
                                err = Var.RET_SUCCESS;
                            }
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    // ============modbus方式设置寄存器==================

                    // 获取这个传感器的寄存器位置
                    targetSlave = 16;
                    // 495 is the same register that GetLeakIndex falls back to for the configured
                    // index, so both sides agree when the table has no entry.
                    regAddress = 495;
                    ushort[] checkSum = new ushort[6];
                    string recData = string.Empty;

                    // 获取校正值
                    if (!ModbusTable.GetModbus(io, p, ref targetSlave, ref regAddress))
                    {
                        // A missing table entry is logged, and the write still goes to register
                        // 495.
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        regAddress = 495;
                    }
                    // A negative index is written as its 16-bit two's complement.
                    checkSum[0] = (ushort)lIndex;
                    // This writes one register from checkSum[0] to the chosen address.
                    err = ModFun.modWriteRegisters(io, ref p, regAddress, 1, checkSum);

                    // ============= 获取校正值结果处理 =============
                    if (err == Var.RET_SUCCESS)
                    {
                        err = Var.RET_SUCCESS;
                    }
                    break;
                default:
                    err = Var.CUSTOM_MODE;
                    break;
            }
            return err;
        }

        /// <summary>
        /// 获取Beep长度
        /// </summary>
        /// <param name="p">调用者的指令结构体</param>
        /// <param name="time">Beep长度,单位ms</param>
        public static short GetBeeperConfig(CIO io, ref CmdDebug p, ref ushort time)
        {
            short retCode = 0;
            short responseTime = 0;
            short err = 0;

            string cmdDecode = string.Empty;
            string strCmd = string.Empty;
            string strOffSet = string.Empty;
            p.cmdType = 10;
            string strBaseCmdValue = string.Empty;
            // "BEEP_CONFIG" is shared by getter, setter, offline key and description, so all four
            // must stay the same.
            p.cmdName = "BEEP_CONFIG";

            ushort regAddress;
            ushort targetSlave;
            string tStrCmd;
            string recData = string.Empty;
            ushort[] checkSum = new ushort[6];
            switch (io.useProtocol)
            {
                case -1:
                case 0: //原动态协议
                    // ========== 构建指令 ====================
                    if (io.module.moduleType == -1)
                    {
                        string strBaseCmd = string.Empty;
                        recData = string.Empty;
                        if (io.module.moduleType == -1)
                        {
                            // With address 1, this gives "@01BA", the read form with no value
                            // attached.
                            strBaseCmd = string.Format("@{0:X2}BA", io.netAddress);
                        }
                        p.cmd = strBaseCmd;

                        // 更新在线指令
                        int cmdScaleSN = -1;
                        // This is the same cached-reply simulation as the other getters, with the
                        // value at index 4 and two characters long.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            strOffSet = "BEEP_CONFIG";
                            strCmd = io.GetCmd(strOffSet, ref cmdScaleSN);
                            if (strCmd == string.Empty || cmdScaleSN < 0)
                                err = Var.GET_HUMIDITY_OFFSET_ERR;
                            else
                            {
                                cmdDecode = string.Empty;
                                tStrCmd = string.Empty;
                                cmdDecode = Convert.ToChar(Convert.ToByte(strCmd.Substring(strCmd.Length - 3, 2), 16)).ToString();
                                // The cached beep length is two hex characters after "40BA".
                                tStrCmd = strCmd.Substring(4, 2);
                                recData = string.Format("{0}{1:X2}{2}", cmdDecode, io.netAddress, tStrCmd);
                                err = Var.RET_SUCCESS; // 已获取到校正值
                            }
                        }

                        // 获取校正值
                        if (!io.isOffline)
                        {
                            // When online, the live reply and status replace the cached ones.
                            err = io.doDCONCmd(p, ref retCode, p.cmd, ref recData, ref responseTime);
                        }
                        // ============= 获取校正值结果处理 =============
                        if (err == Var.RET_SUCCESS)
                        {
                            p.responseTime = responseTime;
                            p.rec = recData;
                            if (recData[0] != '!')
                            {
                                err = Var.RET_DATALEN_ERR;
                            }
                            else
                            {
                                // On the DCON path, the beep length is two hex digits, so 0 to 255
                                // ms.
                                time = Convert.ToUInt16(recData.Substring(3, 2), 16);
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    cmdScaleSN = -1;
                                    strOffSet = "BEEP_CONFIG";
                                    strCmd = io.GetCmd(strOffSet, ref cmdScaleSN);
                                    tStrCmd = recData.Substring(3);
                                    // The cached form is "40BA", then the reply digits, then
                                    // "21F", so the next offline read yields this same value.
                                    strCmd = "40BA" + tStrCmd + "21F";
                                    strCmd = io.UpdateCmd(ref cmdScaleSN, strOffSet, strCmd);
                                    // The description appends "ms" to the decimal value, so hex
                                    // "32" is shown as "50ms".
                                    strBaseCmdValue = time.ToString() + "ms";
                                    io.UpdateDescr(ref io, strOffSet, strBaseCmdValue);
                                }
                            }
                        }
                        break;
                    }
                    break;

                case 1:
                case 2:
                case 3:
                    // ============modbus方式读取==================

                    // 获取这个传感器的寄存器位置
                    regAddress = 496;
                    targetSlave = 3;
                    checkSum = new ushort[6];
                    tStrCmd = string.Empty;
                    regAddress = 496;

                    // 获取校正值
                    err = ModFun.modReadRegisters(io, ref p, targetSlave, regAddress, 1, checkSum);

                    // ============= 获取校正值结果处理 =============
                    if (err == Var.RET_SUCCESS)
                    {
                        // The full unsigned 16-bit register is kept, so Modbus gives 0 to 65535
                        // ms, compared with at most 255 over DCON.
                        time = checkSum[0];
                        err = Var.RET_SUCCESS;
                        strBaseCmdValue = time.ToString() + "ms";
                        io.UpdateDescr(ref io, p.cmdName, strBaseCmdValue);
                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug c = new CmdDebug("SET");
                            c.needUpdateSetCmd = true;
                            // The value just read is passed to the setter during the first update
                            // so that the cached set command follows the device.
                            SetBeeperConfig(io, ref c, time);
                            c.needUpdateSetCmd = false;
                        }
                    }
                    break;
                default:
                    err = Var.CUSTOM_MODE;
                    break;
            }
            return err;
        }

        /// <summary>
        /// 设置beeper的参数
        /// </summary>
        /// <param name="p">调用函数的cmdDebug参数，单个调用时保证调试栏显示</param>
        /// <param name="time">Beep长度,单位ms</param>
        public static short SetBeeperConfig(CIO io, ref CmdDebug p, ushort time)
        {
            short retCode = 0;
            short responseTime = 0;
            short err = 0;

            p.cmdType = 11;
            // The same name as the getter ties this write to the same cache and description entry.
            p.cmdName = "BEEP_CONFIG";

            ushort regAddress;
            ushort targetSlave;
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == -1)
                    {
                        string strBaseCmd = string.Empty;
                        string rec = string.Empty;
                        if (io.module.moduleType == -1)
                        {
                            // time is padded to two hex digits. A value above 255 prints more
                            // digits.
                            strBaseCmd = string.Format("@{0:X2}BA{1:X2}", io.netAddress, time);
                        }
                        p.cmd = strBaseCmd;
                        // 发起命令
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int cmdScaleSN = -1;
                            string tStrCmd = string.Empty;
                            // For example, "@01BA32" is stored as "BA32".
                            tStrCmd = strBaseCmd.Substring(3);
                            string strOffSet = "BEEP_CONFIG";
                            // "40" (the '@' marker in hex) and the address-free command are stored
                            // under "BEEP_CONFIG".
                            io.SetCmd(ref cmdScaleSN, string.Format("{0:X2}", Convert.ToByte(strBaseCmd[0])), strOffSet, tStrCmd, ref rec);
                            // A negative serial from SetCmd is reported with the shared
                            // missing-command error.
                            if (cmdScaleSN < 0)
                                err = Var.GET_HUMIDITY_OFFSET_ERR;
                            else
                                err = Var.RET_SUCCESS; // 已获取到校正值
                        }

                        // 获取校正值
                        if (!io.isOffline)
                        {
                            // 发送修改命令
                            err = io.doDCONCmd(p, ref retCode, p.cmd, ref rec, ref responseTime);
                        }
                        // ============= 获取校正值结果处理 =============
                        if (err == Var.RET_SUCCESS)
                        {
                            p.responseTime = responseTime;
                            p.rec = rec;
                            // Only a '!'-led reply counts as accepted.
                            if (rec[0] != '!')
                            {
                                err = Var.RET_DATALEN_ERR;
                            }
                            else
                            {
                                err = Var.RET_SUCCESS;
                            }
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    // ============modbus方式设置寄存器==================

                    // 获取这个传感器的寄存器位置
                    targetSlave = 16;
                    // The register is fixed at 496 with no table lookup, matching the getter's
                    // fixed address.
                    regAddress = 496;
                    ushort[] checkSum = new ushort[6];
                    string recData = string.Empty;


                    // On Modbus, the full 16-bit length goes into register 496.
                    checkSum[0] = time;
                    // This writes the one register from checkSum[0].
                    err = ModFun.modWriteRegisters(io, ref p, regAddress, 1, checkSum);

                    // ============= 获取校正值结果处理 =============
                    if (err == Var.RET_SUCCESS)
                    {
                        err = Var.RET_SUCCESS;
                    }
                    break;
                default:
                    err = Var.CUSTOM_MODE;
                    break;
            }
            return err;
        }

        /// <summary>
        /// 获取某个漏液通道的报警模式(0:禁用,1:锁存,2:非锁存)
        /// </summary>
        /// <param name="type">0:漏液通道, 1:断线</param>
        /// <param name="chIndex">通道从0开始</param>
        /// <param name="AlarmMode">通道报警模式(0:禁用,1:锁存,2:非锁存)</param>
        public static short Get_LeakageAlarmMode(CIO io, ref CmdDebug p, short type, short chIndex, ref short AlarmMode)
        {
            short retCode = 0;
            short responseTime = 0;
            short err = 0;

            // tryCount is not used for retries anywhere in this method. It only receives the
            // cached serial from GetCmd.
            int tryCount = 10;
            string strUpdateDescr = string.Empty;
            // Descriptions are looked up by mode number: 0 gives "Disable", 1 gives "Momentary"
            // and 2 gives "Latch".
            string[] AlarmModeNum = new string[] { "Disable", "Momentary", "Latch" };
            string strOffSet = string.Empty;
            string baseCmd = string.Empty;
            string rec = string.Empty;
            p.cmdType = 10;
            // Type 0 is a leak channel and any other type is a wire channel. The name prefix comes
            // from Var.CHStr, while the offline key below is built from "CH" plus the channel
            // number.
            if (type == 0) p.cmdName = Var.CHStr(chIndex) + "LEAK_ALARM_MODE";
            else p.cmdName = Var.CHStr(chIndex) + "WIRE_ALARM_MODE";

            ushort regCount;
            ushort regAddress;
            ushort targetSlave;
            byte[] regData;
            string tStrCmd;
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    baseCmd = string.Empty;
                    rec = string.Empty;
                    if (io.module.moduleType == -1)
                    {
                        // Leak channels use their own index and wire channels use index + 4. Both
                        // are sent as a single hex digit, so chIndex 2 of type 1 sends "RAC6".
                        if (type == 0) baseCmd = string.Format("@{0:X2}RAC{1:X}", io.netAddress, chIndex);
                        else baseCmd = string.Format("@{0:X2}RAC{1:X}", io.netAddress, chIndex + 4);
                    }
                    p.cmd = baseCmd;
                    // With an offline list, a reply is built from the cached set command, since
                    // the cache holds set commands rather than read replies.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {

                        // tryCount is reused here to receive the serial number of the cached
                        // command.
                        tryCount = -1;
                        strOffSet = string.Empty;
                        if (type == 0) strOffSet = "CH" + chIndex.ToString() + "LEAK_ALARM_MODE";
                        else strOffSet = "CH" + chIndex.ToString() + "WIRE_ALARM_MODE";
                        // The serial GetCmd fills in is checked right after. A negative one means
                        // there is no cached entry.
                        string strCmd = io.GetCmd(strOffSet, ref tryCount);
                        if (strCmd == string.Empty || tryCount < 0)
                            err = Var.GET_HUMIDITY_OFFSET_ERR;
                        else
                        {
                            tStrCmd = Convert.ToChar(Convert.ToByte(strCmd.Substring(strCmd.Length - 3, 2), 16)).ToString();
                            // The offline reply is built from the cached command. 'D' at index 2
                            // means disabled, an 'M' means mode 1 and an 'L' means mode 2.
                            if (strCmd.Substring(2, 1) == "D") rec = "!010";
                            else if (strCmd.IndexOf("M") >= 0) rec = "!011";
                            else if (strCmd.IndexOf("L") >= 0) rec = "!012";
                            err = Var.RET_SUCCESS; // 已获取到校正值
                        }
                    }
                    if (!io.isOffline)
                    {
                        // When online, the live reply and status replace the simulated ones.
                        err = io.doDCONCmd(p, ref retCode, baseCmd, ref rec, ref responseTime);
                    }
                    if (err == Var.RET_SUCCESS)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        if (rec[0] == '!')
                        {
                            //  发送成功接收指令成功
                            AlarmMode = Convert.ToInt16(rec.Substring(3, 1), 16);
                            // After a good reply, the cache is rewritten as the set command that
                            // would produce this mode, so a later offline read rebuilds the same
                            // reply.
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                tryCount = -1;
                                strOffSet = string.Empty;
                                if (type == 0)
                                {
                                    strOffSet = "CH" + chIndex.ToString() + "LEAK_ALARM_MODE";
                                    tStrCmd = io.GetCmd(strOffSet, ref tryCount);
                                    // The cached forms are "40DAC" (disable), "40EAMC" (mode 1)
                                    // and "40EALC" (mode 2), followed by the channel and "21F".
                                    // Wire channels again use index + 4.
                                    if (AlarmMode == 0) tStrCmd = "40DAC" + chIndex.ToString() + "21F";
                                    else if (AlarmMode == 1) tStrCmd = "40EAMC" + chIndex.ToString() + "21F";
                                    else tStrCmd = "40EALC" + chIndex.ToString() + "21F";
                                }
                                else
                                {
                                    strOffSet = "CH" + chIndex.ToString() + "WIRE_ALARM_MODE";
                                    tStrCmd = io.GetCmd(strOffSet, ref tryCount);
                                    if (AlarmMode == 0) tStrCmd = "40DAC" + (chIndex + 4).ToString() + "21F";
                                    else if (AlarmMode == 1) tStrCmd = "40EAMC" + (chIndex + 4).ToString() + "21F";
                                    else tStrCmd = "40EALC" + (chIndex + 4).ToString() + "21F";
                                }
                                // UpdateCmd uses the serial from the GetCmd call in the matching
                                // branch.
                                tStrCmd = io.UpdateCmd(ref tryCount, strOffSet, tStrCmd);
                                strUpdateDescr = AlarmModeNum[AlarmMode];
                                // The description is the mode's word from AlarmModeNum, stored
                                // under the same CH key.
                                io.UpdateDescr(ref io, strOffSet, strUpdateDescr);
                                err = Var.RET_SUCCESS; // 已获取到校正值
                            }
                            err = Var.RET_SUCCESS;
                            // A good reply returns here, so the final break is reached only on
                            // failure or when moduleType is not -1.
                            return err; // 成功获取回应
                        }
                        else err = Var.RET_DATALEN_ERR;
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    // On Modbus, targetSlave holds the enable coil state. It stays 0 if the read
                    // fails, so the channel is then reported as disabled.
                    targetSlave = 0;
                    p.cmdType = 10;
                    // The enable coil gets its own name, so it has a separate description from the
                    // mode.
                    if (type == 0) p.cmdName = Var.CHStr(chIndex) + "LEAK_ALARM_ENABLE_STATUS";
                    else p.cmdName = Var.CHStr(chIndex) + "WIRE_ALARM_ENABLE_STATUS";
                    // regCount fills the slot that other calls give targetSlave, and both
                    // GetModbus and modReadCoils receive it there. It starts at 1.
                    regCount = 1;
                    // The enable coil for channel n is 0x0140 + n and the mode coil is 0x0150 + n,
                    // so channel 3 uses 0x0143 and 0x0153.
                    regAddress = (ushort)(0x0140 + chIndex);
                    // The buffer has two bytes, and only regData[0] is read after a single-coil
                    // read.
                    regData = new byte[2];
                    tStrCmd = string.Empty;
                    // A missing table entry is only logged. The read still goes to the computed
                    // address 0x0140 + chIndex.
                    if (!ModbusTable.GetModbus(io, p, ref regCount, ref regAddress))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }


                    // This reads one coil into regData[0]. Its status is kept in err but does not
                    // stop the steps below.
                    err = ModFun.modReadCoils(io, ref p, regCount, regAddress, 1, 1, regData);
                    if (err == Var.RET_SUCCESS)
                    {
                        // The packed coil byte goes straight into targetSlave. With one coil read,
                        // it is 0 or 1.
                        targetSlave = regData[0];
                    }

                    // The enable state indexes Var.checksumStr for its description text.
                    strUpdateDescr = Var.checksumStr[targetSlave];
                    io.UpdateDescr(ref io, p.cmdName, strUpdateDescr);
                    // A disabled channel skips the mode coil entirely.
                    if (targetSlave == 0)
                    {
                        if (type == 0) p.cmdName = Var.CHStr(chIndex) + "LEAK_ALARM_MODE";
                        else p.cmdName = Var.CHStr(chIndex) + "WIRE_ALARM_MODE";
                        // A disabled channel reports mode 0 and gets an empty mode description.
                        AlarmMode = 0;
                        // An empty mode description is written for a disabled channel, under the
                        // mode name restored just above.
                        strUpdateDescr = "";
                        io.UpdateDescr(ref io, p.cmdName, strUpdateDescr);
                    }
                    else
                    {
                        //按通道获取报警模式
                        p.cmdType = 10;
                        if (type == 0) p.cmdName = Var.CHStr(chIndex) + "LEAK_ALARM_MODE";
                        else p.cmdName = Var.CHStr(chIndex) + "WIRE_ALARM_MODE";
                        regCount = 1;
                        // The mode coil sits 0x10 above the enable coil, so channel 0 uses 0x0150.
                        regAddress = (ushort)(0x0150 + chIndex);
                        // The lookup now runs with the mode name. A missing entry is logged and
                        // the computed address is kept.
                        if (!ModbusTable.GetModbus(io, p, ref regCount, ref regAddress))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }

                        // The same buffer is reused, and regData[0] now holds the mode coil.
                        err = ModFun.modReadCoils(io, ref p, regCount, regAddress, 1, 1, regData);
                        // A failed mode read returns at once, after the enable description has
                        // already been updated.
                        if (err != Var.RET_SUCCESS) return err;
                        // The mode coil is 0 or 1, and adding 1 maps it to mode 1 or 2. Mode 0
                        // only comes from the enable coil.
                        AlarmMode = (short)(regData[0] + 1);
                        strUpdateDescr = AlarmModeNum[AlarmMode];
                        io.UpdateDescr(ref io, p.cmdName, strUpdateDescr);
                        // Success is set only after both coils have been read and the mode
                        // description written.
                        err = Var.RET_SUCCESS;
                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug c = new CmdDebug("SET");
                            c.needUpdateSetCmd = true;
                            string strMode = string.Empty;
                            // The mode is turned back into the letter that the setter takes: D, M
                            // or L.
                            if (AlarmMode == 0) strMode = "D";
                            else if (AlarmMode == 1) strMode = "M";
                            else strMode = "L";
                            // The setter receives the letter with the same type and channel, and
                            // its needUpdateSetCmd flag marks this as a cache sync.
                            Set_Leakage_ChAlarmMode(io, ref c, type, chIndex, strMode);
                            c.needUpdateSetCmd = false;
                        }
                    }
                    break;
                default:
                    err = Var.CUSTOM_MODE;
                    break;
            }
            return err;
        }

        /// <summary>
        /// 获取断线状态8通道
        /// </summary>
        /// <param name="p">调用函数的cmdDebug参数，单个调用时保证调试栏显示</param>
        public static short ReadOpenWiring(CIO io, ref CmdDebug p, byte[] wriingBits)
        {
            short retCode = 0;
            short responseTime = 0;
            short err = 0;

            // -1 marks a live reading that is not cached.
            p.cmdType = -1;
            // "WIRING" is the name GetModbus receives to find the coil range.
            p.cmdName = "WIRING";

            switch (io.useProtocol)
            {
                case -1:
                // The DCON protocol has no open-wire read here. The bits are left untouched and 0
                // is returned.
                case 0: //动态
                    // On DCON, err stays 0, which is what is returned.
                    break;
                case 1:
                case 2:
                case 3:
                    // ============modbus方式读取==================
                    ushort regAddress = 0;
                    ushort targetSlave = 0;
                    p.cmdType = -1;
                    byte count = 0;
                    // count comes from Var.toByte on the channel count and goes to modReadCoils
                    // next to the raw aiCh.
                    count = (byte)Var.toByte(io.module.aiCh);

                    // Two bytes hold at most 16 packed coils.
                    byte[] ReadWiring = new byte[2];
                    if (!ModbusTable.GetModbus(io, p, ref targetSlave, ref regAddress))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    // The read asks for aiCh coils starting at regAddress, with targetSlave as
                    // given by the table.
                    err = ModFun.modReadCoils(io, ref p, targetSlave, regAddress, (ushort)io.module.aiCh, count, ReadWiring);
                    // A failed coil read returns at once and leaves wriingBits unchanged.
                    if (err != Var.RET_SUCCESS) return err;
                    uint wiringVal = 0;
                    // Coils come back packed 8 per byte. Up to 8 channels fit in the first byte.
                    // Beyond that, the second byte supplies bits 8 and up, so 0x05 and 0x01 give
                    // 0x0105.
                    if (io.module.aiCh <= 8)
                        wiringVal = ReadWiring[0];
                    else
                        wiringVal = ReadWiring[0] + (uint)(ReadWiring[1] * 256);
                    // The packed value is expanded into one entry per channel of wriingBits, for
                    // aiCh channels.
                    Var.toBinary(wiringVal, io.module.aiCh, wriingBits);
                    // Success is set only after wriingBits has been filled.
                    err = Var.RET_SUCCESS;
                    break;
            }
            // Protocol values other than -1 to 3 reach here with err still 0, since this switch
            // has no default case.
            return err;
        }
    }
}
