/*
 * Reads and writes single registers of a device over the CIO link by delegating to
 * ModFun.modReadInt and ModFun.modWriteInt, with one static method per register or command. Each
 * method builds a CmdDebug record, sets its cmdType and, in most methods, its cmdName, then passes
 * it to the ModFun call by reference, so the caller gets back both a status code and that record.
 * A status of 0 is treated as success, and only then are read values copied into the caller's ref
 * argument. The class holds no state, so the methods can be called in any order.
 */
using System.Windows.Forms;

namespace LANNOTRA
{
	public class Delta
	{
		/// <summary>
		/// Writes 18 to register 0x2000. MotoStop writes 1 to the same register, so whichever of
		/// the two runs last sets the value held there. The caller's p is replaced by a new
		/// CmdDebug rather than modified.
		/// </summary>
		public static short MotoStart(CIO io, ref CmdDebug p)
		{
			short result = 0;
			p = new CmdDebug("");
			p.cmdType = 2;
			p.cmdName = "START_MOTOR";
			ushort controlAddr = 0x2000;
			// Any nonzero status from modWriteInt is returned to the caller unchanged.
			result = ModFun.modWriteInt(io, ref p, controlAddr, 18);
			if (result == 0)
				result = 0;
			return result;
		}
		public static short MotoStop(CIO io, ref CmdDebug p)
		{
			short result = 0;
			p = new CmdDebug("");
			p.cmdType = 2;
			p.cmdName = "STOP_MOTOR";
			ushort controlAddr = 0x2000;
			result = ModFun.modWriteInt(io, ref p, controlAddr, 1);
			if (result == 0)
				result = 0;
			return result;
		}
		/// <summary>
		/// Writes freq to register 0x2001, which is the same register GetFreq reads back.
		/// </summary>
		public static short SetFreq(CIO io, ref CmdDebug p, short freq)
		{
			short result = 0;
			p = new CmdDebug("");
			p.cmdType = 2;
			p.cmdName = "MOTOR_FREQ";
			ushort controlAddr = 0x2001;
			result = ModFun.modWriteInt(io, ref p, controlAddr, freq);
			if (result == 0)
				result = 0;
			return result;
		}
		/// <summary>
		/// Reads register 0x2001 with register type 3 and tags the record with cmdType -1, while
		/// SetFreq uses cmdType 2.
		/// </summary>
		public static short GetFreq(CIO io, ref CmdDebug p, ref short freq)
		{
			short result = 0;
			p = new CmdDebug("");
			p.cmdType = -1;
			p.cmdName = "MOTOR_FREQ";
			ushort controlAddr = 0x2001;
			ushort regType = 3;
			ushort retVal = 0;
			result = ModFun.modReadInt(io, ref p, regType, controlAddr, ref retVal);
			if (result == 0)
			{
				// The cast keeps the 16 bits, so a raw register value above 32767 comes out
				// negative; for example, 40000 becomes -25536.
				freq = (short)retVal;
				result = 0;
			}
			return result;
		}
		/// <summary>
		/// Reads any address with register type 3. If the read fails, iVal keeps whatever value the
		/// caller passed in.
		/// </summary>
		public static short ReadIntReg(CIO io, ref CmdDebug p, ushort refAddr, ref short iVal)
		{
			short result = 0;
			p = new CmdDebug("");
			p.cmdType = 11;
			p.cmdName = "READ_INT_REG";
			ushort regType = 3;
			ushort retVal = 0;
			result = ModFun.modReadInt(io, ref p, regType, refAddr, ref retVal);
			if (result == 0)
				iVal = (short)retVal;
			return result;
		}
		/// <summary>
		/// Writes iVal to any address through the same write path that the motor commands use.
		/// </summary>
		public static short WriteIntReg(CIO io, ref CmdDebug p, ushort refAddr, short iVal)
		{
			short result = 0;
			p = new CmdDebug("");
			p.cmdType = -1;
			p.cmdName = "READ_INT_REG";
			result = ModFun.modWriteInt(io, ref p, refAddr, iVal);
			return result;
		}

