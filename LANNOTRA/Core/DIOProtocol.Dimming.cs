// DIOProtocol: the dimming, toggle-off and minimum-voltage commands of the lighting modules (UI_AO); brought in from DIOProtocol.4.cs.
using System;

namespace LANNOTRA
{
    public static partial class DIOProtocol
    {
        /// <summary>
        /// Every method starts from NoError, so the paths that send nothing, such as a non-PTM
        /// module on DCON or a missing Modbus table entry, report success to the caller.
        /// </summary>
        private const short NoError = 0;
        /// <summary>
        /// The enum value is cast to short so it can share the return type with the Modbus call
        /// results. It is returned only for PTM modules under UNKNOWN or DCON.
        /// </summary>
        private const short BadNotSupported = (short)Var.ErrorCode.NotSupport;


        /// <summary>
        /// Switches DI dimming on or off through a single coil. Any nonzero dimCh turns it on.
        /// </summary>
        public static short Set_DI_Dimming(CIO io, ref CmdDebug p, short dimCh)
        {
            short ret = NoError;
            // The name must be set before the protocol switch, because p is handed to GetModbus
            // and the "not supported" log line prints p.cmdName.
            p.cmdName = "DI_DIMMING";
            p.cmdType = CmdDebug.CT_SET;

            // A useProtocol value that matches none of the cases leaves the switch untouched, so
            // the method returns NoError and writes nothing.
            switch (io.useProtocol)
            {
                case CIO.UNKNOWN:
                case CIO.DCON:
                    // With DCON, PTM modules are refused, and other modules return NoError without
                    // sending anything. The other dimming, toggle and voltage methods follow the
                    // same rule.
                    if (io.module.moduleType == CIO.PTM)
                    {
                        ret = BadNotSupported;
                    }
                    break;
                case CIO.MODBUSRTUCRC:
                case CIO.MODBUSRTU:
                case CIO.MODBUSASCII:
                    // GetModbus fills both index and reg, but the set path addresses the coil with
                    // reg alone. The get methods also pass index to the read.
                    ushort index = 0;
                    ushort reg = 0;
                    // A missing table entry is only logged, and the method still returns NoError.
                    if (!ModbusTable.GetModbus(io, ref p, ref index, ref reg))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        // For example, dimCh 0 writes false, while dimCh 1, 5 or -1 all write
                        // true.
                        if (dimCh == 0) //OFF
                        {
                            ret = ModFun.modWriteSingleCoil(io, ref p, reg, false);
                        }
                        else
                        {
                            ret = ModFun.modWriteSingleCoil(io, ref p, reg, true);
                        }
                    }                    
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Reads the dimming coil and shows it. Before the first full update, it also replays the
        /// value through Set_DI_Dimming so the stored set command matches the device.
        /// </summary>
        public static short Get_DI_Dimming(CIO io, ref CmdDebug p, ref short dimCh)
        {
            // ret stays NoError unless the PTM check or the coil read changes it.
            short ret = NoError;
            p.cmdName = "DI_DIMMING";
            p.cmdType = CmdDebug.CT_GET;
            string name = String.Empty;

            // The protocol dispatch is the same as in Set_DI_Dimming, so DCON and UNKNOWN never
            // touch dimCh.
            switch (io.useProtocol)
            {
                
                case CIO.UNKNOWN:
                case CIO.DCON:
                    if (io.module.moduleType == CIO.PTM)
                    {
                        ret = BadNotSupported;
                    }
                    break;
                case CIO.MODBUSRTUCRC:
                case CIO.MODBUSRTU:
                case CIO.MODBUSASCII:
                    ushort index = 0;
                    ushort reg = 0;
                    if (!ModbusTable.GetModbus(io, ref p, ref index, ref reg))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        // A one-byte buffer is enough because resplen is 1 and the count asks for
                        // a single coil.
                        byte [] responseBuf = new byte [1];
                        short resplen = 1;
                        // Both index and reg from the table are passed, and responseBuf receives
                        // the coil state.
                        ret = ModFun.modReadCoils(io, ref p, index, reg, resplen, 1, responseBuf);
                        if (ret == NoError)
                        {
                            // The coil byte is stored whole, not masked to bit 0.
                            dimCh = responseBuf[0];
                        }
                        // This runs even after a failed read, so the caller's incoming dimCh is
                        // shown and replayed.
                        name = dimCh.ToString();
                        // io is passed by ref together with the command name, so the shown
                        // description for DI_DIMMING becomes the decimal text, for example "1".
                        io.UpdateDescr(ref io, p.cmdName, name);

                        // pp is a fresh CmdDebug flagged to update the set command. Its result is
                        // dropped, so a failed replay does not change ret.
                        if (!io.hasFinishFirstUpdate)
                        {
                            // A separate pp is used so the caller's p keeps its GET name and type.
                            // Set_DI_Dimming overwrites pp.cmdName and pp.cmdType itself.
                            CmdDebug pp = new CmdDebug("SET");
                            pp.needUpdateSetCmd = true;
                            // The replayed value is the whole stored byte. Any nonzero byte writes
                            // the coil on, and 0 writes it off.
                            Set_DI_Dimming(io, ref pp, dimCh);
                            pp.needUpdateSetCmd = false;
                        }
                                              
                    }
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Selects DI (coil off, type 0) or PWM (coil on, any other type) for the dimming input.
        /// </summary>
        public static short Set_DI_Dimming_Type(CIO io, ref CmdDebug p, short type)
        {
            // The NoError default and the PTM refusal work as they do in Set_DI_Dimming.
            short ret = NoError;
            p.cmdName = "DI_DIMMING_TYPE";
            p.cmdType = CmdDebug.CT_SET;

            switch (io.useProtocol)
            {
                case CIO.UNKNOWN:
                case CIO.DCON:
                    if (io.module.moduleType == CIO.PTM)
                    {
                        ret = BadNotSupported;
                    }
                    break;
                case CIO.MODBUSRTUCRC:
                case CIO.MODBUSRTU:
                case CIO.MODBUSASCII:
                    ushort index = 0;
                    ushort reg = 0;
                    if (!ModbusTable.GetModbus(io, ref p, ref index, ref reg))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        // For example, type 0 writes false (DI), while type 1, 2 or -1 writes true
                        // (PWM).
                        if (type == 0) //DI
                        {
                            ret = ModFun.modWriteSingleCoil(io, ref p, reg, false);                       

                        }
                        else           //PWM
                        {
                            ret = ModFun.modWriteSingleCoil(io, ref p, reg, true);    
                        }
                        
                    }
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Works like Get_DI_Dimming, except that the description and replay happen only after a
        /// successful read.
        /// </summary>
        public static short Get_DI_Dimming_type(CIO io, ref CmdDebug p, ref short type)
        {
            short ret = NoError;
            p.cmdName = "DI_DIMMING_TYPE";
            p.cmdType = CmdDebug.CT_GET;
            string name = string.Empty;

            // The protocol dispatch mirrors Set_DI_Dimming_Type, so DCON and UNKNOWN return before
            // any read.
            switch (io.useProtocol)
            {
                case CIO.UNKNOWN:
                case CIO.DCON:
                    if (io.module.moduleType == CIO.PTM)
                    {
                        ret = BadNotSupported;
                    }
                    break;
                case CIO.MODBUSRTUCRC:
                case CIO.MODBUSRTU:
                case CIO.MODBUSASCII:
                    ushort index = 0;
                    ushort reg = 0;
                    if (!ModbusTable.GetModbus(io, ref p, ref index, ref reg))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        byte[] responseBuf = new byte[1];
                        short resplen = 1;
                        // The read uses the same single-coil parameters as Get_DI_Dimming.
                        ret = ModFun.modReadCoils(io, ref p, index, reg, resplen, 1, responseBuf);
                        if (ret == NoError)
                        {
                            // The whole response byte is stored, as in Get_DI_Dimming, and then
                            // shown as decimal text.
                            type = responseBuf[0];
                            name = type.ToString();
                            io.UpdateDescr(ref io, p.cmdName, name);
                            // Because the replay sits inside the success branch, a failed read
                            // leaves type, the description and the stored set command unchanged.
                            if (!io.hasFinishFirstUpdate)
                            {
                                CmdDebug pp = new CmdDebug("SET");
                                pp.needUpdateSetCmd = true;
                                // The replay sends the value just read, so a stored byte of 0
                                // replays as DI and any other byte replays as PWM.
                                Set_DI_Dimming_Type(io, ref pp, type);
                                pp.needUpdateSetCmd = false;
                            }
                        }              
                        
                    }
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Writes the dimming range for DI1 or DI2, on the falling edge (edge 0) or the rising
        /// edge. A dimCh other than 1 or 2 keeps the cmdName already in p.
        /// </summary>
        public static short Set_DI_Dimming_Range(CIO io, ref CmdDebug p, short dimCh, short edge, short range)
        {
            short ret = NoError;

            // For example, dimCh 2 with edge 1 selects "DI2_RISING_DIMMING_RANGE". Any nonzero
            // edge counts as rising, so edge 7 behaves like edge 1.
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
            // The type is set even when dimCh matched no name, so p then carries a SET type with
            // whatever name it held before.
            p.cmdType = CmdDebug.CT_SET;

            // The branches after this point match the other setters: PTM is refused on DCON, and
            // Modbus writes a holding register.
            switch (io.useProtocol)
            {
                case CIO.UNKNOWN:
                case CIO.DCON:
                    if (io.module.moduleType == CIO.PTM)
                    {
                        ret = BadNotSupported;
                    }
                    break;
                case CIO.MODBUSRTUCRC:
                case CIO.MODBUSRTU:
                case CIO.MODBUSASCII:
                    ushort index = 0;
                    ushort reg = 0;
                    // With a dimCh outside 1 and 2, this lookup and the log line work with the
                    // name p held on entry.
                    if (!ModbusTable.GetModbus(io, ref p, ref index, ref reg))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        // Only the low byte is sent, so 300 becomes 44.
                        ret = ModFun.modWriteInt(io, ref p, reg, (short)(range & 0xff));

                    }
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Reads the range with function 03. The register's 16 bits are cast to short, so 65535
        /// reads as -1, and the replay then sends 255.
        /// </summary>
        public static short Get_DI_Dimming_Range(CIO io, ref CmdDebug p, short dimCh, short edge, ref short range)
        {
            short ret = NoError;
            string name = string.Empty;

            // The name selection matches Set_DI_Dimming_Range, so a matching get and set pair uses
            // the same command name.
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
            // As in the setter, the type is set even when dimCh picked no name.
            p.cmdType = CmdDebug.CT_GET;

            switch (io.useProtocol)
            {
                case CIO.UNKNOWN:
                case CIO.DCON:
                    if (io.module.moduleType == CIO.PTM)
                    {
                        ret = BadNotSupported;
                    }
                    break;
                case CIO.MODBUSRTUCRC:
                case CIO.MODBUSRTU:
                case CIO.MODBUSASCII:
                    ushort index = 0;
                    ushort reg = 0;
                    if (!ModbusTable.GetModbus(io, ref p, ref index, ref reg))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        ushort data = 0;
                        // Function code 03 reads one holding register into data as an unsigned
                        // 16-bit value.
                        ret = ModFun.modReadInt(io, ref p, CIO.F03, reg, ref data);
                        // The cast keeps the bit pattern, so 40000 arrives as -25536 and 200 stays
                        // 200.
                        range = (short)data;
                        // The value is shown and replayed whether or not the read succeeded.
                        name = range.ToString();
                        io.UpdateDescr(ref io, p.cmdName, name);

                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug pp = new CmdDebug("SET");
                            pp.needUpdateSetCmd = true;
                            // The same dimCh and edge are passed on, so the replay selects the
                            // same edge-specific name as this read. Masking in the setter sends
                            // only the low byte, so -25536 replays as 64.
                            Set_DI_Dimming_Range(io, ref pp, dimCh, edge, range);
                            pp.needUpdateSetCmd = false;
                        }
                    }
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Writes the toggle off-time register as a signed 16-bit value.
        /// </summary>
        public static short Set_DI_Toggle_offtime_turnoff(CIO io, ref CmdDebug p, short offtime)
        {
            short ret = NoError;
            // This name is shared with Get_DI_Toggle_offtime_turnoff, which replays the value it
            // reads through this method.
            p.cmdName = "DI_TOGGLE_OFFTIME_TURNOFF";
            p.cmdType = CmdDebug.CT_SET;

            switch (io.useProtocol)
            {
                case CIO.UNKNOWN:
                case CIO.DCON:
                    if (io.module.moduleType == CIO.PTM)
                    {
                        ret = BadNotSupported;
                    }
                    break;
                case CIO.MODBUSRTUCRC:
                case CIO.MODBUSRTU:
                case CIO.MODBUSASCII:
                    ushort index = 0;
                    ushort reg = 0;
                    // A missing entry only logs the message, and the method still returns NoError.
                    if (!ModbusTable.GetModbus(io, ref p, ref index, ref reg))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        // Unlike the range setter, the full 16-bit value is passed without
                        // masking, so a negative offtime such as -1 goes out as is.
                        ret = ModFun.modWriteInt(io, ref p, reg, offtime);

                    }
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Reads the toggle off-time register with function 03, casts it to short, shows it, and
        /// before the first full update replays it through Set_DI_Toggle_offtime_turnoff. The PTM
        /// and missing-entry rules match the other methods here.
        /// </summary>
        public static short Get_DI_Toggle_offtime_turnoff(CIO io, ref CmdDebug p, ref short offtime)
        {
            short ret = NoError;
            p.cmdName = "DI_TOGGLE_OFFTIME_TURNOFF";
            string name = string.Empty;
            p.cmdType = CmdDebug.CT_GET;

            switch (io.useProtocol)
            {
                case CIO.UNKNOWN:
                case CIO.DCON:
                    if (io.module.moduleType == CIO.PTM)
                    {
                        ret = BadNotSupported;
                    }
                    break;
                case CIO.MODBUSRTUCRC:
                case CIO.MODBUSRTU:
                case CIO.MODBUSASCII:
                    ushort index = 0;
                    ushort reg = 0;
                    if (!ModbusTable.GetModbus(io, ref p, ref index, ref reg))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        ushort data = 0;
                        // On a failed read, data keeps its initial 0 unless modReadInt changed it,
                        // and that value is still cast and passed on below.
                        ret = ModFun.modReadInt(io, ref p, CIO.F03, reg, ref data);
                        // The cast keeps the bit pattern, so 65535 becomes -1 and 300 stays 300.
                        offtime = (short)data;
                        // The value is shown and replayed whether or not the read succeeded.
                        name = offtime.ToString();
                        io.UpdateDescr(ref io, p.cmdName, name);

                        if (!io.hasFinishFirstUpdate)
                        {
                            // The replay uses its own CmdDebug, so the caller's p keeps the GET
                            // type set above.
                            CmdDebug pp = new CmdDebug("SET");
                            pp.needUpdateSetCmd = true;
                            // The value replays unmasked, so the full 16 bits read here are
                            // written back.
                            Set_DI_Toggle_offtime_turnoff(io, ref pp, offtime);
                            pp.needUpdateSetCmd = false;
                        }
                    }
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Writes the dimming minimum-voltage register.
        /// </summary>
        public static short Set_Dimming_MiniVoltage(CIO io, ref CmdDebug p, short voltage)
        {
            short ret = NoError;
            // This name is shared with Get_Dimming_MiniVoltage, whose first-update replay calls
            // this method.
            p.cmdName = "MINI_VOLTAGE";
            p.cmdType = CmdDebug.CT_SET;

            switch (io.useProtocol)
            {
                case CIO.UNKNOWN:
                case CIO.DCON:
                    if (io.module.moduleType == CIO.PTM)
                    {
                        ret = BadNotSupported;
                    }
                    break;
                case CIO.MODBUSRTUCRC:
                case CIO.MODBUSRTU:
                case CIO.MODBUSASCII:
                    ushort index = 0;
                    ushort reg = 0;
                    if (!ModbusTable.GetModbus(io, ref p, ref index, ref reg))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        // The voltage is written as a full signed 16-bit value with no masking or
                        // scaling.
                        ret = ModFun.modWriteInt(io, ref p, reg, voltage);

                    }
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Reads the minimum-voltage register with function 03, casts it to short, shows it with a
        /// "V" suffix, and before the first full update replays the number through
        /// Set_Dimming_MiniVoltage.
        /// </summary>
        public static short Get_Dimming_MiniVoltage(CIO io, ref CmdDebug p, ref short voltage)
        {
            short ret = NoError;
            p.cmdName = "MINI_VOLTAGE";
            string name = string.Empty;
            p.cmdType = CmdDebug.CT_GET;

            switch (io.useProtocol)
            {
                case CIO.UNKNOWN:
                case CIO.DCON:
                    if (io.module.moduleType == CIO.PTM)
                    {
                        ret = BadNotSupported;
                    }
                    break;
                case CIO.MODBUSRTUCRC:
                case CIO.MODBUSRTU:
                case CIO.MODBUSASCII:
                    ushort index = 0;
                    ushort reg = 0;
                    if (!ModbusTable.GetModbus(io, ref p, ref index, ref reg))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        ushort data = 0;
                        // The read works as in Get_DI_Toggle_offtime_turnoff, using a single
                        // holding register and function 03.
                        ret = ModFun.modReadInt(io, ref p, CIO.F03, reg, ref data);
                        // A raw register value above 32767 becomes negative here, for example
                        // 65535 becomes -1, which is then shown as "-1V".
                        voltage = (short)data;
                        // The value is shown with a "V" suffix, so 12 becomes "12V", and it is
                        // replayed whether or not the read succeeded.
                        name = voltage.ToString() + "V";
                        io.UpdateDescr(ref io, p.cmdName, name);

                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug pp = new CmdDebug("SET");
                            pp.needUpdateSetCmd = true;
                            // The replay sends the short value, not the suffixed text, so the
                            // stored set command holds the plain number.
                            Set_Dimming_MiniVoltage(io, ref pp, voltage);
                            pp.needUpdateSetCmd = false;
                        }
                    }
                    break;
            }

            // ret reflects only the read result. The replay's outcome and the description update
            // never change it.
            return ret;
        }
    }
}
