using System;

namespace LANNOTRA
{
	/// <summary>
	/// This class is the Modbus protocol defined for the SOE configuration.
	/// </summary>
	public static class SOEProtocol
	{
		/// <summary>
		/// Read SOE Power ON / Time Sync / Reset status.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <param name="pwer">Power On status.</param>
		/// <param name="date">DateTime changed status and Restart by reset status.</param>
		/// <returns>Returns the error code.</returns>
		public static short Read_SOE_Power_DateTime_Reset_Status(CIO io, ref CmdDebug p, ref ushort pwer, ref ushort date)
		{
			short errCode = 0;
			string log = string.Empty;
			string log1 = string.Empty;

			p.cmdType = -1;
			p.cmdName = "POWER_DATETIME_RESET_STATUS";

			ushort funCode = 0, addrInput = 6;
			string sAction = string.Empty;
			// When the lookup fails the command is logged as unsupported but still sent with the
			// default address and function code.
			if (ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref addrInput, ref funCode) == false)
			{
				Document.TLog(io.module.ID, p.cmdName + " not supported");
			}
			ushort cmdData = 0;

			// Arguments are passed as address then function code, the reverse of the WiFi calls,
			// which give the function code first.
			errCode = ModFun.modReadInt(io, ref p, addrInput, funCode, ref cmdData);
			if (errCode == 0)
			{
				// One register holds two flags: the high byte is the power-on status and the low
				// byte the date/reset status.
				pwer = (ushort)((cmdData >> 8) & 0x00FF);
				date = (ushort)(cmdData & 0x00FF);

				errCode = 0;
			}

			return errCode;
		}


		/// <summary>
		/// Get SOE date and time.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <param name="year">The current date year.</param>
		/// <param name="month">The current date month.</param>
		/// <param name="day">The current date day.</param>
		/// <param name="hour">The current time hour.</param>
		/// <param name="minute">The current time minute.</param>
		/// <param name="sec">The current time second.</param>
		/// <param name="ms">The current time millisecond.</param>
		/// <returns>Returns the error code.</returns>
		public static short Get_SOE_DateTime(CIO io, ref CmdDebug p, ref ushort year, ref ushort month, ref ushort day, ref ushort hour, ref ushort minute, ref ushort sec, ref ushort ms)
		{
			short errCode = 0;
			string log = string.Empty;
			string log1 = string.Empty;

			p.cmdType = -1;
			p.cmdName = "SOE_DATETIME";

			ushort funCode = 0, addrInput = 6;
			String sAction = String.Empty;
			if (ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref addrInput, ref funCode) == false)
			{
				Document.TLog(io.module.ID, p.cmdName + " not supported");
			}
			ushort[] cmdData = new ushort[4];

			errCode = ModFun.modReadRegisters(io, ref p, addrInput, funCode, 4, cmdData);
			if (errCode == 0)
			{
				// Only the last two digits of the year are kept, e.g. 2024 becomes 24.
				year = (ushort)(cmdData[0 + 0] % 100);
				month = (ushort)((cmdData[0 + 1] >> 8) & 0x00FF);
				day = (ushort)(cmdData[0 + 1] & 0x00FF);

				hour = (ushort)((cmdData[0 + 2] >> 8) & 0x00FF);
				minute = (ushort)(cmdData[0 + 2] & 0x00FF);
				// The fourth register holds seconds and milliseconds together as sec*1000+ms, e.g.
				// 45123 gives 45 s and 123 ms; 59999 is the largest value and fits in a register.
				sec = (ushort)(cmdData[0 + 3] / 1000);
				ms = (ushort)(cmdData[0 + 3] % 1000);

				errCode = 0;
			}

