// AIProtocol: AI calibration commands, reload, calibration status, zero and span (AICaliCtrl); brought in from AIProtocol.17.cs.
using System;
using System.Threading;
using System.IO.Ports;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {

        /// <summary>
        /// Sends the DCON "$AAS1" reload command. Modbus returns 13. Any protocol not listed falls
        /// through and returns 0 without sending anything.
        /// </summary>
        public static short ReloadCalibration(CIO io, ref CmdDebug p)
        {
            short ret = 0;
            short len = 0;
            // status receives the response time from doDCONCmd and is copied to p.responseTime on
            // success. It is not related to the status parameter that SetCalibrationStatus takes.
            short status = 0;

            // The command type and name are set before the protocol switch, so p is labeled even
            // when no command is sent.
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "RELOAD_AI_CALIBRATION";

            // Values -1 and 0 take the DCON text path, and 1 and 3 return 13 at once. Any other
            // value leaves ret at 0.
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string c = string.Empty;
                    string resp = string.Empty;

                    // Only XN modules get a command string. For any other module type c stays
                    // empty, and the empty string still goes to doDCONCmd.
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // For example, netAddress 1 gives "$01S1". X2 pads the address to two hex
                        // digits.
                        c = string.Format("${0:X2}S1", io.netAddress);
                    }

                    p.cmd = c;
                    ret = io.doDCONCmd(p, ref len, c, ref resp, ref status);

                    // resp is examined only when the transfer returned 0. A nonzero transfer code
                    // is returned unchanged.
                    if (ret == 0)
                    {
                        p.responseTime = status;

                        // A transfer that succeeds but whose reply does not start with '!' is
                        // reported as 12.
                        if (resp[0] != '!')
                        {
                            ret = 12;
                        }
                    }
                    break; //end io.useProtocol DCON
                case 1:
                case 3:
                    // Protocols 1 and 3 send nothing and return 13.
                    ret = 13;
                    break;
            } //end io.useProtocol

            return ret;
        }

        /// <summary>
        /// Sends "~AAE" plus one hex digit for status. Only DCON is handled. Any protocol not
        /// listed returns 0.
        /// </summary>
        public static short SetCalibrationStatus(CIO io, ref CmdDebug p, short status)
        {
            short ret = 0;
            short len = 0;
            short responseTime = 0;

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "AI_ENABLE_CALIBRATION";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string c = string.Empty;
                    string resp = string.Empty;

                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // For example, address 0x0A and status 1 give "~0AE1". X1 sets a minimum
                        // of one digit, so status values above 15 widen the field.
                        c = string.Format("~{0:X2}E{1:X1}", io.netAddress, status);
                    }

                    p.cmd = c;
                    ret = io.doDCONCmd(p, ref len, c, ref resp, ref responseTime);

                    if (ret == 0)
                    {
                        p.responseTime = responseTime;

                        if (resp[0] != '!')
                        {
                            ret = 12;
                        }
                    }
                    break; //end io.useProtocol DCON
                case 1:
                case 3:
                    ret = 13;
                    break;
            } //end io.useProtocol

            return ret;
        }

        /// <summary>
        /// Runs zero calibration. A chIndex of -1 means the whole module ("$AA1"); otherwise a
        /// per-channel "C" command is used.
        /// </summary>
        public static short SetAIZeroCalibration(CIO io, ref CmdDebug p, short chIndex)
        {
            short ret = 0;
            short len = 0;
            short responseTime = 0;

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "AI_ZERO_CALIBRATION";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string c = string.Empty;
                    string resp = string.Empty;

                    // The model checks below use IndexOf, so any ID that contains 7019, 7005 or
                    // 7015 as a substring takes the swapped digit.
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        if (chIndex == -1)
                        {
                            // For example, address 2 gives "$021".
                            c = string.Format("${0:X2}1", io.netAddress);
                        }
                        else
                        {
                            // These models have the zero and span command digits swapped compared
                            // with other modules. SetAISpanCalibration mirrors this swap.
                            if (io.module.ID.IndexOf("7019") >= 0
                                || io.module.ID.IndexOf("7005") >= 0
                                || io.module.ID.IndexOf("7015") >= 0)
                                c = string.Format("${0:X2}0C{1:X1}", io.netAddress, chIndex);
                            else
                                c = string.Format("${0:X2}1C{1:X1}", io.netAddress, chIndex);
                        }
                    }

                    // For address 1 and channel 3, the zero command is "$010C3" on the listed
                    // models and "$011C3" on the rest.
                    p.cmd = c;
                    ret = io.doDCONCmd(p, ref len, c, ref resp, ref responseTime);

                    if (ret == 0)
                    {
                        p.responseTime = responseTime;

                        if (resp[0] != '!')
                        {
                            ret = 12;
                        }
                    }
                    break; //end io.useProtocol DCON
                case 1:
                case 3:
                    ret = 13;
                    break;
            } //end io.useProtocol

            return ret;
        }

        /// <summary>
        /// Runs span calibration. A chIndex of -1 sends "$AA0". The per-channel digit is the
        /// reverse of the zero command for each model group.
        /// </summary>
        public static short SetAISpanCalibration(CIO io, ref CmdDebug p, short chIndex)
        {
            short ret = 0;
            short len = 0;
            short responseTime = 0;

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "AI_SPAN_CALIBRATION";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string c = string.Empty;
                    string resp = string.Empty;

                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        if (chIndex == -1)
                        {
                            // For example, address 2 gives "$020". This is the digit the
                            // module-wide zero command does not use.
                            c = string.Format("${0:X2}0", io.netAddress);
                        }
                        else
                        {
                            // For address 1 and channel 3, span sends "$011C3" on the listed
                            // models and "$010C3" on the rest, the opposite pairing from
                            // SetAIZeroCalibration.
                            if (io.module.ID.IndexOf("7019") >= 0
                                || io.module.ID.IndexOf("7005") >= 0
                                || io.module.ID.IndexOf("7015") >= 0)
                                c = string.Format("${0:X2}1C{1:X1}", io.netAddress, chIndex);
                            else
                                c = string.Format("${0:X2}0C{1:X1}", io.netAddress, chIndex);
                        }
                    }

                    p.cmd = c;
                    ret = io.doDCONCmd(p, ref len, c, ref resp, ref responseTime);

                    if (ret == 0)
                    {
                        // As in the other calibration methods, the response time is stored only
                        // after a successful transfer. A reply that does not start with '!' turns
                        // the result into 12.
                        p.responseTime = responseTime;

                        if (resp[0] != '!')
                        {
                            ret = 12;
                        }
                    }
                    break; //end io.useProtocol DCON
                case 1:
                case 3:
                    ret = 13;
                    break;
            } //end io.useProtocol

            return ret;
        }
    }
}