		/// <summary>
		/// Unlike the other methods, this one does not allocate p, so the caller must pass a
		/// non-null CmdDebug. Its cmdType and cmdName are overwritten, and the same object is
		/// passed to all three ModFun calls.
		/// </summary>
		public static short FindDeltaS(CIO io, ref CmdDebug p, ref short id, ref double currentSpec)
		{
			short result = -1;
			p.cmdType = 100;
			p.cmdName = "Delta_ID";
			ushort regType=3;
			ushort retVal = 0;
			// Register 0 supplies id. It is assigned only when this read succeeds.
			result = ModFun.modReadInt(io, ref p, regType, 0, ref retVal);
			if (result == 0)
				id = (short)retVal;
			// retVal is reused. currentSpec is set only when this second read succeeds, so a stale
			// value left over from the first read is never used.
			result = ModFun.modReadInt(io, ref p, regType, 1, ref retVal);
			// The raw value is in hundredths; for example, 1234 gives 12.34.
			if (result == 0)
				currentSpec = retVal / 100.0;
			// The method returns the status of this final write alone. A failed read shows up only
			// as an id or currentSpec that was left unchanged.
			result = ModFun.modWriteInt(io, ref p, 0x200, 4);
			return result;
		}
		/// <summary>
		/// Writes mode to register 0x201, which GetControlMode reads back. cmdName is not set here.
		/// </summary>
		public static short SetControlMode(CIO io, ref CmdDebug p, short mode)
		{
			short result = 0;
			p = new CmdDebug("");
			p.cmdType = 11;
			result = ModFun.modWriteInt(io, ref p, 0x201, mode);
			return result;
		}
		public static short GetControlMode(CIO io, ref CmdDebug p, ref short mode)
		{
			short result = 0;
			p = new CmdDebug("");
			p.cmdType = 10;
			ushort controlAddr = 0x201;
			ushort regType = 3;
			ushort retVal = 0;
			result = ModFun.modReadInt(io, ref p, regType, controlAddr, ref retVal);
			if (result == 0)
			{
				mode = (short)retVal;
				result = 0;
			}
			return result;
		}
		/// <summary>
		/// This method and the readers below it cover consecutive registers from 0x2100 to 0x210A.
		/// Each reads one register per call with register type 3, and each writes its ref argument
		/// only on a 0 status. The same cast to short applies to all of them.
		/// </summary>
		public static short GetErrorCode(CIO io, ref CmdDebug p, ref short err)
		{
			short result = 0;
			p = new CmdDebug("");
			p.cmdType = -1;
			p.cmdName = "MOTOR_FREQ";
			ushort controlAddr = 0x2100;
			ushort regType = 3;
			ushort retVal = 0;
			result = ModFun.modReadInt(io, ref p, regType, controlAddr, ref retVal);
			if (result == 0)
			{
				err = (short)retVal;
				result = 0;
			}
			return result;
		}
		public static short GetACStatus(CIO io, ref CmdDebug p, ref short status)
		{
			short result = 0;
			p = new CmdDebug("");
			p.cmdType = -1;
			p.cmdName = "MOTOR_FREQ";
			// Register 0x2101, the one after the error code register.
			ushort controlAddr = 0x2101;
			ushort regType = 3;
			ushort retVal = 0;
			result = ModFun.modReadInt(io, ref p, regType, controlAddr, ref retVal);
			if (result == 0)
			{
				status = (short)retVal;
				result = 0;
			}
			return result;
		}
		public static short GetCmdFreq(CIO io, ref CmdDebug p, ref short freq)
		{
			short result = 0;
			p = new CmdDebug("");
			p.cmdType = -1;
			p.cmdName = "MOTOR_FREQ";
			// Register 0x2102 is separate from 0x2001, the register that SetFreq writes and
			// GetFreq reads.
			ushort controlAddr = 0x2102;
			ushort regType = 3;
			ushort retVal = 0;
			result = ModFun.modReadInt(io, ref p, regType, controlAddr, ref retVal);
			if (result == 0)
			{
				freq = (short)retVal;
				result = 0;
			}
			return result;
		}
		public static short GetOutFreq(CIO io, ref CmdDebug p, ref short freq)
		{
			short result = 0;
			p = new CmdDebug("");
			p.cmdType = -1;
			p.cmdName = "MOTOR_FREQ";
			ushort controlAddr = 0x2103;
			ushort regType = 3;
			ushort retVal = 0;
			result = ModFun.modReadInt(io, ref p, regType, controlAddr, ref retVal);
			if (result == 0)
			{
				freq = (short)retVal;
				result = 0;
			}
			return result;
		}
		public static short GetOutAmp(CIO io, ref CmdDebug p, ref short amp)
		{
			short result = 0;
			p = new CmdDebug("");
			p.cmdType = -1;
			p.cmdName = "MOTOR_FREQ";
			ushort controlAddr = 0x2104;
			ushort regType = 3;
			ushort retVal = 0;
			result = ModFun.modReadInt(io, ref p, regType, controlAddr, ref retVal);
			if (result == 0)
			{
				amp = (short)retVal;
				result = 0;
			}
			return result;
		}
		public static short GetBusV(CIO io, ref CmdDebug p, ref short v)
		{
			short result = 0;
			p = new CmdDebug("");
			p.cmdType = -1;
			p.cmdName = "MOTOR_FREQ";
			ushort controlAddr = 0x2105;
			ushort regType = 3;
			ushort retVal = 0;
			result = ModFun.modReadInt(io, ref p, regType, controlAddr, ref retVal);
			if (result == 0)
			{
				v = (short)retVal;
				result = 0;
			}
			return result;
		}
		public static short GetOutV(CIO io, ref CmdDebug p, ref short v)
		{
			short result = 0;
			p = new CmdDebug("");
			p.cmdType = -1;
			p.cmdName = "MOTOR_FREQ";
			ushort controlAddr = 0x2106;
			ushort regType = 3;
			ushort retVal = 0;
			result = ModFun.modReadInt(io, ref p, regType, controlAddr, ref retVal);
			if (result == 0)
			{
				v = (short)retVal;
				result = 0;
			}
			return result;
		}
		/// <summary>
		/// The values at 0x2107 and 0x2108 are returned raw, with no scaling applied.
		/// </summary>
		public static short GetMultiSpeed(CIO io, ref CmdDebug p, ref short speedCnt)
		{
			short result = 0;
			p = new CmdDebug("");
			p.cmdType = -1;
			p.cmdName = "MOTOR_FREQ";
			ushort controlAddr = 0x2107;
			ushort regType = 3;
			ushort retVal = 0;
			result = ModFun.modReadInt(io, ref p, regType, controlAddr, ref retVal);
			if (result == 0)
			{
				speedCnt = (short)retVal;
				result = 0;
			}
			return result;
		}
		public static short GetPLCSpeedCnt(CIO io, ref CmdDebug p, ref short speedCnt)
		{
			short result = 0;
			p = new CmdDebug("");
			p.cmdType = -1;
			p.cmdName = "MOTOR_FREQ";
			ushort controlAddr = 0x2108;
			ushort regType = 3;
			ushort retVal = 0;
			result = ModFun.modReadInt(io, ref p, regType, controlAddr, ref retVal);
			if (result == 0)
			{
				speedCnt = (short)retVal;
				result = 0;
			}
			return result;
		}
		public static short GetPLCTime(CIO io, ref CmdDebug p, ref short time)
		{
			short result = 0;
			p = new CmdDebug("");
			p.cmdType = -1;
			p.cmdName = "MOTOR_FREQ";
			ushort controlAddr = 0x2109;
			ushort regType = 3;
			ushort retVal = 0;
			result = ModFun.modReadInt(io, ref p, regType, controlAddr, ref retVal);
			if (result == 0)
			{
				time = (short)retVal;
				result = 0;
			}
			return result;
		}
		/// <summary>
		/// Register 0x210A is the last one in the block read by this class.
		/// </summary>
		public static short GetCounter(CIO io, ref CmdDebug p, ref short cnt)
		{
			short result = 0;
			p = new CmdDebug("");
			p.cmdType = -1;
			p.cmdName = "MOTOR_FREQ";
			ushort controlAddr = 0x210A;
			ushort regType = 3;
			ushort retVal = 0;
			result = ModFun.modReadInt(io, ref p, regType, controlAddr, ref retVal);
			if (result == 0)
			{
				cnt = (short)retVal;
				result = 0;
			}
			return result;
		}
	}
}
