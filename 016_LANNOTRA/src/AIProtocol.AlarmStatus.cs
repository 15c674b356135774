// AIProtocol: the simple alarm status of the DI/DO lines (DICtrl, AIAlarmCtrl); brought in from AIProtocol.7.2.cs.
using System;
using System.Threading;
using System.IO.Ports;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {
        public static short GetSimpleAI_AlarmStatus_DIO(CIO io, ref CmdDebug p, ref short AlarmStatus, ref short doVal, ref short diVal)
        {
            short num = 0;
            short num3 = 0;
            short num9 = 0;
            int index = -1;
            string cmd = string.Empty;
            string str2 = string.Empty;
            string str3 = string.Empty;
            string[] str4 = new string[] { "Disable", "Momentary", "Latch" };
            p.cmdType = -1;
            p.cmdName = "SIMPLE_AI_ALARM_DIO_STATUS";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    {
                        string str5 = string.Empty;
                        string str6 = string.Empty;
                        if (io.module.moduleType == -1)
                        {
                            str5 = string.Format("@{0:X2}DI", io.netAddress);
                        }
                        p.cmd = str5;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            index = -1;
                            cmd = string.Empty;
                            if (((io.module.ID == "87002") || (io.module.ID == "tAD4P2C2")) || (io.module.ID == "iSN101"))
                            {
                                str6 = "!0100000";
                                num3 = 0;
                            }
                            else
                            {
                                cmd = "SET_ALARM_STATUS";
                                str2 = io.GetCmd(cmd, ref index);
                                if ((str2 == string.Empty) || (index < 0))
                                {
                                    num3 = 15;
                                }
                                else
                                {
                                    // The character built from the last hex byte but one of the
                                    // stored command is not used below. The conversion still
                                    // throws if those two characters are not hex.
                                    char ch = Convert.ToChar(Convert.ToByte(str2.Substring(str2.Length - 3, 2), 0x10));
                                    // The stored command carries the mode letter after a two
                                    // character address: "D" means disabled, "M" momentary, "L"
                                    // latch. The fake reply keeps the same "!AA" prefix, so the
                                    // mode sits at index 3.
                                    if (str2.Substring(2, 1) == "D")
                                    {
                                        str6 = "!0100000";
                                    }
                                    else if (str2.IndexOf("M") >= 0)
                                    {
                                        str6 = "!0110000";
                                    }
                                    else if (str2.IndexOf("L") >= 0)
                                    {
                                        str6 = "!0120000";
                                    }
                                    // If the stored command holds none of the three letters, str6
                                    // stays empty and is reported as 12 below when offline.
                                    num3 = 0;
                                }
                            }
                        }
                        if (!io.isOffline)
                        {
                            // Online, the module's reply replaces the offline guess in str6.
                            // Offline, the guess is parsed as if the module had sent it.
                            num3 = io.doDCONCmd(p, ref num, str5, ref str6, ref num9);
                        }
                        if (num3 == 0)
                        {
                            p.responseTime = num9;
                            p.rec = str6;
                            if (str6.Length > 0 && str6[0] == '!')
                            {
                                // Reply layout "!AASDDII": two address digits, one alarm mode
                                // digit, two hex digits of DO and two of DI. For "!0110000" the
                                // mode is 1, DO 0x00 and DI 0x00.
                                AlarmStatus = Convert.ToInt16(str6.Substring(3, 1), 0x10);
                                doVal = Convert.ToInt16(str6.Substring(4, 2), 0x10);
                                diVal = Convert.ToInt16(str6.Substring(6, 2), 0x10);
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    index = -1;
                                    cmd = string.Empty;
                                    if ((((io.module.ID == "87002") || (io.module.ID == "tAD4P2C2")) || (io.module.ID.IndexOf("iSN10") >= 0)) || (io.module.ID == "7026"))
                                    {
                                        // These modules skip the offline list update. The break
                                        // leaves the switch and returns the status at once.
                                        break;
                                    }
                                    p.cmdType = -1;
                                    cmd = "SET_ALARM_STATUS";
                                    str2 = io.GetCmd(cmd, ref index);
                                    // The stored command is rewritten to match the mode just read,
                                    // so the offline list mirrors the module. Every value other
                                    // than 0 or 1 is stored as latch.
                                    if (AlarmStatus == 0)
                                    {
                                        str2 = "40DA21F";
                                    }
                                    else if (AlarmStatus == 1)
                                    {
                                        str2 = "40EAM21F";
                                    }
                                    else
                                    {
                                        str2 = "40EAL21F";
                                    }
                                    string str8 = io.UpdateCmd(ref index, cmd, str2);
                                    // AlarmStatus indexes the three mode names, so a reply digit
                                    // above 2 throws here.
                                    str3 = str4[AlarmStatus];
                                    io.UpdateDescr(ref io, cmd, str3);
                                }
                                num3 = 0;
                            }
                            else
                            {
                                num3 = 12;
                            }
                        }
                        break;
                    }
                case 1:
                case 2:
                case 3:
                    {
                        p.cmdType = -1;
                        p.cmdName = "SIMPLE_AI_DI_STATUS";
                        ushort num4 = 2;
                        // 160 and function 2 are defaults. GetModbus can replace both when the
                        // module's Modbus table defines this command.
                        ushort modbusMappingAddr = 160;
                        string descr = string.Empty;
                        // DI is read only when the module has DI channels, and never on DL30
                        // models.
                        if (io.module.diCh > 0)
                        {
                            if (io.module.ID.IndexOf("DL30") < 0)
                            {
                                if (!ModbusTable.GetModbus(io, p, ref num4, ref modbusMappingAddr))
                                {
                                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                                    // These models place DI at 0x20. All others read DI from 0x00.
                                    // The DO branch below uses the opposite split for most of the
                                    // same models.
                                    if (((io.module.ID == "7002") || (io.module.ID == "2002") || (io.module.ID.IndexOf("026") >= 0)) || ((io.module.ID == "tAD4P2C2") || (io.module.ID == "XV308") || (io.module.ID == "XV310")))
                                    {
                                        p.cmd = string.Format("{0:X2} {1:X2} 00 20 00 {2:X2}", io.netAddress, num4, io.module.diCh);
                                    }
                                    else
                                    {
                                        p.cmd = string.Format("{0:X2} {1:X2} 00 00 00 {2:X2}", io.netAddress, num4, io.module.diCh);
                                    }
                                    byte[] buffer3 = Protocol.ModbusStrToByte(p.cmd);
                                    byte[] buffer4 = new byte[0x400];
                                    num3 = io.doModbusCmd(p, (short) buffer3.Length, buffer3, ref num, buffer4, ref num9);
                                    if (num3 == 0)
                                    {
                                        // buffer4[3] is the first data byte of the reply after
                                        // address, function and byte count. Only the first 8
                                        // inputs come back.
                                        diVal = buffer4[3];
                                        p.responseTime = num9;
                                        p.rec = Protocol.ModbusByteToStr(buffer4, num);
                                        num3 = 0;
                                    }
                                    else
                                    {
                                        p.responseTime = num9;
                                        p.rec = Protocol.ModbusByteToStr(buffer4, num);
                                    }
                                }
                                else
                                {
                                    byte[] modData = new byte[1];
                                    num3 = ModFun.modReadCoils(io, ref p, num4, modbusMappingAddr, io.module.diCh, 1, modData);
                                    if (num3 == 0)
                                    {
                                        diVal = modData[0];
                                        num3 = 0;
                                    }
                                }
                            }
                        }
                        // num4 and modbusMappingAddr still hold the DI values here unless
                        // GetModbus overrides them. The fallback resets the function to 1 (read
                        // coils) explicitly.
                        if (io.module.doCh > 0)
                        {
                            p.cmdType = -1;
                            p.cmdName = "SIMPLE_AI_DO_STATUS";
                            if (!ModbusTable.GetModbus(io, p, ref num4, ref modbusMappingAddr))
                            {
                                Document.TLog(io.module.ID, p.cmdName + " not supported");
                                num4 = 1;
                                if (((io.module.ID == "7002") || (io.module.ID == "2002") || (io.module.ID.IndexOf("026") >= 0)) || ((io.module.ID.IndexOf("DL30") >= 0) || (io.module.ID == "tAD4P2C2")) || ((io.module.ID == "XV308") || (io.module.ID == "XV310")) || ((io.module.ID.IndexOf("CL21") >= 0) || (io.module.ID.IndexOf("CL203") >= 0)))
                                {
                                    p.cmd = string.Format("{0:X2} {1:X2} 00 00 00 {2:X2}", io.netAddress, num4, io.module.doCh);
                                }
                                else
                                {
                                    p.cmd = string.Format("{0:X2} {1:X2} 00 20 00 {2:X2}", io.netAddress, num4, io.module.doCh);
                                }
                                byte[] buffer5 = Protocol.ModbusStrToByte(p.cmd);
                                byte[] buffer6 = new byte[0x400];
                                num3 = io.doModbusCmd(p, (short) buffer5.Length, buffer5, ref num, buffer6, ref num9);
                                if (num3 == 0)
                                {
                                    doVal = buffer6[3];
                                    p.responseTime = num9;
                                    p.rec = Protocol.ModbusByteToStr(buffer6, num);
                                    num3 = 0;
                                }
                                else
                                {
                                    p.responseTime = num9;
                                    p.rec = Protocol.ModbusByteToStr(buffer6, num);
                                }
                            }
                            else
                            {
                                byte[] buffer7 = new byte[1];
                                num3 = ModFun.modReadCoils(io, ref p, num4, modbusMappingAddr, io.module.doCh, 1, buffer7);
                                if (num3 == 0)
                                {
                                    doVal = buffer7[0];
                                    num3 = 0;
                                }
                            }
                        }
                        // Alarm mode is read only on models without DL, CL or XV in the ID. When
                        // GetModbus has no entry, AlarmStatus is left as the caller passed it.
                        if ((io.module.ID.IndexOf("DL") < 0) && (io.module.ID.IndexOf("CL") < 0) && (io.module.ID.IndexOf("XV") < 0))
                        {
                            p.cmdType = -1;
                            p.cmdName = "SIMPLE_AI_ALARM_MODE";
                            if (!ModbusTable.GetModbus(io, p, ref num4, ref modbusMappingAddr))
                            {
                                Document.TLog(io.module.ID, p.cmdName + " not supported");
                            }
                            else
                            {
                                byte[] modData = new byte[1];
                                byte[] destArray = new byte[2];
                                // Two coils are read. A low bit of 0 means disabled, a second bit
                                // of 0 means momentary, and both set means latch. For example
                                // modData 0x03 gives latch.
                                num3 = ModFun.modReadCoils(io, ref p, num4, modbusMappingAddr, 2, 1, modData);
                                if (num3 == 0)
                                {
                                    Utility.toBinary(modData[0], 2, destArray);
                                    if (destArray[0] == 0)
                                    {
                                        AlarmStatus = 0;
                                    }
                                    else if (destArray[1] == 0)
                                    {
                                        AlarmStatus = 1;
                                    }
                                    else
                                    {
                                        AlarmStatus = 2;
                                    }
                                    num3 = 0;
                                }
                            }
                            // For these modules the mode description is not written back. A break
                            // here ends the whole protocol case.
                            if ((((io.module.ID == "87002") || (io.module.ID == "tAD4P2C2")) || (io.module.ID == "iSN101")) || (io.module.ID == "7026"))
                            {
                                break;
                            }
                            p.cmdType = 10;
                            // This requires AlarmStatus to be 0 to 2. If the mode read failed, the
                            // caller's incoming value is used instead.
                            str3 = str4[AlarmStatus];
                            io.UpdateDescr(ref io, "GET_SIMPLE_AI_ALARM_MODE", str3);
                        }
                        break;
                    }
            }
            return num3;
        }
    }
}
