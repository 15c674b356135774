/*
 * Reads and writes per-device settings: sensor offsets, sea-level pressure, a leak index, a beeper
 * time, per-channel leak and wire alarm modes, and open-wiring bits. io.useProtocol picks the
 * route. Values -1 and 0 send ASCII command strings through io.doDCONCmd and parse a reply that
 * starts with '!'. Values 1 to 3 go through the ModFun Modbus register and coil calls, with
 * addresses from ModbusTable.GetModbus or fixed numbers. When io has an offline command list, a
 * read first rebuilds a reply from the stored command, so offline use still yields a value. After
 * a live read, the stored command and its description are rewritten with UpdateCmd and
 * UpdateDescr. Modbus reads made before io.hasFinishFirstUpdate is set also feed the value into
 * the matching Set method.
 */
using System;

namespace LANNOTRA
{
        public static partial class AIProtocol
        {
                /// <summary>
                /// Reads the calibration offset for one sensor kind into offset and returns a
                /// status code. It returns 0 on success, 12 when the ASCII reply does not start
                /// with '!', 13 for a useProtocol outside -1..3, and 15 when the offline list has
                /// no entry; otherwise it passes on what doDCONCmd or ModFun.modReadInt returned.
                /// The ASCII branch acts only when io.module.moduleType is -1. For any other module
                /// type that branch does nothing, and 0 comes back with offset unchanged.
                /// </summary>
                public static short GetSensorOffset(CIO io, ref CmdDebug p, ref double offset, SensorType sensor)
                {
                        short rc = 0;
                        short nRecLen = 0;
                        short nReturn = 0;
                        // Starts at -1 so that GetCmd must set it for a lookup to count; an index
                        // still below zero after the call is treated as not found.
                        int offlinecmdIndex = -1;	/// for offline command index
                        // Divisor used only on the Modbus path. It stays 0 for any sensor value
                        // that none of the cases in the second switch lists.
                        int nCoef = 0;		/// for slope value conversion

                        string strCA100Value = string.Empty;
                        string strOffsetReturn = string.Empty;
                        string strOffsetValue = string.Empty;
                        string strGetOfflineCmd = string.Empty;

                        string rec = string.Empty;

                        string strStore = string.Empty;
                        string descr = string.Empty;

                        // Set before any protocol work, so p carries this command type on every
                        // return path, including error codes.
                        p.cmdType = 10;

                        // The name chosen here is the key for the offline command list (GetCmd,
                        // UpdateCmd, UpdateDescr). It is also carried inside p when p is handed to
                        // ModbusTable.GetModbus, so it must match the names those tables hold.
                        switch (sensor)
                        {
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

                                // empty to remove the warning
                                case SensorType.ParticleCnt:
                                        // ParticleCnt sets no name here, so p.cmdName keeps
                                        // whatever the caller left in it.
                                        break;
                        }

                        /// set to number of decimals for negative conversion
                        switch (sensor)
                        {
                                case SensorType.Humidity:
                                case SensorType.Temperature:
                                case SensorType.O2:
                                case SensorType.WinSpeed:
                                case SensorType.RainInsensity:
                                        nCoef = 100;
                                        break;

                                case SensorType.ATM:
                                case SensorType.Altitude:
                                case SensorType.RainAmount:
                                        nCoef = 10;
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
                                case SensorType.ParticleCnt:
                                        nCoef = 1;
                                        break;

                                case SensorType.Lux:
                                        nCoef = 1;
                                        break;
                        }

                        // Values -1 and 0 take the ASCII command path, and 1, 2 and 3 take the
                        // Modbus path. Any other value returns 13 without contacting the device.
                        switch (io.useProtocol)
                        {
                                case -1:
                                case 0:
                                        if (io.module.moduleType == -1)
                                        {
                                                strCA100Value = string.Empty;
                                                strOffsetValue = string.Empty;

                                                // Each query is '@', the network address as two
                                                // uppercase hex digits, then a sensor-specific
                                                // suffix. With netAddress 1 the humidity query is
                                                // "@01HO" and the PM10 query is "@01P10O".
                                                // ParticleCnt leaves the string empty.
                                                switch (sensor)
                                                {
                                                        case SensorType.Humidity:
                                                                strCA100Value = string.Format("@{0:X2}HO", io.netAddress);
                                                                break;

                                                        case SensorType.Temperature:
                                                                strCA100Value = string.Format("@{0:X2}TO", io.netAddress);
                                                                break;

                                                        case SensorType.O2:
                                                                strCA100Value = string.Format("@{0:X2}OO", io.netAddress);
                                                                break;

                                                        case SensorType.CO:
                                                                strCA100Value = string.Format("@{0:X2}CO", io.netAddress);
                                                                break;

                                                        case SensorType.CO2:
                                                                strCA100Value = string.Format("@{0:X2}C2", io.netAddress);
                                                                break;

                                                        case SensorType.NH3:
                                                                strCA100Value = string.Format("@{0:X2}NO", io.netAddress);
                                                                break;

                                                        case SensorType.H2S:
                                                                strCA100Value = string.Format("@{0:X2}SO", io.netAddress);
                                                                break;

                                                        case SensorType.HCHO:
                                                                strCA100Value = string.Format("@{0:X2}H2", io.netAddress);
                                                                break;

                                                        case SensorType.TVOC:
                                                                strCA100Value = string.Format("@{0:X2}VO", io.netAddress);
                                                                break;

                                                        case SensorType.PM25:
                                                                strCA100Value = string.Format("@{0:X2}PO", io.netAddress);
                                                                break;

                                                        case SensorType.PM1:
                                                                strCA100Value = string.Format("@{0:X2}P1O", io.netAddress);
                                                                break;

                                                        case SensorType.PM10:
                                                                strCA100Value = string.Format("@{0:X2}P10O", io.netAddress);
                                                                break;

                                                        case SensorType.WinDirect:
                                                                strCA100Value = string.Format("@{0:X2}WDO", io.netAddress);
                                                                break;

                                                        case SensorType.WinSpeed:
                                                                strCA100Value = string.Format("@{0:X2}WSO", io.netAddress);
                                                                break;

                                                        case SensorType.RainInsensity:
                                                                strCA100Value = string.Format("@{0:X2}PIO", io.netAddress);
                                                                break;

                                                        case SensorType.ATM:
                                                                strCA100Value = string.Format("@{0:X2}PSO", io.netAddress);
                                                                break;

                                                        case SensorType.RainAmount:
                                                                strCA100Value = string.Format("@{0:X2}PAO", io.netAddress);
                                                                break;

                                                        case SensorType.Altitude:
                                                                strCA100Value = string.Format("@{0:X2}AO", io.netAddress);
                                                                break;

                                                        case SensorType.Lux:
                                                                strCA100Value = string.Format("@{0:X2}LO", io.netAddress);
                                                                break;

                                                        // empty to remove the warning
                                                        case SensorType.ParticleCnt:
                                                                break;
                                                }

                                                // p.cmd is the string doDCONCmd sends below. Its
                                                // length also fixes where the offline branch cuts
                                                // the stored value out.
                                                p.cmd = strCA100Value;

                                                offlinecmdIndex = -1;

                                                #region usbProtocol is DCON must to get Response from md7
                                                /// if usbProtocol = dcon , the offset value always get from Response,
                                                /// if usbProtocol = modubs, the offset value always get from response
                                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                                {
                                                        // The offline list is consulted first so that rec
                                                        // holds a reply built from the stored command when
                                                        // io.isOffline is set. When online, doDCONCmd
                                                        // overwrites both nReturn and rec, so this lookup
                                                        // decides the result only while offline.
                                                        strGetOfflineCmd = p.cmdName;

                                                        strStore = io.GetCmd(strGetOfflineCmd, ref offlinecmdIndex);

                                                        if ((strStore == string.Empty) || (offlinecmdIndex < 0))
                                                        {
                                                                /// can't find the command
                                                                nReturn = 15;
                                                        }
                                                        else
                                                        {
                                                                /// get the return command copy to Response,
                                                                strOffsetReturn = string.Empty;
                                                                strOffsetValue = string.Empty;
                                                                // The stored command ends in two hex digits plus one
                                                                // more character. With the "21F" tail written by the
                                                                // save step below, the two digits give byte 0x21,
                                                                // which Convert.ToChar turns into '!', the head
                                                                // checked later.
                                                                strOffsetReturn = System.Convert.ToChar(System.Convert.ToByte(strStore.Substring(strStore.Length - 3, 2), 16)).ToString();
                                                                // The stored form is "40" plus the command with '@'
                                                                // and address removed, so its prefix is one
                                                                // character shorter than p.cmd. For "@01HO" (length
                                                                // 5) the value starts at index 4 of "40HO...". For
                                                                // "@01P1O" (length 6) it starts at index 5 of
                                                                // "40P1O...". Seven characters are taken as the
                                                                // value.
                                                                strOffsetValue = strStore.Substring(strCA100Value.Length - 1, 7);

                                                                // The rebuilt reply has the same layout as a device
                                                                // answer: the head character, the address as two hex
                                                                // digits, then the stored value. For example, "!01"
                                                                // followed by the seven stored characters.
                                                                rec = string.Format("{0}{1:X2}{2}", strOffsetReturn, io.netAddress, strOffsetValue);
                                                                nReturn = 0;
                                                        }
                                                }

                                                // Online, the device reply replaces anything built
                                                // above. nRecLen comes back from doDCONCmd and is
                                                // stored as p.responseTime.
                                                if (!io.isOffline)
                                                {
                                                        nReturn = io.doDCONCmd(p, ref rc, p.cmd, ref rec, ref nRecLen);
                                                }

                                                /// get offset value success
                                                if (nReturn == 0)
                                                {
                                                        p.responseTime = nRecLen;
                                                        p.rec = rec;
                                                        /// case there has response
                                                        if (rec[0] != '!')
                                                        {
                                                                // A reply that does not begin with '!' gives 12, and
                                                                // offset keeps the value it had on entry.
                                                                nReturn = 12;	// can't find the war
                                                        }
                                                        else
                                                        {
                                                                /// get offset value success and save to start command
                                                                offset = System.Convert.ToDouble(rec.Substring(3));

                                                                #region need update return value
                                                                /// save to start command
                                                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                                                {
                                                                        // A successful live read is written back into the
                                                                        // offline list so later offline reads return it. The
                                                                        // index is reset and the entry found again by name
                                                                        // before UpdateCmd gets that index.
                                                                        offlinecmdIndex = -1;

                                                                        strGetOfflineCmd = p.cmdName;

                                                                        strStore = io.GetCmd(strGetOfflineCmd, ref offlinecmdIndex);

                                                                        strOffsetValue = rec.Substring(3);

                                                                        // The rewritten entry is "40" (the hex code of '@'),
                                                                        // the command suffix after '@' and address, the
                                                                        // value text, then "21F". For humidity with value
                                                                        // "+001.50" this gives "40HO+001.5021F", the same
                                                                        // layout the offline branch above cuts apart.
                                                                        strStore = ((int)System.Convert.ToChar("@")).ToString("X2") + strCA100Value.Substring(3) + strOffsetValue + "21F";

                                                                        io.UpdateCmd(ref offlinecmdIndex, strGetOfflineCmd, strStore);

                                                                        // update to file
                                                                        descr = offset.ToString();
                                                                        // The description saved with the entry is
                                                                        // offset.ToString() in the current culture, so 1.5
                                                                        // is saved as "1.5".
                                                                        io.UpdateDescr(ref io, strGetOfflineCmd, descr);
                                                                }
                                                                #endregion
                                                        }
                                                }
                                                #endregion
                                        }
                                        break;

                                case 1:
                                case 2:
                                case 3:
                                        {
                                                // Slave 3 and address 0 are only starting values.
                                                // ModbusTable.GetModbus gets them by reference
                                                // together with p, and its result is not checked
                                                // here, so if it leaves them unchanged, register 0
                                                // on slave 3 is read.
                                                ushort uAddress = 0;
                                                ushort uSlave = 3;

                                                ModbusTable.GetModbus(io, ref p, ref uSlave, ref uAddress);

                                                ushort cValue = 0;
                                                nReturn = ModFun.modReadInt(io, ref p, uSlave, uAddress, ref cValue);

                                                if (nReturn == 0)
                                                {
                                                        // The register arrives unsigned and is cast to short
                                                        // so that values above 32767 read as negative, then
                                                        // divided by nCoef. Raw 65436 becomes -100, giving
                                                        // -1.0 with nCoef 100 or -10.0 with nCoef 10. The
                                                        // float cast rounds the quotient to single precision
                                                        // before it widens to double.
                                                        offset = (float)((short)cValue) / nCoef;

                                                        descr = offset.ToString();

                                                        io.UpdateDescr(ref io, p.cmdName, descr);

                                                        // Until io.hasFinishFirstUpdate is set, the value
                                                        // just read is passed to SetSensorOffset on a fresh
                                                        // "SET" CmdDebug with needUpdateSetCmd raised, and
                                                        // lowered again afterwards. The caller's p is not
                                                        // used for that call, and its return code is not
                                                        // checked.
                                                        if (!io.hasFinishFirstUpdate)
                                                        {
                                                                CmdDebug p2 = new CmdDebug("SET");

                                                                p2.needUpdateSetCmd = true;
                                                                SetSensorOffset(io, ref p2, offset, sensor);
                                                                p2.needUpdateSetCmd = false;
                                                        }
                                                }
                                        }
                                        break;

                                default:
                                        nReturn = 13;
                                        break;
                        }

                        // nReturn is 0 for success on either path, or the first error code
                        // produced, since no later step resets a failure.
                        return nReturn;
                }



