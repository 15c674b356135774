/*
 * Reads pulse measurements for one digital-input channel: the total pulse period, the high-level
 * or low-level time, and the duty cycle. Each method stamps a CmdDebug record with the command
 * type and name, then picks a path by io.useProtocol. Below 1 it builds an ASCII DCON command,
 * sends it through io.doDCONCmd and parses text from the reply. Otherwise it gets a Modbus
 * register address and count from ModbusTool.GetModbusCmd and reads them through ModFun. On the
 * DCON path an offline module returns zero with no error, without sending anything.
 */
using System;

namespace LANNOTRA
{
    public static partial class DIOProtocol
    {
        /// <summary>
        /// Returns a status code. periodTime is cleared first, so it is 0 after an offline call or
        /// a DCON error. p is replaced by a new record, so whatever the caller passed in is
        /// dropped.
        /// </summary>
        public static short ReadDIPulsePeriod(CIO io, ref CmdDebug p, int chIndex, ref uint periodTime)
        {
            short to_io;
            short from_io;
            short status;
            string cmd, rec;
            ushort address, mcCount;
            uint ch;

            p = new CmdDebug("");
            p.cmdType = DCONprotocol.CMD_DIO;
            p.cmdName = Var.CHStr(chIndex) + "DI_PULSE_PERIOD";

            periodTime = 0;

            if (io.useProtocol < 1)
            { //use_protocolDCON
                cmd = string.Empty;
                rec = string.Empty;

                // The command text is built only for DIO_1000 modules; for any other type cmd
                // stays empty.
                if (io.module.moduleType == Var.DIO_1000) //digital input
                {
                    // Both fields are two uppercase hex digits, so net address 1 and channel 10
                    // give "#01P0A".
                    cmd = string.Format("#{0:X2}P{1:X2}", io.netAddress, chIndex);
                }
                p.cmd = cmd;

                if (io.isOffline)
                {
                    periodTime = 0;
                    status = Var.NoError;
                }
                else
                {
                    status = io.doDCONCmd(p, out to_io, cmd, out rec, out from_io);

                    if (status == Var.NoError)
                    {
                        p.responseTime = from_io;
                        p.rec = rec;
                        // The reply must start with the DCON delimiter. Any other first character
                        // returns ErrDataFmt and leaves periodTime at 0.
                        if (rec[0] == Val.DCON_DelimiterChar)
                        {
                            // Characters 3 through 10 are read as eight hex digits, so "00010000"
                            // yields 65536. Convert.ToUInt32 throws on non-hex text or a reply
                            // shorter than 11 characters.
                            periodTime = Convert.ToUInt32(rec.Substring(3, 8), 16);
                            status = Var.NoError;
                        }
                        else
                            return Var.ErrDataFmt;
                    }
                }
                return status;
            }
            else
            {
                ModbusTool.GetModbusCmd(io, ref p, (short)chIndex, Var.REG_DI_PULSE_PERIOD, out address, out mcCount);
                // The value from modReadLong is copied to periodTime whatever status it returns.
                status = ModFun.modReadLong(io, ref p, address, mcCount, out ch, false);
                periodTime = ch;
                return status;
            }
        }
        
