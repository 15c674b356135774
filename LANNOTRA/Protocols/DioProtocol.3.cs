/*
 * Builds and sends digital I/O configuration commands over either DCON text commands or Modbus
 * frames. These cover the DI and DO reverse flags, the dimming settings, the 32-bit counter
 * enable, the PWM duty and a host-alive call. Most methods stamp the shared CmdDebug with a
 * command name and type, branch on io.useProtocol and, for Modbus, ask ModbusTool.GetModbusCmd for
 * a function and address. When that lookup fails, some methods fall back to frames built by hand
 * from the module ID. Results come back through ref parameters, the cached io.module.dioConfig
 * bytes and io.UpdateDescr descriptions. On DCON, the DI reverse and counter getters read those
 * cached bytes after GetDIOConfig refreshes them.
 */
using System;

namespace LANNOTRA
{
    /// <summary>
    /// DIO protocol static class.
    /// </summary>
    public static partial class DIOProtocol
    {
        /// <summary>
        /// Set DI/O Reverse Flag.
        /// </summary>
        /// <param name="io">CIO instance.</param>
        /// <param name="p">CmdDebug instance.</param>
        /// <param name="Flag">Reverse flag value.</param>
        /// <returns>The processing result returns an error code, and 0 is processed normally.</returns>
        public static short SetDIReverseFlag(CIO io, ref CmdDebug p, short Flag)
        {
            // errorCode stays 0 unless a send or lookup changes it. A non-DCON module under the
            // DCON or Auto setting therefore sends nothing and still reports success.
            short errorCode = 0;
            short getSize = 0;
            short status = 0;

            byte flag = 0;
            p.cmdName = "DI_REVERSE";

            // The previous reverse byte is kept in flag and the requested one is written first.
            // SetDIOConfig takes no flag argument, so it runs while io.module.dioConfig already
            // holds the new value. Any nonzero result at the end puts the saved byte back.
            flag = io.module.dioConfig[0];
            io.module.dioConfig[0] = (byte)Flag;
            
            switch (io.useProtocol)
            {
                case Var.IO_DCON: // DCON
                case Var.IO_AUTO: // Auto<DCON first>
                    if (io.module.moduleType == Var.IO_DCON)
                    {
                        // Both kinds of module go through the same SetDIOConfig call. dconMCU
                        // modules label it CMDTYPE_DISC and the others CMDTYPE_DIO.
                        if (io.module.dconMCU)
                            p.cmdType = Var.CMDTYPE_DISC;
                        else
                            p.cmdType = Var.CMDTYPE_DIO;
                        errorCode = SetDIOConfig(io, ref p);
                    }
                    break;
                case Var.IO_MB_TCP: // ModbusTCP
                case Var.IO_MB_RTU:                     
                case Var.IO_MB_ASCII:
                    p.cmdType = Var.CMDTYPE_DISC;

                    ushort adr = 0;
                    ushort addr = 0;
                    string len = string.Empty;
                    // The requested flag is also stored in io.rtuDO at index 264 before any frame
                    // is built. The restore at the end does not undo this store.
                    io.rtuDO[264] = (byte)Flag;

                    // When the lookup fails, the command is logged as not supported and a frame is
                    // built by hand from the module ID. When it succeeds, the first out value is
                    // compared with 70 (hex 46, the function byte of the custom frames) and the
                    // second is used as the coil address.
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref adr, ref addr) )
                    {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            
                            adr = 5;
                            
                        // Each frame is space-separated hex: address, function 05, a two-byte coil
                        // address, then FF 00 for on or 00 00 for off. For example, netAddress 1
                        // and Flag 1 give "01 05 01 15 FF 00". Any Flag other than 1 writes the
                        // off value. The IndexOf test matches any ID that contains that text.
                        if (io.module.ID == "7088" || io.module.ID.IndexOf("2026") >= 0)
                            {
                                adr = 5;
                                if (Flag == 1)
                                  p.cmd = string.Format("{0:X2} {1:X2} 01 15 FF 00", io.netAddress, adr);
                                else
                                  p.cmd = string.Format("{0:X2} {1:X2} 01 15 00 00", io.netAddress, adr);
                        }
                        else if (io.module.ID == "7024U" || io.module.ID == "7024UD" || io.module.ID == "LC103" || io.module.ID == "7026" || io.module.ID == "7002")
                        {
                                adr = 5;
                                if (Flag == 1)
                                  p.cmd = string.Format("{0:X2} {1:X2} 01 08 FF 00", io.netAddress, adr);
                                else
                                  p.cmd = string.Format("{0:X2} {1:X2} 01 08 00 00", io.netAddress, adr);
                        }
                        else
                        {
                            // All other modules get a custom frame with function 46. The next byte
                            // is chosen only by whether the module has analog input channels. Flag
                            // follows in plain decimal, so address 1 with Flag 1 gives "01 46 2A
                            // 1".
                            if (io.module.aiCh > 0)
                            {
                                p.cmd = string.Format("{0:X2} 46 2A {1}", io.netAddress, Flag);                         
                            }                       
                            else
                            {
                                p.cmd = string.Format("{0:X2} 46 29 {1}", io.netAddress, Flag);
                            }
                        }
                        
                            // ModbusStrToByte turns the hex text into bytes. The 1024-byte buffer
                            // receives the reply and getSize its length, which ModbusByteToStr
                            // uses to render p.rec.
                            byte[] aByte = Protocol.ModbusStrToByte(p.cmd);
                            byte[] receByte = new byte[1024];
                            p.cmdName = "DI_REVERSE";
                            errorCode = io.doModbusCmd(p, (short)aByte.Length, aByte, ref getSize, receByte, ref status);                            
                            // The frame is sent a second time only when the first send succeeds,
                            // and the second result is then replaced by 0. Success therefore
                            // depends on the first send alone. On failure, the status and raw
                            // reply are still copied into p for display.
                            if (errorCode == 0)
                            {
                                p.cmdName = "DI_REVERSE";
                                errorCode = io.doModbusCmd(p, (short)aByte.Length, aByte, ref getSize, receByte, ref status);
                                p.responseTime = status;
                                p.rec = Protocol.ModbusByteToStr(receByte, getSize);
                                errorCode = 0;
                            }
                            else // Fail
                            {
                                p.responseTime = status;
                                p.rec = Protocol.ModbusByteToStr(receByte, getSize);
                            }
                    }
                    else
                    {
                        // A mapped function of 70 means the custom frame is sent instead of a coil
                        // write. On this path the choice of byte also counts analog output
                        // channels, whereas the fallback path counts only analog inputs.
                        if (adr == 70) 
                        {
                            if (io.module.aiCh > 0 || io.module.aoCh > 0)
                            {
                                p.cmd = string.Format("{0:X2} 46 2A {1}", io.netAddress, Flag);
                                
                            }
                            else
                            {
                                p.cmd = string.Format("{0:X2} 46 29 {1}", io.netAddress, Flag);
                            }                                                        
                            
                            byte[] aByte = Protocol.ModbusStrToByte(p.cmd);
                            byte[] receByte = new byte[1024];
                            p.cmdName = "DI_REVERSE";
                            errorCode = io.doModbusCmd(p, (short)aByte.Length, aByte, ref getSize, receByte, ref status);
                            if (errorCode == 0)
                            {
                                p.cmdName = "DI_REVERSE";
                                errorCode = io.doModbusCmd(p, (short)aByte.Length, aByte, ref getSize, receByte, ref status);
                                p.responseTime = status;
                                p.rec = Protocol.ModbusByteToStr(receByte, getSize);
                                errorCode = 0;
                            }
                            else // Fail
                            {
                                p.responseTime = status;
                                p.rec = Protocol.ModbusByteToStr(receByte, getSize);
                            }                            
                        }
                        else
                        {
                            // The coil is written twice with the same value, and only the second
                            // result is kept in errorCode.
                            if (Flag == 1)
                            {
                                p.cmdName = "DI_REVERSE";
                                errorCode = ModFun.modWriteSingleCoil(io, ref p, addr, true);
                                
                                p.cmdName = "DI_REVERSE";
                                errorCode = ModFun.modWriteSingleCoil(io, ref p, addr, true);
                            }
                            else
                            {
                                p.cmdName = "DI_REVERSE";
                                errorCode = ModFun.modWriteSingleCoil(io, ref p, addr, false);
                                
                                p.cmdName = "DI_REVERSE";
                                errorCode = ModFun.modWriteSingleCoil(io, ref p, addr, false);
                            }
                        }
                        
                    }
                    break;
                // Protocols other than DCON, Auto and the three Modbus variants are rejected, so
                // the saved dioConfig[0] byte is restored below.
                default:
                    errorCode = Var.ERR_NOT_SUPPORT;
                    break;
            }
            if (errorCode != 0) io.module.dioConfig[0] = flag;
            return errorCode;           
        }

        /// <summary>
        /// Get DI/O Reverse Flag.
        /// </summary>
        /// <param name="io">CIO instance.</param>
        /// <param name="p">CmdDebug instance.</param>
        /// <param name="Flag">Reverse flag value pointer.</param>
        /// <returns>The processing result returns an error code, and 0 is processed normally.</returns>
        public static short GetDIOConfig(CIO io, ref CmdDebug p, ref short Flag)
        {
            // Only the DCON path (useProtocol below 1) does any work. For other protocols the
            // method returns 0 and leaves Flag unchanged.
            short errorCode = 0;
            short getSize = 0;
            short status = 0;
            int i = -1;
            string str = string.Empty;
            // DesStr maps the cached reverse byte to its description: index 0 is "None" and index
            // 1 the second entry.
            string[] DesStr = { "None", "Reversesd" };
            string strZip = string.Empty;
            string strTemp = string.Empty;

            p.cmdType = Var.CMDTYPE_DINAF;
            
            if (io.useProtocol < 1) // DCON
            {
                string sZip = string.Empty;
                string cmd = string.Empty;
                if (io.module.moduleType == Var.IO_DCON)
                {
                    // The query is "~" plus the two-digit hex address plus "D", for example "~01D"
                    // for address 1. For a module whose type is not DCON, cmd stays empty.
                    cmd = string.Format("~{0:X2}D", io.netAddress);
                }
                p.cmd = cmd;
                // With an offline command list, a reply is first rebuilt from the stored
                // DI_REVERSE entry, so sZip holds a reply even when the module is offline. A live
                // send below overwrites both sZip and errorCode.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    i = -1;
                    strZip = io.GetCmd("DI_REVERSE", ref i);                    
                    if (strZip == string.Empty || i < 0)
                        errorCode = Var.ERR_CMD_NOT_EXIST;
                    else
                    {
                        // In the stored entry, the two hex digits before the last character become
                        // the reply's leading character, and the two characters at offset 3 become
                        // the value. For example, "7ED0521F" gives '!' and "05", which rebuilds as
                        // "!0105" for address 1.
                        string Head = Convert.ToChar((Convert.ToByte(strZip.Substring(strZip.Length - 3, 2), 16))).ToString();
                        string Tail = strZip.Substring(3, 2);
                        sZip = string.Format("{0}{1:X2}{2}", Head, io.netAddress, Tail);
                        errorCode = Var.ERR_OK;
                    }
                }
                if (!io.isOffline)
                {
                    // doDCONCmd fills sZip with the reply and status with the response time. Its
                    // result replaces any error from the offline lookup.
                    errorCode = io.doDCONCmd(p, ref getSize, p.cmd, ref sZip, ref status);
                }
                if (errorCode == 0)
                {
                    p.responseTime = status;
                    p.rec = sZip;   
                    // A reply that starts with '!' is accepted, and anything else becomes a syntax
                    // error. The value is the two hex digits after "!" and the address, so "!0105"
                    // gives Flag 5. That value goes to toBinary with a width of 8 into dioConfig,
                    // which the DI reverse and counter getters then read at indexes 0 and 2.
                    if (sZip[0] == '!')
                    {            
                        Flag = Convert.ToInt16(sZip.Substring(3, 2), 16);
                        Protocol.toBinary((ushort)Flag, 8, io.module.dioConfig);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            i = -1;
                            strZip = io.GetCmd("DI_REVERSE", ref i);
                            strTemp = sZip.Substring(3);
                            // The offline entry is saved as "7ED", then the reply text after the
                            // address, then "21F". That is the form the rebuild above reads back.
                            // The description is chosen from DesStr by dioConfig[0].
                            strZip = ("7ED" + strTemp + "21F");
                            string so = io.UpdateCmd(ref i, "DI_REVERSE", strZip);
                            str = DesStr[(int)io.module.dioConfig[0]];
                            io.UpdateDescr(ref io, "DI_REVERSE", str);
                        }
                        errorCode = Var.ERR_OK;
                    }
                    else errorCode = Var.ERR_SYNTAX;
                }
            }

            return errorCode;

        }
        /// <summary>
        /// Set DIO_DIMMING command and check the result.
        /// </summary>
        /// <param name="io">CIO instance.</param>
        /// <param name="p">CmdDebug instance.</param>
        /// <param name="dimCh">Dimming value.</param>
        /// <returns>The processing result returns an error code, and 0 is processed normally.</returns>
        public static short Set_DI_Dimming(CIO io, ref CmdDebug p, short dimCh)
        {
            // A DCON module under DCON or Auto is rejected. A non-DCON module there, an unlisted
            // protocol or a failed GetModbusCmd lookup leaves errorCode at 0 and sends nothing.
            short errorCode = 0;
            p.cmdName = "DI_DIMMING";
            p.cmdType = Var.CMDTYPE_DISC;
            switch (io.useProtocol)
            {
                case Var.IO_DCON: // DCON
                case Var.IO_AUTO: // Auto<DCON first>
                    if (io.module.moduleType == Var.IO_DCON)
                    {
                        errorCode = Var.ERR_NOT_SUPPORT;
                    }
                    break;
                case Var.IO_MB_TCP: // ModbusTCP
                case Var.IO_MB_RTU:
                case Var.IO_MB_ASCII:
                    ushort RTU_Adr = 0;
                    ushort RTU_Len = 0;
                    string str = string.Empty;
                    
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref RTU_Adr, ref RTU_Len))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        // dimCh acts as a switch: 0 writes the coil off and any other value writes
                        // it on. The coil address is the second value returned by GetModbusCmd
                        // (RTU_Len).
                        if (dimCh == 0)
                            errorCode = ModFun.modWriteSingleCoil(io, ref p, RTU_Len, false);
                        else
                            errorCode = ModFun.modWriteSingleCoil(io, ref p, RTU_Len, true);
                    }                    
                    break;
            }
            return errorCode;
        }

        /// <summary>
        /// Get Dimming value and check the result.
        /// </summary>
        /// <param name="io">CIO instance.</param>
        /// <param name="p">CmdDebug instance .</param>
        /// <param name="dimCh">Dimming value pointer.</param>
        /// <returns>The processing result returns an error code, and 0 is processed normally.</returns>
        public static short Get_DI_Dimming(CIO io, ref CmdDebug p, ref short dimCh)
        {
            short errorCode = 0;
            p.cmdName = "DI_DIMMING";
            p.cmdType = Var.CMDTYPE_DINAF;
            string str = string.Empty;
            switch (io.useProtocol)
            {
                case Var.IO_DCON: // DCON
                case Var.IO_AUTO: // Auto<DCON first>
                    if (io.module.moduleType == Var.IO_DCON)
                    {
                        errorCode = Var.ERR_NOT_SUPPORT;
                    }
                    break;
                case Var.IO_MB_TCP: // ModbusTCP
                case Var.IO_MB_RTU:
                case Var.IO_MB_ASCII:
                    ushort RTU_Adr = 0;
                    ushort RTU_Len = 0;
                    string str2 = string.Empty;
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref RTU_Adr, ref RTU_Len))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        byte[] state = new byte[1];
                        short len = 1;
                        // The coil data is read into a one-byte buffer. dimCh changes only on
                        // success, but the description is written either way, so after a failed
                        // read it records the caller's incoming value.
                        errorCode = ModFun.modReadCoils(io, ref p, RTU_Adr, RTU_Len, len, 1, state);
                        if (errorCode == Var.ERR_OK)
                        {
                            dimCh = state[0];
                        }
                        str = dimCh.ToString();
                        io.UpdateDescr(ref io, p.cmdName, str);
                    }
                    break;
            }
            return errorCode;
        }

        /// <summary>
        /// Set DIO_DIMMING_TYPE command and check the result.
        /// </summary>
        /// <param name="io">CIO instance.</param>
        /// <param name="p">CmdDebug instance.</param>
        /// <param name="type">DI dimming type (0 - PWM Dimming/1 - DC Dimming).</param>
        /// <returns>The processing result returns an error code, and 0 is processed normally.</returns>
        public static short Set_DI_Dimming_Type(CIO io, ref CmdDebug p, short type)
        {
            short errorCode = 0;
            p.cmdName = "DI_DIMMING_TYPE";
            p.cmdType = Var.CMDTYPE_DISC;
            switch (io.useProtocol)
            {
                case Var.IO_DCON: // DCON
                case Var.IO_AUTO: // Auto<DCON first>
                    if (io.module.moduleType == Var.IO_DCON)
                    {
                        errorCode = Var.ERR_NOT_SUPPORT;
                    }
                    break;
                case Var.IO_MB_TCP: // ModbusTCP
                case Var.IO_MB_RTU:
                case Var.IO_MB_ASCII:
                    ushort RTU_Adr = 0;
                    ushort RTU_Len = 0;
                    string str = string.Empty;
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref RTU_Adr, ref RTU_Len))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        // Type 0 writes the coil off and any other type writes it on. Only 0 and 1
                        // therefore read back unchanged through Get_DI_Dimming_type.
                        if (type == 0)
                            errorCode = ModFun.modWriteSingleCoil(io, ref p, RTU_Len, false);
                        else
                            errorCode = ModFun.modWriteSingleCoil(io, ref p, RTU_Len, true);
                    }
                    break;
            }
            return errorCode;
        }


        /// <summary>
        /// Get DIO_DIMMING_TYPE command and check the result.
        /// </summary>
        /// <param name="io">CIO instance.</param>
        /// <param name="p">CmdDebug instance.</param>
        /// <param name="type">DI dimming type pointer.</param>
        /// <returns>The processing result returns an error code, and 0 is processed normally.</returns>
        public static short Get_DI_Dimming_type(CIO io, ref CmdDebug p, ref short type)
        {
            short errorCode = 0;
            p.cmdName = "DI_DIMMING_TYPE";
            p.cmdType = Var.CMDTYPE_DINAF;
            string str = string.Empty;
            switch (io.useProtocol)
            {
                case Var.IO_DCON: // DCON
                case Var.IO_AUTO: // Auto<DCON first>
                    if (io.module.moduleType == Var.IO_DCON)
                    {
                        errorCode = Var.ERR_NOT_SUPPORT;
                    }
                    break;
                case Var.IO_MB_TCP: // ModbusTCP
                case Var.IO_MB_RTU:
                case Var.IO_MB_ASCII:
                    ushort RTU_Adr = 0;
                    ushort RTU_Len = 0;
                    string str2 = string.Empty;
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref RTU_Adr, ref RTU_Len))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        byte[] state = new byte[1];
                        short len = 1;
                        // Unlike Get_DI_Dimming, both type and its description change only when
                        // the read succeeds.
                        errorCode = ModFun.modReadCoils(io, ref p, RTU_Adr, RTU_Len, len, 1, state);
                        if (errorCode == Var.ERR_OK)
                        {
                            type = state[0];
                            str = type.ToString();
                            io.UpdateDescr(ref io, p.cmdName, str);
                        }
                    }
                    break;
            }
            return errorCode;
        }


        /// <summary>
        /// Set DIO_DIMMING_DIMMINGRANGE command and check the result.
        /// </summary>
        /// <param name="io">CIO instance.</param>
        /// <param name="p">CmdDebug instance.</param>
        /// <param name="range">Dimming range</param>
        /// <returns>The processing result returns an error code, and 0 is processed normally.</returns>
        public static short Set_DI_Dimming_Range(CIO io, ref CmdDebug p, short dimCh, short edge, short range)
        {
            short errorCode = 0;
            // dimCh and edge pick one of four command names: edge 0 means falling and any other
            // edge rising. The name is set on p before GetModbusCmd receives it. For a dimCh other
            // than 1 or 2, p.cmdName keeps whatever the caller left in it.
            if (dimCh == 1)
            {
                if (edge == 0)
                {
                    p.cmdName = "DI1_FALLING_DIMMING_RANGE";
                }
                else
                {
                    p.cmdName = "DI1_RISING_DIMMING_RANGE";
                }
            }
            else if (dimCh == 2)
            {
                if (edge == 0)
                {
                    p.cmdName = "DI2_FALLING_DIMMING_RANGE";
                }
                else
                {
                    p.cmdName = "DI2_RISING_DIMMING_RANGE";
                }
            }
            p.cmdType = Var.CMDTYPE_DISC;
            switch (io.useProtocol)
            {
                case Var.IO_DCON: // DCON
                case Var.IO_AUTO: // Auto<DCON first>
                    if (io.module.moduleType == Var.IO_DCON)
                    {
                        errorCode = Var.ERR_NOT_SUPPORT;
                    }
                    break;
                case Var.IO_MB_TCP: // ModbusTCP
                case Var.IO_MB_RTU:
                case Var.IO_MB_ASCII:
                    ushort RTU_Adr = 0;
                    ushort RTU_Len = 0;
                    string str = string.Empty;
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref RTU_Adr, ref RTU_Len))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        // Only the low byte of range is written, so 300 & 0xff sends 44 and values
                        // above 255 wrap.
                        errorCode = ModFun.modWriteInt(io, ref p, RTU_Len, (short)(range & 0xff));
                    }
                    break;
            }
            return errorCode;
        }

        /// <summary>
        /// Get DIO_DIMMING_DIMMINGRANGE command and check the result.
        /// </summary>
        /// <param name="io">CIO instance.</param>
        /// <param name="p">CmdDebug instance.</param>
        /// <param name="range">Dimming range pointer.</param>
        /// <returns>The processing result returns an error code, and 0 is processed normally.</returns>
        public static short Get_DI_Dimming_Range(CIO io, ref CmdDebug p, short dimCh, short edge, ref short range)
        {
            short errorCode = 0;
            String str = string.Empty;
            // The same dimCh and edge selection as the setter picks the command name, so a
            // matching get and set address the same entry.
            if (dimCh == 1)
            {
                if (edge == 0)
                {
                    p.cmdName = "DI1_FALLING_DIMMING_RANGE";
                }
                else
                {
                    p.cmdName = "DI1_RISING_DIMMING_RANGE";
                }
            }
            else if (dimCh == 2)
            {
                if (edge == 0)
                {
                    p.cmdName = "DI2_FALLING_DIMMING_RANGE";
                }
                else
                {
                    p.cmdName = "DI2_RISING_DIMMING_RANGE";
                }
            }
            p.cmdType = Var.CMDTYPE_DINAF;
            switch (io.useProtocol)
            {
                case Var.IO_DCON: // DCON
                case Var.IO_AUTO: // Auto<DCON first>
                    if (io.module.moduleType == Var.IO_DCON)
                    {
                        errorCode = Var.ERR_NOT_SUPPORT;
                    }
                    break;
                case Var.IO_MB_TCP: // ModbusTCP
                case Var.IO_MB_RTU:
                case Var.IO_MB_ASCII:
                    ushort RTU_Adr = 0;
                    ushort RTU_Len = 0;
                    string str2 = string.Empty;
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref RTU_Adr, ref RTU_Len))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        ushort state = 0;
                        // range is assigned from state whether or not the read succeeded. state
                        // starts at 0, and the description is written from range in both cases.
                        errorCode = ModFun.modReadInt(io, ref p, 3, RTU_Len, ref state);
                        range = (short)state;
                        str = range.ToString();
                        io.UpdateDescr(ref io, p.cmdName, str);
                    }
                    break;
            }
            return errorCode;
        }


        /// <summary>
        /// Set DIO_DIMMING_OFFTIME_TURNOFF command and check the result.
        /// </summary>
        /// <param name="io">CIO instance.</param>
        /// <param name="p">CmdDebug instance.</param>        
        /// <returns>The processing result returns an error code, and 0 is processed normally.</returns>
        public static short Set_DI_Toggle_offtime_turnoff(CIO io, ref CmdDebug p, short offtime)
        {
            short errorCode = 0;
            p.cmdName = "DI_TOGGLE_OFFTIME_TURNOFF";
            p.cmdType = Var.CMDTYPE_DISC;
            switch (io.useProtocol)
            {
                case Var.IO_DCON: // DCON
                case Var.IO_AUTO: // Auto<DCON first>
                    if (io.module.moduleType == Var.IO_DCON)
                    {
                        errorCode = Var.ERR_NOT_SUPPORT;
                    }
                    break;
                case Var.IO_MB_TCP: // ModbusTCP
                case Var.IO_MB_RTU:
                case Var.IO_MB_ASCII:
                    ushort RTU_Adr = 0;
                    ushort RTU_Len = 0;
                    string str = string.Empty;
                    
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref RTU_Adr, ref RTU_Len))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        // offtime is written unchanged as one integer value, with no range check.
                        errorCode = ModFun.modWriteInt(io, ref p, RTU_Len, offtime);
                    }
                    break;
            }
            return errorCode;
        }
        /// <summary>
        /// Get DIO_DIMMING_OFFTIME_TURNOFF command and check the result.
        /// </summary>
        /// <param name="io">CIO instance.</param>
        /// <param name="p">CmdDebug instance.</param>
        /// <param name="offtime">Dimming offtime turnoff pointer.</param>
        /// <returns>The processing result returns an error code, and 0 is processed normally.</returns>
        public static short Get_DI_Toggle_offtime_turnoff(CIO io, ref CmdDebug p, ref short offtime)
        {
            short errorCode = 0;
            p.cmdName = "DI_TOGGLE_OFFTIME_TURNOFF";
            String str = string.Empty;
            p.cmdType = Var.CMDTYPE_DINAF;
            switch (io.useProtocol)
            {
                case Var.IO_DCON: // DCON
                case Var.IO_AUTO: // Auto<DCON first>
                    if (io.module.moduleType == Var.IO_DCON)
                    {
                        errorCode = Var.ERR_NOT_SUPPORT;
                    }
                    break;
                case Var.IO_MB_TCP: // ModbusTCP
                case Var.IO_MB_RTU:
                case Var.IO_MB_ASCII:
                    ushort RTU_Adr = 0;
                    ushort RTU_Len = 0;
                    string str2 = string.Empty;
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref RTU_Adr, ref RTU_Len))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        ushort state = 0;
                        // As with the range getter, offtime and its description are taken from
                        // state even when the read fails.
                        errorCode = ModFun.modReadInt(io, ref p, 3, RTU_Len, ref state);
                        offtime = (short)state;
                        str = offtime.ToString() ;
                        io.UpdateDescr(ref io, p.cmdName, str);
                    }
                    break;
            }
            return errorCode;
        }

        /// <summary>
        /// Set DIO_SYSTEM_MINIVOLTAGE command and check the result.
        /// </summary>
        /// <param name="io">CIO instance.</param>
        /// <param name="p">CmdDebug instance.</param>        
        /// <returns>The processing result returns an error code, and 0 is processed normally.</returns>
        public static short Set_Dimming_MiniVoltage(CIO io, ref CmdDebug p, short voltage)
        {
            short errorCode = 0;
            p.cmdName = "MINI_VOLTAGE";
            p.cmdType = Var.CMDTYPE_DISC;
            switch (io.useProtocol)
            {
                case Var.IO_DCON: // DCON
                case Var.IO_AUTO: // Auto<DCON first>
                    if (io.module.moduleType == Var.IO_DCON)
                    {
                        errorCode = Var.ERR_NOT_SUPPORT;
                    }
                    break;
                case Var.IO_MB_TCP: // ModbusTCP
                case Var.IO_MB_RTU:
                case Var.IO_MB_ASCII:
                    ushort RTU_Adr = 0;
                    ushort RTU_Len = 0;
                    string str = string.Empty;
                    
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref RTU_Adr, ref RTU_Len))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        // voltage is written unchanged, with no range check.
                        errorCode = ModFun.modWriteInt(io, ref p, RTU_Len, voltage);
                    }
                    break;
            }
            return errorCode;
        }

        /// <summary>
        /// Get DIO_DIMMING_MINIVOLTAGE command and check the result.
        /// </summary>
        /// <param name="io">CIO instance.</param>
        /// <param name="p">CmdDebug instance.</param>        
        /// <returns>The processing result returns an error code, and 0 is processed normally.</returns>
        public static short Get_Dimming_MiniVoltage(CIO io, ref CmdDebug p, ref short voltage)
        {
            short errorCode = 0;
            p.cmdName = "MINI_VOLTAGE";
            String str = string.Empty;
            p.cmdType = Var.CMDTYPE_DINAF;
            switch (io.useProtocol)
            {
                case Var.IO_DCON: // DCON
                case Var.IO_AUTO: // Auto<DCON first>
                    if (io.module.moduleType == Var.IO_DCON)
                    {
                        errorCode = Var.ERR_NOT_SUPPORT;
                    }
                    break;
                case Var.IO_MB_TCP: // ModbusTCP
                case Var.IO_MB_RTU:
                case Var.IO_MB_ASCII:
                    ushort RTU_Adr = 0;
                    ushort RTU_Len = 0;
                    string str2 = string.Empty;
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref RTU_Adr, ref RTU_Len))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        ushort state = 0;
                        errorCode = ModFun.modReadInt(io, ref p, 3, RTU_Len, ref state);
                        voltage = (short)state;
                        // The description appends "V", so 24 becomes "24V". It is written even
                        // after a failed read.
                        str = voltage.ToString() +"V";
                        io.UpdateDescr(ref io, p.cmdName, str);
                    }
                    break;
            }
            return errorCode;
        }

        /// <summary>
        /// Get DIO_GET_REVERSE command and check the result.
        /// </summary>
        /// <param name="io">CIO instance.</param>
        /// <param name="p">CmdDebug instance.</param>
        /// <param name="DIFlag">Reverse flag value pointer.</param>
        /// <returns>The processing result returns an error code, and 0 is processed normally.</returns>
        public static short GetDIReverseFlag(CIO io, ref CmdDebug p, ref short DIFlag)
        {
            short errorCode = 0;
            short getSize = 0;
            short status = 0;
            short RTU_Adr = 0;
            string str = string.Empty;

            string[] DesStr = { "None", "Reversesd" };
            p.cmdType = Var.CMDTYPE_DINAF;
            p.cmdName = "DI_REVERSE";

            // On DCON the flag is read from dioConfig[0] as refreshed by GetDIOConfig, and RTU_Adr
            // only fills GetDIOConfig's ref slot. DIFlag is copied even when that query fails, so
            // it then holds the cached byte.
            if (io.useProtocol < 1) // DCON
            {
                errorCode = GetDIOConfig(io, ref p, ref RTU_Adr);
                DIFlag = io.module.dioConfig[0];
            }
            else //modbus RTU / TCP / ASCII
            {
                ushort adr = 0;
                ushort addr = 0;
                string len = string.Empty;

                // As in the setter, a failed lookup leads to frames built from the module ID. A
                // successful lookup yields the function (compared with 70) and the coil address.
                if (!ModbusTool.GetModbusCmd(io, ref p, -1,1, ref adr, ref addr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    adr = 1;
                    // The read frames use the same coils as SetDIReverseFlag, with function 1 and
                    // a count of 1. Only bit 0 of the reply's first data byte at index 3 is kept,
                    // so the value stays inside DesStr.
                    if (io.module.ID == "7088" || io.module.ID.IndexOf("2026") >= 0)
                        {
                            adr = 1;
                            p.cmd = string.Format("{0:X2} {1:X2} 01 15 00 01", io.netAddress, adr);
                    }
                    else if (io.module.ID == "7024U" || io.module.ID == "7024UD" || io.module.ID == "LC103" || io.module.ID == "7026" || io.module.ID == "7002")
                        {
                            adr = 1;
                            p.cmd = string.Format("{0:X2} {1:X2} 01 08 00 01", io.netAddress, adr);
                    }
                    else
                    {
                        // This query frame carries no value byte. Its second byte is chosen by
                        // whether the module has any analog input or output channels.
                        if (io.module.aiCh > 0 || io.module.aoCh > 0)
                        {
                            p.cmd = string.Format("{0:X2} 46 29", io.netAddress);           
                        }                     
                        else
                        {
                            p.cmd = string.Format("{0:X2} 46 2A", io.netAddress);
                        }                         
                    }                                       
                        byte[] aByte = Protocol.ModbusStrToByte(p.cmd);
                        byte[] receByte = new byte[1024];
                        // The status and the rendered reply are recorded in p on both success and
                        // failure. DIFlag changes only on success.
                        errorCode = io.doModbusCmd(p, (short)aByte.Length, aByte, ref getSize, receByte, ref status);
                        if (errorCode == 0)
                        {
                                DIFlag = (short)(receByte[3] & 0x01);
                                p.responseTime = status;
                                p.rec = Protocol.ModbusByteToStr(receByte, getSize);
                                errorCode = 0;
                        }
                        else // Fail
                        {
                                p.responseTime = status;
                                p.rec = Protocol.ModbusByteToStr(receByte, getSize);
                        }
                }
                else
                {
                     // A mapped function of 70 uses the same two custom query frames as the
                     // fallback. Any other mapping reads one coil at addr.
                     if (adr == 70)
                         {
                             if (io.module.aiCh > 0 || io.module.aoCh > 0)
                             {
                                 p.cmd = string.Format("{0:X2} 46 29", io.netAddress);
                             }
                             else
                             {
                                 p.cmd = string.Format("{0:X2} 46 2A", io.netAddress);
                             }
                             byte[] aByte = Protocol.ModbusStrToByte(p.cmd);
                             byte[] receByte = new byte[1024];
                             errorCode = io.doModbusCmd(p, (short)aByte.Length, aByte, ref getSize, receByte, ref status);
                             if (errorCode == 0)
                             {
                                 DIFlag = (short)(receByte[3] & 0x01);
                                 p.responseTime = status;
                                 p.rec = Protocol.ModbusByteToStr(receByte, getSize);
                                 errorCode = 0;
                             }
                             else // Fail
                             {
                                 p.responseTime = status;
                                 p.rec = Protocol.ModbusByteToStr(receByte, getSize);
                             } 
                         }
                     else
                     {
                         byte[] state = new byte[1];
                         short len1 = 1;
                         errorCode = ModFun.modReadCoils(io, ref p, adr, addr, len1, 1, state);
                         if (errorCode == Var.ERR_OK)
                         {
                             DIFlag = state[0];
                         }
                     }
                }
                // The description is written for every Modbus outcome and indexed by DIFlag, so on
                // failure it reflects the caller's incoming value. dioConfig[0] is updated only
                // after a successful read.
                str = DesStr[(int)DIFlag];
                io.UpdateDescr(ref io, p.cmdName, str);
                if (errorCode == Var.ERR_OK) io.module.dioConfig[0] = (byte)DIFlag;
            }
            return errorCode;
        }

        /// <summary>
        /// Set DO Reverse Flag.
        /// </summary>
        /// <param name="io">CIO instance.</param>
        /// <param name="p">CmdDebug instance.</param>
        /// <param name="Flag">Reverse flag value.</param>
        /// <returns>The processing result returns an error code, and 0 is processed normally.</returns>
        public static short SetDOReverseFlag(CIO io, ref CmdDebug p, short Flag)
        {
            short errorCode = 0;
            short getSize = 0;
            short status = 0;            
            // Unlike the DI setter, this method neither saves nor changes io.module.dioConfig.
            byte flag = 0;
            p.cmdName = "DO_REVERSE";

            switch (io.useProtocol)
            {
                case Var.IO_DCON: // DCON
                case Var.IO_AUTO: // Auto<DCON first>
                    // A DCON module returns at once. A non-DCON module under DCON or Auto falls
                    // through with 0 and sends nothing.
                    if (io.module.moduleType == Var.IO_DCON)
                        return Var.ERR_NOT_SUPPORT;
                    break;

                case Var.IO_MB_TCP: // ModbusTCP
                case Var.IO_MB_RTU:
                case Var.IO_MB_ASCII:

                    p.cmdType = Var.CMDTYPE_DISC;
                    ushort adr = 0;
                    ushort addr = 0;
                    string len = string.Empty;

                    // A failed lookup is neither logged nor reported, so errorCode stays 0.
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref adr, ref addr))
                    {
                    }
                    else
                    {
                        // Flag 1 writes the coil on and any other value writes it off.
                        if (Flag == 1)
                            errorCode = ModFun.modWriteSingleCoil(io, ref p, addr, true);
                        else
                            errorCode = ModFun.modWriteSingleCoil(io, ref p, addr, false);
                    }
                    break;

                default:
                    errorCode = Var.ERR_NOT_SUPPORT;
                    break;
            }
            return errorCode; 
        }

        /// <summary>
        /// Get DO Reverse Flag.
        /// </summary>
        /// <param name="io">CIO instance.</param>
        /// <param name="p">CmdDebug instance.</param>
        /// <param name="DOFlag">Reverse flag value pointer.</param>
        /// <returns>The processing result returns an error code, and 0 is processed normally.</returns>
        public static short GetDOReverseFlag(CIO io, ref CmdDebug p, ref short DOFlag)
        {            
            short errorCode = 0;
            short getSize = 0;
            short status = 0;
            short RTU_Adr = 0;
            p.cmdType = Var.CMDTYPE_DINAF;

             string str = string.Empty;
            string[] DesStr = { "None", "Reversesd" };
            p.cmdName = "DO_REVERSE";

            // Every protocol value below 1 is rejected before anything is sent.
            if (io.useProtocol < 1) //DCON
            {
                return Var.ERR_NOT_SUPPORT;
            }
            else //modbus RTU / TCP / ASCII
            {
                    ushort adr = 0;
                    ushort addr = 0;
                    string len = string.Empty;

                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref adr, ref addr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");                        
                    }
                    else
                    {
                        byte[] state = new byte[1];
                        short len1 = 1;
                        errorCode = ModFun.modReadCoils(io, ref p, adr, addr, len1, 1, state);
                        if (errorCode == Var.ERR_OK)
                        {
                            DOFlag = state[0];
                        }
                    }

                // DesStr is indexed by DOFlag even when the lookup or read failed, so the
                // description then reflects the caller's incoming value.
                str = DesStr[(int)DOFlag];
                io.UpdateDescr(ref io, p.cmdName, str);

                return errorCode;
            }
        }

        /// <summary>
        /// Enable/Disable DI 32 bit counter.
        /// </summary>
        /// <param name="io">CIO instance.</param>
        /// <param name="p">CmdDebug instance.</param>
        /// <param name="enVal">Enable/Disable 32 bit counter value.</param>
        /// <returns>The processing result returns an error code, and 0 is processed normally.</returns>
        public static short EnableDI32BitCnt(CIO io, ref CmdDebug p, short enVal)
        {
            short errorCode = 0;

            byte flag = 0;
            p.cmdName = "32BIT_DICNT";

            // Index 2 of dioConfig holds the counter enable. As with the reverse flag, the new
            // value is stored before sending and the saved byte is restored on any nonzero result.
            flag = io.module.dioConfig[2];
            io.module.dioConfig[2] = (byte)enVal;

            switch (io.useProtocol)
            {
                case Var.IO_DCON: // DCON
                case Var.IO_AUTO: // Auto<DCON first>
                    if (io.module.moduleType == Var.IO_DCON)
                    {
                        // On DCON, the enable reaches the module through SetDIOConfig, which runs
                        // while dioConfig[2] already holds enVal.
                        p.cmdType = Var.CMDTYPE_DIO;
                        errorCode = SetDIOConfig(io, ref p);
                    }
                    break;
                case Var.IO_MB_TCP: // ModbusTCP
                case Var.IO_MB_RTU:
                case Var.IO_MB_ASCII:
                    p.cmdType = Var.CMDTYPE_DISC;

                    ushort adr = 0;
                    ushort addr = 0;
                    string len = string.Empty;

                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref adr, ref addr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        // enVal 1 writes the coil on. Other values with bit 2 clear (0, 2, 3)
                        // write it off. Values with bit 2 set (4, 5, 6 and so on) send nothing and
                        // return 4, which also restores dioConfig[2].
                        if (enVal == 1)
                         errorCode = ModFun.modWriteSingleCoil(io, ref p, addr, true);
                        else if ((short)(enVal & 4) == 0)
                         errorCode = ModFun.modWriteSingleCoil(io, ref p, addr, false);
                        else
                         errorCode = 4;
                    }
                    break;
                default:
                    errorCode = Var.ERR_NOT_SUPPORT;
                    break;
            }
            if (errorCode != 0) io.module.dioConfig[2] = flag;
            return errorCode;
        }

        /// <summary>
        /// Get the enable/disable value of DI 32 bit module.
        /// </summary>
        /// <param name="io">CIO instance.</param>
        /// <param name="p">CmdDebug instance.</param>
        /// <param name="enVal">Enable/Disable 32 bit counter value pointer.</param>
        /// <returns>The processing result returns an error code, and 0 is processed normally.</returns>
        public static short Get32BitEnVal(CIO io, ref CmdDebug p, ref short enVal)
        {
            short errorCode = 0;
            short getSize = 0;
            short status = 0;
            p.cmdType = Var.CMDTYPE_DINAF;
            string str = string.Empty;
            p.cmdName = "32BIT_DICNT";
            if (io.useProtocol < 1) // DCON
            {
                // getSize only fills GetDIOConfig's flag output. The enable is read from
                // dioConfig[2] on success and set to 0 on failure.
                errorCode = GetDIOConfig(io, ref p, ref getSize);
                if (errorCode == 0)
                    enVal = io.module.dioConfig[2];
                else
                    enVal = 0;
            }
            else //modbus RTU / TCP / ASCII
            {
                ushort adr = 0;
                ushort addr = 0;
                string len = string.Empty;

                if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref adr, ref addr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }
                else
                {
                    byte[] state = new byte[1];
                    short len1 = 1;
                    // A successful read updates both enVal and the cached dioConfig[2], so the
                    // DCON and Modbus paths leave the cache in the same place.
                    errorCode = ModFun.modReadCoils(io, ref p, adr, addr, len1, 1, state);
                    if (errorCode == Var.ERR_OK)
                    {
                        enVal = state[0];
                        io.module.dioConfig [2] = (byte)enVal;
                    }
                    // The description is taken from Var.checksumStr indexed by enVal, and it is
                    // written even after a failed read.
                    str = Var.checksumStr[(int)enVal];
                    io.UpdateDescr(ref io, p.cmdName, str);
                }
            }
            return errorCode;
        }

        /// <summary>
        /// Send command of HostOK for DIO.
        /// </summary>
        /// <param name="io">CIO instance.</param>
        /// <param name="p">CmdDebug instance.</param>
        /// <returns>The processing result returns an error code, and 0 is processed normally.</returns>
        public static short HostOK(CIO io, ref CmdDebug p)
        {
            short errorCode = 0;
            short getSize = 0;
            short status = 0;

            // cmdType is set to 255 rather than to one of the Var.CMDTYPE constants used by the
            // other methods.
            p.cmdType = 255;
            p.cmdName = "HOST_OK";
            if (io.useProtocol < 1) //DCON
            {
                string sZip = string.Empty;
                string temp = string.Empty;
                // DCON sends the fixed text "~**" and discards the reply in temp. io.delayTime is
                // set to 20 first and stays at 20 on io after the call.
                sZip = "~**";
                p.cmd = sZip;
                io.delayTime = 20;
                errorCode = io.doDCONCmd(p, ref getSize, sZip, ref temp, ref status);
            }
            else
            {
                // Modbus protocols query the module name instead, and the result is written into
                // p.rec.
                errorCode = Protocol.GetModuleName(io, ref p.rec);
            }
            return errorCode;
        }



        /// <summary>
        /// Calculate the length of bit.
        /// </summary>
        /// <param name="bitCnt">Number of bits to be calculated.</param> 
        /// <returns>Calculation result.</returns>
        public static short toByte(short bitCnt)
        {
            // Returns the number of bytes needed to hold bitCnt bits, rounding up. Values 1 to 6
            // return 1 directly, 7 gives 1, 9 gives 2, 16 gives 2 and 0 gives 0.
            if (bitCnt < 7 && bitCnt > 0) return 1;
            else
            {
                if (bitCnt % 8 != 0)
                {
                    return (short)((bitCnt / 8) + 1);
                }
                else
                {
                    return (short)(bitCnt / 8);
                }
            }
        }

        /// <summary>
        /// Set PWM Duty value.
        /// </summary>
        /// <param name="io">CIO instance.</param>
        /// <param name="p">CmdDebug instance.</param>
        /// <param name="chIndex">Channel index.</param>
        /// <param name="duty">Duty setting value.</param>
        /// <returns>The processing result returns an error code, and 0 is processed normally.</returns>
        public static short SetPWMDuty(CIO io, ref CmdDebug p, short chIndex, float duty)
        {
            short errorCode = 0;
            short getSize = 0;
            short status = 0;
            p.cmdType = Var.CMDTYPE_DISC;
            // The command name is the channel prefix from Var.CHStr followed by "PWM_DUTY", and
            // the Modbus lookup below is made for chIndex.
            p.cmdName = Var.CHStr(chIndex) + "PWM_DUTY";

            switch (io.useProtocol)
            {
                case Var.IO_DCON: // DCON
                case Var.IO_AUTO: // Auto<DCON first>
                    {
                        string cmd = string.Empty;
                        string sZip = string.Empty;

                        if (io.module.moduleType == Var.IO_DCON)
                        {
                            // The DCON text is "$", the hex address, "C", the channel, "D", then
                            // the duty from Float2Str. Modules with more than 16 PWM channels use
                            // two hex digits for the channel and the others use one. A non-DCON
                            // module under DCON or Auto also inserts "S" and its slot.
                            if (io.module.pwmCh > 16)
                                cmd = string.Format("${0:X2}C{1:X2}D{2}", io.netAddress, chIndex, Utility.Float2Str(duty, 2, 1));
                            else
                                cmd = string.Format("${0:X2}C{1:X1}D{2}", io.netAddress, chIndex, Utility.Float2Str(duty, 2, 1));
                        }
                        else
                        {
                            cmd = string.Format("${0:X2}S{1:X1}C{2:X1}D{3}", io.netAddress, io.slotLocate, chIndex, Utility.Float2Str(duty, 2, 1));
                        }
                        p.cmd = cmd;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int i = -1;
                            string strTemp = string.Empty;
                            // strTemp drops the leading "$" and the two address digits. The list
                            // entry is keyed by "CH", the decimal channel and "_PWM_DUTY", and the
                            // first argument is the hex code of the command's first character.
                            strTemp = cmd.Substring(3);
                            string tempName = string.Empty;
                            tempName = string.Format("CH{0}_PWM_DUTY", chIndex);// the format of Name is "CH" + DeviceChannel + "_" + "PWM_DUTY".
                            io.SetCmd(ref i, string.Format("{0:X2}", Convert.ToByte(cmd[0])), tempName, (strTemp), ref sZip);

                            // A negative index from SetCmd means no matching entry. A live send
                            // below replaces this result.
                            if (i < 0)
                                errorCode = Var.ERR_CMD_NOT_EXIST;
                            else
                                errorCode = Var.ERR_OK;
                        }
                        if (!io.isOffline)
                        {
                            errorCode = io.doDCONCmd(p, ref getSize, p.cmd, ref sZip, ref status);
                        }
                        if (errorCode == 0)
                        {
                            p.responseTime = status;
                            p.rec = sZip;
                            // A reply that starts with '!' counts as success, and anything else
                            // becomes a syntax error.
                            if (sZip[0] == '!')
                            {
                            }
                            else
                            {
                                errorCode = Var.ERR_SYNTAX;
                            }
                        }
                        break;
                    }

                case Var.IO_MB_TCP: // ModbusTCP
                case Var.IO_MB_RTU:
                case Var.IO_MB_ASCII:
                    ushort adr = 0;
                    ushort addr = 0;
                    string len = string.Empty;

                    if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref adr, ref addr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        
                        adr = 6;
                        // The fallback frame uses function 06 with register 02 followed by 12 +
                        // chIndex in hex. The duty is sent in tenths as a high byte then a low
                        // byte. Duty 30.0 on channel 0 at address 1 gives "01 06 02 0C 01 2C",
                        // because 300/256 is 1 and 300%256 is 44.
                        p.cmd = string.Format("{0:X2} {1:X2} 02 {2:X2} {3:X2} {4:X2}", io.netAddress, adr, 12 + chIndex, (int)((duty * 10) / 256), ((int)(duty * 10) % 256));
                        
                        byte[] aByte = Protocol.ModbusStrToByte(p.cmd);
                        byte[] receByte = new byte[1024];
                        errorCode = io.doModbusCmd(p, (short)aByte.Length, aByte, ref getSize, receByte, ref status);
                        if (errorCode == 0)
                        {
                            p.responseTime = status;
                            p.rec = Protocol.ModbusByteToStr(receByte, getSize);
                            errorCode = 0;
                        }
                        else // Fail
                        {
                            p.responseTime = status;
                            p.rec = Protocol.ModbusByteToStr(receByte, getSize);
                        }
                    }
                    else
                    {
                        // The mapped path writes the same tenths value truncated to short, so
                        // 12.34 becomes 123.
                        errorCode = ModFun.modWriteInt(io, ref p, addr, (short)(duty * 10));
                    }
                    break;
                default: //not support for the protocol
                    errorCode = Var.ERR_NOT_SUPPORT;
                    break;
            }
            return errorCode;
        }
    }
}