                /// <summary>
                /// Reads the sea-level pressure into fValue and returns 0, 12, 15 or the code from
                /// doDCONCmd or ModFun.modReadLong. Unlike the other readers, it splits on
                /// useProtocol &lt; 1. Every value from 1 upward therefore uses Modbus, and 13 is
                /// never returned.
                /// </summary>
                public static short GetSeaLevelPressure(CIO io, ref CmdDebug p, ref double fValue)
                {
                        short rc = 0;
                        short nRecLen = 0;
                        short nReturn = 0;
                        int nOffsetIndex = -1;	/// for offline command index
                        string descr = string.Empty;
                        string strOffsetReturn = string.Empty;
                        string strOffsetValue = string.Empty;

                        p.cmdType = 10;
                        p.cmdName = "SEA_LEVEL_PRESURE";

                        if (io.useProtocol < 1)
                        {
                                string cmd = string.Empty;
                                string sRec = string.Empty;

                                if (io.module.moduleType == -1)
                                {
                                        // With netAddress 0x1F the query is "@1FSP". For a
                                        // moduleType other than -1, cmd stays empty, and that
                                        // empty string is what p.cmd and doDCONCmd get.
                                        cmd = "@" + string.Format("{0:X2}SP", io.netAddress);
                                }

                                p.cmd = cmd;

                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                        nOffsetIndex = -1;

                                        // strOffsetReturn is used first as the lookup key and
                                        // then, in the else branch, overwritten with the reply
                                        // head character.
                                        strOffsetReturn = "SEA_LEVEL_PRESURE";

                                        string strStore = io.GetCmd(strOffsetReturn, ref nOffsetIndex);

                                        if ((strStore == string.Empty) || (nOffsetIndex < 0))
                                        {
                                                /// can't find the command
                                                nReturn = 15;
                                        }
                                        else
                                        {
                                                /// get the return command copy to Response,
                                                strOffsetReturn = System.Convert.ToChar(System.Convert.ToByte(strStore.Substring(strStore.Length - 3, 2), 16)).ToString();
                                                // The fixed start of 4 matches the "40SP" prefix
                                                // written by the save step below. Seven characters
                                                // after it are taken as the stored value.
                                                strOffsetValue = strStore.Substring(4, 7);

                                                // Builds a device-style reply: head character,
                                                // address as two hex digits, value. The parse below
                                                // then treats offline and online replies the same
                                                // way.
                                                sRec = string.Format("{0}{1:X2}{2}", strOffsetReturn, io.netAddress, strOffsetValue);
                                                nReturn = 0;
                                        }
                                }

                                // Online, doDCONCmd replaces the offline result and reply.
                                // Offline, the rebuilt sRec and the lookup code stand.
                                if (!io.isOffline)
                                {
                                        nReturn = io.doDCONCmd(p, ref rc, p.cmd, ref sRec, ref nRecLen);
                                }

                                // Any nonzero code, including 15 from a failed offline lookup,
                                // returns here before sRec is inspected.
                                if (nReturn != 0)
                                {
                                        return nReturn;
                                }

                                if (nReturn == 0)
                                {
                                        // p records the reply length and text before the head
                                        // check, so callers see them even when 12 is returned.
                                        p.responseTime = nRecLen;
                                        p.rec = sRec;
                                        if (sRec[0] != '!')
                                        {
                                                nReturn = 12;	// can't find the war
                                        }
                                        else
                                        {

                                                fValue = System.Convert.ToDouble(sRec.Substring(3));

                                                // save to start command
                                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                                {
                                                        // The live value is saved back so later offline
                                                        // reads return it. The entry is found by name first
                                                        // so UpdateCmd knows which slot to replace.
                                                        nOffsetIndex = -1;

                                                        strOffsetReturn = "SEA_LEVEL_PRESURE";

                                                        string strStore = io.GetCmd(strOffsetReturn, ref nOffsetIndex);

                                                        strOffsetValue = sRec.Substring(3);

                                                        // The stored entry is "40SP", the value text, then
                                                        // "21F". The offline branch above reads the value
                                                        // from index 4 and the '!' head from the "21" before
                                                        // the final character.
                                                        strStore = "40SP" + strOffsetValue + "21F";

                                                        io.UpdateCmd(ref nOffsetIndex, strOffsetReturn, strStore);
                                                        /// update to file
                                                        descr = fValue.ToString();
                                                        // The description saved with the entry is
                                                        // fValue.ToString() in the current culture.
                                                        io.UpdateDescr(ref io, strOffsetReturn, descr);
                                                }
                                        }
                                }
                        }
                        else
                        {
                                // Uses fixed slave 3 and register 498 without consulting
                                // ModbusTable, and reads a 32-bit unsigned value.
                                ushort uSlave = 3;
                                ushort uAddress = 498;

                                uint uValue = 0;

                                nReturn = ModFun.modReadLong(io, ref p, uSlave, uAddress, ref uValue, false);

                                if (nReturn == 0)
                                {
                                        // The register pair holds hundredths, so 101325 becomes
                                        // 1013.25. Being unsigned, it cannot give a negative
                                        // pressure.
                                        fValue = (uValue / 100.0);

                                        descr = fValue.ToString();

                                        io.UpdateDescr(ref io, p.cmdName, descr);

                                        // Reset kept explicit so the success code is 0 before the
                                        // optional write-back below, whose own result is ignored.
                                        nReturn = 0;

                                        // Until the first full update is finished, the value read
                                        // is passed to SetSeaLevelPressure on a separate "SET"
                                        // CmdDebug with needUpdateSetCmd raised. As written, that
                                        // call writes it back to register 498.
                                        if (!io.hasFinishFirstUpdate)
                                        {
                                                CmdDebug p2 = new CmdDebug("SET");

                                                p2.needUpdateSetCmd = true;
                                                SetSeaLevelPressure(io, ref p2, fValue);
                                                p2.needUpdateSetCmd = false;
                                        }
                                }
                        }
                        // Returns 0 or the Modbus read's error code. On failure fValue keeps its
                        // value from entry.
                        return nReturn;
                }


