// DIOProtocol: writing one DO bit and the DO power-on and safe values (DOCtrl); brought in from DIOProtocol.12.cs and DIOProtocol.2.2.cs.
using System;
using System.Threading;
using System.IO.Ports;

namespace LANNOTRA
{
    public static partial class DIOProtocol
    {
        /// <summary>
        /// Sets one DO channel, counted from 0, to bitValue and returns 0 on success or a nonzero
        /// code. When io.useProtocol is below 1 it sends a DCON ASCII command through io.doDCONCmd.
        /// Otherwise it takes the Modbus path, using the ModbusTable entry when there is one and a
        /// raw frame when there is not. Either way p receives the command text, the raw reply and
        /// the response time.
        /// </summary>
        public static short WriteDOBit(CIO io, ref CmdDebug p, Int32 chIndex, Int32 bitValue)
        {
            short responseLength = 0;
            short responseTime = 0;
            short doSize = 0;
            short recLength = 0;

            doSize = toByte(io.module.doCh);
            p.cmdType = 2;
            // The channel-specific name is set before the branch because, on the Modbus path, p
            // with this name is what ModbusTable.GetModbus receives.
            p.cmdName = Var.CHStr(chIndex) + "DO_BIT";
            if (io.useProtocol < 1)
            {
                string cmd_asc = string.Empty;
                string rec = string.Empty;
                //create command
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // On XN modules channels go in banks of eight: the letters A to D pick the
                    // bank, and the digit is the position inside it. For example, address 0x01,
                    // chIndex 11 and bitValue 1 give "#01B301". From channel 32 up, the absolute
                    // index is sent as three hex digits after "SC", so chIndex 40 with value 1
                    // gives "#01SC0281".
                    if (chIndex < 8)
                        cmd_asc = string.Format("#{0:X2}A{1:X1}{2:X2}", io.netAddress, chIndex, bitValue);
                    else if (chIndex >= 8 && chIndex < 16)
                        cmd_asc = string.Format("#{0:X2}B{1:X1}{2:X2}", io.netAddress, chIndex - 8, bitValue);
                    else if (chIndex >= 16 && chIndex < 24)
                        cmd_asc = string.Format("#{0:X2}C{1:X1}{2:X2}", io.netAddress, chIndex - 16, bitValue);
                    else if (chIndex >= 24 && chIndex < 32)
                        cmd_asc = string.Format("#{0:X2}D{1:X1}{2:X2}", io.netAddress, chIndex - 24, bitValue);
                    else if (chIndex >= 32)
                        cmd_asc = string.Format("#{0:X2}SC{1:X3}{2:X1}", io.netAddress, chIndex, bitValue);

                }
                else
                {
                    // Other module types pick the form from the total of DI and DO channels. A
                    // total up to 16 gives "#" with slot and channel, so address 2, slot 3,
                    // channel 5 and value 1 become "#02S31501". A total from 17 to 32 gives "@"
                    // with "SC" and two hex digits, so channel 20 becomes "@02S3SC1401". A total
                    // above 32 matches neither form, and cmd_asc stays empty.
                    if ((io.module.diCh + io.module.doCh) <= 16)
                    {
                        cmd_asc = string.Format("#{0:X2}S{1:X1}1{2:X1}0{3:X1}", io.netAddress, io.slotLocate, chIndex, bitValue);
                    }
                    else if ((io.module.diCh + io.module.doCh) > 16 && (io.module.diCh + io.module.doCh) <= 32)
                    {
                        cmd_asc = string.Format("@{0:X2}S{1:X1}SC{2:X2}0{3:X1}", io.netAddress, io.slotLocate, chIndex, bitValue);
                    }
                }
                p.cmd = cmd_asc;
                // Only a zero result from io.doDCONCmd is treated as having a reply in rec to
                // inspect. Any other result is returned unchanged.
                responseLength = io.doDCONCmd(p, ref recLength, cmd_asc, ref rec, ref responseTime);
                if (responseLength == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    // A reply starting with '>' counts as accepted and gives 0. Any other reply
                    // gives 12. In that case, when io.wdtTimeout is set and io.quit is not, an IO
                    // config event reports the host WDT timeout and the module's safe-value state.
                    if (rec[0] == '>')
                    { 
                        responseLength = 0;
                    }
                    else
                    {
                        if (!io.quit)
                        {
                            if (io.wdtTimeout)
                                EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                        }
                        responseLength = 12;
                    }
                }
                return responseLength;
            }
            else
            {
                ushort dataAddress = 0;
                ushort funCode = 0;
                string cmdValue = string.Empty;
                p.cmdName = Var.CHStr(chIndex) + "DO_BIT";
                // When the table has no entry for this name, the fallback is a raw Modbus function
                // 05 (write single coil) frame. It holds the slave address, 05, coil address 00
                // plus chIndex in hex, then FF 00 for on or 00 00 for off. For example, address 1,
                // chIndex 3 and on give "01 05 00 03 FF 00".
                if (!ModbusTable.GetModbus(io, p, ref funCode, ref dataAddress))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    if (bitValue == 0)
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 05 00 " + string.Format("{0:X2}", chIndex) + " 00 00";
                    else
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 05 00 " + string.Format("{0:X2}", chIndex) + " FF 00";
                    
                    // ModbusStrToByte turns the space-separated hex text into frame bytes. rec is
                    // a fixed 1024-byte buffer that doModbusCmd fills, with the used length
                    // returned in recLength.
                    byte[] cmdbyte = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rec = new byte[1024];
                    responseLength = io.doModbusCmd(p, (short)cmdbyte.Length, cmdbyte, ref recLength, rec, ref responseTime);
                    // Both outcomes raise the same WDT event when io.wdtTimeout is set, and both
                    // store the reply as text. Success returns 0 here, while a failure falls
                    // through and returns the code from doModbusCmd.
                    if (responseLength == 0)
                    {
                        if (!io.quit)
                        {
                            if (io.wdtTimeout)
                                EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                        }
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, recLength);                        
                        return 0;
                    }
                    else
                    {
                        if (!io.quit)
                        {
                            if (io.wdtTimeout)
                                EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                        }
                        
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, recLength);

                    }
                }
                else
                {

                    // With a table entry, only the table's dataAddress is used. Any nonzero
                    // bitValue writes the coil on, zero writes it off, and the code from
                    // modWriteSingleCoil is returned.
                    if (bitValue == 0)
                        responseLength = ModFun.modWriteSingleCoil(io, ref p, dataAddress, false);
                    else
                        responseLength = ModFun.modWriteSingleCoil(io, ref p, dataAddress, true);
                }
                return responseLength;
            }
        }

        /// <summary>
        /// Writes poweron as the DO power-on pattern. On the DCON path it sends "~", the address
        /// and "5P" (with the slot for non-XN modules), and it also stores the value in the offline
        /// command table when there is one. On the Modbus path it copies the pattern into io.rtuDO,
        /// then writes it through a table entry, write-coils or a function 0x46 frame. It returns
        /// 0, 12 for a DCON reply not starting with "!", 15 when no offline entry takes the value,
        /// or the transport's code.
        /// </summary>
        public static short SetDOPowerON(CIO io, ref CmdDebug p, UInt32 poweron)
        {
            short responseLength = 0;
            short responseTime = 0;//response time
            short doSize = 0;
            short recLength = 0;

            // doSize, from toByte of the DO channel count, is used on the Modbus path as the
            // number of value bytes to send.
            doSize = toByte(io.module.doCh);
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "DO_POWER_ON";
            if (io.useProtocol < 1)
            {
                string cmd_asc = string.Empty;
                string rec = string.Empty;

                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // The command text carries no value. On this path, poweron reaches only the
                    // offline-table entries built below.
                    cmd_asc = string.Format("~{0:X2}5P", io.netAddress);
                }
                else
                {
                    cmd_asc = string.Format("~{0:X2}S{1}5P", io.netAddress,io.slotLocate);
                }
                p.cmd = cmd_asc;
                // With an offline command table the new value is written into the table entries
                // instead of the module, and the reply "!" plus the address is made up locally. An
                // idx still below 0 after the SetCmd calls means no entry took the value.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    int idx = -1;
                    string cmd_asc1 = string.Empty;
                    string d1 = string.Empty;
                    // The stored texts depend on the channel count: cmd_asc1 goes to the value and
                    // EEP entries, and d1 goes to the compare entry. Up to 4 channels, cmd_asc1 is
                    // one hex digit and d1 is two digits plus "00"; for 87211 and GPS721, d1 is
                    // the single digit too. From 5 to 8 channels, 0x5A gives "5A" and "5A00".
                    if (io.module.doCh <= 4)
                    {
                        if (io.module.ID == "87211" || io.module.ID == "GPS721")
                        {
                            cmd_asc1 = string.Format("{0:X1}", poweron);
                            d1 = cmd_asc1;
                        }
                        else
                        {
                            cmd_asc1 = string.Format("{0:X1}", poweron);
                            d1=string.Format("{0:X2}00", poweron);
                        }

                    }
                    else if (io.module.doCh > 4 && io.module.doCh <= 8)
                    {
                        cmd_asc1 = string.Format("{0:X2}", poweron);
                        d1 = string.Format("{0:X2}00", poweron);
                    }
                    else if (io.module.doCh > 8 && io.module.doCh <= 16)
                    {
                        // For these three IDs only the compare pattern has its bytes swapped. For
                        // example, poweron 0x1234 gives d1 "3412" and cmd_asc1 "1234".
                        if (io.module.ID == "87057" || io.module.ID == "87061" || io.module.ID == "87037")
                            d1 = string.Format("{0:X2}{1:X2}", (poweron & 0xFF),(poweron>>8 &0xff));//高低位相反
                        else
                            d1 = string.Format("{0:X4}", poweron);
                        cmd_asc1 = string.Format("{0:X4}", poweron);
                    }
                    else if (io.module.doCh > 16 && io.module.doCh <= 24)
                    {
                        // Above 16 channels both texts are the same: six hex digits up to 24
                        // channels and eight above that.
                        d1 = string.Format("{0:X6}", poweron);
                        cmd_asc1 = d1;
                    }
                    else if (io.module.doCh > 24)
                    {
                        d1 = string.Format("{0:X8}", poweron);
                        cmd_asc1 = d1;
                    }
                    // IDs starting with "87" also update the compare entry before the value entry
                    // and the EEP entry after it. The EEP text is "6P" plus the value. The second
                    // SetCmd argument is the hex code of the entry's lead character: "40" for '@'
                    // and "7E" for '~'.
                    if (io.module.ID.Substring(0, 2) == "87")
                    {
                        io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte('@')), "COMPARE_DO_POWER", d1, ref rec);
                    }
                    
                    io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte('@')), "DO_POWER_ON_VALUE", cmd_asc1, ref rec);
                    if (io.module.ID.Substring(0, 2) == "87")
                    {
                        io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte('~')), "SET_DO_POWER_ON_VALUE_EEP", "6P"+cmd_asc1, ref rec);
                    }
                    if (idx < 0)
                        responseLength = 15;
                    else
                    {
                        responseLength = 0;
                        // The made-up reply has the same "!" plus two-digit address shape as a
                        // live one, so the check below accepts it. For example, address 0x0A gives
                        // "!0A".
                        rec = '!' + io.netAddress.ToString("X2");
                    }
                }
                // Unless io.isOffline is set, the real command is still sent, and its result and
                // reply replace the locally made ones. An online module with an offline table
                // therefore gets both the table update and the command.
                if (!io.isOffline)
                {
                    responseLength = io.doDCONCmd(p, ref recLength, cmd_asc, ref rec, ref responseTime);
                }
                if (responseLength == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    // A reply starting with "!" returns 0, and any other reply returns 12. A
                    // nonzero transport or table code is returned as it is.
                    if (rec.Substring(0, 1) == "!")
                    {
                        return 0;
                    }

                    else
                    {
                        return 12;
                    }
                }
                else
                {
                    return responseLength;
                }
            }
            else
            {
                ushort dataAddress=0;
                ushort funCode=0;
                string cmdValue=string.Empty;
                // valueBit gets one byte per DO channel from Protocol.toBinary. These bytes are
                // copied into io.rtuDO from index 160, the same number the fallback below uses as
                // its coil address.
                byte[] valueBit = new byte[io.module.doCh];
                Protocol.toBinary(poweron, io.module.doCh,valueBit);
                for (int i = 0; i < io.module.doCh; i++)
                    io.rtuDO[160+i] = valueBit[i];

                if (!ModbusTable.GetModbus(io, p, ref funCode, ref dataAddress))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // For IDs containing "LC" or "SC", and for 7024U and 7024UD, the fallback
                    // writes doCh coils starting at address 160. poweron is packed low byte first,
                    // so 0x0312 with doSize 2 gives {0x12, 0x03}.
                    if (io.module.ID.IndexOf("LC") >= 0 || io.module.ID.IndexOf("SC") >= 0 || io.module.ID == "7024U" || io.module.ID == "7024UD" || io.module.ID == "LC223")
                    {
                        dataAddress = 160;
                        byte[] valueByte = new byte[doSize];
                        for (int i = 0; i < doSize; i++)
                        {
                            valueByte[i] = (byte)((poweron>>8*i) & 0xff);
                        }
                        responseLength = ModFun.modWriteCoils(io, ref p, dataAddress, io.module.doCh, doSize, valueByte);
                        if (responseLength == 0)
                        {
                            responseLength = 0;
                        }
                    }
                    else
                    {
                        // Other modules get a function 0x46 frame: the address, 46, 27, then
                        // doSize value bytes, low byte first and space separated. For example,
                        // address 1, poweron 0x0312 and doSize 2 give "01 46 27 12 03".
                        string valueStr = string.Empty;
                        for (int i = 0; i < doSize; i++)
                        {
                            if (i == doSize - 1)
                                valueStr += string.Format("{0:X2}", (poweron>>8*i) & 0xff);
                            else
                                valueStr += string.Format("{0:X2} ", (poweron>>8*i) & 0xff);
                        }
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 46 27 " + valueStr;
                        byte[] cmdbyte = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rec = new byte[1024];
                        responseLength = io.doModbusCmd(p, (short)cmdbyte.Length, cmdbyte, ref recLength, rec, ref responseTime);
                        if (responseLength == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rec, recLength);
                            responseLength = 0;
                        }
                        else
                        {                            
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rec, recLength);
                        }
                    }
                }
                else
                {

                    // When the table gives function 0x46, the same frame is built, except that ID
                    // 7045 always sends two bytes high byte first, so 0x0312 gives "03 12". Any
                    // other function code writes doSize bytes, low byte first, as coils at the
                    // table's address.
                    if (funCode == 0x46)
                    {
                        string valueStr = string.Empty;
                        if (io.module.ID == "7045")
                        {
                            valueStr = string.Format("{0:X2} ", (poweron >> 8) & 0xff) + string.Format("{0:X2}", (poweron) & 0xff);
                        }
                        else
                        {
                            for (int i = 0; i < doSize; i++)
                            {
                                if (i == doSize - 1)
                                    valueStr += string.Format("{0:X2}", (poweron >> 8 * i) & 0xff);
                                else
                                    valueStr += string.Format("{0:X2} ", (poweron >> 8 * i) & 0xff);
                            }
                        }
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 46 27 " + valueStr;
                        byte[] cmdbyte = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rec = new byte[1024];
                        responseLength = io.doModbusCmd(p, (short)cmdbyte.Length, cmdbyte, ref recLength, rec, ref responseTime);
                        if (responseLength == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rec, recLength);
                            responseLength = 0;
                        }
                        else
                        {                            
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rec, recLength);
                        }
                    }
                    else
                    {
                        byte[] valueByte = new byte[doSize];
                        for (int i = 0; i < doSize; i++)
                        {
                            valueByte[i] = (byte)((poweron >> 8 * i) & 0xff);
                        }

                        responseLength = ModFun.modWriteCoils(io, ref p, dataAddress, io.module.doCh, doSize, valueByte);
                    }
                }
                return responseLength;
            }
        }

        //////读取DO电源启动值 0<= chIndex <=15
        public static short GetDOPowerON(CIO io,ref CmdDebug p, ref UInt32 poweron,byte[] bitArr)
        {
            // Reads the DO power-on pattern into poweron, and through Protocol.toBinary into one
            // byte per channel in bitArr. It also sets io.module.doPattern.PowerOnValue and the
            // DO_POWER_ON_VALUE description. The DCON path sends "~", the address and "4P", or
            // builds the reply from the offline table. The Modbus path uses a table entry,
            // read-coils or "46 28" and, before the first update finishes, writes the value back
            // through SetDOPowerON.
            short responseLength = 0;
            short responseTime = 0;//response time
            short doSize = 0;
            short recLength = 0;
            int pstart = -1;
            string dioOut = string.Empty;
            string descOut = string.Empty;
            string desc = string.Empty;
            string value = string.Empty;
            short dir = 0;
            // doSize is forced to at least 1, so modules with fewer than 8 channels still parse
            // and show one byte.
            doSize = toByte(io.module.doCh);
            if (io.module.doCh < 8)
                doSize = 1;
            // poweron is cleared first because the Modbus paths build it by adding shifted bytes.
            poweron = 0;
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "DO_POWER_ON";
            if (io.useProtocol < 1)
            {
                string cmd_asc = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    cmd_asc = string.Format("~{0:X2}4P", io.netAddress);
                }
                else
                {
                    cmd_asc = string.Format("~{0:X2}S{1}4P", io.netAddress,io.slotLocate);
                }
                p.cmd = cmd_asc;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    pstart = -1;
                    // GetCmd returns the stored DO_POWER_ON_VALUE entry and its index in pstart,
                    // and an empty text or a negative index gives 15. The value is the hex text
                    // between the entry's first two and last five characters. It is laid out here
                    // as the module would reply, so the parsing below works the same way online
                    // and offline.
                    dioOut = io.GetCmd("DO_POWER_ON_VALUE", ref pstart);
                    if (dioOut == string.Empty || pstart < 0)
                        responseLength = 15;
                    else
                    {
                        string preFix=Convert.ToChar(Convert.ToByte(dioOut.Substring(dioOut.Length-3,2),16)).ToString();
                        string postFix=dioOut.Substring(2,dioOut.Length-5);
                        //因为DO的关系，这里是直接解析的值
                        if (io.module.ID == "87211" || io.module.ID == "GPS721")
                            rec = string.Format("{0}{1:X2}{2:X1}", "!", io.netAddress, Convert.ToUInt32(postFix, 16));
                        else if(io.module.doCh<=8)
                            rec = string.Format("{0}{1:X2}{2:X2}00", "!", io.netAddress,Convert.ToUInt32(postFix,16));
                        else if (io.module.doCh > 8 && io.module.doCh <= 16 && (io.module.ID == "87057" || io.module.ID == "87061" || io.module.ID == "87037"))
                            rec = string.Format("{0}{1:X2}{2:X2}{3:X2}", "!", io.netAddress, Convert.ToUInt32(postFix, 16) & 0xFF, (Convert.ToUInt32(postFix, 16) >> 8) & 0xFF);
                        else if (io.module.doCh > 8&&io.module.doCh<=16)
                            rec = string.Format("{0}{1:X2}{2:X4}", "!", io.netAddress,Convert.ToUInt32(postFix,16));
                        else
                            rec = string.Format("{0}{1:X2}{2:X8}", "!", io.netAddress,Convert.ToUInt32(postFix,16));
                        responseLength = 0;
                    }
                }
                if (!io.isOffline)
                {
                    // When the module is online, its live reply replaces any reply built from the
                    // offline table.
                    responseLength = io.doDCONCmd(p, ref recLength, cmd_asc, ref rec, ref responseTime);
                }
                if (responseLength == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec.Substring(0, 1) == "!")
                    {
                        // A reply is "!", two address digits, then the value, so the value starts
                        // at index 3. 87211 and GPS721 send a single hex digit.
                        if (io.module.ID == "87211" || io.module.ID == "GPS721")
                            poweron = Convert.ToUInt32(rec.Substring(3, 1), 16);
                        else
                        {
                            // From 9 to 16 channels, four hex digits are read. For the three IDs,
                            // their byte order depends on the firmware version and, from 0xA200
                            // up, on bit 0x4 of the DI reverse flag.
                            if (io.module.doCh > 8 && io.module.doCh <= 16)
                            {
                                if (io.module.ID == "87057" || io.module.ID == "87061" || io.module.ID == "87037")
                                {
                                    //通过FIRMWARE的版本号决定数据如何解析
                                    UInt32 firmware = 0;
                                    if (io.isOffline)
                                    {
                                        firmware = 0;
                                    }
                                    else
                                    {
                                        Protocol.GetFirmware(io, ref value);
                                        string[] valueList = value.Split('.');
                                        firmware = 0;
                                        // A version string "a.b" becomes a as the high byte and b
                                        // as the low byte, both read as hex, and a single part is
                                        // read as decimal. Any other number of parts, or an empty
                                        // version, leaves firmware at 0.
                                        if (valueList.Length == 2)
                                            firmware = (Convert.ToUInt32(valueList[0], 16) << 8) + Convert.ToUInt32(valueList[1], 16);
                                        else if (valueList.Length == 1 && value.Length > 0)
                                            firmware = Convert.ToUInt32(value);
                                    }
                                    //老版本 高低位相反
                                    if (firmware<0xa200 )
                                    {
                                        // Below 0xA200, including offline where firmware stays 0,
                                        // the two bytes are swapped. For example, "!013412" gives
                                        // "12" + "34", which is 0x1234.
                                        poweron = Convert.ToUInt32(rec.Substring(5, 2) + rec.Substring(3, 2), 16);
                                    }
                                    else
                                    {
                                        // GetDIReverseFlag gets its own CmdDebug, so p keeps this
                                        // command's record. When bit 0x4 is set the bytes are
                                        // swapped; when it is clear they are read in order.
                                        CmdDebug cmd = new CmdDebug("GetDIReverseFlag");

                                        
                                        GetDIReverseFlag(io, ref cmd, ref dir);
                                        if ((dir & 0x4) == 0x4)
                                        {
                                            poweron = Convert.ToUInt32(rec.Substring(5, 2) + rec.Substring(3, 2), 16);
                                        }
                                        else
                                        {
                                            poweron = Convert.ToUInt32(rec.Substring(3, 4), 16);
                                        }

                                    }
                                }
                                else
                                {
                                    poweron = Convert.ToUInt32(rec.Substring(3, 4), 16);
                                }
                            }
                            else
                            {
                                // Other channel counts read doSize bytes, two digits each. For
                                // example, 8 channels with the reply "!015A00" give 0x5A.
                                poweron = Convert.ToUInt32(rec.Substring(3, doSize * 2), 16);
                            }
                        }
                        // The description is the value in hex, two digits per byte of doSize,
                        // followed by 'h', so 0x5A with doSize 1 gives "5Ah". A doSize outside 1
                        // to 4 leaves the description empty.
                        switch (doSize)
                        {
                            case 1:
                                desc = poweron.ToString("X2") + 'h';
                                break;
                            case 2:
                                desc = poweron.ToString("X4") + 'h';
                                break;
                            case 3:
                                desc = poweron.ToString("X6") + 'h';
                                break;
                            case 4:
                                desc = poweron.ToString("X8") + 'h';
                                break;
                        }
                        // The description, the cached PowerOnValue and the per-channel bytes in
                        // bitArr are set only after a reply starting with "!". On a 12 or
                        // transport code, the caller's bitArr is not touched.
                        io.UpdateDescr(ref io,"DO_POWER_ON_VALUE", desc);
                        io.module.doPattern.PowerOnValue = poweron;
                        Protocol.toBinary(poweron, io.module.doCh, bitArr);
                        return 0;
                    }
                    else
                        return 12;
                }
                else
                {
                    return responseLength;
                }
            }
            else
            {
                // GetModbus fills funCode and dataAddress from the table when the name has an
                // entry.
                ushort dataAddress = 160;
                ushort funCode = 0x1;
                string cmdValue = string.Empty;
                if (!ModbusTable.GetModbus(io, p, ref funCode, ref dataAddress))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // Fallback for IDs containing "LC" or "SC", and for 7024U and 7024UD: read
                    // doCh coils from address 160 with function 01. The bytes are assembled low
                    // byte first, so {0x12, 0x03} gives 0x0312.
                    if (io.module.ID.IndexOf("LC") >= 0 || io.module.ID.IndexOf("SC") >= 0 || io.module.ID=="7024U" || io.module.ID=="7024UD")
                    {
                        funCode = 0x1;
                        dataAddress = 160;
                        byte[] valueByte = new byte[4];
                        responseLength = ModFun.modReadCoils(io, ref p, funCode, dataAddress, io.module.doCh, doSize, valueByte);
                        if (responseLength == 0)
                        {
                            for (int i = 0; i < doSize; i++)
                                poweron += (UInt32)valueByte[i] << i * 8;
                            Protocol.toBinary(poweron, io.module.doCh, bitArr);
                            responseLength = 0;
                        }
                    }
                    else
                    {
                        // Other modules are asked with the address, 46 and 28. The value bytes
                        // start at index 3 of the reply and are assembled low byte first, so reply
                        // bytes 0x12 and 0x03 with doSize 2 give 0x0312.
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 46 28";
                        byte[] cmdbyte = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rec = new byte[1024];
                        responseLength = io.doModbusCmd(p, (short)cmdbyte.Length, cmdbyte, ref recLength, rec, ref responseTime);
                        if (responseLength == 0)
                        {
                            for (int i = 0; i < doSize; i++)
                                poweron += Convert.ToUInt32(rec[3+i]) << i * 8;
                            Protocol.toBinary(poweron, io.module.doCh, bitArr);
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rec, recLength);                           
                            responseLength = 0;
                        }
                        else
                        {                           
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rec, recLength);
                        }
                    }
                    // Here a one-byte value is shown with two digits, so 0x5 gives "05h".
                    switch (doSize)
                    {
                        case 1:
                            desc = poweron.ToString("X2") + 'h';
                            break;
                        case 2:
                            desc = poweron.ToString("X4") + 'h';
                            break;
                        case 3:
                            desc = poweron.ToString("X6") + 'h';
                            break;
                        case 4:
                            desc = poweron.ToString("X8") + 'h';
                            break;
                    }
                    io.module.doPattern.PowerOnValue = poweron;
                    io.UpdateDescr(ref io, p.cmdName, desc);
                }
                else
                {
                    if (funCode == 0x46)
                    {
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 46 28";
                        byte[] cmdbyte = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rec = new byte[1024];
                        responseLength = io.doModbusCmd(p, (short)cmdbyte.Length, cmdbyte, ref recLength, rec, ref responseTime);
                        if (responseLength == 0)
                        {
                            // ID 7045 answers high byte first: rec[3] 0x03 and rec[4] 0x12 give
                            // 0x0312, whatever doSize is.
                            if (io.module.ID == "7045")
                                poweron = (((UInt32)(rec[3])) << 8) + rec[4];
                            else
                            {
                                for (int i = 0; i < doSize; i++)
                                    poweron += Convert.ToUInt32(rec[3 + i]) << i * 8;
                            }
                            Protocol.toBinary(poweron, io.module.doCh, bitArr);                            
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rec, recLength);
                            responseLength = 0;
                        }
                        else
                        {                            
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rec, recLength);
                        }
                    }
                    else
                    {
                        byte[] valueByte = new byte[4];
                        responseLength = ModFun.modReadCoils(io, ref p, funCode, dataAddress, io.module.doCh, doSize, valueByte);
                        if (responseLength == 0)
                        {
                            for (int i = 0; i < doSize; i++)
                                poweron += (UInt32)valueByte[i] << i * 8;
                            Protocol.toBinary(poweron, io.module.doCh, bitArr);
                            responseLength = 0;
                        }
                    }
                    // In the table branch a one-byte value is shown with X1, so 0x5 gives "5h"
                    // while 0x5A still gives "5Ah".
                    switch (doSize)
                    {
                        case 1:
                            desc = poweron.ToString("X1") + 'h';
                            break;
                        case 2:
                            desc = poweron.ToString("X4") + 'h';
                            break;
                        case 3:
                            desc = poweron.ToString("X6") + 'h';
                            break;
                        case 4:
                            desc = poweron.ToString("X8") + 'h';
                            break;
                    }
                    io.module.doPattern.PowerOnValue = poweron;
                    io.UpdateDescr(ref io, p.cmdName, desc);
                }
                /////在解析的时候设置DO Power ON
                if (responseLength == 0 && !io.hasFinishFirstUpdate)
                {
                    // After a successful Modbus read, and before io.hasFinishFirstUpdate is set,
                    // the value just read is passed to SetDOPowerON in a fresh record with
                    // needUpdateSetCmd set. SetDOPowerON does not test that flag itself, so it
                    // refills io.rtuDO from index 160 and sends the write as usual.
                    CmdDebug cmdTmp1 = new CmdDebug("SET");
                    cmdTmp1.needUpdateSetCmd = true;
                    SetDOPowerON(io, ref cmdTmp1, poweron);
                    cmdTmp1.needUpdateSetCmd = false;
                }
                return responseLength;
            }
        }

        #region SetSafeValue
        /// <summary>
        /// Writes safe as the DO safe value and returns 0 on success or a nonzero code. The steps
        /// mirror SetDOPowerON: the DCON path sends "~", the address and "5S", and stores the value
        /// in the offline table when there is one. On the Modbus path, a record with
        /// needUpdateSetCmd set returns 0 at once. Otherwise the value goes out through a table
        /// entry or a function 15 write-coils frame at 0x80.
        /// </summary>
        public static short SetSafeValue(CIO io, ref CmdDebug p, UInt32 safe)
        {
            short rc = 0;    /* 回覆代碼 */
            short rl = 0;    /* 回覆接收長度 */
            short nDo = 0;    /* Do 通道數 */
            short tlr = 0;    /* 指令回應時間 */
            // nDo is used on the Modbus path as the number of value bytes sent, one per eight
            // channels as toByte gives it.
            nDo = toByte(io.module.doCh);
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "DO_SAFE_VALUE";

            if (io.useProtocol < 1)
            {
                string cmdStr = string.Empty;    // DCON 指令字串
                string res = string.Empty;    // 接收字串


                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // As with the power-on command, safe is not part of the text: on this path it
                    // only reaches the offline-table entries.
                    cmdStr = string.Format("~{0:X2}5S", io.netAddress);
                }
                else
                {
                    cmdStr = string.Format("~{0:X2}S{1}5S", io.netAddress, io.slotLocate);
                }
                p.cmd = cmdStr;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    int iRc = -1;
                    string lastPtnStr = string.Empty;
                    string lastValStr = string.Empty;

                    // The texts follow the same channel-count rules as the power-on entries.
                    // lastValStr goes to the value and EEP entries and lastPtnStr to the compare
                    // entry. For example, 8 channels with safe 0x5A give "5A" and "5A00".
                    if (io.module.doCh <= 4)
                    {
                        if (io.module.ID == "87211" ||
                            io.module.ID == "GPS721"
                            )
                        {
                            lastValStr = string.Format("{0:X1}", safe);
                            lastPtnStr = lastValStr;
                        }
                        else
                        {
                            lastValStr = string.Format("{0:X1}", safe);
                            lastPtnStr = string.Format("{0:X2}00", safe);
                        }
                    }
                    else if (io.module.doCh > 4 && io.module.doCh <= 8)
                    {
                        lastValStr = string.Format("{0:X2}", safe);
                        lastPtnStr = string.Format("{0:X2}00", safe);
                    }
                    else if (io.module.doCh > 8 && io.module.doCh <= 16)
                    {
                        // For these three IDs only the pattern is byte-swapped. For example, safe
                        // 0xA05F gives lastPtnStr "5FA0" and lastValStr "A05F".
                        if (io.module.ID == "87057"
                            || io.module.ID == "87061"
                            || io.module.ID == "87037")
                            lastPtnStr = string.Format("{0:X2}{1:X2}", (safe & 0xFF), ((safe >> 8) & 0xFF));
                        else
                            lastPtnStr = string.Format("{0:X4}", safe);
                        lastValStr = string.Format("{0:X4}", safe);
                    }
                    else if (io.module.doCh > 16 && io.module.doCh <= 24)
                    {
                        lastPtnStr = string.Format("{0:X6}", safe);
                        lastValStr = lastPtnStr;
                    }
                    else if (io.module.doCh > 24)
                    {
                        lastPtnStr = string.Format("{0:X8}", safe);
                        lastValStr = lastPtnStr;
                    }

                    // Here the compare entry and the EEP entry ("6S" plus the value) are both set
                    // before DO_SAFE_VALUE, all through the same iRc. An iRc still below 0
                    // afterwards gives 15; otherwise a reply of "!" plus the address is made
                    // locally.
                    if (io.module.ID.Substring(0, 2) == "87")
                    {
                        io.SetCmd(ref iRc,
                        string.Format("{0:X2}", System.Convert.ToByte('@')),
                         "COMPARE_DO_SAFE_VALUE",
                         lastPtnStr,
                         ref res);
                        io.SetCmd(ref iRc,
                        string.Format("{0:X2}", System.Convert.ToByte('~')),
                        "SET_DO_SAFE_VALUE_EEP",
                        "6S" + lastValStr,
                         ref res);

                    }
                    io.SetCmd(ref iRc,
                        string.Format("{0:X2}", System.Convert.ToByte('@')),
                        "DO_SAFE_VALUE",
                        lastValStr,
                        ref res);

                    if (iRc < 0)
                        rc = 15;
                    else
                    {
                        res = "!" + io.netAddress.ToString("X2");
                        rc = 0;
                    }
                }

                if (!io.isOffline)
                {
                    // When not offline, the live command runs, and its code and reply override the
                    // locally built ones.
                    rc = io.doDCONCmd(p, ref rl, cmdStr, ref res, ref tlr);
                }
                if (rc == 0)
                {
                    p.responseTime = tlr;
                    p.rec = res;
                    // An empty reply (offline without an offline list) does not start with "!".
                    if (res.StartsWith("!", StringComparison.Ordinal))
                    {
                        return 0;
                    }
                    else
                    {
                        return 12;
                    }
                }
                else
                {
                    return rc;
                }
            }
            else
            {
                ushort adr = 0;        /* 起始位址 */
                ushort fct = 0;        /* 模組暫存器功能碼 */
                string cmdStr = string.Empty;    // DCON 指令字串
                // The first read's write-back (needUpdateSetCmd) writes nothing to the module.
                if (p.needUpdateSetCmd)
                    return 0;
                // GetModbus fills fct and adr from the table; the fallback below sets both itself.
                if (!ModbusTable.GetModbus(io, p, ref fct, ref adr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // The fallback is Modbus function 15 (write multiple coils) from coil 0x0080.
                    // The frame holds the address, 0F, 00 80, the quantity as 00 and doCh, the
                    // byte count nDo, then the value bytes low byte first. For example, address 1,
                    // 8 channels and safe 0x5A give "01 0F 00 80 00 08 01 5A".
                    fct = 15;        /* 模組暫存器功能碼 */
                    adr = 0x80;    /* 起始位址 */

                    string rVal = string.Empty;

                    for (int j = 0; j < nDo; j++)
                    {
                        if (j == nDo - 1)
                            rVal += string.Format("{0:X2}", ((safe >> (8 * j)) & 0xFF));
                        else
                            rVal += string.Format("{0:X2} ", ((safe >> (8 * j)) & 0xFF));
                    }

                    p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 {4:X2} {5:X2} {6}",
                        io.netAddress,
                        fct,
                        adr / 0x100,
                        adr % 0x100,
                        io.module.doCh,
                        nDo,
                        rVal);
                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] resAry = new byte[1024];
                    rc = io.doModbusCmd(p, (short)cmd.Length, cmd, ref rl, resAry, ref tlr);
                    if (rc == 0)
                    {
                        p.responseTime = tlr;
                        p.rec = Protocol.ModbusByteToStr(resAry, rl);
                    }
                    else
                    {
                        p.responseTime = tlr;
                        p.rec = Protocol.ModbusByteToStr(resAry, rl);
                    }
                }
                else
                {
                    // With a table entry, nDo bytes are packed low byte first and written as doCh
                    // coils at the table address. For example, 0x0312 with nDo 2 gives {0x12,
                    // 0x03}.
                    byte[] Vals = new byte[nDo];
                    for (int j = 0; j < nDo; j++)
                    {
                        Vals[j] = (byte)((safe >> (8 * j)) & 0xFF);
                    }
                    rc = ModFun.modWriteCoils(io, ref p, adr, io.module.doCh, nDo, Vals);
                }

                return rc;

            }
        }

        #endregion

        #region GetDOSafeValue
        /// <summary>
        /// Reads the DO safe value into safeValue, and through Protocol.toBinary into one byte per
        /// channel in bitArr. It also sets io.module.doPattern.SafeValue and the DO_SAFE_VALUE
        /// description. The DCON path sends "~", the address and "4S", or builds the reply from the
        /// offline table. The Modbus path reads coils and then, before the first update finishes,
        /// hands the value to SetSafeValue.
        /// </summary>
        public static short GetDOSafeValue(CIO io, ref CmdDebug p, ref UInt32 safeValue, byte[] bitArr)
        {
            short rl = 0;    /* 回覆接收長度 */
            short nDo = 0;    /* Do 通道數 */
            short tlr = 0;    /* 指令回應時間 */
            short rc = 0;    /* 回覆代碼 */
            int idx = -1;
            string reply = string.Empty;
            string res = string.Empty;    // 接收字串
            string lastVal = string.Empty;
            string lastPtn = string.Empty;
            short ii = 0;

            // nDo is forced to at least 1, so fewer than 8 channels still parse and show one byte.
            nDo = toByte(io.module.doCh);
            if (io.module.doCh < 8)
                nDo = 1;
            // safeValue is cleared first because the Modbus paths build it by adding shifted
            // bytes.
            safeValue = 0x0;
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "DO_SAFE_VALUE";

            if (io.useProtocol < 1)
            {
                string cmdStr = string.Empty;    // DCON 指令字串
                reply = string.Empty;    // DCON 指令字串

                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    cmdStr = string.Format("~{0:X2}4S", io.netAddress);
                }
                else
                {
                    cmdStr = string.Format("~{0:X2}S{1}4S", io.netAddress, io.slotLocate);
                }
                p.cmd = cmdStr;

                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    idx = -1;
                    // The stored DO_SAFE_VALUE entry is read like the power-on one. The value is
                    // the hex text between its first two and last five characters, and an empty
                    // text or a negative idx gives 15.
                    lastPtn = io.GetCmd("DO_SAFE_VALUE", ref idx);
                    if (lastPtn == string.Empty || idx < 0)
                        rc = 15;
                    else
                    {
                        lastVal = Convert.ToChar(Convert.ToByte(lastPtn.Substring(lastPtn.Length - 3, 2), 16)).ToString();
                        lastPtn = lastPtn.Substring(2, lastPtn.Length - 5);

                        // These two IDs get a "0" put before the pattern to build the fake reply.
                        // All other modules get the pattern laid out as their live reply, then
                        // parsed the same way as a live reply.
                        if (io.module.ID == "tDA1P1R1" ||
                            io.module.ID == "LC221")
                            reply = string.Format("{0}{1:X2}0{2}00", "!", io.netAddress, lastPtn);
                        else
                        {
                            if (io.module.ID == "87211" ||
                                io.module.ID == "GPS721")
                                reply = string.Format("{0}{1:X2}{2:X1}", "!", io.netAddress, Convert.ToUInt32(lastPtn, 16));
                            else if (io.module.doCh <= 8)
                                reply = string.Format("{0}{1:X2}{2:X2}00", "!", io.netAddress, Convert.ToUInt32(lastPtn, 16));
                            else if (io.module.doCh > 8 && io.module.doCh <= 16)
                            {
                                // The reply of these IDs is swapped below, so the stored value
                                // goes in low byte first.
                                if (io.module.ID == "87057" ||
                                    io.module.ID == "87061" ||
                                    io.module.ID == "87037")
                                    reply = string.Format("{0}{1:X2}{2:X2}{3:X2}", "!", io.netAddress, Convert.ToUInt32(lastPtn, 16) & 0xFF, (Convert.ToUInt32(lastPtn, 16) >> 8) & 0xFF);
                                else
                                    reply = string.Format("{0}{1:X2}{2:X4}", "!", io.netAddress, Convert.ToUInt32(lastPtn, 16));
                            }
                            else
                                reply = string.Format("{0}{1:X2}{2:X8}", "!", io.netAddress, Convert.ToUInt32(lastPtn, 16));
                        }

                        rc = 0;
                    }
                }

                if (!io.isOffline)
                {
                    // Online, the module's own reply replaces the one built from the table.
                    rc = io.doDCONCmd(p, ref rl, cmdStr, ref reply, ref tlr);
                }
                if (rc == 0)
                {
                    p.responseTime = tlr;
                    p.rec = reply;
                    if (reply.StartsWith("!", StringComparison.Ordinal))
                    {
                        if (io.module.ID == "87211" ||
                            io.module.ID == "GPS721")
                        {
                            // The value starts at index 3, after "!" and the two address digits.
                            // 87211 and GPS721 send one hex digit.
                            safeValue = Convert.ToUInt32(reply.Substring(3, 1), 16);
                        }
                        else if (io.module.doCh > 8 && io.module.doCh <= 16)
                        {
                            // Four digits are read in order first. For the three IDs that value is
                            // then replaced according to the firmware and the reverse flag.
                            safeValue = Convert.ToUInt32(reply.Substring(3, 4), 16);
                            if (io.module.ID == "87057" ||
                            io.module.ID == "87061" ||
                            io.module.ID == "87037")
                            {
                                UInt32 firmVer = 0;    /* 韌體版本 */

                                if (io.isOffline)
                                {
                                    firmVer = 0;
                                }
                                else
                                {
                                    string sv = string.Empty;
                                    Protocol.GetFirmware(io, ref sv);
                                    string[] sAry = sv.Split('.');
                                    firmVer = 0;
                                    // A firmware text "A1.02" gives 0xA102, with the first part
                                    // in the high byte. A text with no dot is parsed as decimal,
                                    // and an empty one (a failed query) leaves 0. Text that is not
                                    // a valid number throws.
                                    if (sAry.Length == 2)
                                        firmVer = (Convert.ToUInt32(sAry[0], 16) << 8) + Convert.ToUInt32(sAry[1], 16);
                                    else if (sAry.Length == 1 && sv.Length > 0)
                                        firmVer = Convert.ToUInt32(sv);
                                }

                                // From 0xA200 up, bit 0x04 of the DI reverse flag, read with its
                                // own record so p is kept, selects the swapped order. A firmware
                                // of 0xA102 takes the swapped branch below.
                                if (firmVer >= 0xA200)
                                {
                                    CmdDebug p0 = new CmdDebug("GetDIReverseFlag");
                                    short rfs = 0;    /* DI 逆轉設定旗標 */

                                    GetDIReverseFlag(io, ref p0, ref rfs);

                                    if ((rfs & 0x04) == 0x04)
                                    {
                                        safeValue = Convert.ToUInt32(
                                            reply.Substring(5, 2) +
                                            reply.Substring(3, 2)
                                            , 16);
                                    }
                                    else
                                    {
                                        safeValue = Convert.ToUInt32(reply.Substring(3, 4), 16);
                                    }
                                }
                                else
                                {
                                    // Swapped order: "!013412" gives "12" + "34", which is 0x1234.
                                    // This also undoes the low-first layout built offline for
                                    // these IDs.
                                    safeValue = Convert.ToUInt32(
                                    reply.Substring(5, 2) +
                                    reply.Substring(3, 2)
                                    , 16);
                                }
                            }
                            else
                            {
                                safeValue = Convert.ToUInt32(reply.Substring(3, nDo * 2), 16);
                            }
                        }
                        else
                        {
                            // All remaining cases read nDo bytes as two digits each. For example,
                            // the offline LC221 reply for pattern "5" is "!010500", which gives
                            // "05", or 0x05.
                            safeValue = Convert.ToUInt32(reply.Substring(3, nDo * 2), 16);
                        }

                        // The description is the value with two hex digits per byte of nDo,
                        // followed by "h", so 0x05 with nDo 1 gives "05h". An nDo outside 1 to 4
                        // leaves res empty.
                        switch (nDo)
                        {
                            case 1:
                                res = safeValue.ToString("X2") + "h";
                                break;
                            case 2:
                                res = safeValue.ToString("X4") + "h";
                                break;
                            case 3:
                                res = safeValue.ToString("X6") + "h";
                                break;
                            case 4:
                                res = safeValue.ToString("X8") + "h";
                                break;
                        }

                        // The description, the cached SafeValue and the bytes in bitArr are set
                        // only after a reply starting with "!".
                        io.UpdateDescr(ref io, "DO_SAFE_VALUE", res);
                        io.module.doPattern.SafeValue = safeValue;
                        Protocol.toBinary(safeValue, io.module.doCh, bitArr);
                        return 0;
                    }
                    else
                    {
                        return 12;
                    }
                }
                else
                {
                    return rc;
                }
            }
            else
            {
                ushort adr = 0;    /* 起始位址 */
                ushort fct = 0;    /* 模組暫存器功能碼 */
                string cmdStr = string.Empty;    // DCON 指令字串
                if (!ModbusTable.GetModbus(io, p, ref fct, ref adr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // The fallback is Modbus function 01 (read coils) from 0x0080 for doCh coils,
                    // for example "01 01 00 80 00 08". The coil bytes start at resAry[3] and are
                    // assembled low byte first.
                    p.cmd = string.Format("{0:X2}", io.netAddress) + " 01 00 80 00 " + string.Format("{0:X2}", io.module.doCh);
                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] resAry = new byte[1024];
                    rc = io.doModbusCmd(p, (short)cmd.Length, cmd, ref rl, resAry, ref tlr);
                    if (rc == 0)
                    {
                        for (ii = 0; ii < nDo; ii++)
                            safeValue += (((UInt32)resAry[3 + ii]) << (ii * 8));
                        Protocol.toBinary(safeValue, io.module.doCh, bitArr);
                        p.responseTime = tlr;
                        p.rec = Protocol.ModbusByteToStr(resAry, rl);
                    }
                    else
                    {
                        p.responseTime = tlr;
                        p.rec = Protocol.ModbusByteToStr(resAry, rl);
                    }
                    // The switch after this branch runs on both paths, so its text is the one
                    // UpdateDescr is given last.
                    switch (nDo)
                    {
                        case 1:
                            lastVal = safeValue.ToString("X2") + "h";
                            break;
                        case 2:
                            lastVal = safeValue.ToString("X4") + "h";
                            break;
                        case 3:
                            lastVal = safeValue.ToString("X6") + "h";
                            break;
                        case 4:
                            lastVal = safeValue.ToString("X8") + "h";
                            break;
                    }
                    io.UpdateDescr(ref io, p.cmdName, lastVal);

                }
                else
                {
                    byte[] Vals = new byte[4];
                    rc = ModFun.modReadCoils(io, ref p, fct, adr, io.module.doCh, nDo, Vals);
                    if (rc == 0)
                    {
                        // ID 7045 takes Vals[1] as the high byte and Vals[0] as the low byte, so
                        // {0x12, 0x03} gives 0x0312.
                        if (io.module.ID == "7045")
                            safeValue = (((UInt32)Vals[1]) << 8) + Vals[0];
                        else
                        {
                            for (int j = 0; j < nDo; j++)
                            {
                                safeValue += (((UInt32)Vals[j]) << (j * 8));
                            }
                        }
                        Protocol.toBinary(safeValue, io.module.doCh, bitArr);
                        rc = 0;
                    }
                }
                // A one-byte value is shown with X1 here, so 0x5 gives "5h".
                switch (nDo)
                {
                    case 1:
                        lastVal = safeValue.ToString("X1") + "h";
                        break;
                    case 2:
                        lastVal = safeValue.ToString("X4") + "h";
                        break;
                    case 3:
                        lastVal = safeValue.ToString("X6") + "h";
                        break;
                    case 4:
                        lastVal = safeValue.ToString("X8") + "h";
                        break;
                }
                io.module.doPattern.SafeValue = safeValue;
                io.UpdateDescr(ref io, p.cmdName, lastVal);
                // Before the first update finishes, the value is handed to SetSafeValue with
                // needUpdateSetCmd set. On this Modbus path SetSafeValue returns 0 at once for
                // such a record, so nothing is sent to the module.
                if (!io.hasFinishFirstUpdate)
                {
                    CmdDebug p0 = new CmdDebug("SET");
                    p0.needUpdateSetCmd = true;
                    SetSafeValue(io, ref p0, safeValue);
                    p0.needUpdateSetCmd = false;
                }
                return rc;
            }
        }
        #endregion
    }
}
