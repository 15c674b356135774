/*
 * Reads and writes single device registers through ModFun.modReadInt and ModFun.modWriteInt, one
 * static method per register or action, each taking a CIO connection and a CmdDebug by ref. Every
 * method except FindDeltaS replaces the caller's CmdDebug with a fresh one, sets its cmdType and
 * (mostly) cmdName, then makes one register access at a fixed or given address. FindDeltaS keeps
 * the caller's object and makes three accesses in a row. Reads use function code 0x03 and copy the
 * unsigned register into a short output only when the call returns 0, so on failure the caller's
 * variable keeps its old value. Each method returns the status of its last ModFun call.
 */
namespace LANNOTRA
{
	/// <summary>
	/// The class is stateless, so the methods can be called in any order; the device state they
	/// read or change lives only in the registers.
	/// </summary>
	public class Delta
	{
		/// <summary>
		/// MotoStart and MotoStop write to the same register 0x2000 and differ only in the value
		/// written, 18 or 1.
		/// </summary>
		public static short MotoStart(LANNOTRA.CIO io, ref  LANNOTRA.CmdDebug p)
		{
			short ret = 0;
			p = new LANNOTRA.CmdDebug("");
			p.cmdType = 2;
			p.cmdName = "START_MOTOR";

			ushort addr = (ushort) (0x2000);
			ret = LANNOTRA.ModFun.modWriteInt(io, ref p, addr, 18);
			if (ret == 0)
			{
				ret = 0;
			}
			return ret;
		}
		
		public static short MotoStop(LANNOTRA.CIO io, ref  LANNOTRA.CmdDebug p)
		{
			short ret = 0;
			p = new LANNOTRA.CmdDebug("");
			p.cmdType = 2;
			p.cmdName = "STOP_MOTOR";

			ushort addr = (ushort) (0x2000);
			ret = LANNOTRA.ModFun.modWriteInt(io, ref p, addr, 1);
			if (ret == 0)
			{
				ret = 0;
			}
			return ret;
		}
		
		/// <summary>
		/// The frequency is written to 0x2001 exactly as given, with no scaling or range check, and
		/// GetFreq reads the same register back.
		/// </summary>
		public static short SetFreq(LANNOTRA.CIO io, ref  LANNOTRA.CmdDebug p, short freq)
		{
			short ret = 0;
			p = new LANNOTRA.CmdDebug("");

			p.cmdType = 2;
			p.cmdName = "MOTOR_FREQ";

			ushort addr = (ushort)0x2001;
			ret = LANNOTRA.ModFun.modWriteInt(io, ref p, addr, freq);
			if (ret == 0)
			{
				ret = 0;
			}
			return ret;
		}
		
		public static short GetFreq(LANNOTRA.CIO io, ref  LANNOTRA.CmdDebug p, ref short freq)
		{
			short ret = 0;
			p = new LANNOTRA.CmdDebug("");

			p.cmdType = -1;
			p.cmdName = "MOTOR_FREQ";

			ushort addr = (ushort)0x2001;
			ushort func = (ushort)0x03;
			
			ushort aFreq = 0;
			ret = LANNOTRA.ModFun.modReadInt(io, ref p, func, addr, ref aFreq);
			if (ret == 0)
			{
				// The register is unsigned, so raw values above 32767 wrap negative in this cast;
				// for example, 0xFFFF becomes -1.
				freq = (short)aFreq;
				ret = 0;
			}
			return ret;
		}
		
		/// <summary>
		/// Reads any register the caller names, using function 0x03. iVal changes only when the
		/// read returns 0.
		/// </summary>
		public static short ReadIntReg(LANNOTRA.CIO io, ref  LANNOTRA.CmdDebug p, ushort refAddr, ref short iVal)
		{
			short ret = 0;
			p = new LANNOTRA.CmdDebug("");

			p.cmdType =CmdDebug.CT_SET;
			p.cmdName = "READ_INT_REG";

			ushort func = 0x03;
			ushort aIVal = 0;
			ret = LANNOTRA.ModFun.modReadInt(io, ref p, func, refAddr, ref  aIVal);
			
			if (ret == 0)
			{
				iVal = (short) aIVal;
			}
			return ret;
		}
		
		/// <summary>
		/// Writes iVal to any register and returns the write status directly, with no
		/// post-processing.
		/// </summary>
		public static short WriteIntReg(LANNOTRA.CIO io, ref  LANNOTRA.CmdDebug p, ushort refAddr, short iVal)
		{
			short ret = 0;
			p = new LANNOTRA.CmdDebug("");

			p.cmdType = -1;
			p.cmdName = "READ_INT_REG";

			ret = LANNOTRA.ModFun.modWriteInt(io, ref p, refAddr, iVal);
			return ret;
		}

