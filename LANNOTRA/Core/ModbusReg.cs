/*
 * Holds one Modbus command's name, text, response, record flags, funCode, subCode and address;
 * refAddr starts at 0xFFFF and offset at 1.
 */
using System;

namespace LANNOTRA
{
	public class ModbusReg
	{
		public String cmdName = String.Empty;
		public String cmd = String.Empty;
		public String rec = String.Empty;
		public String recStatus = "-";

		public bool hasRecorded = false;
		public bool hasFile = false;
		public bool hasDefined = false;

		public UInt16 funCode;
		public UInt16 subCode;
		public UInt16 refAddr = 0xFFFF;
		public UInt16 offset = 1;
	}
}
