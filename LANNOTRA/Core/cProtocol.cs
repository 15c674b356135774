/*
 * Builds the ASCII commands that set and read a V521 module's frequency index and trigger time,
 * and that read one board channel's frequency, temperature or resistance. Each VWProtocol method
 * sends its command through CIO.doDCONCmd, records the command, reply and response time in the
 * CmdDebug record, and returns a short status from com. Each method rejects a protocol at or above
 * DRT_IO_MODBUS_SERIAL_P2P and any module other than MODULE_V521 before anything is sent. The two
 * settings also go through an EEPROM path: setters store their command under a key with SetCmd,
 * while getters can answer from the stored command when offline and write the value they read back
 * with UpdateCmd and UpdateDescr. cProtocol only ties a static, empty handler to
 * EventCenter.ResponseEvent for the life of each instance.
 */
using System;


namespace LANNOTRA
{
    /// <summary>
    /// Each instance adds one subscription to the static event and its finalizer removes one, so
    /// the number of live handlers follows the number of instances built but not yet finalized.
    /// </summary>
    public class cProtocol
    {
        static CmdDebug currentCmd;                     //current global cmdDebug
        static CIO currentIO;                           //current global CIO

        public cProtocol()                              //constructure
        {
            // The handler is added on construction and removed in the finalizer with a new
            // delegate of the same method, which matches and unsubscribes one that was added.
            EventCenter.ResponseEvent += new EventCenter.ForwardResponseHandler(OnResponse);    //EventCenter.ResponseEvent
        }
        /// <summary>
        /// Runs only when the garbage collector finalizes the instance, so the subscription stays
        /// in place from the last reference until then.
        /// </summary>
        ~cProtocol()
        {
            EventCenter.ResponseEvent -= new EventCenter.ForwardResponseHandler(OnResponse);    //EventCenter.ResponseEvent
        }



        // Static, so that the static event holds no instance and the finalizer can run.
        static void OnResponse(CIO io, CmdDebug p)
        {
        }
    }



    public static class VWProtocol
    {
        /// <summary>
        /// Sets the frequency index with "$AAVSn" and succeeds only when the reply that ends up in
        /// res starts with '!'; when offline, that reply is whatever SetCmd left in res.
        /// </summary>
        public static short SetVW_FreqIndex(CIO io, ref CmdDebug p, short freqIndex)
        {
            short rc = 0;
            short responseTime = 0;
            short isRetry = 0;
            int index = 0;
            // cmdType is set before any check, so even a rejected call leaves p marked as a
            // setting command.
            p.cmdType = (short)CmdType.COM_GENERAL_SETTING;

            if (io.useProtocol < (short)drType.DRT_IO_MODBUS_SERIAL_P2P)
            {
                string cmd = string.Empty;
                string res = string.Empty;
                // The net address is printed as two hex digits and the index is reduced modulo 5,
                // so address 1 and freqIndex 7 give "$01VS2".
                if (io.module.moduleType == (int)Module.MODULE_V521) cmd = string.Format("${0:X2}VS{1:X1}", io.netAddress, freqIndex % 5);
                else return (short)com.ERR_NOT_SUPPORTED_MODULE;
                // p.cmd is filled before the EEPROM and send steps, so it holds the command
                // whatever status follows.
                p.cmd = cmd;

                // The command is also recorded under VW_FREQUENCY_INDEX when the slot is at or
                // past DISPLAY_LOCATION or the module is offline, unless remote8K is set; the
                // status of this step is returned only when offline, because an online send
                // replaces rc.
                if (io.slotLocate >= (short)Module.DISPLAY_LOCATION || io.isOffline)
                {
                    if (io.module.remote8K == false)
                    {
                        index = -1;
                        // Substring(3) drops the '$' and the two address digits, leaving "VS2".
                        // The first character is passed as its hex code, "24" for '$', which
                        // matches the "24" prefix that GetVW_FreqIndex writes back with UpdateCmd.
                        string subCmd = cmd.Substring(3);
                        io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(cmd[0])), "VW_FREQUENCY_INDEX", subCmd, ref res);
                        // SetCmd reports its outcome through index; any negative value maps to
                        // ERR_EEPROM_NOT_EXIST.
                        if (index < 0) rc = (short)com.ERR_EEPROM_NOT_EXIST; else rc = (short)com.ERR_NO_ERROR;
                    }
                }

