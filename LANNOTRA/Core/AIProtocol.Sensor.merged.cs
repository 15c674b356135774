// AIProtocol: the sensor-port members (part 017's thermometer window) that only AIProtocol.13.cs,
// AIProtocol.14.2.cs and AIProtocol.15.2.cs held; those files stay out of the build. The bare
// codes here: -1 DCON module, 1 Modbus, 12 bad reply.
using System;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {
		public static short ReScanCH_Sensor(CIO io, ref CmdDebug p, int port)
		{
			short retVal = 0;
			short responseTime = 0;
			short err = 0;
			p.cmdType = 0xb;
			// useProtocol below 1 takes the ASCII path, which returns from inside this block, so
			// only protocol values of 1 and up reach the coil write further down.
			if (io.useProtocol < 1)
			{
				string cmd = string.Empty;
				string rstr = string.Empty;
				if (io.module.moduleType == (short)Var.ModuleType.XN)
				{
					cmd = $"@{io.netAddress:X2}RS{port:X}";
				}
				p.cmd = cmd;
				// Offline nothing is sent and err stays 0, so the reply test below runs on the
				// still-empty rstr and its length check turns that into 12.
				if (!io.isOffline)
				{
					err = io.doDCONCmd(p, ref retVal, p.cmd, ref rstr, ref responseTime);
				}
				if (err == 0)
				{
					p.responseTime = responseTime;
					p.rec = rstr;
					// The length is tested before the first character, so an empty reply gives 12
					// rather than an index error.
					if (rstr.Length > 0 && rstr[0] == '!')
					{
						err = 0;
					}
					else
					{
						err = 12;
					}
				}
				return err;
			}
			p.cmdName = "RE_SCAN_SENSOR_PORT_" + port;
			// The port number is used directly as the coil address, so port 3 writes coil 3.
			ushort coilAddr = (ushort)port;
			err = ModFun.modWriteSingleCoil(io, ref p, coilAddr, true);
			return err;
		}

        #region "[33013D] Get CH_Port UnDefined Sensor Serial Number"
        /// <summary>
        /// Reads a 16-character serial number for a sensor index on a port through the "SNN" query.
        /// The ASCII path sends the port as one hex digit and sensorIndex as two; the Modbus path
        /// reads four input registers. serialNo changes only on success. The return is 0, a
        /// transport code, or 12 for a reply not starting with '!'.
        /// </summary>
        public static short GetCH_UndefinedSensorSerialNo(CIO io, ref CmdDebug p, int port, int sensorIndex, ref string serialNo) {
            short raiseError = 0;
            short responseTime = 0;
            short errCode = 0;
            int cmdIndex = -1;
            string cmdText = string.Empty;
            string rec2 = string.Empty;
            p.cmdType = 0x0A;
            p.cmdName = "PORT_" + port.ToString()+"_NEW_SENSORINDEX_" + sensorIndex.ToString() + "_SERIALNUMBER";
            if (io.useProtocol < 1) {
                string command = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN) {
                    // Address 1, port 2 and sensorIndex 5 give "@01SNN205"; any other module type
                    // leaves the command empty.
                    command = String.Format("@{0:X2}SNN{1:X1}{2:X2}", io.netAddress, port, sensorIndex);
                } else {
                }
                p.cmd = command;
                if (io.hasOfflineCmdList && !io.module.remote8K) {
                }
                if (!io.isOffline) {
                    errCode = io.doDCONCmd(p, ref raiseError, p.cmd, ref rec, ref responseTime);
                }
                if (errCode == 0) {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    // On a reply starting with '!', the serial is the 16 characters after the '!'
                    // and the two address digits, so the reply must be at least 19 characters
                    // long.
                    if (rec[0] == '!') {
                        serialNo = rec.Substring(3, 16);
                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                        }
                        errCode = 0;
                    } else errCode = 12;
                }
            } else {
                ushort[] val = new ushort[4];
                ushort fc = 0x04;
                // Each port spans 80 registers and each sensor 4, starting from 752: port 1,
                // sensor 2 reads registers 840 to 843.
                ushort addr = (ushort)(port * 80 + sensorIndex*4+752);
                errCode = ModFun.modReadRegisters(io, ref p, fc, addr, 4, val);
                if (errCode == 0) {
                    // The first register read is printed last: values {0x1111, 0x2222, 0x3333,
                    // 0x4444} give "4444333322221111".
                    serialNo = string.Format("{0:X4}{1:X4}{2:X4}{3:X4}", val[3], val[2], val[1], val[0]);
                }
            }
            return errCode;
        }
        #endregion

        /// <summary>
        /// Assigns sensorIndex to slot tempIndex on a port. Uses an ASCII "AS" command, or a Modbus
        /// write of one register on the Modbus protocols. Returns 0 or an error code.
        /// </summary>
        public static short AssignedCH_SensorIndex(CIO io, ref CmdDebug p, int port, int tempIndex, int sensorIndex)
        {
            short responitemLength = 0;
            short responseTime = 0;
            short result = 0;

            p.cmdType = 0xb;
            p.cmdName = "PORT_" + port.ToString() + "_ASSIGNED_NEW_SENSORINDEX_" + sensorIndex.ToString();

            if (io.useProtocol < 1)
            {
                string outputData = String.Empty;
                string inputData = String.Empty;

                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // Address 1, port 2, tempIndex 3 and sensorIndex 5 give "@01AS20305": the port
                    // is one hex digit and both indexes are two.
                    outputData = String.Format("@{0:X2}AS{1:X1}{2:X2}{3:X2}", io.netAddress, port, tempIndex, sensorIndex);
                }

                p.cmd = outputData;

                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                }

                if (!io.isOffline)
                    result = io.doDCONCmd(p, ref responitemLength, p.cmd, ref inputData, ref responseTime);

                if (result == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = inputData;

                    // Only the first character is examined; anything other than '!' gives 12.
                    if (inputData[0] == '!')
                    {
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                        }

                        result = 0;
                    }
                    else
                        result = 12;
                }
            }
            else
            {
                // Each port spans 20 registers from 0x200, and tempIndex picks the one within it:
                // port 1, slot 3 writes register 0x200 + 20 + 3 = 0x217 (535).
                UInt16 address = (UInt16)(0x200 + (port * 20) + tempIndex);
                result = ModFun.modWriteInt(io, ref p, address, (short)sensorIndex);
            }
            return result;
        }

        public static short RemoveCH_SensorIndex(CIO io, ref CmdDebug p, int port, int sensorIndex)
        {
            short response_len = 0;
            short responseTime = 0;
            short result = 0;

            p.cmdType = 0xb;
            p.cmdName = "PORT_" + port.ToString() + "_REMOVE_SENSOR_INDEX_" + sensorIndex.ToString();

            if (io.useProtocol < 1)
            {
                string outputData = String.Empty;
                string inputData = String.Empty;

                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    outputData = String.Format("@{0:X2}RM{1:X1}{2:X2}", io.netAddress, port, sensorIndex);
                }

                p.cmd = outputData;

                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                }

                if (!io.isOffline)
                    result = io.doDCONCmd(p, ref response_len, p.cmd, ref inputData, ref responseTime);

                if (result == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = inputData;

                    if (inputData[0] == '!')
                    {
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                        }

                        result = 0;
                    }
                    else
                        result = 12;
                }
            }
            else
            {
                // Coils start at 32 with 20 per port: port 2, index 4 sets coil 32 + 40 + 4 = 76.
                UInt16 address = (UInt16)(32 + (port * 20) + sensorIndex);
                result = ModFun.modWriteSingleCoil(io, ref p, address, true);
            }
            return result;
        }
    }
}
