using System;

namespace LANNOTRA
{
	public class CmdDebug
	{
		// command name
		public string cmdName;
		public string cmd;
		/// <summary>
		/// GetModReg matches entries on this name, and GetDCONReg overwrites it from cmdType and
		/// cmdName.
		/// </summary>
		public String logName = String.Empty;
		// invoke task event or request to update settings
		public int cmdJob = -1;
		public bool needUpdateSetCmd = false;
		// command index
		// to locate this command in command list or cmdJob
		public short cmdType;

		// command initial
		public bool needINIT = false;

		// command-response buffer
		public string rec;

		// command-response buffers
		public byte[] sbuf;
		public byte[] rbuf;

		// command length
		public short sendLen = 0;
		public short recLen = 0;

		// latency between send and rec
		public double startT = 0;
		public double wT = 0;
		public bool latched = false;

		public String endChar = "CR";
		public short endCharMode = 0;
		public bool sendTwice = false;
		public bool byPassMode = false;
		public String originalCmd;

		public String asciiRec;

		public String binaryRec;

		// Service Command Pool ======================
		public bool enableService;
		public bool useSharedMemory;

		public UseDataType dataType;
		public RegType registerType;
		public UInt16 refAddress;
		public UInt16 dataSize;
		public short registerCount;
		public short useTypeCode;
		public bool useDataFormat;

		public long preSendTicks;
		public long sendInterval;
		public short responseTime;
		public bool unsignedData;

		/// <summary>
		/// Strings start empty rather than null, so pool lookups can compare them on a fresh
		/// object. sbuf and rbuf stay null until assigned.
		/// </summary>
		public CmdDebug(String name)
		{
			cmdName = name;
			logName = String.Empty;
			cmd = String.Empty;
			rec = String.Empty;
			asciiRec = String.Empty;
			originalCmd = String.Empty;
			cmdType = 0;

			preSendTicks = 0;
			sendInterval = 0;
			responseTime = 0;

			useSharedMemory = false;
			binaryRec = String.Empty;
		}

		public void Reset()
		{
		}
	}
}