		/// <summary>
		/// Reads register 0 into id and register 1 into currentSpec, then writes 4 to 0x0200. The
		/// three steps run in order whatever the earlier ones return, and only the final write's
		/// status is returned. A failed read can therefore still yield 0 while its output stays
		/// unchanged. p is not recreated here, so the caller must pass an existing CmdDebug.
		/// </summary>
		public static short FindDeltaS(LANNOTRA.CIO io, ref LANNOTRA.CmdDebug p, ref short id, ref double currentSpec)
		{
			short ret = -1;
			p.cmdType = 100;
			p.cmdName = "Delta_ID";

			ushort func = 0x03;
			ushort aData = 0;

			ret = LANNOTRA.ModFun.modReadInt(io, ref p, func, 0, ref aData);
			if (ret == 0)
			{
				id = (short) aData;
			}

			ret = LANNOTRA.ModFun.modReadInt(io, ref p, func, 1, ref aData);
			if (ret == 0)
			{
				// The 100.0 literal forces floating-point division, so a raw value of 250 gives
				// 2.5 rather than being truncated to 2.
				currentSpec = aData/100.0;
			}

			ret = LANNOTRA.ModFun.modWriteInt(io, ref p, 0x0200, 4);
			return ret;
		}

		/// <summary>
		/// Writes mode to 0x0201, the register that GetControlMode reads back. cmdName is not set,
		/// so it keeps whatever the CmdDebug constructor gave it.
		/// </summary>
		public static short SetControlMode(LANNOTRA.CIO io, ref LANNOTRA.CmdDebug p, short mode)
		{
			short ret = 0;
			p = new LANNOTRA.CmdDebug("");

			p.cmdType = CmdDebug.CT_SET;
			ret = LANNOTRA.ModFun.modWriteInt(io, ref p, 0x0201, mode);
			return ret;
		}

		public static short GetControlMode(LANNOTRA.CIO io, ref LANNOTRA.CmdDebug p, ref short mode)
		{
			short ret = 0;
			p = new LANNOTRA.CmdDebug("");

			p.cmdType = CmdDebug.CT_GET;

			ushort addr = (ushort)0x0201;
			ushort func = (ushort)0x03;
			
			ushort aMode = 0;
			ret = LANNOTRA.ModFun.modReadInt(io, ref p, func, addr, ref aMode);
			if (ret == 0)
			{
				mode = (short)aMode;
				ret = 0;
			}
			return ret;
		}

		/// <summary>
		/// GetErrorCode through GetCounter read the consecutive registers 0x2100 to 0x210A, one
		/// modReadInt call per method. A caller that wants several of these values needs one call
		/// for each.
		/// </summary>
		public static short GetErrorCode(LANNOTRA.CIO io, ref LANNOTRA.CmdDebug p, ref short err)
		{
			short ret = 0;
			p = new LANNOTRA.CmdDebug("");

			p.cmdType = -1;
			p.cmdName = "MOTOR_FREQ";

			// 0x2100 is the first register of the read-only block used by the getters below.
			ushort addr = (ushort)0x2100;
			ushort func = (ushort)0x03;
			
			ushort aErr = 0;
			ret = LANNOTRA.ModFun.modReadInt(io, ref p, func, addr, ref aErr);

			if (ret == 0)
			{
				err = (short)aErr;
				ret = 0;
			}
			return ret;
		}

		public static short GetACStatus(LANNOTRA.CIO io, ref LANNOTRA.CmdDebug p, ref short status)
		{
			short ret = 0;
			p = new LANNOTRA.CmdDebug("");

			p.cmdType = -1;
			p.cmdName = "MOTOR_FREQ";

			ushort addr = (ushort)0x2101;
			ushort func = (ushort)0x03;
			
			ushort aStatus = 0;
			ret = LANNOTRA.ModFun.modReadInt(io, ref p, func, addr, ref aStatus);

			if (ret == 0)
			{
				status = (short)aStatus;
				ret = 0;
			}
			return ret;
		}

		public static short GetCmdFreq(LANNOTRA.CIO io, ref LANNOTRA.CmdDebug p, ref short freq)
		{
			short ret = 0;
			p = new LANNOTRA.CmdDebug("");

			p.cmdType = -1;
			p.cmdName = "MOTOR_FREQ";

			ushort addr = (ushort)0x2102;
			ushort func = (ushort)0x03;
			
			ushort aFreq = 0;
			ret = LANNOTRA.ModFun.modReadInt(io, ref p, func, addr, ref aFreq);

			if (ret == 0)
			{
				freq = (short)aFreq;
				ret = 0;
			}
			return ret;
		}

		public static short GetOutFreq(LANNOTRA.CIO io, ref LANNOTRA.CmdDebug p, ref short freq)
		{
			short ret = 0;
			p = new LANNOTRA.CmdDebug("");

			p.cmdType = -1;
			p.cmdName = "MOTOR_FREQ";

			ushort addr = (ushort)0x2103;
			ushort func = (ushort)0x03;
			
			ushort aFreq = 0;
			ret = LANNOTRA.ModFun.modReadInt(io, ref p, func, addr, ref aFreq);

			if (ret == 0)
			{
				freq = (short)aFreq;
				ret = 0;
			}
			return ret;
		}