			return errCode;
		}


		/// <summary>
		/// Set SOE date and time.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <param name="year">The current date year.</param>
		/// <param name="month">The current date month.</param>
		/// <param name="day">The current date day.</param>
		/// <param name="hour">The current time hour.</param>
		/// <param name="minute">The current time minute.</param>
		/// <param name="sec">The current time second.</param>
		/// <param name="ms">The current time millisecond.</param>
		/// <returns>Returns the error code.</returns>
		public static short Set_SOE_DateTime(CIO io, ref CmdDebug p, ushort year, ushort month, ushort day, ushort hour, ushort minute, ushort sec, ushort ms)
		{
			short errCode = 0;
			string log = string.Empty;
			string log1 = string.Empty;

			p.cmdType = 11;
			p.cmdName = "SOE_DATETIME";

			ushort funCode = 0, addrInput = 6;
			String sAction = String.Empty;
			if (ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref addrInput, ref funCode) == false)
			{
				Document.TLog(io.module.ID, p.cmdName + " not supported");
			}
			ushort[] cmdData = new ushort[4];
			// Packing mirrors Get_SOE_DateTime: year mod 100, month|day and hour|minute as
			// high|low bytes, then sec*1000+ms.
			cmdData[0] = (ushort)(year % 100);
			cmdData[1] = (ushort)((month << 8) + day);
			cmdData[2] = (ushort)((hour << 8) + minute);
			cmdData[3] = (ushort)((sec * 1000) + ms);

			errCode = ModFun.modWriteRegisters(io, ref p, funCode, 4, cmdData);
			if (errCode == 0)
			{
				errCode = 0;
			}

			return errCode;
		}


		/// <summary>
		/// Read SOE DI status.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <param name="bitArr">Bit array for DI status(each DI occupied one bit) for enble or disble.</param>
		/// <returns>Returns the error code.</returns>
		public static short Read_SOE_DI_Status(CIO io, ref CmdDebug p, byte[] bitArr)
		{
			short errCode = 0;
			string log = string.Empty;
			string log1 = string.Empty;
			ushort cmdData1 = 0, cmdData2 = 0;
			byte[] arr1 = new byte[8];
			byte[] arr2 = new byte[8];

			p.cmdType = -1;
			p.cmdName = "SOE_DI_STATE";

			ushort funCode = 0, addrInput = 6;
			string sAction = string.Empty;
			if (ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref addrInput, ref funCode) == false)
			{
				Document.TLog(io.module.ID, p.cmdName + " not supported");
			}
			ushort cmdData = 0;

			errCode = ModFun.modReadInt(io, ref p, addrInput, funCode, ref cmdData);
			if (errCode == 0)
			{
				// The high byte fills bitArr[0..7] and the low byte bitArr[8..15], so bitArr must
				// hold at least 16 entries.
				cmdData1 = (ushort)((cmdData >> 8) & 0x00FF);
				Protocol.toBinary(cmdData1, 8, arr1);

				for (int i = 0; i < 8; i++)
					bitArr[i] = arr1[i];

				cmdData2 = (ushort)(cmdData & 0x00FF);
				Protocol.toBinary(cmdData2, 8, arr2);

				for (int i = 0; i < 8; i++)
					bitArr[i + 8] = arr2[i];

				errCode = 0;
			}

			return errCode;
		}


		/// <summary>
		/// Read SOE DI Event status.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <param name="bitArr">Bit Array for DI event status(each DI Event occupied one bit) for enble or disble.</param>
		/// <returns>Returns the error code.</returns>
		public static short Read_SOE_DIEvent_Status(CIO io, ref CmdDebug p, byte[] bitArr)
		{
			short errCode = 0;
			string log = string.Empty;
			string log1 = string.Empty;
			ushort cmdData1 = 0, cmdData2 = 0;
			byte[] arr1 = new byte[8];
			byte[] arr2 = new byte[8];

			p.cmdType = -1;
			p.cmdName = "SOE_DI_EVENT";

			ushort funCode = 0, addrInput = 6;
			string sAction = string.Empty;
			if (ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref addrInput, ref funCode) == false)
			{
				Document.TLog(io.module.ID, p.cmdName + " not supported");
			}
			ushort cmdData = 0;

			errCode = ModFun.modReadInt(io, ref p, addrInput, funCode, ref cmdData);
			if (errCode == 0)
			{
				cmdData1 = (ushort)((cmdData >> 8) & 0x00FF);
				Protocol.toBinary(cmdData1, 8, arr1);

				for (int i = 0; i < 8; i++)
					bitArr[i] = arr1[i];

				cmdData2 = (ushort)(cmdData & 0x00FF);
				Protocol.toBinary(cmdData2, 8, arr2);

				for (int i = 0; i < 8; i++)
					bitArr[i + 8] = arr2[i];

				errCode = 0;
			}

			return errCode;
		}


		/// <summary>
		/// Get SOE DI Event edge type.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <param name="bitArr">Bit Array for DI event status(each DI Event occupied one bit) for up edge or down edge.</param>
		/// <returns>Returns the error code.</returns>
		public static short Get_SOE_DIEvent_EdgeType(CIO io, ref CmdDebug p, byte[] bitArr)
		{
			short errCode = 0;
			string log = string.Empty;
			string log1 = string.Empty;
			ushort cmdData1 = 0, cmdData2 = 0;
			byte[] arr1 = new byte[8];
			byte[] arr2 = new byte[8];

			p.cmdType = 10;
			p.cmdName = "SOE_DI_EVENT_EDGE";

			ushort funCode = 0, addrInput = 6;
			string sAction = string.Empty;
			if (ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref addrInput, ref funCode) == false)
			{
				Document.TLog(io.module.ID, p.cmdName + " not supported");
			}
			ushort cmdData = 0;

			errCode = ModFun.modReadInt(io, ref p, addrInput, funCode, ref cmdData);
			if (errCode == 0)
			{

				cmdData1 = (ushort)((cmdData >> 8) & 0x00FF);
				Protocol.toBinary(cmdData1, 8, arr1);

				for (int i = 0; i < 8; i++)
					bitArr[i] = arr1[i];

				cmdData2 = (ushort)(cmdData & 0x00FF);
				Protocol.toBinary(cmdData2, 8, arr2);

				for (int i = 0; i < 8; i++)
					bitArr[i + 8] = arr2[i];

				errCode = 0;
			}

			return errCode;
		}


		/// <summary>
		/// Set SOE DI Event edge type.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <param name="bitArr">Bit Array for edge type(each DI Event occupied one bit) for up edge or down edge.</param>
		/// <returns>Returns the error code.</returns>
		public static short Set_SOE_DIEvent_EdgeType(CIO io, ref CmdDebug p, byte[] bitArr)
		{
			short errCode = 0;
			string log = string.Empty;
			string log1 = string.Empty;
			ushort cmdData1 = 0, cmdData2 = 0;

			p.cmdType = 11;
			p.cmdName = "SOE_DI_EVENT_EDGE";
			ushort funCode = 0, addrInput = 6;
			string sAction = string.Empty;
			if (ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref addrInput, ref funCode) == false)
			{
				Document.TLog(io.module.ID, p.cmdName + " not supported");
			}

			long lData = 0;

			// Only io.module.diCh bits are gathered into the value before it is split into two
			// bytes.
			lData = Utility.BitToLong(bitArr, io.module.diCh);
			cmdData2 = (ushort)(lData & 0x00FF);
			cmdData1 = (ushort)((lData >> 8) & 0x00FF);
			// Swaps the two bytes, so channels 0..7 go out in the high byte, matching the order
			// the read methods unpack.
			lData = (cmdData2 << 8) | cmdData1;

			errCode = ModFun.modWriteInt(io, ref p, funCode, (short)lData);
			if (errCode == 0)
			{
				errCode = 0;
			}

			return errCode;
		}


		/// <summary>
		/// Get SOE DI Event DateTime.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <param name="ch">Select a channel</param>
		/// <param name="year">The current date year.</param>
		/// <param name="month">The current date month.</param>
		/// <param name="day">The current date day.</param>
		/// <param name="hour">The current time hour.</param>
		/// <param name="minute">The current time minute.</param>
		/// <param name="sec">The current time second.</param>
		/// <param name="ms">The current time millisecond.</param>
		/// <returns>Returns the error code.</returns>
		public static short Get_SOE_DIEvent_DateTime(CIO io, ref CmdDebug p, short ch, ref ushort year, ref ushort month, ref ushort day, ref ushort hour, ref ushort minute, ref ushort sec, ref ushort ms)
		{
			short errCode = 0;
			string log = string.Empty;
			string log1 = string.Empty;

			p.cmdType = -1;
			// The command name carries a channel prefix, and the channel also picks the address in
			// GetModbusCmd, so each channel has its own event timestamp.
			p.cmdName = Var.CHStr(ch) + "DI_EVENT_TIME";

			ushort funCode = 0, addrInput = 6;
			String sAction = String.Empty;
			if (ModbusTool.GetModbusCmd(io, ref p, ch, 1, ref addrInput, ref funCode) == false)
			{
				Document.TLog(io.module.ID, p.cmdName + " not supported");
			}
			ushort[] cmdData = new ushort[4];

			errCode = ModFun.modReadRegisters(io, ref p, addrInput, funCode, 4, cmdData);
			if (errCode == 0)
			{
				// Same four-register layout as Get_SOE_DateTime: year mod 100, month|day,
				// hour|minute, then sec*1000+ms.
				year = (ushort)(cmdData[0 + 0] % 100);
				month = (ushort)((cmdData[0 + 1] >> 8) & 0x00FF);
				day = (ushort)(cmdData[0 + 1] & 0x00FF);

				hour = (ushort)((cmdData[0 + 2] >> 8) & 0x00FF);
				minute = (ushort)(cmdData[0 + 2] & 0x00FF);
				sec = (ushort)(cmdData[0 + 3] / 1000);
				ms = (ushort)(cmdData[0 + 3] % 1000);

				errCode = 0;
			}

			return errCode;
		}

	}


}