                /// <summary>
                /// Writes the sea-level pressure and returns 0, 12, 15 or the code from doDCONCmd
                /// or ModFun.modWriteLong. As in the reader, any useProtocol of 1 or more takes the
                /// Modbus branch.
                /// </summary>
                public static short SetSeaLevelPressure(CIO io, ref CmdDebug p, double fValue)
                {
                        short rc = 0;
                        short nReturn = 0;
                        short nRecLen = 0;

                        p.cmdType = 11;
                        p.cmdName = "SEA_LEVEL_PRESURE";

                        if (io.useProtocol < 1)
                        {
                                string cmd = string.Empty;
                                string rec = string.Empty;

                                if (io.module.moduleType == -1)
                                {
                                        // The command is "@", the address as two hex digits, "SP",
                                        // then the text Utility.Double2Str builds from fValue with
                                        // the arguments 4 and 2. For a moduleType other than -1,
                                        // cmd stays empty.
                                        cmd = "@" + string.Format("{0:X2}SP", io.netAddress) + Utility.Double2Str(fValue, 4, 2);
                                }

                                p.cmd = cmd;
                                p.cmd = cmd;

                                // With an offline list, the new setting is recorded there first,
                                // so offline runs keep it and an online run records it before the
                                // device answers.
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                        /// search array store this command and save the ramge

                                        int offlinecmdIndex = -1;
                                        string value = string.Empty;
                                        // An empty command, from a moduleType other than -1,
                                        // returns 0 here before the list or the device is touched.
                                        if (cmd == string.Empty)
                                        {
                                                return nReturn;
                                        }
                                        // Drops '@' and the two address characters: "@01SP" plus
                                        // the value becomes "SP" plus the value, the form the list
                                        // stores after its "40" head.
                                        value = cmd.Substring(3);
                                        string strCmdIndex = "SEA_LEVEL_PRESURE";

                                        // The head argument is the hex of the first command byte:
                                        // '@' is 0x40, so "40". rec goes in by reference and is
                                        // what the head check below reads when offline.
                                        io.SetCmd(ref offlinecmdIndex, string.Format("{0:X2}", System.Convert.ToByte(cmd[0])), strCmdIndex, value, ref rec);

                                        // A negative index after SetCmd means no slot took the
                                        // command, reported as 15.
                                        if (offlinecmdIndex < 0)
                                        {
                                                nReturn = 15;
                                        }
                                        else
                                        {
                                                nReturn = 0;
                                        }
                                }

                                // Online, the device reply and code replace those from SetCmd.
                                if (!io.isOffline)
                                {
                                        nReturn = io.doDCONCmd(p, ref rc, p.cmd, ref rec, ref nRecLen);
                                }

                                // Any failure, including 15 from SetCmd while offline, returns
                                // here before rec is read.
                                if (nReturn != 0)
                                {
                                        return nReturn;
                                }

                                if (nReturn == 0)
                                {
                                        p.responseTime = nRecLen;
                                        p.rec = rec;
                                        // A '!' head means the device, or the offline list,
                                        // accepted the setting; anything else gives 12.
                                        if (rec[0] != '!')
                                        {
                                                nReturn = 12;	// can't find the war
                                        }
                                        else
                                        {
                                                nReturn = 0;
                                                return nReturn;
                                        }
                                }
                        }
                        else		/// protocol is Modbus
                        {
                                // Register 498 is the same one GetSeaLevelPressure reads on its
                                // Modbus path.
                                ushort uAddress = 498;
                                // The pressure is sent in hundredths, truncated toward zero by the
                                // cast: 1013.256 becomes 101325.
                                uint uValue = (uint)(fValue * 100);
                                // No slave number is passed to the write.
                                nReturn = ModFun.modWriteLong(io, ref p, uAddress, uValue, false);
                                if (nReturn == 0)
                                {
                                        nReturn = 0;
                                }
                        }