        /// <summary>
        /// Works like ReadDIPulsePeriod. hilo indexes HiLoStr for the debug name and picks high or
        /// low level, with DIO_PULSE_HIGH_TIME meaning high.
        /// </summary>
        public static short ReadDIPulseLevelPeriod(CIO io, ref CmdDebug p, int chIndex, int hilo, ref uint levelTime)
        {
            short to_io;
            short from_io;
            short status;
            string cmd, rec;
            ushort address, mcCount;
            uint ch;

            p = new CmdDebug("");
            p.cmdType = DCONprotocol.CMD_DIO;
            p.cmdName = Var.CHStr(chIndex) + "DI_PULSE_" + Var.HiLoStr[hilo] + "LEVEL_PERIOD";

            levelTime = 0;

            if (io.useProtocol < 1)
            { //use_protocolDCON
                cmd = string.Empty;
                rec = string.Empty;

                if (io.module.moduleType == Var.DIO_1000) //digital input
                {
                    // H asks for the high-level time. Any other hilo value sends L.
                    if (hilo == Var.DIO_PULSE_HIGH_TIME)
                        cmd = string.Format("#{0:X2}H{1:X2}", io.netAddress, chIndex);
                    else
                        cmd = string.Format("#{0:X2}L{1:X2}", io.netAddress, chIndex);
                }
                p.cmd = cmd;

                if (io.isOffline)
                {
                    levelTime = 0;
                    status = Var.NoError;
                }
                else
                {
                    status = io.doDCONCmd(p, out to_io, cmd, out rec, out from_io);

                    if (status == Var.NoError)
                    {
                        p.responseTime = from_io;
                        p.rec = rec;
                        if (rec[0] == Val.DCON_DelimiterChar)
                        {
                            levelTime = Convert.ToUInt32(rec.Substring(3, 8), 16);
                            status = Var.NoError;
                        }
                        else
                            return Var.ErrDataFmt;
                    }
                }
                return status;
            }
            else
            {
                // The same high/low test picks between the high-period and low-period registers.
                ModbusTool.GetModbusCmd(io, ref p, (short)chIndex, 
                    hilo == Var.DIO_PULSE_HIGH_TIME ? Var.REG_DI_PULSE_HIGH_PERIOD : Var.REG_DI_PULSE_LOW_PERIOD, 
                    out address, out mcCount);
                status = ModFun.modReadLong(io, ref p, address, mcCount, out ch, false);
                levelTime = ch;
                return status;
            }
        }

        /// <summary>
        /// Unlike the other readers, p is filled in place rather than replaced, so the caller must
        /// pass an existing record. duty is written only on success or offline.
        /// </summary>
        public static short Read_DI_Pulse_Duty(CIO io, ref CmdDebug p, short chIndex, ref float duty)
        {
            short to_io, from_io, status;
            p.cmdType = DCONprotocol.CMD_DIO;
            p.cmdName = Var.CHStr(chIndex) + "DI_PULSE_DUTY";
            if (io.useProtocol < 1)
            {
                string scmd = string.Empty;
                string srec = string.Empty;
                if (io.module.moduleType == Var.DIO_1000)
                {
                    // Uses the "$" prefix with a trailing D, so address 1 and channel 2 give
                    // "$01C02D".
                    scmd = string.Format("${0:X2}C{1:X2}D", io.netAddress, chIndex);
                }
                p.cmd = scmd;
                if (io.isOffline)
                {
                    duty = 0;
                    status = Var.NoError;
                }
                else
                {
                    status = io.doDCONCmd(p, out to_io, p.cmd, out srec, out from_io);
                    if (status == Var.NoError)
                    {
                        p.responseTime = from_io;
                        p.rec = srec;
                        if (srec[0] == Val.DCON_DelimiterChar)
                        {
                            // Four characters from index 3 are parsed as a float using
                            // Var.provider's number format, for example "50.5".
                            duty = System.Convert.ToSingle(srec.Substring(3, 4), Var.provider);
                            status = Var.NoError;
                        }
                        else
                            status = Var.ErrDataFmt;
                    }
                }
            }
            else
            {
                ushort address, mcCount;
                ModbusTool.GetModbusCmd(io, ref p, chIndex, Var.REG_DI_PULSE_DUTY, out address, out mcCount);
                ushort _dutyCycle;
                status = ModFun.modReadInt(io, ref p, address, mcCount, out _dutyCycle);
                if (status == Var.NoError)
                {
                    // The raw register is reinterpreted as a signed 16-bit value before it is
                    // divided by DUTY_FACTOR, so 0xFFFF becomes -1 rather than 65535.
                    duty = (short)_dutyCycle / (Var.DUTY_FACTOR);
                }
            }
            // Both protocol paths return from here; on the DCON path an error status leaves duty
            // unchanged.
            return status;
        }
    }
}
