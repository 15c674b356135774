/*
 * Defines ServiceCmd, which holds one service command's write and read sides with its timing,
 * timeout and retry settings, and CmdStruct, a typed list of them. IOStruct gives each module one
 * CmdStruct as cmdList.
 */
using System;
using System.Collections;

namespace LANNOTRA
{
	public class ServiceCmd
	{
		public Int16 searchIndex;

		public Int64 sendTime;
		public Int64 recTime;
		public Int64 interval;

		public Int16 slotIndex;
		public Int16 netAddress;
		public Int16 useProtocol;
		public Int16 serviceIndex;
		public Int16 serviceType;

		/// <summary>
		/// The write* fields and the read* fields below mirror each other, one group for each
		/// direction of the service.
		/// </summary>
		public string writeCmd;
		public string writeRec;
		public Int16 writeRegType;
		public Int16 writeRegOffset;
		public Int16 writeRegCount;
		public Int16 writeRegDataSize;
		public Int16 writeTypeCode;
		public byte writeStatus;

		public String readCmd;
		public String readRec;
		public Int16 readRegType;
		public Int16 readRegOffset;
		public Int16 readRegDataSize;
		public Int16 readRegCount;
		public Int16 readTypeCode;
		public byte readStatus;
	

		public uint updateInterval;
		public Int16 recLen;
		public Int16 cmdPort;
		public short timeOut;
		public short useCheckSum = 0;
		public short retryCount;

		public Boolean serviceLock = false;
		public Boolean ifForceCmd = false;
		public uint lastUpdateTime = 0;

		// response returned from RUN service
		public String response;
	}

	public class CmdStruct : CollectionBase
	{
		/// <summary>
		/// Returns the new Count, not the index the item was stored at.
		/// </summary>
		public int Add(ServiceCmd pI)
		{
			this.List.Add(pI);
			return Count;
		}

		/// <summary>
		/// Returns -1 for an index at or past Count instead of throwing.
		/// </summary>
		public int RemoveAt(int index)
		{
			if (index>=Count)
			{
				return -1;
			}

			this.List.RemoveAt(index);
			return Count;
		}

		public ServiceCmd this[int index]
		{
			get
			{
				return ((ServiceCmd)(List[index]));

			}
			set
			{
				List[index] = value;
			}
		}
	}
}
