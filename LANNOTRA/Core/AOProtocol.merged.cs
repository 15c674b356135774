// AOProtocol: the members that only AOProtocol.cs, AOProtocol.cs held,
// merged here because those files repeat the rest of the class and stay out of the build.
using System;

namespace LANNOTRA
{
    public static partial class AOProtocol
    {
        /// <summary>
        /// Packs the arguments into one 9-bit word and sends it in a single write to the address
        /// ModbusTable.GetModbus returns; the write's status is returned unchanged.
        /// </summary>
        public static Int16 SetPowerTrainOutput(CIO io, ref CmdDebug p, Int32 chIndex, Int16 fanID, Int16 direct, Int16 speed, Int16 light)
        {
            Int16 resp = 0;
            p.cmdType = CmdDebug.CT_SET; // for Configure
            p.cmdName = Var.CHStr(chIndex) + "PTO";
            UInt16 ModbusFunc = 0x00;
            UInt16 ModbusAddr = 0x00;
            ModbusTable.GetModbus(io, ref p, ref ModbusFunc, ref ModbusAddr);
            Byte[] outBits = new Byte[16];
            Byte[] destBits = new Byte[16];
            // The four fanID bits from toBinary go reversed into bits 0–3, while the three speed
            // bits keep their order in bits 5–7; only the low bit of direct and light is used.
            Utility.toBinary((UInt16)fanID, 4, destBits);
            outBits[0] = destBits[3];
            outBits[1] = destBits[2];
            outBits[2] = destBits[1];
            outBits[3] = destBits[0];
            outBits[4] = (Byte)(direct & 0x01);
            Utility.toBinary((UInt16)speed, 3, destBits);
            outBits[5] = destBits[0];
            outBits[6] = destBits[1];
            outBits[7] = destBits[2];
            outBits[8] = (Byte)(light & 0x01);
            // With every entry 0 except direct and light set to 1, Val16 is 16 + 256 = 272.
            UInt16 Val16 = 0;
            for (int jj = 0; jj < 9; jj++)
            {
                Val16 += (UInt16)(outBits[jj] << jj);
            }
            resp = ModFun.modWriteInt(io, ref p, ModbusAddr, (Int16)Val16);
            return resp;
        }

        // [CSR_GET_LINE_STATUS]
        public static short Read_AOLineStatus(CIO io,ref CmdDebug p, ref
                        short status, byte[] bitArr) {
            short offset = 0;
            short responseTime = 0;
            short result = 0;
            p.cmdType = -1;
            p.cmdName = "AO_LINESTATUS";
            // Only the DCON command path (useProtocol below 1) is handled; otherwise 13 is
            // returned and nothing is sent.
            if (io.useProtocol < 1) {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN) {
                    // Net address 1 gives $01B for an XN module, or $01S3B for another module in
                    // slot 3.
                    cmd = string.Format("${0:X2}B", io.netAddress);
                } else
                    cmd = string.Format("${0:X2}S{1:X1}B",
                                                io.netAddress, io.slotLocate);
                p.cmd = cmd;
                result = io.doDCONCmd(p, ref offset, cmd, ref rec, ref
                                    responseTime);
                if (result == 0) {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    // After '!', the status is parsed as hex from index 3 and its low aoCh bits
                    // fill bitArr; any other reply gives 12, and a failed doDCONCmd result is
                    // returned as is.
                    if (rec[0] == '!') {
                        status = Convert.ToInt16(rec.Substring(3), 16);
                        Protocol.toBinary((uint)status, io.module.aoCh, bitArr);
                        result = 0;
                    } else
                        result = 12;
                }
            } else {
                result = 13;
            }
            return result;
        }

    }
}