		public static short GetOutAmp(LANNOTRA.CIO io, ref LANNOTRA.CmdDebug p, ref short amp)
		{
			short ret = 0;
			p = new LANNOTRA.CmdDebug("");

			p.cmdType = -1;
			p.cmdName = "MOTOR_FREQ";

			ushort addr = (ushort)0x2104;
			ushort func = (ushort)0x03;
			
			ushort aAmp = 0;
			ret = LANNOTRA.ModFun.modReadInt(io, ref p, func, addr, ref aAmp);
			if (ret == 0)
			{
				amp = (short)aAmp;
				ret = 0;
			}
			return ret;
		}

		/// <summary>
		/// Returns the raw register value with no scaling, so any unit conversion is left to the
		/// caller.
		/// </summary>
		public static short GetBusV(LANNOTRA.CIO io, ref LANNOTRA.CmdDebug p, ref short v)
		{
			short ret = 0;
			p = new LANNOTRA.CmdDebug("");

			p.cmdType = -1;
			p.cmdName = "MOTOR_FREQ";

			ushort addr = (ushort)0x2105;
			ushort func = (ushort)0x03;
			
			ushort aV = 0;
			ret = LANNOTRA.ModFun.modReadInt(io, ref p, func, addr, ref aV);
			
			if (ret == 0)
			{
				v = (short)aV;
				ret = 0;
			}
			return ret;
		}

		public static short GetOutV(LANNOTRA.CIO io, ref LANNOTRA.CmdDebug p, ref short v)
		{
			short ret = 0;
			p = new LANNOTRA.CmdDebug("");

			p.cmdType = -1;
			p.cmdName = "MOTOR_FREQ";

			ushort addr = (ushort)0x2106;
			ushort func = (ushort)0x03;
			
			ushort aV = 0;
			ret = LANNOTRA.ModFun.modReadInt(io, ref p, func, addr, ref aV);

			if (ret == 0)
			{
				v = (short)aV;
				ret = 0;
			}
			return ret;
		}

		public static short GetMultiSpeed(LANNOTRA.CIO io, ref LANNOTRA.CmdDebug p, ref short speedCnt)
		{
			short ret = 0;
			p = new LANNOTRA.CmdDebug("");

			p.cmdType = -1;
			p.cmdName = "MOTOR_FREQ";

			ushort addr = (ushort)0x2107;
			ushort func = (ushort)0x03;
			
			ushort aSpeedCnt = 0;
			ret = LANNOTRA.ModFun.modReadInt(io, ref p, func, addr, ref aSpeedCnt);

			if (ret == 0)
			{
				speedCnt = (short)aSpeedCnt;
				ret = 0;
			}
			return ret;
		}

		public static short GetPLCSpeedCnt(LANNOTRA.CIO io, ref LANNOTRA.CmdDebug p, ref short speedCnt)
		{
			short ret = 0;
			p = new LANNOTRA.CmdDebug("");

			p.cmdType = -1;
			p.cmdName = "MOTOR_FREQ";

			ushort addr = (ushort)0x2108;
			ushort func = (ushort)0x03;
			
			ushort aSpeedCnt = 0;
			ret = LANNOTRA.ModFun.modReadInt(io, ref p, func, addr, ref aSpeedCnt);

			if (ret == 0)
			{
				speedCnt = (short)aSpeedCnt;
				ret = 0;
			}
			return ret;
		}

		public static short GetPLCTime(LANNOTRA.CIO io, ref LANNOTRA.CmdDebug p, ref short time)
		{
			short ret = 0;
			p = new LANNOTRA.CmdDebug("");

			p.cmdType = -1;
			p.cmdName = "MOTOR_FREQ";

			ushort addr = (ushort)0x2109;
			ushort func = (ushort)0x03;
			
			ushort aTime = 0;
			ret = LANNOTRA.ModFun.modReadInt(io, ref p, func, addr, ref aTime);
			if (ret == 0)
			{
				time = (short)aTime;
				ret = 0;
			}
			return ret;
		}

		/// <summary>
		/// 0x210A is the last register in the block; a count above 32767 comes back negative
		/// because of the short cast.
		/// </summary>
		public static short GetCounter(LANNOTRA.CIO io, ref LANNOTRA.CmdDebug p, ref short cnt)
		{
			short ret = 0;
			p = new LANNOTRA.CmdDebug("");

			p.cmdType = -1;
			p.cmdName = "MOTOR_FREQ";

			ushort addr = (ushort)0x210A;
			ushort func = (ushort)0x03;
			
			ushort aCnt = 0;
			ret = LANNOTRA.ModFun.modReadInt(io, ref p, func, addr, ref aCnt);

			if (ret == 0)
			{
				cnt = (short)aCnt;
				ret = 0;
			}
			return ret;
		}
	}
	
}