                        // Returns the Modbus write code, or 12 from the ASCII branch when the
                        // reply lacks '!'.
                        return nReturn;
                }



                /// <summary>
                /// Issues the command named SAVE_SEA_LEVEL_PRESURE_EEP: "@" plus the address and
                /// "SPS" on the ASCII path, or a true write to coil 283 on Modbus. It has no
                /// offline list entry. It returns 0, 12 or the code from doDCONCmd or
                /// modWriteSingleCoil.
                /// </summary>
                public static short SaveSeaLevelPressureToEEP(CIO io, ref CmdDebug p)
                {
                        short rc = 0;
                        short nReturn = 0;
                        short nRecLen = 0;

                        p.cmdType = 11;
                        p.cmdName = "SAVE_SEA_LEVEL_PRESURE_EEP";

                        if (io.useProtocol < 1)
                        {
                                string cmd = string.Empty;
                                string rec = string.Empty;

                                if (io.module.moduleType == -1)
                                {
                                        // With netAddress 1 the command is "@01SPS". For a
                                        // moduleType other than -1, cmd stays empty.
                                        cmd = "@" + string.Format("{0:X2}SPS", io.netAddress);
                                }

                                p.cmd = cmd;

                                /// save to flash, needn't command..
                                if (io.isOffline)
                                {
                                        // Offline, nothing is stored or sent, and success is
                                        // reported at once.
                                        return 0;
                                }

                                // The local cmd is sent; it holds the same text just copied into
                                // p.cmd.
                                nReturn = io.doDCONCmd(p, ref rc, cmd, ref rec, ref nRecLen);

                                if (nReturn != 0)
                                {
                                        return nReturn;
                                }

                                if (nReturn == 0)
                                {
                                        p.responseTime = nRecLen;
                                        p.rec = rec;
                                        // A reply without a '!' head gives 12; with one, the
                                        // method returns 0 at once.
                                        if (rec[0] != '!')
                                        {
                                                nReturn = 12;	// can't find the war
                                        }
                                        else
                                        {
                                                nReturn = 0;
                                                return nReturn;
                                        }
                                }
                        }
                        else		/// protocol is Modbus
                        {
                                // Fixed coil 283, without consulting ModbusTable.
                                ushort uAddress = 283;

                                nReturn = ModFun.modWriteSingleCoil(io, ref p, uAddress, true);

                                if (nReturn == 0)
                                {
                                        nReturn = 0;
                                }
                        }

                        return nReturn;
                }



                /// <summary>
                /// Reads the leak index into lIndex. enSoftConfig 1 selects the settings read
                /// (cmdType 10, query "LT"), which uses the offline list and stores descriptions.
                /// Any other value selects a plain reading (cmdType -1, query "LTV"), which touches
                /// neither. It returns 0, 12, 13, 15 or the transport's code.
                /// </summary>
                public static short GetLeakIndex(CIO io, ref CmdDebug p, short enSoftConfig, ref short lIndex)
                {
                        short rc = 0;
                        short nRecLen = 0;
                        short nReturn = 0;
                        int nOffsetIndex = -1;	/// for offline command index
                        string descr = string.Empty;
                        string strOffsetReturn = string.Empty;
                        string strOffsetValue = string.Empty;

                        p.cmdName = "LEAKAGE_INDEX";

                        switch (io.useProtocol)
                        {
                                case -1:
                                case 0:
                                        if (io.module.moduleType == -1)
                                        {
                                                string cmd = string.Empty;
                                                string sRec = string.Empty;

                                                if (io.module.moduleType == -1)
                                                {
                                                        // This inner check repeats the outer one, so it
                                                        // holds whenever the branch is reached.
                                                        if (enSoftConfig == 1)
                                                        {
                                                                p.cmdType = 10;
                                                                // With netAddress 1 the settings query is "@01LT"
                                                                // and the reading query is "@01LTV".
                                                                cmd = string.Format("@{0:X2}LT", io.netAddress);
                                                        }
                                                        else
                                                        {
                                                                p.cmdType = -1;
                                                                cmd = string.Format("@{0:X2}LTV", io.netAddress);
                                                        }
                                                }

                                                p.cmd = cmd;

                                                // Only the settings read is rebuilt from the offline
                                                // list. The plain reading has no stored entry.
                                                if ((enSoftConfig == 1) && (io.hasOfflineCmdList) && (!io.module.remote8K))
                                                {
                                                        nOffsetIndex = -1;

                                                        strOffsetReturn = "LEAKAGE_INDEX";

                                                        string strStore = io.GetCmd(strOffsetReturn, ref nOffsetIndex);

                                                        if ((strStore == string.Empty) || (nOffsetIndex < 0))
                                                        {
                                                                /// can't find the command
                                                                nReturn = 15;
                                                        }
                                                        else
                                                        {
                                                                /// get the return command copy to Response,
                                                                strOffsetReturn = System.Convert.ToChar(System.Convert.ToByte(strStore.Substring(strStore.Length - 3, 2), 16)).ToString();
                                                                // Two characters after the "40LT" prefix are taken:
                                                                // the index as two hex digits, as written by the
                                                                // save step below.
                                                                strOffsetValue = strStore.Substring(4, 2);

                                                                sRec = string.Format("{0}{1:X2}{2}", strOffsetReturn, io.netAddress, strOffsetValue);
                                                                nReturn = 0;
                                                        }
                                                }

                                                if (!io.isOffline)
                                                {
                                                        nReturn = io.doDCONCmd(p, ref rc, p.cmd, ref sRec, ref nRecLen);
                                                }
                                                else
                                                {
                                                        // Offline, a plain reading does not use the list; it
                                                        // gets the fixed reply "!0000", which parses to
                                                        // index 0.
                                                        if (p.cmdType == -1)
                                                        {
                                                                sRec = "!0000";
                                                                nReturn = 0;
                                                        }
                                                }

                                                if (nReturn == 0)
                                                {
                                                        p.responseTime = nRecLen;
                                                        p.rec = sRec;
                                                        if (sRec[0] != '!')
                                                        {
                                                                nReturn = 12;	// can't find the war
                                                        }
                                                        else
                                                        {
                                                                // The two characters after '!' and the address are
                                                                // read as hex: "!011A" gives 26. More characters
                                                                // after them are ignored here but kept in the stored
                                                                // entry.
                                                                lIndex = System.Convert.ToInt16(sRec.Substring(3, 2), 16);

                                                                if (enSoftConfig == 1)
                                                                {
                                                                        if (io.hasOfflineCmdList && !io.module.remote8K)
                                                                        {
                                                                                nOffsetIndex = -1;

                                                                                strOffsetReturn = "LEAKAGE_INDEX";

                                                                                string strStore = io.GetCmd(strOffsetReturn, ref nOffsetIndex);

                                                                                strOffsetValue = sRec.Substring(3);

                                                                                // The stored entry is "40LT", everything after the
                                                                                // reply's address, then "21F". The offline branch
                                                                                // reads the index back from index 4.
                                                                                strStore = "40LT" + strOffsetValue + "21F";

                                                                                io.UpdateCmd(ref nOffsetIndex, strOffsetReturn, strStore);

                                                                                // update to file
                                                                                descr = lIndex.ToString();
                                                                                // The description saved is the decimal index, for
                                                                                // example "26".
                                                                                io.UpdateDescr(ref io, strOffsetReturn, descr);
                                                                        }
                                                                }
                                                                nReturn = 0;
                                                        }
                                                }
                                        }
                                        break;

                                case 1:
                                case 2:
                                case 3:
                                        {
                                                // Register 496 and slave 3 are starting values
                                                // handed to GetModbus. When it returns false, the
                                                // fallbacks below replace them.
                                                ushort uAddress = 496;
                                                ushort uSlave = 3;
                                                ushort[] uValues = new ushort[6];
                                                // Set only as a name here. The Modbus branch updates
                                                // descriptions under p.cmdName instead.
                                                strOffsetReturn = "LEAKAGE_INDEX";

                                                if (enSoftConfig == 1)
                                                {
                                                        p.cmdType = 10;
                                                }
                                                else
                                                {
                                                        p.cmdType = -1;
                                                }

                                                // Offline, a plain reading reports index 0 without
                                                // any Modbus call. An offline settings read still
                                                // goes through modReadRegisters.
                                                if (io.isOffline && (p.cmdType == -1))
                                                {
                                                        lIndex = 0;
                                                        nReturn = 0;
                                                }
                                                else
                                                {
                                                        // When ModbusTable has no mapping, a settings read
                                                        // falls back to register 495 and a plain reading to
                                                        // register 1. The command types are set again here
                                                        // to the values chosen above.
                                                        if (!ModbusTable.GetModbus(io, ref p, ref uSlave, ref uAddress))
                                                        {
                                                                if (enSoftConfig == 1)
                                                                {
                                                                        p.cmdType = 10;
                                                                        uAddress = 495;
                                                                }
                                                                else
                                                                {
                                                                        p.cmdType = -1;
                                                                        uAddress = 1;
                                                                }
                                                        }

                                                        // Reads one register into a six-slot buffer; only
                                                        // the first slot is used.
                                                        nReturn = ModFun.modReadRegisters(io, ref p, uSlave, uAddress, 1, uValues);
                                                        if (nReturn == 0)
                                                        {
                                                                // The unsigned register is cast to short, so 65535
                                                                // becomes -1.
                                                                lIndex = (short)uValues[0];

                                                                // Only the settings read records a description and,
                                                                // before the first full update, passes the value to
                                                                // SetLeakIndex on a separate "SET" CmdDebug.
                                                                if (p.cmdType == 10)
                                                                {
                                                                        descr = lIndex.ToString();
                                                                        io.UpdateDescr(ref io, p.cmdName, descr);

                                                                        if (!io.hasFinishFirstUpdate)
                                                                        {
                                                                                CmdDebug p2 = new CmdDebug("SET");

                                                                                p2.needUpdateSetCmd = true;
                                                                                SetLeakIndex(io, ref p2, lIndex);
                                                                                p2.needUpdateSetCmd = false;
                                                                        }
                                                                }
                                                                nReturn = 0;
                                                        }
                                                }
                                        }
                                        break;

                                default:
                                        nReturn = 13;
                                        break;
                        }
                        return nReturn;
                }



                /// <summary>
                /// Writes the leak index and returns 0, 12, 13, 15 or the transport's code. On the
                /// ASCII path nothing happens for a moduleType other than -1, and 0 is returned.
                /// </summary>
                public static short SetLeakIndex(CIO io, ref CmdDebug p, short lIndex)
                {
                        short rc = 0;
                        short nReturn = 0;
                        short nRecLen = 0;

                        p.cmdType = 11;
                        p.cmdName = "LEAKAGE_INDEX";

                        switch (io.useProtocol)
                        {
                                case -1:
                                case 0:
                                        if (io.module.moduleType == -1)
                                        {
                                                string cmd = string.Empty;
                                                string rec = string.Empty;

                                                if (io.module.moduleType == -1)
                                                {
                                                        // The index is written as at least two hex digits:
                                                        // 26 gives "@01LT1A" for address 1. A negative short
                                                        // formats as four digits, so -1 gives "FFFF".
                                                        cmd = string.Format("@{0:X2}LT{1:X2}", io.netAddress, lIndex);
                                                }

                                                p.cmd = cmd;

                                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                                {
                                                        /// search array store this command and save the ramge

                                                        int offlinecmdIndex = -1;
                                                        string value = string.Empty;
                                                        // Drops '@' and the address: "@01LT1A" becomes
                                                        // "LT1A", stored behind the "40" head.
                                                        value = cmd.Substring(3);
                                                        string strCmdIndex = "LEAKAGE_INDEX";

                                                        // '@' is byte 0x40, so the head passed is "40". rec
                                                        // goes in by reference and is what the head check
                                                        // reads when offline.
                                                        io.SetCmd(ref offlinecmdIndex, string.Format("{0:X2}", System.Convert.ToByte(cmd[0])), strCmdIndex, value, ref rec);

                                                        if (offlinecmdIndex < 0)
                                                        {
                                                                nReturn = 15;
                                                        }
                                                        else
                                                        {
                                                                nReturn = 0;
                                                        }
                                                }

                                                // Online, the device reply and code replace those
                                                // from SetCmd.
                                                if (!io.isOffline)
                                                {
                                                        nReturn = io.doDCONCmd(p, ref rc, p.cmd, ref rec, ref nRecLen);
                                                }

                                                if (nReturn == 0)
                                                {
                                                        p.responseTime = nRecLen;
                                                        p.rec = rec;
                                                        // A reply without '!' gives 12, including an offline
                                                        // rec that SetCmd left empty of a '!' head.
                                                        if (rec[0] != '!')
                                                        {
                                                                nReturn = 12;	// can't find the war
                                                        }
                                                        else
                                                        {
                                                                nReturn = 0;
                                                        }
                                                }
                                        }
                                        break;

                                case 1:
                                case 2:
                                case 3:		/// protocol is Modbus
                                        {
                                                // The slave value is handed to GetModbus, but the
                                                // write call below takes no slave argument.
                                                ushort uAddress = 495;
                                                ushort uSlave = 16;
                                                ushort[] uValues = new ushort[6];

                                                // When ModbusTable has no mapping, the miss is
                                                // logged and register 495 is written anyway.
                                                if (!ModbusTable.GetModbus(io, ref p, ref uSlave, ref uAddress))
                                                {
                                                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                                                        uAddress = 495;
                                                }

                                                // The short is stored as its 16-bit pattern, so -1
                                                // is sent as 65535.
                                                uValues[0] = (ushort)lIndex;

                                                nReturn = ModFun.modWriteRegisters(io, ref p, uAddress, 1, uValues);

                                                if (nReturn == 0)
                                                {
                                                        nReturn = 0;
                                                }
                                        }
                                        break;

                                default:
                                        nReturn = 13;
                                        break;
                        }

                        return nReturn;
                }



                /// <summary>
                /// Reads the beeper time into time. On both paths the description is the number
                /// followed by "ms". It returns 0, 12, 13, 15 or the transport's code; for a
                /// moduleType other than -1 the ASCII path does nothing and returns 0.
                /// </summary>
                public static short GetBeeperConfig(CIO io, ref CmdDebug p, ref ushort time)
                {
                        short rc = 0;
                        short nRecLen = 0;
                        short nReturn = 0;

                        int nOffsetIndex = -1;	/// for offline command index

                        string descr = string.Empty;
                        string strOffsetReturn = string.Empty;
                        string strOffsetValue = string.Empty;

                        p.cmdType = 10;

                        // Used later only to hold the description text such as "100ms", not a
                        // command name.
                        string cmdName = string.Empty;
                        p.cmdName = "BEEP_CONFIG";

                        switch (io.useProtocol)
                        {
                                case -1:
                                case 0:
                                        if (io.module.moduleType == -1)
                                        {
                                                string cmd = string.Empty;
                                                string sRec = string.Empty;

                                                if (io.module.moduleType == -1)
                                                {
                                                        // With netAddress 1 the query is "@01BA".
                                                        cmd = string.Format("@{0:X2}BA", io.netAddress);
                                                }

                                                p.cmd = cmd;

                                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                                {
                                                        // descr serves here as the offline-list key; it is
                                                        // not a description on this path.
                                                        descr = "BEEP_CONFIG";

                                                        strOffsetReturn = io.GetCmd(descr, ref nOffsetIndex);

                                                        if ((strOffsetReturn == string.Empty) || (nOffsetIndex < 0))
                                                        {
                                                                /// can't find the command
                                                                nReturn = 15;
                                                        }
                                                        else
                                                        {
                                                                /// get the return command copy to Response,
                                                                string strHead = System.Convert.ToChar(System.Convert.ToByte(strOffsetReturn.Substring(strOffsetReturn.Length - 3, 2), 16)).ToString();
                                                                // Two characters after the "40BA" prefix are the
                                                                // stored time in hex.
                                                                strOffsetValue = strOffsetReturn.Substring(4, 2);

                                                                sRec = string.Format("{0}{1:X2}{2}", strHead, io.netAddress, strOffsetValue);
                                                                nReturn = 0;
                                                        }
                                                }

                                                if (!io.isOffline)
                                                {
                                                        nReturn = io.doDCONCmd(p, ref rc, p.cmd, ref sRec, ref nRecLen);
                                                }

                                                if (nReturn == 0)
                                                {
                                                        p.responseTime = nRecLen;
                                                        p.rec = sRec;
                                                        if (sRec[0] != '!')
                                                        {
                                                                nReturn = 12;	// can't find the war
                                                        }
                                                        else
                                                        {
                                                                // Two hex digits after '!' and the address: "!0164"
                                                                // gives 100. The range is therefore 0 to 255 on this
                                                                // path.
                                                                time = System.Convert.ToUInt16(sRec.Substring(3, 2), 16);

                                                                #region need update return value
                                                                ///   save to start command
                                                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                                                {
                                                                        nOffsetIndex = -1;

                                                                        descr = "BEEP_CONFIG";

                                                                        strOffsetReturn = io.GetCmd(descr, ref nOffsetIndex);

                                                                        strOffsetValue = sRec.Substring(3);

                                                                        // The stored entry is "40BA", everything after the
                                                                        // reply's address, then "21F", the layout the
                                                                        // offline branch reads back.
                                                                        strOffsetReturn = "40BA" + strOffsetValue + "21F";

                                                                        io.UpdateCmd(ref nOffsetIndex, descr, strOffsetReturn);

                                                                        // update to file
                                                                        cmdName = time.ToString() + "ms";
                                                                        // Saves the description as the time followed by
                                                                        // "ms", for example "100ms".
                                                                        io.UpdateDescr(ref io, descr, cmdName);
                                                                }
                                                                #endregion
                                                        }
                                                }
                                        }
                                        break;

                                case 1:
                                case 2:
                                case 3:		/// protocol is Modbus
                                        {
                                                // Fixed register 496 on slave 3, without consulting
                                                // ModbusTable. The repeated assignment below leaves
                                                // it the same.
                                                ushort uAddress = 496;
                                                ushort uSlave = 3;
                                                ushort[] uValue = new ushort[6];

                                                uAddress = 496;
                                                nReturn = ModFun.modReadRegisters(io, ref p, uSlave, uAddress, 1, uValue);

                                                if (nReturn == 0)
                                                {
                                                        // The full 16-bit register value is used, so unlike
                                                        // the ASCII path, times above 255 come through.
                                                        time = uValue[0];
                                                        nReturn = 0;

                                                        cmdName = time.ToString() + "ms";
                                                        io.UpdateDescr(ref io, p.cmdName, cmdName);

                                                        // Before the first full update, the value read is
                                                        // passed to SetBeeperConfig on a separate "SET"
                                                        // CmdDebug with needUpdateSetCmd raised. Its result
                                                        // is not checked.
                                                        if (!io.hasFinishFirstUpdate)
                                                        {
                                                                CmdDebug p2 = new CmdDebug("SET");

                                                                p2.needUpdateSetCmd = true;
                                                                SetBeeperConfig(io, ref p2, time);
                                                                p2.needUpdateSetCmd = false;
                                                        }
                                                }
                                        }
                                        break;

                                default:
                                        nReturn = 13;
                                        break;
                        }

                        return nReturn;
                }



                /// <summary>
                /// Writes the beeper time and returns 0, 12, 13, 15 or the transport's code. On the
                /// ASCII path nothing happens for a moduleType other than -1, and 0 is returned.
                /// </summary>
                public static short SetBeeperConfig(CIO io, ref CmdDebug p, ushort time)
                {
                        short rc = 0;
                        short nReturn = 0;
                        short nRecLen = 0;

                        p.cmdType = 11;
                        p.cmdName = "BEEP_CONFIG";

                        switch (io.useProtocol)
                        {
                                case -1:
                                case 0:
                                        if (io.module.moduleType == -1)
                                        {
                                                string cmd = string.Empty;
                                                string sRec = string.Empty;

                                                if (io.module.moduleType == -1)
                                                {
                                                        // The time is written as at least two hex digits:
                                                        // 100 gives "@01BA64" for address 1, while 300 gives
                                                        // three digits, "12C".
                                                        cmd = string.Format("@{0:X2}BA{1:X2}", io.netAddress, time);
                                                }

                                                p.cmd = cmd;

                                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                                {
                                                        /// search array store this command and save the ramge

                                                        int offlinecmdIndex = -1;
                                                        string value = string.Empty;
                                                        // Drops '@' and the address: "@01BA64" becomes
                                                        // "BA64", stored behind the "40" head.
                                                        value = cmd.Substring(3);
                                                        string strCmdIndex = "BEEP_CONFIG";

                                                        // '@' is byte 0x40, so the head passed is "40". sRec
                                                        // goes in by reference and is what the head check
                                                        // reads when offline.
                                                        io.SetCmd(ref offlinecmdIndex, string.Format("{0:X2}", System.Convert.ToByte(cmd[0])), strCmdIndex, value, ref sRec);

                                                        if (offlinecmdIndex < 0)
                                                        {
                                                                nReturn = 15;
                                                        }
                                                        else
                                                        {
                                                                nReturn = 0;
                                                        }
                                                }

                                                // Online, the device reply and code replace those
                                                // from SetCmd.
                                                if (!io.isOffline)
                                                {
                                                        nReturn = io.doDCONCmd(p, ref rc, p.cmd, ref sRec, ref nRecLen);
                                                }

                                                if (nReturn == 0)
                                                {
                                                        p.responseTime = nRecLen;
                                                        p.rec = sRec;
                                                        // A reply without '!' gives 12; otherwise 0.
                                                        if (sRec[0] != '!')
                                                        {
                                                                nReturn = 12;	// can't find the war
                                                        }
                                                        else
                                                        {
                                                                nReturn = 0;
                                                        }
                                                }
                                        }
                                        break;

                                case 1:
                                case 2:
                                case 3:		/// protocol is Modbus
                                        {
                                                // Register 496 is the same one GetBeeperConfig
                                                // reads. No slave is given, and ModbusTable is not
                                                // consulted.
                                                ushort uAddress = 496;

                                                ushort[] uValues = new ushort[6];

                                                uValues[0] = time;

                                                nReturn = ModFun.modWriteRegisters(io, ref p, uAddress, 1, uValues);

                                                if (nReturn == 0)
                                                {
                                                        nReturn = 0;
                                                }
                                        }
                                        break;

                                default:
                                        nReturn = 13;
                                        break;
                        }

                        return nReturn;
                }



                /// <summary>
                /// Reads the alarm mode of one channel into AlarmMode: 0 Disable, 1 Momentary, 2
                /// Latch. type 0 selects the leak alarm and any other value the wire alarm. It
                /// returns 0, 12, 13, 15 or the transport's code.
                /// </summary>
                public static short Get_LeakageAlarmMode(CIO io, ref CmdDebug p, short type, short chIndex, ref short AlarmMode)
                {
                        short rc = 0;
                        short nReturn = 0;
                        short nRecLen = 0;
                        // The starting 10 is replaced by -1 before any lookup uses it.
                        int nOffsetIndex = 10;		// for offline command index

                        string descr = string.Empty;
                        // Indexed by AlarmMode, so descriptions can only be produced for modes 0
                        // to 2.
                        string[] alarmModeStr = new string[] { "Disable", "Momentary", "Latch" };
                        string strOffsetReturn = string.Empty;
                        string strStore = string.Empty;


                        p.cmdType = 10;

                        if (type == 0)
                        {
                                // p.cmdName comes from Var.CHStr, while the offline-list keys
                                // below are built as "CH" plus the decimal channel number.
                                p.cmdName = Var.CHStr(chIndex) + "LEAK_ALARM_MODE";
                        }
                        else
                        {
                                p.cmdName = Var.CHStr(chIndex) + "WIRE_ALARM_MODE";
                        }

                        switch (io.useProtocol)
                        {
                                case -1:
                                case 0:
                                        {
                                                string cmd = string.Empty;
                                                string sRec = string.Empty;

                                                if (io.module.moduleType == -1)
                                                {
                                                        if (type == 0)
                                                        {
                                                                // The channel is written as hex with no padding.
                                                                // Wire alarms use the channel shifted by 4, so wire
                                                                // channel 2 queries "@01RAC6" at address 1.
                                                                cmd = string.Format("@{0:X2}RAC{1:X}", io.netAddress, chIndex);
                                                        }
                                                        else
                                                        {
                                                                cmd = string.Format("@{0:X2}RAC{1:X}", io.netAddress, chIndex + 4);
                                                        }
                                                }

                                                p.cmd = cmd;

                                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                                {
                                                        nOffsetIndex = -1;

                                                        strOffsetReturn = string.Empty;

                                                        if (type == 0)
                                                        {
                                                                // Leak and wire alarms have separate entries, for
                                                                // example "CH2LEAK_ALARM_MODE" and
                                                                // "CH2WIRE_ALARM_MODE".
                                                                strOffsetReturn = "CH" + chIndex.ToString() + "LEAK_ALARM_MODE";
                                                        }
                                                        else
                                                        {
                                                                strOffsetReturn = "CH" + chIndex.ToString() + "WIRE_ALARM_MODE";
                                                        }

                                                        // get the command index
                                                        strStore = io.GetCmd(strOffsetReturn, ref nOffsetIndex);

                                                        if ((strStore == string.Empty) || (nOffsetIndex < 0))
                                                        {
                                                                /// can't find the command
                                                                nReturn = 15;
                                                        }
                                                        else
                                                        {
                                                                System.Convert.ToChar(System.Convert.ToByte(strStore.Substring(strStore.Length - 3, 2), 16)).ToString();
                                                                // Turns the stored entry into a reply. A 'D' at
                                                                // index 2 (from "40DAC...") gives "!010". Otherwise
                                                                // an 'M' anywhere gives "!011", and otherwise an 'L'
                                                                // gives "!012". If none match, sRec stays empty.
                                                                if (strStore.Substring(2, 1) == "D") { sRec = "!010"; }
                                                                else if (strStore.IndexOf('M') >= 0) { sRec = "!011"; }
                                                                else if (strStore.IndexOf('L') >= 0) { sRec = "!012"; }
                                                                nReturn = 0;
                                                        }
                                                }

                                                // The local cmd is sent; it holds the text just
                                                // copied into p.cmd.
                                                if (!io.isOffline)
                                                {
                                                        nReturn = io.doDCONCmd(p, ref rc, cmd, ref sRec, ref nRecLen);
                                                }

                                                if (nReturn == 0)
                                                {
                                                        p.responseTime = nRecLen;
                                                        p.rec = sRec;
                                                        if (sRec[0] != '!')
                                                        {
                                                                nReturn = 12;	// can't find the war
                                                        }
                                                        else
                                                        {
                                                                // A single hex digit after '!' and the address is
                                                                // the mode: "!012" gives 2.
                                                                AlarmMode = System.Convert.ToInt16(sRec.Substring(3, 1), 16);

                                                                // save to start command
                                                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                                                {
                                                                        nOffsetIndex = -1;

                                                                        strOffsetReturn = string.Empty;

                                                                        if (type == 0)
                                                                        {
                                                                                strOffsetReturn = "CH" + chIndex.ToString() + "LEAK_ALARM_MODE";
                                                                                strStore = io.GetCmd(strOffsetReturn, ref nOffsetIndex);

                                                                                // Rebuilds the stored entry from the mode: 0 gives
                                                                                // "40DAC", 1 gives "40EAMC", and anything else
                                                                                // "40EALC", each followed by the decimal channel and
                                                                                // "21F". Leak channel 1 in Latch mode becomes
                                                                                // "40EALC121F". These are the letters the offline
                                                                                // branch looks for.
                                                                                if (AlarmMode == 0)
                                                                                {
                                                                                        strStore = "40DAC" + chIndex.ToString() + "21F";
                                                                                }
                                                                                else if (AlarmMode == 1)
                                                                                {
                                                                                        strStore = "40EAMC" + chIndex.ToString() + "21F";
                                                                                }
                                                                                else
                                                                                {
                                                                                        strStore = "40EALC" + chIndex.ToString() + "21F";
                                                                                }
                                                                        }
                                                                        else
                                                                        {
                                                                                strOffsetReturn = "CH" + chIndex.ToString() + "WIRE_ALARM_MODE";
                                                                                strStore = io.GetCmd(strOffsetReturn, ref nOffsetIndex);

                                                                                if (AlarmMode == 0)
                                                                                {
                                                                                        // Wire entries store the channel shifted by 4,
                                                                                        // written in decimal. Wire channel 2 in Disable mode
                                                                                        // becomes "40DAC621F".
                                                                                        strStore = "40DAC" + (chIndex + 4).ToString() + "21F";
                                                                                }
                                                                                else if (AlarmMode == 1)
                                                                                {
                                                                                        strStore = "40EAMC" + (chIndex + 4).ToString() + "21F";
                                                                                }
                                                                                else
                                                                                {
                                                                                        strStore = "40EALC" + (chIndex + 4).ToString() + "21F";
                                                                                }
                                                                        }	// update command
                                                                        io.UpdateCmd(ref nOffsetIndex, strOffsetReturn, strStore);

                                                                        // update to file
                                                                        descr = alarmModeStr[AlarmMode];
                                                                        // The description is the mode's name from
                                                                        // alarmModeStr, such as "Latch".
                                                                        io.UpdateDescr(ref io, strOffsetReturn, descr);

                                                                        nReturn = 0;
                                                                }
                                                                nReturn = 0;
                                                        }
                                                }
                                        }
                                        break;

                                case 1:
                                case 2:
                                case 3:
                                        {
                                                // Two coil reads follow. The first gives whether the
                                                // alarm is enabled, and only if it is does the
                                                // second give Momentary or Latch.
                                                ushort uAddress = 1;
                                                ushort uSlave = 0;
                                                ushort cValue = 0;
                                                byte[] bValues = new byte[2];

                                                p.cmdType = 10;
                                                if (type == 0)
                                                {
                                                        p.cmdName = Var.CHStr(chIndex) + "LEAK_ALARM_ENABLE_STATUS";
                                                }
                                                else
                                                {
                                                        p.cmdName = Var.CHStr(chIndex) + "WIRE_ALARM_ENABLE_STATUS";
                                                }
                                                uSlave = 1;
                                                // Default coil for the enable status: 320 plus the
                                                // channel, so channel 3 is coil 323. ModbusTable may
                                                // replace it.
                                                uAddress = (ushort)(320 + chIndex);
                                                // A missing mapping is logged, and the read still
                                                // goes ahead with the defaults above.
                                                if (!ModbusTable.GetModbus(io, ref p, ref uSlave, ref uAddress))
                                                {
                                                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                                                }

                                                nReturn = ModFun.modReadCoils(io, ref p, uSlave, uAddress, 1, 1, bValues);
                                                if (nReturn == 0)
                                                {
                                                        // When the read fails, cValue stays 0, so the
                                                        // channel is recorded below as disabled and the
                                                        // method returns the read's error code.
                                                        cValue = bValues[0];
                                                }

                                                // The enable bit indexes Var.checksumStr to get the
                                                // description stored under the enable-status name.
                                                descr = Var.checksumStr[cValue];

                                                io.UpdateDescr(ref io, p.cmdName, descr);

                                                // mode Disable
                                                if (cValue == 0)
                                                {
                                                        // Disabled: the mode is 0 and an empty description
                                                        // is stored under the mode name. No second read or
                                                        // write-back follows.
                                                        if (type == 0)
                                                        {
                                                                p.cmdName = Var.CHStr(chIndex) + "LEAK_ALARM_MODE";
                                                        }
                                                        else
                                                        {
                                                                p.cmdName = Var.CHStr(chIndex) + "WIRE_ALARM_MODE";
                                                        }

                                                        // mode Disable
                                                        AlarmMode = 0;
                                                        descr = "";
                                                        io.UpdateDescr(ref io, p.cmdName, descr);
                                                }
                                                else
                                                {
                                                        // p is renamed to the mode command before GetModbus,
                                                        // so the lookup uses the mode name rather than the
                                                        // enable-status name.
                                                        p.cmdType = 10;

                                                        if (type == 0)
                                                        {
                                                                p.cmdName = Var.CHStr(chIndex) + "LEAK_ALARM_MODE";
                                                        }
                                                        else
                                                        {
                                                                p.cmdName = Var.CHStr(chIndex) + "WIRE_ALARM_MODE";
                                                        }


                                                        uSlave = 1;
                                                        // Default coil for the mode: 336 plus the channel,
                                                        // so channel 3 is coil 339.
                                                        uAddress = (ushort)(336 + chIndex);

                                                        if (!ModbusTable.GetModbus(io, ref p, ref uSlave, ref uAddress))
                                                        {
                                                                Document.TLog(io.module.ID, p.cmdName + " not supported");
                                                        }

                                                        nReturn = ModFun.modReadCoils(io, ref p, uSlave, uAddress, 1, 1, bValues);
                                                        if (nReturn != 0)
                                                        {
                                                                return nReturn;
                                                        }
                                                        // The mode coil is shifted by one: coil 0 gives 1
                                                        // (Momentary) and coil 1 gives 2 (Latch).
                                                        AlarmMode = (short)(bValues[0] + 1);

                                                        // update to file
                                                        descr = alarmModeStr[AlarmMode];
                                                        io.UpdateDescr(ref io, p.cmdName, descr);

                                                        nReturn = 0;

                                                        // Before the first full update, the mode is passed
                                                        // as a letter to Set_Leakage_ChAlarmMode on a
                                                        // separate "SET" CmdDebug. AlarmMode is at least 1
                                                        // here, so the letter is "M" for 1 and "L"
                                                        // otherwise.
                                                        if (!io.hasFinishFirstUpdate)
                                                        {
                                                                CmdDebug p2 = new CmdDebug("SET");

                                                                p2.needUpdateSetCmd = true;

                                                                string strMode = string.Empty;

                                                                if (AlarmMode == 0)
                                                                {
                                                                        strMode = "D";
                                                                }
                                                                else if (AlarmMode == 1)
                                                                {
                                                                        strMode = "M";
                                                                }
                                                                else
                                                                {
                                                                        strMode = "L";
                                                                }

                                                                Set_Leakage_ChAlarmMode(io, ref p2, type, chIndex, strMode);
                                                                p2.needUpdateSetCmd = false;
                                                        }
                                                }
                                        }
                                        break;

                                default:
                                        nReturn = 13;
                                        break;
                        }

                        return nReturn;
                }



                /// <summary>
                /// Fills wriingBits with one open-wiring flag per analog channel, laid out by
                /// Var.toBinary. Only useProtocol 1 to 3 do anything. Any other value returns 0 and
                /// leaves the array as passed in.
                /// </summary>
                public static short ReadOpenWiring(CIO io, ref CmdDebug p, byte[] wriingBits)
                {
                        short nReturn = 0;

                        p.cmdType = -1;
                        p.cmdName = "WIRING";

                        switch (io.useProtocol)
                        {
                                case 1:
                                case 2:
                                case 3:
                                        {
                                                // Slave and address start at 0 and are used as they
                                                // are if ModbusTable has no mapping.
                                                ushort Address = 0;
                                                ushort Slave = 0;
                                                uint adc = 0;

                                                p.cmdType = -1;

                                                byte ch = 0;

                                                // Derived from the channel count by Var.toByte and
                                                // passed to modReadCoils next to the count itself.
                                                ch = (byte)Var.toByte(io.module.aiCh);

                                                byte[] bValues = new byte[2];

                                                // Offline, every flag is cleared without a read, and
                                                // success is returned.
                                                if (io.isOffline)
                                                {
                                                        adc = 0;
                                                        Var.toBinary(adc, io.module.aiCh, wriingBits);
                                                        nReturn = 0;
                                                }
                                                else
                                                {
                                                        if (!ModbusTable.GetModbus(io, ref p, ref Slave, ref Address))
                                                        {
                                                                Document.TLog(io.module.ID, p.cmdName + " not supported");
                                                        }

                                                        // Reads one coil per analog channel into the
                                                        // two-byte buffer.
                                                        nReturn = ModFun.modReadCoils(io, ref p, Slave, Address, (ushort)io.module.aiCh, ch, bValues);
                                                        if (nReturn != 0)
                                                        {
                                                                return nReturn;
                                                        }
                                                        // Up to 8 channels fit the first byte. Beyond that,
                                                        // the second byte supplies the high eight bits: 0x05
                                                        // and 0x01 give 261. Only two bytes are read, so 16
                                                        // flags at most are combined.
                                                        if (io.module.aiCh <= 8)
                                                        {
                                                                adc = bValues[0];
                                                        }
                                                        else
                                                        {
                                                                adc = bValues[0] + (uint)(bValues[1] * 256.0);
                                                        }
                                                        // Spreads the combined bits over wriingBits, for the
                                                        // module's channel count.
                                                        Var.toBinary(adc, io.module.aiCh, wriingBits);
                                                        nReturn = 0;
                                                }
                                        }
                                        break;
                        }

                        // Returns 0 on success or when no Modbus protocol is selected; a failed
                        // coil read returns its own code earlier.
                        return nReturn;
                }
        }
}
