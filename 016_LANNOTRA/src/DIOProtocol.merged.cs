// DIOProtocol: the members that only DIOProtocol.3.cs, DIOProtocol.7.2.cs, DIOProtocol.8.2.cs, DIOProtocol.5.cs, DIOProtocol.6.cs, DioProtocol.3.cs held,
// merged here because those files repeat the rest of the class and stay out of the build.
using System;
using System.Linq;

namespace LANNOTRA
{
    public static partial class DIOProtocol
    {

        /// <summary>
        /// Sends the DI channel enable mask. Only ASCII mode with moduleType -1 sends anything.
        /// Every other case returns error 13.
        /// </summary>
        public static short EnableDICh(CIO io, ref CmdDebug p, uint ChStatus)
        {
            short num = 0;
            short responseTime = 0;
            short num3 = 0;
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                {
                    if (io.module.moduleType != -1)
                    {
                        break;
                    }
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == -1)
                    {
                        // The mask is formatted with at least 2 hex digits. Wider masks make the
                        // command longer.
                        cmd = string.Format("${0:X2}D{1:X2}", io.netAddress, ChStatus);
                    }
                    p.cmd = cmd;
                    num3 = io.doDCONCmd(p, ref num, cmd, ref rec, ref responseTime);
                    if (num3 == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        if (rec[0] != '!')
                        {
                            num3 = 12;
                        }
                    }
                    return num3;
                }
                case 1:
                case 2:
                case 3:
                    num3 = 13;
                    break;

