/*
 * Describes one I/O module: identity and firmware strings, channel counts for each kind, channel
 * patterns, alarm points, watchdog and slot settings, and its service command list. Scalar fields
 * have defaults such as -1 for moduleType and useDataFormat, and the arrays and sub-objects are
 * set up as shown below.
 */
using System;
using System.Collections;

namespace LANNOTRA
{
	public class IOStruct : CollectionBase
	{
		public bool hasHardwareConfig = false;
		public bool hardwareConfigBit = false;

		public String Firmware;
		public Int32 hVersion = 0;
		public String ParentFirmware;
		public String ID = String.Empty;
		public String Aliases = String.Empty;
		public String reName = String.Empty;
		public String errID = String.Empty;
		public Int16 moduleType = -1;
		public Int16 supportedProtocol;
		public Int16 serviceCnt;

		public Int16 diCh;
		public Int16 diCntDataSize;
		public Int16 doCh;
		public Int16 aiCh;
		public Int16 aiDataSize;
		public Int16 aoCh;
		public Int16 cfCh;
		public Int16 cfDataSize;
		public Int16 pwmCh;

		public DOPattern doPattern;
		/// <summary>
		/// These pattern arrays stay null until assigned, as do doPattern and slotStatus.
		/// </summary>
		public PIChPattern[] piPattern;
		public AIChPattern[] aiPattern;
		public AOChPattern[] aoPattern;

		/// <summary>
		/// Allocates 32 slots, but each element stays null until an alarmWPoint is stored in it.
		/// </summary>
		public alarmWPoint[] alarmDotPoint = new alarmWPoint[32];

		public bool hasWDT = false;
		public bool wdtEnable = false;
		public bool wdtOverwrite = false;
		public float wdtTimeout = 255f;

		public short slotCount = 0;
		public short[] slotStatus;
		public bool autoConfig = false;

		public Int16 useDataFormat = -1;
		public Int16 preDataFormat = -1;
		public int diFilterVer = -1;
		/// <summary>
		/// Starts as 8 zero bytes.
		/// </summary>
		public byte[] dioConfig = new byte[8];
		public bool ru87K;
		public bool dconMCU;
		public bool remote8K;
		public int diCnt32Ver = -1;
		public Int16 specialVer = 0;
		public Int16 defaultDIActive = 0;
		public bool hasDIFilter;
		public bool hasDIActive;
		public bool support32BitDICounter = false;
		public bool supportRU = false;

		public int subCOMIndex = -1;
		public bool subCOMFlag = false;

		public string ioDescr = string.Empty;

		public string moduleDLL = string.Empty;
		public string moduleNameSpace = string.Empty;
		public string moduleClass = string.Empty;

		/// <summary>
		/// Each instance gets its own empty CmdStruct of ServiceCmd entries.
		/// </summary>
		public CmdStruct cmdList = new CmdStruct();

		public string configFirmware = string.Empty;
		public string searchedIDResult = String.Empty;

		public int configHVer = 0;
	}
}
