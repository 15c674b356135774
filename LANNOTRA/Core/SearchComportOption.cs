/*
 * Holds the settings for a module search: the port or network target, address range, timeout,
 * protocols, framing and baud entries, with defaults set in the constructor.
 */
using System.Collections.Generic;

namespace LANNOTRA
{
	public class SearchComportOption
	{
		public SearchComportOption()
		{
			activated = false;
			portNumber = 1;
			pacName = string.Empty;
			ipAddr = string.Empty;
			startAddress = 0;
			endAddress = 255;
			useTimeout = 300;
			noChecksum = true;
			needChecksum = false;
			useDCON = true;
			useRTU = true;
			useASCII = false;
			useN81 = true;
			useN82 = false;
			useEven = false;
			useOdd = false;
			// The constructor fills this list, so each new instance already holds two entries; a
			// caller that wants other values must clear it first.
			baudrate.Add(10);
			baudrate.Add(6);
			needRUAddrMode = false;
			needLoadIOConfig = false;
		}

		public short portNumber;
		public short useInterface;
		public string pacName;
		public string ipAddr;

		public bool activated;
		public short startAddress;
		public short endAddress;
		public short useTimeout;

		public bool noChecksum;
		public bool needChecksum;

		public bool useDCON;
		public bool useRTU;
		public bool useASCII;

		public bool useN81;
		public bool useN82;
		public bool useEven;
		public bool useOdd;

		public List<short> baudrate = new List<short>();

		public bool needRUAddrMode;
		public bool needLoadIOConfig;
	}
}