                default:
                    num3 = 13;
                    break;
            }
            return num3;
        }


        //For both the GDINPUT and the MODBUS protocol.
        public static short SetPIR_BuzzerMode(CIO io, ref CmdDebug p, Int16 mode)
        {
            short code = 0x0;
            short response_time = 0x0;
            short code_debug = 0x0;

            p.cmdType = 11;
            p.cmdName = "PIR_BUZZER_MODE";

            switch (io.useProtocol)
            {
                case (short)0x0:
                case (short)-0x1: //for 87k.dll
                    string cmd_EEPROM_63K = String.Empty;

                    string rec_EEPROM_63K = String.Empty;
                    if (io.module.moduleType == (short)-0x1)
                    {
                        cmd_EEPROM_63K = String.Format(
                         "${0:X2}LC9C0{1:X2}",
                         io.netAddress, mode);
                    }

                    p.cmd = cmd_EEPROM_63K;

                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int pos = -1;
                        string cmd = cmd_EEPROM_63K.Substring(3);
                        string value = String.Format("{0:X2}", Convert.ToByte(cmd_EEPROM_63K[0]));
                        string descr = "PIR_BUZZER_MODE";
                        io.SetCmd(ref pos, value, descr, cmd, ref rec_EEPROM_63K);

                        if (pos < 0) code = 15;
                        else code = (Int16)0x0; //ACK
                    }

                    if (!io.isOffline)
                    {
                        code = io.doDCONCmd(p, ref code_debug, cmd_EEPROM_63K, ref rec_EEPROM_63K, ref response_time);
                    }

                    if (code == (Int16)0x0 && rec_EEPROM_63K[0] == '!')
                    {
                        p.responseTime = response_time;
                        p.rec = rec_EEPROM_63K;

                        if (rec_EEPROM_63K[0] != '!')
                        {
                            code = 12;
                        }
                    }
                    break;
                case (short)0x1:
                case (short)0x2:
                case (short)0x3:

                    ushort func_16 = 276;
                    ushort[] funValue = new ushort[14];
                    ushort def_length = 5;
                    string descrip = String.Empty;
                    byte[] coil_value = new byte[1];
                    // Only the low byte is kept. Its two lowest bits become the two coils starting
                    // at 276.
                    coil_value[0] = (byte)(mode & 0xFF);
                    short coil_count = 0;

                    if (io.module.ID.IndexOf("PIR130") != -1)
                    {
                        func_16 = 273;
                        if (mode == 0) code = ModFun.modWriteSingleCoil(io, ref p, func_16, false);
                        else code = ModFun.modWriteSingleCoil(io, ref p, func_16, true);
                    }
                    else //for PIR-5015/5011/5001
                    {
                        func_16 = 276;
                        // Two coils, one byte of coil data.
                        coil_count = 2;
                        code = ModFun.modWriteCoils(io, ref p, func_16, coil_count, 1, coil_value);
                    }

                    break;
                default:
                    code = 13;
                    break;
            }

            return code;
        }


        /// <summary>
        /// Reads the buzzer mode. The text for modes 1 and 2 swaps between DCON and Modbus, because
        /// the two bits come in opposite order on the two paths.
        /// </summary>
        public static short GetPIR_BuzzerMode(CIO io, ref CmdDebug p, ref Int16 mode)
        {
            short code = 0x0;
            short response_time = 0x0;
            short code_debug = 0x0;
            int pos = -1;
            string hex = String.Empty;
            string old_value = String.Empty;
            string old_descr = String.Empty;

            p.cmdType = 10;
            p.cmdName = "PIR_BUZZER_MODE";

            switch (io.useProtocol)
            {
                case (short)0x0:
                case (short)-0x1: //for 87k.dll
                    string cmd_EEPROM_63K = String.Empty;

                    string rec_EEPROM_63K = String.Empty;
                    if (io.module.moduleType == (short)-0x1)
                    {
                        cmd_EEPROM_63K = String.Format(
                         "${0:X2}LCAC0",
                         io.netAddress);
                    }

                    p.cmd = cmd_EEPROM_63K;

                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        pos = -1;
                        old_value = "PIR_BUZZER_MODE";
                        old_descr = io.GetCmd(old_value, ref pos);
                        if ((old_descr == String.Empty) || (pos < 0)) code = 15;
                        else
                        {
                            string first_char = ((char)(System.Convert.ToByte(old_descr.Substring(old_descr.Length - 3, 2), 16))).ToString();
                            string data = old_descr.Substring(7, 2);
                            rec_EEPROM_63K = String.Format("{0}{1:X2}{2}", first_char, io.netAddress, data);
                            code = (Int16)0x0; //ACK
                        }
                    }

                    if (!io.isOffline)
                    {
                        code = io.doDCONCmd(p, ref code_debug, cmd_EEPROM_63K, ref rec_EEPROM_63K, ref response_time);
                    }

                    if (code == (Int16)0x0 && rec_EEPROM_63K[0] == '!')
                    {
                        p.responseTime = response_time;
                        p.rec = rec_EEPROM_63K;

                        mode = Convert.ToInt16(rec_EEPROM_63K.Substring(3, 2), 16);

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            pos = -1;
                            old_value = "PIR_BUZZER_MODE";
                            old_descr = io.GetCmd(old_value, ref pos);

                            string data_section = rec_EEPROM_63K.Substring(3);
                            old_descr = "24LC9C0" + data_section + "21F";
                            string new_cmd = io.UpdateCmd(ref pos, old_value, old_descr);

                            if (io.module.ID.IndexOf("PIR130") != -1)
                            {
                                // On PIR130, mode is used directly as an index into
                                // Var.checksumStr, so it must be within that table's range.
                                hex = Var.checksumStr[mode];
                            }
                            else
                            {
                                switch (mode)
                                {
                                    case 0:
                                        hex = "Buzzer Disable, Sensor Output Disable";
                                        break;
                                    case 1:
                                        // With Modbus the value comes from coil bits, where bit 0
                                        // is sensor output. In the DCON reply, bit 0 is the
                                        // buzzer.
                                        if (io.useProtocol > 0) hex = "Buzzer Disable, Sensor Output Enable";
                                        else hex = "Buzzer Enable, Sensor Output Disable";
                                        break;
                                    case 2:
                                        if (io.useProtocol > 0) hex = "Buzzer Enable, Sensor Output Disable";
                                        else hex = "Buzzer Disable, Sensor Output Enable";
                                        break;
                                    case 3:
                                        hex = "Buzzer Enable, Sensor Output Enable";
                                        break;
                                }
                            }
                            io.UpdateDescr(ref io, old_value, hex);
                        }

                        if (rec_EEPROM_63K[0] != '!')
                        {
                            code = 12;
                        }
                    }


                    break;
                case (short)0x1:
                case (short)0x2:
                case (short)0x3:

                    ushort func_01 = 0x01;
                    ushort func_01_address = 273;
                    string descrip_2 = String.Empty;
                    short length = 0x1;
                    byte[] value_2 = new byte[4];

                    if (io.module.ID.IndexOf("PIR130") != -1)
                    {
                        func_01_address = 273;
                        length = 0x1;
                    }
                    else //for PIR-5015/5011/5001
                    {
                        // Non-PIR130 modules keep the mode in two coils starting at 276. PIR130
                        // keeps it in one coil at 273.
                        func_01_address = 276;
                        length = 0x2;
                    }
                    code = ModFun.modReadCoils(io, ref p, func_01, func_01_address, length, (short)0x1, value_2);

                    if (code == (short)0x0)
                    {
                        // The first byte holds the coil bits, bit 0 being the first coil. For
                        // example, coils 276 on and 277 off give mode 1.
                        mode = (Int16)value_2[0];
                        if (io.module.ID.IndexOf("PIR130") != -1)
                        {
                            hex = Var.checksumStr[mode];
                        }
                        else
                        {
                            switch (mode)
                            {
                                case 0:
                                    hex = "Buzzer Disable, Sensor Output Disable";
                                    break;
                                case 1:
                                    if (io.useProtocol > 0) hex = "Buzzer Disable, Sensor Output Enable";
                                    else hex = "Buzzer Enable, Sensor Output Disable";
                                    break;
                                case 2:
                                    if (io.useProtocol > 0) hex = "Buzzer Enable, Sensor Output Disable";
                                    else hex = "Buzzer Disable, Sensor Output Enable";
                                    break;
                                case 3:
                                    hex = "Buzzer Enable, Sensor Output Enable";
                                    break;
                            }
                        }
                        io.UpdateDescr(ref io, p.cmdName, hex);

                        // As in the other getters, the first update pass copies the read mode into
                        // the stored set command.
                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug p_set = new CmdDebug("SET");
                            p_set.needUpdateSetCmd = true;
                            DIOProtocol.SetPIR_BuzzerMode(io, ref p_set, mode);
                            p_set.needUpdateSetCmd = false;
                        }
                    }


                    break;
                default:
                    code = 13;
                    break;

            }

            return code;
        }


        /// <summary>
        /// Sets the universal I/O configuration of one slot, sent as four hex digits. moduleType -1
        /// is not supported and returns 13. A reply starting with '&gt;' counts as acknowledgement,
        /// and anything else gives 12.
        /// </summary>
        public static short SetUIOConfig(CIO io, ref CmdDebug p, ushort UConfig)
        {
            short code = -0x1;
            short response_time = 0x0;
            short code_debug = 0x0;
            string cmd = String.Empty;
            string rec = String.Empty;

            p.cmdType = 11;

            if (io.module.moduleType == (short)-0x1)
            {
                return 13;
            }
            else //io.module.moduleType == 0x0 || == 0x2
            {
                // The slot number is written as a single hex digit, so only slots 0 to 15 can be
                // addressed.
                cmd = String.Format("#{0:X2}S{1:X1}U{2:X4}",
                    io.netAddress, io.slotLocate, UConfig);
            }
            
            p.cmd = cmd;
            code = io.doDCONCmd(p, ref response_time, cmd, ref rec, ref code_debug);

            if (code == (short)0x0)
            {
                if (rec[0] == '>') code = (Int16)0x0; //ACK
                else code = 12; //NACK
            }

            return code;

        }


        /// <summary>
        /// Reads the power-on status of one slot. Protocols other than DCON return -1. S is taken
        /// from the single character after the lead character and the address.
        /// </summary>
        public static short GetPowerONStatus(CIO io, ref CmdDebug p, ref short S)
        {
            short code = -0x1;
            short response_time = 0x0;
            short code_debug = 0x0;
            string cmd = String.Empty;
            string rec = String.Empty;

            p.cmdType = 10;

            switch (io.useProtocol)
            {
                case (short)0x0:
                case (short)-0x1: //for 87k.dll
                    if (io.module.moduleType == (short)-0x1)
                    {
                        return 13;
                    }
                    else //io.module.moduleType == 0x0 || == 0x2
                    {
                        cmd = String.Format("~{0:X2}S{1:X1}4PS",
                            io.netAddress, io.slotLocate);
                    }
                    p.cmd = cmd;
                    code = io.doDCONCmd(p, ref response_time, cmd, ref rec, ref code_debug);
                    if (code == (short)0x0)
                    {
                        if (rec[0] == '!')
                        {
                            // The character is parsed as a decimal number, so only a digit from 0
                            // to 9 is accepted. For example "!011" gives 1.
                            S = System.Convert.ToInt16(rec.Substring(3, 1));
                            code = (Int16)0x0; //ACK
                        }
                        else code = 12; //NACK
                    }
                    break;
            }

            return code;
        }


        //------------------------------------------------------------ WDT03100        
        public static short GetWDT03Data(
            CIO io, 
            ref CmdDebug p, 
            ref float[] fArray)
        {
            // Reads 14 values in one "~AA8" request into fArray[0..13]. fArray must already hold
            // at least 14 elements, since it is never reallocated. The reply must be at least 44
            // characters long: each field is two hex digits, starting at index 3 and three
            // characters apart.
            short responseTime = 0;
            short retryCount = 0, errCode = 0;
            float fval;
            string cmdStr, recStr;

            p.cmdType = -1;

            cmdStr = String.Format("~{0:X2}8", io.netAddress);
            p.cmd = cmdStr;
            // Offline fills all 14 entries with 0 and sends nothing.
            if (io.isOffline)
            {
                // test
                for (int i = 0; i < 14; i++)
                {
                    fArray[i] = 0;
                }
                errCode = 0;
            }
            else
            {
                recStr = string.Empty;
                errCode = (short)io.doDCONCmd(p, ref retryCount, p.cmd, ref recStr, ref responseTime);
                
                if (errCode == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = recStr;

                    if (recStr[0] == '!')
                    {
                        // response OK
                        // C1~C5
                        fval = Convert.ToInt16(recStr.Substring(3, 2), 16);
                        // Example: raw "64" (100) gives 1.61 here. For fArray[3] the same raw
                        // value gives 100 * 0.1199 - 23.266 = -11.276.
                        fArray[0] = (float)(fval * 0.0161);
                        fval = Convert.ToInt16(recStr.Substring(6, 2), 16);
                        fArray[1] = (float)(fval * 0.0268);
                        fval = Convert.ToInt16(recStr.Substring(9, 2), 16);
                        fArray[2] = (float)(fval * 0.072);
                        fval = Convert.ToInt16(recStr.Substring(12, 2), 16);
                        fArray[3] = (float)(fval * 0.1199 - 23.266);
                        fval = Convert.ToInt16(recStr.Substring(15, 2), 16);
                        fArray[4] = (float)(fval * 0.0466 - 6.853);

                        // V1~V3
                        fval = Convert.ToInt16(recStr.Substring(18, 2), 16);
                        fArray[5] = (float)fval;
                        fval = Convert.ToInt16(recStr.Substring(21, 2), 16);
                        fArray[6] = (float)fval;
                        fval = Convert.ToInt16(recStr.Substring(24, 2), 16);
                        fArray[7] = (float)fval;

                        // C1Hz~C3Hz (Watt)
                        fval = Convert.ToInt16(recStr.Substring(27, 2), 16);
                        // A raw FF means no value and is stored as 0. Any other value divides
                        // 67550 in float arithmetic, so raw 0x64 gives 675.5. A raw 00 is not
                        // caught and yields positive infinity.
                        if (fval == 0xFF)
                        {
                            fArray[8] = 0;
                        }
                        else
                        {
                            fArray[8] = (float)(67550 / fval);
                        }

                        fval = Convert.ToInt16(recStr.Substring(30, 2), 16);
                        if (fval == 0xFF)
                        {
                            fArray[9] = 0;
                        }
                        else
                        {
                            fArray[9] = (float)(67550 / fval);
                        }

                        fval = Convert.ToInt16(recStr.Substring(33, 2), 16);
                        if (fval == 0xFF)
                        {
                            fArray[10] = 0;
                        }
                        else
                        {
                            fArray[10] = (float)(67550 / fval);
                        }


                        // Feqreency 1~3
                        fval = Convert.ToInt16(recStr.Substring(36, 2), 16);
                        // These three fields are stored unscaled.
                        fArray[11] = fval;
                        fval = Convert.ToInt16(recStr.Substring(39, 2), 16);
                        fArray[12] = fval;
                        fval = Convert.ToInt16(recStr.Substring(42, 2), 16);
                        fArray[13] = fval;
                        errCode = 0;
                    }
                    else
                    {
                        //CHECKSUM_FAIL
                        return 12;

                    }
                }
            }
            return errCode;
        }


        public static short SetWDT03PWMCycle(
            CIO io, 
            ref CmdDebug p, 
            short chIndex, 
            short cycle)
        {
            // Sends "~AAP", then the 1-based channel as a hex digit, then the low byte of cycle.
            // There is no offline branch, so this always uses the bus. Example: address 1, chIndex
            // 0, cycle 0x132 gives "~01P132".
            short retryCount = 0;
            short responseTime = 0;
            short errCode = 0;
            string cmdStr;
            string recStr = string.Empty;

            p.cmdType = 11;
            cmdStr = String.Format("~{0:X2}P{1:X1}{2:X2}", io.netAddress, (chIndex + 1), (cycle & 0xff));
            p.cmd = cmdStr;
            errCode = (short)io.doDCONCmd(p, ref retryCount, p.cmd, ref recStr, ref responseTime);
            if (errCode == 0)
            {
                p.responseTime = responseTime;
                p.rec = recStr;
                if (recStr[0] == '!')
                {
                    errCode = 0;
                }
                else
                {
                    return 12;
                }
            }
            return errCode;
        }


        public static short SetWDT03EEP(
            CIO io, 
            ref CmdDebug p, 
            short addr, 
            short data)
        {
            short errCode = 0;
            short retryCount = 0;
            short responseTime = 0;
            string cmdStr;
            string recStr = string.Empty;
            
            p.cmdType = 11;
            // only 0~31 can write
            cmdStr = String.Format("~{0:X2}E1{1:X2}{2:X2}", io.netAddress, (addr % 32), (data & 0xff));
            p.cmd = cmdStr;

            errCode = (short)io.doDCONCmd(p, ref retryCount, p.cmd, ref recStr, ref responseTime);
            if (errCode == 0)
            {
                p.responseTime = responseTime;
                p.rec = recStr;

                if (recStr[0] == '!')
                {
                    errCode = 0;
                }
                else
                {
                    return 12;
                }
            }
            return errCode;
        }

        public static short EnableWDT03EEP(
            CIO io, 
            ref CmdDebug p, 
            bool status)
        {
            // Sends E2 when status is true and E3 otherwise. p.cmdType is not set here, so it
            // keeps the caller's value.
            short errCode = 0;
            short retryCount = 0;
            short responseTime = 0;
            string cmdStr;
            string recStr = string.Empty;

            if (status == true)
            {
                cmdStr = String.Format("~{0:X2}E2", io.netAddress);
            }
            else
            {
                cmdStr = String.Format("~{0:X2}E3", io.netAddress);
            }
            p.cmd = cmdStr;

            errCode = (short)io.doDCONCmd(p, ref retryCount, p.cmd, ref recStr, ref responseTime);
            if (errCode == 0)
            {
                p.responseTime = responseTime;
                p.rec = recStr;

                if (recStr[0] == '!')
                {
                    errCode = 0;
                }
                else
                {
                    return 12;
                }
            }
            return errCode;
        }

        public static short GetWDT03EEP(
            CIO io, 
            ref CmdDebug p, 
            short addr,
            ref short data)
        {
            short errCode = 0;
            short retryCount = 0;
            short responseTime = 0;
            string cmdStr;
            string recStr = string.Empty;

            p.cmdType = 10;
            // only 0~31 can be read
            cmdStr = String.Format("~{0:X2}E0{1:X2}", io.netAddress, (addr % 32));
            p.cmd = cmdStr;
            errCode = (short)io.doDCONCmd(p, ref retryCount, p.cmd, ref recStr, ref responseTime);
            if (errCode == 0)
            {
                p.responseTime = responseTime;
                p.rec = recStr;
                if (recStr[0] == '!')
                {
                    // The data is the two hex digits after '!', so "!3C" gives 60.
                    data = Convert.ToInt16(recStr.Substring(1, 2), 16);
                    errCode = 0;
                }
                else
                {
                    return 12;
                }
            }
            return errCode;
        }


        public static short GetWDTCount(CIO io, ref CmdDebug p, ref ushort timeoutCount)
        {
            // Only protocol 2 reads the counter, from table entry 558. Any other protocol returns
            // 0 and leaves timeoutCount unchanged. cmdType ends at -1, so the 10 set first has no
            // effect.
            short errCode = 0;

            p.cmdType = 10;
            p.cmdType = -1;// no print                      
            p.cmdName = "WDT_COUNT";
            ushort protAddr = 3, modbusFun = 558;

            switch (io.useProtocol)
            {
                case 2:
                    ushort uTemp = 0;
                    modbusFun = 558;                    
                    errCode = ModFun.modReadInt(io, ref p, protAddr, modbusFun, ref uTemp);
                    if (errCode == 0)
                    {
                        timeoutCount = uTemp;
                    }
                    break;                
            }
            return errCode;
        }


        
            /// <summary>
        /// Convert hex to ascii
        /// </summary>
        private static byte hex2ascii(int hex) {
       
                byte returnByte = 0;
                
                // Maps 0..9 to '0'..'9' and 10..15 to 'A'..'F'. For example, 11 gives 65+1, which
                // is 'B'. Inputs of 16 or more continue past 'F'.
                if(hex < 10) return (byte) (48 + hex);
    
                returnByte = (byte) (hex - 10);
                returnByte = (byte) (returnByte + 65);  //'A'
            return returnByte;
        }


        /// <summary>
        /// Only the ASCII protocol is handled. For any other protocol the method returns -1 without
        /// sending anything.
        /// </summary>
        public static Int16 DisablePowerOnValue(CIO io, ref CmdDebug p)
        {
            Int16 S = 0, Delay = 0, ret = -1;
            string cmd = "", rec = "";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    // 0x0D is code 13, the same as "no supported protocol". This variant uses slot
                    // addressing, so it does not apply when moduleType is -1.
                    if (io.module.moduleType == -1)
                        return 0x0D;
                    // The address is followed by a single hex digit for the slot. For example,
                    // address 1 and slot 2 give "~01S25PC".
                    cmd = string.Format("~{0:X2}S{1:X1}5PC", io.netAddress, io.slotLocate);
                    p.cmd = cmd;
                    ret = io.doDCONCmd(p, ref S, cmd, ref rec, ref Delay);
                    if (ret == 0)
                    {
                        if (rec[0] == '!')
                            ret = 0;
                        else
                            ret = 12;
                    }

                    break;

            }
            return ret;
        }




        /// <summary>
        /// Calculate the length of bit.
        /// </summary>
        /// <param name="bitCnt">Number of bits to be calculated.</param> 
        /// <returns>Calculation result.</returns>
        public static short toByte(short bitCnt)
        {
            // Returns the number of bytes needed to hold bitCnt bits, rounded up. For example, 12
            // gives 2 and 16 gives 2. Values of 1 to 6 return 1 early; 0 returns 0, and 7 falls
            // through to give 1.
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

    }
}