                if (io.isOffline == false)
                {
                    // Online, the device reply replaces res and its status replaces rc, so a
                    // failed EEPROM step above does not stop a successful send.
                    rc = io.doDCONCmd(p, ref isRetry, p.cmd, ref res, ref responseTime);
                }

                if (rc == (short)com.ERR_NO_ERROR)
                {
                    // Response time and reply are copied to p only on a good transport status; the
                    // '!' test comes afterwards, so a rejected reply is still recorded in p.rec.
                    p.responseTime = responseTime;
                    p.rec = res;
                    // A reply starting with '!' is accepted; any other reply, even with a good
                    // transport code, is a protocol error, an empty reply included.
                    if (res.Length > 0 && res[0] == '!') return (short)com.ERR_NO_ERROR;
                    else return (short)com.ERR_PROTOCOL_UNKNOWN_RESPONSE;
                }
                else return rc;
            }
            else
            {
                // Other protocols get ERR_TCP_NOT_SUPPORTED_OP without any command being built or
                // sent.
                rc = (short)com.ERR_TCP_NOT_SUPPORTED_OP;
                return rc;
            }
        }

        /// <summary>
        /// Reads the frequency index with "$AAVS" and takes the single digit that follows '!' and
        /// the address, so the reply "!012" gives 2. When offline, the reply is rebuilt from the
        /// stored EEPROM command instead of being sent, and after any accepted reply the stored
        /// command and its description are rewritten with the value read.
        /// </summary>
        public static short GetVW_FreqIndex(CIO io, ref CmdDebug p, ref short freqIndex)
        {
            short rc = 0;
            short responseTime = 0;
            short isRetry = 0;
            int index = -1;
            string eepStr = string.Empty;
            string subRes = string.Empty;
            p.cmdType = (short)CmdType.COM_GENERAL_FUNCTION;

            if (io.useProtocol < (short)drType.DRT_IO_MODBUS_SERIAL_P2P)
            {
                string cmd = string.Empty;
                string res = string.Empty;
                if (io.module.moduleType == (int)Module.MODULE_V521) cmd = string.Format("${0:X2}VS", io.netAddress);
                else return (short)com.ERR_NOT_SUPPORTED_MODULE;
                p.cmd = cmd;

                if (io.slotLocate >= (short)Module.DISPLAY_LOCATION || io.isOffline) 
                {
                    if (io.module.remote8K == false)
                    {
                        index = -1;
                        eepStr = io.GetCmd("VW_FREQUENCY_INDEX", ref index);
                        if (eepStr == string.Empty || index < 0) rc = (short)com.ERR_EEPROM_NOT_EXIST;
                        else
                        {
                            // The stored string has the form written back below, for example
                            // "24VS221F". The two hex digits before its last character, "21",
                            // decode to '!', and position 4 holds the index digit, so with address
                            // 1 the rebuilt reply is "!012", the shape the parsing below expects.
                            string signCS = Convert.ToChar(Convert.ToByte(eepStr.Substring(eepStr.Length-3, 2), 16)).ToString();
                            string subCmd = eepStr.Substring(4, 1);
                            subRes = string.Format("{0}{1:X2}{2}", signCS, io.netAddress, subCmd);
                            rc = (short)com.ERR_NO_ERROR;
                        }
                    }
                }
                if (io.isOffline == false) 
                {
                    // When online, this reply overwrites the one rebuilt from EEPROM, so the
                    // stored value answers the call only while offline.
                    rc = io.doDCONCmd(p, ref isRetry, p.cmd, ref subRes, ref responseTime);     
                }

                if (rc == (short)com.ERR_NO_ERROR)
                {
                    p.responseTime = responseTime;
                    p.rec = subRes;
                    if (subRes.Length > 0 && subRes[0] == '!')
                    {
                        // Only one character is parsed, giving 0 to 9; a non-digit there makes
                        // Convert.ToInt16 throw a FormatException.
                        freqIndex = Convert.ToInt16(subRes.Substring(3, 1));
                        // Write-back is gated by slotLocate >= 0 rather than by the
                        // DISPLAY_LOCATION test used for reading, and it skips remote8K modules.
                        if (io.slotLocate >= 0 && io.module.remote8K == false)
                        {
                            index = -1;
                            // GetCmd is called here for the index of the existing entry, which
                            // UpdateCmd needs; the string it returns is replaced on the next line.
                            eepStr = io.GetCmd("VW_FREQUENCY_INDEX", ref index);
                            
                            string subFreq = subRes.Substring(3);
                            // Everything after the address is kept, so the reply "!012" is stored
                            // as "24VS221F", the format the offline branch above decodes.
                            eepStr = "24VS" + subFreq + "21F";
                            string upCmdRes = io.UpdateCmd(ref index, "VW_FREQUENCY_INDEX", eepStr);

                            //update description
                            string subDescr = freqIndex.ToString();
                            // The description becomes the bare index, for example "2".
                            io.UpdateDescr(ref io, "VW_FREQUENCY_INDEX", subDescr);
                        }
                        
                        return (short)com.ERR_NO_ERROR;
                    } else return (short)com.ERR_PROTOCOL_UNKNOWN_RESPONSE;
                } else return rc;
            }
            else
            {
                rc = (short)com.ERR_TCP_NOT_SUPPORTED_OP;
                return rc;
            }
        }

        /// <summary>
        /// Follows the same flow as SetVW_FreqIndex, with the command "$AAGdd" stored under
        /// VW_TRIGGER_TIME.
        /// </summary>
        public static short SetVW_TriggerTime(CIO io, ref CmdDebug p, short trigT)
        {
            short rc = 0;
            short responseTime = 0;
            short isRetry = 0;
            int index = 0;
            p.cmdType = (short)CmdType.COM_GENERAL_SETTING;

            if (io.useProtocol < (short)drType.DRT_IO_MODBUS_SERIAL_P2P)
            {
                string cmd = string.Empty;
                string res = string.Empty;
                // trigT & 15 keeps only the low four bits, so any input, negative ones included,
                // becomes 0 to 15 and is printed as two decimal digits: address 1 and trigT 20
                // give "$01G04".
                if (io.module.moduleType == (int)Module.MODULE_V521) cmd = string.Format("${0:X2}G{1:D2}", io.netAddress, trigT & 15);
                else return (short)com.ERR_NOT_SUPPORTED_MODULE;
                p.cmd = cmd;

                if (io.slotLocate >= (short)Module.DISPLAY_LOCATION || io.isOffline)
                {
                    if (io.module.remote8K == false)
                    {
                        index = -1;
                        // Substring(3) leaves "G04" to be stored.
                        string subCmd = cmd.Substring(3);
                        io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(cmd[0])), "VW_TRIGGER_TIME", subCmd, ref res);
                        if (index < 0) rc = (short)com.ERR_EEPROM_NOT_EXIST; else rc = (short)com.ERR_NO_ERROR;
                    }
                }

                if (io.isOffline == false)
                {
                    // As in the other setter, an online send replaces both res and the EEPROM
                    // status.
                    rc = io.doDCONCmd(p, ref isRetry, p.cmd, ref res, ref responseTime);
                }

                if (rc == (short)com.ERR_NO_ERROR)
                {
                    p.responseTime = responseTime;
                    p.rec = res;
                    if (res.Length > 0 && res[0] == '!') return (short)com.ERR_NO_ERROR;
                    else return (short)com.ERR_PROTOCOL_UNKNOWN_RESPONSE;
                }
                else return rc;
            }
            else
            {
                rc = (short)com.ERR_TCP_NOT_SUPPORTED_OP;
                return rc;
            }
        }

        /// <summary>
        /// Reads the trigger time with "$AAG", parsing the two decimal digits after '!' and the
        /// address, and follows the same offline EEPROM answer and write-back as GetVW_FreqIndex
        /// under VW_TRIGGER_TIME.
        /// </summary>
        public static short GetVW_TriggerTime(CIO io, ref CmdDebug p, ref short trigT)
        {
            short rc = 0;
            short responseTime = 0;
            short isRetry = 0;
            int index = -1;
            string eepStr = string.Empty;
            string subRes = string.Empty;
            p.cmdType = (short)CmdType.COM_GENERAL_FUNCTION;

            if (io.useProtocol < (short)drType.DRT_IO_MODBUS_SERIAL_P2P)
            {
                string cmd = string.Empty;
                string res = string.Empty;
                if (io.module.moduleType == (int)Module.MODULE_V521) cmd = string.Format("${0:X2}G", io.netAddress);
                else return (short)com.ERR_NOT_SUPPORTED_MODULE;
                p.cmd = cmd;

                if (io.slotLocate >= (short)Module.DISPLAY_LOCATION || io.isOffline) 
                {
                    if (io.module.remote8K == false)
                    {
                        index = -1;
                        eepStr = io.GetCmd("VW_TRIGGER_TIME", ref index);
                        if (eepStr == string.Empty || index < 0) rc = (short)com.ERR_EEPROM_NOT_EXIST;
                        else
                        {
                            // For a stored "24G0421F", the "21" before the last character decodes
                            // to '!' and positions 3 and 4 give "04", so address 1 yields the
                            // rebuilt reply "!0104".
                            string signCS = Convert.ToChar(Convert.ToByte(eepStr.Substring(eepStr.Length - 3, 2), 16)).ToString();
                            string subCmd = eepStr.Substring(3, 2);
                            subRes = string.Format("{0}{1:X2}{2}", signCS, io.netAddress, subCmd);
                            rc = (short)com.ERR_NO_ERROR;
                        }
                    }
                }
                if (io.isOffline == false) 
                {
                    rc = io.doDCONCmd(p, ref isRetry, p.cmd, ref subRes, ref responseTime);     
                }

                if (rc == (short)com.ERR_NO_ERROR)
                {
                    p.responseTime = responseTime;
                    p.rec = subRes;
                    if (subRes.Length > 0 && subRes[0] == '!')
                    {
                        // Two characters are parsed as decimal, so "!0104" gives 4.
                        trigT = Convert.ToInt16(subRes.Substring(3, 2));
                        if (io.slotLocate >= 0 && io.module.remote8K == false)
                        {
                            index = -1;
                            eepStr = io.GetCmd("VW_TRIGGER_TIME", ref index);
                            
                            string subTrig = subRes.Substring(3);
                            // The reply "!0104" is stored back as "24G0421F".
                            eepStr = "24G" + subTrig + "21F";
                            string upCmdRes = io.UpdateCmd(ref index, "VW_TRIGGER_TIME", eepStr);

                            //update description
                            string subDescr = trigT.ToString() + "ms";
                            // The description carries the value with a unit suffix, "4ms" for 4.
                            io.UpdateDescr(ref io, "VW_TRIGGER_TIME", subDescr);
                        }
                        
                        return (short)com.ERR_NO_ERROR;
                    }
                    else return (short)com.ERR_PROTOCOL_UNKNOWN_RESPONSE;
                }
                else return rc;
            }
            else
            {
                rc = (short)com.ERR_TCP_NOT_SUPPORTED_OP;
                return rc;
            }
        }

        // unit Hz
        public static short GetVW_Board_Ch_Freq(CIO io, ref CmdDebug p, short bIndex, short chIndex, ref float freq)
        {
            // Reads one channel with "#AAF0bc" and returns its value through freq. Offline it
            // reports success with 0; online, a good transport status and a leading '!' are both
            // needed for success.
            short rc = 0;
            short responseTime = 0;
            short isRetry = 0;
            p.cmdType = (short)CmdType.COM_GENERAL_FUNCTION;

            if (io.useProtocol < (short)drType.DRT_IO_MODBUS_SERIAL_P2P)
            {
                string cmd = string.Empty;
                string res = string.Empty;
                // Board and channel indexes are printed as one hex digit each, so address 1, board
                // 2 and channel 3 give "#01F023"; values above 15 print as more digits and
                // lengthen the command.
                if (io.module.moduleType == (int)Module.MODULE_V521)
                    cmd = string.Format("#{0:X2}F0{1:X1}{2:X1}", io.netAddress, bIndex, chIndex);

                else return (short)com.ERR_NOT_SUPPORTED_MODULE;
                p.cmd = cmd;

                // Offline there is nothing to read, so the call reports ERR_NO_ERROR with a value
                // of 0 and leaves p.rec and p.responseTime unchanged.
                if (io.isOffline)
                {
                    rc = (short)com.ERR_NO_ERROR;
                    freq = 0.0f;
                }
                else
                {
                    // When transport fails, the status from doDCONCmd is returned as is and freq
                    // keeps its incoming value.
                    rc = io.doDCONCmd(p, ref isRetry, cmd, ref res, ref responseTime);
                    if (rc == (short)com.ERR_NO_ERROR)
                    {
                        p.responseTime = responseTime;
                        p.rec = res;
                        if (res[0] == '!')    //!AACDDDDDDDD
                        {
                            // The value is the eight characters after '!' and the two address
                            // characters, parsed with Var.provider as the format provider.
                            freq = Convert.ToSingle(res.Substring(3, 8), Var.provider);
                            rc = (short)com.ERR_NO_ERROR;
                        } else rc = (short)com.ERR_PROTOCOL_UNKNOWN_RESPONSE;
                    }
                }
            }
            else
            {
                rc = (short)com.ERR_TCP_NOT_SUPPORTED_OP;
            }
            // Every branch, the protocol rejection included, ends at this single return.
            return rc;
        }

        // units: degree
        public static short GetVW_Board_Ch_Thermistor(CIO io, ref CmdDebug p, short bIndex, short chIndex, ref float temper)
        {
            // Follows the same flow as GetVW_Board_Ch_Freq with the command "#AAT0bc", parsing an
            // eight-character value into temper.
            short rc = 0;
            short responseTime = 0;
            short isRetry = 0;
            p.cmdType = (short)CmdType.COM_GENERAL_FUNCTION;

            if (io.useProtocol < (short)drType.DRT_IO_MODBUS_SERIAL_P2P)
            {
                string cmd = string.Empty;
                string res = string.Empty;
                if (io.module.moduleType == (int)Module.MODULE_V521)
                    cmd = string.Format("#{0:X2}T0{1:X1}{2:X1}", io.netAddress, bIndex, chIndex);

                else return (short)com.ERR_NOT_SUPPORTED_MODULE;
                p.cmd = cmd;

                if (io.isOffline)
                {
                    rc = (short)com.ERR_NO_ERROR;
                    temper = 0.0f;
                }
                else
                {
                    rc = io.doDCONCmd(p, ref isRetry, cmd, ref res, ref responseTime);
                    if (rc == (short)com.ERR_NO_ERROR)
                    {
                        p.responseTime = responseTime;
                        p.rec = res;
                        if (res[0] == '!')
                        {
                            temper = Convert.ToSingle(res.Substring(3, 8), Var.provider);
                            rc = (short)com.ERR_NO_ERROR;
                        } else rc = (short)com.ERR_PROTOCOL_UNKNOWN_RESPONSE;
                    }
                }
            }
            else
            {
                rc = (short)com.ERR_TCP_NOT_SUPPORTED_OP;
            }
            return rc;
        }

        // units: degree
        public static short GetVW_Board_Ch_RTD(CIO io, ref CmdDebug p, short bIndex, short chIndex, ref float temper)
        {
            // Differs from GetVW_Board_Ch_Thermistor only in sending "T1" where that method sends
            // "T0".
            short rc = 0;
            short responseTime = 0;
            short isRetry = 0;
            p.cmdType = (short)CmdType.COM_GENERAL_FUNCTION;

            if (io.useProtocol < (short)drType.DRT_IO_MODBUS_SERIAL_P2P)
            {
                string cmd = string.Empty;
                string res = string.Empty;
                if (io.module.moduleType == (int)Module.MODULE_V521)
                    cmd = string.Format("#{0:X2}T1{1:X1}{2:X1}", io.netAddress, bIndex, chIndex);

                else return (short)com.ERR_NOT_SUPPORTED_MODULE;
                p.cmd = cmd;

                if (io.isOffline)
                {
                    rc = (short)com.ERR_NO_ERROR;
                    temper = 0.0f;
                }
                else
                {
                    rc = io.doDCONCmd(p, ref isRetry, cmd, ref res, ref responseTime);
                    if (rc == (short)com.ERR_NO_ERROR)
                    {
                        p.responseTime = responseTime;
                        p.rec = res;
                        if (res[0] == '!')
                        {
                            temper = Convert.ToSingle(res.Substring(3, 8), Var.provider);
                            rc = (short)com.ERR_NO_ERROR;
                        } else rc = (short)com.ERR_PROTOCOL_UNKNOWN_RESPONSE;
                    }
                }
            }
            else
            {
                rc = (short)com.ERR_TCP_NOT_SUPPORTED_OP;
            }
            return rc;
        }

        // units: ohm
        public static short GetVW_Board_Ch_Registor(CIO io, ref CmdDebug p, short bIndex, short chIndex, ref float ohm)
        {
            // Follows the same flow as GetVW_Board_Ch_Freq with the command "#AAO0bc", but reads a
            // wider value.
            short rc = 0;
            short responseTime = 0;
            short isRetry = 0;
            p.cmdType = (short)CmdType.COM_GENERAL_FUNCTION;

            if (io.useProtocol < (short)drType.DRT_IO_MODBUS_SERIAL_P2P)
            {
                string cmd = string.Empty;
                string res = string.Empty;
                if (io.module.moduleType == (int)Module.MODULE_V521)
                    cmd = string.Format("#{0:X2}O0{1:X1}{2:X1}", io.netAddress, bIndex, chIndex);

                else return (short)com.ERR_NOT_SUPPORTED_MODULE;
                p.cmd = cmd;

                if (io.isOffline)
                {
                    rc = (short)com.ERR_NO_ERROR;
                    ohm = 0.0f;
                }
                else
                {
                    rc = io.doDCONCmd(p, ref isRetry, cmd, ref res, ref responseTime);
                    if (rc == (short)com.ERR_NO_ERROR)
                    {
                        p.responseTime = responseTime;
                        p.rec = res;
                        if (res[0] == '!')
                        {
                            // Nine characters are parsed here, against eight for the other channel
                            // readings, so the reply must be at least twelve characters long.
                            ohm = Convert.ToSingle(res.Substring(3, 9), Var.provider);
                            rc = (short)com.ERR_NO_ERROR;
                        } else rc = (short)com.ERR_PROTOCOL_UNKNOWN_RESPONSE;
                    }
                }
            }
            else
            {
                rc = (short)com.ERR_TCP_NOT_SUPPORTED_OP;
            }
            return rc;
        }

    }

}
